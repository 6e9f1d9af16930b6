/*
 * Keeps the guild as a flat map of column name to string value in dataDic. ApplyLoadData copies a
 * server dictionary into it through SetValue, which adds or overwrites each key and broadcasts
 * "RefreshGuildHall" once per key. GuildSetValue writes without any broadcast. GetValue returns
 * null while the map is empty.
 */
using System.Collections.Generic;
using UnityEngine;


public class GuildMgr : DataSingleton<GuildMgr>
{
    
    public List<object> ShowWishData;
    public List<object> PersongProtossRanking;
    public List<object> GuildProtossRanking;
    public string exitTime = string.Empty;

    public GuildMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
    }

    public void GuildSetValue(string property, string val)
    {
        if (string.IsNullOrEmpty(property) && !this.dataDic.ContainsKey(property))
        {
            Debuger.LogError("property value error! property=" + property);
            return;
        }

        dataDic[property] = val;
    }

    /// <summary>
    /// 修改用户数据，并及时通知Ui刷新對應的Key
    /// </summary>
    /// <param name="property"></param>
    /// <param name="val"></param>
    public void SetValue(string property, string val)
    {
        if (string.IsNullOrEmpty(property))
        {
            Debuger.LogError("property value error!");
            return;
        }

        if (dataDic.ContainsKey(property))
            dataDic[property] = val;
        else
            dataDic.Add(property, val);

       Messenger.Broadcast("RefreshGuildHall");
    }

    public string GetValue(GuildKey ColomnName)
    {
        if (dataDic.Count > 0)
        {
            // Once the map has any entries, a column missing from it throws KeyNotFoundException
            // instead of returning null.
            return dataDic[ColomnName.ToString()];
        }
        return null;
    }

        public void ApplyLoadData(Dictionary<string, object> datas)
    {
        foreach (KeyValuePair<string, object> kv in datas)
        {
            // Values are stored via ToString, so a null value in datas throws.
            SetValue(kv.Key, kv.Value.ToString());
        }
    }
}
