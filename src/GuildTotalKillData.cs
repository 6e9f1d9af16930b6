/// <summary>
/// One user's row of the guild fight statistics: UserId 0 is the player, 3 and above the
/// castellan side; LXKill is the best kill streak.
/// </summary>
public class GuildTotalKillData
{
	public int UserId;
	public string UserName;
	public int TotalKill;
	public int LXKill;
}
