/*
 * Binding context for one row of the friends page. PageFriends.UpdateDatas fills a fresh
 * FriendItem from server friend data, then Copy moves its values into a reused item held in one of
 * the page context's collections. Each bindable value is an EZData property with a plain getter
 * and setter that wrap GetValue and SetValue, so either path updates bound widgets. The click
 * handlers hold no logic of their own: they pass this item to the PageFriends instance registered
 * on MainPageMgr's context, which builds and sends the request.
 */
using UnityEngine;

public class FriendItem : EZData.Context
{
    /// <summary>
    /// Raw login time, used only for ordering offline rows (newest first) in
    /// PageFriends.CompareFriendItem. It is a plain field, so changing it notifies no bound view.
    /// </summary>
    public long lastLoginTime;
    EZData.Property<bool> _IsOnline = new EZData.Property<bool>();
    public EZData.Property<bool> IsOnlineProperty
    {
        get
        {
            return _IsOnline;
        }
    }
    public bool IsOnline
    {
        get
        {
            return _IsOnline.GetValue();
        }
        set
        {
            _IsOnline.SetValue(value);
        }
    }
    EZData.Collection<FriendDetailItem> _heros = new EZData.Collection<FriendDetailItem>(false);
    public EZData.Collection<FriendDetailItem> Heros
    {
        get
        {
            return _heros;
        }
    }
	/// <summary>
	/// UpdateDatas sets IsShow to false on every existing row before refilling, and Copy sets it to
	/// true on each row it writes. Rows beyond the new count therefore stay hidden rather than
	/// being removed.
	/// </summary>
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
	EZData.Property<string> _id = new EZData.Property<string>();
	public EZData.Property<string> IDProperty
	{
		get
		{
			return _id;
		}
	}
	public string ID
	{
		get
		{
			return _id.GetValue();
		}
		set
		{
			_id.SetValue(value);
		}
	}
	/// <summary>
	/// State is set to the page context's TabState when the row is built. That value is 1 to 4, for
	/// the tab chosen by OnClickFriends, OnClickBlacks, OnClickRequest or OnClickRecommend.
	/// </summary>
	EZData.Property<int> _state = new EZData.Property<int>();
	public EZData.Property<int> StateProperty
	{
		get
		{
			return _state;
		}
	}
	public int State
	{
		get
		{
			return _state.GetValue();
		}
		set
		{
			_state.SetValue(value);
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
	EZData.Property<string> _username = new EZData.Property<string>();
	public EZData.Property<string> UserNameProperty
	{
		get
		{
			return _username;
		}
	}
	public string UserName
	{
		get
		{
			return _username.GetValue();
		}
		set
		{
			_username.SetValue(value);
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
	/// <summary>
	/// UpdateDatas stores a key here: "VIPNO" for level 0, "vip0N" for levels 1 to 9 and "vipN"
	/// above. So level 3 gives "vip03" and level 12 gives "vip12".
	/// </summary>
	EZData.Property<string> _vip = new EZData.Property<string>();
	public EZData.Property<string> VipProperty
	{
		get
		{
			return _vip;
		}
	}
	public string Vip
	{
		get
		{
			return _vip.GetValue();
		}
		set
		{
			_vip.SetValue(value);
		}
	}
	/// <summary>
	/// Held as text, but CompareFriendItem runs int.Parse on it when both rows are online, so it
	/// must hold an integer string.
	/// </summary>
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
	/// Both power states are filled only when the friend data has a recedPower key. Otherwise the
	/// new item keeps its default, and Copy still carries that default over to the reused row.
	/// </summary>
	EZData.Property<int> _getState = new EZData.Property<int>();
	public EZData.Property<int> GetPowerStateProperty
	{
		get
		{
			return _getState;
		}
	}
	public int GetPowerState
	{
		get
		{
			return _getState.GetValue();
		}
		set
		{
			_getState.SetValue(value);
		}
	}
	EZData.Property<int> _sendState = new EZData.Property<int>();
	public EZData.Property<int> SendPowerStateProperty
	{
		get
		{
			return _sendState;
		}
	}
	public int SendPowerState
	{
		get
		{
			return _sendState.GetValue();
		}
		set
		{
			_sendState.SetValue(value);
		}
	}
	EZData.Property<string> _clan = new EZData.Property<string>();
	public EZData.Property<string> SocaityProperty
	{
		get
		{
			return _clan;
		}
	}
	public string Socaity
	{
		get
		{
			return _clan.GetValue();
		}
		set
		{
			_clan.SetValue(value);
		}
	}
	/// <summary>
	/// Display text: the localized online label when IsOnline is true, otherwise the localized
	/// login label formatted with the logintime entry.
	/// </summary>
	EZData.Property<string> _LastTime = new EZData.Property<string>();
	public EZData.Property<string> LastOnlineTimeProperty
	{
		get
		{
			return _LastTime;
		}
	}
	public string LastOnlineTime
	{
		get
		{
			return _LastTime.GetValue();
		}
		set
		{
			_LastTime.SetValue(value);
		}
	}
	EZData.Property<string> _HeroBg = new EZData.Property<string>();
	public EZData.Property<string> HeroBgProperty
	{
		get
		{
			return _HeroBg;
		}
	}
	public string HeroBg
	{
		get
		{
			return _HeroBg.GetValue();
		}
		set
		{
			_HeroBg.SetValue(value);
		}
	}
	EZData.Property<string> _HeroBox = new EZData.Property<string>();
	public EZData.Property<string> HeroBoxProperty
	{
		get
		{
			return _HeroBox;
		}
	}
	public string HeroBox
	{
		get
		{
			return _HeroBox.GetValue();
		}
		set
		{
			_HeroBox.SetValue(value);
		}
	}
	EZData.Property<string> _title = new EZData.Property<string>();
	public EZData.Property<string> titleProperty
	{
		get
		{
			return _title;
		}
	}
	public string title
	{
		get
		{
			return _title.GetValue();
		}
		set
		{
			_title.SetValue(value);
		}
	}
	/// <summary>
	/// Assigned only when the title id is not "0". For "0" the title is emptied but the color keeps
	/// whatever value it had.
	/// </summary>
	EZData.Property<ColorList> _titleColor = new EZData.Property<ColorList>();
	public EZData.Property<ColorList> TitleColorProperty
	{
		get
		{
			return _titleColor;
		}
	}
	public ColorList TitleColor
	{
		get
		{
			return _titleColor.GetValue();
		}
		set
		{
			_titleColor.SetValue(value);
		}
	}

    public void OnClickLookInfo()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageFriends.OnClickLookInfo(this);
    }

    public void OnClickRemoveBlackList()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageFriends.OnClickRemoveBlackList(this);
    }

    public void OnClickPrivateChat()
    {
    }

    public void OnClickDeleteFriend()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageFriends.OnClickDeleteFriend(this);
    }

    public void OnClickToBlackList()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageFriends.OnClickToBlackList(this);
    }

    public void OnClickAgree()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageFriends.OnClickAgree(this);
    }

    public void OnClickRefuse()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageFriends.OnClickRefuse(this);
    }

    public void OnClickGetPower()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageFriends.OnClickGetPower(this);
    }

    public void OnClickSendPower()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageFriends.OnClickSendPower(this);
    }
    /// <summary>
    /// Routes to OnClickRecomFriend, which searches by this item's ID and also passes that ID to
    /// HandleOneRecData.
    /// </summary>
    public void OnClickRecommend()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageFriends.OnClickRecomFriend(this);
    }
}
