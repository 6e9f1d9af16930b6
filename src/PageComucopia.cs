/*
 * Drives a chest reward page. It reads the player's chest entries from ActivityRewardMgr and turns
 * each one into a ComucopiaRewardInfor row with button look, chest art and item icons. It then
 * merges those rows into a ComucopiaContext that the page's bound view shows. BindJBPData rebuilds
 * everything when the page is brought in or when the UpdatePageComucopiaData message arrives,
 * while the JBPBuyChest and JBPGetDiamous messages patch single rows in place by id. Listeners are
 * added in OnAwake and removed in OnDestroy, so OnAwake must run before any message can reach the
 * row handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;


public class PageComucopia : ChildTweenPage {
	/// <summary>
	/// Created once in OnAwake and set as the page's data context; every handler writes into this
	/// same object rather than replacing it, so the view binding stays attached.
	/// </summary>
	private ComucopiaContext comucopiaContext;
	/// <summary>
	/// Optional; when assigned, its position is reset after each rebuild so the list starts from
	/// the top.
	/// </summary>
	public UIScrollView usv;

	public PageComucopia()
	{
	}

	/// <summary>
	/// Builds and attaches the context before subscribing, because every subscribed handler
	/// dereferences comucopiaContext. The description text is fetched only here, not in
	/// BindJBPData, so later rebinds do not refresh it.
	/// </summary>
	public override void OnAwake()
	{
		base.OnAwake();
		comucopiaContext = new ComucopiaContext();
		this.itemData.SetContext(comucopiaContext);
		Messenger<string>.AddListener("JBPBuyChest", new System.Action<string>(JBPBuyChest));
		Messenger<string>.AddListener("JBPGetDiamous", new System.Action<string>(JBPGetDiamous));
		Messenger.AddListener("UpdatePageComucopiaData", new System.Action(BindJBPData));
		comucopiaContext.describe = DataSingleton<UserPayActivityMgr>.instance.GetByID("17").descrip;

	}

	void OnDestroy()
	{
		// Each removal wraps the same method on the same instance, so the new delegate compares
		// equal to the one added and the subscription is really dropped.
		Messenger<string>.RemoveListener("JBPBuyChest", new System.Action<string>(JBPBuyChest));
		Messenger<string>.RemoveListener("JBPGetDiamous", new System.Action<string>(JBPGetDiamous));
		Messenger.RemoveListener("UpdatePageComucopiaData", new System.Action(BindJBPData));
	}

	/// <summary>
	/// Handles a successful chest purchase for one id: the matching row switches to the claimable
	/// look and its items are replaced with the dailyRewards list. An id that matches no row
	/// changes nothing, and if several rows share the id, all of them are updated.
	/// </summary>
	private void JBPBuyChest(string Ids)
	{
		for (int i = 0; i < comucopiaContext.RewardList.Count; i++)
		{
			if (Ids == comucopiaContext.RewardList.GetItem(i).Ids)
			{
				//点击购买后，奖励变为可领取状态
				comucopiaContext.RewardList.GetItem(i).States = "0";
				comucopiaContext.RewardList.GetItem(i).NeedDimous = string.Empty; //在按钮上显示“可领取”状态，不需要显示“需要xx钻石”
				comucopiaContext.RewardList.GetItem(i).btnIcon = "button_05"; //按钮肯定可以领取，使用此按钮
				comucopiaContext.RewardList.GetItem(i).BtnColor = new Color(0.99607843f, 0.9607843f, 0.31764707f, 1f); //显示黄色文字
				comucopiaContext.RewardList.GetItem(i).btnName = DataSingleton<LocalizationMgr>.instance.GetValue("领 取");

                //领取后需要显示的奖励内容
                comucopiaContext.RewardList.GetItem(i).RewardList.Clear();
				//取服务器返回的dailyRewards字段，因为领取以后只显示领取后的奖励物品
				string dailyRewardsStr = string.Empty;
				// Entries are comma separated and each one is cid&amount. For "1001&5,2003&10" the
				// loop makes two items; the first has CID "1001", Amount "5", StepBorder
				// "head_box011a" and StepBg "head_box01b", taken from the cid's last character.
				// Each entry needs a non-empty cid and an '&', or Substring or the [1] index
				// throws.
				dailyRewardsStr = DataSingleton<ComucopiaMgr>.instance._GetValueByPropertyName(Ids, ComucopiaKey.dailyRewards);
				for (int j = 0; j < dailyRewardsStr.Split(new char[] { ',' }).Length; j++)
				{
					BaseItemContext bic = new BaseItemContext();
					string cid = dailyRewardsStr.Split(new char[] { ',' })[j].Split(new char[] { '&' })[0];
					bic.StepBorder = "head_box0" + cid.Substring(cid.Length - 1, 1) + "1a";
					bic.StepBg = "head_box0" + cid.Substring(cid.Length - 1, 1) + "b";
					bic.CID = cid;
					bic.Amount = dailyRewardsStr.Split(new char[] { ',' })[j].Split(new char[] { '&' })[1];
					bic.press = new BaseItemContext.OnPress(OnPressItem);
					bic.pressUp = new System.Action(OnPressUpItem);
					comucopiaContext.RewardList.GetItem(i).RewardList.Add(bic);
				}
			}
		}
		
	}

	/// <summary>
	/// Handles a completed claim: the matching row gets state "1", the claimed label and a disabled
	/// button, while its item list and button color stay as they were.
	/// </summary>
	private void JBPGetDiamous(string Ids)
	{
		for (int i = 0; i < comucopiaContext.RewardList.Count; i++)
		{
			if (Ids == comucopiaContext.RewardList.GetItem(i).Ids)
			{
                comucopiaContext.RewardList.GetItem(i).States = "1";
				comucopiaContext.RewardList.GetItem(i).NeedDimous = string.Empty;
				comucopiaContext.RewardList.GetItem(i).btnIcon = "button_02";
				comucopiaContext.RewardList.GetItem(i).btnName = DataSingleton<LocalizationMgr>.instance.GetValue("已领取");
				comucopiaContext.RewardList.GetItem(i).GetBtnEnable = false;
			}
		}
	}

	/// <summary>
	/// Rebinds every time the page is about to be shown, so the rows match the manager's current
	/// data.
	/// </summary>
	public override void OnPreBringIn()
	{
		base.OnPreBringIn();
		BindJBPData();
	}

	/// <summary>
	/// Builds a fresh row for each raw entry in the manager's list, then reconciles those rows into
	/// comucopiaContext.RewardList, so rows that already exist are updated in place rather than
	/// recreated.
	/// </summary>
	private void BindJBPData()
	{

		comucopiaContext.RechargetRMB = DataSingleton<ActivityRewardMgr>.instance.JBPRecharget;
		Debuger.Log("comucopiaContext.RechargetRMB=" + comucopiaContext.RechargetRMB);
		comucopiaContext.ActivityTime = DataSingleton<ActivityRewardMgr>.instance.JBPActivityTime;
		comucopiaContext.BaseRMB = DataSingleton<ConstantMgr>.instance.GetValue("comucopiaRMB").ToString();
		comucopiaContext.TimeTip = DataSingleton<LocalizationMgr>.instance.GetValue("界面将于{0}关闭，请玩家及时领取奖励", DataSingleton<ActivityRewardMgr>.instance.JBPEndTime);

		List<object> tempList = new List<object>();
		tempList = DataSingleton<ActivityRewardMgr>.instance.JBPRewardList;
		List<ComucopiaRewardInfor> tempRewardInfor = new List<ComucopiaRewardInfor>();
        for (int i = 0; i < tempList.Count; i++)
		{
			// Each entry must be a dictionary with "id" and "state" keys; any other entry gives
			// null here and the indexer below throws.
			Dictionary<string, object> temp_dict = tempList[i] as Dictionary<string, object>;
			ComucopiaRewardInfor comucopiaReward = new ComucopiaRewardInfor();
			string showRewardStr = string.Empty;
			comucopiaReward.Ids = temp_dict["id"].ToString();
			comucopiaReward.States = temp_dict["state"].ToString();//0未领取 1领取
			// States "2" and "3" are the purchasable ones. They show the diamond cost, taken from
			// the second '&' field of the cost value (for "x&300" the label is formatted with
			// "300"), and list the full rewards. All other states list dailyRewards with no cost
			// text.
			if (temp_dict["state"].ToString() == "2" || temp_dict["state"].ToString() == "3")//需要钻石购买的才显示，可以领取的不显示
			{
				comucopiaReward.NeedDimous = DataSingleton<LocalizationMgr>.instance.GetValue("需要{0}钻石", DataSingleton<ComucopiaMgr>.instance._GetValueByPropertyName(temp_dict["id"].ToString(), ComucopiaKey.cost).Split(new char[] { '&' })[1]);
				showRewardStr = DataSingleton<ComucopiaMgr>.instance._GetValueByPropertyName(temp_dict["id"].ToString(), ComucopiaKey.rewards);
			}
			else
			{
				comucopiaReward.NeedDimous = string.Empty;
				showRewardStr = DataSingleton<ComucopiaMgr>.instance._GetValueByPropertyName(temp_dict["id"].ToString(), ComucopiaKey.dailyRewards);
			}
				
			for (int j = 0; j < showRewardStr.Split(new char[] { ',' }).Length; j++)
			{
				BaseItemContext bic = new BaseItemContext();
				string cid = showRewardStr.Split(new char[] { ',' })[j].Split(new char[] { '&' })[0];
				bic.StepBorder = "head_box0" + cid.Substring(cid.Length - 1, 1) + "1a";
				bic.StepBg = "head_box0" + cid.Substring(cid.Length - 1, 1) + "b";
				bic.CID = cid;
				bic.Amount = showRewardStr.Split(new char[] { ',' })[j].Split(new char[] { '&' })[1];
				bic.press = new BaseItemContext.OnPress(OnPressItem);
				bic.pressUp = new System.Action(OnPressUpItem);
				comucopiaReward.RewardList.Add(bic);
			}
			// States "0" and "2" get yellow text and an enabled button, "1" and "4" get a white
			// disabled one, and "3" gets a white enabled buy button. Any other state leaves the
			// button fields at their defaults.
			switch (temp_dict["state"].ToString())
			{
				case "0":
					comucopiaReward.btnIcon = "button_05";
					comucopiaReward.btnName = DataSingleton<LocalizationMgr>.instance.GetValue("领  取");
					comucopiaReward.BtnColor = new Color(0.99607843f, 0.9607843f, 0.31764707f, 1f);
					comucopiaReward.GetBtnEnable = true;
					break;
				case "1":
					comucopiaReward.btnIcon = "button_02";
					comucopiaReward.btnName = DataSingleton<LocalizationMgr>.instance.GetValue("已领取");
					comucopiaReward.BtnColor = Color.white;
					comucopiaReward.GetBtnEnable = false;
					break;
				case "2":
					comucopiaReward.btnIcon = "button_01";
					comucopiaReward.btnName = DataSingleton<LocalizationMgr>.instance.GetValue("购  买");
					comucopiaReward.BtnColor = new Color(0.99607843f, 0.9607843f, 0.31764707f, 1f);
					comucopiaReward.GetBtnEnable = true;
					break;
				case "3":
					comucopiaReward.btnIcon = "button_02";
					comucopiaReward.btnName = DataSingleton<LocalizationMgr>.instance.GetValue("购  买");
					comucopiaReward.BtnColor = Color.white;
					comucopiaReward.GetBtnEnable = true;
					break;
				case "4":
					comucopiaReward.btnIcon = "button_02";
					comucopiaReward.btnName = DataSingleton<LocalizationMgr>.instance.GetValue("领取结束");
					comucopiaReward.BtnColor = Color.white;
					comucopiaReward.GetBtnEnable = false;
					break;
				default:
					break;
			}
			// Only ids "1", "2" and "3" get chest art and a chest name; any other id keeps the
			// defaults.
			switch (temp_dict["id"].ToString())
			{
				case "1":
					comucopiaReward.ChestIcon = "chest_03";
					comucopiaReward.ChestName = DataSingleton<LocalizationMgr>.instance.GetValue("普通宝箱");
					break;
				case "2":
					comucopiaReward.ChestIcon = "chest_02";
					comucopiaReward.ChestName = DataSingleton<LocalizationMgr>.instance.GetValue("高级宝箱");
					break;
				case "3":
					comucopiaReward.ChestIcon = "chest_01";
					comucopiaReward.ChestName = DataSingleton<LocalizationMgr>.instance.GetValue("豪华宝箱");
					break;
				default:
					break;
			}
			tempRewardInfor.Add(comucopiaReward);
		}

		// Surplus rows are removed from the end first; then each remaining index is overwritten
		// with Copy and missing indices are appended. With 5 existing rows and 3 new ones, indices
		// 4 and 3 are removed and 0 to 2 are copied. With 2 existing and 3 new, indices 0 and 1
		// are copied and index 2 is added.
		int listCount = tempRewardInfor.Count;
		//超过应该生成的数量就移除
		if (comucopiaContext.RewardList.Count > listCount)
		{
			int currentCount = comucopiaContext.RewardList.Count;
			int removeCount = currentCount - listCount;
			for (int i = currentCount - 1; i > listCount - 1; i--)
			{
				comucopiaContext.RewardList.Remove(comucopiaContext.RewardList.GetItem(i));
			}
		}

		// An empty list, as on the first bind, simply takes every new row in order.
		if (comucopiaContext.RewardList.Count == 0)
		{
			for (int m = 0; m < tempRewardInfor.Count; m++)
			{
				comucopiaContext.RewardList.AddItem(tempRewardInfor[m]);
			}
		}
		else
		{
			for (int m = 0; m < tempRewardInfor.Count; m++)
			{
				if (comucopiaContext.RewardList.Count <= m)
				{
					comucopiaContext.RewardList.AddItem(tempRewardInfor[m]);
				}
				else
				{
					comucopiaContext.RewardList.GetItem(m).Copy(tempRewardInfor[m]);
				}
			}
		}
		if (this.usv)
		{
			this.usv.ResetPosition();
		}
	}

	/// <summary>
	/// Press and release on an item show and hide the shared tip for that item's CID.
	/// </summary>
	private void OnPressItem(BaseItemContext bic)
	{
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
	}

	private void OnPressUpItem()
	{
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom);
	}
}
