/*
 * Collects one side's talent bonuses from talent data and answers combat queries from them.
 * SetTalent clears every table, then adds each talent of level 1 or more into property tables
 * (global, per camp, or awake) or into talent-type tables. It records each type's required career
 * and camp from the first talent of that type, then builds the team skill list and four
 * second-awake levels. SetHeroCareer separately sets heroCareer and heroCamp, which the
 * TalentThreeOne methods, TalentThreeJTBF and TalentWind pass to IsNeedCareer. The other per-AI
 * queries check that AI's own career and camp.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TalentState
{
    /// <summary>
    /// Set by SetHeroCareer; 0 means the counted heroes did not share one value or were not exactly
    /// three.
    /// </summary>
    public int heroCareer;
    public int heroCamp;
    /// <summary>
    /// Summed values per talent type from non-awake talents; GetTalentValue adds
    /// AwakeStrengthTalentValueDic on top.
    /// </summary>
    public Dictionary<TalentType, float> TalentValueDic = new Dictionary<TalentType, float>();
    /// <summary>
    /// Values are kept as strings, so each add in AssemblyTalent parses the old value, adds, and
    /// writes the result back as a string.
    /// </summary>
    public Dictionary<string, string> PropertyValueDic = new Dictionary<string, string>();
    /// <summary>
    /// Per-camp property sums, keyed by the talent's non-zero belongCamp value, each holding
    /// property name to summed value.
    /// </summary>
    public Dictionary<int, Dictionary<string, string>> CampPropertyValueDic = new Dictionary<int, Dictionary<string, string>>();
    /// <summary>
    /// Requirement tables filled only when a talent type is first added; later talents of the same
    /// type add to the value but keep the first requirement.
    /// </summary>
    private Dictionary<TalentType, int> TalentNeedCareer = new Dictionary<TalentType, int>();
    private Dictionary<TalentType, int> TalentNeedCamp = new Dictionary<TalentType, int>();
    public List<string> TalentTeanSkillList = new List<string>();
    /// <summary>
    /// The 4 is only an initial capacity; AssemblySecondAwake appends exactly four entries after
    /// each Clear.
    /// </summary>
    public List<int> TalentSecondAwakeDic = new List<int>(4);
    public Dictionary<string, string> AwakeStrengthPropertyValueDic = new Dictionary<string, string>();
    /// <summary>
    /// One percent flag per awake property name; a later talent for the same name overwrites the
    /// earlier flag.
    /// </summary>
    public Dictionary<string, bool> AwakeStrengthPropertyPercentDic = new Dictionary<string, bool>();
    public Dictionary<TalentType, float> AwakeStrengthTalentValueDic = new Dictionary<TalentType, float>();


    public void SetHeroCareer(bool isPvpEnemy)
    {
        // Both values are reset first, so an early exit, such as no LevelManager or a null array,
        // leaves them at 0.
        heroCareer = 0;
        heroCamp = 0;

        if (MonoSingleton<LevelManager>.IsExist())
        {
            AI[] aiArray = null;
            // Player heroes are checked normally; for a PVP enemy the monster list is checked
            // instead.
            if (isPvpEnemy == false) { aiArray = MonoSingleton<LevelManager>.instance.PlayerAIs; }
            else { aiArray = MonoSingleton<LevelManager>.instance.MonsterAIs; }
            int firstCareer = 0;
            int sharedCamp = 0;
            bool careerDiffers = false;
            bool campDiffers = false;
            if (aiArray != null)
            {
                int heroAINum = 0;
                for (int i = 0; i < aiArray.Length; i++)
                {
                    string heroId = aiArray[i].data.heroID;
                    // AIs with an empty heroID are skipped without a log. Those with career or
                    // camp 0 are logged and skipped. Neither kind is counted.
                    if (string.IsNullOrEmpty(heroId)) continue;
                    if (aiArray[i].data.heroCareer == 0 || aiArray[i].data.heroCamp == 0)
                    {
                        Debuger.LogError("英雄职业没赋值");
                        continue;
                    }
                    heroAINum++;
                    int career = aiArray[i].data.heroCareer;
                    int camp = aiArray[i].data.heroCamp;
                    // The first counted hero sets the reference career.
                    if (heroAINum == 1)
                    {
                        firstCareer = career;
                    }
                    else
                    {
                        if (career != firstCareer)
                        {
                            heroCareer = 0;
                            careerDiffers = true;
                        }
                    }
                    // On a camp mismatch sharedCamp drops back to 0, so the next hero becomes the
                    // new reference; campDiffers keeps the mismatch. Example: camps 1, 2, 2 give
                    // sharedCamp 0 after the second hero and 2 after the third, but heroCamp stays
                    // 0.
                    if (sharedCamp == 0)
                    {
                        sharedCamp = camp;
                    }
                    else
                    {
                        if (camp != sharedCamp)
                        {
                            sharedCamp = 0;
                            campDiffers = true;
                        }
                    }
                }
                // Only exactly three counted heroes set the fields. Example: careers 2, 2, 2 and
                // camps 1, 1, 1 give heroCareer 2 and heroCamp 1; two counted heroes leave both at
                // 0.
                if (heroAINum == 3)
                {
                    if (careerDiffers == false) heroCareer = firstCareer;
                    if (campDiffers == false) heroCamp = sharedCamp;

                }
                else
                {
                    heroCareer = 0;
                }
            }
            else
            {
                heroCareer = 0;
            }
        }
    }

    public float GetPropertyTalentValue(string propertyName)
    {
        if (PropertyValueDic.ContainsKey(propertyName))
        {
            // A name that is not present yields 0; a stored value that is not a number throws
            // FormatException.
            return float.Parse(PropertyValueDic[propertyName]);
        }
        return 0;
    }

    /// <summary>
    /// Adds the normal and awake sums for the type. Example: base 0.1 plus awake 0.05 gives 0.15; a
    /// type in neither table gives 0.
    /// </summary>
    public float GetTalentValue(TalentType talentType)
    {
        float total = 0;
        if (TalentValueDic.ContainsKey(talentType))
        {
            total += TalentValueDic[talentType];
        }
        if (AwakeStrengthTalentValueDic.ContainsKey(talentType))
        {
            total += AwakeStrengthTalentValueDic[talentType];
        }

        return total;
    }


    /// <summary>
    /// pvpUid is read only when isPvp is true; otherwise the local user's talent data is used.
    /// </summary>
    public void SetTalent(bool isPvp, string pvpUid = "")
    {
                Dictionary<string, Dictionary<string, string>> talentIdDataDic = new Dictionary<string, Dictionary<string, string>>();     
        
        if (isPvp)
        {
            talentIdDataDic = DataSingleton<PvpUserTalentMgr>.instance.GetTalentDatasByUid(pvpUid);
        }
        else
        {
           
            talentIdDataDic = DataSingleton<UserTalentMgr>.instance.IdDataDic;            
        }
        // Each table is cleared before rebuilding, so calling SetTalent again does not add values
        // twice.
        TalentValueDic.Clear();
        TalentNeedCareer.Clear();
        TalentNeedCamp.Clear();
        PropertyValueDic.Clear();
        CampPropertyValueDic.Clear();
        TalentTeanSkillList.Clear();
        TalentSecondAwakeDic.Clear();
        AwakeStrengthPropertyValueDic.Clear();
        AwakeStrengthTalentValueDic.Clear();
        foreach (Dictionary<string, string> dic in talentIdDataDic.Values)
        {
            // Each entry must hold the cid and lv keys and an integer level; otherwise the lookup
            // or int.Parse throws. Levels below 1 are skipped.
            string id = dic[UserTalentKey.cid.ToString()];
            int level = int.Parse(dic[UserTalentKey.lv.ToString()]);
            if (level < 1)
            {
                continue;
            }
            AssemblyTalent(id, level);
        }

        // Team skills and second awake read the raw data, including level-0 entries, and apply
        // their own rules.
        AssemblyTeamSkill(talentIdDataDic);
        AssemblySecondAwake(talentIdDataDic);
    }

    private void AssemblySecondAwake(Dictionary<string, Dictionary<string, string>> talentIdDataDic)
    {
        bool first = true;
        // Checks ids "301" to "304" in order and appends that talent's level, or 0 when the id is
        // absent, so the list always ends with four entries.
        for (int i = 1; i <= 4; i++)
        {
            string id = "30" + i;
            if (talentIdDataDic.ContainsKey(id) && first)
            {
                TalentSecondAwakeDic.Add(int.Parse(talentIdDataDic[id][UserTalentKey.lv.ToString()]));
            }
            else
            {
                TalentSecondAwakeDic.Add(0);
            }
        }
    }

    private void AssemblyTeamSkill(Dictionary<string, Dictionary<string, string>> talentIdDataDic)
    {
        // Checks ids "201" to "206". A skill id is added only when the level from UserTalentMgr is
        // above 0 and the entry's enabled value is exactly "1"; absent ids count as disabled.
        for (int i = 1; i <= 6; i++)
        {
            string id = "20" + i;
            int level = DataSingleton<UserTalentMgr>.instance.GetTalentLevel(id, talentIdDataDic);
            bool enabled = false;
            if (talentIdDataDic.ContainsKey(id))
            {
                enabled = (talentIdDataDic[id][UserTalentKey.enabled.ToString()] == "1");
            }
            if (level > 0 && enabled)
            {
                string skillId = DataSingleton<TalentSkillMgr>.instance.GetIdByCid(id, level);
                TalentTeanSkillList.Add(skillId);
            }
        }
    }

    private void AssemblyTalent(string talentId, int level)
    {
        // Talent ids missing from the config table are skipped without a log.
        if (!DataSingleton<TalentMgr>.instance.IdDataDic.ContainsKey(talentId))
        {
            return;
        }
        bool isAwakeStrength = DataSingleton<TalentMgr>.instance.IsAwakeStrength(talentId);
        string isValueByPercent = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.risetype + string.Empty);
        string typeKind = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.type + string.Empty);
        string valueChange = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.rise + string.Empty);
        // profNeed, campNeed and belongCamp must be integers in the config, or int.Parse throws.
        int careerNeed = int.Parse(DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.profNeed + string.Empty));
        int campNeed = int.Parse(DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.campNeed + string.Empty));
        // A rise of "base&step" gives base + step * (level - 1), and levels below 1 count as 1.
        // Example: "10&5" at level 3 gives 10 + 5 * 2 = 20. A single number is used as-is at any
        // level.
        string[] valueArray = valueChange.Split('&');
        float value=0;
        if (valueArray.Length>1)
        {
          value = (float.Parse(valueArray[0]) +
                      float.Parse(valueArray[1]) * Mathf.Max((level - 1), 0));
        }
        else
        {
            value = float.Parse(valueChange);

        }
        // A type beginning with "0" is a property talent, and the property name is taken after the
        // first '&'. Any other type is an index into the TalentType names.
        if (typeKind.StartsWith("0"))
        {
            string propertyName = typeKind.Split('&')[1];

            int camp = int.Parse(DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.belongCamp + string.Empty));
            if (camp == 0)
            {
                // Property values are summed by name. Example: two talents adding 20 and 30 to the
                // same property store "50".
                Dictionary<string, string> dic = isAwakeStrength ? AwakeStrengthPropertyValueDic : PropertyValueDic;
                if (dic.ContainsKey(propertyName))
                {


                    dic[propertyName] = (float.Parse(dic[propertyName]) +
                                          value).ToString() + string.Empty;
                }
                else
                {


                    dic.Add(propertyName, (value).ToString() + string.Empty);
                }
                if (isAwakeStrength)
                {
                    if (AwakeStrengthPropertyPercentDic.ContainsKey(propertyName))
                    {
                        // The clash is only logged; the assignment below still replaces the
                        // earlier percent flag.
                        Debug.LogError("觉醒天赋有两条同类型属性的配置,目前无法满足此需求!");
                    }

                    AwakeStrengthPropertyPercentDic[propertyName] = (isValueByPercent == "1");

                }
            }
            else
            {


                // A fresh dictionary is used only when the camp has no entry yet; otherwise the
                // existing per-camp dictionary is updated in place.
                Dictionary<string, string> dic = new Dictionary<string, string>();
                if (CampPropertyValueDic.ContainsKey(camp))
                {


                    dic = CampPropertyValueDic[camp];
                    if (dic.ContainsKey(propertyName))
                    {


                        dic[propertyName] = (float.Parse(dic[propertyName]) +
                                              value).ToString();
                    }
                    else
                    {


                        dic.Add(propertyName, value.ToString());
                    }

                }
                else
                {


                    dic.Add(propertyName, value.ToString());
                    CampPropertyValueDic.Add(camp, dic);
                }
            }
        }
        else
        {

            Dictionary<TalentType, float> dic = isAwakeStrength ? AwakeStrengthTalentValueDic : TalentValueDic;
            string[] typeKindNames = Enum.GetNames(typeof(TalentType));
            int typeKindId = 0;
            // The number indexes Enum.GetNames, which lists names in order of their underlying
            // values, and the name is then parsed back to the value. An index beyond the list
            // throws. Text that is not a number logs an error and adds nothing.
            if (int.TryParse(typeKind, out typeKindId))
            {
                string typeKindName = typeKindNames[typeKindId];

                TalentType talentType = (TalentType)Enum.Parse(typeof(TalentType), typeKindName);
                if (dic.ContainsKey(talentType))
                {
                    dic[talentType] += value;
                }
                else
                {
                    dic.Add(talentType, value);
                    // Normal and awake talents share the requirement tables, so whichever kind
                    // first adds a type sets its requirement.
                    if (!TalentNeedCareer.ContainsKey(talentType))
                    {
                        TalentNeedCareer.Add(talentType, careerNeed);
                        TalentNeedCamp.Add(talentType, campNeed);
                    }
                }
            }
            else
            {
                Debuger.LogError("天赋类型错误，id:" + talentId);
                return;
            }

        }


    }



    public void TalentSkillCd(SkillManager skillManager)
    {
        if (skillManager == null)
        {
            return;
        }
        if (IsNeedCareer(TalentType.cdReduce, skillManager._ai.data.heroCareer, skillManager._ai.data.heroCamp) == false)
        {
            return;
        }
        float value = GetTalentValue(TalentType.cdReduce);
        if (value > 0)
        {
            // Each skill's cool time drops by the flat value and is clamped at 0. Example: 5 minus
            // 1.5 gives 3.5, and 5 minus 6 gives 0. Skill data changes in place, so a second call
            // reduces it again.
            for (int i = 0; i < skillManager.skillList.Length; i++)
            {
                skillManager.skillList[i].coolTime -= value;
                skillManager.skillList[i].coolTime = Mathf.Max(0, skillManager.skillList[i].coolTime);
            }
        }
    }

    public float TalentGoldAdd()
    {
        float value = GetTalentValue(TalentType.goldAdd);

        return value;
    }

    /// <summary>
    /// 屠杀
    /// </summary>
    public float TalentSlay(AI hitterAI, AI targetAI)
    {
        float value = GetTalentValue(TalentType.slay);
        if (value <= 0)
        {
            return 0;
        }
        if (hitterAI != null)
        {
            if (IsNeedCareer(TalentType.slay, hitterAI.data.heroCareer, hitterAI.data.heroCamp) == false)
            {
                return 0;
            }
            // Only hitters of the Fighter career get the value, and only against a living target
            // at or below 30% HP. Example: 250 of 1000 is 0.25, which returns the value; 400 of
            // 1000 returns 0.
            if (hitterAI.data.heroCareer == (int)HeroCareer.Fighter)
            {
                if (targetAI != null && !targetAI.IsDead())
                {
                    float tHpProportion = (targetAI.status.hp * 1.0f) / targetAI.MaxHp;
                    if (tHpProportion <= 0.3f)
                    {

                        return value;
                    }
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// 爆炸
    /// </summary>
    public float TalentExploseAdd(AI hitterAI)
    {
        float value = GetTalentValue(TalentType.explose);
        if (value <= 0)
        {
            return 0;
        }
        if (hitterAI == null)
        {
            return 0;
        }
        if (IsNeedCareer(TalentType.explose, hitterAI.data.heroCareer, hitterAI.data.heroCamp) == false)
        {
            return 0;
        }

        return value;
    }

    public void TalentChangeModelAdd(AI ai)
    {
        float value = GetTalentValue(TalentType.changeModel);
        if (value <= 0)
        {
            return;
        }
        if (IsNeedCareer(TalentType.changeModel, ai.data.heroCareer, ai.data.heroCamp) == false)
        {
            return;
        }
        // Adds to initSkillPoint on each call, so a repeated call for the same AI adds the value
        // again.
        ai.initSkillPoint += value;
    }

    public void TalentGreenSkillAdd(SkillManager skillManager)
    {
        float value = GetTalentValue(TalentType.greenSkill);
        if (value <= 0)
        {

            return;
        }
        if (IsNeedCareer(TalentType.greenSkill, skillManager._ai.data.heroCareer, skillManager._ai.data.heroCamp) == false)
        {
            return;
        }

        // Only the first skill is raised, and only when its sProb is already non-zero.
        if (skillManager.skillList[0].sProb != 0)
        {
            skillManager.skillList[0].sProb += value;
        }
    }




    /// <summary>
    /// 当我方受到伤害时，按所受伤害的一定比例对攻击者造成返伤，立刻触发。
    /// </summary>
    public void TalentOppDamage(AI myAI, AI hitterAI,int damage)
    {

        float value = GetTalentValue(TalentType.oppDamage);
        if (value <= 0)
        {
            return;
        }
        if (myAI == null || hitterAI == null)
        {
            return;
        }
        if (IsNeedCareer(TalentType.oppDamage, myAI.data.heroCareer, myAI.data.heroCamp) == false)
        {
            return;
        }
        // Traps and dead hitters take no returned damage.
        if (hitterAI.IsTrap())
        {
            return;
        }

        if (!hitterAI.IsDead())
        {
            // Returned damage is truncated damage * value plus 1. Example: 100 damage at 0.15
            // returns 15 + 1 = 16, so any positive value returns at least 1.
            int backDamage = (int)(damage * value) + 1;
            hitterAI.ReduceHP(backDamage, myAI.GetRootGameObject(), SkillDamageTypes.IsPhsicalAttack);
            string tmpReduceBlood = backDamage + string.Empty;
            // The color pair depends on whether the hitter is a player.
            if (!hitterAI.IsPlayer())
            {
                hitterAI.ShowReduceBlood(tmpReduceBlood, Color.white, Constant.colP2M_T, Constant.colP2M_B, 0.1f);
            }
            else
            {
                hitterAI.ShowReduceBlood(tmpReduceBlood, Color.white, Constant.colM2P_T, Constant.colM2P_B, 0.1f);
            }
        }
    }

    public void TalentShield(AI ai)
    {
        float value = GetTalentValue(TalentType.shield);
        if (value <= 0)
        {
            return;
        }
        IsShieldData data = new IsShieldData();
        data.Time = 0;
        data.IsOnlyToSelf = true;
        data.EffectBaseY = EffectBaseY.Bottom;
        data.Probability = 1;
        // The shield blocks value * MaxHp, truncated. Example: 0.2 of 1234 HP blocks 246. Time is
        // 0 and probability is 1, and the prefab is loaded on each call.
        data.BlockDamage = (int)(value * ai.MaxHp);
        data.Effect = MonoSingleton<ResourceManager>.instance.Load("FX/e_shield", typeof(UnityEngine.GameObject), false, false) as UnityEngine.GameObject;
        ai._skillManager.ApplyShield(data, true);
    }

    public void TalentHpRecovery(AI ai)
    {
        float value = GetTalentValue(TalentType.hpRecovery);
        if (value <= 0)
        {
            return;
        }
        if (IsNeedCareer(TalentType.hpRecovery, ai.data.heroCareer, ai.data.heroCamp) == false)
        {
            return;
        }

        if (!ai.IsDead())
        {
            int lostHp = ai.MaxHp - ai.status.hp;
            float decRecoveryRaw = lostHp * value;
            int decrecovery = 0;
            // Healing is lost HP * value, rounded up only when the fraction is above 0.5. Example:
            // 250 lost at 0.01 heals 2, and 251 lost heals 3. A result of 0 shows no number.
            if (decRecoveryRaw - (int)decRecoveryRaw > 0.5f)
            {
                decrecovery = (int)decRecoveryRaw + 1;
            }
            else
            {
                decrecovery = (int)decRecoveryRaw;
            }
            if (decrecovery > 0)
            {
                ai.status.hp += decrecovery;
                ai.ShowReduceBlood(decrecovery + string.Empty, Color.white, Constant.colHeal_T, Constant.colHeal_B, 0.1f);
            }

        }
    }

    public float TalentCriAdd(AI ai)
    {
        float value = GetTalentValue(TalentType.criAdd);
        if (value <= 0)
        {
            return 0;
        }
        if (IsNeedCareer(TalentType.criAdd, ai.data.heroCareer, ai.data.heroCamp) == false)
        {
            return 0;
        }
        float tHpProportion = (ai.status.hp * 1.0f) / ai.MaxHp;

        // Returns the value only when the AI's own HP is at or below 20% of MaxHp.
        if (tHpProportion <= 0.2f)
        {

            return value;
        }

        return 0;
    }


    public float TalentThreeOnePAtk()
    {
        // Team talents check heroCareer and heroCamp, so SetHeroCareer must run first. While both
        // are 0, only types with no recorded requirement pass.
        if (IsNeedCareer(TalentType.teamPAttack, heroCareer, heroCamp))
        {
            float value = GetTalentValue(TalentType.teamPAttack);

            if (value <= 0)
            {
                return 0;
            }

            return value;
        }
        return 0;
    }

    public float TalentThreeOneMAtk()
    {
        if (IsNeedCareer(TalentType.teamMAttack, heroCareer, heroCamp))
        {
            float value = GetTalentValue(TalentType.teamMAttack);

            if (value <= 0)
            {
                return 0;
            }

            return value;
        }
        return 0;
    }

    public int TalentThreeOneShareDamage(AI mainAI, AI[] ais, int damage, SkillDamageTypes skillDamageType)
    {
        if (IsNeedCareer(TalentType.teamShareDamage, heroCareer, heroCamp))
        {
            float value = GetTalentValue(TalentType.teamShareDamage);

            if (value <= 0)
            {
                return damage;
            }

            // Example: 100 damage at 0.3 with two living hero allies gives needShareDamage 30;
            // each ally takes 15 + 1 = 16 and the main target keeps 70. Allies must be different
            // from mainAI, alive, and have a heroID. With none, the full damage returns.
            int needShareDamage = (int)(damage * value);
            int allyCount = 0;
            int shareValue = 0;
            for (int i = 0; i < ais.Length; i++)
            {
                if (ais[i] != mainAI && !ais[i].IsDead() && !string.IsNullOrEmpty(ais[i].data.heroID))
                {
                    allyCount++;
                }
            }
            if (allyCount == 0)
            {
                return damage;
            }
            shareValue = (int)(needShareDamage * 1.0f / allyCount) + 1;
            for (int i = 0; i < ais.Length; i++)
            {
                if (ais[i] != mainAI && !ais[i].IsDead() && !string.IsNullOrEmpty(ais[i].data.heroID))
                {
                    ais[i].ReduceHP(shareValue, null, skillDamageType);
                    string tmpReduceBlood = shareValue + string.Empty;
                    if (!ais[i].IsPlayer())
                    {
                        ais[i].ShowReduceBlood(tmpReduceBlood, Color.white, Constant.colP2M_T, Constant.colP2M_B, 0.1f);
                    }
                    else
                    {
                        ais[i].ShowReduceBlood(tmpReduceBlood, Color.white, Constant.colM2P_T, Constant.colM2P_B, 0.1f);
                    }
                }
            }
            return damage - needShareDamage;
        }
        return damage;
    }

    /// <summary>
    /// 全体+生命值
    /// </summary>
    public float TalentThreeOneHpAdd(AI ai)
    {
        if (IsNeedCareer(TalentType.teamHpAdd, heroCareer, heroCamp))
        {
            float value = GetTalentValue(TalentType.teamHpAdd);

            if (value <= 0)
            {
                return 0;
            }

            return value;
        }
        return 0;
    }

    public void TalentThreeOneBQFT(AI ai)
    {
        if (IsNeedCareer(TalentType.teamBQFT, heroCareer, heroCamp))
        {
            float value = GetTalentValue(TalentType.teamBQFT);

            if (value <= 0 || ai == null)
            {
                return;
            }

            // The stat ratio applies only when the AI has not changed model, but the effect is
            // attached either way.
            if (!ai.IsChangeModel)
            {
                float ratio = 1 + value;
                ai.ChangePropertyByRatio(ratio);
            }

            GameObject effect = MonoSingleton<ResourceManager>.instance.Load("FX/e_pirate", typeof(UnityEngine.GameObject), false, false) as UnityEngine.GameObject;
            GameObject effectObj = UnityEngine.Object.Instantiate(effect) as UnityEngine.GameObject;

            // The loaded asset is unloaded right after Instantiate; the instance stays parented to
            // the AI at half its height.
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("FX/e_pirate");

            effectObj.transform.parent = ai.GetRootGameObject().transform;
            effectObj.transform.localPosition = new UnityEngine.Vector3(0, ai.GetHeight() / 2, 0);
            effectObj.transform.localScale = Vector3.one;
            effectObj.transform.localEulerAngles = Vector3.zero;
        }
    }

    public void TalentThreeOneWSXJ(AI ai)
    {
        if (IsNeedCareer(TalentType.teamWSXJ, heroCareer, heroCamp))
        {
            float value = GetTalentValue(TalentType.teamWSXJ);

            if (value <= 0 || ai == null)
            {
                return;
            }

            // The summon takes the AI's position and rotation, stays for a NeedTime of 5, and gets
            // MaxHp and base stats scaled by value from the owner. Example: at 0.5 with 2000 HP it
            // has 1000. Its tag is copied before RefreshRoles, so the level sorts it onto the
            // owner's side.
            GameObject beastPrefab = MonoSingleton<ResourceManager>.instance.Load("Roles/Summon/beast", typeof(UnityEngine.GameObject), false, false) as UnityEngine.GameObject;
            GameObject beast = UnityEngine.Object.Instantiate(beastPrefab) as UnityEngine.GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Roles/Summon/beast");
            beast.transform.position = ai.GetPosition();
            beast.transform.rotation = ai.GetRootGameObject().transform.rotation;
            SummonTimeController summonTimer = beast.AddComponent<SummonTimeController>();
            summonTimer.NeedTime = 5;
            AI beastAI = beast.GetComponentInChildren<AI>();
            beastAI.MaxHp = (int)(ai.MaxHp * value);
            beastAI.data.attBase = ai.data.attBase * value;
            beastAI.data.magicStr = ai.data.magicStr * value;
            beastAI.data.defBase = ai.data.defBase * value;
            beastAI.data.wisBase = ai.data.wisBase * value;
            beastAI.GetRootGameObject().tag = ai.GetRootGameObject().tag;
            MonoSingleton<LevelManager>.instance.RefreshRoles();

            GameObject effect = MonoSingleton<ResourceManager>.instance.Load("FX/e_beast_born", typeof(UnityEngine.GameObject), false, false) as UnityEngine.GameObject;
            GameObject bornEffect = UnityEngine.Object.Instantiate(effect) as UnityEngine.GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("FX/e_beast_born");
            bornEffect.transform.position = beast.transform.position;

        }
    }

    public float TalentThreeOneZHSL(AI ai)
    {
        if (IsNeedCareer(TalentType.teamZHSL, heroCareer, heroCamp))
        {
            float value = GetTalentValue(TalentType.teamZHSL);
            if (value <= 0 || ai == null)
            {
                return 0;
            }


            return value;
        }
        return 0;
    }

    public float TalentThreeOneBXFF()
    {
        if (IsNeedCareer(TalentType.teamBXFF, heroCareer, heroCamp))
        {
            float value = GetTalentValue(TalentType.teamBXFF);

            if (value <= 0)
            {
                return 0;
            }

            return value;

        }
        return 0;
    }


    public float TalentThreeJTBF()
    {
        if (IsNeedCareer(TalentType.teamJTBF, heroCareer, heroCamp))
        {
            float value = GetTalentValue(TalentType.teamJTBF);

            if (value <= 0)
            {
                return 0;
            }

            return value;

        }
        return 0;
    }

    public float TalentWind(AI ai)
    {
        if (IsNeedCareer(TalentType.wind, heroCareer, heroCamp))
        {
            float value = GetTalentValue(TalentType.wind);

            if (value <= 0)
            {
                return 0;
            }

            if (ai != null)
            {
                // Uses the team requirement but the given AI's HP, and returns 0 above 20%. A null
                // AI returns the value without the HP check.
                float tHpProportion = (ai.status.hp * 1.0f) / ai.MaxHp;
                if (tHpProportion > 0.2f)
                {
                    return 0;
                }
            }

            return value;

        }
        return 0;
    }

    /// <summary>
    /// Loads, instantiates and unloads in the same order as the inline effect code in
    /// TalentThreeOneBQFT and TalentThreeOneWSXJ, and returns the instance.
    /// </summary>
    GameObject GenerateEffect(string path)
    {
        GameObject effect = MonoSingleton<ResourceManager>.instance.Load(path, typeof(UnityEngine.GameObject), false, false) as UnityEngine.GameObject;
        GameObject effectObj = UnityEngine.Object.Instantiate(effect) as UnityEngine.GameObject;

        MonoSingleton<AssetBundleLoadMgr>.instance.Unload(path);
        return effectObj;
    }


    /// <summary>
    /// No recorded requirement passes. Otherwise a matching camp or a matching career is enough.
    /// Example: a requirement of career 2 and camp 3 passes career 2 with camp 1, and fails career
    /// 1 with camp 1.
    /// </summary>
    public bool IsNeedCareer(TalentType talentType, int career, int camp)
    {
        int tCareer = 0;
        int tCamp = 0;

        if (TalentNeedCareer.ContainsKey(talentType))
        {
            tCareer = TalentNeedCareer[talentType];
        }
        if (TalentNeedCamp.ContainsKey(talentType))
        {
            tCamp = TalentNeedCamp[talentType];
        }
        if (tCamp == 0 && tCareer == 0)
        {
            return true;
        }
        if (tCamp != 0 && tCamp == camp)
        {
            return true;
        }
        if (tCareer != 0 && tCareer == career)
        {
            return true;
        }
        return false;
    }
    public float GetAwakeStrengthProperty(HeroAllAttrs basePropKey, AI ai)
    {
        // Awake values count only while ai.IsChangeModelSecond is false; otherwise the result is
        // 0, and ai must not be null.
        if (AwakeStrengthPropertyValueDic.ContainsKey(basePropKey.ToString()) && ai.IsChangeModelSecond == false)
        {

            return float.Parse(AwakeStrengthPropertyValueDic[basePropKey.ToString()]);
        }
        return 0;
    }
    public bool GetAwakeStrengthByPercent(HeroAllAttrs basePropKey, AI ai)
    {
        // Uses the same gate as GetAwakeStrengthProperty, returning false when the name is missing
        // or the second model change is active.
        if (AwakeStrengthPropertyPercentDic.ContainsKey(basePropKey.ToString()) && ai.IsChangeModelSecond == false)
        {

            return AwakeStrengthPropertyPercentDic[basePropKey.ToString()];
        }
        return false;
    }




}
