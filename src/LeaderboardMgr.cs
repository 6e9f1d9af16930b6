/*
 * Keeps ranking lists that arrive as loose object lists, turning each entry into a string-keyed
 * dictionary. Each Apply method clears its target first, so a call replaces the earlier ranking
 * instead of appending to it. Datas exposes the private general list through a getter only.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderboardMgr : MonoSingleton<LeaderboardMgr>
{
    private List<Dictionary<string, object>> datas = new List<Dictionary<string, object>>();
    public List<Dictionary<string, object>> PowerDatas = new List<Dictionary<string, object>>();
    public List<object> ThreePowerData = new List<object>();
    public List<object> MaxPowerData = new List<object>();//最大战力

    public List<Dictionary<string, object>> lightBattleData = new List<Dictionary<string, object>>();
    public List<Dictionary<string, object>> LevelDatas = new List<Dictionary<string, object>>();

    public LeaderboardMgr()
    {

    }

    public List<Dictionary<string, object>> Datas
    {
        get
        {
            return datas;
        }
    }

    public void ApplyPowerDatas(List<object> list)
    {
        PowerDatas.Clear();
        foreach (object obj in list)
        {
            // An entry that is not a dictionary becomes null through the as cast and is still
            // added, so the output count equals the input count.
            Dictionary<string, object> data = obj as Dictionary<string, object>;
            PowerDatas.Add(data);
        }
    }

    public void AppLevelDatas(List<object> list)
    {
        LevelDatas.Clear();
        foreach (object obj in list)
        {
            Dictionary<string, object> data = obj as Dictionary<string, object>;
            LevelDatas.Add(data);
        }
    }

    public void ApplyDatas(List<object> list)
    {
        datas.Clear();
        foreach (object obj in list)
        {
            Dictionary<string, object> data = obj as Dictionary<string, object>;
            datas.Add(data);
        }
    }
}
