/*
 * Wraps the "DataTxt/LevelCondition" table as a DataSingleton. Each row sits in idDataDic under
 * its id as a column-to-value dictionary, and StarPropertyName values name the columns through
 * ToString. The three search methods each scan every row, match two columns and return one column
 * from the last matching row, or an empty string when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 星星得数据管理
/// </summary>
public class StarDataManager
    : DataSingleton<StarDataManager>
{
    /// <summary>
    /// The same path is used both to load the table and to save it back.
    /// </summary>
    const string File_Name = "DataTxt/LevelCondition";

    public StarDataManager () { }

    public override void InitData()
    {
        LoadData(File_Name, false);
    }

    /// <summary>
    /// 获取星星属性
    /// </summary>
    /// <param name="id"></param>
    /// <param name="Name"></param>
    /// <returns></returns>
    public string GetValueByPropertyName(string id, StarPropertyName Name)
    {
        // The enum's ToString supplies the column name, so enum member names must equal the
        // table's column headers.
        return _GetValueByPropertyName(id, Name.ToString());
    }

    /// <summary>
    /// 设置星星得属性
    /// </summary>
    /// <param name="id"></param>
    /// <param name="PropertyName"></param>
    /// <param name="Value"></param>
    public void SetStarPropertyValue(string id, StarPropertyName PropertyName, string Value)
    {
        SetPropertyValue(id, PropertyName.ToString(), Value);
    }

    public void SaveData()
    {
        // This writes the table back to the file it was loaded from.
        SaveData(File_Name);
    }
    /// <summary>
    /// 根据表中的属性获取表中的值
    /// </summary>
    /// <param name="Position">位置</param>
    /// <param name="ConditionType">条件类型</param>
    /// <param name="PropertyName">属性名字</param>
    /// <returns></returns>
    public string GetStarProperValueByProperName(string Position,string ConditionType,StarPropertyName PropertyName)
    {
        string ConditionTypeValue=string.Empty;
        // No break, so the last match in dictionary enumeration order wins. A row missing one of
        // these columns makes the indexer throw KeyNotFoundException.
        foreach ( KeyValuePair<string,Dictionary<string,string>> keyvalue in idDataDic)
        {
            if (keyvalue.Value[StarPropertyName.Position.ToString()] == Position && keyvalue.Value[StarPropertyName.ConditionType.ToString()] == ConditionType)
            {
                ConditionTypeValue = keyvalue.Value[PropertyName.ToString()];
            }
        }
        return ConditionTypeValue;
    }


    /// <summary>
    /// This matches on ConditionType and LevelNumber and returns the requested column.
    /// </summary>
    public string GetPropertyValue(string LevelID,string ConditionType,StarPropertyName PropertyName)
    {
        string ProperyValue = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> keyvalue in idDataDic)
        {
            if (keyvalue.Value[StarPropertyName.ConditionType.ToString()] == ConditionType && keyvalue.Value[StarPropertyName.LevelNumber.ToString()] == LevelID)
            {
                ProperyValue = keyvalue.Value[PropertyName.ToString()];
            }
        }
        return ProperyValue;
    }

    /// <summary>
    /// This returns the ConditionType of the row whose LevelNumber and Position both match.
    /// </summary>
    public string GetConditionType(string LevelNumber,string Position)
    {
        string ConditionType = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> keyvalue in idDataDic)
        {
            if (keyvalue.Value[StarPropertyName.LevelNumber.ToString()] == LevelNumber && keyvalue.Value[StarPropertyName.Position.ToString()] == Position)
            {
                ConditionType = keyvalue.Value[StarPropertyName.ConditionType.ToString()];
            }
        }
        return ConditionType;
    }
}
