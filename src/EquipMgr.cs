/*
 * Equipment config rows from type_equipment.txt, read by config id. They supply the first part of
 * each upgrade attribute and a name wrapped in the text color for the row's color value. A fight
 * value is computed by Tools.GetFightVal from the config data that UserEquipMgr returns for a user
 * equipment id.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
// 装备表
public class EquipMgr : DataSingleton<EquipMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_equipment.txt");
    }

    public string GetShowProperty(string ecid)
    {
        string ret = string.Empty;
        string upAtt1 = _GetValueByPropertyName(ecid, EquipKey.upAtt1);
        string upAtt2 = _GetValueByPropertyName(ecid, EquipKey.upAtt2);
        // "0" means no attribute; otherwise only the part before the first '&' is kept. upAtt1
        // "a&5" with upAtt2 "b&3" gives "a&b", and both "0" gives an empty string.
        if (upAtt1 != "0" && upAtt2 != "0")
        {
            ret = upAtt1.Split('&')[0] + "&" + upAtt2.Split('&')[0];
        }
        else if (upAtt1 == "0" && upAtt2 != "0")
        {
            ret = upAtt2.Split('&')[0];
        }
        else if (upAtt1 != "0" && upAtt2 == "0")
        {
            ret = upAtt1.Split('&')[0];
        }

        return ret;
    }

    public int GetEquipFightVal(string eid)
    {
        int result = 0;
        Dictionary<string, string> equipConfigValue = DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(eid, false, false, 0, -1);
        // A null config result gives a fight value of 0.
        if (equipConfigValue != null)
        {
            result = Tools.GetFightVal(equipConfigValue);
        }
        return result;
    }

    public string GetColorName(string ecid, string name)
    {
        int color = int.Parse(_GetValueByPropertyName(ecid, EquipKey.color + string.Empty));
        string colorTextStr = string.Empty;
        // Colors 1 to 5 pick white, green, blue, purple and orange; any other value leaves the
        // color string empty before it is applied to the name.
        switch (color)
        {
            case 1:
                colorTextStr = Constant.white2;
                break;
            case 2:
                colorTextStr = Constant.green2;
                break;
            case 3:
                colorTextStr = Constant.blue2;
                break;
            case 4:
                colorTextStr = Constant.purple2;
                break;
            case 5:
                colorTextStr = Constant.orange2;
                break;
        }

        return Tools.TargetColorText(colorTextStr, name);
    }
}
