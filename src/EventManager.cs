using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Event hub of the character-list screens: a listener registers a GameObject and a method name
/// for an event type, and dispatchEvent sends the event to that method with SendMessage.
/// </summary>
public class EventManager : SingletonMono<EventManager>
{
	class Listener
	{
		public GameObject target;
		public string method;
	}

	private Dictionary<string, List<Listener>> listeners = new Dictionary<string, List<Listener>>();

	public void addEventListener(string type, GameObject target, string method)
	{
		List<Listener> list;
		if (!listeners.TryGetValue(type, out list))
		{
			list = new List<Listener>();
			listeners.Add(type, list);
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].target == target && list[i].method == method)
			{
				return;
			}
		}
		list.Add(new Listener { target = target, method = method });
	}

	/// <summary>
	/// Listeners whose GameObject has been destroyed are dropped.
	/// </summary>
	public void dispatchEvent(CustomEvent evt)
	{
		List<Listener> list;
		if (!listeners.TryGetValue(evt.type, out list))
		{
			return;
		}
		list.RemoveAll(l => l.target == null);
		foreach (Listener l in list.ToArray())
		{
			if (l.target != null)
			{
				l.target.SendMessage(l.method, evt, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
