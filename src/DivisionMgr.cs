/// <summary>
/// Loads the type_division.txt table through LoadDataSyn after the base initialization.
/// </summary>
public class DivisionMgr : DataSingleton<DivisionMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_division.txt");
    }

}
