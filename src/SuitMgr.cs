/*
 * Loads the suit table and expands each suit row into ticket records, one for each of its five
 * property{n}_id columns. GetSuitTickets returns one position or all of them, and IsSuitTicket
 * searches all tickets to map an item id back to its suit and position.
 */
using System.Collections.Generic;
using UnityEngine;

public class SuitTicketData
{
    public string id;
    public string suitName;
    public int pos;
    public string suitId;  // 分书的ID
}

public class SuitMgr : DataSingleton<SuitMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_suit.txt");
    }

    /// <summary>
    /// Position 0 returns all five positions for each suit; any other value builds one ticket per
    /// suit from property{pos}_id.
    /// </summary>
    public List<SuitTicketData> GetSuitTickets(int pos)
    {

        if (pos == 0) //全系
        {
            return GetAllSuitTickets();
        }
        else
        {
            List<SuitTicketData> result = new List<SuitTicketData>();
            foreach (var item in idDataDic.Values)
            {
                SuitTicketData tData = new SuitTicketData();
                tData.id = item["property" + pos + "_id"];
                tData.suitName = item[SuitKey.name + string.Empty];
                tData.pos = pos;
                tData.suitId = item[SuitKey.id + string.Empty];
                result.Add(tData);
            }
            return result;


        }
    }

    /// <summary>
    /// Builds five tickets per suit row, positions 1 to 5, so n suits give 5n entries.
    /// </summary>
    public List<SuitTicketData> GetAllSuitTickets()
    {
        List<SuitTicketData> result = new List<SuitTicketData>();
        foreach (var item in idDataDic.Values)
        {
            for (int i = 1; i <= 5; i++)
            {
                SuitTicketData tData = new SuitTicketData();
                tData.id = item["property" + i + "_id"];
                tData.suitName = item[SuitKey.name + string.Empty];
                tData.pos = i;
                tData.suitId = item[SuitKey.id + string.Empty];
                result.Add(tData);
            }

        }
        return result;

    }

    /// <summary>
    /// 如果 该道具是分书，则返回具体的分书数据
    /// </summary>
    public SuitTicketData IsSuitTicket(string itemId)
    {
        // Only ids of the Prop type can be tickets; any other id returns null without searching.
        if (Tools.GetDataIdType(itemId, true) != DataIdType.Prop)
        {
            return null;
        }
        List<SuitTicketData> allSTicketDatas = GetAllSuitTickets();
        for (int i = 0; i < allSTicketDatas.Count; i++)
        {
            // The first ticket with a matching id wins.
            if (allSTicketDatas[i].id == itemId)
            {
                return allSTicketDatas[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 返回分书的属性
    /// </summary>
    public string GetSuitAttriByCompent(int suitId, string compent)
    {
        string Compent = "property" + compent;
        return _GetValueByPropertyName(suitId + string.Empty, Compent);
    }

}
