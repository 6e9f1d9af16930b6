/*
 * Runs the hero star-upgrade dialog. PageUpStarInfoContext.UpStar checks the current hero's star
 * level, stone count and gold against the next star's costs, and sends the upgrade request only if
 * all the checks pass. PageUpStarInfo registers itself on MainPageMgr and listens for
 * "OnUpdateHeroInfo". When that message arrives while the dialog is shown, it closes itself, plays
 * the star-up sound and passes the update on to the hero page.
 */
using EZData;
using System;
using System.Collections.Generic;
public class PageUpStarInfoContext : Context
{
    private readonly Property<bool> _privateIsCanUpStarProperty = new Property<bool>();
    public Property<bool> IsCanUpStarProperty
    {
        get
        {
            return this._privateIsCanUpStarProperty;
        }
    }
    public bool IsCanUpStar
    {
        get
        {
            return this.IsCanUpStarProperty.GetValue();
        }
        set
        {
            this.IsCanUpStarProperty.SetValue(value);
        }
    }
    public void OnClickClose()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageUpStarInfo.OnClickClose();
    }
    public void UpStar()
    {
        string curHeroId = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(curHeroId, UserRolesKey.cid + string.Empty);
        string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId + string.Empty);
        // The stone item id is "122" followed by the hero id, so hero id "45" gives "12245".
        string stoneId = "122" + heroId;
        int starLevel = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(curHeroId, UserRolesKey.starlv + string.Empty));
        // At or above MaxHeroStar the dialog shows a message box and reads no costs.
        if (starLevel >= DataSingleton<UserRolesMgr>.instance.MaxHeroStar())
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("已达到最大星级"), null, "确定", true, true);
            return;
        }
        // Costs are looked up by the next star level as a string, so star level 3 reads row "4".
        int goldCost = int.Parse(DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName(string.Concat(starLevel + 1), RoleStarKey.money + string.Empty));
        int stoneCost = int.Parse(DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName(string.Concat(starLevel + 1), RoleStarKey.stone + string.Empty));
        int gold = DataSingleton<UserMgr>.instance.GetGold();
        int itemCtn = DataSingleton<UserMgr>.instance.GetItemCtn(stoneId);
        // Stones are checked before gold, so a player short of both sees only the stone tip.
        if (stoneCost > itemCtn)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("英雄魂石不足"));
            return;
        }
        if (goldCost > gold)
        {
            MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.goldLimit, goldCost, null, string.Empty);
            return;
        }
        Dictionary<string, object> requestData = new Dictionary<string, object>();
        requestData.Add("rid", curHeroId);
        requestData.Add("stoneid", stoneId);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2010", requestData, true);
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.HeroStarUp, true);
        // The flag is copied from pageHeroCtx as it stands right after the request is sent.
        this.IsCanUpStar = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.IsCanUpStar;
    }
}
public class PageUpStarInfo : TweenPage
{
    public PageHeroContext heroContext;
    /// <summary>
    /// Bound to heroContext in OnPreBringIn, so heroContext must be set before the page is brought
    /// in.
    /// </summary>
    public NguiItemDataContext itemDC;
    public PageUpStarInfo()
    {
    }
    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageUpStarInfo = this;
        Messenger.AddListener("OnUpdateHeroInfo", new Action(this.OnUpdateHeroInfo));
    }
    private void OnDestroy()
    {
        Messenger.RemoveListener("OnUpdateHeroInfo", new Action(this.OnUpdateHeroInfo));
    }
    public void OnUpdateHeroInfo()
    {
        // Messages that arrive while the page is hidden are ignored.
        if (this.IsShow)
        {
            this.OnClickClose();
            Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.HeroStarUp, true);
            MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnUpdateHeroInfo();
        }
    }
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        this.itemDC.SetContext(this.heroContext);
    }
    public void OnClickClose()
    {
        MonoSingleton<MainPageMgr>.instance.BringUpStarInfoPage(false, this.heroContext);
    }
}
