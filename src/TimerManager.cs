using System;

/// <summary>
/// Timers shown by the UI, counted on the server clock.
/// </summary>
public class TimerManager
{
	public static readonly TimerManager instance = new TimerManager();

	/// <summary>
	/// Seconds left until the weekly ranking resets, next Monday 00:00 (0 to 604800).
	/// </summary>
	public int UpdateWeeklyRankTimer()
	{
		DateTime now = Tools.GetServerDateTime();
		int daysToMonday = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;
		if (daysToMonday == 0)
		{
			daysToMonday = 7;
		}
		DateTime reset = now.Date.AddDays(daysToMonday);
		return (int)(reset - now).TotalSeconds;
	}
}
