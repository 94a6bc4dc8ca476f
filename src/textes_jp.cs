/*
 * Builds a table of Japanese menu texts and gives it to the menu script on "Main Camera". Start
 * gets menu_nouveau and fills the table through localisation. It then assigns the table to
 * menu_nouveau or, failing that, to the menu component. The keys are the same as in the other
 * textes_ scripts.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class textes_jp : MonoBehaviour
{
	GameObject ForeignObject;
	menu_nouveau ForeignScript;
	Hashtable textesLocalises;
	public textes_jp()
	{
		// Creating the table in the constructor keeps it non-null for localisation even if Start
		// never runs.
		textesLocalises = new Hashtable();
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		// Without an active "Main Camera" holding menu_nouveau or menu, Start throws here and no
		// texts are passed on.
		ForeignObject = GameObject.Find("Main Camera");
		// When menu_nouveau is missing, this is null, and the assignment below falls back to the
		// menu component.
		ForeignScript = (menu_nouveau)ForeignObject.GetComponent("menu_nouveau");
		// Filling the table before the handoff means the menu gets every entry in one step.
		localisation();
		if (ForeignScript != null) ForeignScript.textesLocalises = textesLocalises;
		else ((menu)ForeignObject.GetComponent("menu")).textesLocalises = textesLocalises;
	}

	public virtual void localisation()
	{
		// Hashtable indexer writes replace existing keys, so a repeated localisation call keeps
		// seventeen entries without error.
		textesLocalises["menu_displaytips_text"] = "カラーポイントを表示しますか";
		textesLocalises["menu_displaytips_choice_never"] = "表示しない";
		textesLocalises["menu_displaytips_choice_decide"] = "その都度選ぶ";
		textesLocalises["menu_displaytips_choice_always"] = "表示する";
		textesLocalises["menu_gamemode_text"] = "ゲームモード";
		textesLocalises["menu_gamemode_choice_normal"] = "ノーマル";
		textesLocalises["menu_gamemode_choice_free"] = "フリー";
		textesLocalises["menu_gamemode_choice_paint"] = "ペインティング";
		textesLocalises["menu_gamemode_normal_Desc"] = "色は決まっています。最後に動物は自動的に動き出します。";
		textesLocalises["menu_gamemode_free_Desc"] = "お子様が色を選びます。好きなときに動物が動くようにできます。";
		textesLocalises["menu_gamemode_paint_Desc"] = "彼は着色鉛筆で行っていたとして、子供が図面を描くことができます。";
		textesLocalises["menu_noms_couleurs"] = "色の名前を言います";
		textesLocalises["menu_reset_text"] = "ゲームを最初からやり直しますか?";
		textesLocalises["menu_reset_button"] = "リセット";
		textesLocalises["menu_bouton_quitter"] = "終了する";
		textesLocalises["menu_more_information"] = "インフォメーション";
		// Blank Append("\n") calls separate the paragraphs; ToString turns the builder into the
		// single string stored under this key.
		textesLocalises["menu_more_information_text"] = new System.Text.StringBuilder("Discovering Colors - Animals は、2 歳~6 歳のお子様を対象にした、動物をテーマとした塗り絵 アプリです。\n").Append("\n").Append("Discovering Colors - Animals には、以下が含まれます。\n").Append("- 塗り絵が完成するたびに、動くデッサン 12 枚。\n").Append("- ボーナスの追加デッサン 4 枚。\n").Append("- 塗り絵を簡単にする、又は、複雑にするためのオプション機能あり。\n").Append("\n").Append("アドバイス:\n").Append("- 最初は、お子様と一緒に塗り絵をしてあげましょう。\n").Append("- 使った色を教えてあげましょう。\n").Append("- 塗り絵をした動物について教えてあげましょう。\n").Append("- お子様が絵を覚えたら、色に関するヒントを消しましょう。\n").Append("\n").Append("本アプリは、大人の助けなしにお子様だけでも使用可能です。しかしながら、お子様の成長 にとって、大人が一緒に遊んであげることが、とても重要です。\n").Append("\n").Append("www.coloring-kids.example").ToString();
	}

	public virtual void Main()
	{
	}
}
