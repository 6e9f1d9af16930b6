/*
 * Drives the team-buy page: three purchase tiers are built from TeamBuyMgr config at startup, then
 * server pushes on "GetTeamBuyData" fill in state, buyer counts and claim states.
 * PageTeamBuyContext holds every value the UI binds to, and PageTeamBuy writes into it. The
 * selected tier, curItem, is the shared state: SetCurViewInfo reads it for the buy panel,
 * SetRewards rebuilds the tier reward strip, and the progress bar compares its buyer count against
 * maxGetPeople. SetRewards must run for a tier before its progress is computed, because it is what
 * sets maxGetPeople.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EZData;

/// <summary>
/// Bindable view model for the team-buy page; each Property or Collection here is read by the UI,
/// and PageTeamBuy is the only writer shown.
/// </summary>
public class PageTeamBuyContext : Context
{

	readonly Property<string> _privateRuleProperty = new Property<string>();
	readonly Property<string> _privateOpenTimeProperty = new Property<string>();
	readonly Collection<TeamBuyItem> _privateItems = new Collection<TeamBuyItem>();
	readonly Collection<BaseItemContext> _privateCurBuyReward = new Collection<BaseItemContext>();
	readonly Collection<TeamBuyRewardItem> _privateRewards = new Collection<TeamBuyRewardItem>();
	readonly Property<float> _privateProgressProperty = new Property<float>();
	readonly Property<string> _privateProgressDisProperty = new Property<string>();
	readonly Property<string> _privateDescribeProperty = new Property<string>();
	readonly Property<string> _privateBuyPopNumTitleProperty = new Property<string>();
	readonly Property<string> _privateBuyMoneyProperty = new Property<string>();
	readonly Collection<BaseItemContext> _privateRewardsList = new Collection<BaseItemContext>();
	readonly Property<string> _privateGetRewardTitleProperty = new Property<string>();
	readonly Property<string> _privateBuyTitleProperty = new Property<string>();
	readonly Property<bool> _privateCanBuyProperty = new Property<bool>();

	public Property<string> RuleProperty
	{
		get { return _privateRuleProperty; }
	}

	public string Rule
	{
		get { return RuleProperty.GetValue(); }
		set { RuleProperty.SetValue(value); }
	}

	public Property<string> OpenTimeProperty
	{
		get { return _privateOpenTimeProperty; }
	}

	public string OpenTime
	{
		get { return OpenTimeProperty.GetValue(); }
		set { OpenTimeProperty.SetValue(value); }
	}

	public Collection<TeamBuyItem> Items
	{
		get { return _privateItems; }
	}

	public Collection<BaseItemContext> CurBuyReward
	{
		get { return _privateCurBuyReward; }
	}

	public Collection<TeamBuyRewardItem> Rewards
	{
		get { return _privateRewards; }
	}

	public Property<float> ProgressProperty
	{
		get { return _privateProgressProperty; }
	}

	public float Progress
	{
		get { return ProgressProperty.GetValue(); }
		set { ProgressProperty.SetValue(value); }
	}

	public Property<string> ProgressDisProperty
	{
		get { return _privateProgressDisProperty; }
	}

	public string ProgressDis
	{
		get { return ProgressDisProperty.GetValue(); }
		set { ProgressDisProperty.SetValue(value); }
	}

	public Property<string> DescribeProperty
	{
		get { return _privateDescribeProperty; }
	}

	public string Describe
	{
		get { return DescribeProperty.GetValue(); }
		set { DescribeProperty.SetValue(value); }
	}

	public Property<string> BuyPopNumTitleProperty
	{
		get { return _privateBuyPopNumTitleProperty; }
	}

	public string BuyPopNumTitle
	{
		get { return BuyPopNumTitleProperty.GetValue(); }
		set { BuyPopNumTitleProperty.SetValue(value); }
	}

	public Property<string> BuyMoneyProperty
	{
		get { return _privateBuyMoneyProperty; }
	}

	public string BuyMoney
	{
		get { return BuyMoneyProperty.GetValue(); }
		set { BuyMoneyProperty.SetValue(value); }
	}

	public Collection<BaseItemContext> RewardsList
	{
		get { return _privateRewardsList; }
	}

	public Property<string> GetRewardTitleProperty
	{
		get { return _privateGetRewardTitleProperty; }
	}

	public string GetRewardTitle
	{
		get { return GetRewardTitleProperty.GetValue(); }
		set { GetRewardTitleProperty.SetValue(value); }
	}

	public Property<string> BuyTitleProperty
	{
		get { return _privateBuyTitleProperty; }
	}

	public string BuyTitle
	{
		get { return BuyTitleProperty.GetValue(); }
		set { BuyTitleProperty.SetValue(value); }
	}

	public Property<bool> CanBuyProperty
	{
		get { return _privateCanBuyProperty; }
	}

	public bool CanBuy
	{
		get { return CanBuyProperty.GetValue(); }
		set { CanBuyProperty.SetValue(value); }
	}

    /// <summary>
    /// Forwards the buy button to the page instance that PageTeamBuy.OnAwake registers on
    /// MainPageMgr, so it only works after that page has woken.
    /// </summary>
    public void OnClickBuy()
    {
        MonoSingleton<MainPageMgr>.instance.pageTeamBuy.OnCliCkBuy();
    }
}

public class PageTeamBuy : ChildTweenPage
{
    private PageTeamBuyContext context;
    /// <summary>
    /// Tier whose details fill the buy panel and progress bar; every refresh in this class reads
    /// it, so it must point at an entry of context.Items.
    /// </summary>
    private TeamBuyItem curItem;
    public override void OnPreBringIn()
    {

    }

    public override void OnAwake()
    {
        // Registering this page lets PageTeamBuyContext.OnClickBuy route back here.
        MonoSingleton<MainPageMgr>.instance.pageTeamBuy = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageTeamBuyContext;
        itemData.SetContext(context);
		// Builds exactly three tiers with ids "1", "2" and "3"; GetTeamBuyData later indexes them
		// by list position, so position i always holds id i+1.
		for (int i = 0; i < 3; i++)
		{
            TeamBuyItem tbi = new TeamBuyItem();
            tbi.id = (i + 1) + "";
            tbi.Title = DataSingleton<TeamBuyMgr>.instance._GetValueByPropertyName(tbi.id, TeamBuyKey.name);
            // int.Parse throws if the configured buy price is not a whole number, which would
            // abort the rest of OnAwake.
            tbi.DiamNum = int.Parse(DataSingleton<TeamBuyMgr>.instance._GetValueByPropertyName(tbi.id, TeamBuyKey.buydiam));
			context.Items.Add(tbi);
		}
		// Index 1 is the tier with id "2"; the first GetTeamBuyData that carries neither "diam"
		// nor "rewards" moves the selection to index 0 anyway.
		curItem = context.Items.GetItem(1);

        UserPayActivityData data = DataSingleton<UserPayActivityMgr>.instance.GetByID("18");
        // The activity description uses '|' as its line separator, so it is turned into real line
        // breaks for display.
        context.Describe = data.descrip.Replace("|","\n");
        // Paired with the RemoveListener in OnDestroy so a destroyed page no longer receives
        // pushes.
        Messenger<Dictionary<string, object>>.AddListener("GetTeamBuyData", GetTeamBuyData);
    }

    void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("GetTeamBuyData", GetTeamBuyData);
    }

    /// <summary>
    /// 点击切换item
    /// </summary>
    /// <param name="tbi"></param>

    public void OnClickItem(TeamBuyItem tbi)
    {
        // Matches by reference, so only the exact TeamBuyItem object held in context.Items is
        // selected; an object not in the list changes nothing.
        for (int i = 0; i < context.Items.Count; i++)
        {
            TeamBuyItem item = context.Items.GetItem(i);
            if (item == tbi)
            {
                curItem = item;
                context.Items.SelectItem(i);
                SetRewards(item);
                // Progress is clamped to 1, so 30 buyers against a threshold of 20 fills the bar
                // while ProgressDis still reads "30/20".
                context.Progress = Mathf.Min(1, ((float)item.curPeopleNum) / item.maxGetPeople);
                context.ProgressDis = string.Format("{0}/{1}", item.curPeopleNum, item.maxGetPeople);
                SetCurViewInfo();
            }
        }
    }

    void GetTeamBuyData(Dictionary<string, object> data)
    {
        // A push that carries "diam" or "rewards" follows a purchase or claim, so the current
        // selection is kept; any other push counts as the initial load.
        bool isInit = true;
        if (data.ContainsKey("diam"))
        {
            DataSingleton<UserMgr>.instance.UpdateUserProperty(data);
            isInit = false;
        }
        if (data.ContainsKey("rewards"))
        {
            Dictionary<string, object> dic = data["rewards"] as Dictionary<string, object>;
            DataSingleton<UserMgr>.instance.UpdateAndShowRewards(dic);
            isInit = false;
        }
        if (data.ContainsKey("startTime"))
        {
            // Dashes in both timestamps become slashes, so "2-1" and "2-7" show as "2/1~2/7";
            // "endTime" is read whenever "startTime" is present.
            context.OpenTime = string.Format("{0}~{1}", data["startTime"].ToString().Replace("-", "/"), data["endTime"].ToString()).Replace("-", "/");
        }

        // Entry i of the server list updates tier i, so the list must not hold more entries than
        // the three tiers built in OnAwake.
        List<object> list = data["list"] as List<object>;
        bool isUpdate = false;
        for (int i = 0; i < list.Count; i++)
        {
            Dictionary<string, object> dic = list[i] as Dictionary<string, object>;
            context.Items.GetItem(i).State = int.Parse(dic["state"].ToString());
            context.Items.GetItem(i).curPeopleNum = int.Parse(dic["buyNum"].ToString());
            context.Items.GetItem(i).BuyPeopleNum = DataSingleton<LocalizationMgr>.instance.GetValue("当前团购人数：{0}", context.Items.GetItem(i).curPeopleNum);
            Debug.Log("设置团购人数:" + context.Items.GetItem(i).BuyPeopleNum);
            context.Items.GetItem(i).fetchStates = dic["fetchState"].ToString();
            
            // fetchState is a comma-separated list of per-tier claim states; any '0' in it turns
            // on the red point, for example "1,0,2" shows it.
            if (context.Items.GetItem(i).fetchStates.Contains("0"))
            {
                context.Items.GetItem(i).HaveRedPoint = true;
                isUpdate = true;
            }
            else
            {
                context.Items.GetItem(i).HaveRedPoint = false;
            }

            // Every branch fetches the config name for id i+1, the same id OnAwake gave this
            // position.
            switch (i)
            {
                case 0:
                    context.Items.GetItem(i).TypeName = DataSingleton<TeamBuyMgr>.instance._GetValueByPropertyName((i + 1) + "", TeamBuyKey.name);
                    break;

                case 1:
                    context.Items.GetItem(i).TypeName = DataSingleton<TeamBuyMgr>.instance._GetValueByPropertyName((i + 1) + "", TeamBuyKey.name);
                    break;
                case 2:
                    context.Items.GetItem(i).TypeName = DataSingleton<TeamBuyMgr>.instance._GetValueByPropertyName((i + 1) + "", TeamBuyKey.name);
                    break;
            }


            // Refreshes the panel for curItem on every pass; the final pass runs after all entries
            // are updated, so the panel ends up consistent.
            SetCurViewInfo();
            // Called here mainly for its side effect of setting this tier's maxGetPeople; each
            // call also overwrites context.Rewards.
            SetRewards(context.Items.GetItem(i));
        }
        Debug.Log("单前itemid:" + curItem.id);
        // Puts the selected tier's rewards back into context.Rewards, undoing the overwrites from
        // the loop; curItem.id "2" maps to index 1.
        SetRewards(context.Items.GetItem(int.Parse(curItem.id) - 1));

        // The activity-level red point is on when any tier has an unclaimed reward.
        DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_grouponrewards", isUpdate);
        // On the initial load the first tier is selected, which also refreshes the rewards,
        // progress and panel; otherwise only the progress of the kept selection is recomputed.
        if (isInit)
        {
            OnClickItem(context.Items.GetItem(0));
        }
        else
        {
            context.Progress = Mathf.Min(1, ((float)curItem.curPeopleNum) / curItem.maxGetPeople);
            context.ProgressDis = string.Format("{0}/{1}", curItem.curPeopleNum, curItem.maxGetPeople);
        }

    }




    /// <summary>
    /// 设置界面显示的数据
    /// </summary>
    void SetCurViewInfo()
    {
        Debug.Log("当前购买人数:" + curItem.curPeopleNum);
        // State 0 is the only state that enables the buy button; state 1 shows the already-bought
        // caption and every other state shows the buy caption.
        context.CanBuy = curItem.State == 0 ? true : false;
        if (curItem.State == 1)
        {
            context.BuyTitle = DataSingleton<LocalizationMgr>.instance.GetValue("already_buy");
        }
        else
        {
            context.BuyTitle = DataSingleton<LocalizationMgr>.instance.GetValue("onclick_buy");
        }
        context.BuyMoney = curItem.DiamNum + "";
        // The caption is built from the tier name, a localized label and the raw buyer count.
        context.BuyPopNumTitle = curItem.TypeName + DataSingleton<LocalizationMgr>.instance.GetValue("accumulative_pop") + ":" + curItem.curPeopleNum;
        context.GetRewardTitle = curItem.TypeName + DataSingleton<LocalizationMgr>.instance.GetValue("goods");
        int id = int.Parse(curItem.id);
        string rewards = DataSingleton<TeamBuyMgr>.instance._GetValueByPropertyName(id + "", TeamBuyKey.rewards);
        Debug.Log(id + "\t" + rewards);
        // Config rewards use ',' between items and '&' between id and amount, so "101&5,102&1"
        // yields two items; an entry without '&' makes r[1] throw.
        string[] rewardsArray = rewards.Split(',');
        List<BaseItemContext> list = new List<BaseItemContext>();
        for (int i = 0; i < rewardsArray.Length; i++)
		{
			string[] r = rewardsArray[i].Split('&');
			BaseItemContext bic = new BaseItemContext ();
			bic.CID = r[0];
			// Holding an item shows the tooltip for its own CID above it.
			bic.press = delegate(BaseItemContext innerBic){
				MonoSingleton<CommonPageMgr>.instance.BringPressShowTips (true, innerBic.CID + "", PressDirection.Top,PressShowType.Custom);
			};
			bic.IsShow = true;
			bic.Amount = r[1];
			list.Add (bic);
		}

        int newCount = list.Count;
        // Surplus entries are removed from the end before the copy, so going from 4 old items to 2
        // new ones removes indices 3 and then 2.
        if (context.CurBuyReward.Count > newCount)
        {
            int oldCount = context.CurBuyReward.Count;
            for (int i = oldCount - 1; i > newCount - 1; i--)
            {
                context.CurBuyReward.Remove(context.CurBuyReward.GetItem(i));
            }
        }

		Tools.CopyContextList (list, context.CurBuyReward);
    }

    /// <summary>
    /// 设置gif有哪些对应的奖励
    /// </summary>
    /// <param name="tbi">对应的团购item</param>
    void SetRewards(TeamBuyItem tbi)
    {
        List<TeamBuyRewardItem> list = new List<TeamBuyRewardItem>();
        Debug.Log("团购id:" + tbi.id);
        // Each tier entry is "needed&itemId&amount", separated by ','; for example "10&a&1,50&b&2"
        // gives two tiers.
        string[] numRewards = DataSingleton<TeamBuyMgr>.instance._GetValueByPropertyName(tbi.id, TeamBuyKey.numprize).Split(',');
        // Claim states line up with the tiers by position, so fetchStates needs at least as many
        // entries as numprize; before the first server push fetchStates is unset.
        string[] states = tbi.fetchStates.Split(',');
        for (int i = 0; i < numRewards.Length; i++)
        {
            TeamBuyRewardItem tbri = new TeamBuyRewardItem();
            string[] tmp = numRewards[i].Split('&');
            tbri.Tip = DataSingleton<LocalizationMgr>.instance.GetValue("需{0}人达成", tmp[0]);
            tbri.CID = tmp[1];
            tbri.Amount = tmp[2];
            tbri.State = int.Parse(states[i]);
            tbri.itemId = tbi.id;
            tbri.index = i;
        	tbri.press = OnPressItem;
            tbri.pressUp = OnPressUpItem;
            list.Add(tbri);
            // Overwritten on each pass, so it ends as the last tier's requirement; in the example
            // above maxGetPeople becomes 50 and the progress bar measures against it.
            tbi.maxGetPeople = int.Parse(tmp[0]);
        }

		Tools.CopyContextList (list, context.Rewards);
    }

    public void OnCliCkBuy()
    {
        Debug.Log("点击购买");
        // Sends the purchase request for whichever tier is currently selected.
        curItem.OnClickBuy();
    }

    void OnPressItem(BaseItemContext bic)
    {
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true,bic.CID + "");
    }

    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false);
    }
}
