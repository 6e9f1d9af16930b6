/*
 * Drives the friend-invite page. A tab strip switches between an invite-code panel, a "game
 * together" reward list and, when the activity table enables it, an invite-rebate list, all held
 * as sub-contexts of a PageFriendInviteContext owned by MainPageMgr. Tab and button clicks send
 * HTTP requests, and results come back as PageInviteModel broadcasts on "RefreshFriendInvite",
 * which update the code panel and, by cmd, rebuild a reward list. A rebuild gives each table row a
 * state and label from the server's pending and taken counts, sorts the rows, clears the red point
 * when nothing is claimable and copies the rows into the bound collection from a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PageFriendInvite : TweenPage
{
	/// <summary>
	/// Init binds tab indexes 0, 1 and 2 to InputCDKView, GameTogether and InviteRebate, so
	/// reordering these strings swaps the labels without moving the handlers.
	/// </summary>
	private string[] leftTitle = new string[3]
	{
		"我的邀请码",
		"游戏共战",
		"邀请返利"
	};

	/// <summary>
	/// Used instead of leftTitle when the rebate switch is off, which drops the third tab.
	/// </summary>
	private string[] leftTitle01 = new string[2]
	{
		"我的邀请码",
		"游戏共战"
	};

	private PageFriendInviteContext context;

	public NguiItemDataContext view;

	public UIInput inputCdkView;

	/// <summary>
	/// Kept from the latest model so that InputCdkOk can refuse the player's own code.
	/// </summary>
	private string myInvitedCode;

	public UIScrollView inviteFriendView;

	public UIScrollView gameToghterView;

	private Dictionary<string, string> gameTogetherTitles;

	private Dictionary<string, string> inviteRebateTitles;

	/// <summary>
	/// Set on the first bring-in and cleared on bring-out, so every reopening starts on the first
	/// tab again.
	/// </summary>
	private bool isOpen;

	protected override void Awake()
	{
		base.Awake();
		// Registering first lets context callbacks such as InviteBtnContext.GameTogetherView reach
		// this page through MainPageMgr.
		MonoSingleton<MainPageMgr>.instance.Context.pageFriendInvite = this;
		context = MonoSingleton<MainPageMgr>.instance.Context.pageFriendInviteContext;
		// Three separate instances of one context type back the rebate list, the together list and
		// the code panel. Each instance uses only the fields its panel binds.
		context.PageFriendInviteRebateCtx = new PageFriendInviteRebateContext();
		context.PageFriendTogetherCtx = new PageFriendInviteRebateContext();
		context.PageInputCDKCtx = new PageFriendInviteRebateContext();
		context.PageInputCDKCtx.Destri = "邀请好友加入游戏,并肩作战领大奖!";
		context.PageInputCDKCtx.Time = "活动时间:永久";
		context.PageInputCDKCtx.IsShowInputView = true;
		Messenger<PageInviteModel>.AddListener("RefreshFriendInvite", RefreshFriendInvite);
		// The keys are function IDs held as strings. RefreshTitle turns page "1" into the rebate
		// buttons and page "2" into the together buttons.
		gameTogetherTitles = DataSingleton<PageFriendInviteMgr>.instance.GetTabsNameByPage("2");
		inviteRebateTitles = DataSingleton<PageFriendInviteMgr>.instance.GetTabsNameByPage("1");
		Init();
		// The rule text stores its line breaks as '|'.
		context.InfoText = MonoSingleton<FirstInitData>.instance.ConfigDatas["friendinviteRule.txt"].ToString().Replace('|', '\n');
		context.IsShowInfo = false;
		RefreshTitle();
	}

	private void Init()
	{
		string rebateSwitch = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName("44", PayActivityKey.extraParam);
		context.Title = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName("44", PayActivityKey.name);
		string[] tabTitles = null;
		// Only an extraParam of exactly "1" in activity row "44" adds the third, rebate tab.
		tabTitles = ((!(rebateSwitch == "1")) ? leftTitle01 : leftTitle);
		tabButtons = new List<TabButtonInfo>();
		for (int i = 0; i < tabTitles.Length; i++)
		{
			TabButtonInfo tabButtonInfo = new TabButtonInfo();
			tabButtonInfo.buttonName = tabTitles[i];
			switch (i)
			{
			case 0:
			{
				// NGUI's EventDelegate looks up the handler by method name, so renaming
				// InputCDKView, GameTogether or InviteRebate unbinds the tab.
				EventDelegate eventDelegate3 = new EventDelegate(this, "InputCDKView");
				tabButtonInfo.eventDelegate = eventDelegate3;
				tabButtonInfo.buttonIcon = "teb_icon024";
				break;
			}
			case 2:
			{
				EventDelegate eventDelegate2 = new EventDelegate(this, "InviteRebate");
				tabButtonInfo.eventDelegate = eventDelegate2;
				tabButtonInfo.buttonIcon = "teb_icon027";
				break;
			}
			case 1:
			{
				EventDelegate eventDelegate = new EventDelegate(this, "GameTogether");
				tabButtonInfo.eventDelegate = eventDelegate;
				tabButtonInfo.buttonIcon = "teb_icon021";
				// The together tab's red point is tested against IDs 79 to 82, which are the
				// values GetId returns for function IDs "3" to "6".
				tabButtonInfo.redPointData = new RedPointData();
				tabButtonInfo.redPointData.methodName = "IsShowActivityRedPointInIDs";
				tabButtonInfo.redPointData.methodParams = new string[1] { "79,80,81,82" };
				break;
			}
			}
			tabButtons.Add(tabButtonInfo);
		}
		CreateTab();
	}

	private void OnDestroy()
	{
		Messenger<PageInviteModel>.RemoveListener("RefreshFriendInvite", RefreshFriendInvite);
	}

	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		if (!isOpen)
		{
			// Clicking the first tab button keeps the strip's highlight in step with the panel
			// that InputCDKView shows.
			tabButtons[0].tabButton.OnClick();
			InputCDKView();
			isOpen = true;
		}
	}

	protected override void OnBringOut()
	{
		base.OnBringOut();
		isOpen = false;
	}

	private void RefreshTitle()
	{
		// Buttons are built only while the rebate list is empty, so calling this again adds no
		// duplicates.
		if (context.PageFriendInviteRebateCtx.LeftBtns.Count == 0)
		{
			context.PageFriendInviteRebateCtx.LeftBtns.Clear();
			context.PageFriendTogetherCtx.LeftBtns.Clear();
			int buttonIndex = 0;
			foreach (string key in inviteRebateTitles.Keys)
			{
				// Incremented before use, so button indexes start at 1. SetSelect's callers
				// subtract 1 from them.
				buttonIndex++;
				InviteBtnContext inviteBtnContext = new InviteBtnContext();
				inviteBtnContext.Name = inviteRebateTitles[key];
				inviteBtnContext.functionId = int.Parse(key);
				inviteBtnContext.index = buttonIndex;
				inviteBtnContext.IsSelect = false;
				inviteBtnContext.RedPointId = GetId(key);
				context.PageFriendInviteRebateCtx.LeftBtns.Add(inviteBtnContext);
			}
			buttonIndex = 0;
			foreach (string key2 in gameTogetherTitles.Keys)
			{
				buttonIndex++;
				InviteBtnContext inviteBtnContext2 = new InviteBtnContext();
				inviteBtnContext2.Name = gameTogetherTitles[key2];
				inviteBtnContext2.functionId = int.Parse(key2);
				inviteBtnContext2.index = buttonIndex;
				inviteBtnContext2.IsSelect = false;
				inviteBtnContext2.RedPointId = GetId(key2);
				context.PageFriendTogetherCtx.LeftBtns.Add(inviteBtnContext2);
			}
		}
	}

	/// <summary>
	/// Maps function IDs "1" to "6" onto 77 to 82; for example, "4" gives 80. Any other string
	/// gives 0.
	/// </summary>
	public int GetId(string functionId)
	{
		switch (functionId)
		{
		case "1":
			return 77;
		case "2":
			return 78;
		case "3":
			return 79;
		case "4":
			return 80;
		case "5":
			return 81;
		case "6":
			return 82;
		default:
			return 0;
		}
	}

	public override void OnClickBack()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageFriendInvite(false);
	}

	public void InviteRebate()
	{
		// State 1 goes with this panel, 2 with GameTogether and 3 with InputCDKView.
		context.State = 1;
		context.PageFriendInviteRebateCtx.IsShow = true;
		context.PageFriendTogetherCtx.IsShow = false;
		context.PageInputCDKCtx.IsShow = false;
		InviteRebateView(1, 1);
	}

	/// <summary>
	/// Selects the entry at the zero-based index and clears all the others. An index outside the
	/// list clears every entry.
	/// </summary>
	private void SetSelect(EZData.Collection<InviteBtnContext> list, int index)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (i == index)
			{
				list.GetItem(i).IsSelect = true;
			}
			else
			{
				list.GetItem(i).IsSelect = false;
			}
		}
	}

	/// <summary>
	/// The code panel is updated on every message, whatever its cmd. A used code replaces the entry
	/// box with the code and its owner, and an empty usedCount is shown as 0.
	/// </summary>
	private void RefreshFriendInvite(PageInviteModel model)
	{
		if (!string.IsNullOrEmpty(model.invitedCode))
		{
			context.PageInputCDKCtx.CDK = model.invitedCode;
			myInvitedCode = model.invitedCode;
		}
		if (!string.IsNullOrEmpty(model.usedInvitedCode))
		{
			context.PageInputCDKCtx.GetCdkWanted = "已使用邀请码:[cf3535]" + model.usedInvitedCode + "[-]\n邀请码所属玩家:[cf3535]" + model.targetNickname + "[-]";
			context.PageInputCDKCtx.IsShowInputView = false;
		}
		else
		{
			context.PageInputCDKCtx.GetCdkWanted = "填写好友邀请码,领取开局奖励!";
			context.PageInputCDKCtx.IsShowInputView = true;
		}
		if (string.IsNullOrEmpty(model.usedCount))
		{
			context.PageInputCDKCtx.UserCount = "已有[cf3535]0[-]位好友使用~";
		}
		else
		{
			context.PageInputCDKCtx.UserCount = "已有[cf3535]" + model.usedCount + "[-]位好友使用~";
		}
		// Any cmd other than "1", "2" or "3" changes only the code panel.
		switch (model.cmd)
		{
		case "1":
			RefreshRewards(model);
			break;
		case "2":
			UseInviteCdkCallBack(model);
			break;
		case "3":
			GetInviteRewardCallBack(model);
			break;
		}
	}

	private void RefreshRewards(PageInviteModel model)
	{
		// Without a function ID or any records, ReadTableData shows the table rows with no
		// progress.
		if (!string.IsNullOrEmpty(model.functionId) && model.rewardsRecords != null && model.rewardsRecords.Count != 0)
		{
			bool hasPendingClaim = false;
			PageFriendInviteRebateContext pageFriendInviteRebateContext = null;
			int funcId = int.Parse(model.functionId);
			// IDs up to 2 belong to the rebate list and 3 to 6 to the together list. HintItem uses
			// the same split.
			if (funcId <= 2)
			{
				pageFriendInviteRebateContext = context.PageFriendInviteRebateCtx;
			}
			else if (funcId > 2 && funcId <= 6)
			{
				pageFriendInviteRebateContext = context.PageFriendTogetherCtx;
			}
			List<InviteRebateItemContext> rewardsByFunctionId = DataSingleton<PageFriendInviteMgr>.instance.GetRewardsByFunctionId(model.functionId);
			for (int i = 0; i < rewardsByFunctionId.Count; i++)
			{
				string iD = rewardsByFunctionId[i].id;
				// Every table row is shown, but only rows with a server record get a new state and
				// label.
				rewardsByFunctionId[i].IsShow = true;
				if (model.rewardsRecords.ContainsKey(iD))
				{
					InviteRebateItemContext inviteRebateItemContext = rewardsByFunctionId[i];
					Dictionary<string, string> rewardsById = DataSingleton<PageFriendInviteMgr>.instance.GetRewardsById(iD);
					// A record with no comma makes record[1] throw.
					string[] record = model.rewardsRecords[iD].ToString().Split(',');
					string pendingCount = record[0];
					string takenCount = record[1];
					string limitTimes = rewardsById[PageFriendInviteKey.times.ToString()];
					if (funcId <= 2)
					{
						// For rebate rows, a limit of "0" means no limit, and the label counts
						// achieving friends. Otherwise the row reads as achieved when a claim is
						// pending or the limit is used up.
						if (limitTimes == "0")
						{
							inviteRebateItemContext.LimitGetTime = ((int.Parse(pendingCount) <= 0) ? "已有[cf3535]0[-]个好友达成（不限人数）" : ("已有[cf3535]" + pendingCount + "[-]个好友达成（不限人数）"));
						}
						else if (int.Parse(pendingCount) > 0)
						{
							inviteRebateItemContext.LimitGetTime = "[54FF9F]达成[-]";
						}
						else if (limitTimes != "0" && int.Parse(limitTimes) - int.Parse(takenCount) <= 0)
						{
							inviteRebateItemContext.LimitGetTime = "[54FF9F]达成[-]";
						}
						else
						{
							inviteRebateItemContext.LimitGetTime = "未达成";
						}
					}
					else if (funcId > 2 && funcId <= 6)
					{
						// Together rows always show the taken count, plus the limit unless it is
						// "0".
						if (limitTimes == "0")
						{
							inviteRebateItemContext.LimitGetTime = "已领" + takenCount + "次(不限次数)";
						}
						else
						{
							inviteRebateItemContext.LimitGetTime = "已领" + takenCount + "次(限领" + limitTimes + "次)";
						}
					}
					// Any pending claim puts the row in Complete. This also sets hasPendingClaim, which keeps
					// the red point alive.
					if (int.Parse(pendingCount) > 0)
					{
						inviteRebateItemContext.State = RebateItemState.Complete;
						hasPendingClaim = true;
					}
					else if (limitTimes != "0" && int.Parse(limitTimes) - int.Parse(takenCount) <= 0)
					{
						inviteRebateItemContext.State = RebateItemState.Received;
					}
					else
					{
						inviteRebateItemContext.State = RebateItemState.Ing;
					}
				}
			}
			// Sorting runs after every state is set, because CompareRewards orders by State first.
			rewardsByFunctionId.Sort(CompareRewards);
			if (!hasPendingClaim)
			{
				RemoveRedPoint(model.functionId);
				Debug.Log("移除:" + model.functionId);
			}
			StartCoroutine(DelayCopy(rewardsByFunctionId, pageFriendInviteRebateContext.InviteRebateItems));
		}
		else
		{
			ReadTableData(model.functionId);
			Debug.Log("从未领取过奖励");
		}
	}

	/// <summary>
	/// Reuses the bound collection's entries instead of rebuilding it. Surplus entries are hidden,
	/// existing entries receive the new row through Copy, and missing ones are added. For example,
	/// with 5 bound entries and 3 rows, entries 4 and 3 are hidden and entries 0 to 2 are
	/// overwritten.
	/// </summary>
	private IEnumerator DelayCopy(List<InviteRebateItemContext> list, EZData.Collection<InviteRebateItemContext> sourse)
	{
		if (sourse.Count > list.Count)
		{
			for (int i2 = sourse.Count - 1; i2 > list.Count - 1; i2--)
			{
				sourse.GetItem(i2).IsShow = false;
			}
		}
		for (int j = 0; j < list.Count; j++)
		{
			list[j].IsShow = true;
			if (j > sourse.Count - 1)
			{
				// The added entries are the row objects themselves, not copies.
				sourse.Add(list[j]);
			}
			else
			{
				sourse.GetItem(j).Copy(list[j]);
			}
		}
		// Waiting one frame lets the grids lay out the new rows before both scroll views reset.
		yield return null;
		inviteFriendView.ResetPosition();
		gameToghterView.ResetPosition();
	}

	private int GetByIndexById(EZData.Collection<InviteRebateItemContext> list, string id)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list.GetItem(i).id == id)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Orders by State ascending, then by id compared as an integer. This puts "9" before "10",
	/// which a string comparison would not.
	/// </summary>
	private int CompareRewards(InviteRebateItemContext iri1, InviteRebateItemContext iri2)
	{
		if (iri1.State < iri2.State)
		{
			return -1;
		}
		if (iri1.State > iri2.State)
		{
			return 1;
		}
		if (int.Parse(iri1.id) > int.Parse(iri2.id))
		{
			return 1;
		}
		if (int.Parse(iri1.id) < int.Parse(iri2.id))
		{
			return -1;
		}
		return 0;
	}

	private void UseInviteCdkCallBack(PageInviteModel model)
	{
	}

	/// <summary>
	/// Claim results run the same refresh as a cmd "1" message, so states and the red point update
	/// after a claim.
	/// </summary>
	private void GetInviteRewardCallBack(PageInviteModel model)
	{
		RefreshRewards(model);
	}

	private void ReadTableData(string functionId)
	{
		List<InviteRebateItemContext> rewardsByFunctionId = DataSingleton<PageFriendInviteMgr>.instance.GetRewardsByFunctionId(functionId);
		PageFriendInviteRebateContext pageFriendInviteRebateContext = null;
		// Unlike in RefreshRewards, any ID above 2 goes to the together list here.
		if (int.Parse(functionId) <= 2)
		{
			pageFriendInviteRebateContext = context.PageFriendInviteRebateCtx;
		}
		else if (int.Parse(functionId) > 2)
		{
			pageFriendInviteRebateContext = context.PageFriendTogetherCtx;
		}
		for (int i = 0; i < rewardsByFunctionId.Count; i++)
		{
			rewardsByFunctionId[i].IsShow = true;
		}
		StartCoroutine(DelayCopy(rewardsByFunctionId, pageFriendInviteRebateContext.InviteRebateItems));
	}

	public void GameTogether()
	{
		context.State = 2;
		context.PageFriendInviteRebateCtx.IsShow = false;
		context.PageFriendTogetherCtx.IsShow = true;
		context.PageInputCDKCtx.IsShow = false;
		// Selects the first left button and requests function 3.
		GameTogeterView(1, 3);
	}

	public void InputCDKView()
	{
		context.State = 3;
		context.PageFriendInviteRebateCtx.IsShow = false;
		context.PageFriendTogetherCtx.IsShow = false;
		context.PageInputCDKCtx.IsShow = true;
	}

	/// <summary>
	/// index is the button's 1-based index, and request "12201" carries only functionId.
	/// </summary>
	public void GameTogeterView(int index, int functionId)
	{
		SetSelect(context.PageFriendTogetherCtx.LeftBtns, index - 1);
		Dictionary<string, object> sendData = new Dictionary<string, object>();
		sendData.Add("functionId", functionId);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("12201", sendData, true);
	}

	public void InviteRebateView(int index, int functionId)
	{
		SetSelect(context.PageFriendInviteRebateCtx.LeftBtns, index - 1);
		Dictionary<string, object> sendData = new Dictionary<string, object>();
		sendData.Add("functionId", functionId);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("12201", sendData, true);
	}

	private void HintItem(int functionId)
	{
		PageFriendInviteRebateContext pageFriendInviteRebateContext = null;
		if (functionId <= 2)
		{
			pageFriendInviteRebateContext = context.PageFriendInviteRebateCtx;
		}
		else if (functionId > 2 && functionId <= 6)
		{
			pageFriendInviteRebateContext = context.PageFriendTogetherCtx;
		}
		for (int i = 0; i < pageFriendInviteRebateContext.InviteRebateItems.Count; i++)
		{
			pageFriendInviteRebateContext.InviteRebateItems.GetItem(i).IsShow = false;
		}
	}

	public void InputCdkOk()
	{
		if (string.IsNullOrEmpty(inputCdkView.value))
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip("请输入有效字符");
			return;
		}
		// Refuses the player's own code before any request is sent.
		if (inputCdkView.value.Equals(myInvitedCode))
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("my_cdk_code"));
			return;
		}
		Dictionary<string, object> requestParams = new Dictionary<string, object>();
		requestParams.Add("code", inputCdkView.value);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("12203", requestParams, true);
		inputCdkView.value = string.Empty;
	}

	public void GetReward(string id)
	{
		Dictionary<string, object> requestParams = new Dictionary<string, object>();
		// The function ID is looked up from the reward ID, so the request names both.
		requestParams.Add("functionId", DataSingleton<PageFriendInviteMgr>.instance.GetFunctionIdById(id));
		requestParams.Add("rewardId", id);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("12202", requestParams, true);
	}

	private void RemoveRedPoint(string functionId)
	{
		string redPointId = string.Empty;
		// GetId returns an int, so this string is never empty. An unknown ID gives "0", and the
		// removal runs only if that ID is present.
		redPointId = GetId(functionId) + string.Empty;
		if (!string.IsNullOrEmpty(redPointId) && DataSingleton<UserMgr>.instance.redPointIDs.Contains(int.Parse(redPointId)))
		{
			DataSingleton<UserMgr>.instance.redPointIDs.Remove(int.Parse(redPointId));
			// Removes the ID from UserMgr's shared list, then broadcasts so that other red points
			// redraw.
			Messenger.Broadcast("RefreshRedPoints");
			Debug.Log("移除:" + redPointId);
		}
	}

	public void OpenInfo()
	{
		context.IsShowInfo = true;
	}
}
