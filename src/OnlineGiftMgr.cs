/// <summary>
/// Data table manager that loads type_online_reward.txt through LoadDataSyn after the base
/// initialisation.
/// </summary>
public class OnlineGiftMgr : DataSingleton<OnlineGiftMgr>
{
    public OnlineGiftMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_online_reward.txt");
    }

}
