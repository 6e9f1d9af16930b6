/*
 * One tier of the team-buy page: bindable UI values plus the counts and claim states that
 * PageTeamBuy fills from config and server data. Its click handlers forward selection to the
 * current page and send purchases as request "8902". Long-press tooltips use a small state
 * machine: press-down records the time, press shows the tier's rewards only after 0.2 seconds of
 * holding, and press-up hides them.
 */
using System.Collections.Generic;
using UnityEngine;
using EZData;

public class TeamBuyItem : Context
{

	readonly Property<bool> _privateHaveRedPointProperty = new Property<bool>();
	readonly Property<int> _privateStateProperty = new Property<int>();
	readonly Property<string> _privateBuyPeopleNumProperty = new Property<string>();
	readonly Property<int> _privateDiamNumProperty = new Property<int>();
	readonly Property<string> _privateTitleProperty = new Property<string>();
	readonly Property<string> _privateTypeNameProperty = new Property<string>();
    /// <summary>
    /// Set by PageTeamBuy.SetRewards to the last reward tier's requirement and used as the progress
    /// bar's denominator.
    /// </summary>
    public int maxGetPeople;//最多开放人数（不开放也会显示的）
    public int curPeopleNum;//当前人数
    /// <summary>
    /// Comma-separated per-reward claim states in server order, matched by position to the numprize
    /// tiers.
    /// </summary>
    public string fetchStates;//领取状态
	public string id;
    private bool canPress;
    private float pressTime;
    private float needPressTime = 0.2f;

	public Property<bool> HaveRedPointProperty
	{
		get { return _privateHaveRedPointProperty; }
	}

	public bool HaveRedPoint
	{
		get { return HaveRedPointProperty.GetValue(); }
		set { HaveRedPointProperty.SetValue(value); }
	}

	public Property<int> StateProperty
	{
		get { return _privateStateProperty; }
	}

	public int State
	{
		get { return StateProperty.GetValue(); }
		set { StateProperty.SetValue(value); }
	}

	public Property<string> BuyPeopleNumProperty
	{
		get { return _privateBuyPeopleNumProperty; }
	}

	public string BuyPeopleNum
	{
		get { return BuyPeopleNumProperty.GetValue(); }
		set { BuyPeopleNumProperty.SetValue(value); }
	}

	public Property<int> DiamNumProperty
	{
		get { return _privateDiamNumProperty; }
	}

	public int DiamNum
	{
		get { return DiamNumProperty.GetValue(); }
		set { DiamNumProperty.SetValue(value); }
	}

	public Property<string> TitleProperty
	{
		get { return _privateTitleProperty; }
	}

	public string Title
	{
		get { return TitleProperty.GetValue(); }
		set { TitleProperty.SetValue(value); }
	}

	public Property<string> TypeNameProperty
	{
		get { return _privateTypeNameProperty; }
	}

	public string TypeName
	{
		get { return TypeNameProperty.GetValue(); }
		set { TypeNameProperty.SetValue(value); }
	}

    public void OnClickItem()
    {
        // Assumes the current child page is the team-buy page; the cast yields null for any other
        // page.
        PageTeamBuy page = MonoSingleton<ChildPageMgr>.instance.CurPage() as PageTeamBuy;
        page.OnClickItem(this);
    }

    public void OnClickBuy()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("isGet", 1);
        dic.Add("id", id);
        // Identifies the tier by the string id given to it in PageTeamBuy.OnAwake.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8902", dic);
    }

    public void OnPressItem()
    {
        // Shows the tooltip only after more than 0.2 seconds since press-down and only while the
        // press is still held, so quick taps never open it.
        if (Time.time - pressTime > needPressTime && canPress)
        {
            string rewardStr = DataSingleton<TeamBuyMgr>.instance._GetValueByPropertyName(id, TeamBuyKey.rewards);
            MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, rewardStr, PressDirection.Top, PressShowType.ShowReward);
        }

    }

    public void OnPressItemDown()
    {
        canPress = true;
        // Time.time makes the hold delay follow the game clock.
        pressTime = Time.time;
    }

    public void OnPressItemUp()
    {
        canPress = false;
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false);
    }
}
