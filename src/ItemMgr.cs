/*
 * Loads the item table and offers two lookups over it. One wraps an item name in the colour markup
 * picked by the item's colour grade; the other lists the ids that Tools classifies as stones.
 */
using System.Collections.Generic;

public class ItemMgr : DataSingleton<ItemMgr>
{
    public ItemMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_item.txt");
    }

    public string GetColorName(string icid, string name)
    {
        int colour = int.Parse(_GetValueByPropertyName(icid, ItemKey.colour));
        string key = string.Empty;
        // Grades 1 to 5 map to white, green, blue, purple and orange. Any other grade leaves key
        // empty when it reaches Tools.TargetColorText.
        switch (colour)
        {
            case 1:
                key = Constant.white2;
                break;
            case 2:
                key = Constant.green2;
                break;
            case 3:
                key = Constant.blue2;
                break;
            case 4:
                key = Constant.purple2;
                break;
            case 5:
                key = Constant.orange2;
                break;
        }

        return Tools.TargetColorText(key, name);
    }

    public List<string> AllStoneID()
    {
        List<string> temp = new List<string>();
        foreach(string key in IdDataDic.Keys)
        {
            // Id 122999 is left out even when it is typed as a stone.
            if(Tools.GetDataIdType(key,true) == DataIdType.Stone && key != "122999")
            {
                temp.Add(key);
            }
        }
        return temp;
    }
}
