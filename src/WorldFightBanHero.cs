/// <summary>
/// Plain data record of a hero's id, an int state and a float hp value.
/// </summary>
public class WorldFightBanHero
{
    public string id;
    public int state;
    public float hp;

    public WorldFightBanHero()
    {
    }
}
