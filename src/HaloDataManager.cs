/*
 * Builds per-team attribute bonuses from a hero's orange skills. AddHalo reads the hero's row from
 * the friendly or enemy role table and picks its skills in slots 3 to 6 that pass the quality,
 * type, target and unlock checks. It then adds each one's attr4 value to the team dictionary under
 * the attribute named in attr1. Only TeamHaloDic_Friend and TeamHaloDic_Enemy are written here.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/// <summary>
///关了赋予光环的功能
/// </summary>
public class HaloDataManager : MonoSingleton<HaloDataManager>
{
    /// <summary>
    /// 我方增加的光环属性
    /// </summary>
    public Dictionary<string, float> TeamHaloDic_Friend = new Dictionary<string, float>();

    public Dictionary<string, float> TeamHaloDic_FriendV = new Dictionary<string, float>();

    /// <summary>
    ///敌方的怪增加光环积累
    /// </summary>
    public Dictionary<string, float> TeamHaloDic_Enemy = new Dictionary<string, float>();

    public Dictionary<string, float> TeamHaloDic_EnemyV = new Dictionary<string, float>();

    /// <summary>
    /// 添加技能，（本方的添加目标为对方，添加技能新增，减少技能的效果）
    /// </summary>
    /// <param name="hid"></param>
    /// <param name="isEnemy"></param>
    public void AddHalo(string hid, bool isEnemy)
    {
        if(string.IsNullOrEmpty(hid))
        {
            return;
        }
        Dictionary<string, string> tData = null;
        Dictionary<string, float> teamHaloDic = null;
        // When isEnemy is false the code reads UserRolesMgr and fills TeamHaloDic_Friend. When it
        // is true it reads PvpUserRolesMgr and fills TeamHaloDic_Enemy.
        if(!isEnemy)
        {
            tData = DataSingleton<UserRolesMgr>.instance.GetValuesById(hid);
            teamHaloDic = TeamHaloDic_Friend;
        }
        else
        {
            tData = DataSingleton<PvpUserRolesMgr>.instance.GetValuesById(hid);
            teamHaloDic = TeamHaloDic_Enemy;
        }
        // The row must hold both the cid and skills keys, otherwise the Dictionary indexer throws
        // KeyNotFoundException.
        string CidVlaues = tData[UserRolesKey.cid + string.Empty];

        string skilNames = tData[UserRolesKey.skills + string.Empty];
        // The skills value is a JSON array with one entry per slot. Slot i is read at index i − 1,
        // and a slot counts as open when its entry's text is "1".
        List<object> skiles = Json.Deserialize(skilNames) as List<object>;

        // A slot's skill id passes the quality check when its last two characters parse above 10.
        // An id ending in "12" passes; one ending in "08" does not.
        List<string> roleOpenSkills = new List<string>();
        //在橙色，红色，黑色技能下与技能表中的技能栏索引一一对应
        for (int i = 3; i <= 6; i++)
        {
            //获取技能3 4 5 6 的id
            string skillstr = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(CidVlaues, "skill" + i);

            //确定技能品级不为绿色
            if (int.Parse(skillstr.Substring(skillstr.Length - 2, 2)) > 10)
            {
                //先确定哪些技能栏是开启的
                string skillType = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillstr, HaloKey.skillType);
                string RedSkilIsSelPer = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillstr, HaloKey.IsSelfPerperty);

                //_index扩展实际开启的技能栏个数为RoleVO.openSkills的长度,类型1是橙色技能,判别橙色技能 且是对对方生效技能(0为对对方生效)
                if ((skillType == "1") && (RedSkilIsSelPer == "0") && skiles[i - 1].ToString() == "1")
                {
                    roleOpenSkills.Add(skillstr);
                } 
            }
        }
        //刷新光环
        for (int i = 0; i < roleOpenSkills.Count; i++)
        {
            //判断是属性加成还是效果类的技能 1属性加成 2效果类技能 
            string sys_Id = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(roleOpenSkills[i], HaloKey.sId + string.Empty);
            //如果是属性加成，就直叫将攻防血属性加上，事先指定要加攻、血还是防
            if (sys_Id == "1")
            {
                //获取左边属性对象的中文名
                string attr1 = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(roleOpenSkills[i], HaloKey.attr1 + string.Empty);
                //触发属性加成是必须满足的条件，目前没有触发条件是为空的橙色技能，不存在解析错误的情况
                string condition = attr1;
                if (!string.IsNullOrEmpty(condition))
                {
                    float tempNumber = 0;
                    // A non-numeric attr4 logs an error and ends the call. Bonuses added for
                    // earlier skills stay, and later skills are skipped.
                    if (!float.TryParse(DataSingleton<HaloMgr>.instance._GetValueByPropertyName(roleOpenSkills[i], HaloKey.attr4 + string.Empty), out tempNumber))
                    {
                        Debuger.LogError("橙色技能必须填数字，不能带&符号");
                        return; 
                    }
                    // Bonuses for the same attribute add up across skills and across calls, so two
                    // skills giving 5 and 3 leave 8. Nothing here removes entries.
                    if (!teamHaloDic.ContainsKey(condition))
                    {
                        teamHaloDic.Add(condition, tempNumber);
                    }
                    else
                    {
                        teamHaloDic[condition] += tempNumber;
                    }
                }
            }
        }
    }


    protected override void OnRelease()
    {
        base.OnRelease();
    }
}
