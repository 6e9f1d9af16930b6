/// <summary>
/// Loads the property table and reads each property's buffType cell. An unknown property name is
/// logged and treated as type "1". IsAdd is true for type "0".
/// </summary>
public class PropertyMgr : DataSingleton<PropertyMgr>
{
    public PropertyMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_property.txt");
    }

    public string GetBuffType(string ProName)
    {
        string bftString = "1";

        if (IdDataDic.ContainsKey(ProName))
        {
             bftString = _GetValueByPropertyName(ProName, PropertyKey.buffType);
        }
        else
        {
            Debuger.Log("错误的增益或者减益属性  " + ProName);
        }

        return bftString;
    }

     

    public bool IsAdd(NGainBuffType ngbt)
    {
        return GetBuffType(ngbt.ToString()) == "0";
    }

    public bool IsAdd(string _NGainBuffType)
    {
        return GetBuffType(_NGainBuffType) == "0";
    }

    public bool IsGainByGround(GainBuffDataGroup gbdg)
    {
        bool result = false;
        string buttType = GetBuffType(gbdg.gainBuffType.ToString());
        // Type 0 needs value of at least 0 and type 1 needs at least 1, so value 0 passes only for
        // type 0. Any other type leaves the result false.
        if (buttType == "0")
        {
            result = gbdg.value >= 0;
        }
        if (buttType == "1")
        {
            result = gbdg.value >= 1;
        }
        return result;
    }
}
