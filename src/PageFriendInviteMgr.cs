/*
 * Reads the friend-invite prize table and answers lookups over its rows for the invite pages.
 * InitData loads the table into the inherited idDataDic, and every query then scans all rows,
 * matching on a column value rather than on the dictionary key. GetRewardsByType and
 * GetRewardsById copy nine named columns of matching rows into new dictionaries.
 * GetRewardsByFunctionId turns the rows for one functionId into InviteRebateItemContext view
 * items, and their shape depends on whether the functionId is at most 2.
 */
using System;
using System.Collections.Generic;

public class PageFriendInviteMgr : DataSingleton<PageFriendInviteMgr>
{
	/// <summary>
	/// Base initialisation runs first, then the table rows are loaded. Every query below reads
	/// idDataDic, so this must have run before any of them is called.
	/// </summary>
	public override void InitData()
	{
		base.InitData();
		LoadDataSyn("type_friendprize.txt");
	}

	/// <summary>
	/// Returns a copy of each row whose functionId column equals functionId, compared as an ordinal
	/// string, in idDataDic enumeration order. It returns an empty list when nothing matches.
	/// Editing the returned dictionaries leaves idDataDic unchanged.
	/// </summary>
	public List<Dictionary<string, string>> GetRewardsByType(string functionId)
	{
		List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
		foreach (string key in idDataDic.Keys)
		{
			if (idDataDic[key][PageFriendInviteKey.functionId.ToString()].Equals(functionId))
			{
				Dictionary<string, string> row = new Dictionary<string, string>();
				row.Add(PageFriendInviteKey.ID.ToString(), idDataDic[key][PageFriendInviteKey.ID.ToString()]);
				row.Add(PageFriendInviteKey.description.ToString(), idDataDic[key][PageFriendInviteKey.description.ToString()]);
				row.Add(PageFriendInviteKey.functionId.ToString(), idDataDic[key][PageFriendInviteKey.functionId.ToString()]);
				row.Add(PageFriendInviteKey.number.ToString(), idDataDic[key][PageFriendInviteKey.number.ToString()]);
				row.Add(PageFriendInviteKey.numberlimit.ToString(), idDataDic[key][PageFriendInviteKey.numberlimit.ToString()]);
				row.Add(PageFriendInviteKey.page.ToString(), idDataDic[key][PageFriendInviteKey.page.ToString()]);
				row.Add(PageFriendInviteKey.reward.ToString(), idDataDic[key][PageFriendInviteKey.reward.ToString()]);
				row.Add(PageFriendInviteKey.tab.ToString(), idDataDic[key][PageFriendInviteKey.tab.ToString()]);
				row.Add(PageFriendInviteKey.times.ToString(), idDataDic[key][PageFriendInviteKey.times.ToString()]);
				rows.Add(row);
			}
		}
		return rows;
	}

	/// <summary>
	/// Makes the same nine-column copy as GetRewardsByType, but into one dictionary, for the row
	/// whose ID column equals id. With no match the dictionary comes back empty, not null.
	/// </summary>
	public Dictionary<string, string> GetRewardsById(string id)
	{
		Dictionary<string, string> row = new Dictionary<string, string>();
		foreach (string key in idDataDic.Keys)
		{
			if (idDataDic[key][PageFriendInviteKey.ID.ToString()].Equals(id))
			{
				row.Add(PageFriendInviteKey.ID.ToString(), idDataDic[key][PageFriendInviteKey.ID.ToString()]);
				row.Add(PageFriendInviteKey.description.ToString(), idDataDic[key][PageFriendInviteKey.description.ToString()]);
				row.Add(PageFriendInviteKey.functionId.ToString(), idDataDic[key][PageFriendInviteKey.functionId.ToString()]);
				row.Add(PageFriendInviteKey.number.ToString(), idDataDic[key][PageFriendInviteKey.number.ToString()]);
				row.Add(PageFriendInviteKey.numberlimit.ToString(), idDataDic[key][PageFriendInviteKey.numberlimit.ToString()]);
				row.Add(PageFriendInviteKey.page.ToString(), idDataDic[key][PageFriendInviteKey.page.ToString()]);
				row.Add(PageFriendInviteKey.reward.ToString(), idDataDic[key][PageFriendInviteKey.reward.ToString()]);
				row.Add(PageFriendInviteKey.tab.ToString(), idDataDic[key][PageFriendInviteKey.tab.ToString()]);
				row.Add(PageFriendInviteKey.times.ToString(), idDataDic[key][PageFriendInviteKey.times.ToString()]);
			}
		}
		return row;
	}

	/// <summary>
	/// Builds a map from functionId to tab text for the rows on the given page. Only the first row
	/// seen for each functionId supplies the tab text. For example, rows (fn 3, tab A), (fn 3, tab
	/// B) and (fn 4, tab C), seen in that order, give {3: A, 4: C}. seenFunctionIds keeps a
	/// repeated functionId from reaching Add, which would throw on a duplicate key.
	/// </summary>
	public Dictionary<string, string> GetTabsNameByPage(string page)
	{
		List<string> seenFunctionIds = new List<string>();
		Dictionary<string, string> tabNames = new Dictionary<string, string>();
		foreach (string key in idDataDic.Keys)
		{
			if (!idDataDic[key][PageFriendInviteKey.page.ToString()].Equals(page))
			{
				continue;
			}
			string functionId = idDataDic[key][PageFriendInviteKey.functionId.ToString()];
			if (!seenFunctionIds.Contains(functionId))
			{
				tabNames.Add(functionId, idDataDic[key][PageFriendInviteKey.tab.ToString()]);
				seenFunctionIds.Add(idDataDic[key][PageFriendInviteKey.functionId.ToString()]);
			}
		}
		return tabNames;
	}

	/// <summary>
	/// Stops at the first row whose ID column equals id. It returns an empty string when no row
	/// matches.
	/// </summary>
	public string GetFunctionIdById(string id)
	{
		string functionId = string.Empty;
		foreach (string key in idDataDic.Keys)
		{
			if (idDataDic[key][PageFriendInviteKey.ID.ToString()].Equals(id))
			{
				functionId = idDataDic[key][PageFriendInviteKey.functionId.ToString()];
				break;
			}
		}
		return functionId;
	}

	/// <summary>
	/// Builds view items for one functionId. int.Parse throws FormatException if functionId is not
	/// numeric. Values up to 2 produce card-style items, and values above 2 produce items holding a
	/// list of reward entries. The else-if test is always true once the first test has failed.
	/// </summary>
	public List<InviteRebateItemContext> GetRewardsByFunctionId(string functionId)
	{
		List<Dictionary<string, string>> rewardsByType = DataSingleton<PageFriendInviteMgr>.instance.GetRewardsByType(functionId);
		List<InviteRebateItemContext> itemContexts = new List<InviteRebateItemContext>();
		if (int.Parse(functionId) <= 2)
		{
			for (int i = 0; i < rewardsByType.Count; i++)
			{
				InviteRebateItemContext inviteRebateItemContext = new InviteRebateItemContext();
				// This default icon is kept when the reward column has no '&'. With reward
				// "card&50", the icon becomes "card", RMbCount becomes "50", and Index is "50"
				// followed by a fixed text suffix.
				inviteRebateItemContext.RewardIcon = "iconHQ_09";
				string reward = rewardsByType[i][PageFriendInviteKey.reward.ToString()];
				if (reward.Contains("&"))
				{
					string[] rewardParts = reward.Split('&');
					inviteRebateItemContext.RewardIcon = rewardParts[0];
					inviteRebateItemContext.Index = rewardParts[1] + "元超值购物卡";
					inviteRebateItemContext.RMbCount = rewardParts[1];
				}
				inviteRebateItemContext.Descri = rewardsByType[i][PageFriendInviteKey.description.ToString()];
				inviteRebateItemContext.ContectText = DataSingleton<LocalizationMgr>.instance.GetValue("connect_tell");
				string times = rewardsByType[i][PageFriendInviteKey.times.ToString()];
				// An empty or "0" times column gets the unlimited label. Any other value gets a
				// fixed not-reached label, which does not include the times value.
				if (string.IsNullOrEmpty(times) || times.Equals("0"))
				{
					inviteRebateItemContext.LimitGetTime = "已有[cf3535]0[-]个好友达成（不限人数）";
				}
				else
				{
					inviteRebateItemContext.LimitGetTime = "未达成";
				}
				inviteRebateItemContext.id = rewardsByType[i][PageFriendInviteKey.ID.ToString()];
				// Every item in both branches starts in the Ing state.
				inviteRebateItemContext.State = RebateItemState.Ing;
				itemContexts.Add(inviteRebateItemContext);
			}
		}
		else if (int.Parse(functionId) > 2)
		{
			for (int j = 0; j < rewardsByType.Count; j++)
			{
				InviteRebateItemContext coopItemContext = new InviteRebateItemContext();
				coopItemContext.Amuont = rewardsByType[j][PageFriendInviteKey.description.ToString()];
				coopItemContext.RewardIcon = "iconHQ_09";
				string times = rewardsByType[j][PageFriendInviteKey.times.ToString()];
				// Times "5" yields a label with a claimed count fixed at 0 and a limit of 5. An
				// empty or "0" value yields the unlimited label instead.
				if (string.IsNullOrEmpty(times) || times.Equals("0"))
				{
					coopItemContext.LimitGetTime = "已领0次(不限次数)";
				}
				else
				{
					coopItemContext.LimitGetTime = "已领0次(限领" + times + "次)";
				}
				coopItemContext.State = RebateItemState.Ing;
				string reward = rewardsByType[j][PageFriendInviteKey.reward.ToString()];
				// Entries are separated by ';' and each is written as cid&amount. For example,
				// "100&3;200&5" gives two items: CID 100 with amount 3, and CID 200 with amount 5.
				// Each entry must contain '&', because entryParts[1] is read.
				if (reward.Contains(";"))
				{
					string[] rewardEntries = reward.Split(';');
					for (int k = 0; k < rewardEntries.Length; k++)
					{
						BaseItemContext baseItemContext = new BaseItemContext();
						string[] entryParts = rewardEntries[k].Split('&');
						baseItemContext.CID = entryParts[0];
						// Pressing the item shows a tip above it for its CID. The delegate reads
						// the item passed in, not the loop variables.
						baseItemContext.press = delegate(BaseItemContext innerBic)
						{
							MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, innerBic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
						};
						baseItemContext.Amount = entryParts[1];
						baseItemContext.IsShow = true;
						coopItemContext.RewardItems.Add(baseItemContext);
					}
				}
				else
				{
					// A reward with no ';' is treated as a single cid&amount entry. The item built
					// here gets no press delegate.
					BaseItemContext baseItemContext = new BaseItemContext();
					string[] entryParts = reward.Split('&');
					baseItemContext.CID = entryParts[0];
					baseItemContext.Amount = entryParts[1];
					baseItemContext.IsShow = true;
					coopItemContext.RewardItems.Add(baseItemContext);
				}
				coopItemContext.id = rewardsByType[j][PageFriendInviteKey.ID.ToString()];
				itemContexts.Add(coopItemContext);
			}
		}
		return itemContexts;
	}
}
