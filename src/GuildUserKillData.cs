/// <summary>
/// The player's kills in a guild fight: total, current and best streak, and kills on each side.
/// </summary>
public class GuildUserKillData
{
	public int totalKill;
	public int LSNumber;
	public int MaxLSNumber;
	public int LianMengTKill;
	public int ChengZhuTKill;
}
