/*
 * Holds the latest guild auction lots, world auction lots and auction records, each a list of
 * key/value dictionaries. Each Apply method clears its list and refills it from a decoded server
 * list. The properties hand out the same list instances, so holders see later refills in place.
 */
using UnityEngine;
using System.Collections.Generic;

public class AuctionProductMgr :DataSingleton<AuctionProductMgr>
{
    private List<Dictionary<string, System.Object>> guildProductsDatas = new List<Dictionary<string, System.Object>>();
    public List<Dictionary<string, System.Object>> GuildProductsDatas
    {
        get { return guildProductsDatas; }
    }
    private List<Dictionary<string, System.Object>> worldProductsDatas = new List<Dictionary<string, System.Object>>();
    public List<Dictionary<string, System.Object>> WorldProductsDatas
    {
        get { return worldProductsDatas; }
    }

    private List<Dictionary<string, System.Object>> auctionRecordDatas = new List<Dictionary<string, System.Object>>();
    public List<Dictionary<string, System.Object>> AuctionRecordDatas
    {
        get { return auctionRecordDatas; }
    }
    public int totalSize;
    public string ParticipationProfit;

    /// <summary>
    /// Each element is cast with "as", so an element that is not a string-keyed dictionary is
    /// stored as a null entry.
    /// </summary>
    public void ApplyGuildProductsDatas(List<System.Object> list)
    {
        guildProductsDatas.Clear();
        // An empty input leaves the list cleared.
        if (list.Count == 0) return;
        foreach (System.Object productInfo in list)
        {
            Dictionary<string, System.Object> auctionInfo = productInfo as Dictionary<string, System.Object>;
            guildProductsDatas.Add(auctionInfo);
        }
    }

    public void ApplyWorldProductsDatas(List<System.Object> list)
    {
        worldProductsDatas.Clear();
        if (list.Count == 0) return;
        foreach (System.Object productInfo in list)
        {
            Dictionary<string, System.Object> auctionInfo = productInfo as Dictionary<string, System.Object>;
            worldProductsDatas.Add(auctionInfo);
        }
    }

    /// <summary>
    /// Same as the other two Apply methods; an empty input also leaves this list empty.
    /// </summary>
    public void ApplyAuctionRecordDatas(List<System.Object> list)
    {
        auctionRecordDatas.Clear();
        foreach (System.Object productInfo in list)
        {
            Dictionary<string, System.Object> auctionInfo = productInfo as Dictionary<string, System.Object>;
            auctionRecordDatas.Add(auctionInfo);
        }
    }


}
