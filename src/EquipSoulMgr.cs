/// <summary>
/// Loads the type_equipSoul.txt table through LoadDataSyn after the base initialization.
/// </summary>
public class EquipSoulMgr : DataSingleton<EquipSoulMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_equipSoul.txt");
    }
}
