/*
 * Holds the bindable data for the hero stone selection list: a context that exposes one collection
 * of entries, and the entry type whose properties carry an icon name, a coloured hero name and
 * stone progress. The selection page builds entries and copies them into the collection, which
 * relies on each entry's Copy. An entry's action opens a confirmation dialog, and only on confirm
 * does PutOut post a request with the stone id, close the selection page and send a heartbeat.
 */
using System.Collections.Generic;
using UnityEngine;
using EZData;

public class SelectHeroStoneContext : Context
{
    #region 属性

    /// <summary>
    /// Readonly, so the page refills this one instance instead of swapping in a new collection.
    /// </summary>
    private readonly Collection<HeroStoreBaseInfor> _privateHeroStoneList = new Collection<HeroStoreBaseInfor>(false);
    public Collection<HeroStoreBaseInfor> HeroStoneList { get { return this._privateHeroStoneList; } }

    #endregion
}

public class HeroStoreBaseInfor : BaseItemContext
{

    /// <summary>
    /// A plain field, not a Property, so setting it raises no binding update. The selection page
    /// fills it with the cid for owned roles and with the role id for the others.
    /// </summary>
    public string Hid = string.Empty;

    /// <summary>
    /// The stone's item id. It also serves as the icon name and is posted as ssid by PutOut.
    /// </summary>
    public string StoneId = string.Empty;

    #region 属性

    private readonly Property<string> _privateMagicStoneIconProperty = new Property<string>();
    private readonly Property<string> _privateHeroNameProperty = new Property<string>();
    /// <summary>
    /// Current stone count divided by the needed count; for example, 30 held of 50 gives 0.6.
    /// </summary>
    private readonly Property<float> _privateStoneProgressProperty = new Property<float>();
    private readonly Property<string> _privateStoneProgressDisProperty = new Property<string>();
    public Property<string> MagicStoneIconProperty { get { return _privateMagicStoneIconProperty; } }

    public string MagicStoneIcon { get { return MagicStoneIconProperty.GetValue(); } set { MagicStoneIconProperty.SetValue(value); } }
    public Property<string> HeroNameProperty { get { return _privateHeroNameProperty; } }

    public string HeroName { get { return HeroNameProperty.GetValue(); } set { HeroNameProperty.SetValue(value); } }
    public Property<float> StoneProgressProperty { get { return _privateStoneProgressProperty; } }

    public float StoneProgress { get { return StoneProgressProperty.GetValue(); } set { StoneProgressProperty.SetValue(value); } }
    public Property<string> StoneProgressDisProperty { get { return _privateStoneProgressDisProperty; } }

    public string StoneProgressDis { get { return StoneProgressDisProperty.GetValue(); } set { StoneProgressDisProperty.SetValue(value); } }
    #endregion


    /// <summary>
    /// Casts source without a check, so any other BaseUnitContext makes the cast throw. Copies the
    /// four bound values and both plain ids, then lets the base copy its own state.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        HeroStoreBaseInfor srcInfo = (HeroStoreBaseInfor)source;

        this.MagicStoneIcon = srcInfo.MagicStoneIcon;

        this.HeroName = srcInfo.HeroName;

        this.StoneProgress = srcInfo.StoneProgress;

        this.StoneProgressDis = srcInfo.StoneProgressDis;

        this.Hid = srcInfo.Hid;

        this.StoneId = srcInfo.StoneId;

        base.Copy(source);
    }

    public void PutOutHeroStone()
    {
        // PutOut is passed as the callback beside the first button text, so nothing is sent unless
        // the player confirms. HeroName fills the message placeholder.
        CommonPageMgr.instance.BringAlertPageTwo(LocalizationMgr.instance.GetValue("提示"), LocalizationMgr.instance.GetValue("确认许愿{0}X2吗？", HeroName), PutOut, "确定", null, "取消");
    }

    void PutOut()
    {
        // Steps run in order: the request goes out first, then the selection page is closed, then
        // the heartbeat is sent.
        Dictionary<string, object> postData = new Dictionary<string, object>();
        postData.Add("ssid", StoneId);

        HttpRequestControl.instance.SendRequest("7261", postData, true);
        
        MainPageMgr.instance.BringPageSelectHeroStone(false); 

		HttpRequestControl.instance.SendHeartBeat (true);
    }

    public void OnClickHero()
    {
    }
}
