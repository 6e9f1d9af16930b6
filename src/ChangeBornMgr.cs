/// <summary>
/// Loads the type_changeBorn.txt table through LoadDataSyn after the base initialization.
/// </summary>
public class ChangeBornMgr : DataSingleton<ChangeBornMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_changeBorn.txt");
    }
}
