/// <summary>
/// Data table manager that loads its reward table through LoadDataSyn after the base
/// initialisation.
/// </summary>
public class MeiZuRewardMgr : DataSingleton<MeiZuRewardMgr>
{
    public MeiZuRewardMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_meizu_reward.txt");
    }
    
}
