/*
 * Prices repeated purchases from type_buyPower.txt, whose rows are keyed by purchase ordinal "1",
 * "2" and so on, with one cost column per BuyPowerKey. One ordinal's cost is read with clamping to
 * the last row. The total for the next Number purchases starts after the purchase count stored in
 * UserMgr. A budget is matched against running cost totals to give a row ordinal.
 */
using System;

public class BuyPowerMgr : DataSingleton<BuyPowerMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_buyPower.txt");
    }

    public int GetCost(int time, BuyPowerKey buyPowerKey)
    {
        // Ordinals past the last row reuse its cost: with 20 rows, a 25th purchase is priced as
        // the 20th.
        if (time > idDataDic.Count)
        {
            time = idDataDic.Count;
        }
        int cost = int.Parse(_GetValueByPropertyName(time.ToString(), buyPowerKey.ToString()));
        return cost;
    }

    // 获取对应购买次数船的钻石总量
    public int GetAddValue(int Number, BuyPowerKey buyPowerKey)
    {
        int result = 0;
        int addValue = 0;
        int leftTime = 0;
        // Both gold columns follow the stored gold purchase count and every other column follows
        // the power count; adding 1 gives the ordinal of the next purchase.
        if (buyPowerKey == BuyPowerKey.gold || buyPowerKey == BuyPowerKey.goldHandCost)
        {
            leftTime = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyGoldCount.ToString())) + 1;
        }
        else
        {
            leftTime = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyPowerCount.ToString())) + 1;
        }
        if (Number > IdDataDic.Count)
        {
            Debuger.LogError("Number=" + Number + ">IdDataDic.Count=" + IdDataDic.Count + ",Error!");
            return result;
        }
        else if (Number + leftTime > IdDataDic.Count + 1)
        {
            return result;
        }
        else
        {
            // Sums rows leftTime to leftTime+Number-1. With two purchases made and Number 3, that
            // is rows 3, 4 and 5; the check above returns 0 when the last of these would pass the
            // final row.
            for (int i = leftTime; i < Number + leftTime; i++)
            {
                int value = 0;
                // An unparseable cell is logged and adds 0.
                if (!int.TryParse(idDataDic[i.ToString()][buyPowerKey.ToString()], out value))
                {
                    Debuger.LogError("Parsse Exp Error, id:" + i + " expKey:" + buyPowerKey.ToString());
                }
                addValue += value;
            }
            result = addValue;
            return result;
        }
    }

    //可以购买多少上次数
    public string GetNumberByDiamous(int Diamous, BuyPowerKey buyPowerKey)
    {
        string result = "0";
        int addValue = 0;
        for (int i = 1; i <= IdDataDic.Count; i++)
        {
            int value = 0;
            if (!int.TryParse(idDataDic[i.ToString()][buyPowerKey.ToString()], out value))
            {
                Debuger.LogError("Parsse Exp Error, id:" + i + " expKey:" + BuyPowerKey.goldHandCost.ToString());
            }
            addValue += value;
            // With costs 10, 20, 30 and a budget of 25, row 2 is the first whose running total
            // (30) exceeds the budget, so "2". On an exact match the check below also holds, so
            // the row count is returned; a budget of 0 ends with "0".
            if (Diamous < addValue && Diamous > addValue - value)
            {
                result = i.ToString();
                break;
            }
            else if (Diamous == addValue)
            {
                result = (i + 1).ToString();
                break;
            }

        }
        if (Diamous >= addValue)
        {
            result = IdDataDic.Count.ToString();
        }
        return result;
    }
}
