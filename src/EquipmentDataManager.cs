/// <summary>
/// Loads the data at DataTxt/equipmentDate through LoadData with false as its second argument, and
/// reads a column of a row by EquipmentPropertyName.
/// </summary>
public class EquipmentDataManager : DataSingleton<EquipmentDataManager>
{
    #region 变量

    private const string FILE_NAME = "DataTxt/equipmentDate"; // 二进制文件

    #endregion

    #region 构造

    public EquipmentDataManager()
    {
    }

    #endregion

    #region 公共方法

    public override void InitData()
    {
        base.InitData();
        LoadData(FILE_NAME, false);
    }

    public string GetValueByPropertyName(string id, EquipmentPropertyName propertyName)
    {
        return _GetValueByPropertyName(id, propertyName.ToString());
    }

    #endregion
}
