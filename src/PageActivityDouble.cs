/*
 * Shows one double-reward activity. The page builds a bindable context and fills it from the
 * activity data found by the page's ActivityDoubleType. It refills that context each time the page
 * is brought in and each time an "OnBuyIAP" message arrives. The context splits the description
 * into a large and a small text, turns the start time and length into a date range, and picks an
 * icon. On click it sends the player to the page that matches the activity type.
 */
using UnityEngine;
using System;
using EZData;
public class ActivityDoubleContext : Context
{
	/// <summary>
	/// Plain field, not bound. It is read only by OnClickComeInActivity to choose the target page,
	/// and BindActivityData copies it from the page.
	/// </summary>
	public string ActivityDoubleType = string.Empty;
	private readonly Property<string> _privateActivityTitleProperty = new Property<string>();
    public EZData.Property<string> ActivityTitleProperty
    {
        get
        {
			return _privateActivityTitleProperty;
        }
    }
    
    public string ActivityTitle
    {
        get
        {
        	return ActivityTitleProperty.GetValue();
        }
        set
        {
        	ActivityTitleProperty.SetValue(value);
		}
    }
 	private readonly Property<string> _privateBigContentProperty = new Property<string>();
    public EZData.Property<string> BigContentProperty
    {
        get
        {
			return _privateBigContentProperty;
        }
    }
    
    public string BigContent
    {
        get
        {
        	return BigContentProperty.GetValue();
        }
        set
        {
        	BigContentProperty.SetValue(value);
		}
    }
 	private readonly Property<string> _privateSmallContentProperty = new Property<string>();
    public EZData.Property<string> SmallContentProperty
    {
        get
        {
			return _privateSmallContentProperty;
        }
    }
    
    public string SmallContent
    {
        get
        {
        	return SmallContentProperty.GetValue();
        }
        set
        {
        	SmallContentProperty.SetValue(value);
		}
    }
 	private readonly Property<string> _privateActivityTimeProperty = new Property<string>();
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
 	private readonly Property<string> _privateActivityIconProperty = new Property<string>();
    public EZData.Property<string> ActivityIconProperty
    {
        get
        {
			return _privateActivityIconProperty;
        }
    }
    
    public string ActivityIcon
    {
        get
        {
        	return ActivityIconProperty.GetValue();
        }
        set
        {
        	ActivityIconProperty.SetValue(value);
		}
    }

    public void OnClickComeInActivity()
	{
		// Four type strings map to pages; any other value, including the empty default, makes the
		// click do nothing.
		switch (ActivityDoubleType)
		{
			case "DoubleBonus_ptfb":
				MonoSingleton<ModuleGuide>.instance.GotoPage("PageMission");
				break;
			case "DoubleBonus_jyfb":
				MonoSingleton<ModuleGuide>.instance.GotoPage("PageMissionElite");
				break;
			case "DoubleBonus_emfb":
				MonoSingleton<ModuleGuide>.instance.GotoPage("PageMissionNightmare");
				break;
			case "DoubleBonus_jjc":
				MonoSingleton<ModuleGuide>.instance.GotoPage("PagePvp");
				break;
		}
	}
}

public class PageActivityDouble : ChildTweenPage
{
	private ActivityDoubleContext activityDoubleContext;

	public PageActivityDouble()
	{
	}

	/// <summary>
	/// The context is created and attached before the listener is added, so a purchase message can
	/// only rebind a context that already exists.
	/// </summary>
	public override void OnAwake()
	{
		base.OnAwake();
		this.activityDoubleContext = new ActivityDoubleContext();
		this.itemData.SetContext(this.activityDoubleContext);
		Messenger.AddListener("OnBuyIAP", new Action(this.BindActivityData));
	}

	private void OnDestroy()
	{
		// A fresh Action over the same method and target compares equal to the one added in
		// OnAwake, so this removes that listener.
		Messenger.RemoveListener("OnBuyIAP", new Action(this.BindActivityData));
	}

	public override void OnPreBringIn()
	{
		base.OnPreBringIn();
		this.BindActivityData();
	}

	private void BindActivityData()
	{
		this.activityDoubleContext.ActivityDoubleType = this.ActivityDoubleType;
		// Each lookup in this method passes the same type and reads one field of the result.
		this.activityDoubleContext.ActivityTitle = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType(this.ActivityDoubleType).name;
		string descrip = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType(this.ActivityDoubleType).descrip;
		// The description must contain at least one '|'. The text before the first '|' becomes
		// BigContent and the text between the first and second becomes SmallContent; with no '|'
		// the [1] index throws IndexOutOfRangeException.
		this.activityDoubleContext.BigContent = descrip.Split(new char[]
		{
			'|'
		})[0];
		this.activityDoubleContext.SmallContent = descrip.Split(new char[]
		{
			'|'
		})[1];
		// starttime counts milliseconds from the 1970 epoch, which is shifted to local time below;
		// time is a length in days.
		long starttime = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType(this.ActivityDoubleType).starttime;
		double durationDays = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType(this.ActivityDoubleType).time;
		DateTime epoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
		DateTime startDate = epoch.AddMilliseconds(starttime);
		// The end date is inclusive, hence the minus one: a 3-day activity starting 05-01 shows as
		// 05-01～05-03, and a 1-day one as 05-01～05-01.
		DateTime endDate = startDate.AddDays(durationDays - 1.0);
		this.activityDoubleContext.ActivityTime = string.Format("{0:MM-dd}", startDate) + "～" + string.Format("{0:MM-dd}", endDate);
		this.activityDoubleContext.ActivityIcon = this.GetActivityIcon(this.ActivityDoubleType);
	}

	/// <summary>
	/// The three mission types share button_fb and DoubleBonus_jjc uses button_pk; any other type
	/// returns an empty string, so no icon name is set.
	/// </summary>
	private string GetActivityIcon(string ActivityType)
	{
		string icon = string.Empty;
		if (ActivityType == "DoubleBonus_ptfb" || ActivityType == "DoubleBonus_jyfb" || ActivityType == "DoubleBonus_emfb")
		{
			icon = "button_fb";
		}
		if (ActivityType == "DoubleBonus_jjc")
		{
			icon = "button_pk";
		}
		return icon;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
