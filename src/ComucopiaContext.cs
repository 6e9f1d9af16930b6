/*
 * Holds view state for a chest reward screen: a parent context with activity texts, two money
 * strings and a list of reward entries, and an entry type with chest display data, button look and
 * an Ids/States pair. Each value lives in a Property, exposed next to a plain accessor that reads
 * and writes it through GetValue and SetValue. OnClickGetReward on an entry branches on States. It
 * either sends request 8901 at once, or compares the user's diamonds with the chest cost and opens
 * a confirm dialog. That dialog's OK runs BuyChest (request 8901 again) or OnClickRecharge, which
 * goes to the PageIAP page.
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class ComucopiaContext : Context
{
    private readonly Property <string> _privateActivityTimeProperty = new Property<string>();

    public Property<string> ActivityTimeProperty
    {
        get { return this._privateActivityTimeProperty; }
    }

    public string ActivityTime
    {
        get { return this.ActivityTimeProperty.GetValue(); }
        set { this.ActivityTimeProperty.SetValue(value); }
    }

    private readonly Property <string> _privateTimeTipProperty = new Property<string>();

    public Property<string> TimeTipProperty
    {
        get { return this._privateTimeTipProperty; }
    }

    public string TimeTip
    {
        get { return this.TimeTipProperty.GetValue(); }
        set { this.TimeTipProperty.SetValue(value); }
    }

    private readonly Property <string> _privateActivityTipProperty = new Property<string>();

    public Property<string> ActivityTipProperty
    {
        get { return this._privateActivityTipProperty; }
    }

    public string ActivityTip
    {
        get { return this.ActivityTipProperty.GetValue(); }
        set { this.ActivityTipProperty.SetValue(value); }
    }

    private readonly Property <string> _privatedescribeProperty = new Property<string>();

    public Property<string> describeProperty
    {
        get { return this._privatedescribeProperty; }
    }

    public string describe
    {
        get { return this.describeProperty.GetValue(); }
        set { this.describeProperty.SetValue(value); }
    }

    private readonly Property <string> _privateRechargetRMBProperty = new Property<string>();

    public Property<string> RechargetRMBProperty
    {
        get { return this._privateRechargetRMBProperty; }
    }

    public string RechargetRMB
    {
        get { return this.RechargetRMBProperty.GetValue(); }
        set { this.RechargetRMBProperty.SetValue(value); }
    }

    private readonly Property <string> _privateBaseRMBProperty = new Property<string>();

    public Property<string> BaseRMBProperty
    {
        get { return this._privateBaseRMBProperty; }
    }

    public string BaseRMB
    {
        get { return this.BaseRMBProperty.GetValue(); }
        set { this.BaseRMBProperty.SetValue(value); }
    }

    private readonly Collection <ComucopiaRewardInfor> _privateRewardList = new Collection<ComucopiaRewardInfor>(false);

    public Collection<ComucopiaRewardInfor> RewardList
    {
        get { return this._privateRewardList; }
    }

    /// <summary>
    /// Asks ModuleGuide to go to the page named PageIAP, the same navigation as
    /// ComucopiaRewardInfor.OnClickRecharge.
    /// </summary>
    public void OnClickRecharge()
    {
        MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
    }
}

/// <summary>
/// One reward entry: chest display strings, a nested list of item contexts, button look, and the
/// Ids/States strings that drive OnClickGetReward.
/// </summary>
public class ComucopiaRewardInfor : BaseItemContext
{
    private readonly Property <string> _privateChestIconProperty = new Property<string>();

    public Property<string> ChestIconProperty
    {
        get
        {
            return this._privateChestIconProperty;
        }
    }

    public string ChestIcon
    {
        get
        {
            return this.ChestIconProperty.GetValue();
        }
        set
        {
            this.ChestIconProperty.SetValue(value);
        }
    }

    private readonly Property <string> _privateChestNameProperty = new Property<string>();

    public Property<string> ChestNameProperty
    {
        get
        {
            return this._privateChestNameProperty;
        }
    }

    public string ChestName
    {
        get
        {
            return this.ChestNameProperty.GetValue();
        }
        set
        {
            this.ChestNameProperty.SetValue(value);
        }
    }

    private readonly Property <string> _privateNeedDimousProperty = new Property<string>();

    public Property<string> NeedDimousProperty
    {
        get
        {
            return this._privateNeedDimousProperty;
        }
    }

    public string NeedDimous
    {
        get
        {
            return this.NeedDimousProperty.GetValue();
        }
        set
        {
            this.NeedDimousProperty.SetValue(value);
        }
    }

    private readonly Collection <BaseItemContext> _privateRewardList = new Collection<BaseItemContext>(false);

    public Collection<BaseItemContext> RewardList
    {
        get
        {
            return this._privateRewardList;
        }
    }

    private readonly Property <bool> _privateGetBtnEnableProperty = new Property<bool>();

    public Property<bool> GetBtnEnableProperty
    {
        get { return this._privateGetBtnEnableProperty; }
    }


    public bool GetBtnEnable
    {
        get { return this.GetBtnEnableProperty.GetValue(); }
        set { this.GetBtnEnableProperty.SetValue(value); }
    }

    /// <summary>
    /// Ids is sent as the request id and used as the ComucopiaMgr row key for the cost lookup.
    /// States is only compared against "0", "1" and "2"; any other value, including the empty
    /// default, reaches the final branch of OnClickGetReward.
    /// </summary>
    public string Ids = string.Empty;
    public string States = string.Empty;
    private readonly Property <string> _privatebtnNameProperty = new Property<string>();

    public Property<string> btnNameProperty
    {
        get { return this._privatebtnNameProperty; }
    }

    public string btnName
    {
        get { return this.btnNameProperty.GetValue(); }
        set { this.btnNameProperty.SetValue(value); }
    }

    private readonly Property <string> _privatebtnIconProperty = new Property<string>();

    public Property<string> btnIconProperty
    {
        get { return this._privatebtnIconProperty; }
    }

    public string btnIcon
    {
        get { return this.btnIconProperty.GetValue(); }
        set { this.btnIconProperty.SetValue(value); }
    }



    private readonly Property <Color> _privateBtnColorProperty = new Property<Color>();

    public Property<Color> BtnColorProperty
    {
        get
        {
            return this._privateBtnColorProperty;
        }
    }

    public Color BtnColor
    {
        get
        {
            return this.BtnColorProperty.GetValue();
        }
        set
        {
            this.BtnColorProperty.SetValue(value);
        }
    }

    /// <summary>
    /// The cast throws InvalidCastException if source is another BaseUnitContext type. Scalar
    /// fields are assigned, then the base class copies its own part.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        ComucopiaRewardInfor bic = (ComucopiaRewardInfor) source;
        this.ChestIcon = bic.ChestIcon;
        this.ChestName = bic.ChestName;
        this.NeedDimous = bic.NeedDimous;

        this.btnName = bic.btnName;
        this.btnIcon = bic.btnIcon;

        this.Ids=bic.Ids;
        this.GetBtnEnable = bic.GetBtnEnable;
        this.States = bic.States;
        // RewardList is readonly, so the source's items are copied into this entry's own
        // collection through Tools.CopyContextList rather than by reassigning the field.
        Tools.CopyContextList<BaseItemContext>(bic.RewardList, this.RewardList);
        base.Copy(source);
    }

    public void OnClickGetReward()
    {

        // States "0" and "2" act, "1" only logs, and anything else shows a fixed text tip.
        if (States == "0" || States == "2")
        {
            if (States == "0")
            {
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("id", Ids);
                // In state "0" the request goes out immediately with isGet 2, with no cost check
                // or confirmation.
                data.Add("isGet", 2);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8901", data, true);
            }
            if (States == "2")
            {

                // A missing or empty diamond value counts as 0; a non-numeric one makes int.Parse
                // throw.
                int diommous = string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam)) ? 0 : int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam));
                // The cost string is split on '&' and its second part parsed as the price, e.g.
                // "a&300" gives num 300; a cost with no '&' throws IndexOutOfRangeException.
                int num = int.Parse(DataSingleton<ComucopiaMgr>.instance._GetValueByPropertyName(Ids, ComucopiaKey.cost).Split(new char[] { '&' })[1]);
                // With 120 diamonds and num 300 the recharge dialog opens and its confirm runs
                // OnClickRecharge. With 300 or more, the purchase dialog formatted with num opens
                // and its confirm runs BuyChest. Cancel has a null callback in both cases.
                if (diommous < num)
                {
                    MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("你的钻石不足，是否要充值？"), OnClickRecharge, "确定", null, "取消");
                }
                else
                {
                    MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("是否花费{0}钻石购买宝箱？",num), BuyChest, "确定", null, "取消");

                }
            }
        }
        else if (States == "1")
        {
            Debug.Log("已经领取");
        }
        else
        {

            MonoSingleton<CommonPageMgr>.instance.BringTextTip("累计充值达198即可获得购买权限!");

        }
    }

    /// <summary>
    /// Called from the confirm dialog in state "2". It posts the same request code 8901 as state
    /// "0", but with isGet 1.
    /// </summary>
    public void BuyChest()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("id", Ids);
        data.Add("isGet", 1);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8901", data, true);
    }
    public void OnClickRecharge()
    {
        MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
    }
}
