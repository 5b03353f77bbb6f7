// Stand-in for the iTween tweening plug-in: MoveTo and ScaleTo really move and scale the object over the given time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring }

	bool scaling;
	Vector3 from, to;
	float time, elapsed;
	EaseType ease;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	// World position; "x", "y", "z" set single axes.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 to = target.transform.position;
		if (args["x"] != null) to.x = Convert.ToSingle(args["x"]);
		if (args["y"] != null) to.y = Convert.ToSingle(args["y"]);
		if (args["z"] != null) to.z = Convert.ToSingle(args["z"]);
		Launch(target, false, target.transform.position, to, args);
	}

	public static void ScaleTo(GameObject target, Hashtable args) =>
		Launch(target, true, target.transform.localScale, (Vector3)args["scale"], args);

	static void Launch(GameObject target, bool scaling, Vector3 from, Vector3 to, Hashtable args)
	{
		// A new tween of the same kind replaces the running one.
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.scaling == scaling)
			{
				old.enabled = false;
				Destroy(old);
			}
		iTween tween = target.AddComponent<iTween>();
		tween.scaling = scaling;
		tween.from = from;
		tween.to = to;
		tween.time = args["time"] != null ? Convert.ToSingle(args["time"]) : 1f;
		tween.ease = args["easetype"] is EaseType e ? e : EaseType.linear;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		// Spring: overshoots, then settles exactly on the end value.
		float k = ease == EaseType.spring ? 1f - Mathf.Pow(1f - t, 3f) * Mathf.Cos(2.5f * Mathf.PI * t) : t;
		Vector3 v = from + (to - from) * k;
		if (scaling) transform.localScale = v; else transform.position = v;
		if (t >= 1f)
		{
			enabled = false;
			Destroy(this);
		}
	}
}
