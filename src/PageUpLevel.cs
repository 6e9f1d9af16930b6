/*
 * Runs the hero level-up panel, where holding a potion button spends potions one at a time and
 * raises the current hero's exp locally before the server is told. PageUpLevelContext holds the
 * panel's bindable values, and each ExpItemContext is one potion button. PageUpLevel fills both
 * from the data singletons and registers itself on MainPageMgr so the buttons can call back into
 * it. While a button is held, OnPress calls AddExp at a shrinking interval; each call lowers the
 * local potion count, updates the stored hero exp and refreshes the page. OnPressUp then sends the
 * accumulated count in one request and checks for a level-up against the recorded old level.
 */
using EZData;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PageUpLevelContext : Context
{
    /// <summary>
    /// Filled and reused by PageUpLevel.RefreshMedicItem, which creates new entries only while
    /// fewer than three exist.
    /// </summary>
    private readonly Collection<ExpItemContext> _privateExpItemCollection = new Collection<ExpItemContext>(false);
    private readonly Property<float> _privateExpBarValProperty = new Property<float>();
    private readonly Property<string> _privateExpValProperty = new Property<string>();
    private readonly Property<string> _privateLevelUpEffectProperty = new Property<string>();
    private readonly Property<string> _privateExpUpEffectProperty = new Property<string>();
    /// <summary>
    /// Holds the panel's own copy of the selected hero's bottom-bar data, which RefreshPage refills
    /// from pageBottomCtx.selectHeroBottonCtx. It is created in the constructor, so it is not null
    /// after construction.
    /// </summary>
    public HeroBottomCtx heroBottomCtx
    {
        get;
        private set;
    }
    public PageUpLevelContext()
    {
        this.heroBottomCtx = new HeroBottomCtx();
    }
    public Collection<ExpItemContext> ExpItemCollection
    {
        get
        {
            return this._privateExpItemCollection;
        }
    }
    public Property<float> ExpBarValProperty
    {
        get
        {
            return this._privateExpBarValProperty;
        }
    }
    public float ExpBarVal
    {
        get
        {
            return this.ExpBarValProperty.GetValue();
        }
        set
        {
            this.ExpBarValProperty.SetValue(value);
        }
    }
    public Property<string> ExpValProperty
    {
        get
        {
            return this._privateExpValProperty;
        }
    }
    public string ExpVal
    {
        get
        {
            return this.ExpValProperty.GetValue();
        }
        set
        {
            this.ExpValProperty.SetValue(value);
        }
    }
    public Property<string> LevelUpEffectProperty
    {
        get
        {
            return this._privateLevelUpEffectProperty;
        }
    }
    public string LevelUpEffect
    {
        get
        {
            return this.LevelUpEffectProperty.GetValue();
        }
        set
        {
            this.LevelUpEffectProperty.SetValue(value);
        }
    }
    public Property<string> ExpUpEffectProperty
    {
        get
        {
            return this._privateExpUpEffectProperty;
        }
    }
    public string ExpUpEffect
    {
        get
        {
            return this.ExpUpEffectProperty.GetValue();
        }
        set
        {
            this.ExpUpEffectProperty.SetValue(value);
        }
    }
    public void OnClickMask()
    {
        MonoSingleton<MainPageMgr>.instance.BringUpLevelPage(false);
    }
}
public class ExpItemContext : Context
{
    /// <summary>
    /// Set by RefreshMedicItem. It is used both for the local potion count and as the "medid" sent
    /// to the server.
    /// </summary>
    public string itemId;
    /// <summary>
    /// Time.time of the last AddExp that OnPress fired, used to space out repeats.
    /// </summary>
    private float lastTime;
    /// <summary>
    /// Counts potions used locally since the last request. SendRequest sends this number and then
    /// resets it to zero.
    /// </summary>
    private int medicCtn;
    private readonly Property<string> _privateIconProperty = new Property<string>();
    private readonly Property<string> _privateHintProperty = new Property<string>();
    private readonly Property<string> _privateRemainCtnProperty = new Property<string>();
    private readonly Property<bool> _privateIsCanUseMedicProperty = new Property<bool>();
    /// <summary>
    /// The repeat interval starts at maxInteval and shrinks toward minInteval while the button is
    /// held, so a long press speeds up.
    /// </summary>
    private float maxInteval = 0.25f;
    private float minInteval = 0.01f;
    private float inteval = 0.25f;
    public ExpItemContext()
    {
    }
    public Property<string> IconProperty
    {
        get
        {
            return this._privateIconProperty;
        }
    }
    public string Icon
    {
        get
        {
            return this.IconProperty.GetValue();
        }
        set
        {
            this.IconProperty.SetValue(value);
        }
    }
    public Property<string> HintProperty
    {
        get
        {
            return this._privateHintProperty;
        }
    }
    public string Hint
    {
        get
        {
            return this.HintProperty.GetValue();
        }
        set
        {
            this.HintProperty.SetValue(value);
        }
    }
    public Property<string> RemainCtnProperty
    {
        get
        {
            return this._privateRemainCtnProperty;
        }
    }
    public string RemainCtn
    {
        get
        {
            return this.RemainCtnProperty.GetValue();
        }
        set
        {
            this.RemainCtnProperty.SetValue(value);
        }
    }
    public Property<bool> IsCanUseMedicProperty
    {
        get
        {
            return this._privateIsCanUseMedicProperty;
        }
    }
    public bool IsCanUseMedic
    {
        get
        {
            return this.IsCanUseMedicProperty.GetValue();
        }
        set
        {
            this.IsCanUseMedicProperty.SetValue(value);
        }
    }
    public void OnClick()
    {
    }
    public void OnPress()
    {
        // A step fires only when more than inteval seconds have passed since the last one. Each
        // step subtracts half of that frame's deltaTime and clamps at minInteval. At a steady
        // deltaTime of 0.02, each step removes 0.01, so 0.25 reaches 0.01 after 24 steps.
        if (Time.time - this.lastTime > this.inteval)
        {
            this.inteval -= 0.5f * Time.deltaTime;
            this.inteval = Mathf.Max(this.minInteval, this.inteval);
            this.AddExp();
            this.lastTime = Time.time;
        }
    }
    public void OnPressUp()
    {
        // Resetting here makes the next press start slow again. The request then sends everything
        // used during this press in one message.
        this.inteval = this.maxInteval;
        this.SendRequest();
        this.HideExpUpEffect();
        MonoSingleton<MainPageMgr>.instance.Context.pageUpLevel.ShowUpLevelEffect();
        MonoSingleton<MainPageMgr>.instance.Context.pageUpLevel.RefreshPage();
    }
    private void SendRequest()
    {
        // With nothing used there is no request, so calling this again right after a send does
        // nothing.
        if (this.medicCtn == 0)
        {
            return;
        }
        string curHeroId = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        Dictionary<string, object> requestData = new Dictionary<string, object>();
        requestData.Add("medid", this.itemId);
        requestData.Add("num", this.medicCtn);
        requestData.Add("rid", curHeroId);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2013", requestData, true);
        // The count is cleared as soon as the request is sent, so the same potions are not counted
        // again in a later request.
        this.medicCtn = 0;
    }
    public void ShowExpUpEffect()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageUpLevel.ShowExpUpEffect();
    }
    public void HideExpUpEffect()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageUpLevel.HideExpUpEffect();
    }
    private void AddExp()
    {
        // Needs the hero page to be registered, because its exp bar and level fields are written
        // below.
        if (MonoSingleton<MainPageMgr>.instance.Context.pageHero == null)
        {
            return;
        }
        string curHeroId = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        int itemCtn = DataSingleton<UserMgr>.instance.GetItemCtn(this.itemId);
        // With no potions left, it plays the fail sound, shows a tip, hides the effect and sends
        // any count already used. A hold that runs out partway still reports what it spent.
        if (itemCtn <= 0)
        {
            Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.TaskFailAudio, true);
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("药水不足！"));
            this.HideExpUpEffect();
            this.SendRequest();
            return;
        }
        int medicExp = int.Parse(DataSingleton<ExpMedicalMgr>.instance._GetValueByPropertyName(this.itemId, ExpMedicalKey.exp + string.Empty));
        int heroExp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(curHeroId, UserRolesKey.exp + string.Empty));
        int userLevel = DataSingleton<UserMgr>.instance.GetLevel();
        int maxUserLevel = DataSingleton<ExpMgr>.instance.GetMaxLevel(ExpKey.userExp);
        string starLv = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(curHeroId, UserRolesKey.starlv);
        int addLevel = DataSingleton<HaloMgr>.instance.GetHeroAddLevel(starLv);
        // The hero's cap is the base hero max level plus a bonus that HaloMgr gives for the hero's
        // star level.
        int heroMaxLevel = DataSingleton<ExpMgr>.instance.GetHeroMaxLevel() + addLevel;
        int maxExp = 0;
        // At the table's top level, the cap is that level's total exp. Otherwise it is one less
        // than the total GetTotalExpByType gives for the next level, so exp fills to just below
        // that level. For example, if level cap+1 gives 5000, maxExp is 4999.
        if (heroMaxLevel == DataSingleton<ExpMgr>.instance.GetMaxLevel(ExpKey.heroExp))
        {
            maxExp = DataSingleton<ExpMgr>.instance.GetTotalExpByType(heroMaxLevel, ExpKey.heroExp);
        }
        else
        {
            maxExp = DataSingleton<ExpMgr>.instance.GetTotalExpByType(heroMaxLevel + 1, ExpKey.heroExp) - 1;
        }
        // A capped hero gets one of two tips. It shows the top-level message when the user is at
        // their own max level, and otherwise asks the player to raise the user level first.
        if (heroExp >= maxExp)
        {
            Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.TaskFailAudio, true);
            if (userLevel == maxUserLevel)
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("英雄已达到最高级！"));
            }
            else
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请先提升召唤师等级！"));
            }
            this.HideExpUpEffect();
            this.SendRequest();
            return;
        }
        this.ShowExpUpEffect();
        // The local item count and stored exp change before the server is told. The request goes
        // out only on release or when one of the checks above stops the hold.
        DataSingleton<UserMgr>.instance.SetItemCtn(this.itemId, itemCtn - 1);
        this.medicCtn++;
        int curExp = int.Parse(DataSingleton<UserRolesMgr>.instance.IdDataDic[curHeroId][UserRolesKey.exp + string.Empty]);
        // Exp is clamped to maxExp: 4900 + 500 with a cap of 4999 stores 4999.
        int newExp = Mathf.Min(curExp + medicExp, maxExp);
        MonoSingleton<MainPageMgr>.instance.Context.pageHero.ShowExpBar(curExp, newExp, curHeroId);
        // The new exp is written back as a string into UserRolesMgr's data, so later reads through
        // _GetValueByPropertyName see it.
        DataSingleton<UserRolesMgr>.instance.IdDataDic[curHeroId][UserRolesKey.exp + string.Empty] = Mathf.Min(curExp + medicExp, maxExp) + string.Empty;
        MonoSingleton<MainPageMgr>.instance.Context.pageUpLevel.RefreshMedicItem();
        MonoSingleton<MainPageMgr>.instance.Context.pageUpLevel.RefreshPage();
        int heroLevel = DataSingleton<ExpMgr>.instance.GetHeroLevel(heroExp);
        // One chained assignment sets the level on both the hero page context and its HeroInfo.
        MonoSingleton<MainPageMgr>.instance.Context.pageHero.Context.Lv = MonoSingleton<MainPageMgr>.instance.Context.pageHero.Context.HeroInfo.Lv = heroLevel;
        // ShowReset turns on once the level reaches the "hero_bornagain_limit" constant.
        MonoSingleton<MainPageMgr>.instance.Context.pageHero.Context.ShowReset = heroLevel >= DataSingleton<ConstantMgr>.instance.GetValue("hero_bornagain_limit");
        MonoSingleton<MainPageMgr>.instance.Context.pageUpLevel.ShowUpLevelEffect();
    }
}
public class PageUpLevel : TweenPage
{
    /// <summary>
    /// Shared with pageHeroCtx.pageUpLevelCtx and assigned in Awake.
    /// </summary>
    public PageUpLevelContext Context;
    /// <summary>
    /// The level that RefreshPage records while GetLevel is set. ShowUpLevelEffect compares the
    /// current level against it.
    /// </summary>
    public int HeroOldLevel;
    public UIGrid btnGrid;
    private bool hasAddTeachButton;
    /// <summary>
    /// When true, the next RefreshPage records the displayed level as HeroOldLevel and then clears
    /// this flag.
    /// </summary>
    private bool GetLevel = true;
    public PageUpLevel()
    {
    }
    protected override void Awake()
    {
        // Registers the page on MainPageMgr so ExpItemContext can reach it. The listener added
        // here is removed again in OnDestroy.
        MonoSingleton<MainPageMgr>.instance.Context.pageUpLevel = this;
        this.Context = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.pageUpLevelCtx;
        Messenger.AddListener("RefreshMedicItem", new Action(this.RefreshMedicItem));
    }
    private void Start()
    {
    }
    private void OnDestroy()
    {
        Messenger.RemoveListener("RefreshMedicItem", new Action(this.RefreshMedicItem));
    }
    protected override void OnBringIn()
    {
        base.OnBringIn();
        this.RefreshMedicItem();
    }
    public void ShowExpUpEffect()
    {
        // Sets the value only when it is empty, so repeated calls during a hold do not assign it
        // again.
        if (string.IsNullOrEmpty(this.Context.ExpUpEffect))
        {
            this.Context.ExpUpEffect = "1";
        }
    }
    public void HideExpUpEffect()
    {
        base.StartCoroutine(this.DelayHideExpUpEffect());
    }
    public IEnumerator DelayHideExpUpEffect()
    {
        // The effect is cleared 0.25 seconds later, not at once.
        yield return new WaitForSeconds(0.25f);
        if (!string.IsNullOrEmpty(this.Context.ExpUpEffect))
        {
            this.Context.ExpUpEffect = string.Empty;
        }
        yield break;
    }
    public void RefreshMedicItem()
    {
        int index = 0;
        // Walks ExpMedicalMgr.IdDataDic in its enumeration order, pairing the n-th entry with the
        // n-th collection item.
        using (Dictionary<string, Dictionary<string, string>>.Enumerator enumerator = DataSingleton<ExpMedicalMgr>.instance.IdDataDic.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                KeyValuePair<string, Dictionary<string, string>> medicEntry = enumerator.Current;
                ExpItemContext expItemContext;
                // New contexts are created only while the collection holds fewer than three; after
                // that, existing ones are reused by index. The first call builds them, and later
                // calls just refresh their values.
                if (this.Context.ExpItemCollection.Count < 3)
                {
                    expItemContext = new ExpItemContext();
                    this.Context.ExpItemCollection.Add(expItemContext);
                }
                else
                {
                    expItemContext = this.Context.ExpItemCollection.GetItem(index);
                }
                string medicId = medicEntry.Value[ExpMedicalKey.id + string.Empty];
                string medicExp = medicEntry.Value[ExpMedicalKey.exp + string.Empty];
                expItemContext.Icon = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(medicId, ItemKey.image + string.Empty);
                expItemContext.Hint = DataSingleton<LocalizationMgr>.instance.GetValue("+{0}经验", new object[]
                {
                    medicExp
                });
                expItemContext.itemId = medicId;
                int itemCtn = DataSingleton<UserMgr>.instance.GetItemCtn(medicId);
                expItemContext.RemainCtn = itemCtn + string.Empty;
                // A button is usable only when the user's count of that potion is non-zero and
                // pageHeroCtx.IsCanUpLevel is set.
                if (itemCtn != 0 && MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.IsCanUpLevel)
                {
                    expItemContext.IsCanUseMedic = true;
                }
                else
                {
                    expItemContext.IsCanUseMedic = false;
                }
                index++;
            }
        }
        this.AddTeachGUIButton();
    }
    private void AddTeachGUIButton()
    {
        // Runs only while the page is active in the hierarchy, and only until the tutorial button
        // has been added.
        if (!base.gameObject.activeInHierarchy)
        {
            return;
        }
        if (this.hasAddTeachButton)
        {
            return;
        }
        Transform child = this.btnGrid.GetChild(0);
        if (child == null)
        {
            return;
        }
        // Attaches the tutorial component to the object that holds the NguiOnClickBinding under
        // the grid's first child. The flag is set only when this method adds the component, not
        // when one already exists.
        Transform buttonTransform = child.GetComponentInChildren<NguiOnClickBinding>().transform;
        TeachGUIButton teachGUIButton = buttonTransform.gameObject.GetComponent<TeachGUIButton>();
        if (teachGUIButton == null)
        {
            teachGUIButton = buttonTransform.gameObject.AddComponent<TeachGUIButton>();
            teachGUIButton.buttonID = "yxsj_ys1";
            this.hasAddTeachButton = true;
        }
    }
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        this.RefreshPage();
        // Set again after the refresh, so the next RefreshPage, from AddExp or a release, records
        // the level as the new baseline.
        this.GetLevel = true;
    }
    public void PublicOnPreBringIn()
    {
        this.OnPreBringIn();
        this.RefreshMedicItem();
    }
    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        Debuger.Log("page up level OnPreBringOut!");
        string curHeroId = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        // Leaving the page refreshes the hero page for the current hero, so the exp spent here
        // shows there.
        MonoSingleton<MainPageMgr>.instance.Context.pageHero.RefreshHeroInfo(curHeroId, true);
    }
    public void ShowUpLevelEffect()
    {
        HeroBottomCtx selectHeroBottonCtx = MonoSingleton<MainPageMgr>.instance.Context.pageBottomCtx.selectHeroBottonCtx;
        // A level above HeroOldLevel plays the effect and sets GetLevel again, so the next refresh
        // takes the new level as the baseline. Clearing the value before setting "1" makes it
        // change every time, even when it already held "1".
        if (int.Parse(selectHeroBottonCtx.Level) > this.HeroOldLevel)
        {
            this.Context.LevelUpEffect = string.Empty;
            this.Context.LevelUpEffect = "1";
            this.GetLevel = true;
        }
    }
    public void RefreshPage()
    {
        string curHeroId = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        HeroBottomCtx selectHeroBottonCtx = MonoSingleton<MainPageMgr>.instance.Context.pageBottomCtx.selectHeroBottonCtx;
        this.Context.heroBottomCtx.IconName = selectHeroBottonCtx.IconName;
        this.Context.heroBottomCtx.Level = selectHeroBottonCtx.Level;
        if (this.GetLevel)
        {
            // Parsed with int.Parse, so a Level string that is not a number throws here.
            this.HeroOldLevel = int.Parse(this.Context.heroBottomCtx.Level);
            MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.HeroInfo.Lv = this.HeroOldLevel;
            this.GetLevel = false;
        }
        this.Context.heroBottomCtx.QualityLv = selectHeroBottonCtx.QualityLv;
        // The stars are cleared and re-added from the selected hero, so both collections hold the
        // same item objects.
        this.Context.heroBottomCtx.StarCollection.Clear();
        for (int i = 0; i < selectHeroBottonCtx.StarCollection.Count; i++)
        {
            this.Context.heroBottomCtx.StarCollection.Add(selectHeroBottonCtx.StarCollection.GetItem(i));
        }
        int heroExp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(curHeroId, UserRolesKey.exp + string.Empty));
        int heroLevel = DataSingleton<ExpMgr>.instance.GetHeroLevel(heroExp);
        int maxLevel = DataSingleton<ExpMgr>.instance.GetMaxLevel(ExpKey.heroExp);
        int levelExp = 0;
        int levelExpNeeded = 0;
        DataSingleton<ExpMgr>.instance.GetExpProgressValues(heroExp, ExpKey.heroExp, out levelExp, out levelExpNeeded);
        // Below the table's top hero level, the text shows exp within the current level as
        // "current/needed", such as "120/400". At the top level it shows a localized full-level
        // text instead.
        if (heroLevel < maxLevel)
        {
            this.Context.ExpVal = levelExp + "/" + levelExpNeeded;
        }
        else
        {
            this.Context.ExpVal = DataSingleton<LocalizationMgr>.instance.GetValue("已经满级");
        }
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshHeroInfo(curHeroId, this.Context.heroBottomCtx);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshHeroInfo(curHeroId, null);
    }
}
