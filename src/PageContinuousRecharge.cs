/*
 * Implements a consecutive-recharge activity page and the bindable data behind it.
 * PageContinuousRecharge reads the activity description, artwork and one-time chest reward from
 * the managers. BindData then turns the activity's reward list into CumulativeChargeReward rows, a
 * day counter and a progress value, all written into a ContinuousRechargeContext that the view
 * binds to. The context also carries the chest's click and press handlers, which check the day
 * count before sending the claim request. Messages keep the page in step: a reward change rebuilds
 * the rows, a refresh rebinds everything, and others open or close the chest panel or set its
 * texts.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;
using System;
/// <summary>
/// 奖励days类
/// </summary>
public class RewardsDaysInfor : Context
{
	/// <summary>
	/// Holds the day icon as a bindable property; the plain DaysIcon accessor reads and writes
	/// through it.
	/// </summary>
	private readonly EZData.Property<string> _privateDaysIconProperty = new EZData.Property<string>();
	public EZData.Property<string> DaysIconProperty
	{
		get
		{
			return _privateDaysIconProperty;
		}
	}
	public string DaysIcon
	{
		get
		{
			return DaysIconProperty.GetValue();
		}
		set
		{
			DaysIconProperty.SetValue(value);
		}
	}
}

/// <summary>
/// 连续充值活动数据上下文
/// </summary>
public class ContinuousRechargeContext : Context
{
	/// <summary>
	/// Every bindable value here follows one pattern. A readonly EZData.Property holds the value,
	/// the ...Property getter exposes that object for binding, and the plain property reads and
	/// writes through it, so bound views see each change.
	/// </summary>
	private readonly EZData.Property<string> _privateBContentProperty = new EZData.Property<string>();
	public EZData.Property<string> BContentProperty
	{
		get
		{
			return _privateBContentProperty;
		}
	}
	public string BContent
	{
		get
		{
			return BContentProperty.GetValue();
		}
		set
		{
			BContentProperty.SetValue(value);
		}
	}
	private readonly EZData.Property<string> _privateGetRateProperty = new EZData.Property<string>();
	public EZData.Property<string> GetRateProperty
	{
		get
		{
			return _privateGetRateProperty;
		}
	}
	public string GetRate
	{
		get
		{
			return GetRateProperty.GetValue();
		}
		set
		{
			GetRateProperty.SetValue(value);
		}
	}
	/// <summary>
	/// Fill ratio written by BindData as days done divided by the number of reward rows.
	/// </summary>
	private readonly EZData.Property<float> _privateGetProgessProperty = new EZData.Property<float>();
	public EZData.Property<float> GetProgessProperty
	{
		get
		{
			return _privateGetProgessProperty;
		}
	}
	public float GetProgess
	{
		get
		{
			return GetProgessProperty.GetValue();
		}
		set
		{
			GetProgessProperty.SetValue(value);
		}
	}
	/// <summary>
	/// Sent as the only parameter of the chest claim request and copied onto every reward row.
	/// </summary>
	private readonly EZData.Property<string> _privateactivityIdProperty = new EZData.Property<string>();
	public EZData.Property<string> activityIdProperty
	{
		get
		{
			return _privateactivityIdProperty;
		}
	}
	public string activityId
	{
		get
		{
			return activityIdProperty.GetValue();
		}
		set
		{
			activityIdProperty.SetValue(value);
		}
	}
	private readonly EZData.Property<string> _privateSContentProperty = new EZData.Property<string>();
	public EZData.Property<string> SContentProperty
	{
		get
		{
			return _privateSContentProperty;
		}
	}
	public string SContent
	{
		get
		{
			return SContentProperty.GetValue();
		}
		set
		{
			SContentProperty.SetValue(value);
		}
	}
	private readonly EZData.Property<string> _privateRechargeRMBProperty = new EZData.Property<string>();
	public EZData.Property<string> RechargeRMBProperty
	{
		get
		{
			return _privateRechargeRMBProperty;
		}
	}
	public string RechargeRMB
	{
		get
		{
			return RechargeRMBProperty.GetValue();
		}
		set
		{
			RechargeRMBProperty.SetValue(value);
		}
	}
	private readonly EZData.Property<string> _privateActivityTimeProperty = new EZData.Property<string>();
	public EZData.Property<string> ActivityTimeProperty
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
	private readonly EZData.Property<string> _privateDayNumberProperty = new EZData.Property<string>();
	public EZData.Property<string> DayNumberProperty
	{
		get
		{
			return _privateDayNumberProperty;
		}
	}
	public string DayNumber
	{
		get
		{
			return DayNumberProperty.GetValue();
		}
		set
		{
			DayNumberProperty.SetValue(value);
		}
	}

	/// <summary>
	/// BindData trims this list and then fills it through Tools.DelayCopyContextList; its Count is
	/// what the chest claim compares the day count against.
	/// </summary>
	private readonly EZData.Collection<CumulativeChargeReward> _privateRewardList = new EZData.Collection<CumulativeChargeReward>(false);

	public EZData.Collection<CumulativeChargeReward> RewardList
	{
		get
		{
			return _privateRewardList;
		}
	}

	/// <summary>
	/// Cleared on each full rebind.
	/// </summary>
	private readonly EZData.Collection<RewardsDaysInfor> _privateDaysList = new EZData.Collection<RewardsDaysInfor>(false);

	public EZData.Collection<RewardsDaysInfor> DaysList
	{
		get
		{
			return _privateDaysList;
		}
	}
	/// <summary>
	/// Icon of the one-time reward; null when the activity has none.
	/// </summary>
	private readonly EZData.Property<string> _privateCastIconProperty = new EZData.Property<string>();
	public EZData.Property<string> CastIconProperty
	{
		get
		{
			return _privateCastIconProperty;
		}
	}
	public string CastIcon
	{
		get
		{
			return CastIconProperty.GetValue();
		}
		set
		{
			CastIconProperty.SetValue(value);
		}
	}
	/// <summary>
	/// Written by BindData: it holds the Received code when the day count reaches the row count and
	/// the manager still reports the chest as UnReceived, and is empty otherwise.
	/// </summary>
	private readonly EZData.Property<string> _privateCastStateProperty = new EZData.Property<string>();
	public EZData.Property<string> CastStateProperty
	{
		get
		{
			return _privateCastStateProperty;
		}
	}
	public string CastState
	{
		get
		{
			return CastStateProperty.GetValue();
		}
		set
		{
			CastStateProperty.SetValue(value);
		}
	}

	private readonly EZData.Collection<BaseItemContext> _privateBoxItemCollection = new EZData.Collection<BaseItemContext>(false);
	public EZData.Collection<BaseItemContext> BoxItemCollection
	{
		get
		{
			return _privateBoxItemCollection;
		}
	}

	private readonly EZData.Property<string> _privateFinalRewordTextProperty = new EZData.Property<string>();
	public EZData.Property<string> FinalRewordTextProperty
	{
		get
		{
			return _privateFinalRewordTextProperty;
		}
	}
	public string FinalRewordText
	{
		get
		{
			return FinalRewordTextProperty.GetValue();
		}
		set
		{
			FinalRewordTextProperty.SetValue(value);
		}
	}
	private readonly EZData.Property<string> _privateFinalRewordNumProperty = new EZData.Property<string>();
	public EZData.Property<string> FinalRewordNumProperty
	{
		get
		{
			return _privateFinalRewordNumProperty;
		}
	}
	public string FinalRewordNum
	{
		get
		{
			return FinalRewordNumProperty.GetValue();
		}
		set
		{
			FinalRewordNumProperty.SetValue(value);
		}
	}

	private readonly EZData.Property<string> _privateBigRewardStateProperty = new EZData.Property<string>();
	public EZData.Property<string> BigRewardStateProperty
	{
		get
		{
			return _privateBigRewardStateProperty;
		}
	}
	public string BigRewardState
	{
		get
		{
			return BigRewardStateProperty.GetValue();
		}
		set
		{
			BigRewardStateProperty.SetValue(value);
		}
	}
	private readonly EZData.Property<string> _privateHeroNameProperty = new EZData.Property<string>();
	public EZData.Property<string> HeroNameProperty
	{
		get
		{
			return _privateHeroNameProperty;
		}
	}
	public string HeroName
	{
		get
		{
			return HeroNameProperty.GetValue();
		}
		set
		{
			HeroNameProperty.SetValue(value);
		}
	}

	private readonly EZData.Property<Texture2D> _privateRightTexProperty = new EZData.Property<Texture2D>();
	public EZData.Property<Texture2D> RightTexProperty
	{
		get
		{
			return _privateRightTexProperty;
		}
	}
	public Texture2D RightTex
	{
		get
		{
			return RightTexProperty.GetValue();
		}
		set
		{
			RightTexProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Kept so the long-press tip can show the one-time reward's item.
	/// </summary>
	private readonly EZData.Property<string> _privateFinalRewardCIDProperty = new EZData.Property<string>();
	public EZData.Property<string> FinalRewardCIDProperty
	{
		get
		{
			return _privateFinalRewardCIDProperty;
		}
	}
	public string FinalRewardCID
	{
		get
		{
			return FinalRewardCIDProperty.GetValue();
		}
		set
		{
			FinalRewardCIDProperty.SetValue(value);
		}
	}


	/// <summary>
	/// Two checks guard the claim request. If days are below the row count, a tip appears whose
	/// localization key starts with that count; for 7 rows the key is "7次达成可领取宝箱！". If the chest is
	/// already Received, another tip appears. An empty day string counts as 0, and a non-numeric
	/// one makes int.Parse throw.
	/// </summary>
	public void OnClickGetChestReward()
	{
		int currentDays = int.Parse(string.IsNullOrEmpty(DataSingleton<ActivityRewardMgr>.instance.LXCZDays) ? "0" : DataSingleton<ActivityRewardMgr>.instance.LXCZDays);
		if (currentDays < this.RewardList.Count)
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue(this.RewardList.Count + "次达成可领取宝箱！"));
			return;
		}
		// LXCastState is a string, so the enum is compared by its integer text.
		if (DataSingleton<ActivityRewardMgr>.instance.LXCastState == Convert.ToString((int)ActivityRewardState.Received))
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("宝箱已经被领取！"));
			return;
		}
		Dictionary<string, object> sendHttpDict = new Dictionary<string, object>();
		sendHttpDict.Add(ActivityRewardKey.activityId.ToString(), activityId);//请求8893，只需要传这一个参数，代表连续充值
		// Only the request is sent; no local state changes here.
		MonoSingleton<HttpRequestControl>.instance.SendRequest("8893", sendHttpDict, true);
	}

	/// <summary>
	/// Closing goes through a message, so the page, which owns the tween, plays it in reverse.
	/// </summary>
	public void OnClickMask()
	{
		Debuger.Log("AAA CCCC");
		Messenger<bool>.Broadcast("OpenContinuousRechargeChest", false);
	}

	public void OnClickRecharge()
	{
		Debug.Log("充值");
		//直接跳转充值页面
		MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
	}

	/// <summary>
	/// pressCount counts calls since the last release. The tip appears only when a call finds the
	/// count above 10, which is the 12th call, and isShow stops it from being shown twice.
	/// </summary>
	public void OnPress()
	{
		Debug.Log("按住");
		if (pressCount > 10)
		{
			if (!isShow)
			{
				MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, FinalRewardCID + string.Empty, PressDirection.Top, PressShowType.Custom);
				isShow = true;
			}
		}
		
		pressCount++;
	}
	public void OnPressDown()
	{
		Debug.Log("按下");
	}
	/// <summary>
	/// A release after the tip was shown only hides the tip; a release before that counts as a tap
	/// and tries to claim the chest. Either way the counter restarts.
	/// </summary>
	public void OnPressUp()
	{
		if (isShow)
		{
			MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom);
			isShow = false;
		}
		else
		{
			OnClickGetChestReward();
		}
		pressCount = 0;
	}
	/// <summary>
	/// Press state shared between OnPress and OnPressUp.
	/// </summary>
	private int pressCount = 0;
	private bool isShow = false;
}

/// <summary>
/// Pairs a reward id with its 1-based position in the manager's original list, so a row's label can
/// keep that number after the rows are reordered.
/// </summary>
[Serializable]
public class OrderIndexData
{
	public int Indexs;
	public string Ids;
}

/// <summary>
/// 我的服务页面：活动-连续充值
/// </summary>
public class PageContinuousRecharge : ChildTweenPage {
	/// <summary>
	/// Played forward to open the chest panel and in reverse to close it.
	/// </summary>
	public UIPlayTween playTween;
	public UIScrollView usv;

	private ContinuousRechargeContext continuousRechargeContext;
	/// <summary>
	/// True while the panel is closed; it turns repeated open requests, or repeated close requests,
	/// into no-ops.
	/// </summary>
	bool OpenChest = true;
	/// <summary>
	/// Row count from the last BindData, read by the final reward text handler; it is 0 until the
	/// first bind.
	/// </summary>
	private int rewardCount;
	/// <summary>
	/// Creates and attaches the context before subscribing, since every handler writes into it.
	/// </summary>
	public override void OnAwake()
	{
		base.OnAwake();
		continuousRechargeContext = new ContinuousRechargeContext();
		this.itemData.SetContext(continuousRechargeContext);

		Messenger<string>.AddListener("ChangeLXCZReward", new System.Action<string>(ChangeLXCZReward));
		Messenger.AddListener("RebrushLXCZData", new System.Action(BindLXCZData));
		Messenger<bool>.AddListener("OpenContinuousRechargeChest", new System.Action<bool>(OpenContinuousRechargeChest));
		Messenger<string>.AddListener("PageContinuousRechargeSetFinalRewardState", new System.Action<string>(PageContinuousRechargeSetFinalRewardState));
		Messenger<string>.AddListener("PageContinuousRechargeSetTodayRecharge", new System.Action<string>(PageContinuousRechargeSetTodayRecharge));

	}

	
	void OnDestroy()
	{
		// Each removal wraps the same method on the same instance, which compares equal to the
		// delegate that was added.
		Messenger<string>.RemoveListener("ChangeLXCZReward", new System.Action<string>(ChangeLXCZReward));
		Messenger.RemoveListener("RebrushLXCZData", new System.Action(BindLXCZData));
		Messenger<bool>.RemoveListener("OpenContinuousRechargeChest", new System.Action<bool>(OpenContinuousRechargeChest));
		Messenger<string>.RemoveListener("PageContinuousRechargeSetFinalRewardState", new System.Action<string>(PageContinuousRechargeSetFinalRewardState));
		Messenger<string>.RemoveListener("PageContinuousRechargeSetTodayRecharge", new System.Action<string>(PageContinuousRechargeSetTodayRecharge));
	}

	/// <summary>
	/// Open acts only when the panel is closed and close acts only when it is open, so two open
	/// messages in a row play the tween once. A missing playTween still flips the flag.
	/// </summary>
	private void OpenContinuousRechargeChest(bool IsOpen)
	{
		if (IsOpen && OpenChest)
		{
			OpenChest = false;
			if (this.playTween)
			{
				playTween.Play(true);
			}
		}
		if (!IsOpen && !OpenChest)
		{
			OpenChest = true;
			if (this.playTween)
			{
				playTween.Play(false);
			}
		}
	}

	/// <summary>
	/// The id is ignored. Only the rows, counter and progress are rebuilt, not the header texts or
	/// artwork.
	/// </summary>
	private void ChangeLXCZReward(string RewardId)
	{
		//领取奖励之后重新刷新数据
		BindData();
	}

	/// <summary>
	/// Rebinds before showing and marks the panel closed without playing the tween, so the next
	/// open message is acted on.
	/// </summary>
	public override void OnPreBringIn()
	{
		base.OnPreBringIn();
		BindLXCZData();
		OpenChest = true;
	}

	/// <summary>
	/// Full rebind: header texts, artwork and the one-time reward come from the current activity,
	/// and then BindData rebuilds the rows.
	/// </summary>
	private void BindLXCZData()
	{
        
		UserPayActivityData curActivityData = DataSingleton<UserPayActivityMgr>.instance.GetByID(DataSingleton<ContinuousRechargeMgr>.instance.CurActivityId);
		// Description parts are separated by '|': for "A|B|C", SContent becomes three lines and
		// BContent is "A".
		string tempDetailStr = curActivityData.descrip;
        Debug.Log(DataSingleton<ContinuousRechargeMgr>.instance.CurActivityId + "\t\t" + curActivityData.descrip);
            continuousRechargeContext.activityId = DataSingleton<ContinuousRechargeMgr>.instance.CurActivityId;
            continuousRechargeContext.SContent = tempDetailStr.Replace("|", "\n");
            continuousRechargeContext.BContent = tempDetailStr.Split(new char[] { '|' })[0];
            Debug.Log("文件:" + curActivityData.rightTex);
            // rightTex is either a texture name or name&hero. "tex&Hero" loads Textures/tex and
            // shows "Hero"; any parts after the second are ignored.
            if (curActivityData.rightTex.Contains("&"))
            {
                string[] rightTex = curActivityData.rightTex.Split(new char[] { '&' });
                continuousRechargeContext.RightTex = MonoSingleton<ResourceManager>.instance.Load("Textures/" + rightTex[0], typeof(Texture2D), false, true) as Texture2D;
                continuousRechargeContext.HeroName = rightTex[1];
            }
            else
            {
                continuousRechargeContext.RightTex = MonoSingleton<ResourceManager>.instance.Load("Textures/" + curActivityData.rightTex, typeof(Texture2D), false, true) as Texture2D;
                continuousRechargeContext.HeroName = string.Empty;
            }
		
            continuousRechargeContext.ActivityTime = DataSingleton<ActivityRewardMgr>.instance.LXCZActivityTime;
            continuousRechargeContext.DayNumber = DataSingleton<ActivityRewardMgr>.instance.LXCZDays;
					
            string finalRewordStr = string.Empty;
            // The one-time reward is a single cid&amount pair, and its icon is read back from a
            // BaseItemContext after the CID is set. When the value is empty, icon and amount are
            // set to null and FinalRewardCID keeps its previous value.
            finalRewordStr = DataSingleton<ActivityRewardMgr>.instance.GetSigleValueByPropertyName(curActivityData.activityId, ActivityRewardKey.rewards1);//是一次性奖励
            Debug.Log("奖励:" + finalRewordStr);
			
            if (string.IsNullOrEmpty(finalRewordStr))
            {
                continuousRechargeContext.CastIcon = null;
                continuousRechargeContext.FinalRewordNum = null;
            }
            else
            {
                string[] arr = finalRewordStr.Split(new char[] { '&' });
                BaseItemContext temp_bag = new BaseItemContext();
                temp_bag.CID = arr[0];
                temp_bag.Amount = arr[1];
                continuousRechargeContext.CastIcon = temp_bag.Icon;
                continuousRechargeContext.FinalRewordNum = temp_bag.Amount;
                continuousRechargeContext.FinalRewardCID = temp_bag.CID;
            }
        				
			
			
            int currentDays = int.Parse(string.IsNullOrEmpty(DataSingleton<ActivityRewardMgr>.instance.LXCZDays) ? "0" : DataSingleton<ActivityRewardMgr>.instance.LXCZDays);
			
            continuousRechargeContext.DaysList.Clear();
		
            BindData();

	}

	private void BindData()
	{
		// Records each id's 1-based position in LXCZRewardList before the list is reordered.
		List<OrderIndexData> tempOrderIndexData = new List<OrderIndexData>();
		for (int i = 0; i < DataSingleton<ActivityRewardMgr>.instance.LXCZRewardList.Count; i++)
		{
			Dictionary<string, object> temp_dict = DataSingleton<ActivityRewardMgr>.instance.LXCZRewardList[i] as Dictionary<string, object>;
			OrderIndexData oid = new OrderIndexData();
			oid.Indexs = i + 1;
			oid.Ids = temp_dict["id"].ToString();
			Debuger.Log("oid.Indexs=" + oid.Indexs + "; oid.Ids" + oid.Ids);
			tempOrderIndexData.Add(oid);
		}
		List<CumulativeChargeReward> tempCumulativeChargeReward = new List<CumulativeChargeReward>();
		// Rows are built in the order this call returns. Their ordinal label is looked up by id in
		// tempOrderIndexData, which holds positions from the original list, rather than taken from
		// i.
		List<object> newOrderList = Tools.GetOrderListByState(DataSingleton<ActivityRewardMgr>.instance.LXCZRewardList);
		for (int i = 0; i < newOrderList.Count; i++)
		{
			Dictionary<string, object> temp_dict = newOrderList[i] as Dictionary<string, object>;
			
			CumulativeChargeReward ccReward = new CumulativeChargeReward();
			// The looked-up position is parsed to int, passed through Tools.GetChineseNumber and
			// filled into the localized template; the label then appends the localized money type.
			ccReward.RMBNumber = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}次",Tools.GetChineseNumber(int.Parse(Tools.GetIndexByIds(tempOrderIndexData, temp_dict["id"].ToString()))));
			ccReward.RMBNumberLable = ccReward.RMBNumber + DataSingleton<LocalizationMgr>.instance.GetValue("money_type");
			ccReward.RewardId = temp_dict["id"].ToString();
			ccReward.activityId = continuousRechargeContext.activityId;
            // Entries here are ';' separated, each one cid&amount. "1001&5;2003&10" gives two
            // items, and the first gets StepBorder "head_box011a" from the cid's last character.
            // Each entry needs a non-empty cid and an '&'.
            string tempRewardStr = DataSingleton<ActivityRewardMgr>.instance._GetValueByPropertyName(temp_dict["id"].ToString(), ActivityRewardKey.rewards.ToString());
			for (int j = 0; j < tempRewardStr.Split(new char[] { ';' }).Length; j++)
			{
				BaseItemContext bic = new BaseItemContext();
				string cid = tempRewardStr.Split(new char[] { ';' })[j].Split(new char[] { '&' })[0];
				
				bic.StepBorder = "head_box0" + cid.Substring(cid.Length - 1, 1) + "1a";
				bic.StepBg = "head_box0" + cid.Substring(cid.Length - 1, 1) + "b";
				bic.CID = cid;
				bic.Amount = tempRewardStr.Split(new char[] { ';' })[j].Split(new char[] { '&' })[1];
				bic.press = new BaseItemContext.OnPress(OnPressItem);
				bic.pressUp = new System.Action(OnPressUpItem);
				ccReward.RewardList.Add(bic);
			}
			// State "0" sets only CanGetReward, "1" only GotReward, "2" only NoGetReward and "3"
			// only ExpiredReward; any other state leaves all four flags at their defaults.
			switch (temp_dict["state"].ToString())
			{
				case "0":
					ccReward.CanGetReward = true;
					ccReward.NoGetReward = false;
					ccReward.GotReward = false;
					ccReward.ExpiredReward = false;
					break;
				case "1":
					ccReward.CanGetReward = false;
					ccReward.NoGetReward = false;
					ccReward.GotReward = true;
					ccReward.ExpiredReward = false;
					break;
				case "2":
					ccReward.CanGetReward = false;
					ccReward.NoGetReward = true;
					ccReward.GotReward = false;
					ccReward.ExpiredReward = false;
					break;
				case "3":
					ccReward.CanGetReward = false;
					ccReward.NoGetReward = false;
					ccReward.GotReward = false;
					ccReward.ExpiredReward = true;
					break;
				default:
					break;
			}
			
			tempCumulativeChargeReward.Add(ccReward);
		}
		int currentDays = int.Parse(string.IsNullOrEmpty(DataSingleton<ActivityRewardMgr>.instance.LXCZDays) ? "0" : DataSingleton<ActivityRewardMgr>.instance.LXCZDays);
		// The chest counts as claimable once the days reach the row count (for example 7 days with
		// 7 rows) and the manager's state is still UnReceived.
		if (currentDays >= tempCumulativeChargeReward.Count && DataSingleton<ActivityRewardMgr>.instance.LXCastState == ((int)ActivityRewardState.UnReceived).ToString())
		{
			continuousRechargeContext.CastState = ((int)ActivityRewardState.Received).ToString();
		}
		else
		{
			continuousRechargeContext.CastState = string.Empty;
		}
        rewardCount = tempCumulativeChargeReward.Count;
        continuousRechargeContext.GetRate = currentDays + "/" + tempCumulativeChargeReward.Count + DataSingleton<LocalizationMgr>.instance.GetValue("天");
		// For 3 days and 7 rows, GetRate is "3/7" plus the localized day unit and GetProgess is
		// about 0.43. Zero rows divides a float by zero, giving NaN or infinity rather than an
		// exception.
		continuousRechargeContext.GetProgess = currentDays / (float)tempCumulativeChargeReward.Count;

		// Surplus rows are removed from the end before the copy; with 6 existing rows and 4 new
		// ones, indices 5 and 4 are removed.
		int listCount = tempCumulativeChargeReward.Count;
		//超过应该生成的数量就移除
		if (continuousRechargeContext.RewardList.Count > listCount)
		{
			int currentCount = continuousRechargeContext.RewardList.Count;
			int removeCount = currentCount - listCount;
			for (int i = currentCount - 1; i > listCount - 1; i--)
			{
				continuousRechargeContext.RewardList.Remove(continuousRechargeContext.RewardList.GetItem(i));
			}
		}

		// Started on this component, so Unity stops the coroutine if the object is disabled or
		// destroyed before it finishes.
		StartCoroutine(Tools.DelayCopyContextList(tempCumulativeChargeReward, continuousRechargeContext.RewardList));

		if (this.usv)
		{
			this.usv.ResetPosition();
		}
	}

	private void OnPressItem(BaseItemContext bic)
	{
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
	}

	private void OnPressUpItem()
	{
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom);
	}

	/// <summary>
	/// Only the UnReceived and Received codes change the text, and other values leave it as it is.
	/// The claimable check relies on rewardCount from the last BindData.
	/// </summary>
	private void PageContinuousRechargeSetFinalRewardState(string state)
	{
		if (state.Equals(((int)ActivityRewardState.UnReceived).ToString()))
		{
			int currentDays = int.Parse(string.IsNullOrEmpty(DataSingleton<ActivityRewardMgr>.instance.LXCZDays) ? "0" : DataSingleton<ActivityRewardMgr>.instance.LXCZDays);
			if (currentDays >= rewardCount)
			{
				continuousRechargeContext.FinalRewordText = DataSingleton<LocalizationMgr>.instance.GetValue("可领取");
			}
			else {
				continuousRechargeContext.FinalRewordText = DataSingleton<LocalizationMgr>.instance.GetValue("满{0}天可领取",rewardCount);
			}
		}
		else if (state.Equals(((int)ActivityRewardState.Received).ToString()))
		{
			continuousRechargeContext.FinalRewordText = DataSingleton<LocalizationMgr>.instance.GetValue("已领取");
		}
	}

	private void PageContinuousRechargeSetTodayRecharge(string str)
	{
		// The localization key is built by appending the localized money type to the template, and
		// str fills {0}; for str "30" the result is that key's text formatted with "30".
		continuousRechargeContext.RechargeRMB = DataSingleton<LocalizationMgr>.instance.GetValue("今日已充{0}" + DataSingleton<LocalizationMgr>.instance.GetValue("money_type"), str);
	}
}
