using System;
using UnityEngine;

/// <summary>
/// Free painting: play enables this component on the level's camera and hands it each chosen
/// colour. While the mouse button is held, each frame in which the mouse has moved leaves a brush
/// mark just in front of the drawing.
/// </summary>
[Serializable]
public class painter : MonoBehaviour
{
	public GameObject brush;
	Color brushColor = Color.white;
	Vector3 lastMousePosition;

	public virtual void setBrushColor(Color color)
	{
		brushColor = color;
	}

	public virtual void Update()
	{
		if (Input.GetMouseButton(0) && Input.mousePosition != lastMousePosition)
		{
			Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mouseWorldPos.z = GameObject.FindWithTag("scene_current").transform.position.z - 1;
			GameObject mark = Instantiate(brush, mouseWorldPos, Quaternion.identity);
			RageSpline markRageSpline = (RageSpline)mark.GetComponent(typeof(RageSpline));
			markRageSpline.SetFillColor1(brushColor);
			markRageSpline.RefreshMesh(false, false, false);
		}
		lastMousePosition = Input.mousePosition;
	}
}
