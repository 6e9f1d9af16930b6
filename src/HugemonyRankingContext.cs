/*
 * Holds the bindable state for a ranking panel: a time string, a panel title, a list of row
 * contexts and a flag for showing a button. Each value is an EZData Property for binding, and a
 * plain get/set wrapper reads or writes it. The three click handlers do no work themselves; they
 * forward to MainPageMgr to open the reward page, the fight state page or the shared rule page.
 */
using UnityEngine;
using EZData;

public class HugemonyRankingContext : Context
{
	private readonly Property<string> _privateHugemoneyTimeProperty = new Property<string>();
	private readonly Property<string> _privatePlaneNameProperty = new Property<string>();
	/// <summary>
	/// PageHugemonyRanking clears this list and refills it with exactly four rows each time it
	/// opens.
	/// </summary>
	private readonly Collection<PageHugemonyRankingInfor> _privateGuildList = new Collection<PageHugemonyRankingInfor>(false);
	private readonly Property<bool> _privateIsShowBtnProperty = new Property<bool>();

	public Property<string> HugemoneyTimeProperty
	{
		get { return _privateHugemoneyTimeProperty; }
	}

	public string HugemoneyTime
	{
		get { return HugemoneyTimeProperty.GetValue(); }
		set { HugemoneyTimeProperty.SetValue(value); }
	}

	public Property<string> PlaneNameProperty
	{
		get { return _privatePlaneNameProperty; }
	}

	public string PlaneName
	{
		get { return PlaneNameProperty.GetValue(); }
		set { PlaneNameProperty.SetValue(value); }
	}

	public Collection<PageHugemonyRankingInfor> GuildList
	{
		get { return _privateGuildList; }
	}

	public void OnClickReward()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageHugemoenyReward(true);
	}

	public void ShowFightState()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageHugemoneyFightState(true);
	}

	public Property<bool> IsShowBtnProperty
	{
		get { return _privateIsShowBtnProperty; }
	}

	public bool IsShowBtn
	{
		get { return IsShowBtnProperty.GetValue(); }
		set { IsShowBtnProperty.SetValue(value); }
	}

	public void OnClickRule()
	{
        // The rule body is read from loaded config data under the text file key and the title is
        // localized, then both are handed to the shared rule page.
        string content = MonoSingleton<FirstInitData>.instance.ConfigDatas["GuildHugemonyRule.txt"].ToString();
		string title = DataSingleton<LocalizationMgr>.instance.GetValue("战队争霸规则") ;
		MonoSingleton<MainPageMgr>.instance.BringPageRule(true,title,content);
	}
}
