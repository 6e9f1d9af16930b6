// Stand-in for the FingerGestures plug-in: drag and tap recognized from the pointer (Input mouse), sent to OnGestureEvent listeners and as OnDrag/OnTap messages.
using System;
using UnityEngine;

public enum ContinuousGesturePhase
{
	None,
	Started,
	Updated,
	Ended,
}

public class Gesture
{
	public Vector2 Position;
	public Vector2 StartPosition;
}

public class DragGesture : Gesture
{
	public ContinuousGesturePhase Phase;
	public Vector2 DeltaMove;
}

public class TapGesture : Gesture
{
}

// Two-finger gesture; the pointer input of this host has one finger, so nothing raises it here.
public class PinchGesture : Gesture
{
	public ContinuousGesturePhase Phase;
	public float Gap;
}

public class FingerGestures : MonoBehaviour
{
	static FingerGestures global;
	static Action<Gesture> listeners;

	// Subscribing brings up the global recognizers (what the plug-in's scene prefab holds).
	public static event Action<Gesture> OnGestureEvent
	{
		add { EnsureGlobal(); listeners += value; }
		remove { listeners -= value; }
	}

	static void EnsureGlobal()
	{
		if (global) return;
		var go = new GameObject("FingerGestures");
		DontDestroyOnLoad(go);
		global = go.AddComponent<FingerGestures>();
		go.AddComponent<DragRecognizer>();
		go.AddComponent<TapRecognizer>();
	}

	internal static void Fire(Gesture gesture)
	{
		if (listeners != null) listeners(gesture);
	}
}

public abstract class GestureRecognizer : MonoBehaviour
{
	// Pixels the pointer may move before a press counts as a drag rather than a tap.
	public float MoveTolerance = 5f;

	protected bool Moved(Vector2 a, Vector2 b)
	{
		float dx = a.x - b.x, dy = a.y - b.y;
		return dx * dx + dy * dy >= MoveTolerance * MoveTolerance;
	}

	protected static Vector2 Pointer
	{
		get { Vector3 p = Input.mousePosition; return new Vector2(p.x, p.y); }
	}

	// Recognizers on the global FingerGestures object feed OnGestureEvent; the others message their own object.
	protected void Raise(Gesture gesture, string message)
	{
		if (GetComponent<FingerGestures>() != null) FingerGestures.Fire(gesture);
		else gameObject.SendMessage(message, gesture, SendMessageOptions.DontRequireReceiver);
	}
}

public class DragRecognizer : GestureRecognizer
{
	bool pressed, dragging;
	Vector2 start, last;

	void Update()
	{
		Vector2 pos = Pointer;
		if (Input.GetMouseButtonDown(0))
		{
			pressed = true;
			dragging = false;
			start = last = pos;
		}
		if (!pressed) return;
		if (Input.GetMouseButton(0))
		{
			if (!dragging)
			{
				if (!Moved(pos, start)) return;
				dragging = true;
				Send(ContinuousGesturePhase.Started, pos, pos - start);
			}
			else if (pos.x != last.x || pos.y != last.y)
			{
				Send(ContinuousGesturePhase.Updated, pos, pos - last);
			}
			last = pos;
		}
		else
		{
			pressed = false;
			if (dragging) Send(ContinuousGesturePhase.Ended, pos, Vector2.zero);
			dragging = false;
		}
	}

	void Send(ContinuousGesturePhase phase, Vector2 pos, Vector2 delta)
	{
		var g = new DragGesture();
		g.Phase = phase;
		g.StartPosition = start;
		g.Position = pos;
		g.DeltaMove = delta;
		Raise(g, "OnDrag");
	}
}

public class TapRecognizer : GestureRecognizer
{
	bool pressed;
	Vector2 start;

	void Update()
	{
		Vector2 pos = Pointer;
		if (Input.GetMouseButtonDown(0))
		{
			pressed = true;
			start = pos;
		}
		if (!pressed) return;
		if (Input.GetMouseButton(0))
		{
			if (Moved(pos, start)) pressed = false;
			return;
		}
		pressed = false;
		var g = new TapGesture();
		g.StartPosition = start;
		g.Position = pos;
		Raise(g, "OnTap");
	}
}
