/*
 * Binding context for one hero entry shown under a friend. The view reads and writes IsShow, Icon,
 * Level and FightVal through their EZData properties, and a click opens the other-hero page for
 * the stored hid.
 */
using UnityEngine;

public class FriendDetailItem : EZData.Context 
{
	public string hid;
	EZData.Property<bool> _IsShow = new EZData.Property<bool>();
	public EZData.Property<bool> IsShowProperty
	{
		get
		{
			return _IsShow;
		}
	}
	public bool IsShow
	{
		get
		{
			return _IsShow.GetValue();
		}
		set
		{
			_IsShow.SetValue(value);
		}
	}
	EZData.Property<string> _icon = new EZData.Property<string>();
	public EZData.Property<string> IconProperty
	{
		get
		{
			return _icon;
		}
	}
	public string Icon
	{
		get
		{
			return _icon.GetValue();
		}
		set
		{
			_icon.SetValue(value);
		}
	}
	EZData.Property<string> _level = new EZData.Property<string>();
	public EZData.Property<string> LevelProperty
	{
		get
		{
			return _level;
		}
	}
	public string Level
	{
		get
		{
			return _level.GetValue();
		}
		set
		{
			_level.SetValue(value);
		}
	}
	EZData.Property<string> _fightVal = new EZData.Property<string>();
	public EZData.Property<string> FightValProperty
	{
		get
		{
			return _fightVal;
		}
	}
	public string FightVal
	{
		get
		{
			return _fightVal.GetValue();
		}
		set
		{
			_fightVal.SetValue(value);
		}
	}

    /// <summary>
    /// Does nothing while hid is null or empty, so an entry whose hid was never assigned cannot
    /// open the page.
    /// </summary>
    public void OnClick()
    {
        if (!string.IsNullOrEmpty(hid))
        {
            MonoSingleton<MainPageMgr>.instance.BringPageOtherHero(true, hid);
        }
    }
}
