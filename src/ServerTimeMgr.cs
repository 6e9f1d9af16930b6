/*
 * Keeps a millisecond server clock that a server-sent value resets and Update advances by real
 * frame time.
 */
using UnityEngine;

public class ServerTimeMgr : MonoSingleton<ServerTimeMgr>
{
	private long _serverTime;

	private double _remainderMs;

	public long ServerTime
	{
		get
		{
			return _serverTime;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
		// Unscaled time keeps the clock running while the game is paused. Fractional milliseconds
		// carry over: 16.6 ms adds 16 and keeps 0.6, and the next 16.6 ms adds 17.
		double ms = Time.unscaledDeltaTime * 1000.0 + _remainderMs;
		long whole = (long)ms;
		_remainderMs = ms - whole;
		_serverTime += whole;
	}

	public void SetServerTime(string timeStr)
	{
		// long.Parse throws on a non-numeric string and leaves the clock unchanged.
		_serverTime = long.Parse(timeStr);
	}

	protected override void OnRelease()
	{
	}
}
