/*
 * Holds the bindable state for a cumulative-recharge activity panel: five string properties for
 * the panel's text and a collection of CumulativeChargeReward rows. Each value is exposed both as
 * its Property object for binding and as a plain accessor that reads and writes through that
 * object. Its only behaviour is a button handler that leaves the activity for the purchase page.
 */
using UnityEngine;
using EZData;

public class CumulativeChargeContext : Context 
{
    private readonly Property<string> _privateActivityContentProperty = new Property<string>();

    private readonly Property<string> _privateActivityTimeProperty = new Property<string>();

    private readonly Property<string> _privateactivityIdProperty = new Property<string>();

    private readonly Property<string> _privateRechargeRMBProperty = new Property<string>();

    private readonly Property<string> _privateRechargeRMBLableProperty = new Property<string>();

    /// <summary>
    /// Rows are CumulativeChargeReward contexts. The collection has only a getter, so callers
    /// change its contents rather than replace it.
    /// </summary>
    private readonly Collection<CumulativeChargeReward> _privateRewardList = new Collection<CumulativeChargeReward>(false);

    #region Inherited class

    public Property<string> ActivityContentProperty
    {
        get { return _privateActivityContentProperty; }
    }

    public string ActivityContent
    {
        get { return ActivityContentProperty.GetValue(); }
        set { ActivityContentProperty.SetValue(value); }
    }

    public Property<string> ActivityTimeProperty
    {
        get { return _privateActivityTimeProperty; }
    }

    public string ActivityTime
    {
        get { return ActivityTimeProperty.GetValue(); }
        set { ActivityTimeProperty.SetValue(value); }
    }

    public Property<string> activityIdProperty
    {
        get { return _privateactivityIdProperty; }
    }

    public string activityId
    {
        get { return activityIdProperty.GetValue(); }
        set { activityIdProperty.SetValue(value); }
    }

    public Property<string> RechargeRMBProperty
    {
        get { return _privateRechargeRMBProperty; }
    }

    public string RechargeRMB
    {
        get { return RechargeRMBProperty.GetValue(); }
        set { RechargeRMBProperty.SetValue(value); }
    }

    public Property<string> RechargeRMBLableProperty
    {
        get { return _privateRechargeRMBLableProperty; }
    }

    public string RechargeRMBLable
    {
        get { return RechargeRMBLableProperty.GetValue(); }
        set { RechargeRMBLableProperty.SetValue(value); }
    }

    public Collection<CumulativeChargeReward> RewardList
    {
        get { return _privateRewardList; }
    }

    #endregion

   
    /// <summary>
    /// Routes to the page registered as "PageIAP" through ModuleGuide. Nothing in this context is
    /// changed or sent.
    /// </summary>
    public void OnClickRecharge()
    {
        ModuleGuide.instance.GotoPage("PageIAP");
    }
}
