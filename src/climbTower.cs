/*
 * ClimbRewards is a serializable tally of one climb's gold, magic, goods, time and kills.
 * climbTowerMgr loads type_climbTower.txt and holds climb state: sync fields, the halo ids granted
 * during the climb, and their per-stat totals built by DealWithBuff, which clears and rebuilds
 * AddBuffData on each call.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ClimbRewards
{
    public int GoldCoinNumber;
    public int MagicNumber;
    public int GoodsNumber;
    public float gameTime;
    public int KillMonsterNumber;
}

public class climbTowerMgr : DataSingleton<climbTowerMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_climbTower.txt");
    }

    public string lastUpdateTime = "0";
    public string validateToken = string.Empty;
    public Dictionary<string, object> ClimbAddBuffData = new Dictionary<string, object>();
    public Dictionary<string, float> AddBuffData = new Dictionary<string, float>();
    public void DealWithBuff()
    {
        if (ClimbAddBuffData == null)
            return;
        AddBuffData.Clear();
        // As Tools.ClimbSimpleAddHeroBuffs: each halo's attr1 stat gets its attr4 amount, summed by stat.
        foreach (var item in ClimbAddBuffData)
        {
            string RateAttr = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(item.Value.ToString(), HaloKey.attr1);
            float val = float.Parse(DataSingleton<HaloMgr>.instance._GetValueByPropertyName(item.Value.ToString(), HaloKey.attr4));
            // Example: two halos with the same attr1 stat and attr4 values 5 and 3 leave 8 under
            // that stat.
            AddBuffData[RateAttr] = (AddBuffData.ContainsKey(RateAttr) ? AddBuffData[RateAttr] : 0) + val;
        }
    }
    
    public string GetMonsterIDByIds(string ids , AI ai)
    {
        string id = string.Empty;
        string[] tmp = ids.Split('&');
        string fir = tmp[0];
        
        // ids must have the form "column&index". With a cell "m1&m2&m3" in that column of the
        // current ClimbId row, index 2 gives "m2". Any other shape, or an index beyond the cell's
        // count, logs an error and returns an empty id.
        if (tmp.Length == 2)
        {
            string tmp2 = _GetValueByPropertyName(MonoSingleton<GameControl>.instance.ClimbId, fir);
            int seconds = int.Parse(tmp[1]);
            if (seconds > tmp2.Split('&').Length)
            {
                Debuger.LogError("monsterId &符号后的序号大于表中填的数量，id:" + ids + "   name:" + ai.GetRootGameObject().name);
            }else
            {
                id = tmp2.Split('&')[seconds - 1];
            }
        }else
        {
            Debuger.LogError("怪物 id :" + ids + "   name:" + ai.GetRootGameObject().name + ",配置错误！");        
        }
        return id;
    }
    public void SendClimbTower()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        // Sends the row count of the loaded table as "length".
        data.Add("length", idDataDic.Count);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2170", data, true);
    }
}
