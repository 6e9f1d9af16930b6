/*
 * Holds the player's hunt state as flat string properties in dataDic. ApplyUserHuntData fills it
 * from a server map. GetStarByMonsterId parses the monsterStars property to read one monster's
 * star count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UserHuntMgr : DataSingleton<UserHuntMgr>
{
    public string CurrentStar=string.Empty;

    public UserHuntMgr()
    {

    }

    public override void InitData()
    {
        base.InitData();
    }

    /// <summary>
    /// Returns null only while dataDic is empty; once anything is stored, asking for an absent
    /// property throws KeyNotFoundException.
    /// </summary>
    public string GetValue(string property)
    {
        if (dataDic.Count > 0)
        {
            return dataDic[property];
        }
        return null;

    }

    public void SetValue(string property, string val)
    {
        if (string.IsNullOrEmpty(property))
        {
            Debuger.LogError("property value error!");
            return;
        }
        if (dataDic.ContainsKey(property))
        {
            dataDic[property] = val;
        }
        else
        {
            dataDic.Add(property, val);
        }

    }

    /// <summary>
    /// Each value is stored as its ToString(), so nested objects keep only their string form; this
    /// is the shape GetStarByMonsterId parses.
    /// </summary>
    public void ApplyUserHuntData(Dictionary<string, object> datas)
    {
        foreach (KeyValuePair<string, object> kvp in datas)
        {
            DataSingleton<UserHuntMgr>.instance.SetValue(kvp.Key, kvp.Value.ToString());
        }
    }

    /// <summary>
    /// Strips braces, splits on commas into id:star pairs and returns the star of the last pair
    /// whose id matches, or 0. Example: "{5:3,7:1}" with MonsterId "7" gives pairs "5:3" and "7:1"
    /// and returns 1. A matched pair without a numeric star makes int.Parse throw.
    /// </summary>
    public int GetStarByMonsterId(string MonsterId)
    {
        int star=0;
        string StarsString = GetValue(UserHuntKey.monsterStars.ToString()).Replace("{", string.Empty).Replace("}", string.Empty);
        if (!string.IsNullOrEmpty(StarsString))
        {
            int Num = StarsString.Split(',').Length;
            for (int i = 0; i < Num; i++)
            {
                string LineString = StarsString.Split(',')[i];
                if (LineString.Split(':')[0] == MonsterId)
                {
                    star = int.Parse(LineString.Split(':')[1]); ;
                }
            }
        }
        return star;
    }

    /// <summary>
    /// Sample is set to dataDic itself, so matching columns are written straight into this
    /// manager's state and the returned map is that same dictionary. Names not already present are
    /// skipped, and Values must be at least as long as ColoumNames.
    /// </summary>
    public Dictionary<string, string> SetValues(List<string> ColoumNames,List<string> Values)
    {
        Dictionary<string, string> Sample=new Dictionary<string,string>();
        Sample = dataDic;
        for (int i = 0; i < ColoumNames.Count; i++)
        {
            if (Sample.ContainsKey(ColoumNames[i]))
            {
                Sample[ColoumNames[i]] = Values[i];
            }
        }
        return Sample;
    }
}
