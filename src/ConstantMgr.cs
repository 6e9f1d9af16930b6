/// <summary>
/// 常数
/// </summary>
public class ConstantMgr : DataSingleton<ConstantMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_constant.txt");
    }

    /// <summary>
    /// A key with no row returns 0, the same as a stored zero.
    /// </summary>
    public float GetValue(string key)
    {
        if (IdDataDic.ContainsKey(key))
        {
            return float.Parse(_GetValueByPropertyName(key, ConstantKey.values.ToString()));
        }
        else
        {
            return 0;
        }
    }

    protected override void OnLoadFinish()
    {
        base.OnLoadFinish();

        ApplyToConstant();
    }

    /// <summary>
    /// Runs after loading finishes; the int casts truncate the float values toward zero.
    /// </summary>
    void ApplyToConstant()
    {
        Constant.Equip_AddExp_1 = (int)GetValue("119997");
        Constant.Equip_AddExp_2 = (int)GetValue("119998");
        Constant.Equip_AddExp_3 = (int)GetValue("119999");
    }
}
