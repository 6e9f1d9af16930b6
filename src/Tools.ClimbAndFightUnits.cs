/*
 * Static helpers on the partial Tools class for battles and the tower-climb mode. Climb buffs
 * stored in climbTowerMgr.ClimbAddBuffData are first summed per stat, then written to both an AI's
 * live stats and its Const copies, and ClimbCanFightStart checks that same data before a floor's
 * fight begins. Targeting, the skill-button handler and the survivor check read LevelManager's
 * PlayerAIs and MonsterAIs arrays and its FightStart flag. Other helpers parse '&'- and
 * ','-separated config strings for drops and attribute display, create UI prefabs under fixed
 * camera paths, and read role values by position from UserRolesMgr. Almost everything reads
 * DataSingleton managers, so those must be loaded before any of these calls.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using EZData;
using System.IO;
using System.Xml.Serialization;
public partial class Tools
{
    /// <summary>
    /// 简易爬塔中，将英雄的buff加入到角色身上
    /// </summary>
    public static void ClimbSimpleAddHeroBuffs(AI ai)
    {
        //将同类型的buff值进行相加
        Dictionary<string, float> buffDic = new Dictionary<string, float>();
        // Without buff data nothing is changed; the fighter keeps its current stats.
        if (DataSingleton<climbTowerMgr>.instance.ClimbAddBuffData == null)
        {
            return;
        }
        //遍历所有buff
        foreach (var item in DataSingleton<climbTowerMgr>.instance.ClimbAddBuffData)
        {
            // Each entry's value is a halo id; attr1 gives the stat name to raise and attr4 the
            // amount. float.Parse throws if the amount is not numeric.
            string RateAttr = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(item.Value.ToString(), HaloKey.attr1);
            float amount = float.Parse(DataSingleton<HaloMgr>.instance._GetValueByPropertyName(item.Value.ToString(), HaloKey.attr4));
            // Buffs that target the same stat are summed first, so each stat gets one combined
            // flat or percentage step. For example, 0.1 and 0.05 on hpBase become a single 0.15.
            if (buffDic.ContainsKey(RateAttr))
            {
                // The key is the exact attr1 text, so only identically spelled stat names merge
                // into one total.
                buffDic[RateAttr] += amount;
            }
            else
            {
                buffDic.Add(RateAttr, amount);
            }
        }

        //遍历所有字段进行属性增益
        foreach (var item in buffDic)
        {
            // buffType "0" means a flat amount. Any other value is a fraction of the current stat.
            // For example, MaxHp 1000 with 0.1 gives 1100.
            string buffType = DataSingleton<PropertyMgr>.instance._GetValueByPropertyName(item.Key, PropertyKey.buffType);
            // Stat names not listed below are ignored. Both the live value (data or MaxHp) and its
            // Const copy are raised, so they must stay in step.
            switch (item.Key)
            {
                // hpBase is the only stat that raises MaxHp rather than a field on ai.data, and it
                // is the only one whose results are cast to int.
                case "hpBase":
                    // buffType is looked up by stat name, not per buff, so every buff summed into
                    // one stat is applied in the same way.
                    if (buffType == "0")
                    {
                        // The summed float is truncated before adding, so a flat total of 10.7
                        // raises MaxHp and ConstHpBase by 10 each.
                        ai.MaxHp += (int)item.Value;
                        // ConstHpBase receives the same flat amount as MaxHp, so their difference
                        // is unchanged by a flat buff.
                        ai.aIPropertyModel.ConstHpBase += (int)item.Value;
                    }
                    else
                    {
                        // The cast truncates. For example, 1005 * 0.1 adds 100, not 100.5.
                        ai.MaxHp += (int)(ai.MaxHp * item.Value);
                        // Each field is scaled from its own current value, so if they differ they
                        // grow by different amounts; MaxHp 1200 and ConstHpBase 1000 with 0.1 add
                        // 120 and 100.
                        ai.aIPropertyModel.ConstHpBase += (int)(ai.aIPropertyModel.ConstHpBase * item.Value);
                    }
                    break;
                // Stats are raised in place with nothing reset here, so calling this method twice
                // on one AI applies the buffs twice; a 0.1 percentage turns attBase 100 into 110
                // and then 121.
                case "attBase":
                    if (buffType == "0")
                    {
                        ai.data.attBase += item.Value;
                        ai.aIPropertyModel.ConstAttBase += item.Value;
                    }
                    else
                    {
                        ai.data.attBase += ai.data.attBase * item.Value;
                        ai.aIPropertyModel.ConstAttBase += ai.aIPropertyModel.ConstAttBase * item.Value;
                    }
                    break;
                // magicStr raises attBase, not a separate magic stat.
                case "magicStr":
                    // If both attBase and magicStr buffs exist, both land on attBase one after the
                    // other; with percentages the second scales the already raised value, in the
                    // order buffDic is enumerated.
                    if (buffType == "0")
                    {
                        ai.data.attBase += item.Value;
                        ai.aIPropertyModel.ConstAttBase += item.Value;
                    }
                    else
                    {
                        ai.data.attBase += ai.data.attBase * item.Value;
                        ai.aIPropertyModel.ConstAttBase += ai.aIPropertyModel.ConstAttBase * item.Value;
                    }
                    break;
                // Like the other cases, a percentage here multiplies the value left by any earlier
                // step of this same call.
                case "defBase":
                    if (buffType == "0")
                    {
                        ai.data.defBase += item.Value;
                        ai.aIPropertyModel.ConstDefBase += item.Value;
                    }
                    else
                    {
                        ai.data.defBase += ai.data.defBase * item.Value;
                        ai.aIPropertyModel.ConstDefBase += ai.aIPropertyModel.ConstDefBase * item.Value;
                    }
                    break;
                case "wisBase":
                    if (buffType == "0")
                    {
                        ai.data.wisBase += item.Value;
                        ai.aIPropertyModel.ConstWisBase += item.Value;
                    }
                    else
                    {
                        ai.data.wisBase += ai.data.wisBase * item.Value;
                        ai.aIPropertyModel.ConstWisBase += ai.aIPropertyModel.ConstWisBase * item.Value;
                    }
                    break;
                // A percentage buff on a stat that is currently 0 adds nothing, because 0 times
                // any fraction is 0; only a flat buff can raise such a stat.
                case "cri":
                    if (buffType == "0")
                    {
                        ai.data.cri += item.Value;
                        ai.aIPropertyModel.ConstCri += item.Value;
                    }
                    else
                    {
                        ai.data.cri += ai.data.cri * item.Value;
                        ai.aIPropertyModel.ConstCri += ai.aIPropertyModel.ConstCri * item.Value;
                    }
                    break;
                case "defCri":
                    if (buffType == "0")
                    {
                        ai.data.defCri += item.Value;
                        ai.aIPropertyModel.ConstDefCri += item.Value;
                    }
                    else
                    {
                        ai.data.defCri += ai.data.defCri * item.Value;
                        ai.aIPropertyModel.ConstDefCri += ai.aIPropertyModel.ConstDefCri * item.Value;
                    }
                    break;
                // Proportional stats such as criProp follow the same rule: with buffType "0" a
                // 0.05 total adds 0.05, otherwise it adds 5 percent of the current criProp.
                case "criProp":
                    if (buffType == "0")
                    {
                        ai.data.criProp += item.Value;
                        ai.aIPropertyModel.ConstCriProp += item.Value;
                    }
                    else
                    {
                        ai.data.criProp += ai.data.criProp * item.Value;
                        ai.aIPropertyModel.ConstCriProp += ai.aIPropertyModel.ConstCriProp * item.Value;
                    }
                    break;
                case "defcriProp":
                    if (buffType == "0")
                    {
                        ai.data.defcriProp += item.Value;
                        ai.aIPropertyModel.ConstDefcriProp += item.Value;
                    }
                    else
                    {
                        ai.data.defcriProp += ai.data.defcriProp * item.Value;
                        ai.aIPropertyModel.ConstDefcriProp += ai.aIPropertyModel.ConstDefcriProp * item.Value;
                    }
                    break;
                // criHurtAdd is always added as a flat amount, whatever its buffType.
                case "criHurtAdd":
                    // A total of 0.2 here adds exactly 0.2 to both fields even when the property
                    // table marks criHurtAdd as a percentage.
                    ai.data.criHurtAdd += item.Value;
                    ai.aIPropertyModel.ConstCriHurtAdd += item.Value;
                    break;
                case "breakArm":
                    if (buffType == "0")
                    {
                        ai.data.breakArm += item.Value;
                        ai.aIPropertyModel.ConstBreakArm += item.Value;
                    }
                    else
                    {
                        ai.data.breakArm += ai.data.breakArm * item.Value;
                        ai.aIPropertyModel.ConstBreakArm += ai.aIPropertyModel.ConstBreakArm * item.Value;
                    }
                    break;
                case "penetrate":
                    if (buffType == "0")
                    {
                        ai.data.penetrate += item.Value;
                        ai.aIPropertyModel.ConstPenetrate += item.Value;
                    }
                    else
                    {
                        ai.data.penetrate += ai.data.penetrate * item.Value;
                        ai.aIPropertyModel.ConstPenetrate += ai.aIPropertyModel.ConstPenetrate * item.Value;
                    }
                    break;
                // Each case updates the ai.data field and the matching aIPropertyModel Const field
                // with the same formula, so the two stay consistent.
                case "breakArmProp":
                    if (buffType == "0")
                    {
                        ai.data.breakArmProp += item.Value;
                        ai.aIPropertyModel.ConstBreakArmProp += item.Value;
                    }
                    else
                    {
                        ai.data.breakArmProp += ai.data.breakArmProp * item.Value;
                        ai.aIPropertyModel.ConstBreakArmProp += ai.aIPropertyModel.ConstBreakArmProp * item.Value;
                    }
                    break;
                case "penetrateProp":
                    if (buffType == "0")
                    {
                        ai.data.penetrateProp += item.Value;
                        ai.aIPropertyModel.ConstPenetrateProp += item.Value;
                    }
                    else
                    {
                        ai.data.penetrateProp += ai.data.penetrateProp * item.Value;
                        ai.aIPropertyModel.ConstPenetrateProp += ai.aIPropertyModel.ConstPenetrateProp * item.Value;
                    }
                    break;
                case "hit":
                    if (buffType == "0")
                    {
                        ai.data.hit += item.Value;
                        ai.aIPropertyModel.ConstHit += item.Value;
                    }
                    else
                    {
                        ai.data.hit += ai.data.hit * item.Value;
                        ai.aIPropertyModel.ConstHit += ai.aIPropertyModel.ConstHit * item.Value;
                    }
                    break;
                case "evaBase":
                    if (buffType == "0")
                    {
                        ai.data.evaBase += item.Value;
                        ai.aIPropertyModel.ConstEvaBase += item.Value;
                    }
                    else
                    {
                        ai.data.evaBase += ai.data.evaBase * item.Value;
                        ai.aIPropertyModel.ConstEvaBase += ai.aIPropertyModel.ConstEvaBase * item.Value;
                    }
                    break;
                case "hitProp":
                    if (buffType == "0")
                    {
                        ai.data.hitProp += item.Value;
                        ai.aIPropertyModel.ConstHitProp += item.Value;
                    }
                    else
                    {
                        ai.data.hitProp += ai.data.hitProp * item.Value;
                        ai.aIPropertyModel.ConstHitProp += ai.aIPropertyModel.ConstHitProp * item.Value;
                    }
                    break;
                case "evaBaseProp":
                    if (buffType == "0")
                    {
                        ai.data.evaBaseProp += item.Value;
                        ai.aIPropertyModel.ConstEvaBaseProp += item.Value;
                    }
                    else
                    {
                        ai.data.evaBaseProp += ai.data.evaBaseProp * item.Value;
                        ai.aIPropertyModel.ConstEvaBaseProp += ai.aIPropertyModel.ConstEvaBaseProp * item.Value;
                    }
                    break;
                case "harmReduce":
                    if (buffType == "0")
                    {
                        ai.data.harmReduce += item.Value;
                        ai.aIPropertyModel.ConstHarmReduce += item.Value;
                    }
                    else
                    {
                        ai.data.harmReduce += ai.data.harmReduce * item.Value;
                        ai.aIPropertyModel.ConstHarmReduce += ai.aIPropertyModel.ConstHarmReduce * item.Value;
                    }
                    break;
                case "harmReduceProp":
                    if (buffType == "0")
                    {
                        ai.data.harmReduceProp += item.Value;
                        ai.aIPropertyModel.ConstHarmReduceProp += item.Value;
                    }
                    else
                    {
                        ai.data.harmReduceProp += ai.data.harmReduceProp * item.Value;
                        ai.aIPropertyModel.ConstHarmReduceProp += ai.aIPropertyModel.ConstHarmReduceProp * item.Value;
                    }
                    break;
                case "cureAdd":
                    if (buffType == "0")
                    {
                        ai.data.cureAdd += item.Value;
                        ai.aIPropertyModel.ConstCureAdd += item.Value;
                    }
                    else
                    {
                        ai.data.cureAdd += ai.data.cureAdd * item.Value;
                        ai.aIPropertyModel.ConstCureAdd += ai.aIPropertyModel.ConstCureAdd * item.Value;
                    }
                    break;
                case "cureAddtion":
                    if (buffType == "0")
                    {
                        ai.data.cureAddtion += item.Value;
                        ai.aIPropertyModel.ConstCureAddtion += item.Value;
                    }
                    else
                    {
                        ai.data.cureAddtion += ai.data.cureAddtion * item.Value;
                        ai.aIPropertyModel.ConstCureAddtion += ai.aIPropertyModel.ConstCureAddtion * item.Value;
                    }
                    break;
                case "attSpe":
                    if (buffType == "0")
                    {
                        ai.data.attSpe += item.Value;
                        ai.aIPropertyModel.ConstAttSpe += item.Value;
                    }
                    else
                    {
                        ai.data.attSpe += ai.data.attSpe * item.Value;
                        ai.aIPropertyModel.ConstAttSpe += ai.aIPropertyModel.ConstAttSpe * item.Value;
                    }
                    break;
                case "attSpeProp":
                    if (buffType == "0")
                    {
                        ai.data.attSpeProp += item.Value;
                        ai.aIPropertyModel.ConstAttSpeProp += item.Value;
                    }
                    else
                    {
                        ai.data.attSpeProp += ai.data.attSpeProp * item.Value;
                        ai.aIPropertyModel.ConstAttSpeProp += ai.aIPropertyModel.ConstAttSpeProp * item.Value;
                    }
                    break;
                case "suckBlood":
                    if (buffType == "0")
                    {
                        ai.data.suckBlood += item.Value;
                        ai.aIPropertyModel.ConstSuckBlood += item.Value;
                    }
                    else
                    {
                        ai.data.suckBlood += ai.data.suckBlood * item.Value;
                        ai.aIPropertyModel.ConstSuckBlood += ai.aIPropertyModel.ConstSuckBlood * item.Value;
                    }
                    break;
                case "suckBloodProp":
                    if (buffType == "0")
                    {
                        ai.data.suckBloodProp += item.Value;
                        ai.aIPropertyModel.ConstSuckBloodProp += item.Value;
                    }
                    else
                    {
                        ai.data.suckBloodProp += ai.data.suckBloodProp * item.Value;
                        ai.aIPropertyModel.ConstSuckBloodProp += ai.aIPropertyModel.ConstSuckBloodProp * item.Value;
                    }
                    break;
                // redControllTime is treated like the other numeric stats here, although
                // GetHeroRateAttValue displays it in seconds.
                case "redControllTime":
                    if (buffType == "0")
                    {
                        ai.data.redControllTime += item.Value;
                        ai.aIPropertyModel.ConstRedControllTime += item.Value;
                    }
                    else
                    {
                        ai.data.redControllTime += ai.data.redControllTime * item.Value;
                        ai.aIPropertyModel.ConstRedControllTime += ai.aIPropertyModel.ConstRedControllTime * item.Value;
                    }
                    break;
                case "redControllProp":
                    if (buffType == "0")
                    {
                        ai.data.redControllProp += item.Value;
                        ai.aIPropertyModel.ConstRedControllProp += item.Value;
                    }
                    else
                    {
                        ai.data.redControllProp += ai.data.redControllProp * item.Value;
                        ai.aIPropertyModel.ConstRedControllProp += ai.aIPropertyModel.ConstRedControllProp * item.Value;
                    }
                    break;
                case "cureEffectAdd":
                    if (buffType == "0")
                    {
                        ai.data.cureEffectAdd += item.Value;
                        ai.aIPropertyModel.ConstCureEffectAdd += item.Value;
                    }
                    else
                    {
                        ai.data.cureEffectAdd += ai.data.cureEffectAdd * item.Value;
                        ai.aIPropertyModel.ConstCureEffectAdd += ai.aIPropertyModel.ConstCureEffectAdd * item.Value;
                    }
                    break;
                // A new stat name must be given its own case that updates both the data field and
                // its Const counterpart; otherwise its buffs are summed but never applied.
                case "spe":
                    if (buffType == "0")
                    {
                        ai.data.spe += item.Value;
                        ai.aIPropertyModel.ConstSpe += item.Value;
                    }
                    else
                    {
                        ai.data.spe += ai.data.spe * item.Value;
                        ai.aIPropertyModel.ConstSpe += ai.aIPropertyModel.ConstSpe * item.Value;
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Returns true unless the current run is a tower climb whose floor needs a buff that has not
    /// been recorded in ClimbAddBuffData.
    /// </summary>
    public static bool ClimbCanFightStart()
    {
        // Every game type other than Climb_Tower skips all checks and may start.
        bool canStart = true;
        if (GameControl.instance.gameType == GameType.Climb_Tower)
        {
            // buffs is read for the current floor id; the text "0" means the floor requires no
            // buff, and any other value requires one.
            string CBuffs = DataSingleton<climbTowerMgr>.instance._GetValueByPropertyName(GameControl.instance.ClimbId, climbTowerKey.buffs);
            if (CBuffs != "0")
            {
                // ClimbAddBuffData is keyed by floor id, so a buff recorded for another floor does
                // not allow this floor's fight to start.
                if (DataSingleton<climbTowerMgr>.instance.ClimbAddBuffData == null ||
                    !DataSingleton<climbTowerMgr>.instance.ClimbAddBuffData.ContainsKey(GameControl.instance.ClimbId))
                {
                    canStart = false;
                }
            }
        }
        return canStart;
    }

    /// <summary>
    /// IsPlayer true means the caller is on the player side, so monsters are searched, and the
    /// reverse when false. A sight of 0 means unlimited range. Returns null before the fight starts
    /// or when the opposing list is empty.
    /// </summary>
    public static AI FindClosestTargetAI(Vector3 ev, bool IsPlayer, float sight = 0)
    {
        //若战斗没开始，则返回null
        if (!LevelManager.instance.FightStart) { return null; }

        AI[] aIs = null;
        //考虑来自怪物，则AI的目标是玩家
        if (IsPlayer) { aIs = LevelManager.instance.MonsterAIs; }
        else { aIs = LevelManager.instance.PlayerAIs; }
        if (aIs == null || aIs.Length == 0) { return null; }
        // Distances are compared squared to avoid a square root. For example, a sight of 5 allows
        // up to 25.
        float searchAreaDisSquared = float.PositiveInfinity;
        if (sight != 0)
        {
            // Any non-zero sight, negative ones included, is squared, so a sight of -5 behaves
            // like 5.
            searchAreaDisSquared = sight * sight;
        }

        AI closestTarget = null;
        // The test below uses <=, so when two AIs are at the same distance the later one in the
        // array wins.
        float closestDistance = float.MaxValue;
        for (int i = 0; i < aIs.Length; ++i)
        {
            // Dead, fading, out-of-area and front-protected AIs are skipped even when nearest, so
            // the result can be null even though the list is not empty.
            AI aI = aIs[i];

            //若该AI为空或已死或没有进入视野范围或者在前排保护下，则忽略他
            if (aI == null || aI.IsDead() || aI.NoInSearchArea || aI.IsFadeDie() || aI.HasFrontTower)
            {
                continue;
            }
            //计算目标距离
            float distanceSquared = (ev - aI.GetPosition()).sqrMagnitude;

            //若在搜索范围内，或在视野范围内，则锁定目标
            if (distanceSquared <= searchAreaDisSquared && distanceSquared <= closestDistance)
            {
                closestTarget = aI;
                closestDistance = distanceSquared;
            }
        }
        // Null when every entry was skipped or every remaining one lay outside the sight radius.
        return closestTarget;
    }
    /// <summary>
    /// 计算爬塔通关后的奖励
    /// </summary>
    public static string GetClimbDropData(string dropData)
    {
        // dropData is a comma list of id&chance&count entries, and the chance is in thousandths,
        // so 250 means 0.25. An entry with fewer than three '&' parts, or a non-numeric chance,
        // throws.
        string returnData = string.Empty;

        // offset stays 0, so each entry uses only its own chance.
        float offset = 0;//偏移概率
        // Entries are rolled in order and the first success ends the loop, so later entries only
        // get a roll when all earlier ones fail; with two entries at 500 each, the second drops on
        // 25 percent of calls and something drops on 75 percent.
        for (int k = 0; k < dropData.Split(',').Length; k++)
        {
            // The id part is passed through GetClimGoodsByIds before its type is checked, so the
            // returned id may differ from the one in dropData.
            string dropEntry = dropData.Split(',')[k];
            //道具ID
            string thingId = GetClimGoodsByIds(dropEntry.Split('&')[0]);
            //概率
            float percent = (offset + float.Parse(dropEntry.Split('&')[1])) / 1000;
            //数量
            string dropCount = dropEntry.Split('&')[2];
            // Random.value lies between 0 and 1 inclusive, so a chance of 1000 or more always
            // succeeds.
            if (UnityEngine.Random.value <= percent)
            {
                // The result is "1&", "2&" or "3&" for money, prop or equip. Any other type still
                // stops the loop but returns an empty string.
                if (Tools.GetDataIdType(thingId) == DataIdType.Money)
                {
                    returnData = "1&" + thingId + "&" + dropCount;
                }
                else if (Tools.GetDataIdType(thingId) == DataIdType.Prop)
                {
                    returnData = "2&" + thingId + "&" + dropCount;
                }
                else if (Tools.GetDataIdType(thingId) == DataIdType.Equip)
                {
                    returnData = "3&" + thingId + "&" + dropCount;
                }
                break;
            }
        }
        // An empty string means no entry dropped.
        return returnData;
    }
    /// <summary>
    /// Ids longer than 3 characters that start with "13" are resolved through PackageMgr to the
    /// actual item id. All other ids are returned unchanged.
    /// </summary>
    public static string GetClimGoodsByIds(string goodIds)
    {
        string tempID = goodIds;
        // A null goodIds throws on Length before the prefix test.
        if (goodIds.Length > 3 && tempID.Substring(0, 2) == "13")
        {
            tempID = DataSingleton<PackageMgr>.instance.GetTargetThingId(goodIds);
        }
        return tempID;
    }
    /// <summary>
    /// 设置英雄属性倍数图标
    /// </summary>
    public static void SetHeroRateAttInfo(Dictionary<string, string> roleDatas, string[] attrNames, EZData.Collection<HeroAttrCtx> HeroAttrCollection)
    {
        // Rows are rebuilt on every call and follow the order of attrNames.
        HeroAttrCollection.Clear();
        for (int i = 0; i < attrNames.Length; i++)
        {
            string attrName = attrNames[i];
            // A name without '+' is one stat; a name such as "cri+criHurtAdd" joins two stats into
            // a single row.
            if (!attrName.Contains("+"))
            {
                // Names absent from roleDatas, or whose value is zero or negative, get no row; a
                // non-numeric value makes float.Parse throw.
                if (roleDatas.ContainsKey(attrName) && float.Parse(roleDatas[attrName]) > 0)
                {
                    HeroAttrCtx hacitem;
                    // Slots are reused by attribute index when the collection already holds that
                    // many items.
                    if (i < HeroAttrCollection.Count)
                    {
                        hacitem = HeroAttrCollection.GetItem(i);
                    }
                    else
                    {
                        hacitem = new HeroAttrCtx();
                        HeroAttrCollection.Add(hacitem);
                    }
                    hacitem.IsShow = true;
                    // The icon sprite name is built from the stat name, for example
                    // "icon_attBase".
                    hacitem.Icon = "icon_" + attrName;
                    hacitem.attr = attrName;

                    string rateStr = GetHeroRateAttValue(attrName, float.Parse(roleDatas[attrName]));
                    // AttrName is the localized stat name, a full-width colon and the formatted
                    // value, while AttrVal holds only the formatted value.
                    hacitem.AttrName = DataSingleton<LocalizationMgr>.instance.GetValue(attrName) + "：" + rateStr;
                    hacitem.AttrVal = rateStr;
                }
            }
            else
            {
                // The row is shown when either half is present and above zero. Only the first two
                // parts of a name are used, so anything after a second '+' is ignored.
                if ((roleDatas.ContainsKey(attrName.Split('+')[0]) && float.Parse(roleDatas[attrName.Split('+')[0]]) > 0) || (roleDatas.ContainsKey(attrName.Split('+')[1]) && float.Parse(roleDatas[attrName.Split('+')[1]]) > 0))
                {
                    HeroAttrCtx hacitem;
                    if (i < HeroAttrCollection.Count)
                    {
                        hacitem = HeroAttrCollection.GetItem(i);
                    }
                    else
                    {
                        hacitem = new HeroAttrCtx();
                        HeroAttrCollection.Add(hacitem);
                    }
                    hacitem.IsShow = true;
                    string[] aNames = attrName.Split('+');
                    // Combined rows use the first name for the icon, the stat key and AttrVal. The
                    // second name only adds text to AttrName.
                    hacitem.Icon = "icon_" + aNames[0];
                    hacitem.attr = aNames[0];

                    // A missing half counts as "0", so a joined row still shows when only one of
                    // its two stats exists.
                    string attrVal1 = (roleDatas.ContainsKey(aNames[0])) ? roleDatas[aNames[0]] : "0";
                    string attrVal2 = (roleDatas.ContainsKey(aNames[1])) ? roleDatas[aNames[1]] : "0";
                    // The first value is always shown, even when it is 0, while the second is
                    // appended only when above zero; with cri 0 and a second value of 0.5, the row
                    // shows the first as 0 and then "+" and the second.
                    string rateStr = GetHeroRateAttValue(aNames[0], float.Parse(attrVal1));
                    string rateStr2 = (float.Parse(attrVal2) > 0) ? "+" + GetHeroRateAttValue(aNames[1], float.Parse(attrVal2)) : string.Empty;//属性值由一个或两个属性组成，如暴击/额外伤害
                    hacitem.AttrName = DataSingleton<LocalizationMgr>.instance.GetValue(aNames[0]) + "：" + rateStr + rateStr2;
                    hacitem.AttrVal = rateStr;
                }
            }
        }
    }
    /// <summary>
    /// 合并英雄基础属性和红升属性
    /// </summary>
    public static Dictionary<string, string> CombineBaseUpAttris(Dictionary<string, string> heroData, Dictionary<string, string> otherData)
    {
        // A new dictionary is built, so heroData itself is never modified.
        Dictionary<string, string> returnData = new Dictionary<string, string>();
        foreach (var item in heroData)
        {
            returnData.Add(item.Key, item.Value);
        }
        // names and nameRises are paired by index, so both arrays must keep the same order and
        // length.
        string[] names = new string[] { "attBase", "magicStr", "hpBase", "defBase", "wisBase" };
        string[] nameRises = new string[] { "attRise", "magicStrRise", "hpRise", "defRise", "wisRise" };

        for (int i = 0; i < names.Length; i++)
        {
            // Keys in otherData other than these five rise names are ignored.
            if (otherData.ContainsKey(nameRises[i]))
            {
                if (returnData.ContainsKey(names[i]))
                {
                    // Base and rise are parsed as floats and summed back into text: attBase "100"
                    // with attRise "20.5" becomes "120.5". Either value being non-numeric throws.
                    string value = (float.Parse(returnData[names[i]]) + float.Parse(otherData[nameRises[i]])) + string.Empty;
                    returnData[names[i]] = value;
                }
                else
                {
                    // A rise with no matching base becomes the base value, unchanged.
                    returnData.Add(names[i], otherData[nameRises[i]]);
                }
            }
        }
        return returnData;
    }
    /// <summary>
    /// 创建战斗时的UI管理
    /// </summary>
    public static void CreateUIInFight(string UIName, bool IsShow)
    {
        // A missing prefab only logs and returns, so nothing is created.
        GameObject CGO = (GameObject)ResourceManager.instance.Load("UI/" + UIName, typeof(GameObject));
        if (CGO == null)
        {
            Debuger.Log("PageGuildStatistics is null!");
            return;
        }
        Debuger.Log("goSucessTrip : " + CGO.name);
        // The object is created at the origin with the prefab's rotation; its position is then
        // replaced by the localPosition set below.
        GameObject go = (GameObject)GameObject.Instantiate(CGO, Vector3.zero, CGO.transform.rotation);
        // Setting the parent after Instantiate can change the local scale, so the scale is reset
        // to 1 below.
        go.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;
        if (IsShow)
        {
            go.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        else
        {
            // When hidden, the UI is moved far outside the view instead of being deactivated, so
            // it stays active in the scene.
            go.transform.localPosition = new Vector3(10000, 10000, 10000);
        }
        // Renaming drops the "(Clone)" suffix Unity adds on Instantiate, so the object's name
        // equals UIName.
        go.name = UIName;
        go.transform.localScale = new Vector3(1f, 1f, 1f);
    }
    /// <summary>
    /// 创建类似新手引导等UI
    /// </summary>
    public static void CreateUIInFirst(string UIName, bool IsShow)
    {
        // Same steps as CreateUIInFight; only the parent path differs.
        GameObject CGO = (GameObject)ResourceManager.instance.Load("UI/" + UIName, typeof(GameObject));
        if (CGO == null)
        {
            Debuger.Log("PageGuildStatistics is null!");
            return;
        }
        Debuger.Log("goSucessTrip : " + CGO.name);
        GameObject go = (GameObject)GameObject.Instantiate(CGO, Vector3.zero, CGO.transform.rotation);
        // The parent is looked up under "UI Root/Camera", a different root from the one used for
        // fight UI.
        go.transform.parent = GameObject.Find("UI Root/Camera").transform;
        if (IsShow)
        {
            go.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        else
        {
            go.transform.localPosition = new Vector3(10000, 10000, 10000);
        }
        go.name = UIName;
        go.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    //求出角色属性的倍数
    public static string GetHeroRateAttValue(string RateAtt, float AttValue)
    {
        // This starting value is replaced in both branches below.
        string returnValue = AttValue.ToString();

        // The localized "showEquipRateAttrProp" entry is split on '&' and read as the list of
        // stats to show as percentages.
        string AttNames = DataSingleton<LocalizationMgr>.instance.GetValue("showEquipRateAttrProp");

        if (RateAtt == "redControllTime")
        {
            // redControllTime keeps its raw value with a seconds suffix, so 1.5 shows as "1.5秒".
            returnValue = AttValue + "秒";
        }
        else
        {
            // Stats not in the percentage list show the result of Tools.FloatStringToInt applied
            // to the value's text.
            returnValue = Tools.FloatStringToInt(AttValue.ToString()).ToString();
            for (int nameArrayIndex = 0; nameArrayIndex < AttNames.Split('&').Length; nameArrayIndex++)
            {
                string AttName = AttNames.Split('&')[nameArrayIndex];
                if (AttName == RateAtt)
                {
                    // A stat in the list shows its value times 100 rounded, so 0.25 becomes "25%";
                    // the loop does not stop on a match, but the result is the same.
                    returnValue = Math.Round(AttValue * 100) + "%";
                }
            }
        }
        return returnValue;
    }
    /// <summary>
    /// Total lifesteal is capped by the constant "suckBloodMax". For example, 0.3 + 0.2 with a cap
    /// of 0.4 gives 0.4.
    /// </summary>
    public static float GetBaseSuckBlood(float suckBlood, float suckBloodProp)
    {
        float cappedSuckBlood = 0f;
        // Only an upper cap is applied, so a negative sum is returned unchanged.
        cappedSuckBlood = Mathf.Min(suckBlood + suckBloodProp, DataSingleton<ConstantMgr>.instance.GetValue("suckBloodMax"));
        return cappedSuckBlood;
    }

    /// <summary>
    /// Scales all four components to unit length. A zero quaternion divides by zero, giving
    /// infinite or NaN components.
    /// </summary>
    public static void NormalizeQuaternion(ref Quaternion q)
    {
        float sum = 0f;
        for (int i = 0; i < 4; ++i)
        {
            // Unity's Quaternion indexer maps 0 to 3 onto x, y, z and w, so this sums the squares
            // of all four components.
            sum += q[i] * q[i];
        }
        // The reciprocal is computed once and then multiplied into each component; a sum of 1
        // leaves q unchanged.
        float magnitudeInverse = 1 / Mathf.Sqrt(sum);
        for (int i = 0; i < 4; ++i)
        {
            q[i] *= magnitudeInverse;
        }
    }
    /// <summary>
    /// 是否是从AM加载的特效预设：大部分特效来源
    /// </summary>
    public static bool IsEffectFxMaker(string name)
    {
        // Any name containing "_fx" counts as an effect from this source.
        if (name.Contains("_fx")) { return true; }
        // The match is case-sensitive, so "_FX" does not count; a null name throws.
        return false;
    }

    /// <summary>
    /// md5加密
    /// </summary>
    public static string GetMd5(string str)
    {
        // The string is encoded as UTF-8 before hashing, so non-ASCII text hashes by its UTF-8
        // bytes.
        byte[] byteStr = Encoding.UTF8.GetBytes(str);
        //创建MD5对象
        MD5 md5 = MD5.Create();
        // ComputeHash yields 16 bytes, which BitConverter turns into 47 characters: 32 hex digits
        // and 15 dashes.
        byte[] newStr = md5.ComputeHash(byteStr);
        // BitConverter gives uppercase hex pairs joined by '-', for example "9E-10-...", not the
        // plain 32-character form.
        return BitConverter.ToString(newStr);
    }

    /// <summary>
    /// The guards below run in order. Game over, fight not started, awakening effect, movie or null
    /// ai all return before any state changes.
    /// </summary>
    public static void OnClickSkillbtn(AI ai, int skillIndex, SkillData skillData)
    {
        //若游戏已经结束
        if (LevelManager.instance.IsGameOvers)
        {
            return;
        }
        //若战斗未开始
        if (!LevelManager.instance.FightStart)
        {
            return;
        }
        //若正在播放觉醒特效
        if (LevelManager.instance.IsPlayAwakeEffect())
        {
            return;
        }
        if (LevelManager.instance.isPlayMovie)
        {
            return;
        }
        if (ai == null)
        {
            return;
        }
        // An ultimate cannot be triggered until skill points are full.
        if (skillData.maxSkill && ai.status.skillPoint < ai.MaxSkillPoint)
        {
            return;
        }

        //若处于变身状态无法放大招
        if (ai.IsChangeModel && ai._skillManager.IsUsingSpecialSkill())
        {
            return;
        }
        //排除掉普通攻击
        if (!ai.IsDead() && skillIndex > 1)
        {
            //若没有变身
            if (!ai.IsChangeModel)
            {
                // Outside both transformations the tip appears only when points are short. This
                // block only shows tips and never returns, so execution continues to the checks
                // below.
                if (!ai.IsChangeModelSecond)
                {
                    if (ai.status.skillPoint < ai.MaxSkillPoint)
                    {
                        CommonPageMgr.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("集满能量方可觉醒！"));
                    }
                }
                else
                {
                    // The second-awakening tip is shown for any skill index above 1 while that
                    // state is active.
                    CommonPageMgr.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("二觉状态中！"));
                }
            }
            else if (ai.GetRootGameObject().name.Contains("Player"))
            {
                //玩家榜单PVP有多个玩家，所以要从Index测
                int PlayerIndex = int.Parse(ai.GetRootGameObject().name.Substring(ai.GetRootGameObject().name.Length - 1, 1));
                //判断这个武器是否为第二次变身
                if (PlayerStudySecondAwakeSkill(PlayerIndex.ToString()))
                {
                    // PlayerIndex is taken from the last character of the root object's name, so a
                    // name ending in a non-digit makes int.Parse throw.
                    if (!NoReleasedSecondAwakeSkill(PlayerIndex.ToString(), true))
                    {
                        CommonPageMgr.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("每场战斗仅可使用一次二段觉醒！"));
                    }
                }
            }
        }
        // From here on useskillAi and ai refer to the same object.
        AI useskillAi = ai;
        if (ai == null)
        {
            return;
        }
        // A fighter at 0 hp or below cannot use a skill, even though the guard above only checked
        // IsDead for the tips.
        if (ai && ai.status && ai.status.hp <= 0)
        {
            return;
        }
        //该武器不可用
        if (!ai._skillManager.IsUseable(skillIndex))
        {
            // An unusable skill clears both the reading and the awakening state, so any pending
            // click is dropped.
            ai.CAwakeSKillState = false;
            ai.ReadingSkillState = false;
            return;
        }

        //添加状态的buff时
        bool IsAddBlood = useskillAi._skillManager.GetIsAddBlood(skillIndex);
        // These five flags mark support skills that need no enemy target; they exempt a skill from
        // the all-dead redirect and from the target choice below.
        bool IsPurify = useskillAi._skillManager.GetIsPurify(skillIndex);
        bool IsShield = useskillAi._skillManager.GetIsShield(skillIndex);
        bool IsChangeModel = useskillAi._skillManager.GetIsChangeModel(skillIndex);
        bool IsSummonGameObject = useskillAi._skillManager.GetIsSummonGameObject(skillIndex);

        // A cooled-down normal skill is rejected while a reading state is already active, so only
        // one normal skill reads at a time.
        if (!skillData.maxSkill && skillData.coolFinishTime < Time.time && ai.ReadingSkillState)
        {
            return;
        }

        //不可释放大招
        if (ai.IsChangeModel && skillData.maxSkill && ai.status.skillPoint >= skillData.maxSkillConsume && ai.CAwakeSKillState)
        {
             // While transformed, a second ultimate click is ignored when an awakening is already
             // marked, even with enough points.
             return;
        }
        //若点击大招图标时，能量不足
        if (ai.IsChangeModel && skillData.maxSkill && ai.status.skillPoint < skillData.maxSkillConsume)
        {
            return;
        }
        //若该技能为普通技能，则需要进行读条机制处理
        if (!skillData.maxSkill && skillData.coolFinishTime < Time.time && ai.ReadingSkillState)
        {
            return;
        }
        if (useskillAi.IsSilence)
        {
            return;
        }
        //若点击的技能不是大招，并且技能已经冷却
        if (!skillData.maxSkill && skillData.coolFinishTime < Time.time)
        {
            // A ready normal skill enters the reading state and clears any awakening state.
            ai.ReadingSkillState = true;
            ai.CAwakeSKillState = false;
        }
        //判断大招
        else if (ai.IsChangeModel && skillData.maxSkill && ai.status.skillPoint >= skillData.maxSkillConsume)
        {
            // An affordable ultimate while transformed switches to the awakening state and clears
            // reading.
            ai.ReadingSkillState = false;
            ai.CAwakeSKillState = true;
        }
        //若所有怪物都已死亡
        if (LevelManager.instance.IsAllMonsterDead() && !IsAddBlood && !IsPurify && !IsChangeModel && !IsSummonGameObject && !IsShield)
        {
            // When no monsters remain, a damaging skill triggers these two broadcasts and returns
            // without UseSkill being called.
            Messenger.Broadcast("ClickSkillToTransferDoor");
            Messenger<AI, int>.Broadcast("ClickSkillCorrectIndex", ai, skillIndex);
            return;
        }
        // Checked again after the state changes above, so an ultimate without enough points sets
        // its state but is not used.
        if (skillData.maxSkill && skillData.maxSkillConsume > useskillAi.status.skillPoint)
        {
            return;
        }
        //若自身的使用者不为空
        if (useskillAi.GetRootGameObject() != null && !IsAddBlood && !IsPurify && !IsChangeModel && !IsSummonGameObject && !IsShield)
        {
            // Target priority is the global target first, then the current target, then the
            // nearest enemy.
            if (LevelManager.instance.globalTargetObject != null)
            {
                useskillAi._targetObject = LevelManager.instance.globalTargetObject;
            }
            else if (useskillAi._targetObject == null)
            {
                // The nearest enemy is searched only when no target is held, so an existing target
                // is kept.
                GameObject threatNearest = ai.FindClosestTarget();
                useskillAi._targetObject = threatNearest;
            }
            // This broadcast is sent only for targeted skills, and before UseSkill runs.
            Messenger<AI, int>.Broadcast("ClickSkillBtn", useskillAi, skillIndex);
        }
        // Support skills reach this point without any target change or broadcast.
        useskillAi.UseSkill(skillIndex);
    }
    /// <summary>
    /// 获取召唤技能的数据
    /// </summary>
    public static SummonSkillData GetSummSkillData(int PlayerIndex, bool IsPlayer)
    {
        // Each list is scanned in full and the last match is kept, so with duplicate PlayerIndex
        // entries the later one wins; null when no entry has NoSummon set for that index.
        SummonSkillData CSSData = null;
        if (!IsPlayer)
        {
            for (int m = 0; m < InitPlayer.instance.MonsterSummonSkillData.Count; m++)
            {
                SummonSkillData CData = InitPlayer.instance.MonsterSummonSkillData[m];
                if (CData.NoSummon && CData.PlayerIndex == PlayerIndex)
                {
                    CSSData = CData;
                }
            }
        }
        else
        {
            for (int m = 0; m < InitPlayer.instance.PlayerSummonSkillData.Count; m++)
            {
                SummonSkillData CData = InitPlayer.instance.PlayerSummonSkillData[m];
                if (CData.NoSummon && CData.PlayerIndex == PlayerIndex)
                {
                    CSSData = CData;                    
                }

            }
        }
        return CSSData;
    }

    /// <summary>
    /// Spawns ego at tra's position and rotation; a null ego does nothing, while a null tra throws
    /// when its position is read.
    /// </summary>
    public static void createEffectAndDestroy(GameObject ego, Transform tra)
    {
        if (ego == null)
        {
            return;
        }
        // The spawned object may already carry DestroyDropEffect, so it is reused rather than
        // added twice. TempTime is always set to 2.
        GameObject effectRoot = Spawner.Spawn(ego, tra.position, tra.rotation);
        effectRoot.transform.position = tra.position;
        // Scale is forced to one whatever the spawned object's scale was.
        effectRoot.transform.localScale = Vector3.one;
        DestroyDropEffect destroyEffect = null;
        if (effectRoot.GetComponent<DestroyDropEffect>() == null)
        {
            destroyEffect = effectRoot.AddComponent<DestroyDropEffect>();
        }
        else
        {
            destroyEffect = effectRoot.GetComponent<DestroyDropEffect>();
        }
        destroyEffect.TempTime = 2;
    }

    /// <summary>
    /// Collects UserRoleKey values from positions 1 to 5 in order, skipping positions with no data
    /// or without the key, and then returns the Pos-th collected value counting from 1.
    /// </summary>
    public static string GetUserRoleInformationByPositonCode(int Pos, string UserRoleKey)
    {
        string returnData = string.Empty;
        List<string> datasList = new List<string>();
        for (int i = 1; i < 6; i++)
        {
            Dictionary<string, string> datasdic = DataSingleton<UserRolesMgr>.instance.GetValuesByPos(i, PosType.pos);
            if (datasdic != null)
            {
                if (datasdic.ContainsKey(UserRoleKey))
                {
                    datasList.Add(datasdic[UserRoleKey]);
                }
            }
        }
        // Pos counts collected values, not slots: if slot 2 is empty, Pos 2 returns slot 3's
        // value. A Pos beyond the count returns an empty string, and a Pos of 0 or less throws
        // because Pos - 1 is out of range.
        if (Pos <= datasList.Count)
        {
            returnData = datasList[Pos - 1];
        }
        return returnData;
    }
    /// <summary>
    /// Returns true as soon as one AI on the chosen side is alive and active, and false only when
    /// none is.
    /// </summary>
    public static bool PvpNoPlayerAllDie(bool isPlayer)
    {
        // IsAllDie becomes true at the first AI with hp above zero whose root object is active in
        // the hierarchy.
        bool IsAllDie = false;
        if (isPlayer == true)
        {
            for (int i = 0; i < LevelManager.instance.PlayerAIs.Length; i++)
            {
                AI CAI = LevelManager.instance.PlayerAIs[i];
                // Null entries are skipped. An AI whose root object is inactive counts as gone
                // even with hp left.
                if (CAI != null && CAI.status.hp > 0 && CAI.GetRootGameObject().activeInHierarchy)
                {
                    IsAllDie = true;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < LevelManager.instance.MonsterAIs.Length; i++)
            {
                AI CAI = LevelManager.instance.MonsterAIs[i];
                if (CAI != null && CAI.status.hp > 0 && CAI.GetRootGameObject().activeInHierarchy)
                {
                    IsAllDie = true;
                    break;
                }
            }
        }

        // False when the chosen array is empty or has no living, active AI.
        return IsAllDie;
    }
    /// <summary>
    /// Same as GetUserRoleInformationByPositonCode, but uses the given PosType instead of
    /// PosType.pos.
    /// </summary>
    public static string GetUserRoleInformationByNPos(int Pos, string UserRoleKey, PosType CPosType)
    {
        string returnData = string.Empty;
        List<string> datasList = new List<string>();
        for (int i = 1; i < 6; i++)
        {
            // Only the position type differs from GetUserRoleInformationByPositonCode; the five
            // positions and their order are the same.
            Dictionary<string, string> datasdic = DataSingleton<UserRolesMgr>.instance.GetValuesByPos(i, CPosType);
            if (datasdic != null)
            {
                if (datasdic.ContainsKey(UserRoleKey))
                {
                    datasList.Add(datasdic[UserRoleKey]);
                }
            }
        }
        // As in that method, Pos is 1-based over the collected values; an out-of-range high Pos
        // returns an empty string, and 0 or below throws.
        if (Pos <= datasList.Count)
        {
            returnData = datasList[Pos - 1];
        }
        return returnData;
    }
}
