using UnityEngine;

/// <summary>
/// The game's log: Log and LogWarning print only while EnableLog is on (ServerSetting.IsDebug);
/// errors always print.
/// </summary>
public static class Debuger
{
	public static bool EnableLog = true;

	public static void Log(object message)
	{
		if (EnableLog)
		{
			Debug.Log(message);
		}
	}

	/// <summary>
	/// context names the object the message is about.
	/// </summary>
	public static void Log(object message, Object context)
	{
		Log(context != null ? message + " (" + context.name + ")" : message);
	}

	public static void LogWarning(object message)
	{
		if (EnableLog)
		{
			Debug.LogWarning(message);
		}
	}

	public static void LogError(object message)
	{
		Debug.LogError(message);
	}
}
