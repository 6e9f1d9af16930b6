/*
 * Loads type_giftPackage.txt; a name is the text after the last '|' of a row's buttondes column.
 */
using System;

public class GiftVIPMgr : DataSingleton<GiftVIPMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_giftPackage.txt");
    }

    public string GetName(string id)
    {
        string[] name = idDataDic[id][GiftVIPKey.buttondes + string.Empty].Split('|');
        return name[name.Length - 1];
    }
}
