/// <summary>
/// Loads the type_castellanprize.txt table through LoadDataSyn after the base initialization.
/// </summary>
public class CastellanprizeMgr : DataSingleton<CastellanprizeMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_castellanprize.txt");
    } 
}
