/*
 * Holds the player's thirty-day sign-in state and reads rewards from the thirty-day sign table.
 * SetData must run first: it stores the server dictionary and derives the day count, sign and
 * resign counts and last sign time that CanGet uses. GetHero30Reward picks one comma-separated
 * "id&value" entry from a day's hero30Reward cell and turns it into an icon, amount, name,
 * description, hero flag or raw id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SignIn30DayMgr : DataSingleton<SignIn30DayMgr>
{
    /// <summary>
    /// Number of non-'0' characters in the server's signDays string.
    /// </summary>
    public int curSignInDay;
    public int canSignInDay;
    public int resignCount;
    /// <summary>
    /// Server lastDate value, passed to Tools.RefreshTimePoint by CanGet.
    /// </summary>
    public long lastSignInTime;
    /// <summary>
    /// Raw server dictionary from the last SetData call.
    /// </summary>
    public Dictionary<string, object> curData;
    public bool IsOpen30Hero;
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_thirtydailySign.txt");
    }

    /// <summary>
    /// 检查是否可以领取签到礼包
    /// </summary>
    /// <returns>返回检查结果</returns>
    public bool CanGet()
    {
        // A player with no sign-ins yet can always claim.
        if (curSignInDay == 0)
        {
            return true;
        }
        return Tools.RefreshTimePoint(lastSignInTime, 0);
    }

    public void SetData(Dictionary<string, object> datas)
    {
        curData = datas;
        // Any missing key makes the indexer throw KeyNotFoundException, and non-numeric values
        // make Parse throw.
        curSignInDay = GetCurSignInDay(curData["signDays"].ToString());
        canSignInDay = int.Parse(curData["canSignDays"].ToString());
        resignCount = int.Parse(curData["resignCount"].ToString());
        lastSignInTime = long.Parse(curData["lastDate"].ToString());
    }

    public string GetHero30Reward(string Dates, int Indexs,int Types)
    {
        string hero30Reward = "0";
        hero30Reward = DataSingleton<SignIn30DayMgr>.instance._GetValueByPropertyName(Dates, SignIn30DayKey.hero30Reward.ToString());
        // An empty cell returns "0"; an Indexs beyond the entry count returns the whole cell
        // unchanged, and Indexs must be at least 1.
        if (string.IsNullOrEmpty(hero30Reward))
            hero30Reward = "0";
        else if (hero30Reward.Split(',').Length >= Indexs)
        {

            if (Types == 1)
            {
                // Types 1 to 6 read entry Indexs - 1; for "1001&5,1221&10" with Indexs 2 the id is
                // "1221" and the value "10".
                string icon = hero30Reward.Split(',')[(Indexs - 1)].Split('&')[0];
                hero30Reward = Tools.GetIconByDataId(icon);
            }
            if (Types == 2)
            {
                string Id = hero30Reward.Split(',')[(Indexs - 1)].Split('&')[0];
                // With the example above Types 2 gives "10" plus the localized soul-stone suffix,
                // because "1221" starts with "122"; an entry without '&' throws here.
                hero30Reward = hero30Reward.Split(',')[(Indexs - 1)].Split('&')[1];
                if (Id.IndexOf("122")==0)
                {
                    hero30Reward += DataSingleton<LocalizationMgr>.instance.GetValue("英雄魂石");
                }
            }
            if (Types == 3)
            {
                string Id = hero30Reward.Split(',')[(Indexs - 1)].Split('&')[0];
                hero30Reward = Tools.GetNameByDataId(Id);
            }
            if (Types == 4)
            {
                string Id = hero30Reward.Split(',')[(Indexs - 1)].Split('&')[0];
                hero30Reward = Tools.GetDesByDataId(Id);
            }
            if (Types==5)
            {
                string Id = hero30Reward.Split(',')[(Indexs - 1)].Split('&')[0];
                // Returns "1" when the entry id is a hero, otherwise "0".
                if(Tools.GetDataIdType(Id, false)==DataIdType.Hero)
                {
                    hero30Reward = "1";
                }
                else
                {
                    hero30Reward = "0";
                }

            }
            if (Types==6)
            {
                // Any Types outside 1 to 6 leaves the raw cell string.
                hero30Reward = hero30Reward.Split(',')[(Indexs - 1)].Split('&')[0];
            }

        }
        return hero30Reward;
    }



    public int GetCurSignInDay(string dayStr)
    {
        int time = 0;
        // Counts every character other than '0', so "1101000" gives 3.
        for (int i = 0; i < dayStr.Length; i++)
        {
            if (dayStr[i] != '0')
            {
                time += 1;
            }
        }
        return time;
    }
}
