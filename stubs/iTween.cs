// Stand-in for the iTween tween script: each tween is a component that runs frame by frame and sends its messages.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutQuad, easeInOutExpo }

	private enum Kind { Value, Move, Punch }

	private Kind kind;
	private Hashtable args;
	private object to;
	private float[] from, change;
	private float duration, waited, elapsed;
	private bool begun, stopped;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		// An odd number of arguments reads past the end of args here and throws in this stub,
		// whereas iTween logs an error and returns null.
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Tweens "from" to "to" (numbers, Vector2, Vector3 or Color), sending each value to "onupdate".</summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, args["to"]); }

	/// <summary>Moves the object's position to "position".</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, args["position"]); }

	/// <summary>Punches the scale by "amount" and settles back on the start scale.</summary>
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.Punch, args["amount"]); }

	/// <summary>Ends every tween on the object at once; they send nothing more.</summary>
	public static void Stop(GameObject target) { StopWhere(target, t => true); }

	public static void StopByName(GameObject target, string name) { StopWhere(target, t => name.Equals(t.args["name"])); }

	private static void StopWhere(GameObject target, Func<iTween, bool> match)
	{
		foreach (iTween tween in target.components.OfType<iTween>().Where(match).ToList())
		{
			tween.stopped = true;
			Destroy(tween);
		}
	}

	private static void Launch(GameObject target, Hashtable args, Kind kind, object to)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.to = to;
	}

	private static float[] Parts(object value)
	{
		switch (value)
		{
			case Vector2 v: return new[] { v.x, v.y };
			case Vector3 v: return new[] { v.x, v.y, v.z };
			case Color c: return new[] { c.r, c.g, c.b, c.a };
			default: return new[] { Convert.ToSingle(value) };
		}
	}

	private object Make(float[] p)
	{
		switch (to)
		{
			case Vector2 _: return new Vector2(p[0], p[1]);
			case Vector3 _: return new Vector3(p[0], p[1], p[2]);
			case Color _: return new Color(p[0], p[1], p[2], p[3]);
			default: return p[0];
		}
	}

	private float Number(string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	private void Send(string message, object value = null)
	{
		if (args[message] is string method)
			((args[message + "target"] as GameObject) ?? gameObject).SendMessage(method, value);
	}

	private void Begin()
	{
		begun = true;
		float[] end = Parts(to);
		from = kind == Kind.Value ? Parts(args["from"]) : Parts(kind == Kind.Move ? transform.position : transform.localScale);
		change = kind == Kind.Punch ? end : end.Select((e, i) => e - from[i]).ToArray();
		float distance = (float)Math.Sqrt(change.Sum(c => c * c));
		duration = args.ContainsKey("speed") ? distance / Number("speed", 1) : Number("time", 1);
		Send("onstart");
	}

	private float Ease(float t)
	{
		// With no easetype key, or with one given as a name string, this stub eases linearly,
		// unlike iTween, which defaults to easeOutExpo and also accepts ease names as strings.
		switch (args["easetype"])
		{
			case EaseType.easeInOutQuad:
				return t < .5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
			case EaseType.easeInOutExpo:
				if (t <= 0 || t >= 1)
					return t;
				return t < .5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : 1 - (float)Math.Pow(2, 10 - 20 * t) / 2;
			default:
				return t;
		}
	}

	private void Update()
	{
		if (stopped)
			return;
		if (!begun)
		{
			waited += Time.deltaTime;
			if (waited < Number("delay", 0) - 1e-4f)
				return;
			Begin();
			if (stopped)
				return;
		}
		elapsed += Time.deltaTime;
		float t = elapsed >= duration - 1e-4f ? 1 : elapsed / duration;
		// A punch swings around the start and dies away; the others ease from start to end.
		float k = kind == Kind.Punch ? (float)Math.Sin(t * Math.PI * 4) * (1 - t) : Ease(t);
		object value = Make(from.Select((f, i) => f + change[i] * k).ToArray());
		if (kind == Kind.Move)
			transform.position = (Vector3)value;
		else if (kind == Kind.Punch)
			transform.localScale = (Vector3)value;
		Send("onupdate", value);
		if (t < 1 || stopped)
			return;
		stopped = true;
		Destroy(this);
		Send("oncomplete");
	}
}
