
/// <summary>
/// Plain data holder that pairs two names with two SkinHeroData values.
/// </summary>
public class FloatNewPvpKillData
{
    public string name1;
    public string name2;
    public SkinHeroData heroIcon1;
    public SkinHeroData heroIcon2;
}
