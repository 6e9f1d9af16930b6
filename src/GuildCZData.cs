/// <summary>
/// One hero of the guild city fight (the teach guild scene): which user brings it (Pcode), its
/// spawn point under the born position (IndexHero), and whether it fights on the player's side.
/// </summary>
public class GuildCZData
{
	public string HeroId;
	public int Pcode;
	public string IndexHero;
	public bool IsPlay;
}
