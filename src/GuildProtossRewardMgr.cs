using System;
using System.Collections.Generic;
using UnityEngine;


public class GuildProtossRewardMgr : DataSingleton<GuildProtossRewardMgr>
{

    public GuildProtossRewardMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_guildProtossReward.txt");
    }
    /// <summary>
    /// 获取相应的奖励信息
    /// </summary>
    /// <param name="Ranking">据此排名，去区间</param>
    /// <param name="Num">哪个名次的信息</param>
    /// <param name="prType">类型</param>
    /// <returns></returns>
    public string GetRewardInfor(int Ranking, int Num, ProtossRewardType prType)
    {
        string ret = string.Empty;

        string TempStr = string.Empty;

		int rowIndex = 0;
        List<object> ListData = new List<object>();
        foreach (KeyValuePair<string, Dictionary<string, string>> dicdata in IdDataDic)
        {
            ListData.Add(dicdata.Value);
			// rowIndex counts rows whose id is below Ranking and then indexes the list, so rows must
			// come in ascending id order; e.g. ids 1, 10, 50 with Ranking 20 give rowIndex 2, the third
			// row.
			if (Ranking > int.Parse( dicdata.Value[ProtossRewardType.id.ToString()]))
				rowIndex++;
            
            
        }

		// A Ranking above every id leaves rowIndex at Count and gives an empty reward string.
		if (ListData.Count > rowIndex)
        {
            Dictionary<string, string> dicInfor = ListData[rowIndex] as Dictionary<string, string>;
            TempStr = dicInfor[GuildProtossRewardKey.protossRankingReward.ToString()];

        }
        else
        {
            TempStr = string.Empty;
        }


        // Entries are comma-separated "id&number" pairs and Num counts from 1; Num of 0 or less
        // makes the index invalid and throws.
        if(Num<=TempStr.Split(',').Length)
        {
            TempStr=TempStr.Split(',')[Num-1];
            if (prType == ProtossRewardType.id)
            {
                TempStr = TempStr.Split('&')[0];
            }
            if (prType == ProtossRewardType.icon)
            {
                TempStr = Tools.GetIconByDataId(TempStr.Split('&')[0]);
                if (string.IsNullOrEmpty(TempStr))
                {
                    // "AAAACCC" is the fallback icon name when no icon is found.
                    TempStr = "AAAACCC";
                }
                
            }
            

            if (prType == ProtossRewardType.number)
            {
                string[] parts = TempStr.Split('&');
                TempStr = parts.Length > 1 ? parts[1] : string.Empty;
            }
        }
        else
        {
            if (prType == ProtossRewardType.icon)
            {
                TempStr = "AAAACCC";
            }
            if (prType == ProtossRewardType.number)
            {
                TempStr = string.Empty;
            }
        }


      
        ret = TempStr;
        return ret;
    }





    void Start()
    {

    }


    void Update()
    {
    }
}
