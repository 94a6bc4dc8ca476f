/*
 * Builds a table of German menu texts and gives it to the menu script on the object named "Main
 * Camera". The constructor creates the empty Hashtable. Start finds the camera object and its
 * menu_nouveau component, and localisation fills the table with seventeen string entries. Start
 * then assigns the table to menu_nouveau, or to the menu component when menu_nouveau is absent.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class textes_de : MonoBehaviour
{
	GameObject ForeignObject;
	menu_nouveau ForeignScript;
	Hashtable textesLocalises;
	public textes_de()
	{
		// The table is created here rather than in Start, so it already exists if localisation
		// runs before Start or if Start throws.
		textesLocalises = new Hashtable();
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		ForeignObject = GameObject.Find("Main Camera");
		// GetComponent by name returns null for a missing component, so the cast gives null and
		// the else branch tries menu instead. If the object or both components are missing, Start
		// throws.
		ForeignScript = (menu_nouveau)ForeignObject.GetComponent("menu_nouveau");
		// The table is filled before it is handed over, so the receiving script gets every entry
		// at once.
		localisation();
		if (ForeignScript != null) ForeignScript.textesLocalises = textesLocalises;
		else ((menu)ForeignObject.GetComponent("menu")).textesLocalises = textesLocalises;
	}

	public virtual void localisation()
	{
		// Hashtable indexer assignment adds or replaces a key without throwing, so calling
		// localisation twice still leaves seventeen entries.
		textesLocalises["menu_displaytips_text"] = "Anzeige der Farbpunkte ?";
		textesLocalises["menu_displaytips_choice_never"] = "Nie";
		textesLocalises["menu_displaytips_choice_decide"] = "zur Auswahl";
		textesLocalises["menu_displaytips_choice_always"] = "Immer";
		textesLocalises["menu_gamemode_text"] = "Spielart";
		textesLocalises["menu_gamemode_choice_normal"] = "Normal";
		textesLocalises["menu_gamemode_choice_free"] = "Frei";
		textesLocalises["menu_gamemode_choice_paint"] = "Malerei";
		textesLocalises["menu_gamemode_normal_Desc"] = "Die Farbgebung wird vorgegeben und die schlussendliche Animierung wird automatisch ausgelöst.";
		textesLocalises["menu_gamemode_free_Desc"] = "Das Kind wählt seine Farben und kann die schlussendliche Animierung auslösen, wann es möchte.";
		textesLocalises["menu_gamemode_paint_Desc"] = "Das Kind kann die Zeichnung malen, wie er mit Farbstiften getan hätte.";
		textesLocalises["menu_noms_couleurs"] = "Sprich die Namen der Farben";
		textesLocalises["menu_reset_text"] = "Wollen Sie das Spiel von vorne beginnen ?";
		textesLocalises["menu_reset_button"] = "Reset";
		textesLocalises["menu_bouton_quitter"] = "Beenden";
		textesLocalises["menu_more_information"] = "Informationen";
		// Each Append("\n") with no other text adds an empty line between paragraphs; ToString
		// stores the joined result as one plain string.
		textesLocalises["menu_more_information_text"] = new System.Text.StringBuilder("Discovering Colors - Animals ist eine Ausmalanwendung und richtet sich an Kinder zwischen 2 und 6 Jahren.\n").Append("\n").Append("Discovering Colors - Animals enthält :\n").Append("- 12 Zeichnungen die sich bewegen, sobald das Kind mit dem Ausfärben fertig ist.\n").Append("- 4 zusätzliche Zeichnungen, die abgerufen werden können.\n").Append("- verschiedene Optionen, um das Ausfärben etweder zu erleichtern oder zu erschweren.\n").Append("\n").Append("Einige Ideen und Ratschläge :\n").Append("- Begleiten Sie Ihr Kind während den ersten Ausmalungen\n").Append("- Sagen Sie ihm dabei, welche Farben es benutzt\n").Append("- Eklären Sie ihm die Tiere, die es ausmalt\n").Append("- Entfernen Sie die Farbhinweise,sobald sich Ihr Kind die Zeichnungen gemerkt hat\n").Append("\n").Append("Diese Anwendung kann ein Kind ohne Hilfe eines Erwachsenen durchführen,aber vergessen Sie dabei nicht, dass der gegenseitige Austausch zusammen beim Spiel mit Ihrem kind, das grösste Geschenk ist für seine Entwicklung.\n").Append("\n").Append("www.coloring-kids.example").ToString();
	}

	public virtual void Main()
	{
	}
}
