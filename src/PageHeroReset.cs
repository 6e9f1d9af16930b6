/*
 * Backs the hero rebirth dialog: the context holds the cost texts, the sorted list of returned
 * items and the keep-star toggle, and the page turns messages into those values. Both the toggle
 * and the confirm button send request "6002" for the current hero with isKeepStar as 0 or 1; the
 * toggle sends isGet 0 and confirm sends isGet 1. Data arrives on the "GetHeroResetData" message:
 * one carrying "gains" refreshes the preview, any other applies the result, closes the dialog and
 * broadcasts "HeroResetSuccess".
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using EZData;

/// <summary>
/// 武魂重生界面数据
/// </summary>
public class PageHeroResetContext : Context
{
    private readonly Property<string> _privateCostTipProperty = new Property<string>();
    /// <summary>
    /// 消耗的重生药水
    /// </summary>
    public Property<string> CostTipProperty
    {
        get { return _privateCostTipProperty; }
    }
    /// <summary>
    /// 消耗的重生药水
    /// </summary>
    public string CostTip
    {
        get { return CostTipProperty.GetValue(); }
        set { CostTipProperty.SetValue(value); }
    }

    private readonly Property<string> _privateCostDiamProperty = new Property<string>();
    /// <summary>
    /// 消耗的钻石
    /// </summary>
    public Property<string> CostDiamProperty
    {
        get { return _privateCostDiamProperty; }
    }

    /// <summary>
    /// 消耗的钻石
    /// </summary>
    public string CostDiam
    {
        get { return CostDiamProperty.GetValue(); }
        set { CostDiamProperty.SetValue(value); }
    }

    private readonly Collection<BaseItemContext> _privateItems = new Collection<BaseItemContext>(false);
    /// <summary>
    /// 获得道具列表
    /// </summary>
    public Collection<BaseItemContext> Items
    {
        get { return _privateItems; }
    }

    /// <summary>
    /// Reset to false on every bring-in and flipped by OnClickKeepStar; both requests send it as 1
    /// or 0.
    /// </summary>
    private readonly Property<bool> _privateIsKeepStarProperty = new Property<bool>();
    /// <summary>
    /// 保留魂师星级
    /// </summary>
    public Property<bool> IsKeepStarProperty
    {
        get { return _privateIsKeepStarProperty; }
    }
    /// <summary>
    /// 保留魂师星级
    /// </summary>
    public bool IsKeepStar
    {
        get { return IsKeepStarProperty.GetValue(); }
        set { IsKeepStarProperty.SetValue(value); }
    }

    /// <summary>
    /// 确定
    /// </summary>
    public void OnClickReset()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageHeroReset.OnClickReset();
    }

    /// <summary>
    /// 取消
    /// </summary>
    public void OnClickCancel()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageHeroReset(false);
    }

    /// <summary>
    /// 前往获取
    /// </summary>
    public void OnClickGetPath()
    {
        // Opens the get-info view for a fixed item id.
        MonoSingleton<MainPageMgr>.instance.GotoGetInfo("121995", string.Empty, true);
    }

    /// <summary>
    /// 保留魂师星级
    /// </summary>
    public void OnClickKeepStar()
    {
        // The flag is flipped before the request is built, so the isKeepStar sent matches what the
        // toggle now shows.
        IsKeepStar = !IsKeepStar;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("rid", MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId);
        dic.Add("isGet", 0);
        dic.Add("isKeepStar", IsKeepStar ? 1 : 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("6002", dic, true);
    }

}
/// <summary>
/// 魂师重生页面
/// </summary>
public class PageHeroReset : TweenPage
{
    PageHeroResetContext context;
    /// <summary>
    /// Registers this page and subscribes to "GetHeroResetData"; OnDestroy removes the listener.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        MonoSingleton<MainPageMgr>.instance.Context.pageHeroReset = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageHeroResetCtx;
        Messenger<Dictionary<string, object>>.AddListener("GetHeroResetData", GetHeroResetData);
    }

    void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("GetHeroResetData", GetHeroResetData);
    }

    /// <summary>
    /// Each opening starts with keep-star off, so isKeepStar is sent as 0 until the user toggles
    /// it.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        context.IsKeepStar = false;
    }

    void GetHeroResetData(Dictionary<string, object> dic)
    {
        // Preview data: each gains entry becomes an item whose key is the item id and whose value
        // is the amount, with press handlers for its tip; the list is sorted by item id and copied
        // into the bound collection, and the cost texts come from costDiam and bornWaterNum.
        if (dic.ContainsKey("gains"))
        {
            Dictionary<string, object> gainsDic = dic["gains"] as Dictionary<string, object>;
            List<BaseItemContext> list = new List<BaseItemContext>();
            foreach (KeyValuePair<string, object> kvp in gainsDic)
            {
                BaseItemContext itemContext = new BaseItemContext();
                itemContext.CID = kvp.Key;
                itemContext.Amount = kvp.Value.ToString();
                itemContext.press = OnPressItem;
                itemContext.pressUp = OnPressUpItem;
                list.Add(itemContext);
            }
            list.Sort(BaseItemContext.CompareByItemID);
            Tools.CopyContextList<BaseItemContext>(list, context.Items);
            context.CostDiam = dic["costDiam"].ToString();
            // bornWaterNum fills the count before the fixed "/1" in the potion text.
            context.CostTip = DataSingleton<LocalizationMgr>.instance.GetValue("重生药水  {0}/1", dic["bornWaterNum"].ToString());
        }
        else
        {
            // Result data: user properties are updated and rewards shown before the dialog is
            // closed and the success broadcast goes out.
            DataSingleton<UserMgr>.instance.UpdateUserProperty(dic);

            Dictionary<string, object> rewards = dic["rewards"] as Dictionary<string, object>;
            DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);

            MonoSingleton<MainPageMgr>.instance.BringPageHeroReset(false);
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("重生成功"));
            Messenger.Broadcast("HeroResetSuccess");
        }
    }

    /// <summary>
    /// 不能关闭界面
    /// </summary>
    /// <returns></returns>
    public override bool OnClickMask()
    {
        // Returns false for every mask click, matching the summary that the page cannot be closed
        // this way; cancel or a finished reset close it instead.
        return false;
    }

    /// <summary>
    /// 道具触发按下
    /// </summary>
    void OnPressItem(BaseItemContext bic)
    {
        // Pressing an item shows its tip above it, keyed by the item's CID.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + "", PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    /// <summary>
    /// 道具触发鬆手
    /// </summary>
    void OnPressUpItem()
    {
        // Releasing hides the tip shown by OnPressItem.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, "", PressDirection.Top, PressShowType.Custom, string.Empty);
    }


    public void OnClickReset()
    {
        // Same request as the toggle but with isGet 1 and the current keep-star flag.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("rid", MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId);
        dic.Add("isGet", 1);
        dic.Add("isKeepStar", context.IsKeepStar ? 1 : 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("6002", dic, true);
    }
}
