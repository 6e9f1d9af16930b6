/*
 * Answers questions about feature modules from the module table. It can look up a column by page
 * name, choose a module to announce after a level-up or mission, match tutorial ids and give
 * unlock names. It also checks whether the current mission has passed a module's unlock mission.
 * Limits are parsed with int.Parse, so a non-numeric cell throws.
 */
using System.Collections.Generic;

public class ModuleMgr : DataSingleton<ModuleMgr>
{
    public ModuleMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_module.txt");
    }

    public string GetValueByPageName(string pageName, string property)
    {
        // The first row whose pageName matches and has the property decides. A missing column logs
        // an error and the scan goes on, ending in the not-found error and null.
        foreach(Dictionary<string,string> dict in IdDataDic.Values)
        {
            if(dict[ModuleKey.pageName.ToString()] == pageName)
            {
                if(dict.ContainsKey(property))
                {
                    return dict[property];
                }
                else
                {
                    Debuger.LogError("模块参数不正确");
                }
            }
        }

        Debuger.LogError("模块名不正确:" + pageName + "\tpro:" + property);
        return null;
    }

    public Dictionary<string,string> PopNewModule(int oldLevel)
    {
        int curLevel = DataSingleton<UserMgr>.instance.GetLevel();
        foreach (Dictionary<string, string> dataDic in IdDataDic.Values)
        {
            int levelLimit = int.Parse(dataDic[ModuleKey.levelLimit.ToString() + string.Empty]);
            int missionLimit = int.Parse(dataDic[ModuleKey.missionLimit.ToString() + string.Empty]);
            bool isPop = dataDic[ModuleKey.isPop.ToString() + string.Empty] != "0";

            // Rows with no mission limit pop when the level range (oldLevel, curLevel] covers
            // their limit. Going from level 4 to 6 pops a row with limit 5 or 6, but not one with
            // limit 4.
            if (missionLimit == 0)
            {
                if (levelLimit > oldLevel && levelLimit <= curLevel && isPop)
                {
                    return dataDic;
                }
            }
            else
            {
                UserMissionInfo missionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo(missionLimit.ToString() + string.Empty);
                // Mission-limited rows pop only when the main page is absent and the current
                // mission is the limit mission. The level must also reach the limit, and it must
                // be the first fight.
                if (MonoSingleton<MainPageMgr>.IsExist() == false && MonoSingleton<GameControl>.instance.missionId == missionLimit.ToString() + string.Empty && levelLimit <= curLevel&& MonoSingleton<LevelManager>.instance.isFirstFight && isPop)
                {
                    return dataDic;
                }
            }
        }

        return null;
    }

    public bool ContainTeachId(string teachId)
    {
        foreach (Dictionary<string, string> dataDic in idDataDic.Values)
        {
            if (dataDic[ModuleKey.teachId.ToString() + string.Empty] == teachId)
            {
                return true;
            }
        }

        return false;
    }

    public string GetUnlockName(string missionId)
    {
        string name = string.Empty;

        foreach (Dictionary<string, string> dataDic in idDataDic.Values)
        {
            if (dataDic[ModuleKey.missionLimit.ToString() + string.Empty] == missionId)
            {
                // Only the first row for the mission is examined. Its name is returned when isSign
                // is "1"; otherwise the result is an empty string.
                if (dataDic[(ModuleKey.isSign.ToString() + string.Empty)] == "1")
                {
                    name = dataDic[ModuleKey.name.ToString() + string.Empty];
                }
                break;
            }
        }

        return name;
    }


    public bool IsOpenModuleByFightScene(string ModuleID)//当前章节是否解锁了要开启的功能模块
    {
        bool IsOpened = false;
        string curmissionId = DataSingleton<ModuleMgr>.instance._GetValueByPropertyName(ModuleID, ModuleKey.missionLimit);
        var chapterOpen = int.Parse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(DataSingleton<UserMgr>.instance.CurrentMission, SceneTypeKey.chapter1));
        var chapterOpenInModle = int.Parse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(curmissionId, SceneTypeKey.chapter1));
        // Compares the chapters of the current mission and of the module's unlock mission. Within
        // the same chapter the module is open only when the current mission id is numerically
        // greater, so equal ids stay closed.
        if (chapterOpen < chapterOpenInModle)
        {
            IsOpened = false;
        }
        else if (chapterOpen > chapterOpenInModle)
        {
            IsOpened = true;
        }
        else if (chapterOpen == chapterOpenInModle)
        {
            if (int.Parse(DataSingleton<UserMgr>.instance.CurrentMission) > int.Parse(curmissionId))
            {
                IsOpened = true;
            }
        }
        return IsOpened;
    }    
}
