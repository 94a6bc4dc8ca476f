/*
 * Builds a table of English menu texts and passes it to the menu script on "Main Camera". Start
 * reads the menu_nouveau component first and fills the table through localisation. It then assigns
 * the table to menu_nouveau or, if that component is absent, to menu. The seventeen keys are the
 * same ones the other textes_ scripts fill; only the values differ.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class textes_en : MonoBehaviour
{
	GameObject ForeignObject;
	menu_nouveau ForeignScript;
	Hashtable textesLocalises;
	public textes_en()
	{
		// The table is built in the constructor, so localisation can fill it even when it is
		// called before Start.
		textesLocalises = new Hashtable();
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		// There must be an active object named "Main Camera" with a menu_nouveau or a menu
		// component; otherwise Start throws and nothing is handed over.
		ForeignObject = GameObject.Find("Main Camera");
		// A missing menu_nouveau component comes back as null here, which sends the handoff to the
		// menu component in the else branch.
		ForeignScript = (menu_nouveau)ForeignObject.GetComponent("menu_nouveau");
		// The table is filled before the handoff, so the receiving script never holds an empty
		// table from this component.
		localisation();
		if (ForeignScript != null) ForeignScript.textesLocalises = textesLocalises;
		else ((menu)ForeignObject.GetComponent("menu")).textesLocalises = textesLocalises;
	}

	public virtual void localisation()
	{
		// Indexer writes replace any existing value for a key, so rerunning localisation
		// overwrites entries instead of failing on duplicates.
		textesLocalises["menu_displaytips_text"] = "Display colored dots?";
		textesLocalises["menu_displaytips_choice_never"] = "Never";
		textesLocalises["menu_displaytips_choice_decide"] = "You choose";
		textesLocalises["menu_displaytips_choice_always"] = "Always";
		textesLocalises["menu_gamemode_text"] = "Game Mode";
		textesLocalises["menu_gamemode_choice_normal"] = "Normal";
		textesLocalises["menu_gamemode_choice_free"] = "Free";
		textesLocalises["menu_gamemode_choice_paint"] = "Painting";
		textesLocalises["menu_gamemode_normal_Desc"] = "The app defines the colours, and the final animation plays automatically.";
		textesLocalises["menu_gamemode_free_Desc"] = "The child can choose to use any color from the palette for any part of the drawing, and can decide when to trigger the final animation.";
		textesLocalises["menu_gamemode_paint_Desc"] = "The child can paint the drawing as he would have done with coloring pencils.";
		textesLocalises["menu_noms_couleurs"] = "Name the colors";
		textesLocalises["menu_reset_text"] = "Do you want to reset the progress of the game?";
		textesLocalises["menu_reset_button"] = "Reset";
		textesLocalises["menu_bouton_quitter"] = "Quit";
		textesLocalises["menu_more_information"] = "Information";
		// The Append("\n") calls with no other text leave blank lines between paragraphs. Only the
		// finished string is stored under the key, not the StringBuilder.
		textesLocalises["menu_more_information_text"] = new System.Text.StringBuilder("Discovering Colors - Animals is a coloring game featuring fun animals! It's aimed at young children, and is recommended for ages 2 to 6.\n").Append("\n").Append("Discovering Colors - Animals features:\n").Append("- 12 drawings which come alive when the child colors them in!\n").Append("- 4 additional drawings to unlock.\n").Append("- A painting mode.\n").Append("\n").Append("Ideas and tips:\n").Append("- Parents should join in on the first few plays.\n").Append("- Learn color names by saying them aloud!\n").Append("- Talk about the kinds of animals the child is bringing to life.\n").Append("- Remove the coloring tips after a few plays for a greater challenge.\n").Append("- Take a screenshot in order to save a painting ('s' key on your keyboard, screenshot saved in your Pictures folder).\n").Append("\n").Append("This application can be used by a child without the help of an adult, but remember that the interaction you have while playing with them is the best educational gift a child can receive.\n").Append("\n").Append("www.coloring-kids.example").ToString();
	}

	public virtual void Main()
	{
	}
}
