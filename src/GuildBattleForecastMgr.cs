/*
 * Holds guild battle forecast rows, each keyed by id and naming a target guild (tgid) with a
 * predicted rank (trank). InitData loads no table here, so the rows come from elsewhere. Lookups
 * scan every row without stopping, so the last match wins. SetRanking and AddForecastData first
 * clear the rank from any row that holds it, so a rank is moved to its new row rather than
 * duplicated.
 */
using System.Collections.Generic;
using UnityEngine;


public class GuildBattleForecastMgr : DataSingleton<GuildBattleForecastMgr>
{

    public GuildBattleForecastMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
    }


    public string GetValue(int Rank, GuildBattleForecastKey keys)
    {
        string ret = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            // Returns the column from the last row whose trank equals Rank, or an empty string
            // when no row holds that rank.
            if (dicInfo.Value[GuildBattleForecastKey.trank.ToString()] == Rank.ToString())
                ret = dicInfo.Value[keys.ToString()];
            
        }
        return ret;
    
    }

    public void SetRanking(string Ids, int Ranking)
    {
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            // Both checks run on the same row in order: if the row for Ids already held Ranking,
            // it is cleared and then set again, so it keeps the rank.
            if (dicInfo.Value[GuildBattleForecastKey.trank.ToString()] == Ranking.ToString())
            {
                dicInfo.Value[GuildBattleForecastKey.trank.ToString()] = string.Empty;
            }
            
            if (dicInfo.Value[GuildBattleForecastKey.tgid.ToString()] == Ids)
            {
                dicInfo.Value[GuildBattleForecastKey.trank.ToString()] = Ranking.ToString();
            }
               

        }

    }

    public string GetRankingNumber(string GuildID)
    {
        string ret = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            if (dicInfo.Value[GuildBattleForecastKey.tgid.ToString()] == GuildID)
                ret = dicInfo.Value[GuildBattleForecastKey.trank.ToString()];
            
        }
        return ret;  
     }
    /// <summary>
    /// 添加预选赛
    /// </summary>
    public void AddForecastData(string GuildID, string Ranking)
    {
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            // Frees the rank before the new row takes it; an existing row for the same guild is
            // kept, not replaced.
            if (dicInfo.Value[GuildBattleForecastKey.trank.ToString()] == Ranking.ToString())
            {
                dicInfo.Value[GuildBattleForecastKey.trank.ToString()] = string.Empty;
            }
        }
       
        string uId = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString());

        string Ugid = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id);

        
        Dictionary<string, string> dicDataInter = new Dictionary<string, string>();

            // The id and the dictionary key are both Count + 1, read before the row is added, so
            // with 3 rows the new row gets "4".
            dicDataInter.Add(GuildBattleForecastKey.id.ToString(), (IdDataDic.Count + 1).ToString());
            dicDataInter.Add(GuildBattleForecastKey.uid.ToString(), uId);
            dicDataInter.Add(GuildBattleForecastKey.ugid.ToString(), Ugid);
            dicDataInter.Add(GuildBattleForecastKey.tgid.ToString(), GuildID);
            dicDataInter.Add(GuildBattleForecastKey.trank.ToString(), Ranking);
            dicDataInter.Add(GuildBattleForecastKey.recTime.ToString(), string.Empty);

            idDataDic.Add((IdDataDic.Count + 1).ToString(), dicDataInter);

            
    }

    void Start()
    {

    }


    void Update()
    {
    }

}
