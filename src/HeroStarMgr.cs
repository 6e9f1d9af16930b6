/// <summary>
/// Reads per-star growth factors from type_heroStar.txt, keyed by hero id.
/// </summary>
public class HeroStarMgr : DataSingleton<HeroStarMgr>
{
    /// <summary>
    /// Types 文件对应
    /// </summary>
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_heroStar.txt");
    }

    public float GetRoleRiseProperty(string heroID, string starLv, string key)
    {
        // key names the base stat and starLv picks the column, e.g. "attBase" with "3" reads
        // attRise3. An unrecognised key returns 1, and a non-numeric cell throws.
        float value = 1f;
        switch (key)
        {
            case "hpBase":
                value = float.Parse(_GetValueByPropertyName(heroID, "hpRise" + starLv));
                break;
            case "attBase":
                value = float.Parse(_GetValueByPropertyName(heroID, "attRise" + starLv));
                break;
            case "defBase":
                value = float.Parse(_GetValueByPropertyName(heroID, "defRise" + starLv));
                break;
            case "magicStr":
                value = float.Parse(_GetValueByPropertyName(heroID, "magicStrRise" + starLv));
                break;
            case "wisBase":
                value = float.Parse(_GetValueByPropertyName(heroID, "wisRise" + starLv));
                break;
        }
        return value;
    }
}
