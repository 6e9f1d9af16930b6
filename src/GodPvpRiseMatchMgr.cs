/*
 * Keeps the latest list of received entries, cleared and refilled on each apply; a non-dictionary
 * item becomes null through the 'as' cast.
 */
using System.Collections.Generic;
public class GodPvpRiseMatchMgr : DataSingleton<GodPvpRiseMatchMgr>
{
    private List<Dictionary<string, object>> datas = new List<Dictionary<string, object>>();
    public List<Dictionary<string, object>> Datas { get { return datas; } }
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
