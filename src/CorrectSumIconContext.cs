/*
 * Holds the bindable state for the summoner icon picker and routes its button clicks.
 * CorrectSumIconContext exposes two lists, a model name, a button label and icon, and a button
 * state, and PageCorrectSumIcon fills all of them. The page keeps the chosen hero id, skin id and
 * awake flag in its own Hids, SkinId and IsAwake fields. The context reads those fields back when
 * the player saves, asks how to obtain a hero or skin, or switches between the normal and awake
 * model. SumSkinInfor is the entry type of both lists and forwards its clicks to the page with its
 * CurrentId.
 */
using EZData;
using System.Collections.Generic;
using UnityEngine;
public class CorrectSumIconContext : Context
{
    /// <summary>
    /// Skins of the hero being viewed; PageCorrectSumIcon clears and refills it, and each entry's
    /// CurrentId is a skin id.
    /// </summary>
    private readonly Collection<SumSkinInfor> _privateSkinList = new Collection<SumSkinInfor>(false);
    public Collection<SumSkinInfor> SkinList
    {
        get { return this._privateSkinList; }
    }

    /// <summary>
    /// Hero entries; each entry's CurrentId is the hero id that OnClickIcon and UpdateBindData
    /// match against.
    /// </summary>
    private readonly Collection<SumSkinInfor> _privateSumIconList = new Collection<SumSkinInfor>(false);
    public Collection<SumSkinInfor> SumIconList
    {
        get { return this._privateSumIconList; }
    }

    /// <summary>
    /// Model shown on the right, taken from the skin table's model or awakeModel column.
    /// </summary>
    private readonly Property<string> _privateHeroModelProperty = new Property<string>();
    public Property<string> HeroModelProperty
    {
        get { return this._privateHeroModelProperty; }
    }

    public string HeroModel
    {
        get { return this.HeroModelProperty.GetValue(); }
        set { this.HeroModelProperty.SetValue(value); }
    }

    /// <summary>
    /// OnClickSaveIcon picks its action by comparing this text with localized labels, so the page
    /// must set it through the same LocalizationMgr.GetValue keys.
    /// </summary>
    private readonly Property<string> _privatebtnNameProperty = new Property<string>();
    public Property<string> btnNameProperty
    {
        get { return this._privatebtnNameProperty; }
    }

    public string btnName
    {
        get { return this.btnNameProperty.GetValue(); }
        set { this.btnNameProperty.SetValue(value); }
    }

    private readonly Property<string> _privatebtnIconProperty = new Property<string>();
    public Property<string> btnIconProperty
    {
        get { return this._privatebtnIconProperty; }
    }

    public string btnIcon
    {
        get { return this.btnIconProperty.GetValue(); }
        set { this.btnIconProperty.SetValue(value); }
    }

    /// <summary>
    /// Set by the page to 1 when the hero's star level is below 5, 2 at level 5 or more with the
    /// normal model, and 3 for the awake model.
    /// </summary>
    private readonly Property<int> _privateShowBtnStateProperty = new Property<int>();
    public Property<int> ShowBtnStateProperty
    {
        get { return this._privateShowBtnStateProperty; }
    }

    public int ShowBtnState
    {
        get { return this.ShowBtnStateProperty.GetValue(); }
        set { this.ShowBtnStateProperty.SetValue(value); }
    }

    /// <summary>
    /// Reads the hero id and skin id the page last stored, then acts on the current label. The save
    /// label sends request 2029 with head built as id&amp;sid, plus a trailing &amp;1 in awake
    /// mode, so ids A and B give A&amp;B&amp;1. The hero-acquire label resolves the hero id through
    /// RoleMgr and opens the get-info page with 122 prefixed. The skin-acquire label passes the
    /// skin id unchanged. Any other label, such as the tier-lock text OnClickSkin sets with
    /// button_02, only shows a tip.
    /// </summary>
    public void OnClickSaveIcon()
    {
        string id = MonoSingleton<MainPageMgr>.instance.Context.pageCorrectSumIcon.Hids;
        string sid = MonoSingleton<MainPageMgr>.instance.Context.pageCorrectSumIcon.SkinId;
        if (btnName == DataSingleton<LocalizationMgr>.instance.GetValue("保   存"))
        {
            Dictionary<string, object> request = new Dictionary<string, object>();
            if (MonoSingleton<MainPageMgr>.instance.Context.pageCorrectSumIcon.IsAwake)
                request.Add("head", id + "&" + sid + "&1");
            else
                request.Add("head", id + "&" + sid);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("2029", request, true);
        }
        else if (btnName == DataSingleton<LocalizationMgr>.instance.GetValue("英雄获取途径"))
        {
            string hid = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(id, RoleKey.heroId);
            MonoSingleton<MainPageMgr>.instance.GotoGetInfo("122" + hid, string.Empty, true);
        }
        else if (btnName == DataSingleton<LocalizationMgr>.instance.GetValue("时装获取途径"))
        {
            MonoSingleton<MainPageMgr>.instance.GotoGetInfo(sid, string.Empty, true);
        }
        else
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("暂时没有获得此皮肤！"));
        }
    }

    /// <summary>
    /// Closes the picker and broadcasts UpdateSummonerInformation, the same steps
    /// PageCorrectSumIcon.OnClickMask takes before calling its base.
    /// </summary>
    public void OnClickClosePlane()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageCorrectSumIcon(false);
        Messenger.Broadcast("UpdateSummonerInformation");
    }

    /// <summary>
    /// Shows the awake model of the current skin and sets IsAwake on the page, which
    /// OnClickSaveIcon reads to append &amp;1. GoCommonModel undoes both, and ShowBtnState 3 or 2
    /// tells the view which mode is on.
    /// </summary>
    public void GoAwakeModel()
    {
        string sid = MonoSingleton<MainPageMgr>.instance.Context.pageCorrectSumIcon.SkinId;
        this.HeroModel = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(sid, HeroSkinKey.awakeModel);
        ShowBtnState = 3;
        MonoSingleton<MainPageMgr>.instance.Context.pageCorrectSumIcon.IsAwake = true;
    }

    public void GoCommonModel()
    {
        string sid = MonoSingleton<MainPageMgr>.instance.Context.pageCorrectSumIcon.SkinId;
        this.HeroModel = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(sid, HeroSkinKey.model);
        ShowBtnState = 2;
        MonoSingleton<MainPageMgr>.instance.Context.pageCorrectSumIcon.IsAwake = false;
    }
}

/// <summary>
/// One entry of either list. HeroBg and HeroBox hold sprite names built by the page, and MaskHero
/// is set when the hero is not owned. IsSelectSkin and CurrentSee mark the saved and the viewed
/// hero, and CurrentSelect marks the chosen skin.
/// </summary>
public class SumSkinInfor : Context
{
    private readonly Property<string> _privateHeroIconProperty = new Property<string>();
    public Property<string> HeroIconProperty
    {
        get { return this._privateHeroIconProperty; }
    }

    public string HeroIcon
    {
        get { return this.HeroIconProperty.GetValue(); }
        set { this.HeroIconProperty.SetValue(value); }
    }

    private readonly Property<string> _privateHeroBgProperty = new Property<string>();
    public Property<string> HeroBgProperty
    {
        get { return this._privateHeroBgProperty; }
    }

    public string HeroBg
    {
        get { return this.HeroBgProperty.GetValue(); }
        set { this.HeroBgProperty.SetValue(value); }
    }

    private readonly Property<string> _privateHeroBoxProperty = new Property<string>();
    public Property<string> HeroBoxProperty
    {
        get { return this._privateHeroBoxProperty; }
    }

    public string HeroBox
    {
        get { return this.HeroBoxProperty.GetValue(); }
        set { this.HeroBoxProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateMaskHeroProperty = new Property<bool>();
    public Property<bool> MaskHeroProperty
    {
        get { return this._privateMaskHeroProperty; }
    }

    public bool MaskHero
    {
        get { return this.MaskHeroProperty.GetValue(); }
        set { this.MaskHeroProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsSelectSkinProperty = new Property<bool>();
    public Property<bool> IsSelectSkinProperty
    {
        get { return this._privateIsSelectSkinProperty; }
    }

    public bool IsSelectSkin
    {
        get { return this.IsSelectSkinProperty.GetValue(); }
        set { this.IsSelectSkinProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateCurrentSeeProperty = new Property<bool>();
    public Property<bool> CurrentSeeProperty
    {
        get { return this._privateCurrentSeeProperty; }
    }

    public bool CurrentSee
    {
        get { return this.CurrentSeeProperty.GetValue(); }
        set { this.CurrentSeeProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateCurrentSelectProperty = new Property<bool>();
    public Property<bool> CurrentSelectProperty
    {
        get { return this._privateCurrentSelectProperty; }
    }

    public bool CurrentSelect
    {
        get { return this.CurrentSelectProperty.GetValue(); }
        set { this.CurrentSelectProperty.SetValue(value); }
    }
    /// <summary>
    /// Hero id for SumIconList entries and skin id for SkinList entries; the page handler receives
    /// it on click.
    /// </summary>
    public string CurrentId = string.Empty;
    public void OnClickSkin()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageCorrectSumIcon.OnClickSkin(CurrentId);
    }

    public void OnClickIcon()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageCorrectSumIcon.OnClickIcon(CurrentId);
    }
}
