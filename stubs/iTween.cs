// Stand-in for the iTween plug-in: MoveTo, ShakeScale and ValueTo (Rect) as a component on the target that
// steps the tween each frame after its delay and sends onupdate / oncomplete with SendMessage.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Adds itself to the target and steps a move, shake or Rect value each frame after its delay, then
/// sends onupdate and oncomplete with SendMessage; unlike the plug-in, it interpolates linearly
/// whatever easetype is given, and Init does nothing.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop, pingPong }
	enum Kind { Move, Shake, Value }

	Kind kind;
	Hashtable args;
	float elapsed;
	bool begun;
	Vector3 start, baseScale;

	public static void Init(GameObject target) { }
	public static void MoveTo(GameObject target, Hashtable args) => Add(target, Kind.Move, args);
	public static void ShakeScale(GameObject target, Hashtable args) => Add(target, Kind.Shake, args);
	public static void ValueTo(GameObject target, Hashtable args) => Add(target, Kind.Value, args);

	static void Add(GameObject target, Kind kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
	}

	float Number(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	public void Update()
	{
		elapsed += Time.deltaTime;
		float p = (elapsed - Number("delay", 0)) / Number("time", 1);
		if (p < 0) return;
		if (!begun)
		{
			begun = true;
			start = transform.position;
			baseScale = transform.localScale;
		}
		bool pingPong = args["looptype"] is LoopType loop && loop == LoopType.pingPong;
		bool finished = p >= 1 && !pingPong;
		p = pingPong ? (p % 2 > 1 ? 2 - p % 2 : p % 2) : Math.Min(p, 1);
		if (kind == Kind.Move)
			transform.position = new Vector3(Number("x", start.x), Number("y", start.y), Number("z", start.z)) * p + start * (1 - p);
		else if (kind == Kind.Shake)
		{
			Vector3 a = (Vector3)args["amount"] * (1 - p);
			transform.localScale = finished ? baseScale : baseScale + new Vector3(a.x * Shake(), a.y * Shake(), a.z * Shake());
		}
		else
		{
			Rect from = (Rect)args["from"], to = (Rect)args["to"];
			gameObject.SendMessage((string)args["onupdate"], new Rect(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.width + (to.width - from.width) * p, from.height + (to.height - from.height) * p));
		}
		if (!finished) return;
		Destroy(this);
		if (args["oncomplete"] is string done) ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(done, args["oncompleteparams"]);
	}

	static float Shake() => UnityEngine.Random.Range(-1f, 1f);
}
