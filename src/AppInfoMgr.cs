/*
 * Reads the info column of the row whose id is the key's enum name.
 */
using UnityEngine;

public class AppInfoMgr : DataSingleton<AppInfoMgr>
{
    public string GetValue(AppInfoKey key)
    {
        return _GetValueByPropertyName(key+"","info");
    }
}
