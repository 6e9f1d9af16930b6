/*
 * Bindable row for one guild member's wish, built by PageGuildWish. Each displayed value is an
 * EZData.Property behind a plain property, while tUid is a plain field holding the wish owner's
 * user id. The owner's id drives the row's two actions: a request to send a stone to that member
 * and a request to open that member's info. Copy transfers every value from another row of the
 * same type.
 */
using System.Collections.Generic;

public class WishMagicStoreInfor : BaseItemContext {
    /// <summary>
    /// The owner's user id. It is not bindable; it is matched against the "uid" in update messages
    /// and compared with the player's own uid to pick out the player's own wish.
    /// </summary>
    public string tUid;
    private readonly EZData.Property<string> _privateHeroHIconProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateHeroBgProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateHeroBoxProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateSummonerNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateGuildPostProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateVipLevelProperty = new EZData.Property<string>();
    /// <summary>
    /// Holds the stone's item id (the "ssId" field), which the page also uses as the key for the
    /// owned-item count.
    /// </summary>
    private readonly EZData.Property<string> _privateMagicStoneIconProperty = new EZData.Property<string>();
    /// <summary>
    /// Localized text with the player's current count of that stone filled into the key's {0} slot.
    /// </summary>
    private readonly EZData.Property<string> _privateMagicStoneNumberProperty = new EZData.Property<string>();
    /// <summary>
    /// A fraction of the server maximum. A value of 1 or more means full, and the page uses that
    /// threshold for WishState 4 and BlackBg.
    /// </summary>
    private readonly EZData.Property<float> _privateProgressProperty = new EZData.Property<float>();
    /// <summary>
    /// Display text in the form current/max, e.g. "20/50".
    /// </summary>
    private readonly EZData.Property<string> _privateProgressDisProperty = new EZData.Property<string>();
    /// <summary>
    /// Takes the values 1 to 4, which PageGuildWish assigns from ownership, donation and progress.
    /// It is also set to 2 when an update message names this row.
    /// </summary>
    private readonly EZData.Property<int> _privateWishStateProperty = new EZData.Property<int>();
    private readonly EZData.Property<bool> _privateBlackBgProperty = new EZData.Property<bool>();
    /// <summary>
    /// Set only on the player's own wish.
    /// </summary>
    private readonly EZData.Property<bool> _privateSelfRedBgProperty = new EZData.Property<bool>();
    public EZData.Property<string> HeroHIconProperty { get { return _privateHeroHIconProperty; } }
    public global::System.String HeroHIcon { 
            get { return HeroHIconProperty.GetValue();}
            set { HeroHIconProperty.SetValue(value); }
        }
    public EZData.Property<string> HeroBgProperty { get { return _privateHeroBgProperty; } }
    public global::System.String HeroBg { 
            get { return HeroBgProperty.GetValue();}
            set { HeroBgProperty.SetValue(value); }
        }
    public EZData.Property<string> HeroBoxProperty { get { return _privateHeroBoxProperty; } }
    public global::System.String HeroBox { 
            get { return HeroBoxProperty.GetValue();}
            set { HeroBoxProperty.SetValue(value); }
        }
    public EZData.Property<string> SummonerNameProperty { get { return _privateSummonerNameProperty; } }
    public global::System.String SummonerName { 
            get { return SummonerNameProperty.GetValue();}
            set { SummonerNameProperty.SetValue(value); }
        }
    public EZData.Property<string> GuildPostProperty { get { return _privateGuildPostProperty; } }
    public global::System.String GuildPost { 
            get { return GuildPostProperty.GetValue();}
            set { GuildPostProperty.SetValue(value); }
        }
    public EZData.Property<string> VipLevelProperty { get { return _privateVipLevelProperty; } }
    public global::System.String VipLevel { 
            get { return VipLevelProperty.GetValue();}
            set { VipLevelProperty.SetValue(value); }
        }
    public EZData.Property<string> MagicStoneIconProperty { get { return _privateMagicStoneIconProperty; } }
    public global::System.String MagicStoneIcon { 
            get { return MagicStoneIconProperty.GetValue();}
            set { MagicStoneIconProperty.SetValue(value); }
        }
    public EZData.Property<string> MagicStoneNumberProperty { get { return _privateMagicStoneNumberProperty; } }
    public global::System.String MagicStoneNumber { 
            get { return MagicStoneNumberProperty.GetValue();}
            set { MagicStoneNumberProperty.SetValue(value); }
        }
    public EZData.Property<float> ProgressProperty { get { return _privateProgressProperty; } }
    public global::System.Single Progress { 
            get { return ProgressProperty.GetValue();}
            set { ProgressProperty.SetValue(value); }
        }
    public EZData.Property<string> ProgressDisProperty { get { return _privateProgressDisProperty; } }
    public global::System.String ProgressDis { 
            get { return ProgressDisProperty.GetValue();}
            set { ProgressDisProperty.SetValue(value); }
        }
    public EZData.Property<int> WishStateProperty { get { return _privateWishStateProperty; } }
    public global::System.Int32 WishState { 
            get { return WishStateProperty.GetValue();}
            set { WishStateProperty.SetValue(value); }
        }
    public EZData.Property<bool> BlackBgProperty { get { return _privateBlackBgProperty; } }
    public global::System.Boolean BlackBg { 
            get { return BlackBgProperty.GetValue();}
            set { BlackBgProperty.SetValue(value); }
        }
    public EZData.Property<bool> SelfRedBgProperty { get { return _privateSelfRedBgProperty; } }
    public global::System.Boolean SelfRedBg { 
            get { return SelfRedBgProperty.GetValue();}
            set { SelfRedBgProperty.SetValue(value); }
        }

    /// <summary>
    /// Sends request "7262" with this row's owner id under "tuid"; the row itself is not changed
    /// here.
    /// </summary>
    public void OnClickSendMagic()
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("tuid", tUid);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7262", param, true);
    }

    public void ShowUserInfor()
    {
        // Tapping the player's own wish does nothing. Any other member's id is sent as "targetUid"
        // in request "7108" together with a localized title.
        if (tUid != DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("targetUid", tUid);
            param.Add("title", DataSingleton<LocalizationMgr>.instance.GetValue("战队成员"));
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7108", param, true);
        }
    }

    /// <summary>
    /// Casts source directly, so a source of any other type throws InvalidCastException. All
    /// thirteen bindable values and tUid are copied before base.Copy runs.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        WishMagicStoreInfor other = (WishMagicStoreInfor)source;
        HeroHIcon = other.HeroHIcon;
        HeroBg = other.HeroBg;
        HeroBox = other.HeroBox;
        SummonerName = other.SummonerName;
        GuildPost = other.GuildPost;
        VipLevel = other.VipLevel;
        MagicStoneIcon = other.MagicStoneIcon;
        MagicStoneNumber = other.MagicStoneNumber;
        Progress = other.Progress;
        ProgressDis = other.ProgressDis;
        WishState = other.WishState;
        BlackBg = other.BlackBg;
        SelfRedBg = other.SelfRedBg;
        tUid = other.tUid;
        base.Copy(source);
    }
}
