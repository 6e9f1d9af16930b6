/*
 * Reads the player's talent records, keyed by the cid field, and answers level queries. Each query
 * may take another table of the same shape, such as another player's talents; passing null uses
 * this manager's own idDataDic. Each unlock check needs two specific talents that are both at
 * level 5.
 */
using System.Collections.Generic;

public class UserTalentMgr : DataSingleton<UserTalentMgr>
{
    public override void InitData()
    {
        base.InitData();
    }

    public override string GetMainKey()
    {
        return "cid";
    }

    public int GetTalentLevel(string tid, Dictionary<string, Dictionary<string, string>> talentIdDataDic = null)
    {
        if (talentIdDataDic == null)
        {
            talentIdDataDic = idDataDic;
        }
        // A missing talent id counts as level 0; a non-numeric lv value makes int.Parse throw.
        if (talentIdDataDic.ContainsKey(tid))
        {
            int level = int.Parse(talentIdDataDic[tid][UserTalentKey.lv.ToString()]);
            return level;
        }
        return 0;
    }

    public Dictionary<string, int> GetTalentDatas()
    {
        Dictionary<string, int> datas = new Dictionary<string, int>();
        foreach (Dictionary<string, string> item in IdDataDic.Values)
        {
            string cid = item[UserTalentKey.cid.ToString()];
            int level = int.Parse(item[UserTalentKey.lv.ToString()]);
            // Add throws if two records share the same cid.
            datas.Add(cid, level);
        }
        return datas;
    }

    public bool IsEnableAwakeStrength(Dictionary<string, Dictionary<string, string>> talentIdDataDic = null)
    {
        if (talentIdDataDic == null)
        {
            talentIdDataDic = idDataDic;
        }
        // The level must equal 5 exactly: talent "18" at 5 with "7" at 4 gives false, and a level
        // above 5 would also fail.
        if (GetTalentLevel("18", talentIdDataDic) == 5 && GetTalentLevel("7", talentIdDataDic) == 5)
        {
            return true;
        }
        return false;
    }

    public bool IsEnableTeamSkill(Dictionary<string, Dictionary<string, string>> talentIdDataDic = null)
    {
        if (talentIdDataDic == null)
        {
            talentIdDataDic = idDataDic;
        }
        if (GetTalentLevel("14", talentIdDataDic) == 5 && GetTalentLevel("15", talentIdDataDic) == 5)
        {
            return true;
        }
        return false;
    }

    public bool IsEnableSecondAwake(Dictionary<string, Dictionary<string, string>> talentIdDataDic = null)
    {
        if (talentIdDataDic == null)
        {
            talentIdDataDic = idDataDic;
        }
        if (GetTalentLevel("10", talentIdDataDic) == 5 && GetTalentLevel("11", talentIdDataDic) == 5)
        {
            return true;
        }
        return false;
    }

    public string GetBranchIdInMain(int branchIndex)
    {
        // Maps branch 1, 2 and 3 to talent ids "19", "27" and "23"; any other index gives an empty
        // string.
        if (branchIndex == 1)
        {
            return "19";
        }
        if (branchIndex == 2)
        {
            return "27";
        }
        if (branchIndex == 3)
        {
            return "23";
        }
        return string.Empty;
    }
}
