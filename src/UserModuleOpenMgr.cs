/*
 * Tracks which modules are opened as a map from module name to a flag string. InitData sends
 * request "1011". ApplyModuleOpenData merges a name-to-value dictionary into dataDic and signals
 * load completion. IsModuleHasOpened only needs the name to be present, while IsModuleOpenOnce
 * also needs the stored value to be "1".
 */
using System.Collections.Generic;
using UnityEngine;

public class UserModuleOpenMgr : DataSingleton<UserModuleOpenMgr>
{

    public override void InitData()
    {
        base.InitData();
        MonoSingleton<HttpRequestControl>.instance.SendRequest("1011", null, true);
    }

    public void ApplyModuleOpenData(Dictionary<string,object> datas)
    {
        foreach (KeyValuePair<string, object> kv in datas)
        {
            string key = kv.Key;
            string value = kv.Value.ToString();
            if(dataDic.ContainsKey(key))
            {
                dataDic[key] = value;
            }
            else
            {
                dataDic.Add(kv.Key, kv.Value.ToString());
            }
        }
        this.OnLoadFinish();
    }

    public bool IsModuleHasOpened(string moduleName)
    {
        if (string.IsNullOrEmpty(moduleName))
        {
            Debuger.LogError("UserModuleOpenMgr 模块名不对:" + moduleName);
            // A null or empty name is logged and reported as open.
            return true;
        }

        if(this.DataDic.ContainsKey(moduleName))
        {
            return true;
        }

        return false;
    }

    public bool IsModuleOpenOnce(string moduleName)
    {
        if (string.IsNullOrEmpty(moduleName))
        {
            Debuger.LogError("UserModuleOpenMgr 模块名不对:" + moduleName);
            return true;
        }

        if (this.DataDic.ContainsKey(moduleName) && this.DataDic[moduleName] == "1")
        {
            return true;
        }

        return false;
    }
}
