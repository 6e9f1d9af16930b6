// Stand-in for iTween: MoveTo (position or path), RotateTo and ShakePosition run over frames, then send "oncomplete".
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only some of iTween's ease names are defined, and in another order, so their numeric values
	/// differ from iTween's. An easetype string naming a missing ease makes Enum.Parse throw.
	/// </summary>
	public enum EaseType
	{
		linear,
		easeInSine,
		easeOutCubic,
		easeOutQuart,
		easeInOutQuart,
		easeOutExpo,
		easeInBounce,
		easeOutBounce,
	}

	enum Kind { Move, Rotate, Shake }

	Kind kind;
	Hashtable args;
	float duration, delay, elapsed;
	EaseType ease = EaseType.easeOutExpo;
	bool local, realTime, started, stopped;
	Vector3[] points;
	Quaternion fromRot, toRot;
	Vector3 shakeAmount, shakeOrigin;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		// With an odd number of arguments, this stub drops the last key and returns the rest,
		// unlike iTween, which logs an error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake); }

	// Stops every tween running on the object where it stands.
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween t in target.GetComponents<iTween>()) t.Finish(false);
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (target == null) return;
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind && !old.stopped) old.Finish(false);
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		t.local = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
		t.realTime = args.ContainsKey("ignoretimescale") && Convert.ToBoolean(args["ignoretimescale"]);
		if (args.ContainsKey("easetype"))
		{
			object e = args["easetype"];
			t.ease = e is EaseType ? (EaseType)e : (EaseType)Enum.Parse(typeof(EaseType), e.ToString(), true);
		}
	}

	Vector3 Pos
	{
		get { return local ? transform.localPosition : transform.position; }
		set { if (local) transform.localPosition = value; else transform.position = value; }
	}

	Quaternion Rot
	{
		get { return local ? transform.localRotation : transform.rotation; }
		set { if (local) transform.localRotation = value; else transform.rotation = value; }
	}

	Vector3 PointOf(object o)
	{
		Transform tr = o as Transform;
		if (tr != null) return local ? tr.localPosition : tr.position;
		return (Vector3)o;
	}

	// Reads the start state when the delay is over, as iTween does.
	void Begin()
	{
		started = true;
		switch (kind)
		{
			case Kind.Move:
				var list = new List<Vector3>();
				list.Add(Pos);
				if (args.ContainsKey("path"))
					foreach (object p in (IEnumerable)args["path"]) list.Add(PointOf(p));
				else
					list.Add(PointOf(args["position"]));
				points = list.ToArray();
				break;
			case Kind.Rotate:
				fromRot = Rot;
				object r = args["rotation"];
				Transform tr = r as Transform;
				toRot = tr != null ? (local ? tr.localRotation : tr.rotation) : Quaternion.Euler((Vector3)r);
				break;
			case Kind.Shake:
				shakeOrigin = Pos;
				shakeAmount = args.ContainsKey("amount") ? (Vector3)args["amount"] : Vector3.zero;
				break;
		}
	}

	void Update()
	{
		if (stopped) return;
		float dt = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0f)
		{
			delay -= dt;
			if (delay > 0f) return;
			dt = -delay;
		}
		if (!started) Begin();
		elapsed += dt;
		float t = duration <= 0f ? 1f : Mathf.Clamp(elapsed / duration, 0f, 1f);
		Apply(t);
		if (t >= 1f) Finish(true);
	}

	void Apply(float t)
	{
		float e = Ease(ease, t);
		switch (kind)
		{
			case Kind.Move: Pos = PathPoint(e); break;
			// Slerp takes the shortest turn between the two rotations, unlike iTween, which eases
			// each Euler angle on its own.
			case Kind.Rotate: Rot = Quaternion.Slerp(fromRot, toRot, e); break;
			case Kind.Shake:
				if (t >= 1f) { Pos = shakeOrigin; break; }
				float f = 1f - t;
				Pos = shakeOrigin + new Vector3(shakeAmount.x * UnityEngine.Random.Range(-1f, 1f), shakeAmount.y * UnityEngine.Random.Range(-1f, 1f), shakeAmount.z * UnityEngine.Random.Range(-1f, 1f)) * f;
				break;
		}
	}

	// Catmull-Rom through the points, one equal share of the time for each span.
	Vector3 PathPoint(float e)
	{
		int spans = points.Length - 1;
		if (spans == 1) return points[0] + (points[1] - points[0]) * e;
		float s = Mathf.Clamp(e, 0f, 1f) * spans;
		int i = Mathf.Min((int)s, spans - 1);
		float u = s - i;
		// Past either end, the first or last point is repeated as the outer control point, unlike
		// iTween, which mirrors the neighbouring point.
		Vector3 p0 = points[Mathf.Max(i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Mathf.Min(i + 2, spans)];
		return ((p1 * 2f) + (p2 - p0) * u + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (u * u) + (p1 * 3f - p0 - p2 * 3f + p3) * (u * u * u)) * 0.5f;
	}

	void Finish(bool complete)
	{
		if (stopped) return;
		stopped = true;
		Destroy(this);
		// Only oncomplete is sent, never iTween's onstart or onupdate.
		if (complete) Send("oncomplete", args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null);
	}

	void Send(string key, object value)
	{
		string method = args[key] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject target = args[key + "target"] as GameObject;
		if (target == null) target = gameObject;
		target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case EaseType.easeOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeOutQuart: return 1f - (1f - t) * (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * (1f - t) * (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
			case EaseType.easeInBounce: return 1f - Bounce(1f - t);
			case EaseType.easeOutBounce: return Bounce(t);
			default: return t;
		}
	}

	static float Bounce(float t)
	{
		const float k = 7.5625f, d = 2.75f;
		if (t < 1f / d) return k * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
		t -= 2.625f / d;
		return k * t * t + 0.984375f;
	}
}
