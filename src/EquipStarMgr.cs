/*
 * Star-upgrade rows from type_equipStar.txt. A row's matiral column is parsed into
 * item-id-to-count pairs. Those pairs are compared with the user's item counts from UserMgr,
 * either to test whether every need is met or to price the shortfall with each item's
 * dailyPurchaseCost from ItemMgr.
 */
using System.Collections.Generic;
using System;
public class EquipStarMgr : DataSingleton<EquipStarMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_equipStar.txt");
    }

    /// <summary>
    /// 获取升级消耗材料
    /// </summary>
    /// <param name="ecid"></param>
    public Dictionary<string, int> GetMatirals(string ecid)
    {
        Dictionary<string, string> astarMaterial = DataSingleton<EquipStarMgr>.instance.GetValuesById(ecid);
        string matirals = astarMaterial[EquipStarKey.matiral.ToString()];
        Dictionary<string, int> result = new Dictionary<string, int>();
        // The column is "0" for none or comma-separated id&count pairs: "a&3,b&5" yields a→3 and
        // b→5. A repeated id makes Dictionary.Add throw.
        if (matirals != "0")
        {
            string[] matiralArr = matirals.Split(',');
            for (int i = 0; i < matiralArr.Length; i++)
            {
                string matiralId = matiralArr[i].Split('&')[0];
                int need = int.Parse(matiralArr[i].Split('&')[1]);
                result.Add(matiralId, need);
            }
        }
        return result;
    }

    public bool isMatiralFull(string ecid)
    {
        Dictionary<string, int> matirals = DataSingleton<EquipStarMgr>.instance.GetMatirals(ecid);
        // A row with no materials counts as full.
        if (matirals.Count > 0)
        {
            foreach (var item in matirals)
            {
                if (DataSingleton<UserMgr>.instance.GetItemCtn(item.Key) < item.Value)
                {
                    return false;
                }
            }
            return true;
        }
        else
        {
            return true;
        }
    }


    public int getAutoUpStarNeedDiam(string ecid)
    {
        int ret = 0;
        Dictionary<string, int> matirals = DataSingleton<EquipStarMgr>.instance.GetMatirals(ecid);
        if (matirals.Count > 0)
        {
            foreach (KeyValuePair<string,int> pair in matirals)
            {
                if (DataSingleton<UserMgr>.instance.GetItemCtn(pair.Key) < pair.Value)
                {
                    // Only the missing amount is priced: need 5, hold 2 and unit cost 10 add 30.
                    int needCost = pair.Value - DataSingleton<UserMgr>.instance.GetItemCtn(pair.Key);
                    int perCost = int.Parse(DataSingleton<ItemMgr>.instance._GetValueByPropertyName(pair.Key, ItemKey.dailyPurchaseCost));
                    ret += perCost * needCost;
                }
            }
        }
        return ret;
    }
}
