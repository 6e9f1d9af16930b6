// Stand-in for the community "Advanced C# Messenger" script: named events with 0-3 typed arguments.
using System;
using System.Collections.Generic;

static class MessengerTable
{
	// Adds or removes one listener on the named event; each argument signature keeps its own table.
	public static void Add(Dictionary<string, Delegate> table, string eventType, Delegate handler)
	{
		if (handler == null) return;
		Delegate d;
		table.TryGetValue(eventType, out d);
		table[eventType] = Delegate.Combine(d, handler);
	}

	public static void Remove(Dictionary<string, Delegate> table, string eventType, Delegate handler)
	{
		Delegate d;
		if (handler == null || !table.TryGetValue(eventType, out d)) return;
		d = Delegate.Remove(d, handler);
		if (d == null) table.Remove(eventType);
		else table[eventType] = d;
	}

	public static Delegate Get(Dictionary<string, Delegate> table, string eventType)
	{
		Delegate d;
		table.TryGetValue(eventType, out d);
		return d;
	}
}

public static class Messenger
{
	static readonly Dictionary<string, Delegate> table = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Action handler) { MessengerTable.Add(table, eventType, handler); }
	public static void RemoveListener(string eventType, Action handler) { MessengerTable.Remove(table, eventType, handler); }

	public static void Broadcast(string eventType)
	{
		var d = MessengerTable.Get(table, eventType) as Action;
		if (d != null) d();
	}
}

public static class Messenger<T>
{
	static readonly Dictionary<string, Delegate> table = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Action<T> handler) { MessengerTable.Add(table, eventType, handler); }
	public static void RemoveListener(string eventType, Action<T> handler) { MessengerTable.Remove(table, eventType, handler); }

	public static void Broadcast(string eventType, T arg1)
	{
		var d = MessengerTable.Get(table, eventType) as Action<T>;
		if (d != null) d(arg1);
	}
}

public static class Messenger<T, U>
{
	static readonly Dictionary<string, Delegate> table = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Action<T, U> handler) { MessengerTable.Add(table, eventType, handler); }
	public static void RemoveListener(string eventType, Action<T, U> handler) { MessengerTable.Remove(table, eventType, handler); }

	public static void Broadcast(string eventType, T arg1, U arg2)
	{
		var d = MessengerTable.Get(table, eventType) as Action<T, U>;
		if (d != null) d(arg1, arg2);
	}
}

public static class Messenger<T, U, V>
{
	static readonly Dictionary<string, Delegate> table = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Action<T, U, V> handler) { MessengerTable.Add(table, eventType, handler); }
	public static void RemoveListener(string eventType, Action<T, U, V> handler) { MessengerTable.Remove(table, eventType, handler); }

	public static void Broadcast(string eventType, T arg1, U arg2, V arg3)
	{
		var d = MessengerTable.Get(table, eventType) as Action<T, U, V>;
		if (d != null) d(arg1, arg2, arg3);
	}
}
