/*
 * Loads the growup-fund table and returns its first row in dictionary order, or null when it is
 * empty.
 */
using System.Collections.Generic;

public class BuyGrowupFundMgr : DataSingleton<BuyGrowupFundMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_buy_growupFund.txt");
    }

    public Dictionary<string, string> GetBuyGrowupFundData()
    {
        foreach (var item in idDataDic.Values)
        {
            return item;
        }
        return null;
    }
}
