/// <summary>
/// Data table manager that loads type_pointGift_firstReward.txt through LoadDataSyn after the base
/// initialisation.
/// </summary>
public class IntegralGiftFirstMgr : DataSingleton<IntegralGiftFirstMgr>
{
    public IntegralGiftFirstMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_pointGift_firstReward.txt");
    }
    
}
