/*
 * Builds a table of French menu texts and hands it to the menu script on "Main Camera". Start
 * finds the camera object and asks it for menu_nouveau, and localisation writes seventeen entries
 * into the table. Start then stores the table in menu_nouveau, or in the menu component when
 * menu_nouveau is absent. Only the values here differ from the other textes_ scripts; the keys are
 * the same.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class textes_fr : MonoBehaviour
{
	GameObject ForeignObject;
	menu_nouveau ForeignScript;
	Hashtable textesLocalises;
	public textes_fr()
	{
		// The table is created in the constructor, so it already exists before Start and before
		// any call to localisation.
		textesLocalises = new Hashtable();
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		// Depends on an active object named "Main Camera" with a menu_nouveau or a menu
		// component; without them, Start throws and the menu keeps whatever table it already had.
		ForeignObject = GameObject.Find("Main Camera");
		// Looking a component up by name gives null when it is absent; the null cast is allowed
		// and leads to the menu fallback.
		ForeignScript = (menu_nouveau)ForeignObject.GetComponent("menu_nouveau");
		// The table is filled first, so whichever script receives it gets all entries in one
		// assignment.
		localisation();
		// Only one of the two components receives the table; menu is not touched when menu_nouveau
		// exists.
		if (ForeignScript != null) ForeignScript.textesLocalises = textesLocalises;
		else ((menu)ForeignObject.GetComponent("menu")).textesLocalises = textesLocalises;
	}

	public virtual void localisation()
	{
		textesLocalises["menu_displaytips_text"] = "Est-ce qu'on affiche l'aide ?";
		textesLocalises["menu_displaytips_choice_never"] = "Jamais";
		textesLocalises["menu_displaytips_choice_decide"] = "Choix";
		textesLocalises["menu_displaytips_choice_always"] = "Toujours";
		textesLocalises["menu_gamemode_text"] = "Mode de jeu";
		textesLocalises["menu_gamemode_choice_normal"] = "Coloriage";
		textesLocalises["menu_gamemode_choice_free"] = "Libre";
		textesLocalises["menu_gamemode_choice_paint"] = "Peinture";
		textesLocalises["menu_gamemode_normal_Desc"] = "Chaque élément doit être colorié avec la bonne couleur. L'animation finale se déclenche automatiquement.";
		textesLocalises["menu_gamemode_free_Desc"] = "L'enfant choisi n'importe quelle couleur et peut déclencher l'animation finale quand il le souhaite.";
		textesLocalises["menu_gamemode_paint_Desc"] = "L'enfant dessine librement comme s'il utilisait un crayon.";
		textesLocalises["menu_noms_couleurs"] = "Annoncer le nom des couleurs";
		textesLocalises["menu_reset_text"] = "Voulez-vous remettre à zéro l'avancement du jeu?";
		// The button text answers the question stored under menu_reset_text, which is why it reads
		// as a yes rather than naming the action.
		textesLocalises["menu_reset_button"] = "Oui";
		textesLocalises["menu_bouton_quitter"] = "Quitter";
		textesLocalises["menu_more_information"] = "Plus d'informations";
		// The text is built line by line with "\n" endings, and empty Append("\n") calls create
		// blank lines between sections. It includes a line about taking a screenshot with the 's'
		// key.
		textesLocalises["menu_more_information_text"] = new System.Text.StringBuilder("Discovering Colors - Animals est une application de coloriage sur le thème des animaux qui s'adresse aux jeunes enfants agés de 2 à 6 ans.\n").Append("\n").Append("Discovering Colors - Animals comprend :\n").Append("- 12 dessins, qui s'animent lorsque l'enfant termine un coloriage\n").Append("- 4 dessins supplémentaires à débloquer\n").Append("- Différentes options pour simplifier ou corser les coloriages\n").Append("\n").Append("Quelques idées et conseils :\n").Append("- Accompagnez votre enfant lors de ses coloriages\n").Append("- Énoncez les couleurs qu'il utilise\n").Append("- Parlez lui des animaux qu'il colorie\n").Append("- Enlevez les indices de couleur une fois les dessins mémorisés par votre enfant\n").Append("- Pour sauvegarder un dessin nous vous conseillons de prendre un screenshot (touche 's' du clavier, image sauvegardée dans votre dossier Images).\n").Append("\n").Append("Cette application est utilisable par un enfant sans l'aide d'un adulte, mais rappelez vous que l'interaction que vous aurez en jouant avec lui est le plus beau cadeau que vous pourrez lui faire pour son développement.\n").Append("\n").Append("www.coloring-kids.example").ToString();
	}

	public virtual void Main()
	{
	}
}
