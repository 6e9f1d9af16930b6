/// <summary>
/// Loads type_amazingActivity.txt. An activity exists for an id exactly when the table holds a row
/// under that id.
/// </summary>
public class PayActivityMgr : DataSingleton<PayActivityMgr>
{
    public PayActivityMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_amazingActivity.txt");
    }

    /// <summary>
    /// 是否存在惊喜活动
    /// </summary>
    public bool HasActivityById(string id)
    {
        return IdDataDic.ContainsKey(id);
    }
}
