/*
 * Builds a table of Spanish menu texts and hands it to the menu script on "Main Camera". Start
 * first looks for a menu_nouveau component, then fills the table through localisation. It then
 * gives the table to menu_nouveau, or to menu when menu_nouveau is missing. The keys are identical
 * to those in the other textes_ scripts, so only the displayed wording changes.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class textes_es : MonoBehaviour
{
	GameObject ForeignObject;
	menu_nouveau ForeignScript;
	Hashtable textesLocalises;
	public textes_es()
	{
		// The Hashtable is allocated at construction, so it is never null when localisation or
		// Start writes to it.
		textesLocalises = new Hashtable();
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		// Needs an active "Main Camera" object carrying menu_nouveau or menu; a missing object
		// or component makes Start throw before any texts reach the menu.
		ForeignObject = GameObject.Find("Main Camera");
		// The cast of a null result stays null rather than throwing, so a missing menu_nouveau
		// simply selects the menu branch below.
		ForeignScript = (menu_nouveau)ForeignObject.GetComponent("menu_nouveau");
		// localisation runs before the assignment, so the table reaches the menu already complete.
		localisation();
		if (ForeignScript != null) ForeignScript.textesLocalises = textesLocalises;
		else ((menu)ForeignObject.GetComponent("menu")).textesLocalises = textesLocalises;
	}

	public virtual void localisation()
	{
		textesLocalises["menu_displaytips_text"] = "Visualización de los puntos coloreados\u00A0:";
		textesLocalises["menu_displaytips_choice_never"] = "nunca";
		textesLocalises["menu_displaytips_choice_decide"] = "a escoger";
		textesLocalises["menu_displaytips_choice_always"] = "siempre";
		textesLocalises["menu_gamemode_text"] = "El funcionamiento del juego";
		textesLocalises["menu_gamemode_choice_normal"] = "Normal";
		textesLocalises["menu_gamemode_choice_free"] = "Libre";
		textesLocalises["menu_gamemode_choice_paint"] = "Pintura";
		textesLocalises["menu_gamemode_normal_Desc"] = "La elección de los colores es impuesta y la animación final se activa de forma automática.";
		// Unlike the other descriptions, this value has no closing full stop.
		textesLocalises["menu_gamemode_free_Desc"] = "El niño elige los colores y puede activar la animación final cuando desea";
		textesLocalises["menu_gamemode_paint_Desc"] = "El niño puede pintar el dibujo como lo habría hecho con lápices de colores.";
		textesLocalises["menu_noms_couleurs"] = "Decir los nombres de los colores";
		textesLocalises["menu_reset_text"] = "¿Desea reiniciar el progreso del juego?";
		textesLocalises["menu_reset_button"] = "Reiniciar";
		textesLocalises["menu_bouton_quitter"] = "Cerrar";
		textesLocalises["menu_more_information"] = "Informaciones";
		// Non-breaking spaces also follow the closing quotation marks and precede colons; blank
		// Append("\n") calls separate paragraphs in the final single string.
		textesLocalises["menu_more_information_text"] = new System.Text.StringBuilder("«Discovering Colors - Animals»\u00A0es una aplicación de iluminación sobre el tema de los animales para los niños de 2 a 6 años.\n").Append("\n").Append("«Discovering Colors - Animals»\u00A0contiene :\n").Append("- 12 dibujos, que se animan cuando el niño termina una iluminación\n").Append("- 4 dibujos adicionales a desbloquear\n").Append("- diferentes opciones para simplificar o hacer que sean difíciles\n").Append("\n").Append("Algunas ideas, algunos consejos\u00A0:\n").Append("- llevar a su hijo en su primera iluminación\n").Append("- establecer los colores que son coloreados\n").Append("- hablar de los animales que son coloreados\n").Append("- eliminar los índices de color una vez que los dibujos son almacenados por su hijo\n").Append("\n").Append("Esta aplicación es útil para un niño sin ayuda de un adulto, pero recuerden que la interacción que tienen con él jugando, es el mejor regalo que podrían aportar a su desarrollo.\n").Append("\n").Append("www.coloring-kids.example").ToString();
	}

	public virtual void Main()
	{
	}
}
