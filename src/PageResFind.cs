/*
 * Rebuilds the resource-recovery rows and their summed price each time a GetResFindData message
 * arrives. Awake registers the page on MainPageMgr, takes the shared PageResFindContext and
 * subscribes to the message, and OnDestroy unsubscribes. Each raw dictionary is combined with
 * ResFindMgr configuration into a ResFindItem. The rows then go to the context's Items, and the
 * total is stored as text for PageResFindContext.OnClickGetAll to read.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class PageResFind :TweenPage
{
    private PageResFindContext context;

    private UIScrollView scrollView;

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageResFind = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageResFindCtx;
        // Paired with RemoveListener in OnDestroy so the delegate does not stay registered after
        // the page is gone.
        Messenger<List<System.Object>>.AddListener("GetResFindData", GetResFindData);

        scrollView = transform.GetComponentInChildren<UIScrollView>();
    }

    void OnDestroy() {
        Messenger<List<System.Object>>.RemoveListener("GetResFindData", GetResFindData);
    }

    private void GetResFindData(List<System.Object> list)
    {
        List<ResFindItem> items = new List<ResFindItem>();
        int getAllCostAmount = 0;

        for (var i = 0; i < list.Count; i++)
        {
            // Each element has to be a Dictionary<string, object> with "id" and "num" entries; any
            // other shape makes these lookups throw.
            var dic = list[i] as Dictionary<string, System.Object>;
            var item = new ResFindItem();
            item.CID = dic["id"].ToString();
            item.RemainTimes = int.Parse(dic["num"].ToString());
            item.RemainTimesStr = DataSingleton<LocalizationMgr>.instance.GetValue("剩余次数") + "：" + item.RemainTimes + "/" + DataSingleton<ResFindMgr>.instance._GetValueByPropertyName(item.CID ,ResFindKey.maxnumber) ;
            item.Icon = DataSingleton<ResFindMgr>.instance._GetValueByPropertyName(item.CID ,ResFindKey.icon) ;
            var reward = DataSingleton<ResFindMgr>.instance._GetValueByPropertyName(item.CID ,ResFindKey.reward).Split('&');
            // Reward and cost are '&'-separated pairs: index 0 becomes a CID and index 1 an
            // amount. For a cost whose second part is 5 and a num of 3, OnePriceTex is "5",
            // AllPriceTex is "15", and 15 is added to the total.
            var priceArray = DataSingleton<ResFindMgr>.instance._GetValueByPropertyName(item.CID ,ResFindKey.cost).Split('&');
            item.Title = DataSingleton<ResFindMgr>.instance._GetValueByPropertyName(item.CID  ,ResFindKey.note);
            item.OnePriceTex = priceArray[1];
            item.AllPriceTex = (int.Parse(priceArray[1]) * item.RemainTimes).ToString();
            getAllCostAmount += int.Parse(item.AllPriceTex);
            BaseItemContext priceType = new BaseItemContext();
            priceType.CID = priceArray[0];
            item.PriceTypeIcon = priceType.Icon;

            BaseItemContext rewardInfo = new BaseItemContext();
            rewardInfo.CID = reward[0];
            item.RewardAmount = reward[1];

            items.Add(item);
        }
        Tools.CopyContextList(items, this.context.Items);
        this.context.GetAllCostAmount = getAllCostAmount.ToString();

        // An empty list, or rows whose prices multiply out to nothing, leave the total at 0, and
        // then ActivityClose is broadcast with "33" and false.
        if (getAllCostAmount == 0)
        {
            Messenger<string, bool>.Broadcast("ActivityClose", "33",false);
        }

    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        scrollView.ResetPosition();
    }

    public override bool OnClickMask()
    {
        return false;
    }
}
