using System;
using System.Collections.Generic;

/// <summary>
/// Reads "type_friendprize.txt" into idDataDic. Every lookup below scans all rows in a line, with
/// no index.
/// </summary>
public class PageFriendInviteMgr : DataSingleton<PageFriendInviteMgr>
{
	public override void InitData()
	{
		base.InitData();
		LoadDataSyn("type_friendprize.txt");
	}

	/// <summary>
	/// Returns copies of the listed columns for each row whose functionId matches. A row missing
	/// any of those columns throws.
	/// </summary>
	public List<Dictionary<string, string>> GetRewardsByType(string functionId)
	{
		List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
		foreach (string key in idDataDic.Keys)
		{
			if (idDataDic[key][PageFriendInviteKey.functionId.ToString()].Equals(functionId))
			{
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				dictionary.Add(PageFriendInviteKey.ID.ToString(), idDataDic[key][PageFriendInviteKey.ID.ToString()]);
				dictionary.Add(PageFriendInviteKey.description.ToString(), idDataDic[key][PageFriendInviteKey.description.ToString()]);
				dictionary.Add(PageFriendInviteKey.functionId.ToString(), idDataDic[key][PageFriendInviteKey.functionId.ToString()]);
				dictionary.Add(PageFriendInviteKey.number.ToString(), idDataDic[key][PageFriendInviteKey.number.ToString()]);
				dictionary.Add(PageFriendInviteKey.numberlimit.ToString(), idDataDic[key][PageFriendInviteKey.numberlimit.ToString()]);
				dictionary.Add(PageFriendInviteKey.page.ToString(), idDataDic[key][PageFriendInviteKey.page.ToString()]);
				dictionary.Add(PageFriendInviteKey.reward.ToString(), idDataDic[key][PageFriendInviteKey.reward.ToString()]);
				dictionary.Add(PageFriendInviteKey.tab.ToString(), idDataDic[key][PageFriendInviteKey.tab.ToString()]);
				dictionary.Add(PageFriendInviteKey.times.ToString(), idDataDic[key][PageFriendInviteKey.times.ToString()]);
				list.Add(dictionary);
			}
		}
		return list;
	}

	/// <summary>
	/// If several rows share an ID, the second Add throws on a duplicate key. No match returns an
	/// empty dictionary, and then the times lookup in RefreshRewards throws.
	/// </summary>
	public Dictionary<string, string> GetRewardsById(string id)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		foreach (string key in idDataDic.Keys)
		{
			if (idDataDic[key][PageFriendInviteKey.ID.ToString()].Equals(id))
			{
				dictionary.Add(PageFriendInviteKey.ID.ToString(), idDataDic[key][PageFriendInviteKey.ID.ToString()]);
				dictionary.Add(PageFriendInviteKey.description.ToString(), idDataDic[key][PageFriendInviteKey.description.ToString()]);
				dictionary.Add(PageFriendInviteKey.functionId.ToString(), idDataDic[key][PageFriendInviteKey.functionId.ToString()]);
				dictionary.Add(PageFriendInviteKey.number.ToString(), idDataDic[key][PageFriendInviteKey.number.ToString()]);
				dictionary.Add(PageFriendInviteKey.numberlimit.ToString(), idDataDic[key][PageFriendInviteKey.numberlimit.ToString()]);
				dictionary.Add(PageFriendInviteKey.page.ToString(), idDataDic[key][PageFriendInviteKey.page.ToString()]);
				dictionary.Add(PageFriendInviteKey.reward.ToString(), idDataDic[key][PageFriendInviteKey.reward.ToString()]);
				dictionary.Add(PageFriendInviteKey.tab.ToString(), idDataDic[key][PageFriendInviteKey.tab.ToString()]);
				dictionary.Add(PageFriendInviteKey.times.ToString(), idDataDic[key][PageFriendInviteKey.times.ToString()]);
			}
		}
		return dictionary;
	}

	/// <summary>
	/// Maps each functionId on the page to the tab name of the first row seen for it, giving one
	/// button per function id. Order follows idDataDic enumeration.
	/// </summary>
	public Dictionary<string, string> GetTabsNameByPage(string page)
	{
		List<string> list = new List<string>();
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		foreach (string key in idDataDic.Keys)
		{
			if (!idDataDic[key][PageFriendInviteKey.page.ToString()].Equals(page))
			{
				continue;
			}
			string text = idDataDic[key][PageFriendInviteKey.functionId.ToString()];
			if (!list.Contains(text))
			{
				dictionary.Add(text, idDataDic[key][PageFriendInviteKey.tab.ToString()]);
				list.Add(idDataDic[key][PageFriendInviteKey.functionId.ToString()]);
			}
		}
		return dictionary;
	}

	public string GetFunctionIdById(string id)
	{
		string result = string.Empty;
		foreach (string key in idDataDic.Keys)
		{
			if (idDataDic[key][PageFriendInviteKey.ID.ToString()].Equals(id))
			{
				result = idDataDic[key][PageFriendInviteKey.functionId.ToString()];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Builds fresh, unsaved row contexts with state Ing. Ids 1 and 2 make rebate rows and higher
	/// ids make co-op item rows.
	/// </summary>
	public List<InviteRebateItemContext> GetRewardsByFunctionId(string functionId)
	{
		List<Dictionary<string, string>> rewardsByType = DataSingleton<PageFriendInviteMgr>.instance.GetRewardsByType(functionId);
		List<InviteRebateItemContext> list = new List<InviteRebateItemContext>();
		if (int.Parse(functionId) <= 2)
		{
			for (int i = 0; i < rewardsByType.Count; i++)
			{
				InviteRebateItemContext inviteRebateItemContext = new InviteRebateItemContext();
				inviteRebateItemContext.RewardIcon = "iconHQ_09";
				string text = rewardsByType[i][PageFriendInviteKey.reward.ToString()];
				// A rebate reward has the form "icon&amount", for example "x&50" gives the label
				// "50元超值购物卡". Without "&" the default icon is kept and there is no amount.
				if (text.Contains("&"))
				{
					string[] array = text.Split('&');
					inviteRebateItemContext.RewardIcon = array[0];
					inviteRebateItemContext.Index = array[1] + "元超值购物卡";
					inviteRebateItemContext.RMbCount = array[1];
				}
				inviteRebateItemContext.Descri = rewardsByType[i][PageFriendInviteKey.description.ToString()];
				inviteRebateItemContext.ContectText = DataSingleton<LocalizationMgr>.instance.GetValue("connect_tell");
				string text2 = rewardsByType[i][PageFriendInviteKey.times.ToString()];
				// An empty or "0" times value means no limit.
				if (string.IsNullOrEmpty(text2) || text2.Equals("0"))
				{
					inviteRebateItemContext.LimitGetTime = "已有[cf3535]0[-]个好友达成（不限人数）";
				}
				else
				{
					inviteRebateItemContext.LimitGetTime = "未达成";
				}
				inviteRebateItemContext.id = rewardsByType[i][PageFriendInviteKey.ID.ToString()];
				inviteRebateItemContext.State = RebateItemState.Ing;
				list.Add(inviteRebateItemContext);
			}
		}
		else if (int.Parse(functionId) > 2)
		{
			for (int j = 0; j < rewardsByType.Count; j++)
			{
				InviteRebateItemContext inviteRebateItemContext2 = new InviteRebateItemContext();
				inviteRebateItemContext2.Amuont = rewardsByType[j][PageFriendInviteKey.description.ToString()];
				inviteRebateItemContext2.RewardIcon = "iconHQ_09";
				string text3 = rewardsByType[j][PageFriendInviteKey.times.ToString()];
				if (string.IsNullOrEmpty(text3) || text3.Equals("0"))
				{
					inviteRebateItemContext2.LimitGetTime = "已领0次(不限次数)";
				}
				else
				{
					inviteRebateItemContext2.LimitGetTime = "已领0次(限领" + text3 + "次)";
				}
				inviteRebateItemContext2.State = RebateItemState.Ing;
				string text4 = rewardsByType[j][PageFriendInviteKey.reward.ToString()];
				// A co-op reward has the form "cid&amount", with several joined by ';'. Each part
				// must contain '&', or index 1 throws.
				if (text4.Contains(";"))
				{
					string[] array2 = text4.Split(';');
					for (int k = 0; k < array2.Length; k++)
					{
						BaseItemContext baseItemContext = new BaseItemContext();
						string[] array3 = array2[k].Split('&');
						baseItemContext.CID = array3[0];
						// Only rewards from a multi-item list get the press tooltip. A single
						// reward has no press handler.
						baseItemContext.press = delegate(BaseItemContext innerBic)
						{
							MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, innerBic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
						};
						baseItemContext.Amount = array3[1];
						baseItemContext.IsShow = true;
						inviteRebateItemContext2.RewardItems.Add(baseItemContext);
					}
				}
				else
				{
					BaseItemContext baseItemContext2 = new BaseItemContext();
					string[] array4 = text4.Split('&');
					baseItemContext2.CID = array4[0];
					baseItemContext2.Amount = array4[1];
					baseItemContext2.IsShow = true;
					inviteRebateItemContext2.RewardItems.Add(baseItemContext2);
				}
				inviteRebateItemContext2.id = rewardsByType[j][PageFriendInviteKey.ID.ToString()];
				list.Add(inviteRebateItemContext2);
			}
		}
		return list;
	}
}
