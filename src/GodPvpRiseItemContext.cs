/*
 * Holds the display values for one row of a PvP list as bindable EZData properties: each value
 * lives in a Property object and is reached through a plain getter and setter that call GetValue
 * and SetValue. A view can bind to the Property objects while code uses the plain accessors. Copy
 * fills this row from another context of the same type. OnClickRiseMatch uses the row's Uid to
 * write shared singleton state and then send a server request.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;

public class GodPvpRiseItemContext : BaseItemContext  {

    #region  Property.
    /// <summary>
    /// Each Property field is readonly, so the instance a view binds to stays the same for the
    /// object's lifetime and only its value changes through SetValue.
    /// </summary>
    private readonly Property<string> _privateUidProperty = new Property<string>();
    public Property<string> UidProperty {
        get {
            return _privateUidProperty;
        }
    }
    /// <summary>
    /// Reads and writes go straight to the backing Property, so there is no separate field that
    /// could drift out of step with what bound views see.
    /// </summary>
    public string Uid {
        get {
            return UidProperty.GetValue();
        }
        set {
            UidProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateRankProperty = new Property<string>();
    public Property<string> RankProperty {
        get {
            return _privateRankProperty;
        }
    }
    public string Rank {
        get {
            return RankProperty.GetValue();
        }
        set {
            RankProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateSummonerIconProperty = new Property<string>();
    public Property<string> SummonerIconProperty {
        get {
            return _privateSummonerIconProperty;
        }
    }
    public string SummonerIcon {
        get {
            return SummonerIconProperty.GetValue();
        }
        set {
            SummonerIconProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateHeroBgProperty = new Property<string>();
    public Property<string> HeroBgProperty {
        get {
            return _privateHeroBgProperty;
        }
    }
    public string HeroBg {
        get {
            return HeroBgProperty.GetValue();
        }
        set {
            HeroBgProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateHeroBoxProperty = new Property<string>();
    public Property<string> HeroBoxProperty {
        get {
            return _privateHeroBoxProperty;
        }
    }
    public string HeroBox {
        get {
            return HeroBoxProperty.GetValue();
        }
        set {
            HeroBoxProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateRankBoxProperty = new Property<string>();
    public Property<string> RankBoxProperty {
        get {
            return _privateRankBoxProperty;
        }
    }
    public string RankBox {
        get {
            return RankBoxProperty.GetValue();
        }
        set {
            RankBoxProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateRankIconProperty = new Property<string>();
    public Property<string> RankIconProperty {
        get {
            return _privateRankIconProperty;
        }
    }
    public string RankIcon {
        get {
            return RankIconProperty.GetValue();
        }
        set {
            RankIconProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateNameProperty = new Property<string>();
    public Property<string> NameProperty {
        get {
            return _privateNameProperty;
        }
    }
    public string Name {
        get {
            return NameProperty.GetValue();
        }
        set {
            NameProperty.SetValue(value);
        }
    }
    /// <summary>
    /// FightVal and PointVal are stored as strings, so they hold ready-made display text rather
    /// than numbers to compute with.
    /// </summary>
    private readonly Property<string> _privateFightValProperty = new Property<string>();
    public Property<string> FightValProperty {
        get {
            return _privateFightValProperty;
        }
    }
    public string FightVal {
        get {
            return FightValProperty.GetValue();
        }
        set {
            FightValProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privatePointValProperty = new Property<string>();
    public Property<string> PointValProperty {
        get {
            return _privatePointValProperty;
        }
    }
    public string PointVal {
        get {
            return PointValProperty.GetValue();
        }
        set {
            PointValProperty.SetValue(value);
        }
    }
    /// <summary>
    /// IsRank is the one bool among otherwise string-valued properties.
    /// </summary>
    private readonly Property<bool> _privateIsRankProperty = new Property<bool>();
    public Property<bool> IsRankProperty {
        get {
            return _privateIsRankProperty;
        }
    }
    public bool IsRank {
        get {
            return IsRankProperty.GetValue();
        }
        set {
            IsRankProperty.SetValue(value);
        }
    }

    #endregion
    /// <summary>
    /// The cast requires source to be a GodPvpRiseItemContext: another BaseUnitContext subtype
    /// throws InvalidCastException, and a null source passes the cast but throws
    /// NullReferenceException on the first read.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        var newItem = (GodPvpRiseItemContext)source;
        // Every value goes through its public setter, so bound views are updated for all eleven
        // properties. The order of these assignments does not matter because none reads another.
        this.Uid = newItem.Uid;
        this.Rank = newItem.Rank;
        this.SummonerIcon = newItem.SummonerIcon;
        this.RankBox = newItem.RankBox;
        this.RankIcon = newItem.RankIcon;
        this.HeroBg = newItem.HeroBg;
        this.PointVal = newItem.PointVal;
        this.HeroBox = newItem.HeroBox;
        this.Name = newItem.Name;
        this.FightVal = newItem.FightVal;
        this.IsRank = newItem.IsRank;
        // base.Copy runs only after all of this class's own properties are copied.
        base.Copy(source);
    }
    /// <summary>
    /// All three singleton writes happen before SendRequest is called, so they already hold this
    /// row's Uid when the request goes out. They stay set after the click.
    /// </summary>
    public void OnClickRiseMatch(){
        MonoSingleton<GameControl>.instance.GodPvpType = 2;
        var paramMap = new Dictionary<string, object>();
        // The map carries one entry, with this row's Uid under the key "tuid". Dictionary accepts
        // a null value, so a null Uid is added rather than rejected.
        paramMap.Add("tuid", Uid); 
        // The same Uid is stored as enemyUid on the page context and as pvpUserId on GameControl.
        MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp.enemyUid = Uid;
        MonoSingleton<GameControl>.instance.pvpUserId = Uid;
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2157", paramMap, true);
    }
}
