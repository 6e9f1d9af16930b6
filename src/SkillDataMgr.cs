/*
 * Loads the skill table and turns a skill row into a runtime SkillData at a given level.
 * SetSkillValue and SetSummonSkillValue pick a row, either the plain row or, for SetSkillValue
 * outside teach mode, a copy with the hero's soul-forging bonuses folded in by
 * GetSoulValuesBySkillId. SetBaseProperty then copies the columns named in SkillDataSetKey onto
 * same-named SkillData fields by reflection, and SetBuff fills the two buff slots s1 and s2
 * through SetBuffValue and SetBuffFieldAttrValue. Columns written as "base&rise" grow linearly
 * with level, and isOverwrite chooses between replacing a field and adding to its current value.
 * GetSkillDescript expands {column} placeholders in a skill or halo description into level-scaled,
 * formatted numbers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;

public class SkillDataMgr : DataSingleton<SkillDataMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_skill.txt");
    }


    /// <summary>
    /// Fills skillData from the skill row at skillLv, either replacing or adding to its current
    /// values depending on isOverwrite.
    /// </summary>
    public void SetSkillValue(string hid,SkillData skillData, string skillId, int skillLv, bool isOverwrite)
    {
        // An empty id or a level below 1 leaves skillData untouched.
        if (string.IsNullOrEmpty(skillId)) return;
        if (skillLv < 1) return;

        Dictionary<string, string> skillDataDic = null;
        // Teach mode uses the unmodified table row; otherwise the row is a copy with this hero's
        // soul bonuses already added to the base numbers.
        if (Tools.IsTeach())
        {
            skillDataDic = GetValuesById(skillId);
        }
        else { 
            skillDataDic = GetSoulValuesBySkillId(skillId, hid);
        }

        // SetBaseProperty must run before SetBuff because it sets skillData.skillLevel, which
        // SetBuffFieldAttrValue reads when it builds the PropPercent string.
        SetBaseProperty(skillData, skillDataDic, skillLv, isOverwrite);
        SetBuff(skillData, skillDataDic, 1, skillLv, isOverwrite);
        SetBuff(skillData, skillDataDic, 2, skillLv, isOverwrite);
    }

    /// <summary>
    /// Summon skills always read the plain table row, with no soul bonuses applied.
    /// </summary>
    public void SetSummonSkillValue(SkillData skillData, string skillId, int skillLv, bool isOverwrite)
    {
        if (string.IsNullOrEmpty(skillId)) return;
        if (skillLv < 1) return;

        Dictionary<string, string> skillDataDic = null;
        skillDataDic = GetValuesById(skillId);
        SetBaseProperty(skillData, skillDataDic, skillLv, isOverwrite);
        SetBuff(skillData, skillDataDic, 1, skillLv, isOverwrite);
        SetBuff(skillData, skillDataDic, 2, skillLv, isOverwrite);
    }

    /// <summary>
    /// Copies every column named in SkillDataSetKey onto the SkillData field of the same name,
    /// scaling "base&amp;rise" values by level, then sets id, name, level and ReleaseSkillGetPower.
    /// </summary>
    private void SetBaseProperty(SkillData skillData, Dictionary<string, string> skillDataDic,int skillLv,bool isOverwrite)
    {
        Type type = skillData.GetType();
        
        string[] keys = Enum.GetNames(typeof(SkillDataSetKey));
        foreach (string k in keys)
        {
            // A missing column is logged using the row's id and skipped, so that field keeps its
            // old value.
            if (!skillDataDic.ContainsKey(k))
            {
                Debuger.LogError("skillAttrVal is null, skillId:" + skillDataDic[SkillDataKey.id.ToString()] + " skillAttrName:" + k);
                continue;
            }
            string skillAttrVal = skillDataDic[k];
            string riseVal = "0";
            // A value such as "10&2" splits into base "10" and rise "2"; a value without "&" keeps
            // rise "0".
            if (skillAttrVal.Contains("&"))
            {
                riseVal = skillAttrVal.Split('&')[1];
                skillAttrVal = skillAttrVal.Split('&')[0];
            }
            // Each SkillDataSetKey name must match a public field on SkillData, since the field's
            // type drives the cast below.
            FieldInfo field = type.GetField(k);
            Type fieldType = field.FieldType;
            System.Object val = null;
            val = Tools.CastValue(fieldType, skillAttrVal);

            // Only numeric fields are level-scaled: "10&2" at level 3 gives 10 + 2 * (3 - 1) = 14,
            // and at level 1 the rise adds nothing.
            if (!string.IsNullOrEmpty(riseVal))
                if (val is float || val is int)
                {
                    val = Convert.ToSingle(val) + float.Parse(riseVal) * (skillLv - 1);
                    val = Tools.CastValue(fieldType, val.ToString());
                    
                }
            // In additive mode the numeric result is added to what the field already holds, e.g. a
            // field at 5 plus 14 becomes 19, so repeated additive calls stack.
            if (!isOverwrite)
            {
                if (val is float || val is int)
                {
                    val = Convert.ToSingle(field.GetValue(skillData)) + Convert.ToSingle(val);
                    val = Tools.CastValue(fieldType, val.ToString());
                }
            }
            field.SetValue(skillData, val);
        }
        // These four are always set, even when isOverwrite is false, so an additive pass replaces
        // the id, name and level with its own.
        skillData.ReleaseSkillGetPower = float.Parse(skillDataDic[SkillDataKey.ReleaseSkillGetPower.ToString()]);
        skillData.skillID = skillDataDic[SkillDataKey.id.ToString()];
        skillData.skillName = skillDataDic[SkillDataKey.name.ToString()];
        skillData.skillLevel = skillLv;
    }

    /// <summary>
    /// Fills buff slot 1 or 2 from the columns s{index}Id, s{index}Prob and s{index}Attr1 to
    /// s{index}Attr5.
    /// </summary>
    private void SetBuff(SkillData skillData, Dictionary<string, string> skillDataDic,int index,int skillLv,bool isOverwrite)
    {
        string buffId = skillDataDic["s" + index + "Id"];
        // An empty buff id means the slot is unused and nothing is written.
        if (string.IsNullOrEmpty(buffId)) return;
        // The buff id selects a SkillAttriMgr row whose fieldName names the SkillData member to
        // fill and whose attr1 to attr5 name the fields on that member.
        string fieldName = SkillAttriMgr.instance._GetValueByPropertyName(buffId, SkillAttriKey.fieldName+ string.Empty);
        if (string.IsNullOrEmpty(fieldName)) Debuger.LogError("fieldName is null, buffId:" + buffId + "<<<");
        List<string> attrNames = new List<string>();
        List<string> attrValues = new List<string>();
        string defPorb = skillDataDic["s" + index + "Prob"];
        // A pair is kept only when both the buff's attribute name and the skill's value are
        // non-empty, which keeps attrNames and attrValues aligned index by index.
        for (int i = 1; i <= 5; i++)
        {
            string val = skillDataDic["s" + index + "Attr" + i];
            string attr = SkillAttriMgr.instance._GetValueByPropertyName(buffId, "attr" + i +string.Empty);
            if (!string.IsNullOrEmpty(attr) && !string.IsNullOrEmpty(val))
            {
                attrNames.Add(attr);
                attrValues.Add(val);
            }
        }
        // Probability is appended last even when the skill's s{index}Prob is empty;
        // SetBuffFieldAttrValue skips empty values.
        attrNames.Add("Probability");
        attrValues.Add(defPorb);
        SetBuffValue(skillData, fieldName, attrNames, attrValues, isOverwrite, skillLv, skillDataDic[SkillDataKey.id.ToString()]);
    }


    //isOverwrite:false 增量，true：覆盖
    public void SetBuffValue(SkillData skillData, string fieldName, List<string> attrNames, List<string> attrValues, bool isOverwrite, int skillLv, string skillId)
    {

        // The target is either the object held in the named SkillData field or, for IsGainBuffs,
        // the first gain-buff group not yet claimed.
        System.Object fieldObj = null;
        if (fieldName != "IsGainBuffs")
        {
            fieldObj = typeof(SkillData).GetField(fieldName).GetValue(skillData);
        }
        else
        {
            // Each call claims one group by setting setPro to 1, so a gain buff in slot 1 and
            // another in slot 2 fill successive groups; claimed groups are skipped until setPro is
            // cleared.
            for (int i = 0; i < skillData.IsGainBuffs.Count; i++)
            {
                GainBuffDataGroup gainBuffData = skillData.IsGainBuffs[i];
                if (gainBuffData.setPro == 0)
                {
                    // The first value must be an NGainBuffType member name; Enum.Parse throws
                    // otherwise.
                    gainBuffData.gainBuffType = (NGainBuffType)Enum.Parse(typeof(NGainBuffType), attrValues[0]);
                    fieldObj = gainBuffData;
                    skillData.IsGainBuffs[i].setPro = 1;
                    break;
                }
            }
            // When every group is already claimed, the error is logged and none of the attributes
            // are applied.
            if (fieldObj == null)
            {
                Debuger.LogError("没配此BUFF,Buff类型：" + attrValues[0] + " skillId:" + skillId + ";skillData.IsGainBuffs.Length=" + skillData.IsGainBuffs.Count + ";");
                return;
            }
        }

        for (int i = 0; i < attrNames.Count; i++)
        {
            string attrName = attrNames[i];
            string attrVal = attrValues[i];
            float temp = 0;
            // A value that is not a number and contains neither "&" nor "|" is taken as a
            // HeroAllAttrs member name and replaced by that member's integer value as text.
            if (!float.TryParse(attrVal,out temp) && !attrVal.Contains("&") && !attrVal.Contains("|"))
            {
                attrVal = ((int)Enum.Parse(typeof(HeroAllAttrs), attrValues[i])).ToString();
            }
            SetBuffFieldAttrValue(skillData, fieldObj, attrName, attrVal, isOverwrite, skillLv);
        }

    }

    /// <summary>
    /// Writes one attribute onto the buff object, applying level rise and, in additive mode, the
    /// field's previous value.
    /// </summary>
    private void SetBuffFieldAttrValue(SkillData skillData, System.Object buffObj, string attrName, string attrVal, bool isOverwrite,int skillLv)
    {
        if (!string.IsNullOrEmpty(attrName) && !string.IsNullOrEmpty(attrVal))
        {

            // PropPercent is not set as a field: summon data receives "level,value", e.g. level 3
            // and "0.1" give "3,0.1", and any other buff object only logs an error.
            if (attrName == "PropPercent")
            {
                string propPercent = string.Empty;
                if(buffObj != null && buffObj is IsSummonGameObjectData)
                {
                    IsSummonGameObjectData data = buffObj as IsSummonGameObjectData;
                    if(data != null)
                    {
                        data.SetAddPropPercent(skillData.skillLevel + "," + attrVal);
                    }
                }
                else
                {
                    Debug.LogError("技能:"+skillData.skillID+"不是召唤技能!");
                }
                

            }
            else
            {
                // attrName must be a public field on the buff object; its type decides how the
                // text is cast.
                Type fieldType = buffObj.GetType().GetField(attrName).FieldType;
                string[] valRise = attrVal.Split('&');
                string rise = "0";
                // The old value is read before any change so additive mode can add onto it.
                System.Object temp_old_val = buffObj.GetType().GetField(attrName).GetValue(buffObj);

                if (valRise.Length > 1)
                {
                    attrVal = valRise[0];
                    rise = valRise[1];
                }
                System.Object newVal = null;
                newVal = Tools.CastValue(fieldType, attrVal);
                // Numeric fields get base plus rise: "0.2&0.05" at level 3 gives 0.2 + 0.05 * 2 =
                // 0.3, then in additive mode the old value is added and the sum is cast back to
                // the field's type.
                if (newVal is float || newVal is int)
                {
                    if (!string.IsNullOrEmpty(rise))
                    {
                        System.Object val = float.Parse(rise) * (skillLv - 1);
                        newVal = Tools.Plus(newVal, val);
                    }
                    if (!isOverwrite)
                    {
                        newVal = Tools.Plus(temp_old_val, newVal);
                    }
                    newVal = Tools.CastValue(fieldType, newVal.ToString());
                   
                }
                // Non-numeric values are stored exactly as Tools.CastValue produced them, with no
                // rise or addition.
                buffObj.GetType().GetField(attrName).SetValue(buffObj, newVal);
            }
        }
    }

    /// <summary>
    /// 返回技能或光环的描述
    /// </summary>
    /// <param name="skillId">技能或光环的Id</param>
    /// <param name="isSkillOrHalo">是技能则传true,是光环传false</param>
    public string GetSkillDescript(string skillId, bool isSkillOrHalo, bool isShortDescript, int level, string hid = "")
    {
        // With no hero id, heroData stays null and the description shows table values without
        // hero-stat scaling.
        Dictionary<string, string> heroData = null;
        if (string.IsNullOrEmpty(hid))
        {
            heroData = null;
        }
        else
        {
            heroData = RoleMgr.instance.GetHeroDataWithAll(hid, false, string.Empty, false);
        }
        return GetSkillDescript(skillId, isSkillOrHalo, isShortDescript, level, heroData);

    }

    /// <summary>
    /// 返回技能或光环的描述
    /// </summary>
    /// <param name="skillId">技能或光环的Id</param>
    /// <param name="isSkillOrHalo">是技能则传true,是光环传false</param>
    public string GetSkillDescript(string skillId, bool isSkillOrHalo, bool isShortDescript, int level, Dictionary<string, string> heroData)
    {
        string skillDescript = string.Empty;
        // hitDamageType decides whether attack base ("0") or magic strength ("1") scales the
        // magicDamage and buff "16" placeholders.
        string skillHitDamageType = SkillDataMgr.instance._GetValueByPropertyName(skillId, SkillDataKey.hitDamageType);

        float skillMagicWeight = 0;
        float attBasePoint = 0;
        float magicPoint = 0;
        float heroCureAdd = 0;
        if (isSkillOrHalo)
        {
            if (!isShortDescript)
            {
                skillDescript = SkillDataMgr.instance._GetValueByPropertyName(skillId, SkillDataKey.descrip);
            }
            else
            {
                skillDescript = SkillDataMgr.instance._GetValueByPropertyName(skillId, SkillDataKey.shortDescrip);
            }
            // Hero stats are read only for skills with hero data; otherwise they stay 0, so every
            // hero-dependent addition below contributes nothing.
            if (heroData != null)
            {
                skillMagicWeight = float.Parse(SkillDataMgr.instance._GetValueByPropertyName(skillId, SkillDataKey.magicWeight));
                attBasePoint = float.Parse(heroData[RoleKey.attBase.ToString()]);
                magicPoint = float.Parse(heroData[RoleKey.magicStr.ToString()]);
                heroCureAdd = float.Parse(heroData[RoleKey.cureAdd.ToString()]);
            }
        }
        else
        {
            skillDescript = HaloMgr.instance._GetValueByPropertyName(skillId, HaloKey.descript);
        }

        // Scans the template left to right, copying literal text and replacing each {name} with a
        // computed value; fromIndex marks the next unread character.
        int fromIndex = 0;
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        while (true)
        {
            int firstPairLeftBracketIndex = 0;
            int lastPairRightBracketIndex = 0;
            firstPairLeftBracketIndex = skillDescript.IndexOf('{', fromIndex);
            lastPairRightBracketIndex = skillDescript.IndexOf('}', fromIndex);
            // A "}" before the next "{" is only logged; the scan still continues with those
            // positions.
            if (firstPairLeftBracketIndex > lastPairRightBracketIndex)
            {
                Debuger.LogError("技能表 skillId:" + skillId + " 描述格式错误");
            }

            // When no more "{" or "}" remains, the rest of the template is copied and the scan
            // ends.
            if (firstPairLeftBracketIndex < 0 || lastPairRightBracketIndex < 0)
            {
                result.Append(skillDescript.Substring(fromIndex, skillDescript.Length - fromIndex));
                break;
            }
            result.Append(skillDescript.Substring(fromIndex, firstPairLeftBracketIndex - fromIndex));
            string desAttrName = skillDescript.Substring(firstPairLeftBracketIndex + 1, lastPairRightBracketIndex - firstPairLeftBracketIndex - 1);
            bool needPoint = false;
            // A "_add" suffix, e.g. {s1Attr2_add}, reads the same column but skips every
            // formatting rule below, giving the plain level-scaled number.
            if (desAttrName.EndsWith("_add"))
            {
                needPoint = true;
                desAttrName = desAttrName.Replace("_add", string.Empty);
            }

            string desAttrVal = string.Empty;
            string desAttrRise = string.Empty;
            if (isSkillOrHalo)
            {
                desAttrVal = SkillDataMgr.instance._GetValueByPropertyName(skillId, desAttrName);
            }
            else
            {
                desAttrVal = HaloMgr.instance._GetValueByPropertyName(skillId, desAttrName);
            }
            // "0.2&0.1" at level 3 becomes 0.2 + 0.1 * 2 = 0.4; level 0 is treated like level 1,
            // adding no rise.
            if (!string.IsNullOrEmpty(desAttrVal) && desAttrVal.Contains("&"))
            {
                string val = desAttrVal.Split('&')[0];
                desAttrRise = desAttrVal.Split('&')[1];
                desAttrVal = float.Parse(val) + float.Parse(desAttrRise) * Mathf.Max(level - 1, 0) + string.Empty;
            }
            if (!needPoint)
            {
                string desAttrProVal = string.Empty;
                string desLevelAttrName = string.Empty;
                // The slot is chosen by whether the name contains "s1" or "s2"; that slot's Attr1
                // value is looked up in PropertyMgr to learn the buff type, and the slot's Id
                // column gives the buff id used as desLevel.
                if (desAttrName.Contains("s1"))
                {
                    desLevelAttrName = "s1Id";
                    desAttrProVal = SkillDataMgr.instance._GetValueByPropertyName(skillId, SkillDataKey.s1Attr1);
                }
                else if (desAttrName.Contains("s2"))
                {
                    desLevelAttrName = "s2Id";
                    desAttrProVal = SkillDataMgr.instance._GetValueByPropertyName(skillId, SkillDataKey.s2Attr1);
                }
                string desLevel = SkillDataMgr.instance._GetValueByPropertyName(skillId, desLevelAttrName);

                bool buffTypeIsNergtive = false;
                // Halos take the buff id from their own sId column instead.
                if (!isSkillOrHalo)
                {
                    desLevelAttrName = "sId";
                    desLevel = HaloMgr.instance._GetValueByPropertyName(skillId, desLevelAttrName);
                    string name = HaloMgr.instance._GetValueByPropertyName(skillId, HaloKey.name);
                    
                }

                // A PropertyMgr buffType of "0" marks the buff as negative; for halos this also
                // requires the halo's skillType to be "0".
                if (PropertyMgr.instance.IdDataDic.ContainsKey(desAttrProVal) && isSkillOrHalo)
                {
                    buffTypeIsNergtive = PropertyMgr.instance._GetValueByPropertyName(desAttrProVal, PropertyKey.buffType) == "0";
                }
                if (!isSkillOrHalo)
                {
                    string temp = HaloMgr.instance._GetValueByPropertyName(skillId, HaloKey.attr1);
                    buffTypeIsNergtive = PropertyMgr.instance._GetValueByPropertyName(temp, PropertyKey.buffType) == "0" && HaloMgr.instance._GetValueByPropertyName(skillId, HaloKey.skillType) == "0";
                }
                if (!string.IsNullOrEmpty(desLevel))
                {
                    // Formatting depends on the buff id and which attribute the placeholder names;
                    // only the listed id and attribute pairs are reformatted.
                    if (desLevel == "1" && desAttrName.ToLower().Contains("attr4"))
                    {
                        float temp = float.Parse(desAttrVal);
                        if (isSkillOrHalo)
                        {
                            if (!buffTypeIsNergtive)
                            {
                                // For a skill buff that is not negative, the value is shown as
                                // distance from 1: 1.25 gives "25%", 0.8 gives "20%", and exactly
                                // 1 stays "1".
                                if (temp > 1)
                                {
                                    temp = (temp - 1) * 100;
                                    temp = (float)Math.Round((decimal)temp, 1);
                                    desAttrVal = Math.Round(temp) + "%";
                                }
                                else if (temp < 1)
                                {
                                    temp = (1 - temp) * 100;
                                    temp = (float)Math.Round((decimal)temp, 1);
                                    desAttrVal = Math.Round(temp) + "%";
                                }
                            }
                            else
                            {
                                // A negative skill buff shows the absolute percentage directly,
                                // e.g. -0.3 gives "30%".
                                desAttrVal = (Mathf.Abs((int)Math.Round(temp * 100))) + "%";
                            }
                        }
                        else
                        {
                            // For halos the value becomes a plain percentage, 0.15 giving "15%",
                            // when it has no rise or the buff is negative; otherwise it stays as
                            // computed.
                            if (string.IsNullOrEmpty(desAttrRise))
                            {
                                temp *= 100;
                                temp = (float)Math.Round((decimal)temp, 1);
                                desAttrVal = Math.Round(temp) + "%";
                            }
                            else if (!isSkillOrHalo && buffTypeIsNergtive)
                            {
                                temp *= 100;
                                temp = (float)Math.Round((decimal)temp, 1);
                                desAttrVal = Math.Round(temp) + "%";
                            }
                        }
                        
                    }
                    else if (desLevel == "6" && desAttrName.ToLower().Contains("attr1"))
                    {
                        // Buff ids "6" and "7" on attr1 and "11" on attr4 show the value as a
                        // percentage, e.g. 0.15 becomes "15%".
                        float temp = float.Parse(desAttrVal);
                        temp *= 100;
                        temp = (float)Math.Round((decimal)temp, 1);
                        desAttrVal = Math.Round(temp) + "%";
                    }
                    else if (desLevel == "7" && desAttrName.ToLower().Contains("attr1"))
                    {
                        float temp = float.Parse(desAttrVal);
                        temp *= 100;
                        temp = (float)Math.Round((decimal)temp, 1);
                        desAttrVal = Math.Round(temp) + "%";
                    }
                    else if (desLevel == "11" && desAttrName.ToLower().Contains("attr4"))
                    {
                        float temp = float.Parse(desAttrVal);
                        temp *= 100;
                        temp = (float)Math.Round((decimal)temp, 1);
                        desAttrVal = Math.Round(temp) + "%";
                    }
                    else if (desLevel == "2" && desAttrName.ToLower().Contains("attr2"))
                    {
                        float tempBase = float.Parse(desAttrVal);
                        // Scales by magic strength and cure bonus: base 100, magicWeight 0.5,
                        // magicStr 200 and cureAdd 1115 give (100 + 100) * (1 + 1115 / 2230) =
                        // 300.
                        tempBase = (tempBase + skillMagicWeight * magicPoint) * (1 + heroCureAdd / (heroCureAdd + 1115));
                        desAttrVal = Mathf.Round(tempBase) + string.Empty;
                    }
                    else if (desLevel == "3" && desAttrName.ToLower().Contains("attr2"))
                    {
                        desAttrVal = Mathf.Round(float.Parse(desAttrVal)) + string.Empty;
                    }
                    else if (desLevel == "16" && desAttrName.ToLower().Contains("attr2"))
                    {
                        // The matching Attr3 column holds the coefficient: for skills it is the
                        // part after "|", and without a "|" nothing is added; for halos the whole
                        // value is parsed as a number.
                        string attr3Name = desAttrName.Replace("Attr2", "Attr3");
                        float addVal = 0;
                        if (isSkillOrHalo)
                        {
                            string val = SkillDataMgr.instance._GetValueByPropertyName(skillId, attr3Name);
                            if (val.Contains("|"))
                            {
                                addVal = float.Parse(val.Split('|')[1]);
                            }
                        }
                        else
                        {
                            addVal = float.Parse(HaloMgr.instance._GetValueByPropertyName(skillId, attr3Name));
                        }
                        float tempAddBase = float.Parse(desAttrVal);
                        // The coefficient multiplies attack base or magic strength according to
                        // hitDamageType; any other type adds nothing.
                        if (skillHitDamageType == "0")
                        {
                            tempAddBase += addVal * attBasePoint;
                        }
                        else if (skillHitDamageType == "1")
                        {
                            tempAddBase += addVal * magicPoint;
                        }
                        desAttrVal = Mathf.Round(tempAddBase) + string.Empty;
                    }
                    else if (desLevel == "15" && desAttrName.ToLower().Contains("attr2"))
                    {
                        // The matching Attr5 column, written as "heroKey|coef", adds
                        // heroData[heroKey] * coef; this needs skill data with hero stats and
                        // exactly two parts.
                        string attr5Name = desAttrName.Replace("Attr2", "Attr5");
                        float addVal = 0;
                        if (isSkillOrHalo && heroData != null)
                        {
                            string val = SkillDataMgr.instance._GetValueByPropertyName(skillId, attr5Name);
                            if (val.Contains("|"))
                            {
                                string[] key_val = val.Split('|');
                                if (key_val.Length == 2)
                                {
                                    float proVal = float.Parse(key_val[1]);
                                    float heroVal = float.Parse(heroData[key_val[0]]);
                                    addVal = heroVal * proVal;
                                }
                            }
                        }
                        // The sum is truncated toward zero by the int cast, not rounded.
                        desAttrVal = ((int)(float.Parse(desAttrVal) + addVal)).ToString();
                    }
                }


                // magicDamage is checked after the buff-specific rules and adds magicWeight times
                // the stat selected by hitDamageType, then rounds.
                if (desAttrName == SkillDataKey.magicDamage.ToString())
                {
                    float tempBase = float.Parse(desAttrVal);
                    if (heroData != null)
                    {
                        if (skillHitDamageType == "0")
                        {
                            tempBase += skillMagicWeight * attBasePoint;
                        }
                        else if (skillHitDamageType == "1")
                        {
                            tempBase += skillMagicWeight * magicPoint;
                        }
                        
                    }
                    
                    desAttrVal = Mathf.Round(tempBase) + string.Empty;
                }

            }
            result.Append(desAttrVal);

            // The next search starts just after this placeholder's "}".
            fromIndex = lastPairRightBracketIndex + 1;
        }
        return result.ToString();
    }


    /// <summary>
    /// Each name is both a skill table column and a public SkillData field copied by
    /// SetBaseProperty, so a new entry needs both.
    /// </summary>
    public enum SkillDataSetKey
    {
        hitDamageType,
        magicDamage,
        magicWeight,
        maxSkillConsume,
        range,
        multiTargetRange,
        coolTime,
        startCoolTime,
        sProb
    }


    /// <summary>
    /// 铸魂为技能添加的属性
    /// </summary>
    public void SetSoulAttr(SkillData skillData, string hid)
    {
        // Applies every soul bonus dictionary of the hero additively at level 1, so rises add
        // nothing and the bonuses stack on the fields' current values.
        Dictionary<string, Dictionary<string,string>> soulSkillAttrs = RoleMgr.instance.GetAllSoulSkillAttrs(hid);
        if (soulSkillAttrs != null && soulSkillAttrs.Count > 0)
        {
            foreach (Dictionary<string, string> soulSkillAttr in soulSkillAttrs.Values)
            {
                SetBaseProperty(skillData, soulSkillAttr, 1, false);
                SetBuff(skillData, soulSkillAttr, 1, 1, false);
                SetBuff(skillData, soulSkillAttr, 2, 1, false);
            }
        }
    }

    /// <summary>
    /// 获取被铸魂附加后的技能属性
    /// </summary>
    private Dictionary<string, string> GetSoulValuesBySkillId(string skillId,string hid)
    {
        // Works on a copy so the loaded table row is not modified.
        Dictionary<string, string> ret = new Dictionary<string, string>();
        Dictionary<string, string> skillData = GetValuesById(skillId);
        // An unknown skill id yields an empty dictionary.
        if (skillData == null) return new Dictionary<string, string>();
        foreach (KeyValuePair<string,string> item in skillData)
        {
            ret.Add(item.Key, item.Value);
        }
        Dictionary<string, Dictionary<string,string>> soulSkillAttrs = RoleMgr.instance.GetAllSoulSkillAttrs(hid);
        if (soulSkillAttrs != null && soulSkillAttrs.ContainsKey(skillId))
        {
            Dictionary<string, string> soulSkillAttr = soulSkillAttrs[skillId];
            foreach (KeyValuePair<string, string> item in soulSkillAttr)
            {
                string soulSkillAttrName = item.Key;
                float val = float.Parse(item.Value);
                // The id entry identifies the row and is not treated as a bonus.
                if (soulSkillAttrName == SkillDataKey.id.ToString()) continue;
                // A bonus for a column the skill row lacks is logged and skipped.
                if (!ret.ContainsKey(soulSkillAttrName))
                {
                    Debuger.LogError("不存在此铸魂加成技能属性:" + soulSkillAttrName);
                    continue;
                }
                string oldVal = ret[soulSkillAttrName];
                string newVal = string.Empty;
                // A bonus is added to the base and the rise is kept: "10&2" plus 5 becomes "15&2".
                if (oldVal != null && oldVal.Contains("&"))
                {
                    float oldValVal = float.Parse(oldVal.Split('&')[0]);
                    float riseVal = float.Parse(oldVal.Split('&')[1]);
                    oldValVal += val;
                    newVal = oldValVal + "&" + riseVal;
                }
                else if(string.IsNullOrEmpty(oldVal))
                {

                    // An empty base takes the bonus value as is.
                    newVal = val.ToString();
                }
                else
                {
                    // A plain number is summed with the bonus, e.g. "3" plus 2 becomes "5".
                    newVal = float.Parse(oldVal) + val + string.Empty;
                }
                ret[soulSkillAttrName] = newVal;
            }
        }
        return ret;
    }
}
