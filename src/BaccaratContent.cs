/*
 * Holds the bound state of the gold-diamond draw page and handles its buttons. PageBaccarat fills
 * the values, the prize slot list, the draw-count option list and the record list. The handlers
 * here send requests through HttpRequestControl or open other pages. Every handler except
 * OnClickRecharge returns at once while the registered PageBaccarat reports IsDrawing, so nothing
 * on the page reacts during a wheel animation.
 */
using System.Collections.Generic;
using EZData;

public class BaccaratContent : Context
{
    public Property<bool> ActivityOverProperty
    {
        get
        {
            return _privateActivityOverProperty;
        }
    }
    public bool ActivityOver
    {
        get
        {
            return ActivityOverProperty.GetValue();
        }
        set
        {
            ActivityOverProperty.SetValue(value);
        }
    }
    /// <summary>
    /// True when the countdown has run out or the period is flagged as its last day. It switches
    /// OnClickDrawReward to a request without a draw count.
    /// </summary>
    readonly Property<bool> _privateActivityOverProperty = new Property<bool>();

    public Property<string> GoldDiamousProperty
    {
        get
        {
            return _privateGoldDiamousProperty;
        }
    }
    public string GoldDiamous
    {
        get
        {
            return GoldDiamousProperty.GetValue();
        }
        set
        {
            GoldDiamousProperty.SetValue(value);
        }
    }
    readonly Property<string> _privateGoldDiamousProperty = new Property<string>();

    public Property<string> PeriodNumberProperty
    {
        get
        {
            return _privatePeriodNumberProperty;
        }
    }
    public string PeriodNumber
    {
        get
        {
            return PeriodNumberProperty.GetValue();
        }
        set
        {
            PeriodNumberProperty.SetValue(value);
        }
    }
    readonly Property<string> _privatePeriodNumberProperty = new Property<string>();

    public Property<string> SelfGoldDiamousProperty
    {
        get
        {
            return _privateSelfGoldDiamousProperty;
        }
    }
    public string SelfGoldDiamous
    {
        get
        {
            return SelfGoldDiamousProperty.GetValue();
        }
        set
        {
            SelfGoldDiamousProperty.SetValue(value);
        }
    }
    readonly Property<string> _privateSelfGoldDiamousProperty = new Property<string>();

    public Property<string> ActivityTimeProperty
    {
        get
        {
            return _privateActivityTimeProperty;
        }
    }
    public string ActivityTime
    {
        get
        {
            return ActivityTimeProperty.GetValue();
        }
        set
        {
            ActivityTimeProperty.SetValue(value);
        }
    }
    readonly Property<string> _privateActivityTimeProperty = new Property<string>();

    public Collection<UserDrawRewardInfor> ItemList
    {
        get
        {
            return _privateItemList;
        }
    }
    /// <summary>
    /// Prize slots, reused by position on each bind. PageBaccarat.Update lights them by index 0 to
    /// 15.
    /// </summary>
    readonly Collection<UserDrawRewardInfor> _privateItemList = new Collection<UserDrawRewardInfor>(false);

    public Collection<BaccaratSelectInfor> SelectList
    {
        get
        {
            return _privateSelectList;
        }
    }
    readonly Collection<BaccaratSelectInfor> _privateSelectList = new Collection<BaccaratSelectInfor>(false);

    public Property<string> DrawEffectProperty
    {
        get
        {
            return _privateDrawEffectProperty;
        }
    }
    public string DrawEffect
    {
        get
        {
            return DrawEffectProperty.GetValue();
        }
        set
        {
            DrawEffectProperty.SetValue(value);
        }
    }
    readonly Property<string> _privateDrawEffectProperty = new Property<string>();

    /// <summary>
    /// Diamond cost of the selected draw count. It is kept as a decimal string because
    /// OnClickDrawReward reads it back with int.Parse.
    /// </summary>
    public Property<string> CostDiamousProperty
    {
        get
        {
            return _privateCostDiamousProperty;
        }
    }
    public string CostDiamous
    {
        get
        {
            return CostDiamousProperty.GetValue();
        }
        set
        {
            CostDiamousProperty.SetValue(value);
        }
    }
    readonly Property<string> _privateCostDiamousProperty = new Property<string>();
    /// <summary>
    /// Set by PageBaccarat.BindBaccaratData from the first '&amp;' part of the activity's price
    /// setting.
    /// </summary>
    public string tipsID = string.Empty;

    public Collection<BJLRewardRcordInfor> RewardRecordList
    {
        get
        {
            return _privateRewardRecordList;
        }
    }
    readonly Collection<BJLRewardRcordInfor> _privateRewardRecordList = new Collection<BJLRewardRcordInfor>(false);
    /// <summary>
    /// Draw count sent as extractNum: "1", "10" or "50" once PageBaccarat has bound the options,
    /// and "0" until then.
    /// </summary>
    public string SeletNumber = "0";
    public Property<bool> HasGotDiamousProperty
    {
        get
        {
            return _privateHasGotDiamousProperty;
        }
    }
    public bool HasGotDiamous
    {
        get
        {
            return HasGotDiamousProperty.GetValue();
        }
        set
        {
            HasGotDiamousProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Set true by PageBaccarat when the stored current value is "0", and also on the
    /// "BaccaratRechargetDiamous" message.
    /// </summary>
    readonly Property<bool> _privateHasGotDiamousProperty = new Property<bool>();

    public void ClosePlane()
    {
        if (MonoSingleton<MainPageMgr>.instance.Context.pageBaccarat.IsDrawing == true)
            return;
        MonoSingleton<MainPageMgr>.instance.BringPageBaccarat(false);
    }

    public void OnclickHistory()
    {
        if (MonoSingleton<MainPageMgr>.instance.Context.pageBaccarat.IsDrawing == true)
            return;
        // History request with isGet "0", index 0 and length 15.
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("isGet", "0");
        data.Add("index", "0");
        data.Add("length", "15");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8924", data, true);
    }

    public void OnClickRule()
    {
        if (MonoSingleton<MainPageMgr>.instance.Context.pageBaccarat.IsDrawing == true)
            return;
        // The rule body is the Baccarat.txt config entry, with each '|' turned into a line break.
        MonoSingleton<MainPageMgr>.instance.BringPageBaccaratRule(true, DataSingleton<LocalizationMgr>.instance.GetValue("金钻夺宝规则说明"), MonoSingleton<FirstInitData>.instance.ConfigDatas["Baccarat.txt"].ToString().Replace("|", "\n"));
    }

    public void OnClickDrawReward()
    {
        if (MonoSingleton<MainPageMgr>.instance.Context.pageBaccarat.IsDrawing == true)
            return;
        // Once the activity is over, the request carries only isGet and IsDrawing stays false.
        if (ActivityOver == true)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("isGet", "1");
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8923", data, true);
        }
        else
        {
            // Both values go through int.Parse, so a non-numeric diamond balance or cost throws
            // here.
            int CurrentDiamous = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam.ToString()));
            int NeedDiamous = int.Parse(CostDiamous);
            if (CurrentDiamous >= NeedDiamous)
            {
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("isGet", "1");
                data.Add("extractNum", SeletNumber);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8923", data, true);
                // IsDrawing is set right after sending. It locks every guarded handler until
                // PageBaccarat.Update runs the steps out and clears it.
                MonoSingleton<MainPageMgr>.instance.Context.pageBaccarat.IsDrawing = true;
            }
            else
            {
                // With too few diamonds, a two-button alert opens, and its confirm action is
                // OnClickRecharge.
                MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("当前钻石不足，是否充值？"), OnClickRecharge, "确定", null, "取消");
            }
        }
    }

    public void OnClickRecharge()
    {
        MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
    }
}
