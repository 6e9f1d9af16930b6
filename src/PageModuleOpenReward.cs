/*
 * Shows a list of module open rewards and keeps its selection, detail panel and progress text up
 * to date from server messages. On Awake the page registers itself and the shared context with
 * MainPageMgr and subscribes to "GetModuleOpenReward". Each message either rebuilds the whole list
 * from "list" or marks reward ids as reached, then re-sorts and copies the items into the bound
 * context. Afterwards it re-selects the first item and recounts state-1 items for the progress
 * line. When every item is in state 1, it broadcasts an activity close.
 */
using System;
using System.Collections.Generic;
using EZData;

public class PageModuleOpenReward:TweenPage
{
	private PageModuleOpenRewardContext context;
	public UIScrollView scroll;
	private List<ModuleOpenRewardItem> items = new List<ModuleOpenRewardItem>();

	/// <summary>
	/// Row count from the last full "list" message; the "id" branch leaves it unchanged.
	/// </summary>
	private int allNum;
	/// <summary>
	/// Count of items in state 1. Each message rebuilds it from zero.
	/// </summary>
	private int stoneCount;
	protected override void Awake()
	{
		base.Awake();
		MonoSingleton<MainPageMgr>.instance.Context.pageModuleOpenReward = this;
		context = MonoSingleton<MainPageMgr>.instance.Context.pageModuleOpenRewardCtx;

		// Subscription is paired with the RemoveListener in OnDestroy, so a destroyed page stops
		// receiving messages.
		Messenger<Dictionary<string,object>>.AddListener("GetModuleOpenReward", GetModuleOpenReward);
	}
	void OnDestroy()
	{
		Messenger<Dictionary<string,object>>.RemoveListener("GetModuleOpenReward", GetModuleOpenReward);
	}
	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		scroll.ResetPosition();
	}
	/// <summary>
	/// Data carrying "list" replaces all items. Any other message must carry "id" and "rewards"; it
	/// moves matching visible state-0 items to state 1 and shows the rewards.
	/// </summary>
	void GetModuleOpenReward(Dictionary<string,object> data)
	{
		stoneCount = 0 ;
		if (data.ContainsKey("list"))
		{
			items.Clear();
			var list = data["list"] as List<object>;
			for (var i = 0;i<list.Count;i++)
			{
				var dic = list[i] as Dictionary<string,object>;
				var item = new ModuleOpenRewardItem();
				item.CID = dic["id"].ToString();
				// Icon, description and name come from ModuleOpenRewardMgr config keyed by the
				// server id; only id and state come from the message.
				item.State = int.Parse(dic["state"].ToString());
				item.Icon = DataSingleton<ModuleOpenRewardMgr>.instance._GetValueByPropertyName(item.CID + string.Empty,ModuleOpenRewardKey.icon);
				item.Descript = DataSingleton<ModuleOpenRewardMgr>.instance._GetValueByPropertyName(item.CID + string.Empty,ModuleOpenRewardKey.discription);
				item.Name =DataSingleton<ModuleOpenRewardMgr>.instance._GetValueByPropertyName(item.CID + string.Empty,ModuleOpenRewardKey.modulename);
				items.Add(item);
				if(item.State == 1)
					stoneCount++;
			}
			items.Sort(Compare);
			Tools.CopyContextList<ModuleOpenRewardItem>(items,context.Items);
			// Selects the first row after sorting, so the detail panel follows the sort order
			// rather than the server order.
			OnClickItem(context.Items.GetItem(0));
			allNum = list.Count;
		}
		else
		{
			var messIdList = data["id"] as List<object>;
			var messList = new List<string>();
			for (int i = 0 ,max = messIdList.Count;i<max;i++)
			{
				messList.Add(messIdList[i].ToString());
			}

			for (var i = 0;i<items.Count;i++)
			{
				var item = items[i];
				// Only items that are shown and still in state 0 change. An id already in state 1
				// or 2 is left as it is.
				if (item.IsShow && item.State == 0 && messList.Contains(item.CID))
				{
					item.State = 1;
				}
				if(item.State == 1)
					stoneCount++;
			}

			items.Sort(Compare);
			Tools.CopyContextList<ModuleOpenRewardItem>(items,context.Items);

			var rewards = data["rewards"] as Dictionary<string,object>;
			OnClickItem(context.Items.GetItem(0));
			DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
		}
		// Progress text is built from stoneCount alone. An empty list gives 0 == allNum 0 below
		// and also broadcasts.
		context.ProgressDescript =DataSingleton<LocalizationMgr>.instance.GetValue("收集[c017ff]公主魂石[-]的进度{0}/30[-]",stoneCount);

		if(stoneCount == allNum)
		{
			Messenger<string,bool>.Broadcast("ActivityClose","35",false);
		}
	}
	/// <summary>
	/// Finds the row by reference in context.Items and loads its state, id, description and rewards
	/// into the detail fields. An item not in the collection changes nothing.
	/// </summary>
	public void OnClickItem(ModuleOpenRewardItem item)
	{
		for (int i = 0; i < context.Items.Count; i++)
		{
			if (item == context.Items.GetItem(i))
			{
				context.Items.SelectItem(i);
				context.State = item.State;
				context.id = item.CID + string.Empty;
				context.Descript = item.Descript;
				var rewardStr = DataSingleton<ModuleOpenRewardMgr>.instance._GetValueByPropertyName(item.CID + string.Empty,ModuleOpenRewardKey.rewards);
				// Reward string from config is parsed by Tools.SetItemRewards with ',' and '&' as
				// separators; each built item gets the press and release tip handlers.
				Tools.SetItemRewards(context.Rewards,rewardStr,',','&',OnPressItem,OnPressUpItem);
				break;
			}
		}
	}
	/// <summary>
	/// Sort order: state 0 first, then state 2 before state 1, then ascending numeric CID. For
	/// example states {1,0,2} with CIDs 5,9,3 sort as 9,3,5. CID must parse as int or Sort throws.
	/// </summary>
	int Compare(ModuleOpenRewardItem item1,ModuleOpenRewardItem item2)
	{
		if (item1.State == 0 && item2.State != 0)
		{
			return -1;
		}
		else if (item1.State != 0 && item2.State == 0)
		{
			return 1;
		}
		else if (item1.State == 2 && item2.State == 1)
		{
			return -1;
		}
		else if (item1.State == 1 && item2.State == 2)
		{
			return 1;
		}
		else if (int.Parse(item1.CID)< int.Parse(item2.CID))
		{
			return -1;
		}
		else if (int.Parse(item1.CID)> int.Parse(item2.CID))
		{
			return 1;
		}
		return 0;
	}
	
	#region override
	public override bool OnClickMask(){return true;}
	#endregion
	
	#region Item Press
	/// <summary>
	/// Press shows a tip for the pressed item's CID; release hides it.
	/// </summary>
	void OnPressItem(BaseItemContext bic){
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
	}
	
	void OnPressUpItem(){
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
	}
	#endregion
}
