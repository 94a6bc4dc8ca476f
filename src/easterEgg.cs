/*
 * Holds a set of scene colours and a flowers flag as serializable data.
 */
using System;
using UnityEngine;

[Serializable]
public class easterEgg
{
	public Color sunColor;
	public Color skyColor1;
	public Color skyColor2;
	public Color collineFrontColor;
	public Color collineBackColor;
	public bool flowers;
}
