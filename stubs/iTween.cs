// Stand-in for the iTween tween library: a small working replacement of MoveTo and ScaleTo that
// moves or scales the object over the given time through the frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, pingPong }

	public enum EaseType { linear, easeOutBounce }

	bool scale;
	bool local;
	Vector3 from;
	Vector3 to;
	float duration;
	float elapsed;
	EaseType ease;
	LoopType loop;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Keys: position or x, islocal, easeType, time.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
		Vector3 from = local ? target.transform.localPosition : target.transform.position;
		Launch(target, false, local, from, args.ContainsKey("position") ? (Vector3)args["position"] : from, args);
	}

	/// <summary>Keys: x, y, z, time, loopType.</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, true, true, target.transform.localScale, target.transform.localScale, args);
	}

	static void Launch(GameObject target, bool scale, bool local, Vector3 from, Vector3 to, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.scale = scale;
		tween.local = local;
		tween.from = from;
		tween.to = new Vector3(Number(args, "x", to.x), Number(args, "y", to.y), Number(args, "z", to.z));
		tween.duration = Number(args, "time", 1);
		tween.ease = args.ContainsKey("easeType") ? (EaseType)args["easeType"] : EaseType.linear;
		tween.loop = args.ContainsKey("loopType") ? (LoopType)args["loopType"] : LoopType.none;
	}

	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Math.Min(elapsed / duration, 1);
		Vector3 value = from + (to - from) * (ease == EaseType.easeOutBounce ? Bounce(t) : t);
		if (scale)
			transform.localScale = value;
		else if (local)
			transform.localPosition = value;
		else
			transform.position = value;
		if (t < 1)
			return;
		if (loop == LoopType.pingPong)
		{
			to = from;
			from = value;
			elapsed -= duration;
		}
		else
			enabled = false;
	}

	// Falls to the end and bounces three times, each lower.
	static float Bounce(float t)
	{
		const float k = 7.5625f, d = 2.75f;
		if (t < 1 / d)
			return k * t * t;
		if (t < 2 / d)
			return k * (t -= 1.5f / d) * t + 0.75f;
		if (t < 2.5f / d)
			return k * (t -= 2.25f / d) * t + 0.9375f;
		return k * (t -= 2.625f / d) * t + 0.984375f;
	}
}
