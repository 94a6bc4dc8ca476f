/*
 * Shows a frame rate in this object's GUIText by averaging per-frame rates over each
 * updateInterval window; Start disables the script when no GUIText is present.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FPS : MonoBehaviour
{
	public float updateInterval;
	float accum;
	int frames;
	float timeleft;
	public GUISkin GUIskin;
	float GUIFacteurX;
	float GUIFacteurY;

	public FPS()
	{
		updateInterval = 0.5f;
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		if (!GetComponent<GUIText>())
		{
			print("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}

	public virtual void Update()
	{
		timeleft -= Time.deltaTime;
		// Example: 30 frames of 1/60 s at timeScale 1 give accum 1800, shown as 1800/30 = "60".
		accum += Time.timeScale / Time.deltaTime;
		frames++;
		if (!(timeleft > 0))
		{
			GetComponent<GUIText>().text = string.Empty + (accum / frames).ToString("f0");
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}

	public virtual void Main()
	{
	}
}
