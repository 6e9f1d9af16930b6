/// <summary>
/// Which list the exchange-activity tab shows.
/// </summary>
public enum ShowState
{
	store = 0,
	task = 1,
}
