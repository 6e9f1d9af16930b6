/*
 * Reads the package table's bags column, which is an ampersand-separated list of item ids. One
 * method picks a single id at random; the other returns all ids in order.
 */
using UnityEngine;
using System.Collections.Generic;

public class PackageMgr : DataSingleton<PackageMgr>
{
    public PackageMgr() { }

    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_package.txt");
    }

    public string GetTargetThingId(string pid)
    {
        string speThings = _GetValueByPropertyName(pid, PackageKey.bags.ToString());
        if (string.IsNullOrEmpty(speThings))
        {
            Debuger.LogError("GetTargetThingId error,pid:" + pid);
            return string.Empty;
        }
        string[] speId = speThings.Split('&');
        if (speId.Length > 0)
        {
            // With int arguments Random.Range excludes the upper bound, so each id has an equal
            // chance. For bags "a&b&c" the index is 0, 1 or 2.
            int index = Random.Range(0, speId.Length);
            return speId[index];
        }

        return speId[0];
    }

    public List<string> ItemIdsList(string ItemId)
    {
        List<string> Ids = new List<string>();

        string speThings = _GetValueByPropertyName(ItemId, PackageKey.bags);

        for (int i = 0; i < speThings.Split('&').Length; i++)
        {
            Ids.Add(speThings.Split('&')[i]);
        }

        return Ids;
    }

}
