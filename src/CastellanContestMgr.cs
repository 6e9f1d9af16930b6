/// <summary>
/// Loads the type_castellancontest.txt table through LoadDataSyn after the base initialization.
/// </summary>
public class CastellanContestMgr : DataSingleton<CastellanContestMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_castellancontest.txt");
    } 
}
