/*
 * 终结条件
 * 用来记录角色的状态
 */
public class GameOverConditions : DataSingleton<GameOverConditions>
{
    /// <summary>
    /// 游戏通关状态
    /// </summary>
    private const string File_Name = "DataTxt/GameOverConditions"; 


    /// <summary>
    /// Loads the rows stored at File_Name through the base class's LoadData.
    /// </summary>
    public override void InitData()
    {
        LoadData(File_Name,false);

    }

    /// <summary>
    /// Writes the data back to the same File_Name path it was loaded from.
    /// </summary>
    public void SaveData()
    {
        SaveData(File_Name);
    }
    /// <summary>
    /// 通过关卡ID返回 通关信息GameOverConditionsPropertyName
    /// </summary>
    /// <param name="ScenceID"></param>
    /// <returns></returns>
    public string GetPropertyByScenceID(string ScenceID, GameOverConditionsPropertyName PropertyName)
    {
        // Every row is scanned without stopping at a match, so if several rows share the ScenceID
        // the last one enumerated wins, and no match returns an empty string. Column keys are the
        // enum member names.
        string temp = string.Empty;
        foreach ( var dataSingleton in idDataDic)
        {
            if (dataSingleton.Value[GameOverConditionsPropertyName.ScenceID.ToString()] == ScenceID)
            {
                temp = dataSingleton.Value[PropertyName.ToString()];
            }
        }
        return temp;
    }
}
