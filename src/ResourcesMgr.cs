/*
 * Loads the resource table and looks up rows by their userField column.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourcesMgr : DataSingleton<ResourcesMgr> {

    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_resources.txt");
    }
    public string GetResourceId(string userKey)
    {
        foreach (Dictionary<string, string> item in idDataDic.Values)
        {
            // Concatenating with an empty string turns the enum member into its name, which serves
            // as the column key.
            if (item[ResourcesKey.userField + ""] == userKey)
            {
                return item[ResourcesKey.id + ""];
            }
        }
        return string.Empty;
    }
    public string GetResouceValue(UserKey userKey, ResourcesKey resourcesKey)
    {
        foreach (Dictionary<string, string> item in idDataDic.Values)
        {
            if (item[ResourcesKey.userField + ""] == userKey.ToString())
            {
                return item[resourcesKey + ""];
            }
        }
        // Unlike GetResourceId, a missing user field gives null rather than an empty string.
        return null;
    }
}
