/*
 * Keeps role rows from match data and builds views of them: a hero's skin icon, a user's roles
 * with positions, one role by id, and skill levels. Rows carry uid, id, pos, cid, skinId, skills
 * and starlv cells. Most lookups scan every row for a matching cell value.
 */
using System.Collections.Generic;

public class PvpUserRolesMgr : DataSingleton<PvpUserRolesMgr>
{
    public List<object> ranks = new List<object>();//玩家名次
    public string recoverTime = string.Empty;//奖励领取时间

    public PvpUserRolesMgr()
    {
    }

    public override void ApplyDataBase(List<object> values)
    {
        base.ApplyDataBase(values);
    }

    public string GetHeroSkinIcon(string Hid)
    {
        string Icon = string.Empty;

        string Hskinid = string.Empty;
        // The loop does not stop at a match, so when several rows share Hid the last row's skinId
        // wins.
        foreach (var v in IdDataDic)
        {
            if (v.Value[UserRolesKey.cid.ToString()] == Hid)
            {
                Hskinid = v.Value[UserRolesKey.skinId.ToString()];
            }
        }

        // With no skin id, the hero's role row gives its heroId, and the first skin row with that
        // heroId supplies the icon. If nothing matches, the icon stays empty.
        if(!string.IsNullOrEmpty(Hskinid))
        {
            Icon = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(Hskinid, HeroSkinKey.icon);
        }
        else
        {
            string _heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(Hid, RoleKey.heroId);
            foreach (var v in DataSingleton<HeroSkinMgr>.instance.IdDataDic)
            {
                if (v.Value[HeroSkinKey.heroId.ToString()] == _heroId)
                {
                    Icon = v.Value[HeroSkinKey.icon.ToString()];
                    break;
                }
 
            }
        }

        return Icon;
    }

    /// <summary>
    /// 通过UID获取英雄信息
    /// </summary>
    public List<RoleModel> GetHeroRoleInfo(string uid)
    {
        List<RoleModel> heroroles = new List<RoleModel>();

        foreach (string id in idDataDic.Keys)
        {
            if (idDataDic[id]["uid"] == uid)
            {
                RoleModel _v = new RoleModel();
                _v.id = idDataDic[id]["id"];
                _v.pos = int.Parse(idDataDic[id]["pos"]);
                heroroles.Add(_v);
            }
        }

        return heroroles;
    }

    public RoleModel GetHeroRoleInfoById(string id)
    {
        // When no row matches, the method returns an empty RoleModel with null id and uid and pos
        // 0, never null.
        RoleModel _v = new RoleModel();

        foreach (string _id in idDataDic.Keys)
        {
            if (idDataDic[_id]["id"] == id)
            {
                _v.id = idDataDic[_id]["id"];
                _v.pos = int.Parse(idDataDic[_id]["pos"]);
                _v.uid = idDataDic[_id]["uid"];
                break;
            }
        }
        return _v;
    }
    public int[] GetSkillLevels(string hid, bool isPvp)
    {
        int[] skillLevels = null;
        List<object> skills = null;

        string skillStr = string.Empty;
        if (!isPvp)
        {
            skillStr = _GetValueByPropertyName(hid, UserRolesKey.skills + string.Empty);
        }
        else
        {
            skillStr = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.skills + string.Empty);
        }

        // skills is a JSON array of levels, and the result has one extra slot at the end for a
        // star-based level. So [3,2] with starlv 7 gives [3,2,2].
        skills = MiniJSON.Json.Deserialize(skillStr) as List<object>;

        skillLevels = new int[skills.Count + 1];
        for (int i = 0; i < skills.Count; i++)
        {
            skillLevels[i] = int.Parse(skills[i] + string.Empty);
        }

        int starlv = isPvp?int.Parse(DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv + string.Empty)): int.Parse(_GetValueByPropertyName(hid, UserRolesKey.starlv + string.Empty));
        // Star levels up to 5 put 0 in the last slot. From 6 upward the slot holds starlv minus 5,
        // so 6 gives 1.
        if (starlv < 6)
        {
            skillLevels[skillLevels.Length - 1] = 0;
        }
        else
        {
            skillLevels[skillLevels.Length - 1] = starlv - 5;
        }

        return skillLevels;
    }
}

/// <summary>
/// Role view built by the lookups above; none of them sets name.
/// </summary>
public class RoleModel
{
    public string id;
    public int pos;
    public string name;
    public string uid;
}
