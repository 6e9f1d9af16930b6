using UnityEngine;

public class ServerTimeMgr : MonoSingleton<ServerTimeMgr>
{
	private long _serverTime;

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
		_serverTime += (long)(Time.unscaledDeltaTime * 1000f);
	}

	public void SetServerTime(string timeStr)
	{
		_serverTime = long.Parse(timeStr);
	}

	protected override void OnRelease()
	{
	}
}
