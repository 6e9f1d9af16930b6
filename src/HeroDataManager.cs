/*
 * Wraps the hero table loaded from DataTxt/hero, whose rows carry a Positon column and six
 * equipment slots, EID1 to EID6. Position queries treat values "1" to "3" as the fighting slots,
 * and UpHero and DownHero move heroes by rewriting Positon through SetPropertyValue. The equipment
 * queries and GetHeroPropertyWithEquip combine these slots with EquipmentDataManager rows.
 */
using System.Collections.Generic;

public class HeroDataManager : DataSingleton<HeroDataManager>
{
    const string FILE_NAME = "DataTxt/hero";

    public override void InitData()
    {
        LoadData(FILE_NAME, false);
    }

    public string GetValueByPropertyName(string id, HeroPropertyName propertyName)
    {
        return _GetValueByPropertyName(id, propertyName.ToString());
    }

    public void SetPropertyValue(string id, HeroPropertyName propertyName, string value)
    {
        SetPropertyValue(id, propertyName.ToString(), value);
    }
    /// <summary>
    /// Returns the requested column of the first row, in dictionary order, whose Positon equals
    /// position, or null if no hero holds that slot.
    /// </summary>
    public string GetValueByHPosition(string position, HeroPropertyName propertyName)
    {
        foreach (KeyValuePair<string, Dictionary<string, string>> kvp in IdDataDic)
        {
            if (kvp.Value[HeroPropertyName.Positon.ToString()] == position)
            {
                return kvp.Value[propertyName.ToString()];
            }
        }
        return null;
    }
    public int GetHeroCount()
    {
        // Counts every row, whether in position or not.
        return IdDataDic.Count;
    }

    public void SaveData()
    {
        SaveData(FILE_NAME);
    }

    public string GetId(string[] values)
    {
        // Takes the first value of a parsed row as its id.
        return values[0];
    }
    /// <summary>
    /// 判断英雄centity下是否有该装备
    /// </summary>
    /// <returns><c>true</c>, if heroHasEquipment was ised, <c>false</c> otherwise.</returns>
    /// <param name="equipmentId">Equipment identifier.</param>
    public bool IsHeroHasEquipment(string equipmentId)
    {
        // Returns true as soon as any hero has equipmentId in any of its six slots; a row missing
        // one of the EID columns makes the lookup throw.
        foreach (Dictionary<string, string> item in idDataDic.Values)
        {
            string eid1 = item[HeroPropertyName.EID1.ToString()];
            string eid2 = item[HeroPropertyName.EID2.ToString()];
            string eid3 = item[HeroPropertyName.EID3.ToString()];
            string eid4 = item[HeroPropertyName.EID4.ToString()];
            string eid5 = item[HeroPropertyName.EID5.ToString()];
            string eid6 = item[HeroPropertyName.EID6.ToString()];

            if (equipmentId == eid1 || equipmentId == eid2 || equipmentId == eid3 ||
                equipmentId == eid4 || equipmentId == eid5 || equipmentId == eid6)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 判断某个英雄的装备栏位上是否孔有装备
    /// </summary>
    /// <param name="hid">Equipment identifier.</param>
    /// <param name="eqIndex">1~6</param>
    public bool IsHeroHasEquipmentByHeroEqIndex(string hid, string eqIndex)
    {
        Dictionary<string, string> _hero = GetValuesById(hid);
        string kkkk = ("EID" + eqIndex);
        string s = _hero[kkkk];
        // Only ids strictly between 0 and 9999 count as equipped, e.g. "0" gives false and "1203"
        // true. An eqIndex outside 1 to 6, or a non-numeric slot value, throws.
        int equipmentId = int.Parse(s);
        if (equipmentId < 9999 && equipmentId > 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Counts occupied fighting slots 1 to 3, so the result is 0 to 3 and IsHasEmptyPosition is
    /// true below 3.
    /// </summary>
    public int GetInPositionHeroCount()
    {
        int count = 0;
        if (this.GetValueByHPosition("1", HeroPropertyName.ID) != null) count ++;
        if (this.GetValueByHPosition("2", HeroPropertyName.ID) != null) count ++;
        if (this.GetValueByHPosition("3", HeroPropertyName.ID) != null) count ++;

        return count;
    }

    public bool IsHasEmptyPosition()
    {
        int count = GetInPositionHeroCount();
        return count < 3;
    }
    public string GetHeroPropertyWithEquip(string id, HeroPropertyName propertyName)
    {
        Dictionary<string, string> data = GetValuesById(id);
        // Adds the same-named column of each equipped item to the hero's base value. A slot whose
        // id is not in the equipment table, or whose value fails to parse, adds 0. For example,
        // base 100 with one item giving 12 returns "112".
        float value = float.Parse(data[propertyName.ToString()]);
        string eid1 = data[HeroPropertyName.EID1.ToString()];
        string eid2 = data[HeroPropertyName.EID2.ToString()];
        string eid3 = data[HeroPropertyName.EID3.ToString()];
        string eid4 = data[HeroPropertyName.EID4.ToString()];
        string eid5 = data[HeroPropertyName.EID5.ToString()];
        string eid6 = data[HeroPropertyName.EID6.ToString()];

        float value_eid1 = 0;
        float value_eid2 = 0;
        float value_eid3 = 0;
        float value_eid4 = 0;
        float value_eid5 = 0;
        float value_eid6 = 0;

        if (DataSingleton<EquipmentDataManager>.instance.IdDataDic.ContainsKey(eid1))
            float.TryParse(DataSingleton<EquipmentDataManager>.instance._GetValueByPropertyName(eid1, propertyName.ToString()), out value_eid1);
        if (DataSingleton<EquipmentDataManager>.instance.IdDataDic.ContainsKey(eid2))
            float.TryParse(DataSingleton<EquipmentDataManager>.instance._GetValueByPropertyName(eid2, propertyName.ToString()), out value_eid2);
        if (DataSingleton<EquipmentDataManager>.instance.IdDataDic.ContainsKey(eid3))
            float.TryParse(DataSingleton<EquipmentDataManager>.instance._GetValueByPropertyName(eid3, propertyName.ToString()), out value_eid3);
        if (DataSingleton<EquipmentDataManager>.instance.IdDataDic.ContainsKey(eid4))
            float.TryParse(DataSingleton<EquipmentDataManager>.instance._GetValueByPropertyName(eid4, propertyName.ToString()), out value_eid4);
        if (DataSingleton<EquipmentDataManager>.instance.IdDataDic.ContainsKey(eid5))
            float.TryParse(DataSingleton<EquipmentDataManager>.instance._GetValueByPropertyName(eid5, propertyName.ToString()), out value_eid5);
        if (DataSingleton<EquipmentDataManager>.instance.IdDataDic.ContainsKey(eid6))            
            float.TryParse(DataSingleton<EquipmentDataManager>.instance._GetValueByPropertyName(eid6, propertyName.ToString()), out value_eid6);
        float result = value + value_eid1 + value_eid2 + value_eid3 + value_eid4 + value_eid5 + value_eid6;
        return result.ToString();
    }
    /// <summary>
    /// 这个角色是否在战斗位置
    /// </summary>
    /// <returns><c>true</c>, if in fight position was ised, <c>false</c> otherwise.</returns>
    /// <param name="heroId">Hero identifier.</param>
    public  bool IsHeroInFightPosition(string heroId)
    {
        string p = GetValueByPropertyName(heroId, HeroPropertyName.Positon);
        return p == "1" || p == "2" || p == "3";
    }

    /// <summary>
    /// Position "4" lies outside 1 to 3, so the hero stops counting as in a fight position.
    /// </summary>
    public void DownHero(string heroId)
    {
        SetPropertyValue(heroId + string.Empty, HeroPropertyName.Positon, "4");
    }

    public void UpHero(string heroId, string position)
    {
        // Whoever already holds the target slot is moved to "4" first, so the slot ends with one
        // hero; if heroId is that occupant, it is demoted and then set back.
        string oldHeroId = GetValueByHPosition(position, HeroPropertyName.ID);
        if (!string.IsNullOrEmpty(oldHeroId))
        {
            DownHero(oldHeroId);
        }
        SetPropertyValue(heroId + string.Empty, HeroPropertyName.Positon, position);
    }
}
