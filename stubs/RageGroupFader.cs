// Stand-in for the RageGroupFader / RageGroupFaderIn plug-in: Fade() takes the fill alpha of every RageSpline
// below the object from 1 to 0 (In: from 0 to 1) over `duration` seconds, frame by frame.
using UnityEngine;

public class RageGroupFader : MonoBehaviour
{
	public float duration = 1;
	protected float from = 1, to;
	float elapsed = -1;

	public void Fade()
	{
		elapsed = 0;
		SetAlpha(from);
	}

	public virtual void Update()
	{
		if (elapsed < 0) return;
		elapsed += Time.deltaTime;
		SetAlpha(from + (to - from) * Clamp01(elapsed / duration));
		if (elapsed >= duration) elapsed = -1;
	}

	static float Clamp01(float t) => t > 1 ? 1 : t;

	void SetAlpha(float alpha)
	{
		foreach (RageSpline rs in GetComponentsInChildren<RageSpline>())
		{
			Color c = rs.GetFillColor1();
			rs.SetFillColor1(new Color(c.r, c.g, c.b, alpha));
		}
	}
}

public class RageGroupFaderIn : RageGroupFader
{
	public RageGroupFaderIn()
	{
		from = 0;
		to = 1;
	}
}
