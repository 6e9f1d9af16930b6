/*
 * Data-binding contexts for the gift page: MeiZuRewardContent carries the page title, description,
 * an empty-list flag and the bound list of tiers, and each MeiZuRewardInfor carries one tier's
 * title, text, claim state and item list. Every bindable value is an EZData property, and the
 * plain C# property beside it only forwards to GetValue and SetValue, so both names read and write
 * the same stored value. PageMeiZuReward builds fresh MeiZuRewardInfor objects and hands them to
 * Tools.DelayCopyContextList to fill RewardList. OnClickGetReward then sends a tier's RewardId to
 * the server.
 */
using UnityEngine;
using System.Collections.Generic;

#region 魅族上线回馈
public class MeiZuRewardContent : EZData.Context
{
	private readonly EZData.Property<string> _privateTitleProperty =
        new EZData.Property<string>();
	public EZData.Property<string> TitleProperty
    {
        get
        {
            return this._privateTitleProperty;
        }
    }

    public string Title
    {
        get
        {
            return this.TitleProperty.GetValue();
        }
        set
        {
            this.TitleProperty.SetValue(value);
        }
    }
	
	private readonly EZData.Property<string> _privateContentProperty =
        new EZData.Property<string>();
	public EZData.Property<string> ContentProperty
    {
        get
        {
            return this._privateContentProperty;
        }
    }

    public string Content
    {
        get
        {
            return this.ContentProperty.GetValue();
        }
        set
        {
            this.ContentProperty.SetValue(value);
        }
    }
	
	private readonly EZData.Collection<MeiZuRewardInfor> _privateRewardList =
        new EZData.Collection<MeiZuRewardInfor>(false);
	public EZData.Collection<MeiZuRewardInfor> RewardList
    {
        get
        {
            return this._privateRewardList;
        }
    }
	
	private readonly EZData.Property<bool> _privateNoRewardProperty =
        new EZData.Property<bool>();
	public EZData.Property<bool> NoRewardProperty
    {
        get
        {
            return this._privateNoRewardProperty;
        }
    }

    public bool NoReward
    {
        get
        {
            return this.NoRewardProperty.GetValue();
        }
        set
        {
            this.NoRewardProperty.SetValue(value);
        }
    }
}
#endregion

#region 创建魅族数据类
public class MeiZuRewardInfor : BaseItemContext
{
	/// <summary>
	/// Plain field, not bound to any view; PageMeiZuReward stores the tier's grade here, and it is
	/// sent as the rewardId of the claim request.
	/// </summary>
	public string RewardId = string.Empty;
	
	private readonly EZData.Property<string> _privateReTitleProperty =
        new EZData.Property<string>();
	public EZData.Property<string> ReTitleProperty
    {
        get
        {
            return this._privateReTitleProperty;
        }
    }

    public string ReTitle
    {
        get
        {
            return this.ReTitleProperty.GetValue();
        }
        set
        {
            this.ReTitleProperty.SetValue(value);
        }
    }
	
	private readonly EZData.Property<string> _privateReContentProperty =
        new EZData.Property<string>();
	public EZData.Property<string> ReContentProperty
    {
        get
        {
            return this._privateReContentProperty;
        }
    }

    public string ReContent
    {
        get
        {
            return this.ReContentProperty.GetValue();
        }
        set
        {
            this.ReContentProperty.SetValue(value);
        }
    }
	
	private readonly EZData.Collection<BaseItemContext> _privateRewardList =
        new EZData.Collection<BaseItemContext>(false);
	public EZData.Collection<BaseItemContext> RewardList
    {
        get
        {
            return this._privateRewardList;
        }
    }
	
	/// <summary>
	/// Integer state copied from the tier's "state" value.
	/// </summary>
	private readonly EZData.Property<int> _privateReStateProperty =
        new EZData.Property<int>();
	public EZData.Property<int> ReStateProperty
    {
        get
        {
            return this._privateReStateProperty;
        }
    }

    public int ReState
    {
        get
        {
            return this.ReStateProperty.GetValue();
        }
        set
        {
            this.ReStateProperty.SetValue(value);
        }
    }
	
	/// <summary>
	/// Sends request "8933" with isGet fixed to "1", the channel id read from the "MeiZuChannelId"
	/// constant, and this tier's RewardId; no field of this object changes here.
	/// </summary>
	public void OnClickGetReward()
	{
		Dictionary<string , object > SendValue = new Dictionary<string , object>();
		string MeizuiId = DataSingleton<ConstantMgr>.instance.GetValue("MeiZuChannelId").ToString(); 
        SendValue.Add("isGet", "1");
		SendValue.Add("channelId", MeizuiId);
		SendValue.Add("rewardId", RewardId);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("8933", SendValue, true);
	}

	/// <summary>
	/// Casting source to MeiZuRewardInfor means passing any other BaseUnitContext throws
	/// InvalidCastException; the tier fields and item list are copied first, then base.Copy runs
	/// for the inherited part.
	/// </summary>
	public override void Copy (BaseUnitContext source)
	{
		MeiZuRewardInfor mri = (MeiZuRewardInfor)source;
		ReTitle = mri.ReTitle;
		RewardId = mri.RewardId;
		ReContent = mri.ReContent;
		ReState = mri.ReState;
		Tools.CopyContextList(mri.RewardList , RewardList);
		base.Copy (source);
	}
}
#endregion
