/// <summary>
/// Loads type_wishwell.txt; GetMaxGrade returns the id parsed from the last row in enumeration
/// order, or 0 when the table is empty.
/// </summary>
public class XuYuanChiMgr : DataSingleton<XuYuanChiMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_wishwell.txt");
    }
    public int GetMaxGrade()
    {
        int maxGrade = 0;
        foreach (var item in idDataDic.Values)
        {
            maxGrade = int.Parse(item["id"]);
        }
        return maxGrade;
    }
}
