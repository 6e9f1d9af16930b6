/// <summary>
/// Data table manager that loads type_pointGift_rankReward.txt through LoadDataSyn after the base
/// initialisation.
/// </summary>
public class IntegralGiftRankMgr : DataSingleton<IntegralGiftRankMgr>
{
    public IntegralGiftRankMgr()
    {
    }
    
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_pointGift_rankReward.txt");
    }
    
}
