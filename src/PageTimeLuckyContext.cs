/*
 * Holds the bindable data behind the timed-lucky event page: one context for the page itself, one
 * row type for the ranking list and one for reward entries. Each value sits in a readonly EZData
 * Property or Collection, with a plain C# property that reads and writes through it. Reward rows
 * can be sorted with their CompareTo, which orders them by State and then by Id. The button
 * handlers hold no logic of their own: they forward to the pageTimeLucky object on the MainPageMgr
 * singleton's context, or send a request through the HttpRequestControl singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EZData;

/// <summary>
/// Ranking row for the timed-lucky event.
/// </summary>
public class TimeLuckyRankItem : BaseUnitContext
{

	/// <summary>
	/// The backing Properties are readonly and created with the row, so each ...Property getter
	/// returns the same object for the row's whole life.
	/// </summary>
	readonly Property<string> _privateRankProperty = new Property<string>();
	readonly Property<string> _privateNameProperty = new Property<string>();
	readonly Property<string> _privateIntegralNumProperty = new Property<string>();
	readonly Property<string> _privatediamondProperty = new Property<string>();

	public Property<string> RankProperty
	{
		get { return _privateRankProperty; }
	}

	public string Rank
	{
		get { return RankProperty.GetValue(); }
		set { RankProperty.SetValue(value); }
	}

	public Property<string> NameProperty
	{
		get { return _privateNameProperty; }
	}

	public string Name
	{
		get { return NameProperty.GetValue(); }
		set { NameProperty.SetValue(value); }
	}

	public Property<string> IntegralNumProperty
	{
		get { return _privateIntegralNumProperty; }
	}

	public string IntegralNum
	{
		get { return IntegralNumProperty.GetValue(); }
		set { IntegralNumProperty.SetValue(value); }
	}

	public Property<string> diamondProperty
	{
		get { return _privatediamondProperty; }
	}

	public string diamond
	{
		get { return diamondProperty.GetValue(); }
		set { diamondProperty.SetValue(value); }
	}
    /// <summary>
    /// Does not copy diamond, so a copied row keeps its own value.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        // The cast throws if source is not a TimeLuckyRankItem, and a null source passes the cast
        // but fails on the next line.
        TimeLuckyRankItem dsource = (TimeLuckyRankItem) source;
        this.Rank = dsource.Rank;
        this.Name = dsource.Name;
        this.IntegralNum = dsource.IntegralNum;
        base.Copy(source);
    }
}

/// <summary>
/// A reward entry in the event's reward list. State decides both where the row sorts and what is
/// sent when the player claims it.
/// </summary>
public class TimeLuckyRewardItem : BaseUnitContext,IComparable<TimeLuckyRewardItem>
{

	readonly Property<int> _privateIdProperty = new Property<int>();
	readonly Property<int> _privateStateProperty = new Property<int>();
    readonly Property<string> _privateGetLableProperty = new Property<string>();
    readonly Property<Color> _privateTitleColorProperty = new Property<Color>();
    readonly Property<bool> _privateIsShowGetViewProperty = new Property<bool>();
    readonly Property<string> _privateRankProperty = new Property<string>();
    /// <summary>
    /// Rewards is readonly, so Copy fills this Collection from the source instead of swapping in
    /// the source's own list.
    /// </summary>
    readonly Collection<BaseItemContext> _privateRewards = new Collection<BaseItemContext>();


	public Property<int> IdProperty
    {
        get { return _privateIdProperty; }
    }

    public int Id
    {
        get { return IdProperty.GetValue(); }
        set { IdProperty.SetValue(value); }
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

    public Property<string> GetLableProperty
    {
        get { return _privateGetLableProperty; }
    }

    public string GetLable
    {
        get { return GetLableProperty.GetValue(); }
        set { GetLableProperty.SetValue(value); }
    }

    public Property<Color> TitleColorProperty
    {
        get { return _privateTitleColorProperty; }
    }

    public Color TitleColor
    {
        get { return TitleColorProperty.GetValue(); }
        set { TitleColorProperty.SetValue(value); }
    }

    public Property<bool> IsShowGetViewProperty
    {
        get { return _privateIsShowGetViewProperty; }
    }

    public bool IsShowGetView
    {
        get { return IsShowGetViewProperty.GetValue(); }
        set { IsShowGetViewProperty.SetValue(value); }
    }

    public Property<string> RankProperty
    {
        get { return _privateRankProperty; }
    }

    public string Rank
    {
        get { return RankProperty.GetValue(); }
        set { RankProperty.SetValue(value); }
    }
    public Collection<BaseItemContext> Rewards
    {
        get { return _privateRewards; }
    }

    /// <summary>
    /// The cast throws if source is a different context type.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        TimeLuckyRewardItem dsource = (TimeLuckyRewardItem) source;
        this.Rank = dsource.Rank;
        this.GetLable = dsource.GetLable;
        this.State = dsource.State;
        this.Id = dsource.Id;
        this.TitleColor = dsource.TitleColor;
        this.IsShowGetView = dsource.IsShowGetView;
        
        // The list can't be assigned, because its field is readonly, so the source list goes to
        // Tools.CopyContextList with this row's list as the target.
        Tools.CopyContextList(dsource.Rewards, this.Rewards);
        base.Copy(source);
    }

    public void OnClickGet()
    {
       // Only State and Id go to the page controller's GetReward. The row changes none of its own
       // values here.
       MonoSingleton<MainPageMgr>.instance.Context.pageTimeLucky.GetReward(this.State, this.Id);
    }


    /// <summary>
    /// 根据领取情况改变排序
    /// </summary>
    /// <param name="other">Other.</param>
    public int CompareTo(TimeLuckyRewardItem other)
    {
        //自己可以领取 但是对方不能 自己靠前
        if (this.State == 1 && other.State != 1 || (this.State == 1 && other.State == 1 && this.Id > other.Id))
        {
            // State 1 sorts ahead of every other state. Between two State 1 rows the larger Id
            // comes first: Id 5 against Id 3 gives -1, so Id 5 is placed earlier.
            return -1;
        }
        else if (this.State == 0 && other.State == 0 && this.Id>other.Id || this.State == 0 && other.State == 2 || (this.State == 2 && other.State == 2 && this.Id > other.Id))
        {
            // State 0 rows come next, ahead of State 2. Within State 0, and within State 2, the
            // larger Id again comes first. For example, State 0 Id 2 against State 2 Id 9 gives
            // -1.
            return -1;
        }

        // Every other pairing puts this row after other. Examples are State 0 against State 1, or
        // the smaller Id against the larger one in the same state.
        return 1;
    }
}

/// <summary>
/// The page-level context for the event. It holds the texts, the ranking rows in Items, the
/// player's own row in me and the reward rows in Rewards.
/// </summary>
public class PageTimeLuckyContext : Context
{
    /// <summary>
    /// me holds the player's own ranking row and is created once, so bindings to it stay valid.
    /// </summary>
    public PageTimeLuckyContext()
    {
        me = new TimeLuckyRankItem();
    }
	readonly Property<string> _privateHeroNameProperty = new Property<string>();
	readonly Property<string> _privateActivityNameProperty = new Property<string>();
	readonly Property<string> _privateInfoTitleProperty = new Property<string>();
	readonly Property<string> _privateInfoContentProperty = new Property<string>();
	readonly Property<string> _privatedetailsProperty = new Property<string>();
	readonly Property<string> _privateOpenTimeProperty = new Property<string>();
	readonly Property<string> _privateTimeDownProperty = new Property<string>();
	/// <summary>
	/// Items and Rewards are readonly Collections, so callers change their contents rather than
	/// replace them.
	/// </summary>
	readonly Collection<TimeLuckyRankItem> _privateItems = new Collection<TimeLuckyRankItem>();
	readonly Collection<TimeLuckyRewardItem> _privateRewards = new Collection<TimeLuckyRewardItem>();
	readonly Property<string> _privateTipProperty = new Property<string>();

	public Property<string> HeroNameProperty
	{
		get { return _privateHeroNameProperty; }
	}

	public string HeroName
	{
		get { return HeroNameProperty.GetValue(); }
		set { HeroNameProperty.SetValue(value); }
	}

	public Property<string> ActivityNameProperty
	{
		get { return _privateActivityNameProperty; }
	}

	public string ActivityName
	{
		get { return ActivityNameProperty.GetValue(); }
		set { ActivityNameProperty.SetValue(value); }
	}

	public Property<string> InfoTitleProperty
	{
		get { return _privateInfoTitleProperty; }
	}

	public string InfoTitle
	{
		get { return InfoTitleProperty.GetValue(); }
		set { InfoTitleProperty.SetValue(value); }
	}

	public Property<string> InfoContentProperty
	{
		get { return _privateInfoContentProperty; }
	}

	public string InfoContent
	{
		get { return InfoContentProperty.GetValue(); }
		set { InfoContentProperty.SetValue(value); }
	}

	public Property<string> detailsProperty
	{
		get { return _privatedetailsProperty; }
	}

	public string details
	{
		get { return detailsProperty.GetValue(); }
		set { detailsProperty.SetValue(value); }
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

	/// <summary>
	/// me has a private setter and is assigned only in the constructor, so outside code can change
	/// its values but can't swap the object.
	/// </summary>
	public TimeLuckyRankItem me{ get; private set;}

	public Property<string> TimeDownProperty
	{
		get { return _privateTimeDownProperty; }
	}

	public string TimeDown
	{
		get { return TimeDownProperty.GetValue(); }
		set { TimeDownProperty.SetValue(value); }
	}

	public Collection<TimeLuckyRankItem> Items
	{
		get { return _privateItems; }
	}

	public Collection<TimeLuckyRewardItem> Rewards
	{
		get { return _privateRewards; }
	}

	public Property<string> TipProperty
	{
		get { return _privateTipProperty; }
	}

	public string Tip
	{
		get { return TipProperty.GetValue(); }
		set { TipProperty.SetValue(value); }
	}

    /// <summary>
    /// Sends with an empty parameter dictionary.
    /// </summary>
    public void OnClickLucky()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Request code "7000" goes out through the HttpRequestControl singleton. Nothing here
        // waits for the reply or reads it.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7000", dic);
    }

    public void OnClickBack()
    {
        // Back, close-info and open-info all forward to the same pageTimeLucky object, so this
        // context keeps no panel state of its own.
        MonoSingleton<MainPageMgr>.instance.Context.pageTimeLucky.OnClickBack();
    }

    public void OnClickCloseInfo()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageTimeLucky.OnClickCloseInfo();
    }

    public void OpenInfoPanel()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageTimeLucky.OpenInfoPanel();
    }
}
