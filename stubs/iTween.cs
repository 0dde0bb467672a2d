// Stand-in for the iTween tweening library, written from its callers in src/; not iTween's code. A tween is a
// MonoBehaviour on the tweened object, so it runs in the frame loop and stops with the object. It moves the value from
// where it is to the target over "time" after "delay", eased, lands exactly on the target, and then sends "oncomplete".
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, pingPong }
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, linear, easeOutExpo }
	enum Kind { Move, Scale, Rotate, Shake }

	Kind kind;
	Hashtable args;
	Vector3 from, to;
	float time, delay, elapsed;
	bool local, running, stopped;
	LoopType loop;
	EaseType ease;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	// The object is put at the given place and moves back to where it was.
	public static void MoveFrom(GameObject target, Vector3 position, float time)
	{
		Vector3 back = target.transform.position;
		target.transform.position = position;
		MoveTo(target, back, time);
	}
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
	// Shakes within "amount" and ends where it began.
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args); }

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.components.OfType<iTween>().ToArray()) tween.Finish();
	}

	// A new tween of a kind replaces the one of that kind already running on the object, unless that one has the same
	// arguments: then the new one is dropped and the running one goes on.
	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween[] same = target.components.OfType<iTween>().Where(t => t.kind == kind && !t.stopped).ToArray();
		if (same.Any(t => t.args.Count == args.Count && args.Keys.Cast<object>().All(k => t.args.Contains(k) && Equals(t.args[k], args[k])))) return;
		foreach (iTween old in same) old.Finish();
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.time = Number(args, "time", 1);
		tween.delay = Number(args, "delay", 0);
		tween.local = args["islocal"] is bool b && b;
		tween.loop = args["looptype"] is LoopType l ? l : LoopType.none;
		tween.ease = args["easetype"] is EaseType e ? e : EaseType.easeOutExpo;
	}

	// The angle that lands where "to" does, the shorter way round from "from".
	static float Shorter(float from, float to) { return from + ((to - from) % 360 + 540) % 360 - 180; }

	static float Number(Hashtable args, string key, float otherwise) { return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise; }

	void Finish()
	{
		stopped = true;
		Destroy(this);
	}

	Vector3 Current()
	{
		switch (kind)
		{
			case Kind.Scale: return transform.localScale;
			case Kind.Rotate: return (local ? transform.localRotation : transform.rotation).eulerAngles;
			default: return local ? transform.localPosition : transform.position;
		}
	}

	Vector3 Target()
	{
		object value = args[kind == Kind.Scale ? "scale" : kind == Kind.Rotate ? "rotation" : kind == Kind.Shake ? "amount" : "position"];
		var place = value as Transform;
		return place == null ? (Vector3)value : local ? place.localPosition : place.position;
	}

	void Apply(Vector3 v)
	{
		switch (kind)
		{
			case Kind.Scale: transform.localScale = v; break;
			case Kind.Rotate: if (local) transform.localRotation = Quaternion.Euler(v); else transform.rotation = Quaternion.Euler(v); break;
			default: if (local) transform.localPosition = v; else transform.position = v; break;
		}
	}

	float Eased(float p)
	{
		switch (ease)
		{
			case EaseType.easeInQuad: return p * p;
			case EaseType.easeOutQuad: return p * (2 - p);
			case EaseType.easeInOutQuad: return p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
			case EaseType.easeOutExpo: return 1 - MathF.Pow(2, -10 * p);
			default: return p;
		}
	}

	void Update()
	{
		if (stopped) return;
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			if (delay > 0.001f) return;
		}
		if (!running)
		{
			running = true;
			from = Current();
			to = Target();
			if (kind == Kind.Rotate) to = new Vector3(Shorter(from.x, to.x), Shorter(from.y, to.y), Shorter(from.z, to.z));
		}
		elapsed += Time.deltaTime;
		float p = time <= 0 ? 1 : Math.Min(1, elapsed / time);
		if (kind == Kind.Shake)
			Apply(p >= 1 ? from : from + Vector3.Scale(to, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f))) * (1 - p));
		else
			Apply(p >= 1 ? to : from + (to - from) * Eased(p));
		if (p < 1) return;
		elapsed = 0;
		// pingPong goes back and forth (a shake shakes again) until stopped, waiting the delay before each leg.
		if (loop == LoopType.pingPong)
		{
			delay = Number(args, "delay", 0);
			if (kind != Kind.Shake)
			{
				Vector3 swap = from;
				from = to;
				to = swap;
			}
		}
		else
		{
			Finish();
		}
		// oncomplete is sent as each leg ends.
		if (args.Contains("oncomplete"))
		{
			GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
	}
}
