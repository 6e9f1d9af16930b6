/*
 * Keeps one user's record as string fields in the inherited dataDic and idDataDic, and applies a
 * pending reward payload held in obtainDic to other managers. ApplyDataBase merges the server
 * dictionary into dataDic, rekeys idDataDic by the uid field, then signals load completion and
 * broadcasts UpdateSummonerInformation. ApplyObtainData consumes obtainDic: resource counts go to
 * UserMgr, equipment lists go to UserEquipMgr, and fields named after UserKey values go to
 * UserMgr.SetValues. It then empties obtainDic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserMidasMgr : DataSingleton<UserMidasMgr>
{

    public List<object> eventList = new List<object>();

    public Dictionary<string, object> obtainDic = new Dictionary<string, object>();

    public int dicePoint = 1;

    public string pvpBoxId = string.Empty;

    public override void InitData()
    {
        base.InitData();
    }

    public override void ApplyDataBase(List<object> values)
    {
        Debuger.Log("ApplyDataBase UserMidasMgr");
        var data = values[0] as Dictionary<string, object>;
        foreach (KeyValuePair<string, object> kv in data)
        {
            if (dataDic.ContainsKey(kv.Key))
            {
                // Appending string.Empty stores each value's string form, and a null value as an
                // empty string. Keys missing from the payload keep their old values.
                dataDic[kv.Key] = kv.Value + string.Empty;
            }
            else
            {
                dataDic.Add(kv.Key, kv.Value + string.Empty);
            }
        }

        idDataDic.Clear();
        // The uid field must be in dataDic at this point, or the indexer throws.
        idDataDic.Add(dataDic[UserKey.uid + string.Empty], dataDic);

        OnLoadFinish();

        Messenger.Broadcast("UpdateSummonerInformation");
    }

    public string GetValue(string property)
    {
        if (dataDic.Count > 0)
        {
            // Once dataDic has any entry, an unknown property throws instead of returning null.
            return dataDic[property];
        }
        return null;
    }

    public void SetValue(string property, string val)
    {
        if (string.IsNullOrEmpty(property) || string.IsNullOrEmpty(val))
        {
            Debuger.LogError("property value error!");
            return;
        }
        dataDic[property] = val;
    }

    public void ApplyObtainData()
    {
        //添加资源
        if (obtainDic.ContainsKey("res"))
        {
            var resDatas = obtainDic["res"] as Dictionary<string, object>;
            foreach (KeyValuePair<string, object> kv in resDatas)
            {
                var resKey = kv.Key;
                // Each resource value must parse as an int, or the exception stops everything
                // after it, and obtainDic is not cleared.
                int change = int.Parse(kv.Value.ToString());
                DataSingleton<UserMgr>.instance.SetItemCtn(resKey, change);
            }
        }

        if (obtainDic.ContainsKey("equis"))
        {
            var equipDatas = obtainDic["equis"] as List<object>;
            DataSingleton<UserEquipMgr>.instance.ApplyDataBaseNoClear(equipDatas);
        }

        var keys = new List<string>();
        var values = new List<string>();

        string[] stringArray = System.Enum.GetNames(typeof(UserKey));

        foreach (KeyValuePair<string, object> kv in obtainDic)
        {
            foreach (string us in stringArray)
            {
                // Only keys that match a UserKey name exactly are copied, with "res" excluded, and
                // each value is sent as its ToString form.
                if (us == kv.Key && us != "res")
                {
                    keys.Add(kv.Key);
                    values.Add(kv.Value.ToString());
                }
            }
        }

        DataSingleton<UserMgr>.instance.SetValues(keys, values);

        obtainDic.Clear();
        return;
    }
}
