/*
 * Bond rows from type_fetters.txt, keyed by hero id, each with up to four slots of roleIdN,
 * propertyTypeN and propertyValueN. The value holds '&'-separated amounts per star. Lookups return
 * a slot's localized type or a star's percentage, and scale a property by the bonus of slots of
 * the matching type. They also build localized bond lines for each slot that lists a given hero,
 * using star levels and cids from UserRolesMgr.
 */
using System.Collections.Generic;
using System;
public class FettersMgr : DataSingleton<FettersMgr>
{
    public int identifie;
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_fetters.txt");
    }

    public string GetValueByHeroID(string HeroID, FettersKey fk)
    {
        string valusStr = string.Empty;
        // A full scan comparing row ids with HeroID; returns that row's column, or empty when
        // absent.
        foreach (KeyValuePair<string, Dictionary<string, string>> item in IdDataDic)
        {
            if (item.Key.ToString() == HeroID)
            {
                valusStr = item.Value[fk.ToString()];
            }
        }
        return valusStr;
    }

    public string GetNameOrValue(string HeroID, int Number, string Types, int StarNumber = 1)
    {
        string result = string.Empty;
        string[] aa = DataSingleton<FettersMgr>.instance._GetValueByPropertyName(HeroID, "propertyValue" + Number).Split('&');
        // Types "0" returns the localized slot type. Types "1" returns the StarNumber-th entry
        // times 100 plus "%", so "0.25&0.5" at star 2 gives "50%". Any other Types returns empty.
        if (Types == "0")
        {
            result = _GetValueByPropertyName(HeroID, "propertyType" + Number);
            result = DataSingleton<LocalizationMgr>.instance.GetValue(result);
        }
        if (Types == "1")
        {
            result = aa[StarNumber - 1];
            if (!string.IsNullOrEmpty(result))
            {
                result = float.Parse(result) * 100 + "%";
            }
        }
        return result;
    }


    /// <summary>
    /// 根据属性，获取羁绊提供的属性值
    /// </summary>
    /// <param name="HeroID"></param> key
    /// <param name="ProValue"></param>
    /// <returns></returns>
    public float SetStarProperty(string HeroID, float ProValue, string key)
    {
        float a = ProValue;
        // For each slot whose type equals key, the result restarts from ProValue, so a later
        // matching slot replaces an earlier one rather than stacking. ProValue 100, first entry
        // 0.25 and bond star 2 give 150; star 0 keeps 100. Each slot's first value entry is parsed
        // whether it matches or not.
        for (int i = 1; i <= 4; i++)
        {
            string type = _GetValueByPropertyName(HeroID, "propertyType" + i);
            string number = DataSingleton<UserRolesMgr>.instance.GetFetterStar("", i, HeroID);
            int FetterNumber = string.IsNullOrEmpty(number) ? 0 : int.Parse(number);
            float addValue = float.Parse(_GetValueByPropertyName(HeroID, "propertyValue" + i).Split('&')[0]);
            if (key == type)
            {
                if (FetterNumber == 0)
                {
                    a = ProValue;
                }
                else
                {
                    a = ProValue * (1 + addValue * FetterNumber);
                }
            }
        }
        return a;
    }

    /// <summary>
    /// 获取当前英雄的心愿值：有羁绊的英雄
    /// </summary>
    /// <param name="Cid"></param>
    /// <returns></returns>
    public List<string> GetFetterData(string Cid, bool StarUp = false)
    {
        List<string> inform = new List<string>();

        string HeroID = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(Cid, RoleKey.heroId.ToString());
        string number = DataSingleton<UserRolesMgr>.instance.GetHeroStarLevelByCid(Cid);
        // A missing star level counts as 1, selecting the first '&' entry below.
        int star = string.IsNullOrEmpty(number) ? 1 : int.Parse(number);
        string StrData = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> item in IdDataDic)
        {
            for (int i = 1; i <= 4; i++)
            {
                // Each slot of any row that lists this hero yields a line. pid is the user's cid
                // for the row's own id, and the text shows that role's name, the slot's localized
                // type and a "+" percentage; StarUp swaps in the growth wording. A line is kept
                // only for a non-empty pid and is stored as pid&text.
                if (item.Value["roleId" + i] == HeroID)
                {
                    string pid = DataSingleton<UserRolesMgr>.instance.GetCidByRoleID(item.Value[FettersKey.id.ToString()]);
                    StrData = _GetValueByPropertyName(item.Value[FettersKey.id.ToString()], "propertyType" + i);
                    StrData = DataSingleton<LocalizationMgr>.instance.GetValue(StrData);

                    string value = _GetValueByPropertyName(item.Value[FettersKey.id.ToString()], "propertyValue" + i);
                    if (!string.IsNullOrEmpty(value))
                    {
                        value = "+" + float.Parse(value.Split('&')[star - 1]) * 100 + "%";
                    }

                    string Strvalue = DataSingleton<LocalizationMgr>.instance.GetValue("[06AAFF]羁绊激活：[-][F08824]{0}[-][06AAFF]{1}{2}[-]",
                        DataSingleton<RoleMgr>.instance._GetValueByPropertyName(pid, RoleKey.name.ToString()),
                        StrData,
                        value
                        );
                    if (StarUp)
                    {
                        Strvalue = DataSingleton<LocalizationMgr>.instance.GetValue("[06AAFF]羁绊成长：[-][F08824]{0}[-][06AAFF]{1}{2}[-]",
                       DataSingleton<RoleMgr>.instance._GetValueByPropertyName(pid, RoleKey.name.ToString()),
                       StrData,
                       value
                       );
                    }
                    if (!string.IsNullOrEmpty(pid))
                    {
                        inform.Add(pid + "&" + Strvalue);
                    }

                }
            }
        }
        return inform;
    }


    void Start()
    {

    }

    void Update()
    {

    }
}
