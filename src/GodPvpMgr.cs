/*
 * Holds division entries received as a list of objects. Each apply clears the list first, and
 * entries are cast with 'as', so a non-dictionary item is stored as null.
 */
using System.Collections.Generic;
public class GodPvpMgr : DataSingleton<GodPvpMgr>
{
    private List<Dictionary<string, object>> datas = new List<Dictionary<string, object>>();
    public List<Dictionary<string, object>> Datas { get { return datas; } }
    /// <summary>
    /// 当前排名的组别前一组
    /// </summary>
    public int UserRankOfDivision = 0;
    public void ApplyDatas(List<object> list)
    {
        datas.Clear();
        foreach (object item in list)
        {
            Dictionary<string, object> divisionData = item as Dictionary<string, object>;
            datas.Add(divisionData);
        }
    }
}
