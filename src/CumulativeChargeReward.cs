/*
 * Represents one reward tier row in an activity list. It holds a bindable RMB amount and label, a
 * nested list of item contexts, four boolean status flags and an activityId, plus plain fields for
 * a numeric state and the tier's server id. Copy lets a list refresh reuse an existing bound row
 * by overwriting its values from a freshly built one. Each OnClick handler sends one claim request
 * through HttpRequestControl. The handlers differ only in the request code, whether and where an
 * activity id is added, and the key under which RewardId is sent.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class CumulativeChargeReward : BaseItemContext 
{
    /// <summary>
    /// Plain field rather than a Property; Copy carries it over along with the bound values.
    /// </summary>
    public int CurrentState;

    private readonly Property<string> _privateRMBNumberProperty = new Property<string>();

    private readonly Property<string> _privateRMBNumberLableProperty = new Property<string>();

    private readonly Collection<BaseItemContext> _privateRewardList = new Collection<BaseItemContext>(false);

    private readonly Property<bool> _privateCanGetRewardProperty = new Property<bool>();

    private readonly Property<string> _privateactivityIdProperty = new Property<string>();

    private readonly Property<bool> _privateNoGetRewardProperty = new Property<bool>();

    private readonly Property<bool> _privateGotRewardProperty = new Property<bool>();

    private readonly Property<bool> _privateExpiredRewardProperty = new Property<bool>();

    /// <summary>
    /// Server-side id of this tier. Most claim handlers send it as "id", and OnClickGetLJDLReward
    /// sends it as "day". It starts as an empty string and is sent as it stands if never set.
    /// </summary>
    public string RewardId = string.Empty;
    #region Inherited class

    public Property<string> RMBNumberProperty
    {
        get { return _privateRMBNumberProperty; }
    }

    public string RMBNumber
    {
        get { return RMBNumberProperty.GetValue(); }
        set { RMBNumberProperty.SetValue(value); }
    }

    public Property<string> RMBNumberLableProperty
    {
        get { return _privateRMBNumberLableProperty; }
    }

    public string RMBNumberLable
    {
        get { return RMBNumberLableProperty.GetValue(); }
        set { RMBNumberLableProperty.SetValue(value); }
    }

    public Collection<BaseItemContext> RewardList
    {
        get { return _privateRewardList; }
    }

    public Property<bool> CanGetRewardProperty
    {
        get { return _privateCanGetRewardProperty; }
    }

    public bool CanGetReward
    {
        get { return CanGetRewardProperty.GetValue(); }
        set { CanGetRewardProperty.SetValue(value); }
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

    public Property<bool> NoGetRewardProperty
    {
        get { return _privateNoGetRewardProperty; }
    }

    public bool NoGetReward
    {
        get { return NoGetRewardProperty.GetValue(); }
        set { NoGetRewardProperty.SetValue(value); }
    }

    public Property<bool> GotRewardProperty
    {
        get { return _privateGotRewardProperty; }
    }

    public bool GotReward
    {
        get { return GotRewardProperty.GetValue(); }
        set { GotRewardProperty.SetValue(value); }
    }

    public Property<bool> ExpiredRewardProperty
    {
        get { return _privateExpiredRewardProperty; }
    }

    public bool ExpiredReward
    {
        get { return ExpiredRewardProperty.GetValue(); }
        set { ExpiredRewardProperty.SetValue(value); }
    }
    #endregion

    /// <summary>
    /// Overwrites every value of this row from source, which must be a CumulativeChargeReward. It
    /// then syncs the nested reward list through Tools.CopyContextList and finally lets the base
    /// class copy its own part. The row object stays the same, so anything bound to it keeps its
    /// reference.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        CumulativeChargeReward sourceData = source as CumulativeChargeReward;
        this.RMBNumber = sourceData.RMBNumber;
        this.RMBNumberLable = sourceData.RMBNumberLable;
        this.CanGetReward = sourceData.CanGetReward;
        this.NoGetReward = sourceData.NoGetReward;
        this.GotReward = sourceData.GotReward;
        this.CurrentState = sourceData.CurrentState;
        this.RewardId = sourceData.RewardId;
        this.activityId = sourceData.activityId;
        this.ExpiredReward = sourceData.ExpiredReward;
        Tools.CopyContextList(sourceData.RewardList, this.RewardList);
        base.Copy(source);
    }

    public void OnClickGetReward()
    {
        // Every claim handler sends isGet as 1. This one takes the activity id from
        // ActivityRewardMgr's LJCZActivityID instead of this row's activityId.
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("isGet", 1);
        data.Add("activityId", DataSingleton<ActivityRewardMgr>.instance.LJCZActivityID);
        data.Add("id", RewardId);        
        HttpRequestControl.instance.SendRequest("8891", data);
    }

    public void OnClickGetLXCZReward()
    {
        // Sends this row's own activityId, so that property must be filled before the button is
        // used. The MRCZ handler below does the same under another request code.
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("isGet", 1);
        data.Add("id", RewardId);
        data.Add("activityId", activityId);
        HttpRequestControl.instance.SendRequest("8892", data);
    }

    public void OnClickGetMRCZReward()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("isGet", 1);
        data.Add("id", RewardId);
        data.Add("activityId", activityId);
        HttpRequestControl.instance.SendRequest("8890", data);
    }

    public void OnClickGetDRXFReward()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        // Sends only isGet and id, with no activity id. OnClickGetLJXFReward has the same payload
        // under its own request code.
        data.Add("isGet", 1);
        data.Add("id", RewardId);        
        HttpRequestControl.instance.SendRequest("8895", data);
    }

    public void OnClickGetLJXFReward()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("isGet", 1);
        data.Add("id", RewardId);        
        HttpRequestControl.instance.SendRequest("8896", data);
    }

    public void OnClickGetLJDLReward()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("isGet", 1);
        // Same payload shape as the others, but RewardId travels under the key "day" rather than
        // "id".
        data.Add("day", RewardId);        
        HttpRequestControl.instance.SendRequest("8897", data);
    }

    /// <summary>
    /// 点击升级武将获取奖励
    /// </summary>
    public void OnClickGetStaffLevelUp()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("isGet", 1);
        data.Add("id", RewardId);        
        HttpRequestControl.instance.SendRequest("8909", data);
    }
}
