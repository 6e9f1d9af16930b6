/*
 * Serves daily sign-in rewards from the daily sign table in two ways. GetRewardDay reads a "dayN"
 * column from the row whose id is the type_ljdl activity's id. GetDayCount and GetReward use
 * signData, built lazily by ReadData on first use, which groups rows by signId into day-to-reward
 * maps.
 */
using System.Collections.Generic;
using UnityEngine;

public class SignInMgr : DataSingleton<SignInMgr>
{
    /// <summary>
    /// signId to (day to rewards); null until the first GetDayCount or GetReward call.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> signData;

    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_dailySign.txt");
    }

    public string GetRewardDay(int Day)
    {
        string temp = string.Empty;
        foreach (var kv in IdDataDic)
        {
            // Last matching row wins; Day 3 reads column "day3"; empty string if no row matches.
            if(kv.Value[SignInKey.id.ToString()] == DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_ljdl").activityId)
            {
                temp =  kv.Value["day" + Day];
            }
        }
        return temp;
    }

    private void ReadData()
    {
        // Assigned before the empty check, so an empty table leaves an empty map that is not
        // rebuilt later.
        signData = new Dictionary<string, Dictionary<string, string>>();  
        if (idDataDic == null || idDataDic.Count == 0)
        {
            return;
        }
        foreach (string id in idDataDic.Keys)
        {
            if (idDataDic[id].ContainsKey("signId"))
            {
                if (!signData.ContainsKey(idDataDic[id]["signId"]))
                {
                    Debug.Log("siginid:" + idDataDic[id]["signId"]);
                    Dictionary<string, string> temp = new Dictionary<string, string>();
                    temp.Add(idDataDic[id]["day"], idDataDic[id]["rewards"]);
                    signData.Add(idDataDic[id]["signId"], temp);
                }
                else
                {
                    // A second row with the same signId and day makes Add throw ArgumentException.
                    signData[idDataDic[id]["signId"]].Add(idDataDic[id]["day"], idDataDic[id]["rewards"]);
                }
            }
            else
            {
                // Rows lacking signId are logged and left out of signData.
                Debug.Log("没有活动的signId");
            }
        }
    }

    public int GetDayCount(string signID)
    {
        if (signData == null)
        {
            ReadData();
        }
        // An unknown signId counts as zero days.
        if (signData.ContainsKey(signID))
        {
            return signData[signID].Count;
        }
        return 0;
    }

    public string GetReward(string sginId, string dayName)
    {
        if (signData == null)
        {
            ReadData();
        }
        if (signData.ContainsKey(sginId) && signData[sginId].ContainsKey(dayName))
        {
            return signData[sginId][dayName];
        }
        // Null when either the signId or the day is absent.
        return null;
    }
}
