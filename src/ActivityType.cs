/// <summary>
/// Red point ids of activities, as the server lists them in redPointIDs.
/// </summary>
public static class ActivityType
{
	public const int activity_auction = 90;
	public const int activity_worldAuction = 91;
}
