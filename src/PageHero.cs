/*
 * Drives the hero detail page, filling the shared PageHeroContext that the UI reads from the data
 * singletons, and reacting to Messenger broadcasts. Awake gets the context from MainPageMgr and
 * registers every handler, which OnDestroy removes again. Every other method writes into that
 * context, so Awake must run first. RefreshAll and RefreshHeroInfo rebuild the stats, wash,
 * equipment, skins and fetters for the selected hero, and the tab handlers route
 * Context.SelectShow to the refresher for that tab. Skill level-ups are applied to local data at
 * once and batched in skillInfo, which is sent when input pauses or when the user leaves the tab,
 * hero or page. Holding the inject button moves spar into the hero's proexp each frame on the
 * client, and the gained total goes to the server on release or when the node fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;
using UnityEngine;

public class PageHero : TweenPage
{
    /// <summary>
    /// Shared page context taken from MainPageMgr in Awake. Every refresh writes display state into
    /// it, so no refresh may run before Awake has assigned it.
    /// </summary>
    [HideInInspector]
    public PageHeroContext Context;
    /// <summary>
    /// Panel depth offset that HintSelectEquipInfo restores when the equipment detail closes.
    /// OnClickEquipBox raises the panel to changeDepth while the detail is open.
    /// </summary>
    public int equipInitDepth = 4;
    public PanelDepthOffset equipPanel;
    public int changeDepth = 9;
    public string curCid;
    /// <summary>
    /// Model id captured by SendExpData and OnClickEvolution just before their requests, so the
    /// hero's previous look is still known after the server changes it.
    /// </summary>
    public string oldHeroModelId;
    /// <summary>
    /// Hero id OnPreBringIn selects on entry. When it is empty, the first hero in the bottom list
    /// is clicked instead.
    /// </summary>
    public string defaultHid = string.Empty;
    public UIScrollView skillScrollView;
    public HeroDiagram heroD;
    /// <summary>
    /// Index into tabButtons of the tab that OnPreBringIn clicks after the first refresh.
    /// </summary>
    public int selectShow;
    public FightValEffectControl fightValEffectControl;
    /// <summary>
    /// Read from Tools.IsOpenSkillUpLevel at each bring-in and copied onto every SkillItem as
    /// IsOpenSkill.
    /// </summary>
    private bool isOpenSkillLevelUp;
    private bool isOpenInject;
    public UIPlayTween campInfoTween;
    public GameObject feters;
    public UIScrollView skinScroll;
    public PageUpLevel pageUpLevel;
    public UIPlayTween washInfoTween;
    /// <summary>
    /// The badge object and its binding are reassigned for each tab in Awake, so after Awake these
    /// two fields point only to the badge of the last tab handled.
    /// </summary>
    private GameObject redPoint;
    private NguiVisibilityBinding isVisitBanding;
    /// <summary>
    /// Hero whose exp bar is currently animating. ShowExpBar updates it, and it is separate from
    /// Context.CurHeroId. OnClickReset, OnClickTabDetailAttr and OnCloseHigherPage read this field.
    /// </summary>
    private string curHeroId;
    /// <summary>
    /// Exp value the bar eases toward. UpdateLevelProgress moves curExp to it each frame, and
    /// expVec holds the SmoothDamp velocity between frames.
    /// </summary>
    private int targetExp;
    private int curExp;
    private float expVec;
    /// <summary>
    /// HeroDic is declared here but never read or written anywhere in this class.
    /// </summary>
    private Dictionary<GameObject, GameObject> HeroDic = new Dictionary<GameObject, GameObject>();
    /// <summary>
    /// Localization keys indexed by unlockLv - 1 in RefreshSkins, so a skin's unlockLv must lie
    /// between 1 and 5 when it is used for a lock tip.
    /// </summary>
    private string[] heroSteps = new string[]
    {
        "白星",
        "绿星",
        "蓝星",
        "紫星",
        "橙星"
    };
    /// <summary>
    /// Quality effect objects found by name in InitHeroEffect. Any of them may be null if the child
    /// is missing, and ShowQualityEffects checks each one before use.
    /// </summary>
    private GameObject ef2;
    private GameObject ef3;
    private GameObject ef4;
    private GameObject ef5;
    /// <summary>
    /// Last skill item leveled up locally. SendSkillLevelUpInfo is always called with it, so it
    /// must be set before anything is added to skillInfo.
    /// </summary>
    private SkillItem upLevelSkillItem;
    private int upLevelSumSkillTimes;
    /// <summary>
    /// Time stamp of the most recent local skill level-up.
    /// </summary>
    private float upLevelSkillPreTime;
    private float upLevelSkilLastlTime;
    /// <summary>
    /// skillInfoDelayTime is a public serialized value that this class does not read.
    /// </summary>
    public float skillInfoDelayTime = 0.5f;
    private int currentSkillIndex;
    /// <summary>
    /// Time.time of the last skill-point refresh. Update refreshes again once more than one second
    /// has passed.
    /// </summary>
    private float refreshTime;
    /// <summary>
    /// Debounce timer for the batched skill request. Update adds deltaTime while CanSendSkillData
    /// is true and sends the batch when the timer reaches one second.
    /// </summary>
    private float SkillTempTime;
    private bool CanSendSkillData;
    private EquipBoxCtx currentEquipBoxCtx;
    /// <summary>
    /// Attributes that SetHeroInfo shows as a plain integer. Every other attribute also gets a
    /// percentage in brackets.
    /// </summary>
    private string[] baseAttrs = new string[]
    {
        "attBase",
        "hpBase",
        "magicStr",
        "defBase",
        "wisBase"
    };
    /// <summary>
    /// Hero proexp captured at the start of one inject press. SendExpData sends the current proexp
    /// minus this value, meaning what one hold gained.
    /// </summary>
    private int OldHeroMagic;
    /// <summary>
    /// Proexp value recorded by SendExpData before it sends.
    /// </summary>
    private string OldProexp;
    /// <summary>
    /// Previous full attribute snapshot of the shown hero. RefreshHeroInfo and RefreshDetailWash
    /// subtract it from the new values to feed per-attribute change numbers to
    /// fightValEffectControl.
    /// </summary>
    private Dictionary<string, string> lastHeroDatas = new Dictionary<string, string>();
    /// <summary>
    /// Collider switched on for the length of the new-point effect in WaitForGetNewPointEffect.
    /// </summary>
    public BoxCollider getNewPointMask;
    private bool isPlayingGetPointEffect;
    /// <summary>
    /// Zero-based slot in PointItemCollection whose effect WaitForGetNewPointEffect plays.
    /// InjectExp computes it from the proexp reached.
    /// </summary>
    private int PlayPointIndex;
    /// <summary>
    /// Pending local skill level-ups: zero-based skill slot mapped to how many times it was raised
    /// since the last send. SendSkillLevelUpInfo empties it after each request.
    /// </summary>
    private Dictionary<int, int> skillInfo = new Dictionary<int, int>();
    /// <summary>
    /// When true, RefreshDetailWash also recomputes the base attributes and fight value. It is set
    /// back to true at the end of every RefreshDetailWash call.
    /// </summary>
    private bool baseP = true;
    /// <summary>
    /// Lets InjectExp send the gained proexp only once per hold after the node is full.
    /// OnPressInjectUp re-arms it or sends the remainder.
    /// </summary>
    public bool SendHeroExpOne = true;
    /// <summary>
    /// Seconds the new-point effect and its input mask stay up.
    /// </summary>
    public float pointEffectTime = 3f;
    private float minScale = 0.5f;
    private float maxScale = 0.65f;
    /// <summary>
    /// Star node value captured in OnClickEvolution just before the evolution request.
    /// </summary>
    public string OldNode = string.Empty;
    public string OldHeroSkinIcon;
    public string OldHeroNames;
    /// <summary>
    /// When true, the next InjectExp call takes a fresh OldHeroMagic snapshot. OnPressInjectUp sets
    /// it back to true at the end of each hold.
    /// </summary>
    private bool SetOldInjectData = true;
    /// <summary>
    /// Equipment id whose detail window is open. RefreshEquipWindow redraws it, and while it is
    /// empty nothing is redrawn.
    /// </summary>
    private string CurSelectEid = string.Empty;
    /// <summary>
    /// Sprite names for point slots. Only the first entry is used, as the starting icon when the
    /// six point items are created.
    /// </summary>
    private string[] pointItemIcons = new string[]
    {
        "rune_001",
        "rune_002",
        "rune_003",
        "rune_004",
        "rune_005",
        "rune_006"
    };

    /// <summary>
    /// Links the page into the shared context, fills the info panel text, registers the broadcast
    /// handlers, and places red-point badges on the first tab buttons.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // Registers this page on the shared context so other code can reach it, for example
        // OnClickEvolution through MainPageMgr.
        MonoSingleton<MainPageMgr>.instance.Context.pageHero = this;
        this.Context = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx;
        this.Context.InfoTitle = DataSingleton<LocalizationMgr>.instance.GetValue("改造说明");
        // Rule text comes from a loaded config file in which '|' separates lines. Each '|' becomes
        // a newline for display.
        this.Context.InfoContent = MonoSingleton<FirstInitData>.instance.ConfigDatas["WashRule.txt"].ToString().Replace('|', '\n');
        this.Context.pageBagCtx = MonoSingleton<MainPageMgr>.instance.Context.pageBagCtx;
        this.Context.SelectEquipInfo = new PageEquipContext();
        // Every subscription here has a matching RemoveListener in OnDestroy with an equal
        // delegate. C# delegates compare equal by target and method, so the new Action instances
        // there still match these. Keep the two lists in step when adding events.
        Messenger.AddListener("OneKeyEquipSuccess", new Action(this.OneKeyEquipSuccess));
        Messenger<string>.AddListener("OnClickBottom", new Action<string>(this.OnClickBottom));
        Messenger.AddListener("OnUpdateHeroInfo", new Action(this.OnUpdateHeroInfo));
        Messenger.AddListener("SkillLevelUpSuccess", new Action(this.SkillLevelUpSuccess));
        Messenger<string>.AddListener("EquipStrengthenSuccess", new Action<string>(this.OnRefreshOneEquip));
        Messenger<string>.AddListener("EquipAdvanceSuccess", new Action<string>(this.OnRefreshOneEquip));
        Messenger<string>.AddListener("EquipAddSuitSuccess", new Action<string>(this.OnRefreshOneEquip));
        Messenger<string>.AddListener("OnEquipAddSoulSuccess", new Action<string>(this.OnRefreshOneEquip));
        Messenger.AddListener("OnHeroQualityUpgrade", new Action(this.OnHeroQualityUpgrade));
        Messenger.AddListener("BuySkillPoints", new Action(this.OnBuySkillPoints));
        Messenger<string, bool>.AddListener("UseHeroSkin", new Action<string, bool>(this.UseHeroSkin));
        Messenger<BaseHeroFeterContext>.AddListener("OnClickFeterHeroIcon", new Action<BaseHeroFeterContext>(this.OnClickFeterHeroIcon));
        // A hero reset reuses the same full refresh as a general hero info update.
        Messenger.AddListener("HeroResetSuccess", new Action(this.OnUpdateHeroInfo));
        Messenger.AddListener("RequestWash", new Action(this.RequestWash));
        Messenger.AddListener("GetWashResult", new Action(this.GetWashResult));
        Messenger<bool>.AddListener("SaveWash", new Action<bool>(this.SaveWash));
        Messenger.AddListener("SaveWashLimit", new Action(this.SaveWashLimit));
        Messenger.AddListener("UpdateHeroInjectData", new Action(this.UpdateHeroInjectData));
        Messenger.AddListener("OnEquipSuccess", new Action(this.OnEquipSuccess));
        Messenger.AddListener("RefreshEquipWindow", new Action(this.RefreshEquipWindow));
        this.InitHeroEffect();
        // The prefab is loaded once and instantiated for each badge. Each instance gets its own
        // NguiVisibilityBinding.
        GameObject redPointPrefab = MonoSingleton<ResourceManager>.instance.Load("UI/redPoint", typeof(GameObject), false, false) as GameObject;
        for (int i = 0; i < this.tabButtons.Count; i++)
        {
            // Matches indices 0 to 4, so each of the first five tabs gets a badge, up to the break
            // below.
            if (i == 0 || i == 1 || i == 2 || i == 4 || i == 3)
            {
                this.redPoint = (UnityEngine.Object.Instantiate(redPointPrefab) as GameObject);
                MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/redPoint");
                this.redPoint.transform.parent = this.tabButtons[i].tabButton.transform;
                // Resets the badge's world position to the origin after parenting it to the tab
                // button.
                this.redPoint.transform.position = Vector3.zero;
                this.isVisitBanding = this.redPoint.AddComponent<NguiVisibilityBinding>();
                // The binding Path names the context property that toggles the badge: 0 base info,
                // 1 detail info or wash, 2 skill upgrade, 3 skin making, 4 quality upgrade.
                if (i == 0)
                {
                    this.isVisitBanding.Path = "IsShowBaseInfoRedPoint";
                }
                if (i == 1)
                {
                    this.isVisitBanding.Path = "IsShowDetailInfoRedPoint";
                }
                if (i == 2)
                {
                    this.isVisitBanding.Path = "IsCanUpSkill";
                }
                if (i == 3)
                {
                    this.isVisitBanding.Path = "IsHeroSkinCanMake";
                }
                if (i == 4)
                {
                    this.isVisitBanding.Path = "IsCanUpQuality";
                }
            }
            // The tab with this teach id gets a click gate. The delegate returns an empty string
            // when quality upgrade is open, or a localized lock tip otherwise.
            if (this.tabButtons[i].teachButtonId == "yxgl_jj")
            {
                this.tabButtons[i].canClick = delegate
                {
                    string lockTip;
                    if (!Tools.IsOpenUpQuality())
                    {
                        lockTip = DataSingleton<LocalizationMgr>.instance.GetValue("通关第一章第7关开启此功能");
                    }
                    else
                    {
                        lockTip = string.Empty;
                    }
                    return lockTip;
                };
                // The loop stops at this tab, so tabs at higher indices get no badge and no gate.
                break;
            }
        }
        // Binds the tab strip's data to the same context the page writes into.
        this.mainPageTab.itemDataContext.SetContext(this.Context);
    }

    /// <summary>
    /// Closes the bag panel and restores its icon. The up-attack hint is recomputed for the current
    /// hero.
    /// </summary>
    public void ResetHintBagView()
    {
        this.Context.IsShowBag = false;
        this.Context.IsShowUpAttack = DataSingleton<UserEquipMgr>.instance.IsCanUpAttack(this.Context.CurHeroId);
        this.Context.BagIcon = "button_bag01";
    }

    /// <summary>
    /// After an equip succeeds, the selected equipment detail panel is hidden.
    /// </summary>
    private void OnEquipSuccess()
    {
        this.Context.IsShowSelectInfo = false;
    }

    /// <summary>
    /// Mirrors Awake: each listener registered there is removed here with an equal delegate.
    /// </summary>
    private new void OnDestroy()
    {
        Messenger.RemoveListener("OneKeyEquipSuccess", new Action(this.OneKeyEquipSuccess));
        Messenger<string>.RemoveListener("OnClickBottom", new Action<string>(this.OnClickBottom));
        Messenger.RemoveListener("OnUpdateHeroInfo", new Action(this.OnUpdateHeroInfo));
        Messenger.RemoveListener("SkillLevelUpSuccess", new Action(this.SkillLevelUpSuccess));
        Messenger<string>.RemoveListener("EquipStrengthenSuccess", new Action<string>(this.OnRefreshOneEquip));
        Messenger<string>.RemoveListener("EquipAdvanceSuccess", new Action<string>(this.OnRefreshOneEquip));
        Messenger<string>.RemoveListener("EquipAddSuitSuccess", new Action<string>(this.OnRefreshOneEquip));
        Messenger<string>.RemoveListener("OnEquipAddSoulSuccess", new Action<string>(this.OnRefreshOneEquip));
        Messenger.RemoveListener("OnHeroQualityUpgrade", new Action(this.OnHeroQualityUpgrade));
        Messenger.RemoveListener("BuySkillPoints", new Action(this.OnBuySkillPoints));
        Messenger<string, bool>.RemoveListener("UseHeroSkin", new Action<string, bool>(this.UseHeroSkin));
        Messenger<BaseHeroFeterContext>.RemoveListener("OnClickFeterHeroIcon", new Action<BaseHeroFeterContext>(this.OnClickFeterHeroIcon));
        Messenger.RemoveListener("HeroResetSuccess", new Action(this.OnUpdateHeroInfo));
        Messenger.RemoveListener("RequestWash", new Action(this.RequestWash));
        Messenger.RemoveListener("GetWashResult", new Action(this.GetWashResult));
        Messenger<bool>.RemoveListener("SaveWash", new Action<bool>(this.SaveWash));
        Messenger.RemoveListener("SaveWashLimit", new Action(this.SaveWashLimit));
        Messenger.RemoveListener("UpdateHeroInjectData", new Action(this.UpdateHeroInjectData));
        Messenger.RemoveListener("OnEquipSuccess", new Action(this.OnEquipSuccess));
        Messenger.RemoveListener("RefreshEquipWindow", new Action(this.RefreshEquipWindow));
    }

    /// <summary>
    /// Runs after the server updates inject data. It reads the hero's proexp and node, then looks
    /// up the proexp needed for that node. The node's pointPro config is ';'-separated: field 0 is
    /// the hero level needed, field 1 the proexp needed, field 2 a comma list of attr&amp;value
    /// point entries. Proexp "0" or at least the requirement means the node was completed, so the
    /// break-success page and the new-point broadcast come first, and the star map refresh waits
    /// for the coroutine.
    /// </summary>
    private void UpdateHeroInjectData()
    {
        string proexp = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId, UserRolesKey.proexp);
        string node = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId, UserRolesKey.node);
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId, UserRolesKey.cid);
        // Index 1 of the split is the proexp requirement. Example: a node value "30;600;..." needs
        // 600.
        string needProexp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, "pointPro" + node).Split(new char[]
        {
            ';'
        })[1];
        // Checking "0" first handles the proexp reset that follows a completed node. It also
        // avoids comparing against the next node's requirement.
        if (proexp == "0" || int.Parse(proexp) >= int.Parse(needProexp))
        {
            MonoSingleton<MainPageMgr>.instance.BringPageNodeBreakSuccess(true);
            Messenger.Broadcast("OnGetNewPoint");
            base.StartCoroutine(this.WaitRefreshStarMap());
        }
        else
        {
            this.RefreshStarMap(MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId, false, false, 0);
        }
    }

    /// <summary>
    /// Defers the star map refresh by one coroutine yield, so the break-success page and the
    /// OnGetNewPoint listeners run before the map is rebuilt.
    /// </summary>
    private IEnumerator WaitRefreshStarMap()
    {
        yield return 2f;
        this.RefreshStarMap(MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId, false, false, 0);
        yield break;
    }

    public void OnClickCloseInfo()
    {
        this.washInfoTween.Play(false);
    }

    public void OnClickWashInfo()
    {
        this.washInfoTween.Play(true);
    }

    private void SaveWashLimit()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageWash(false);
    }

    /// <summary>
    /// A wash result arrived, so the wash page is brought in. SaveWashLimit closes it.
    /// </summary>
    private void GetWashResult()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageWash(true);
    }

    /// <summary>
    /// When saved, SaveEffect is cleared and set again so the bound value changes even if it was
    /// already "1", which replays the save effect. The wash panel is then redrawn with the new
    /// values.
    /// </summary>
    private void SaveWash(bool save)
    {
        if (save)
        {
            this.Context.SaveEffect = string.Empty;
            this.Context.SaveEffect = "1";
        }
        this.RefreshDetailWash(this.Context.CurHeroId);
    }

    private void RequestWash()
    {
        this.RefreshDetailWash(this.Context.CurHeroId);
    }

    /// <summary>
    /// Copies the tapped fetter into the current-item context, then selects it in the list by
    /// position.
    /// </summary>
    private void OnClickFeterHeroIcon(BaseHeroFeterContext feter)
    {
        this.Context.heroFetersContext.CurFeterItem.Copy(feter);
        this.Context.heroFetersContext.FeterHeroList.SelectItem(this.GetFeterIndex(feter));
    }

    /// <summary>
    /// Linear search with ==. Returns -1 when the fetter is not in FeterHeroList.
    /// </summary>
    private int GetFeterIndex(BaseHeroFeterContext feter)
    {
        for (int i = 0; i < this.Context.heroFetersContext.FeterHeroList.Count; i++)
        {
            if (this.Context.heroFetersContext.FeterHeroList.GetItem(i) == feter)
            {
                return i;
            }
        }
        return -1;
    }

    private void Start()
    {
        this.Context.BagIcon = "button_bag01";
        this.Context.IsShowBag = false;
    }

    /// <summary>
    /// Skin tab: SelectShow 3. Reloads the model in case a preview replaced it, and hides the
    /// level-up panel.
    /// </summary>
    public void OnClickShowSkin()
    {
        this.Context.SelectShow = 3;
        this.RefreshHeroModel(this.Context.CurHeroId);
        this.ResetEffects();
        NGUITools.SetActive(this.pageUpLevel.gameObject, false);
    }

    /// <summary>
    /// Asks the server, under request code "2066", to act on the given skin for the current hero.
    /// The skin's cid and the hero's rid are sent.
    /// </summary>
    public void OnClickUpSkin(HeroSkinItem hsi)
    {
        Dictionary<string, object> requestData = new Dictionary<string, object>();
        requestData.Add("cid", hsi.CID);
        requestData.Add("rid", this.Context.CurHeroId);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2066", requestData, true);
    }

    /// <summary>
    /// Opens the how-to-get page for the skin's cid.
    /// </summary>
    public void OnClickGetSkin(HeroSkinItem hsi)
    {
        MonoSingleton<MainPageMgr>.instance.GotoGetInfo(hsi.CID, string.Empty, true);
    }

    /// <summary>
    /// Shows a skin's model without changing the hero. When the page is in awake state, the awake
    /// model column replaces the normal model. CurPreHeroSkin remembers the preview until a
    /// bring-in or hero switch clears it.
    /// </summary>
    public void OnClickPreviewSkin(HeroSkinItem hsi)
    {
        this.Context.HeroModel = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(hsi.CID + string.Empty, HeroSkinKey.model + string.Empty);
        this.Context.CurPreHeroSkin = hsi.CID;
        if (this.Context.IsAwakeState)
        {
            this.Context.HeroModel = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(hsi.CID + string.Empty, HeroSkinKey.awakeModel + string.Empty);
        }
    }

    /// <summary>
    /// Coroutine that animates the exp bar from objs[0] to objs[1]. objs[2] is parsed but not used.
    /// With t = 5 * elapsed and Mathf.Lerp clamping t to 1, the bar reaches the target after 0.2
    /// seconds. Example: 100 to 200 shows 150 at 0.1 s. Nothing happens when the start is at or
    /// above the target.
    /// </summary>
    public IEnumerator DelayShowExpBar(object[] objs)
    {
        int beginExp = int.Parse(objs[0].ToString());
        int targetExp = int.Parse(objs[1].ToString());
        int maxExp = int.Parse(objs[2].ToString());
        if (beginExp >= targetExp)
        {
            yield break;
        }
        int left = 0;
        int right = 0;
        float curTime = 0f;
        while (true)
        {
            this.curExp = (int)Mathf.Lerp(beginExp, targetExp, 5f * curTime);
            Debuger.Log(string.Concat(new object[]
            {
                "beginExp:",
                beginExp,
                "  targetExp:",
                targetExp,
                " curExp:",
                this.curExp
            }));
            // Turns total exp into exp within the current level (left) and the span of that level
            // (right). The bar is their ratio and the label "left/right".
            DataSingleton<ExpMgr>.instance.GetExpProgressValues(this.curExp, ExpKey.heroExp, out left, out right);
            this.Context.ExpBar = (float)left / right;
            this.Context.ExpText = string.Format("{0}/{1}", left, right);
            if (this.curExp >= targetExp)
            {
                break;
            }
            curTime += Time.deltaTime;
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// Called every frame from Update. It eases curExp toward targetExp with SmoothDamp, a
    /// smoothing time of 0.1 s, and the velocity kept in expVec.
    /// </summary>
    private void UpdateLevelProgress()
    {
        int leftExp = 0;
        int rightExp = 0;
        if (this.curExp == this.targetExp)
        {
            return;
        }
        int lastExp = this.curExp;
        // The int cast truncates each step. Example: 999.6 becomes 999 again, so when a step no
        // longer changes the value, the code below snaps to the target instead of stalling just
        // short of it.
        this.curExp = (int)Mathf.SmoothDamp(this.curExp * 1, this.targetExp * 1, ref this.expVec, 0.1f);
        if (lastExp == this.curExp)
        {
            this.curExp = this.targetExp;
        }
        DataSingleton<ExpMgr>.instance.GetExpProgressValues(this.curExp, ExpKey.heroExp, out leftExp, out rightExp);
        this.Context.ExpBar = (float)leftExp / rightExp;
        this.Context.ExpText = string.Format("{0}/{1}", leftExp, rightExp);
    }

    /// <summary>
    /// Sets up the exp bar for a hero. On a hero change the bar jumps to the hero's stored exp with
    /// no animation. For the same hero only the target changes and the velocity is zeroed, so
    /// UpdateLevelProgress animates from the value already shown. The beginExp parameter is not
    /// read.
    /// </summary>
    public void ShowExpBar(int beginExp, int targetExp, string hId)
    {
        int leftExp = 0;
        int rightExp = 0;
        int exp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hId, UserRolesKey.exp + string.Empty));
        DataSingleton<ExpMgr>.instance.GetExpProgressValues(exp, ExpKey.heroExp, out leftExp, out rightExp);
        if (this.curHeroId != hId)
        {
            this.curHeroId = hId;
            this.curExp = exp;
            this.Context.ExpBar = (float)leftExp / rightExp;
            this.Context.ExpText = string.Format("{0}/{1}", leftExp, rightExp);
            this.targetExp = targetExp;
        }
        else
        {
            this.targetExp = targetExp;
            this.expVec = 0f;
        }
    }

    /// <summary>
    /// Rebuilds all hero stat, star, equipment, wash and red-point state for hId. When
    /// onlyRefreshHeroInfo is true it stops before the model, fetter, skin and fetter-list
    /// refreshes. CurHeroId is stored even while the page is hidden, so the next bring-in starts
    /// from this hero.
    /// </summary>
    public void RefreshHeroInfo(string hId, bool onlyRefreshHeroInfo = false)
    {
        bool heroChanged = false;
        // A hero change clears pending fight-value effects and, further down, awake state. It also
        // suppresses the attribute change effects, which only make sense for the same hero.
        if (this.Context.CurHeroId != hId)
        {
            heroChanged = true;
            this.fightValEffectControl.Clear();
        }
        this.Context.CurHeroId = hId;
        if (!base.IsShow)
        {
            return;
        }
        if (heroChanged)
        {
            this.Context.IsAwakeState = false;
        }
        // Team positions 1 to 3 count as in battle, and position 1 also sets IsPosOne. Example:
        // pos "0" or "4" leaves both false.
        int teamPos = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hId, UserRolesKey.pos));
        this.Context.IsPosOne = false;
        if (teamPos <= 3 && teamPos > 0)
        {
            this.Context.IsInFight = true;
            if (teamPos == 1)
            {
                this.Context.IsPosOne = true;
            }
        }
        else
        {
            this.Context.IsInFight = false;
        }
        int exp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hId, UserRolesKey.exp));
        // Passing the same value twice plus the hero id makes ShowExpBar either jump to this hero
        // or retarget with no visible change.
        this.ShowExpBar(exp, exp, hId);
        // Full calculated attribute dictionary, keyed by the RoleKey and attribute enum names. The
        // later lookups throw KeyNotFoundException if a key is absent.
        Dictionary<string, string> heroDataWithAll = DataSingleton<RoleMgr>.instance.GetHeroDataWithAll(hId, false, string.Empty, false);
        string heroId = heroDataWithAll[RoleKey.heroId + string.Empty];
        string heroDesc = DataSingleton<HeroAbilityMgr>.instance._GetValueByPropertyName(heroId, HeroAbilityKey.herodesc + string.Empty);
        this.Context.HeroInfo.Descript = heroDesc;
        this.Context.HeroInfo.Name = Tools.GetHeroInjectName(hId, false);
        this.Context.HeroInfo.heroId = hId;
        HeroCtx atkCtx = this.Context.HeroInfo;

        int atk = Tools.FloatStringToInt(heroDataWithAll[RoleKey.attBase + string.Empty]);

        atkCtx.Atk = atk.ToString();
        HeroCtx attSpeCtx = this.Context.HeroInfo;
        int attSpe = Tools.FloatStringToInt(heroDataWithAll[RoleKey.attSpe + string.Empty]);
        attSpeCtx.AttSpe = attSpe.ToString();
        HeroCtx evaCtx = this.Context.HeroInfo;
        int eva = Tools.FloatStringToInt(heroDataWithAll[RoleKey.evaBase + string.Empty]);
        evaCtx.Eva = eva.ToString();
        this.Context.HeroInfo.Exp = 0;
        // The first refresh seeds the snapshot, so the delta loop compares the data with itself
        // and shows no change.
        if (this.lastHeroDatas.Count == 0)
        {
            this.lastHeroDatas = heroDataWithAll;
        }
        // FightVal from the previous refresh. 0 when the context has no value yet, which also
        // disables the change effects below.
        int lastFightVal = (!string.IsNullOrEmpty(this.Context.HeroInfo.FightVal)) ? int.Parse(this.Context.HeroInfo.FightVal) : 0;
        HeroCtx fightCtx = this.Context.HeroInfo;
        int fightVal = DataSingleton<RoleMgr>.instance.GetFightVal(hId, false, string.Empty, false);
        fightCtx.FightVal = fightVal.ToString();
        // Only when the same hero is refreshed after a real earlier value does each HeroAllAttrs
        // attribute report new minus old. Example: attBase 120 to 135 adds +15 under its localized
        // name.
        if (!heroChanged && lastFightVal != 0 && this.lastHeroDatas.Count > 0)
        {
            string[] attrNames = Enum.GetNames(typeof(HeroAllAttrs));
            for (int i = 0; i < attrNames.Length; i++)
            {
                string attr = attrNames[i];
                float newVal = float.Parse(heroDataWithAll[attr]);
                float lastVal = float.Parse(this.lastHeroDatas[attr]);
                string attrName = DataSingleton<LocalizationMgr>.instance.GetValue(attr);
                this.fightValEffectControl.AddFightVal(attr, attrName, newVal - lastVal);
            }
        }
        // The snapshot is replaced on every refresh, so the next refresh measures changes from
        // this one.
        this.lastHeroDatas = heroDataWithAll;
        HeroCtx hpCtx = this.Context.HeroInfo;
        int hp = Tools.FloatStringToInt(heroDataWithAll[RoleKey.hpBase + string.Empty]);
        hpCtx.Hp = hp.ToString();
        SkinHeroData heroSkinData = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(hId, true, false);
        // The skin icon goes to both the hero info and the page-level context.
        this.Context.HeroInfo.IconName = (this.Context.IconName = heroSkinData.icon);

        this.Context.StepBg = heroSkinData.stepBg;
        this.Context.StepBorder = heroSkinData.stepBorder;
        int heroLevel = DataSingleton<ExpMgr>.instance.GetHeroLevel(exp);
        // The reset button shows from the hero level given by the constant "hero_bornagain_limit"
        // upward. OnClickReset checks this flag.
        this.Context.ShowReset = (heroLevel >= DataSingleton<ConstantMgr>.instance.GetValue("hero_bornagain_limit"));
        this.Context.HeroInfo.Lv = (this.Context.Lv = heroLevel);
        HeroCtx mDefCtx = this.Context.HeroInfo;
        int mDef = Tools.FloatStringToInt(heroDataWithAll[RoleKey.wisBase + string.Empty]);
        mDefCtx.MDef = mDef.ToString();
        this.Context.HeroInfo.PCri = Tools.FloatStringToInt(heroDataWithAll[RoleKey.cri + string.Empty]).ToString();
        this.Context.HeroInfo.PDef = Tools.FloatStringToInt(heroDataWithAll[RoleKey.defBase + string.Empty]).ToString();
        this.Context.HeroInfo.Spe = Tools.FloatStringToInt(heroDataWithAll[RoleKey.spe + string.Empty]).ToString();
        this.Context.HeroInfo.MagicValue = Tools.FloatStringToInt(heroDataWithAll[RoleKey.magicStr + string.Empty]).ToString();
        this.Context.HeroInfo.Feature = DataSingleton<HeroAbilityMgr>.instance._GetValueByPropertyName(heroId, HeroAbilityKey.feature);
        string career = heroDataWithAll[RoleKey.career + string.Empty];
        this.Context.CareerIcon = "profession_0" + heroDataWithAll[RoleKey.career + string.Empty];
        this.Context.CareerTxt = DataSingleton<LocalizationMgr>.instance.GetValue("职业：{0}", new object[]
        {
            DataSingleton<LocalizationMgr>.instance.GetValue("career" + career)
        });
        int camp = int.Parse(heroDataWithAll[RoleKey.camp.ToString()]);
        this.Context.CampIcon = Tools.GetCampSprite((HeroCamp)camp);
        string stoneHeroId = heroDataWithAll[RoleKey.heroId + string.Empty];
        this.Context.StoneID = "122" + stoneHeroId;
        int stoneCtn = DataSingleton<UserMgr>.instance.GetItemCtn(this.Context.StoneID);
        int starLv = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hId, UserRolesKey.starlv));
        // Star level is clamped to at least 1 so the RoleStar rows below are never looked up with
        // 0 or a negative value.
        if (starLv < 1)
        {
            starLv = 1;
        }
        // Below max star, the stone and gold costs come from the next star's row. Example: star 3
        // reads row "4", and owning 12 of 40 stones gives 0.3 and "12/40". At max star the
        // requirement is set to the owned count, so the bar reads full.
        if (starLv < DataSingleton<UserRolesMgr>.instance.MaxHeroStar())
        {
            this.Context.IsMaxStar = false;
            this.Context.NeedStoneCtn = int.Parse(DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName(starLv + 1 + string.Empty, RoleStarKey.stone + string.Empty));
            this.Context.NeedGoldCtn = int.Parse(DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName(starLv + 1 + string.Empty, RoleStarKey.money + string.Empty));
            this.Context.StarBarVal = (float)stoneCtn / this.Context.NeedStoneCtn;
            this.Context.StoneText = stoneCtn + "/" + this.Context.NeedStoneCtn;
        }
        else
        {
            this.Context.IsMaxStar = true;
            this.Context.NeedStoneCtn = stoneCtn;
            this.Context.StarBarVal = (float)stoneCtn / this.Context.NeedStoneCtn;
            this.Context.StoneText = stoneCtn + "/" + this.Context.NeedStoneCtn;
        }
        this.Context.StarCount = DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName(starLv.ToString(), RoleStarKey.heroquality);
        this.Context.LevelLabel = "Lv" + heroLevel;
        // Full attribute list, driven by every name in HeroShowAttrs.
        this.SetHeroInfo(heroDataWithAll, Enum.GetNames(typeof(HeroShowAttrs)), this.Context.HeroAttrCollection);
        string[] shortAttrs = new string[]
        {
            HeroShowAttrs.attBase.ToString(),
            HeroShowAttrs.magicStr.ToString(),
            HeroShowAttrs.defBase.ToString(),
            HeroShowAttrs.wisBase.ToString(),
            HeroShowAttrs.hpBase.ToString()
        };
        // Saved wash bonuses are stored as a JSON object keyed by attribute name. The career's
        // five wash attributes are named by its att1Type to att5Type config. An attribute not
        // present in the JSON counts as "0". Two types with the same name would make
        // Dictionary.Add throw.
        Dictionary<string, object> washDic = Json.Deserialize(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hId, UserRolesKey.washAtt)) as Dictionary<string, object>;
        Dictionary<string, string> washValues = new Dictionary<string, string>();
        for (int j = 0; j < 5; j++)
        {
            string key = DataSingleton<ChangeBornMgr>.instance._GetValueByPropertyName(career, string.Format("att{0}Type", j + 1));
            washValues.Add(key, (!washDic.ContainsKey(key)) ? "0" : washDic[key].ToString());
        }
        this.SetHeroInfo(heroDataWithAll, shortAttrs, this.Context.HeroShorAttrCollection);
        Dictionary<string, string> riseValues = DataSingleton<RoleMgr>.instance.GetRiseValuesNoLv(hId, false);
        // Merges the wash bonuses into the base growth values before display. The rise and attris
        // arrays are parallel, so growth name k pairs with attribute name k.
        riseValues = Tools.CombineBaseUpAttris(riseValues, washValues);
        string[] rise = new string[]
        {
            "attRise",
            "magicStrRise",
            "defRise",
            "wisRise",
            "hpRise"
        };
        string[] attris = new string[]
        {
            "attBase",
            "magicStr",
            "defBase",
            "wisBase",
            "hpBase"
        };
        Tools.SetHeroUpAttInfo(riseValues, attris, this.Context.HeroShortUpAttrList, rise);
        this.RefreshHeroEquipInfo(hId);
        this.Context.IsCanUpStar = MonoSingleton<RedPointHandle>.instance.IsHeroCanUpStar(hId);
        this.Context.IsCanUpLevel = MonoSingleton<RedPointHandle>.instance.IsHeroCanUpLevel(hId);
        // Other pages redraw their badges for the new hero data.
        Messenger.Broadcast("RefreshBottomRedPoint");
        // Resets the fight value add label to the plain value. RefreshDetailWash, called below,
        // replaces it with a signed difference or an empty string.
        this.Context.HeroInfo.FightValAdd = this.Context.HeroInfo.FightVal;
        int heroQuality = DataSingleton<UserRolesMgr>.instance.GetQuality(hId, false);
        this.ShowQualityEffects(heroQuality);
        // The list of rate attributes comes from the localization entry "showEquipRateAttr", split
        // on '&'.
        string[] rateAttrs = DataSingleton<LocalizationMgr>.instance.GetValue("showEquipRateAttr").Split(new char[]
        {
            '&'
        });
        Tools.SetHeroRateAttInfo(heroDataWithAll, rateAttrs, this.Context.HeroRateAttsList);
        // The wash section needs HeroInfo.FightVal, which is set above, so this call must stay
        // after it.
        this.RefreshDetailWash(hId);
        // Tab switches pass true to skip the model, fetter, skin and fetter-list rebuilds.
        if (onlyRefreshHeroInfo)
        {
            return;
        }
        this.RefreshHeroModel(hId);
        this.BrushFeterHero(hId);
        this.RefreshSkins(hId, true);
        Messenger.Broadcast("RefreshMedicItem");
        this.Context.pageUpStarInfoContext.IsCanUpStar = this.Context.IsCanUpStar;
        this.InitFetters(hId);
    }

    /// <summary>
    /// Refreshes the wash panel for hid. It shows each of the five career wash attributes with its
    /// grade, its bar against the tier limit, and any pending unsaved change. It can also recompute
    /// base stats and fight value, and the gold, stone, diamond and item costs. HeroInfo.FightVal
    /// must already hold a number, because it is parsed first and used as the baseline for the
    /// fight value difference.
    /// </summary>
    private void RefreshDetailWash(string hid)
    {
        this.Context.currentShowHid = hid;
        string washLimitTip = string.Empty;
        // The module check fills the lock tip shown when washing is not available.
        MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageHero&1", ref washLimitTip);
        this.Context.WashLimitTip = washLimitTip;
        this.Context.WashName = DataSingleton<ModuleMgr>.instance.GetValueByPageName("PageHero&1", ModuleKey.name + string.Empty);
        this.Context.IsOpen = DataSingleton<ModuleMgr>.instance.IsOpenModuleByFightScene("38");
        // WashIsOpen is taken at bring-in. When it is false, IsOpen is forced to true, so the rest
        // of the method still runs.
        if (!this.Context.WashIsOpen)
        {
            this.Context.IsOpen = true;
        }
        if (!this.Context.IsOpen)
        {
            return;
        }
        int fightVal = int.Parse(this.Context.HeroInfo.FightVal);
        // grades and barSprites are indexed by tier, the stored limit level minus 1. Limit 1 maps
        // to "D" and the white bar, limit 5 to "S" and the orange bar.
        string[] grades = new string[]
        {
            "D",
            "C",
            "B",
            "A",
            "S"
        };
        string[] barSprites = new string[]
        {
            "progress_01white",
            "progress_02green",
            "progress_03blue",
            "progress_04purple",
            "progress_05orange"
        };
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
        string career = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.career);
        string washTempAtt = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.washTempAtt);
        string washAtt = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.washAtt);
        string washLimits = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.washLimits);
        Dictionary<string, object> washTempDic = Json.Deserialize(washTempAtt) as Dictionary<string, object>;
        // Pending wash results that are not yet saved are kept in washTempAtt. A non-empty object
        // switches every row to preview mode.
        this.Context.ShowSave = (washTempDic.Count != 0);
        Dictionary<string, object> washDic = Json.Deserialize(washAtt) as Dictionary<string, object>;
        Dictionary<string, object> limitDic = Json.Deserialize(washLimits) as Dictionary<string, object>;
        Dictionary<string, string> washValues = new Dictionary<string, string>();
        for (int i = 0; i < 5; i++)
        {
            WashItem washItem;
            // RiseAttrs grows to five items the first time and is reused afterwards, so the
            // per-item lastCur and curWashHeroId state survives between refreshes.
            if (i < this.Context.RiseAttrs.Count)
            {
                washItem = this.Context.RiseAttrs.GetItem(i);
            }
            else
            {
                washItem = new WashItem();
                this.Context.RiseAttrs.Add(washItem);
            }
            washItem.ShowSave = this.Context.ShowSave;
            string key = DataSingleton<ChangeBornMgr>.instance._GetValueByPropertyName(career, string.Format("att{0}Type", i + 1));
            washValues.Add(key, (!washDic.ContainsKey(key)) ? "0" : washDic[key].ToString());
            string[] limits = DataSingleton<ChangeBornMgr>.instance._GetValueByPropertyName(career, string.Format("att{0}limit", i + 1)).Split(new char[]
            {
                '&'
            });
            // limitDic must hold every career wash key, or the lookup throws. Its value 1 to 5
            // selects the grade, the bar sprite and the '&'-separated limit entry.
            int tier = int.Parse(limitDic[key].ToString()) - 1;
            washItem.Name = DataSingleton<RoleMgr>.instance.GetColorName(tier + 1, string.Format("{0}：{1}", DataSingleton<LocalizationMgr>.instance.GetValue(key), grades[tier]));
            decimal curVal = (!washDic.ContainsKey(key)) ? new decimal(0) : decimal.Parse(washDic[key].ToString());
            decimal maxVal = decimal.Parse(limits[tier]);
            washItem.WashBg = barSprites[tier];
            string color = "ffffff";
            // Preview mode. The delta's sign picks State 0, 1 or 2, the label and the color, and
            // the bar moves from the saved value to saved plus delta, floored at 0. Example: saved
            // 40 with delta -50 shows "-50" in red and a bar from 40 down to 0.
            if (washItem.ShowSave)
            {
                decimal delta = decimal.Parse(washTempDic[key].ToString());
                if (delta == 0m)
                {
                    washItem.State = 0;
                    washItem.Amount = "+0";
                    color = "ffffff";
                }
                else if (delta > 0m)
                {
                    washItem.State = 1;
                    washItem.Amount = "+" + delta;
                    color = "00ff00";
                }
                else
                {
                    washItem.State = 2;
                    washItem.Amount = delta + string.Empty;
                    color = "ff0000";
                }
                decimal previewVal = curVal + delta;
                if (previewVal < 0m)
                {
                    previewVal = 0m;
                }
                this.ShowWashBar(curVal, previewVal, maxVal, washItem);
                curVal = previewVal;
                washItem.lastCur = curVal;
            }
            else if (washItem.lastCur == curVal || washItem.curWashHeroId != this.Context.CurHeroId)
            {
                washItem.Progress = curVal / maxVal;
                washItem.curWashHeroId = this.Context.CurHeroId;
                washItem.lastCur = curVal;
            }
            else
            {
                this.ShowWashBar(washItem.lastCur, curVal, maxVal, washItem);
                washItem.lastCur = curVal;
            }
            // NGUI color markup: the current value in the chosen color, then "/limit". Example:
            // "[00ff00]45[-]/120".
            washItem.ProgressDis = string.Format("[{0}]{1}[-]/{2}", color, curVal, maxVal);
        }
        if (this.baseP)
        {
            Dictionary<string, string> riseValuesNoLv = DataSingleton<RoleMgr>.instance.GetRiseValuesNoLv(hid, false);
            riseValuesNoLv = Tools.CombineBaseUpAttris(riseValuesNoLv, washValues);
            string[] rise = new string[]
            {
                "attRise",
                "magicStrRise",
                "defRise",
                "wisRise",
                "hpRise"
            };
            string[] attris = new string[]
            {
                "attBase",
                "magicStr",
                "defBase",
                "wisBase",
                "hpBase"
            };
            Tools.SetHeroUpAttInfo(riseValuesNoLv, attris, this.Context.HeroShortUpAttrList, rise);
            Dictionary<string, string> heroDataWithAll = DataSingleton<RoleMgr>.instance.GetHeroDataWithAll(hid, false, string.Empty, false);
            if (this.lastHeroDatas.Count == 0)
            {
                this.lastHeroDatas = heroDataWithAll;
            }
            // -1 marks a FightVal that could not be parsed. The change effects then stay off, as
            // they do when the value did not change.
            int lastFightVal = -1;
            int.TryParse(this.Context.HeroInfo.FightVal, out lastFightVal);
            this.Context.HeroInfo.FightVal = DataSingleton<RoleMgr>.instance.GetFightVal(hid, false, string.Empty, false).ToString();
            this.Context.HeroInfo.FightValAdd = this.Context.HeroInfo.FightVal;
            if (lastFightVal != int.Parse(this.Context.HeroInfo.FightVal) && lastFightVal != -1 && this.lastHeroDatas.Count > 0)
            {
                // Here the deltas cover the BasePropKey attributes, while RefreshHeroInfo uses
                // HeroAllAttrs.
                string[] attrNames = Enum.GetNames(typeof(BasePropKey));
                for (int j = 0; j < attrNames.Length; j++)
                {
                    string attr = attrNames[j];
                    float newVal = float.Parse(heroDataWithAll[attr]);
                    float lastVal = float.Parse(this.lastHeroDatas[attr]);
                    string attrName = DataSingleton<LocalizationMgr>.instance.GetValue(attr);
                    this.fightValEffectControl.AddFightVal(attr, attrName, newVal - lastVal);
                }
            }
            this.lastHeroDatas = heroDataWithAll;
            this.SetHeroInfo(heroDataWithAll, attris, this.Context.HeroShorAttrCollection);
        }
        this.baseP = true;
        // Each cost comes from one HeroWashMgr row, "1", "2" or "3", and turns red when the player
        // has less than that amount.
        int goldCost = int.Parse(DataSingleton<HeroWashMgr>.instance._GetValueByPropertyName("1", HeroWashKey.cost));
        int gold = DataSingleton<UserMgr>.instance.GetGold();
        this.Context.WashGoldNum = goldCost.ToString();
        this.Context.WashGoldNumColor = ((gold >= goldCost) ? Color.white : Color.red);
        int stoneCost = int.Parse(DataSingleton<HeroWashMgr>.instance._GetValueByPropertyName("2", HeroWashKey.cost));
        int heroStoneNum = DataSingleton<UserMgr>.instance.GetHeroStoneNum(hid);
        this.Context.WashStoneNum = stoneCost.ToString();
        this.Context.WashStoneNumColor = ((heroStoneNum >= stoneCost) ? Color.white : Color.red);
        int diamCost = int.Parse(DataSingleton<HeroWashMgr>.instance._GetValueByPropertyName("3", HeroWashKey.cost));
        int diam = DataSingleton<UserMgr>.instance.GetDiam();
        this.Context.WashDiamNum = diamCost.ToString();
        this.Context.WashDiamNumColor = ((diam >= diamCost) ? Color.white : Color.red);
        this.Context.WashBNum = DataSingleton<UserMgr>.instance.GetItemCtn("125122") + string.Empty;
        this.Context.WashBNumColor = ((DataSingleton<UserMgr>.instance.GetItemCtn("125122") >= 1) ? Color.white : Color.red);
        int boneCtn = DataSingleton<UserMgr>.instance.GetItemCtn("125121");
        int costBoneNum = int.Parse(DataSingleton<ChangeBornMgr>.instance._GetValueByPropertyName(career, ChangeBornKey.costBoneNum));
        // With enough of the bone item for the career's costBoneNum, the first option shows the
        // owned count and the item icon. Otherwise it shows the career's diamond rate with
        // resource "2"'s icon.
        if (boneCtn >= costBoneNum)
        {
            this.Context.WashANum = DataSingleton<UserMgr>.instance.GetItemCtn("125121") + string.Empty;
            this.Context.WashAIcon = DataSingleton<ItemMgr>.instance._GetValueByPropertyName("125121", ItemKey.image);
        }
        else
        {
            this.Context.WashANum = DataSingleton<ChangeBornMgr>.instance._GetValueByPropertyName(career, ChangeBornKey.costDiamRate);
            this.Context.WashAIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName("2", ResourcesKey.icon);
        }
        this.Context.WashBIcon = DataSingleton<ItemMgr>.instance._GetValueByPropertyName("125122", ItemKey.image);
        this.Context.WashStoneIcon = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId + string.Empty);
        // A second fight value, from GetFightVal with its last argument true, is compared with
        // fightVal taken at the top. Example: 1000 and 1040 give a green "+40", 1040 and 1000 a
        // red "-40". Outside preview mode the label is emptied.
        this.Context.HeroInfo.FightValAdd = DataSingleton<RoleMgr>.instance.GetFightVal(this.Context.CurHeroId, false, string.Empty, true).ToString();
        if (this.Context.ShowSave)
        {
            if (fightVal != int.Parse(this.Context.HeroInfo.FightValAdd))
            {
                if (int.Parse(this.Context.HeroInfo.FightValAdd) > fightVal)
                {
                    this.Context.HeroInfo.FightValAdd = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力[00ff00]+{0}[-]", new object[]
                    {
                        int.Parse(this.Context.HeroInfo.FightValAdd) - fightVal
                    });
                }
                else
                {
                    this.Context.HeroInfo.FightValAdd = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力[ff0000]-{0}[-]", new object[]
                    {
                        fightVal - int.Parse(this.Context.HeroInfo.FightValAdd)
                    });
                }
            }
            else
            {
                this.Context.HeroInfo.FightValAdd = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力[ffffff]+0[-]");
            }
        }
        else
        {
            this.Context.HeroInfo.FightValAdd = string.Empty;
        }
    }

    /// <summary>
    /// Sets a wash bar directly when the item was last shown for another hero or nothing moves.
    /// Otherwise it animates. The string form of StartCoroutine takes a single argument, so the
    /// four values are packed into one object array.
    /// </summary>
    public void ShowWashBar(decimal begin, decimal target, decimal right, WashItem item)
    {
        if (item.curWashHeroId != this.Context.CurHeroId || begin == target)
        {
            item.Progress = target / right;
            item.curWashHeroId = this.Context.CurHeroId;
        }
        else
        {
            object[] args = new object[]
            {
                begin,
                target,
                right,
                item
            };
            base.StartCoroutine("DelayShowWashBar", args);
        }
    }

    /// <summary>
    /// Coroutine that eases item.Progress from begin to target, with t = 20 * elapsed, about 0.05
    /// s. It stops when the value passes the target in either direction, then sets the exact final
    /// ratio, because the float round-trip in the loop may not land on it.
    /// </summary>
    public IEnumerator DelayShowWashBar(object[] objs)
    {
        decimal begin = decimal.Parse(objs[0].ToString());
        decimal target = decimal.Parse(objs[1].ToString());
        decimal right = decimal.Parse(objs[2].ToString());
        WashItem item = objs[3] as WashItem;
        if (begin == target)
        {
            yield break;
        }
        float curTime = 0f;
        while (true)
        {
            item.curWashExp = Convert.ToDecimal(Mathf.Lerp((float)begin, (float)target, 20f * curTime));
            item.Progress = item.curWashExp / right;
            if (begin > target)
            {
                if (item.curWashExp <= target)
                {
                    break;
                }
            }
            else if (item.curWashExp >= target)
            {
                break;
            }
            curTime += Time.deltaTime;
            yield return null;
        }
        item.Progress = target / right;
        yield break;
    }

    /// <summary>
    /// Looks up the four quality effect children by name. Any that are missing stay null.
    /// </summary>
    private void InitHeroEffect()
    {
        this.ef2 = NguiUtils.GetGameObjectByName(base.gameObject, "ef_role_02");
        this.ef3 = NguiUtils.GetGameObjectByName(base.gameObject, "ef_role_03");
        this.ef4 = NguiUtils.GetGameObjectByName(base.gameObject, "ef_role_04");
        this.ef5 = NguiUtils.GetGameObjectByName(base.gameObject, "ef_role_05");
    }

    /// <summary>
    /// Turns all four effects off, then turns on only the one for quality 2 to 5. Any other
    /// quality, 1 included, shows none.
    /// </summary>
    private void ShowQualityEffects(int quality)
    {
        if (this.ef2 != null)
        {
            NGUITools.SetActive(this.ef2, false);
        }
        if (this.ef3 != null)
        {
            NGUITools.SetActive(this.ef3, false);
        }
        if (this.ef4 != null)
        {
            NGUITools.SetActive(this.ef4, false);
        }
        if (this.ef5 != null)
        {
            NGUITools.SetActive(this.ef5, false);
        }
        if (quality == 2)
        {
            if (this.ef2 != null)
            {
                NGUITools.SetActive(this.ef2, true);
            }
        }
        else if (quality == 3)
        {
            if (this.ef3 != null)
            {
                NGUITools.SetActive(this.ef3, true);
            }
        }
        else if (quality == 4)
        {
            if (this.ef4 != null)
            {
                NGUITools.SetActive(this.ef4, true);
            }
        }
        else if (quality == 5 && this.ef5 != null)
        {
            NGUITools.SetActive(this.ef5, true);
        }
    }

    /// <summary>
    /// Stores the hero's cid and shows its current skin model, or the awake model while the page is
    /// in awake state. This also replaces any skin preview.
    /// </summary>
    public void RefreshHeroModel(string hid)
    {
        string skinId = DataSingleton<HeroSkinMgr>.instance.GetSkinId(hid, false);
        string unlockLv = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.unlockLv);
        this.Context.cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + string.Empty);
        this.Context.HeroModel = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(hid, true, false);
        if (this.Context.IsAwakeState)
        {
            this.Context.HeroModel = DataSingleton<HeroSkinMgr>.instance.GetHeroAwakeSkinModel(hid, true, false);
        }
    }

    /// <summary>
    /// Ignores broadcasts for a hero other than the one shown. Otherwise it redraws the model and
    /// skin list and recomputes the player's fight value.
    /// </summary>
    private void UseHeroSkin(string hid, bool resetPosition)
    {
        if (this.Context.CurHeroId != hid)
        {
            return;
        }
        this.RefreshHeroModel(hid);
        this.RefreshSkins(hid, resetPosition);
        DataSingleton<UserMgr>.instance.SetFightVal();
    }

    /// <summary>
    /// Rebuilds the skin list for hid. Only skins marked isComplete "1" are listed. Each gets a
    /// state and is sorted by its order column, and the list is copied into Context.Skins.
    /// resetPosition scrolls the list back to the start.
    /// </summary>
    private void RefreshSkins(string hid, bool resetPosition = true)
    {
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + string.Empty);
        string skinId = DataSingleton<HeroSkinMgr>.instance.GetSkinId(hid, false);
        List<string> allSkins = DataSingleton<HeroSkinMgr>.instance.GetAllSkins(hid, true);
        List<HeroSkinItem> skinItems = new List<HeroSkinItem>();
        for (int i = 0; i < allSkins.Count; i++)
        {
            string skinCid = allSkins[i];
            if (DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinCid, HeroSkinKey.isComplete + string.Empty) == "1")
            {
                HeroSkinItem heroSkinItem = new HeroSkinItem();
                heroSkinItem.CID = skinCid;
                heroSkinItem.Name = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinCid, HeroSkinKey.name + string.Empty);
                int unlockLv = int.Parse(DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinCid, HeroSkinKey.unlockLv + string.Empty));
                // The last digit of the hero's cid is its step, compared with the skin's unlockLv.
                int heroStep = int.Parse(cid.Substring(cid.Length - 1));
                string borderLv = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinCid, HeroSkinKey.borderLv + string.Empty);
                string chipCost = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinCid, HeroSkinKey.chipCost + string.Empty);
                // State priority: 1 equipped, 2 owned, then 4 or 5 from chip progress when a chip
                // cost exists, 3 when locked by step, else 4.
                if (skinId == skinCid)
                {
                    heroSkinItem.State = 1;
                }
                else if (DataSingleton<UserHeroSkinMgr>.instance.HaveSkin(skinCid))
                {
                    heroSkinItem.State = 2;
                }
                else if (!string.IsNullOrEmpty(chipCost) && chipCost != "0")
                {
                    // A chip cost is "itemId&count". Example: 12 owned of 30 gives state 4, 0.4
                    // and "12/30". 45 owned gives state 5 with progress capped at 1.
                    string[] chipParts = chipCost.Split(new char[]
                    {
                        '&'
                    });
                    int chipCtn = DataSingleton<UserMgr>.instance.GetItemCtn(chipParts[0]);
                    if (chipCtn < int.Parse(chipParts[1]))
                    {
                        heroSkinItem.State = 4;
                        heroSkinItem.ShowProgress = true;
                        heroSkinItem.Progress = chipCtn / float.Parse(chipParts[1]);
                        heroSkinItem.ProgressDis = string.Format("{0}/{1}", chipCtn, chipParts[1]);
                    }
                    else
                    {
                        heroSkinItem.State = 5;
                        heroSkinItem.ShowProgress = true;
                        heroSkinItem.Progress = (chipCtn / float.Parse(chipParts[1]) <= 1f) ? (chipCtn / float.Parse(chipParts[1])) : 1f;
                        heroSkinItem.ProgressDis = string.Format("{0}/{1}", chipCtn, chipParts[1]);
                    }
                }
                else if (unlockLv != 0 && heroStep < unlockLv)
                {
                    heroSkinItem.State = 3;
                    heroSkinItem.LockTip = string.Format("{0}{1}", DataSingleton<RoleMgr>.instance.GetColorName(unlockLv, DataSingleton<LocalizationMgr>.instance.GetValue(this.heroSteps[unlockLv - 1])), Tools.TargetColorText(Color.black, DataSingleton<LocalizationMgr>.instance.GetValue("解锁")));
                }
                else
                {
                    heroSkinItem.State = 4;
                }
                heroSkinItem.StepBg = string.Format("head_box{0}b", borderLv);
                // The border sprite name gets an extra "1" for skins that have a step lock.
                if (unlockLv == 0)
                {
                    heroSkinItem.StepBorder = string.Format("head_box{0}a", borderLv);
                }
                else
                {
                    heroSkinItem.StepBorder = string.Format("head_box{0}1a", borderLv);
                }
                heroSkinItem.Icon = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinCid, HeroSkinKey.icon + string.Empty);
                heroSkinItem.order = int.Parse(DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinCid, HeroSkinKey.order + string.Empty));
                this.SetSkinAttrs(skinCid, heroSkinItem.Attrs);
                skinItems.Add(heroSkinItem);
            }
        }
        this.Context.HaveSkin = (skinItems.Count != 0);
        skinItems.Sort(new Comparison<HeroSkinItem>(this.SkinCompare));
        Tools.CopyContextList<HeroSkinItem>(skinItems, this.Context.Skins);
        if (resetPosition)
        {
            this.skinScroll.ResetPosition();
        }
    }

    /// <summary>
    /// Ascending by order. Equal orders compare as 0, and List.Sort does not keep their original
    /// order.
    /// </summary>
    private int SkinCompare(HeroSkinItem hsi1, HeroSkinItem hsi2)
    {
        if (hsi1.order < hsi2.order)
        {
            return -1;
        }
        if (hsi1.order > hsi2.order)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// attrAdd "0" means no bonus. Otherwise it is a comma list of name&amp;value pairs, each shown
    /// as "localized name+value". The result replaces the whole collection.
    /// </summary>
    private void SetSkinAttrs(string skinId, EZData.Collection<EquipAttriCtx> attrsCollection)
    {
        string attrAdd = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.attrAdd + string.Empty);
        List<EquipAttriCtx> attrs = new List<EquipAttriCtx>();
        if (attrAdd != "0")
        {
            string[] pairs = attrAdd.Split(new char[]
            {
                ','
            });
            for (int i = 0; i < pairs.Length; i++)
            {
                string[] pair = pairs[i].Split(new char[]
                {
                    '&'
                });
                EquipAttriCtx equipAttriCtx = new EquipAttriCtx();
                equipAttriCtx.IsShow = true;
                equipAttriCtx.AttriVal = DataSingleton<LocalizationMgr>.instance.GetValue(pair[0]) + "+" + pair[1];
                attrs.Add(equipAttriCtx);
            }
        }
        Tools.CopyContextList<EquipAttriCtx>(attrs, attrsCollection);
    }

    /// <summary>
    /// Fills a HeroAttrCtx collection from roleDatas. Every item is hidden first, then item i shows
    /// attrNames[i] when that name exists. A missing name leaves its slot hidden instead of
    /// shifting later names up, and the collection grows when there are more names than items.
    /// </summary>
    private void SetHeroInfo(Dictionary<string, string> roleDatas, string[] attrNames, EZData.Collection<HeroAttrCtx> HeroAttrCollection)
    {
        for (int i = 0; i < HeroAttrCollection.Count; i++)
        {
            HeroAttrCollection.GetItem(i).IsShow = false;
        }
        for (int i = 0; i < attrNames.Length; i++)
        {
            string attr = attrNames[i];
            if (roleDatas.ContainsKey(attr))
            {
                HeroAttrCtx heroAttrCtx;
                if (i < HeroAttrCollection.Count)
                {
                    heroAttrCtx = HeroAttrCollection.GetItem(i);
                }
                else
                {
                    heroAttrCtx = new HeroAttrCtx();
                    HeroAttrCollection.Add(heroAttrCtx);
                }
                heroAttrCtx.IsShow = true;
                heroAttrCtx.Icon = "icon_" + attr;
                heroAttrCtx.attr = attr;
                heroAttrCtx.IsShow = true;
                heroAttrCtx.AttrName = DataSingleton<LocalizationMgr>.instance.GetValue(attr) + "：";
                double attrValue = double.Parse(roleDatas[attr]);
                // Attributes not listed in baseAttrs add a percentage v / (v + 1115) * 100 with
                // three decimals. Example: 1115 gives "1115(50.000%)", 0 gives "0(0.000%)".
                heroAttrCtx.AttrVal = (this.baseAttrs.ToList<string>().Contains(attr) ? Tools.FloatStringToInt(roleDatas[attr]).ToString() : string.Format("{0}({1}%)", Tools.FloatStringToInt(roleDatas[attr]).ToString(), (attrValue / (attrValue + 1115.0) * 100.0).ToString("0.000")));
            }
        }
    }

    /// <summary>
    /// Refreshes the six equipment slots of hId. EquipBoxCollection must already hold six items,
    /// and heroEquips must list six ids in slot order, with "0" or empty meaning an empty slot.
    /// Each box gets its icon, level, tags and upgrade flags, and a red point when any upgrade flag
    /// or HasAvaliableEquip is true.
    /// </summary>
    public void RefreshHeroEquipInfo(string hId)
    {
        string heroCid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hId, UserRolesKey.cid);
        string career = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroCid, RoleKey.career);
        List<string> heroEquips = DataSingleton<RoleMgr>.instance.GetHeroEquips(hId, false);
        for (int i = 0; i < 6; i++)
        {
            EquipBoxCtx item = this.Context.EquipBoxCollection.GetItem(i);
            item.hid = hId;
            item.HasBetterEquip = false;
            item.HasAvaliableEquip = false;
            item.CanUpAdanvace = false;
            item.CanStrenge = false;
            item.HasSoul = string.Empty;
            item.HasSuit = string.Empty;
            // Slot type is the one-based slot number as a string, "1" to "6".
            item.type = string.Concat(i + 1);
            string aEid = heroEquips[i];
            item.eid = aEid;
            bool canUpStar = false;
            if (!string.IsNullOrEmpty(aEid.ToString()) && aEid.ToString() != "0")
            {
                string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(aEid.ToString(), UserEquipKey.cid + string.Empty);
                Dictionary<string, string> valuesById = DataSingleton<EquipMgr>.instance.GetValuesById(cid);
                item.IconName = valuesById[EquipKey.icon + string.Empty];
                item.ShowIcon = true;
                item.cid = cid;
                item.LevelTxt = "Lv" + DataSingleton<UserEquipMgr>.instance.GetEquipLevel(aEid, false);
                if (DataSingleton<UserEquipMgr>.instance.HasBetterEquip(aEid, career, hId))
                {
                    item.HasBetterEquip = true;
                }
                if (DataSingleton<UserEquipMgr>.instance.IsActiveSoul(aEid, false))
                {
                    item.HasSoul = "1";
                }
                if (DataSingleton<UserEquipMgr>.instance.IsActiveSuit(aEid, false))
                {
                    item.HasSuit = "1";
                }
                if (DataSingleton<UserEquipMgr>.instance.HasAdvancetenMat(aEid))
                {
                    item.CanUpAdanvace = true;
                }
                if (DataSingleton<UserEquipMgr>.instance.HasStrenghtenMat(aEid))
                {
                    item.CanStrenge = true;
                }
                item.EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(aEid, false);
                item.StarLv = DataSingleton<UserEquipMgr>.instance.GetStarLv(aEid, false);
                canUpStar = DataSingleton<UserEquipMgr>.instance.IsCanUpStarEquip(aEid);
            }
            else
            {
                item.LevelTxt = string.Empty;
                item.IconName = "plane_equip";
                item.ShowIcon = false;
                if (DataSingleton<UserEquipMgr>.instance.HasAvaliableEquip(item.type, career, hId, true))
                {
                    item.HasAvaliableEquip = false;
                }
                else
                {
                    item.HasAvaliableEquip = false;
                }
            }
            if (item.HasAvaliableEquip || canUpStar || item.CanStrenge || item.CanUpAdanvace)
            {
                item.IsShowRedPoint = true;
            }
            else
            {
                item.IsShowRedPoint = false;
            }
        }
        // HasBetterEquip is cleared again for every box afterwards, so the flag set in the loop is
        // not left set when this method returns.
        this.CleanRedPointAndUpAttactTip();
    }

    /// <summary>
    /// Returns early on an empty collection. Otherwise it clears HasBetterEquip on every equipment
    /// box.
    /// </summary>
    private void CleanRedPointAndUpAttactTip()
    {
        if (this.Context.EquipBoxCollection.Count == 0)
        {
            return;
        }
        for (int i = 0; i < this.Context.EquipBoxCollection.Count; i++)
        {
            this.Context.EquipBoxCollection.GetItem(i).HasBetterEquip = false;
        }
    }

    /// <summary>
    /// After one-key equip, the full hero view is rebuilt and the player fight value recomputed.
    /// </summary>
    private void OneKeyEquipSuccess()
    {
        this.RefreshHeroInfo(this.Context.CurHeroId, false);
        DataSingleton<UserMgr>.instance.SetFightVal();
    }

    protected override void OnBringOut()
    {
        base.OnBringOut();
        // Clearing CurHeroId makes the next RefreshHeroInfo treat any hero as a change, which
        // resets awake state and the fight-value effects.
        this.Context.CurHeroId = null;
    }

    /// <summary>
    /// Any batched skill level-ups are sent before the page leaves. The bottom hero strip is
    /// dismissed and effects are reset.
    /// </summary>
    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        if (this.skillInfo.Count != 0)
        {
            this.SendSkillLevelUpInfo(this.upLevelSkillItem, this.skillInfo);
            Debuger.Log("OnBringOut-----------------------------send Skill info");
        }
        else
        {
            Debuger.Log("OnBringOut-----------------------------Skill info is null");
        }
        MonoSingleton<MainPageMgr>.instance.BringBottomPage(false, null, PosType.pos);
        this.ResetEffects();
        Messenger.Broadcast("RefreshRedPoints");
    }

    /// <summary>
    /// Entry order matters. Flags and module state are read first, then the bottom strip is shown
    /// and a hero is selected in it. The hero it reports is refreshed, and only then is the chosen
    /// tab clicked, which relies on the hero data being in place.
    /// </summary>
    protected override void OnPreBringIn()
    {
        this.ResetHintBagView();
        this.Context.WashIsOpen = DataSingleton<ModuleMgr>.instance.IsOpenModuleByFightScene("38");
        DataSingleton<FettersMgr>.instance.identifie = 0;
        this.Context.CurPreHeroSkin = string.Empty;
        this.PageFetterInit();
        base.OnPreBringIn();
        this.isOpenSkillLevelUp = Tools.IsOpenSkillUpLevel();
        this.Context.SkillInfo.IsOpenLevelUp = this.isOpenSkillLevelUp;
        this.isOpenInject = Tools.IsOpenUpQuality();
        this.Context.SkinButtonName = DataSingleton<LocalizationMgr>.instance.GetValue("羁绊");
        this.feters.SetActive(false);
        this.Context.IsAwakeState = false;
        MonoSingleton<MainPageMgr>.instance.BringBottomPage(true, this, PosType.pos);
        if (string.IsNullOrEmpty(this.defaultHid))
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ClickFirst();
        }
        else
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ClickHero(this.defaultHid);
        }
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowTeamChecks(false, "pos", 1);
        string selectedHid = MonoSingleton<MainPageMgr>.instance.Context.pageBottom.GetSelectedHid();
        Debuger.Log("SelectHid : " + selectedHid);
        this.RefreshAll(selectedHid);
        this.tabButtons[this.selectShow].tabButton.OnClick();
    }

    /// <summary>
    /// FetterModuleIsOpen is set to the opposite of ModuleIsOpenById's result. InitFetters later
    /// assigns the direct result for the hero being shown.
    /// </summary>
    private void PageFetterInit()
    {
        string lockTip = string.Empty;
        if (MonoSingleton<MainPageMgr>.instance.ModuleIsOpenById("34", ref lockTip))
        {
            this.Context.FetterModuleIsOpen = false;
        }
        else
        {
            this.Context.FetterModuleIsOpen = true;
        }
    }

    /// <summary>
    /// Back from a page opened on top: the bottom strip comes back if it was hidden, heroes are
    /// re-sorted, and the current tab is clicked again. Then the area the closed page could have
    /// changed is refreshed.
    /// </summary>
    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);
        if (!MonoSingleton<MainPageMgr>.instance.IsShowPageBottom())
        {
            MonoSingleton<MainPageMgr>.instance.BringBottomPage(true, this, PosType.pos);
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowTeamChecks(false, "pos", 1);
        }
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ResortHeros(true);
        this.tabButtons[this.Context.SelectShow].tabButton.OnClick();
        if (higherPage is PageQualityUpSuccess)
        {
            this.RefreshHeroModel(this.Context.CurHeroId);
        }
        if (higherPage is PageWash)
        {
            this.RefreshDetailWash(this.Context.CurHeroId);
        }
        if (higherPage is PageNewGetInfo)
        {
            this.RefreshSkins(this.curHeroId, true);
            this.BrushFeterHero(this.curHeroId);
        }
        if (higherPage is PageGetHero)
        {
            this.BrushFeterHero(this.curHeroId);
        }
    }

    /// <summary>
    /// Batched skill level-ups are sent before another page covers this one.
    /// </summary>
    protected override void OnOpenHigherPage(TweenPage higherPage)
    {
        base.OnOpenHigherPage(higherPage);
        if (this.skillInfo.Count != 0)
        {
            this.SendSkillLevelUpInfo(this.upLevelSkillItem, this.skillInfo);
            Debuger.Log("OnOpenHigherPage-----------------------------send Skill info");
        }
        else
        {
            Debuger.Log("OnOpenHigherPage----------------------------- Skill info is null");
        }
    }

    /// <summary>
    /// Sends the pending skill batch first, then the one-key request "2006" with op "1" for hid.
    /// OneKeyDownEquip sends the same request with op "0".
    /// </summary>
    public void OneKeyEquip(string hid)
    {
        if (this.skillInfo.Count != 0)
        {
            this.SendSkillLevelUpInfo(this.upLevelSkillItem, this.skillInfo);
        }
        Dictionary<string, object> requestData = new Dictionary<string, object>();
        List<Dictionary<string, string>> allEquips = new List<Dictionary<string, string>>();
        allEquips.AddRange(DataSingleton<UserEquipMgr>.instance.IdDataDic.Values);
        requestData.Add("rid", hid);
        requestData.Add("op", "1");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2006", requestData, true);
    }

    public void OneKeyDownEquip(string hid)
    {
        if (this.skillInfo.Count != 0)
        {
            this.SendSkillLevelUpInfo(this.upLevelSkillItem, this.skillInfo);
        }
        Dictionary<string, object> requestData = new Dictionary<string, object>();
        List<Dictionary<string, string>> allEquips = new List<Dictionary<string, string>>();
        allEquips.AddRange(DataSingleton<UserEquipMgr>.instance.IdDataDic.Values);
        requestData.Add("rid", hid);
        requestData.Add("op", "0");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2006", requestData, true);
    }

    /// <summary>
    /// Bottom strip hero click. The preview is cleared and pending skills are sent even when the
    /// click is then ignored. It is ignored while hidden, when another page is on top, or for the
    /// hero already shown. The named coroutine is stopped by name, which works because
    /// OnGetNewPoint starts it by name.
    /// </summary>
    private void OnClickBottom(string hid)
    {
        this.Context.CurPreHeroSkin = string.Empty;
        if (this.skillInfo.Count != 0)
        {
            this.SendSkillLevelUpInfo(this.upLevelSkillItem, this.skillInfo);
        }
        if (!base.IsShow)
        {
            return;
        }
        if (MonoSingleton<MainPageMgr>.instance.GetCurLayerPage() != this)
        {
            return;
        }
        if (this.Context.CurHeroId == hid)
        {
            return;
        }
        base.StopCoroutine("WaitForGetNewPointEffect");
        this.RefreshAll(hid);
        if (MonoSingleton<MainPageMgr>.instance.Context.pageBage && this.Context.IsShowBag)
        {
            Messenger.Broadcast("RefreshBag");
        }
    }

    /// <summary>
    /// Full refresh for a new hero. The skin list is emptied, effects reset, hero info rebuilt,
    /// then the refresher for the current tab runs, and the red-point flags are recomputed.
    /// </summary>
    private void RefreshAll(string hid)
    {
        this.Context.Skins.Clear();
        this.ResetEffects();
        this.RefreshHeroInfo(hid, false);
        // Tab 0 needs nothing extra. Tab 2 redraws skills, tab 3 skins, and any other tab, 1 and 4
        // included, the star map.
        if (this.Context.SelectShow == 0)
        {
        }
        else if (this.Context.SelectShow == 2)
        {
            this.RefreshSkills();
        }
        else if (this.Context.SelectShow == 3)
        {
            this.RefreshSkins(hid, true);
        }
        else
        {
            this.RefreshStarMap(hid, true, true, 0);
        }
        this.Context.IsCanUpStar = MonoSingleton<RedPointHandle>.instance.IsHeroCanUpStar(hid);
        this.Context.IsCanUpQuality = MonoSingleton<RedPointHandle>.instance.IsHeroCanUpQuality(hid);
        this.Context.IsCanUpSkill = MonoSingleton<RedPointHandle>.instance.IsHeroCanUpSkillLevel(hid);
        this.Context.IsCanUpLevel = MonoSingleton<RedPointHandle>.instance.IsHeroCanUpLevel(hid);
        this.Context.IsShowDetailInfoRedPoint = MonoSingleton<RedPointHandle>.instance.IsHeroCanWash(hid);
        this.Context.IsHeroSkinCanMake = MonoSingleton<RedPointHandle>.instance.IsHeroSkinCanMake(hid);
    }

    /// <summary>
    /// Same red-point flags as RefreshAll, plus a request for the bottom strip to redraw its own
    /// badges.
    /// </summary>
    private void RefreshAllRedPoint(string hid)
    {
        this.Context.IsCanUpStar = MonoSingleton<RedPointHandle>.instance.IsHeroCanUpStar(hid);
        this.Context.IsCanUpQuality = MonoSingleton<RedPointHandle>.instance.IsHeroCanUpQuality(hid);
        this.Context.IsCanUpSkill = MonoSingleton<RedPointHandle>.instance.IsHeroCanUpSkillLevel(hid);
        this.Context.IsCanUpLevel = MonoSingleton<RedPointHandle>.instance.IsHeroCanUpLevel(hid);
        this.Context.IsHeroSkinCanMake = MonoSingleton<RedPointHandle>.instance.IsHeroSkinCanMake(hid);
        this.Context.IsShowDetailInfoRedPoint = MonoSingleton<RedPointHandle>.instance.IsHeroCanWash(hid);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowRedPoints(true);
    }

    /// <summary>
    /// The skin list is refreshed without scrolling back, then hero info, ordering, badges and
    /// player fight value.
    /// </summary>
    public void OnUpdateHeroInfo()
    {
        this.RefreshSkins(this.Context.CurHeroId, false);
        this.RefreshHeroInfo(this.Context.CurHeroId, false);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ResortHeros(true);
        this.RefreshAllRedPoint(this.Context.CurHeroId);
        DataSingleton<UserMgr>.instance.SetFightVal();
    }

    public override void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.BringHeroPage(false, 0, string.Empty);
    }

    /// <summary>
    /// Setting the id before Init makes the fetter context build for this hero.
    /// </summary>
    public void BrushFeterHero(string hid)
    {
        this.Context.heroFetersContext.ID = hid;
        this.Context.heroFetersContext.Init();
    }

    /// <summary>
    /// Fills the six skill items for the current hero. They are created once, on the first call.
    /// Display slots 2 and 3 swap their source: display i = 2 shows skillIds[3] as skill index 4,
    /// and i = 3 shows skillIds[2] as index 3. skillIds is assumed to hold at most six ids.
    /// </summary>
    public void RefreshSkills()
    {
        string curHeroId = this.Context.CurHeroId;
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(curHeroId, UserRolesKey.cid + string.Empty);
        List<string> skillIds = DataSingleton<UserRolesMgr>.instance.GetSkillIds(curHeroId);
        List<string> avaliableSkills = DataSingleton<UserRolesMgr>.instance.GetAvaliableSkills(curHeroId);
        this.RefreshSkillPoint();
        if (this.Context.SkillInfo.SkillCollection.Count == 0)
        {
            for (int i = 0; i < 6; i++)
            {
                SkillItem item = new SkillItem();
                this.Context.SkillInfo.SkillCollection.Add(item);
            }
        }
        for (int i = 0; i < skillIds.Count; i++)
        {
            int slotIndex = i;
            if (i == 2)
            {
                slotIndex = 3;
            }
            if (i == 3)
            {
                slotIndex = 2;
            }
            SkillItem item = this.Context.SkillInfo.SkillCollection.GetItem(i);
            string skillId = skillIds[slotIndex];
            this.SetSkillItem(item, skillId, false, curHeroId, slotIndex + 1);
        }
        this.Context.IsCanUpSkill = MonoSingleton<RedPointHandle>.instance.IsHeroCanUpSkillLevel(curHeroId);
    }

    /// <summary>
    /// Configures one SkillItem for the one-based skillIndex. It sets the kind (active, blue or
    /// halo), lock state and unlock text, max-level state, the hero-level gate, name, icon,
    /// cooldown, gold price and description. skillIndex selects the level from GetSkillLevels, so
    /// that array must be at least skillIndex long.
    /// </summary>
    private void SetSkillItem(SkillItem item, string skillId, bool isAvailable, string hid, int skillIndex)
    {
        int exp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.exp + string.Empty));
        int heroLevel = DataSingleton<ExpMgr>.instance.GetHeroLevel(exp);
        int[] skillLevels = DataSingleton<UserRolesMgr>.instance.GetSkillLevels(hid, false);
        int skillLevel = skillLevels[skillIndex - 1];
        int maxSkillLevel = DataSingleton<ExpMgr>.instance.GetMaxSkillLevel(skillId);
        int starLv = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv + string.Empty));
        if (skillLevel < 1)
        {
            isAvailable = false;
        }
        item.GoldColor = Constant.white1;
        item.UpBottomColor = Color.white;
        int heroStarLv = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv + string.Empty));
        // Indices 1 and 2 are always active skills and 7 is special. Others are active when the
        // id's last two digits are 10 or less. Above that, the halo table's skillType picks blue
        // ("0") or halo ("1"). Example: an id ending "12" is looked up in the halo table.
        if (skillIndex == 1 || skillIndex == 2)
        {
            item.IsSkill = true;
            item.IsBlue = false;
            item.IsHalo = false;
        }
        else if (skillIndex == 7)
        {
            item.IsSkill = false;
            item.IsBlue = false;
            item.IsHalo = false;
        }
        else
        {
            if (int.Parse(skillId.Substring(skillId.Length - 2, 2)) <= 10)
            {
                item.IsSkill = true;
                item.IsBlue = false;
                item.IsHalo = false;
            }
            else
            {
                item.IsSkill = false;
                string skillType = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillId, HaloKey.skillType);
                if (skillType == "0")
                {
                    item.IsBlue = true;
                    item.IsHalo = false;
                }
                else if (skillType == "1")
                {
                    item.IsBlue = false;
                    item.IsHalo = true;
                }
            }
        }
        item.skillId = skillId;
        item.hid = hid;
        item.skillIndex = skillIndex;
        item.IsOpenSkill = this.isOpenSkillLevelUp;
        item.IsLock = (skillLevel < 1);
        // Only active and blue skills can reach a level cap. Any other kind is always treated as
        // maxed.
        if (item.IsSkill)
        {
            item.IsMaxLevel = (skillLevel >= maxSkillLevel);
        }
        else if (item.IsBlue)
        {
            item.IsMaxLevel = (skillLevel >= maxSkillLevel);
        }
        else
        {
            item.IsMaxLevel = true;
        }
        // When the skill may not rise at the current hero level, the required level is skillLevel
        // * heroPerLv + 1. Example: level 4 with heroPerLv 5 needs hero level 21.
        if (!DataSingleton<UserRolesMgr>.instance.IsSkillLevelInHeroLevel(skillIndex, hid, skillLevel, item.skillId))
        {
            int heroPerLv = 0;
            if (Tools.isHaloSkill(item.skillId))
            {
                heroPerLv = int.Parse(DataSingleton<HaloMgr>.instance._GetValueByPropertyName(item.skillId, HaloKey.heroPerLv + string.Empty));
            }
            else
            {
                heroPerLv = int.Parse(DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(item.skillId, SkillDataKey.heroPerLv + string.Empty));
            }
            int needHeroLv = skillLevel * heroPerLv + 1;
            item.OpenDescript = DataSingleton<LocalizationMgr>.instance.GetValue("需英雄{0}级", new object[]
            {
                needHeroLv
            });
            item.IsShowLevelUp = false;
        }
        else
        {
            item.IsShowLevelUp = true;
        }
        // Locked skills name the quality row that unlocks them: index 3 reads row "3", 4 row "2",
        // 5 row "4", 6 row "5". Index 7 uses a fixed localized text.
        if (item.IsLock)
        {
            if (skillIndex == 3)
            {
                string qualityName = DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName("3", RoleStarKey.heroquality);
                item.OpenDescript = DataSingleton<LocalizationMgr>.instance.GetValue("{0}品阶解锁", new object[]
                {
                    qualityName
                });
            }
            else if (skillIndex == 4)
            {
                string qualityName = DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName("2", RoleStarKey.heroquality);
                item.OpenDescript = DataSingleton<LocalizationMgr>.instance.GetValue("{0}品阶解锁", new object[]
                {
                    qualityName
                });
            }
            else if (skillIndex == 5)
            {
                string qualityName = DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName("4", RoleStarKey.heroquality);
                item.OpenDescript = DataSingleton<LocalizationMgr>.instance.GetValue("{0}品阶解锁", new object[]
                {
                    qualityName
                });
            }
            else if (skillIndex == 6)
            {
                string qualityName = DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName("5", RoleStarKey.heroquality);
                item.OpenDescript = DataSingleton<LocalizationMgr>.instance.GetValue("{0}品阶解锁", new object[]
                {
                    qualityName
                });
            }
            else if (skillIndex == 7)
            {
                item.OpenDescript = DataSingleton<LocalizationMgr>.instance.GetValue("英雄六星解锁");
            }
        }
        // The seventh skill has no level-up. It counts as max at star 7 and shows a next-star hint
        // at star 6.
        if (skillIndex == 7)
        {
            item.IsShowLevelUp = false;
            item.IsMaxLevel = (heroStarLv == 7);
            if (heroStarLv == 6)
            {
                item.OpenDescript = DataSingleton<LocalizationMgr>.instance.GetValue("下一级七星");
            }
        }
        if (item.IsSkill)
        {
            item.Name = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.name + string.Empty);
            item.Icon = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.icon + string.Empty);
            string coolTime = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.coolTime + string.Empty);
            if (coolTime == "0")
            {
                item.Cd = DataSingleton<LocalizationMgr>.instance.GetValue("无");
            }
            else
            {
                item.Cd = DataSingleton<LocalizationMgr>.instance.GetValue("{0}秒", new object[]
                {
                    coolTime
                });
            }
            item.SkillType = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.type + string.Empty);
        }
        else
        {
            item.Name = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillId, HaloKey.name + string.Empty);
            item.Icon = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillId, HaloKey.icon + string.Empty);
            item.Cd = DataSingleton<LocalizationMgr>.instance.GetValue("无");
            item.SkillType = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillId, HaloKey.type + string.Empty);
        }
        item.Level = "Lv" + skillLevel;
        // Only the six regular skills show a gold price, colored red when it exceeds the gold
        // owned.
        if (skillIndex <= 6)
        {
            int skillLevelUpPrice = DataSingleton<ExpMgr>.instance.GetSkillLevelUpPrice(hid, skillIndex, skillLevel, item.skillId);
            item.Gold = DataSingleton<LocalizationMgr>.instance.GetValue("（{0}" + DataSingleton<LocalizationMgr>.instance.GetValue("gold") + "）", new object[]
            {
                skillLevelUpPrice
            });
            if (skillLevelUpPrice > DataSingleton<UserMgr>.instance.GetGold())
            {
                item.GoldColor = Tools.StringToColor(Constant.red1);
            }
        }
        else
        {
            item.Gold = string.Empty;
        }
        item.ShortDescript = DataSingleton<SkillDataMgr>.instance.GetSkillDescript(skillId, item.IsSkill, true, skillLevel, hid);
    }

    /// <summary>
    /// Each tab handler first sends pending skill level-ups, sets SelectShow, refreshes its own
    /// area and resets effects. Only the base tab shows the level-up panel and re-runs its
    /// bring-in.
    /// </summary>
    public void OnClickTabBaseAttr()
    {
        if (this.skillInfo.Count != 0)
        {
            this.SendSkillLevelUpInfo(this.upLevelSkillItem, this.skillInfo);
        }
        this.Context.SelectShow = 0;
        this.RefreshHeroInfo(this.Context.CurHeroId, true);
        this.ResetEffects();
        NGUITools.SetActive(this.pageUpLevel.gameObject, true);
        this.pageUpLevel.PublicOnPreBringIn();
    }

    public void OnClickTabSkillAttr()
    {
        if (this.skillInfo.Count != 0)
        {
            this.SendSkillLevelUpInfo(this.upLevelSkillItem, this.skillInfo);
        }
        this.Context.SelectShow = 2;
        this.skillScrollView.ResetPosition();
        this.RefreshSkills();
        this.ResetEffects();
        NGUITools.SetActive(this.pageUpLevel.gameObject, false);
    }

    public void OnClickTabAddAttr()
    {
        if (this.skillInfo.Count != 0)
        {
            this.SendSkillLevelUpInfo(this.upLevelSkillItem, this.skillInfo);
        }
        this.Context.SelectShow = 4;
        this.RefreshStarMap(this.Context.CurHeroId, true, true, 0);
        this.ResetEffects();
        NGUITools.SetActive(this.pageUpLevel.gameObject, false);
    }

    public void OnClickTabDetailAttr()
    {
        if (this.skillInfo.Count != 0)
        {
            this.SendSkillLevelUpInfo(this.upLevelSkillItem, this.skillInfo);
        }
        // Stores 1 under the PlayerPrefs key "IsHeroCanWash" before the detail red point is
        // recomputed below.
        PlayerPrefs.SetInt("IsHeroCanWash", 1);
        this.Context.SelectShow = 1;
        this.RefreshHeroInfo(this.Context.CurHeroId, true);
        this.ResetEffects();
        NGUITools.SetActive(this.pageUpLevel.gameObject, false);
        this.Context.IsShowDetailInfoRedPoint = MonoSingleton<RedPointHandle>.instance.IsHeroCanWash(this.curHeroId);
    }

    /// <summary>
    /// Fetters open as their own page, given the current hero and the fetter module flag.
    /// </summary>
    public void OnClickTabFetersAttr()
    {
        if (this.skillInfo.Count != 0)
        {
            this.SendSkillLevelUpInfo(this.upLevelSkillItem, this.skillInfo);
        }
        MonoSingleton<MainPageMgr>.instance.BringFetersAttriPage(true, this.Context.CurHeroId, this.Context.FetterModuleIsOpen);
    }

    /// <summary>
    /// Raises a skill one level locally after the checks pass: not at max, enough gold, at least
    /// one skill point, and hero level allows it. The change is counted in skillInfo for the
    /// batched request. A gold shortfall sends the pending batch before the cost prompt, and zero
    /// points open the buy dialog.
    /// </summary>
    public void OnClickSkillLevelUp(SkillItem item)
    {
        // Arms the debounce in Update even when a check below rejects the click. SkillTempTime is
        // not reset here, so a burst of clicks is sent one second after the first.
        this.CanSendSkillData = true;
        int skillIndex = item.skillIndex;
        string hid = item.hid;
        int skillLevel = DataSingleton<UserRolesMgr>.instance.GetSkillLevels(hid, false)[skillIndex - 1];
        int maxSkillLevel = DataSingleton<ExpMgr>.instance.GetMaxSkillLevel(item.skillId);
        if (skillLevel == maxSkillLevel)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("技能已经达到最大等级"));
            return;
        }
        int skillLevelUpPrice = DataSingleton<ExpMgr>.instance.GetSkillLevelUpPrice(hid, skillIndex, skillLevel, item.skillId);
        int gold = DataSingleton<UserMgr>.instance.GetGold();
        if (skillLevelUpPrice > DataSingleton<UserMgr>.instance.GetGold())
        {
            if (this.skillInfo.Count != 0)
            {
                this.SendSkillLevelUpInfo(item, this.skillInfo);
            }
            MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.goldLimit, skillLevelUpPrice, null, string.Empty);
            return;
        }
        int skillPoints = int.Parse(DataSingleton<UserMgr>.instance.GetValue(string.Concat(UserKey.skillpots)));
        if (skillPoints < 1)
        {
            this.OnClickBuySkill();
            return;
        }
        if (!DataSingleton<UserRolesMgr>.instance.IsSkillLevelInHeroLevel(skillIndex, hid, skillLevel, item.skillId))
        {
            int heroPerLv = 0;
            if (Tools.isHaloSkill(item.skillId))
            {
                heroPerLv = int.Parse(DataSingleton<HaloMgr>.instance._GetValueByPropertyName(item.skillId, HaloKey.heroPerLv + string.Empty));
            }
            else
            {
                heroPerLv = int.Parse(DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(item.skillId, SkillDataKey.heroPerLv + string.Empty));
            }
            int needHeroLv = skillLevel * heroPerLv + 1;
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("需要英雄等级{0}", new object[]
            {
                needHeroLv
            }));
            return;
        }
        this.upLevelSkillItem = item;
        this.CopyUpSkillLevelEffect(item, skillLevelUpPrice);
        this.upLevelSkillPreTime = Time.time;
        // UpLevelSkillTimes counts raises of this item since the last send, and skillInfo stores
        // that running count. Example: three clicks on skill index 3 leave {2: 3}.
        item.UpLevelSkillTimes++;
        if (this.skillInfo.ContainsKey(skillIndex - 1))
        {
            this.skillInfo[skillIndex - 1] = item.UpLevelSkillTimes;
        }
        else
        {
            this.skillInfo.Add(item.skillIndex - 1, item.UpLevelSkillTimes);
        }
    }

    /// <summary>
    /// True only while the stored skill point count is negative.
    /// </summary>
    private bool IsCanSendSkillInfo()
    {
        if (int.Parse(DataSingleton<UserMgr>.instance.GetValue(string.Concat(UserKey.skillpots))) < 0)
        {
            return true;
        }
        return false;
    }

    private void ResetSkillInfo()
    {
    }

    /// <summary>
    /// Sends request "2023" with the hero id, the whole pending map, and the zero-based index of
    /// the given item. Afterwards every item's counter, the sum and the map are reset, so the same
    /// raises are not sent twice.
    /// </summary>
    private void SendSkillLevelUpInfo(SkillItem item, Dictionary<int, int> skillInfo)
    {
        int skillIndex = item.skillIndex;
        string hid = item.hid;
        Dictionary<string, object> requestData = new Dictionary<string, object>();
        requestData.Add("rid", hid);
        requestData.Add("skillInfo", skillInfo);
        requestData.Add("skillIndex", skillIndex - 1);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2023", requestData, true);
        Debuger.Log("协议发送！  ——  UpLevelSkillTimes   ::    " + item.UpLevelSkillTimes);
        for (int i = 0; i < this.Context.SkillInfo.SkillCollection.Count; i++)
        {
            this.Context.SkillInfo.SkillCollection.GetItem(i).UpLevelSkillTimes = 0;
        }
        item.UpLevelSkillTimes = 0;
        this.upLevelSumSkillTimes = 0;
        skillInfo.Clear();
    }

    /// <summary>
    /// Applies one skill level-up to local data before the server answers. It takes one point,
    /// subtracts the gold price, and writes the skill levels with the chosen slot one higher. Then
    /// it redraws, replays the effect, and reports the fight value change.
    /// </summary>
    public void CopyUpSkillLevelEffect(SkillItem item, int price)
    {
        int oldFightVal = int.Parse(this.Context.HeroInfo.FightVal);
        string skillpots = (int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.skillpots)) - 1) + string.Empty;
        string hid = item.hid;
        // When the point count after this spend is "9", the regen timer is stamped with the
        // current server time.
        if (skillpots == "9")
        {
            DataSingleton<UserMgr>.instance.SetValue(UserKey.skillpotcd, MonoSingleton<ServerTimeMgr>.instance.ServerTime + string.Empty, true);
        }
        string skillpotcd = DataSingleton<UserMgr>.instance.GetValue(UserKey.skillpotcd);
        int skillIndex = item.skillIndex;
        int gold = DataSingleton<UserMgr>.instance.GetGold();
        string goldLeft = (gold - price) + string.Empty;
        List<object> skillLevels = new List<object>();
        // Rebuilds the six stored levels with slot skillIndex - 1 raised by one, as a JSON list
        // written straight into the role data.
        for (int i = 0; i < 6; i++)
        {
            int skillLevel = DataSingleton<UserRolesMgr>.instance.GetSkillLevels(hid, false)[i];
            if (skillIndex - 1 == i)
            {
                skillLevel++;
            }
            skillLevels.Add(skillLevel);
        }
        string skillsJson = Json.Serialize(skillLevels);
        DataSingleton<UserRolesMgr>.instance.IdDataDic[hid][UserRolesKey.skills + string.Empty] = skillsJson;
        List<string> keys = new List<string>();
        keys.Add(UserKey.gold + string.Empty);
        keys.Add(UserKey.skillpots + string.Empty);
        keys.Add(UserKey.skillpotcd + string.Empty);
        List<string> values = new List<string>();
        values.Add(goldLeft);
        values.Add(skillpots);
        values.Add(skillpotcd);
        DataSingleton<UserMgr>.instance.SetValues(keys, values);
        this.RefreshSkills();
        if (this.upLevelSkillItem != null)
        {
            // Cleared and then set to "1" so the bound effect sees a change and plays again.
            this.upLevelSkillItem.UpLevelEffect = string.Empty;
            this.upLevelSkillItem.UpLevelEffect = "1";
            Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.SkillLevelUp, true);
        }
        this.RefreshHeroInfo(this.Context.CurHeroId, true);
        // Compares FightVal from before the local change with the value RefreshHeroInfo just
        // computed. Example: 5000 to 5030 reports +30.
        this.fightValEffectControl.AddFightVal(DataSingleton<LocalizationMgr>.instance.GetValue("战斗力"), int.Parse(this.Context.HeroInfo.FightVal) - oldFightVal);
    }

    /// <summary>
    /// Server confirmed a skill level-up. The player fight value and hero order are updated, and
    /// the task tracker is told.
    /// </summary>
    private void SkillLevelUpSuccess()
    {
        DataSingleton<UserMgr>.instance.SetFightVal();
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ResortHeros(false);
        Messenger.Broadcast("UpdateCurrentTask");
    }

    /// <summary>
    /// An equipment change for any hero updates the player fight value. Slots are only redrawn
    /// while the page is shown.
    /// </summary>
    private void OnRefreshOneEquip(string eid)
    {
        DataSingleton<UserMgr>.instance.SetFightVal();
        if (base.IsShow)
        {
            this.RefreshHeroEquipInfo(this.Context.CurHeroId);
        }
    }

    /// <summary>
    /// Per frame: skill points refresh once a second, and the exp bar eases toward its target. The
    /// "w" key replays the new-point effect on point item 0. The skill batch is sent when the
    /// debounce timer reaches one second.
    /// </summary>
    private void Update()
    {
        if (Time.time - this.refreshTime > 1f)
        {
            this.RefreshSkillPoint();
            this.refreshTime = Time.time;
        }
        this.UpdateLevelProgress();
        if (Input.GetKeyDown("w"))
        {
            PointAddAttrCtx item = this.Context.PointItemCollection.GetItem(0);
            item.IsShowGetNewPointEffect = string.Empty;
            item.IsShowGetNewPointEffect = "1";
        }
        if (this.CanSendSkillData)
        {
            this.SkillTempTime += Time.deltaTime;
            if (this.SkillTempTime >= 1f)
            {
                this.CanSendSkillData = false;
                this.SkillTempTime = 0f;
                if (this.skillInfo.Count != 0)
                {
                    this.SendSkillLevelUpInfo(this.upLevelSkillItem, this.skillInfo);
                    Debuger.Log("OnBringOut-----------------------------send Skill info");
                }
                else
                {
                    Debuger.Log("OnBringOut-----------------------------Skill info is null");
                }
            }
        }
    }

    /// <summary>
    /// Regenerates skill points and updates the label. skillpotcd is a server time stamp in
    /// milliseconds, so dividing the difference by 1000 gives seconds. Once the cooldown has passed
    /// and points are below max, one point is added, the stamp reset to now, and request "2024"
    /// sent. Since this runs each second, several missed periods are made up one per call.
    /// </summary>
    private void RefreshSkillPoint()
    {
        string skillpotcd = DataSingleton<UserMgr>.instance.GetValue(UserKey.skillpotcd);
        long cdStamp = 0L;
        if (!long.TryParse(skillpotcd, out cdStamp))
        {
            return;
        }
        string skillpots = DataSingleton<UserMgr>.instance.GetValue(UserKey.skillpots);
        int skillPoints = 0;
        if (!int.TryParse(skillpots, out skillPoints))
        {
            return;
        }
        int elapsed = (int)((MonoSingleton<ServerTimeMgr>.instance.ServerTime - cdStamp) / 1000f);
        if (elapsed >= Constant.SkillPointCdTime && skillPoints < Constant.maxSkillPoint)
        {
            DataSingleton<UserMgr>.instance.SetValue(UserKey.skillpotcd + string.Empty, MonoSingleton<ServerTimeMgr>.instance.ServerTime + string.Empty, true);
            skillPoints++;
            DataSingleton<UserMgr>.instance.SetValue(UserKey.skillpots, skillPoints + string.Empty, true);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("2024", null, true);
        }
        // Time left uses elapsed from before any grant. Example: with a 300 s cooldown and 120 s
        // elapsed, 180 s is shown. The timer text appears only while below max.
        string cdText = Tools.FormatSecond(Constant.SkillPointCdTime - elapsed);
        if (skillPoints < Constant.maxSkillPoint)
        {
            this.Context.SkillInfo.SkillPoint = DataSingleton<LocalizationMgr>.instance.GetValue("剩余技能点数：{0}/{1} ({2})", new object[]
            {
                skillPoints,
                Constant.maxSkillPoint,
                cdText
            });
        }
        else
        {
            this.Context.SkillInfo.SkillPoint = DataSingleton<LocalizationMgr>.instance.GetValue("剩余技能点数：{0}/{1}", new object[]
            {
                skillPoints,
                Constant.maxSkillPoint
            });
        }
        // The buy button shows only at exactly zero points.
        if (skillPoints == 0)
        {
            this.Context.SkillInfo.IsShowBuySkill = true;
        }
        else
        {
            this.Context.SkillInfo.IsShowBuySkill = false;
        }
        this.Context.IsCanUpSkill = MonoSingleton<RedPointHandle>.instance.IsHeroCanUpSkillLevel(this.Context.CurHeroId);
    }

    /// <summary>
    /// Closes the equipment detail and puts its panel back at the initial depth.
    /// </summary>
    public void HintSelectEquipInfo()
    {
        this.Context.IsShowSelectInfo = false;
        this.equipPanel.offset = this.equipInitDepth;
        Debug.Log("隐藏");
    }

    /// <summary>
    /// eid "0" is an empty slot, and a null box also takes the else path. A filled slot raises the
    /// panel depth, fills the detail context and remembers the id for RefreshEquipWindow. The box
    /// is stored on the equipment page context in every case.
    /// </summary>
    public void OnClickEquipBox(EquipBoxCtx equipBoxCtx)
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageEquipCtx.currentBoxCtx = equipBoxCtx;
        if (equipBoxCtx != null && equipBoxCtx.eid != "0")
        {
            this.equipPanel.offset = this.changeDepth;
            this.Context.IsShowSelectInfo = true;
            this.RefreshEquipInfo(this.Context.SelectEquipInfo, equipBoxCtx.eid, false);
            this.CurSelectEid = equipBoxCtx.eid;
        }
        else
        {
            this.Context.IsShowSelectInfo = false;
        }
        this.currentEquipBoxCtx = equipBoxCtx;
    }

    public void RefreshEquipWindow()
    {
        if (!string.IsNullOrEmpty(this.CurSelectEid))
        {
            this.RefreshEquipInfo(this.Context.SelectEquipInfo, this.CurSelectEid, false);
        }
    }

    /// <summary>
    /// Fills an equipment detail context for eid: attributes, icon, names, level, star need, career
    /// and strengthen options. A null config skips all of that. The advance and strengthen checks
    /// after the block still run.
    /// </summary>
    public void RefreshEquipInfo(PageEquipContext equipCtx, string eid, bool isPvp = false)
    {
        string equipCid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid + string.Empty, isPvp);
        Dictionary<string, string> equipConfigValueWithRise = DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(eid, isPvp, true, 0, -1);
        if (equipConfigValueWithRise != null)
        {
            equipCtx.eid = eid;
            equipCtx.StarLv = DataSingleton<UserEquipMgr>.instance.GetStarLv(eid, isPvp);
            DataSingleton<UserEquipMgr>.instance.SetEquipAttrs(equipCid, equipConfigValueWithRise, equipCtx.EquipAttriCollection, equipCtx.RateAttriCollection);
            equipCtx.IconName = equipConfigValueWithRise[EquipKey.icon + string.Empty];
            equipCtx.Descript = equipConfigValueWithRise[EquipKey.descp + string.Empty];
            equipCtx.Name = DataSingleton<UserEquipMgr>.instance.GetColorEquipNameWithSoul(eid, isPvp);
            equipCtx.Level = "Lv" + DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eid, isPvp);
            int equipColor = DataSingleton<UserEquipMgr>.instance.GetEquipColor(eid, isPvp);
            // The up-star option needs equipment color 4 or above and the hero page to be in the
            // page stack.
            equipCtx.ShowUpStar = (equipColor >= 4 && MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageHero", false));
            string wearNeedStar = DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(equipColor.ToString(), EquipConsumeKey.wearNeedStar);
            // The required quality name comes from the RoleStar row named by the equipment color's
            // wearNeedStar.
            equipCtx.LimitStar = DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName(wearNeedStar, RoleStarKey.heroquality) + DataSingleton<LocalizationMgr>.instance.GetValue("品阶");
            // Level 30 is shown as "MAX".
            if (equipCtx.Level == "Lv30")
            {
                equipCtx.Level = "MAX";
            }
            equipCtx.Career = string.Format("{0}({1})", Tools.GetEquipmentTypeName(equipConfigValueWithRise[EquipKey.component + string.Empty]), Tools.GetCareerName(equipConfigValueWithRise[EquipKey.profNeed + string.Empty]));
            if (!isPvp)
            {
                // These three equipment cids always get StrengthType 3. Otherwise advance (2)
                // beats strengthen (1). When neither applies, the value already in the context
                // stays.
                if (equipCid == "119997" || equipCid == "119998" || equipCid == "119999")
                {
                    equipCtx.StrengthType = 3;
                }
                else if (DataSingleton<UserEquipMgr>.instance.IsEquipCanAdvance(eid))
                {
                    equipCtx.StrengthType = 2;
                }
                else if (DataSingleton<UserEquipMgr>.instance.IsEquipCanStrenghten(eid))
                {
                    equipCtx.StrengthType = 1;
                }
                equipCtx.IsCanSoul = DataSingleton<UserEquipMgr>.instance.IsCanSoul(equipCid);
                equipCtx.IsCanSuit = DataSingleton<UserEquipMgr>.instance.IsCanSuit(equipCid);
            }
            equipCtx.EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(eid, isPvp);
            equipCtx.SoulDescript = DataSingleton<UserEquipMgr>.instance.GetSoulDescript(eid, isPvp);
        }
        // At max advance StrengthType becomes 0, overriding the choice above, and CanAdvance keeps
        // its previous value.
        if (DataSingleton<UserEquipMgr>.instance.IsMaxAdvance(eid))
        {
            equipCtx.StrengthType = 0;
        }
        else
        {
            equipCtx.CanAdvance = DataSingleton<UserEquipMgr>.instance.HasAdvancetenMat(eid);
        }
        equipCtx.CanStrenge = DataSingleton<UserEquipMgr>.instance.HasStrenghtenMat(eid);
        Debug.Log("强化:" + equipCtx.CanStrenge + "\t进阶:" + equipCtx.CanAdvance);
        this.RefreshEquipRedPoint(equipCtx);
    }

    /// <summary>
    /// Badges apply only to a real equipment id. An empty or "0" id clears both.
    /// </summary>
    private void RefreshEquipRedPoint(PageEquipContext Context)
    {
        Debug.Log("装备eid:" + Context.eid);
        if (!string.IsNullOrEmpty(Context.eid) && Context.eid != "0")
        {
            Context.IsShowChangeRedPoint = DataSingleton<UserEquipMgr>.instance.HasBetterEquip(Context.eid, Context.Career, MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId);
            Context.IsShowUpStarRedPoint = DataSingleton<UserEquipMgr>.instance.IsCanUpStarEquip(Context.eid);
            Debug.Log("装备升星:" + DataSingleton<UserEquipMgr>.instance.IsCanUpStarEquip(Context.eid));
        }
        else
        {
            Context.IsShowChangeRedPoint = false;
            Context.IsShowUpStarRedPoint = false;
        }
    }

    /// <summary>
    /// Shows the long-press tip for a skill id. It finds the id's position in skillIds and builds a
    /// temporary SkillItem for it, not shown in the list, with skill index position + 1. This path
    /// does not apply the 2 and 3 swap from RefreshSkills.
    /// </summary>
    public void OnPressDownSkillIcon(string id)
    {
        List<string> skillIds = DataSingleton<UserRolesMgr>.instance.GetSkillIds(this.Context.CurHeroId);
        List<string> avaliableSkills = DataSingleton<UserRolesMgr>.instance.GetAvaliableSkills(this.Context.CurHeroId);
        Debug.Log(string.Concat(new string[]
        {
            "skillIds=",
            Json.Serialize(skillIds),
            ";Context.CurHeroId=",
            this.Context.CurHeroId
        }));
        Debug.Log(string.Concat(new string[]
        {
            "availableSkillIds=",
            Json.Serialize(avaliableSkills),
            ";Context.CurHeroId=",
            this.Context.CurHeroId
        }));
        for (int i = 0; i < skillIds.Count; i++)
        {
            if (skillIds[i] == id)
            {
                SkillItem skillItem = new SkillItem();
                if (id == avaliableSkills[i])
                {
                    this.SetSkillItem(skillItem, id, true, this.Context.CurHeroId, i + 1);
                }
                else
                {
                    this.SetSkillItem(skillItem, id, false, this.Context.CurHeroId, i + 1);
                }
                MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, skillItem.skillId, PressDirection.Left, PressShowType.Skill, skillItem.hid);
            }
        }
    }

    public void OnPressDownSkillIcon(SkillItem si)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, si.skillId, PressDirection.Left, PressShowType.Skill, si.hid);
    }

    /// <summary>
    /// Hides the long-press tip.
    /// </summary>
    public void OnPressUpSkillIcon()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    /// <summary>
    /// Called each frame while inject is held. It moves spar into the hero's proexp for the current
    /// node and returns true while progress continues. Returns false when disabled, when there is
    /// no spar, or when the node is already full, in which case the gain is sent once. The new
    /// values are written to local data only; SendExpData reports them.
    /// </summary>
    public bool InjectExp()
    {
        if (!this.SendHeroExpOne)
        {
            return false;
        }
        string curHeroId = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        if (this.SetOldInjectData)
        {
            this.OldHeroMagic = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(curHeroId, UserRolesKey.proexp.ToString()));
            this.SetOldInjectData = false;
        }
        // Spar is the currency spent here. With none left, a tip shows and the looping inject
        // sound stops.
        int spar = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.spar.ToString()));
        if (spar <= 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("魔晶不足！"));
            Messenger<LobbyAudioType, bool>.Broadcast("LoopPlayLobbyAudio", LobbyAudioType.HeroInjectionEnergy, false);
            return false;
        }
        bool crossedPoint = false;
        int proexp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(curHeroId, UserRolesKey.proexp.ToString()));
        int startProexp = proexp;
        int proexpPerPoint = 0;
        int needProexp = 0;
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(curHeroId, UserRolesKey.cid.ToString());
        Dictionary<string, string> valuesById = DataSingleton<RoleMgr>.instance.GetValuesById(cid);
        // An empty node value counts as node 1.
        int node = string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(curHeroId, UserRolesKey.node.ToString())) ? 1 : int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(curHeroId, UserRolesKey.node.ToString()));
        string needProexpText = valuesById["pointPro" + node].Split(new char[]
        {
            ';'
        })[1];
        int pointCount = valuesById["pointPro" + node].Split(new char[]
        {
            ';'
        })[2].Split(new char[]
        {
            ','
        }).Length;
        // proexpPerPoint is the node requirement split evenly over its points, using integer
        // division. Example: 600 over 6 points gives 100. The requirement must be at least the
        // point count, or this is 0 and the division further down fails.
        proexpPerPoint = int.Parse(needProexpText) / pointCount;
        // Two points' worth per second, truncated. Example: 100 per point at about 16.7 ms per
        // frame gives 3 per frame. It is capped at the spar owned.
        int injectAmount = (int)(proexpPerPoint * Time.deltaTime * 2f);
        if (injectAmount > spar)
        {
            injectAmount = spar;
        }
        // Picks the highest point reached after this frame. Slot index is point - 1, except that
        // the fifth point of a five-point node uses slot 5, the sixth item, matching where
        // RefreshStarMap draws it.
        for (int i = 1; i <= pointCount; i++)
        {
            if (startProexp + injectAmount >= proexpPerPoint * i)
            {
                if (pointCount == 5)
                {
                    if (i == 5)
                    {
                        this.PlayPointIndex = 5;
                    }
                    else
                    {
                        this.PlayPointIndex = i - 1;
                    }
                }
                else
                {
                    this.PlayPointIndex = i - 1;
                }
            }
        }
        // A new point is reached when integer division by the per-point amount rises. Example: 198
        // + 3 = 201 moves from 1 to 2.
        if (proexp / proexpPerPoint < (startProexp + injectAmount) / proexpPerPoint)
        {
            crossedPoint = true;
        }
        // The redraws here still read the stored proexp from before this frame's gain, which is
        // written at the end.
        if (crossedPoint)
        {
            this.OnGetNewPoint(curHeroId);
        }
        else
        {
            this.RefreshStarMap(curHeroId, false, false, spar);
        }
        needProexp = int.Parse(needProexpText);
        // Gain applies only below the requirement. At or above it, nothing is added, and the
        // accumulated gain is sent once for this hold.
        if (proexp < needProexp)
        {
            proexp += injectAmount;
            spar -= injectAmount;
        }
        else
        {
            if (this.SendHeroExpOne)
            {
                Debug.Log("1111111  SendHeroExpOne");
                this.SendExpData(curHeroId);
                this.SendHeroExpOne = false;
            }
            return false;
        }
        // Overflow past the requirement goes back to spar. Example: 598 + 3 stores 600 and returns
        // 1 spar.
        if (proexp > needProexp)
        {
            int overflow = proexp - needProexp;
            proexp = needProexp;
            spar += overflow;
        }
        DataSingleton<UserMgr>.instance.SetValue(UserKey.spar.ToString(), spar + string.Empty, false);
        DataSingleton<UserRolesMgr>.instance.GetValuesById(curHeroId)[UserRolesKey.proexp + string.Empty] = proexp + string.Empty;
        DataSingleton<UserRolesMgr>.instance.GetValuesById(curHeroId)[UserRolesKey.node.ToString()] = node.ToString();
        return true;
    }

    /// <summary>
    /// Sends request "2008" with the hero id, the node, and the proexp gained since the snapshot
    /// taken at the start of the hold. The model id and current proexp are stored first.
    /// </summary>
    public void SendExpData(string hid)
    {
        this.oldHeroModelId = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(hid, true, false);
        string proexp = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.proexp.ToString());
        this.OldProexp = proexp;
        proexp = (int.Parse(proexp) - this.OldHeroMagic).ToString();
        // Nothing is sent when no progress was gained during this hold.
        if (int.Parse(proexp) == 0)
        {
            return;
        }
        string node = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.node.ToString());
        Dictionary<string, object> requestData = new Dictionary<string, object>();
        requestData.Add("rid", hid);
        requestData.Add("proexp", proexp);
        requestData.Add("node", node);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2008", requestData, true);
    }

    /// <summary>
    /// Starts the new-point effect. The named coroutine is stopped before being restarted, so a
    /// second point during the effect restarts it instead of running two.
    /// </summary>
    private void OnGetNewPoint(string hid)
    {
        Debuger.Log("OnGetNewPoint");
        this.ResetEffects();
        this.Context.IsShowGetNewPointEffect = "1";
        this.isPlayingGetPointEffect = true;
        base.StopCoroutine("WaitForGetNewPointEffect");
        base.StartCoroutine("WaitForGetNewPointEffect", hid);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ResortHeros(true);
    }

    /// <summary>
    /// Shows the point effect on PlayPointIndex's item while the mask collider blocks input for
    /// pointEffectTime seconds. Then effects clear and the hero info refreshes with the new point's
    /// bonus.
    /// </summary>
    private IEnumerator WaitForGetNewPointEffect(string hid)
    {
        this.getNewPointMask.enabled = true;
        this.RefreshStarMap(hid, false, false, 0);
        PointAddAttrCtx item = this.Context.PointItemCollection.GetItem(this.PlayPointIndex);
        item.IsShowGetNewPointEffect = string.Empty;
        item.IsShowGetNewPointEffect = "1";
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.HeroInjectionEngergyHit, true);
        yield return new WaitForSeconds(this.pointEffectTime);
        this.getNewPointMask.enabled = false;
        this.Context.IsShowGetNewPointEffect = string.Empty;
        this.isPlayingGetPointEffect = false;
        this.ResetEffects();
        this.RefreshHeroInfo(hid, true);
        Debuger.Log("OnGetNewPoin  Over");
        yield break;
    }

    /// <summary>
    /// Server confirmed a quality upgrade. Hero info and star map are rebuilt, the sound and
    /// success page play, and order, tasks and player fight value are updated.
    /// </summary>
    private void OnHeroQualityUpgrade()
    {
        Debuger.Log("OnHeroQualityUpgrade");
        this.RefreshHeroInfo(this.Context.CurHeroId, false);
        this.RefreshStarMap(this.Context.CurHeroId, true, true, 0);
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.HeroAdvance, true);
        MonoSingleton<MainPageMgr>.instance.BringPageQualityUpSuccess(true, "0");
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ResortHeros(true);
        Messenger.Broadcast("UpdateCurrentTask");
        DataSingleton<UserMgr>.instance.SetFightVal();
    }

    /// <summary>
    /// Builds the star map or inject tab for hid: spar total, skin hint, next-quality skill and
    /// attributes, the points of the current node with lit and unlit icons, progress, costs and
    /// evolution state. It does nothing while the page is hidden. curSpar is not read.
    /// </summary>
    public void RefreshStarMap(string hid, bool isRefreshConsume = true, bool clickBottom = false, int curSpar = 0)
    {
        if (!base.IsShow)
        {
            return;
        }
        float total = float.Parse(DataSingleton<UserMgr>.instance.GetValue(string.Concat(UserKey.spar)));
        this.Context.TotalMoJing = (int)total;
        float proexp = float.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, string.Concat(UserRolesKey.proexp)));
        int node = string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, string.Concat(UserRolesKey.node))) ? 1 : int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, string.Concat(UserRolesKey.node)));
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid.ToString());
        string starLv = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv.ToString());
        float num3 = proexp;
        // Number of nodes in this hero's cid. lastNodeProexp is the requirement of that last node.
        int currentTotalPoint = DataSingleton<RoleMgr>.instance.GetCurrentTotalPoint(cid);
        int lastNodeProexp = int.Parse(DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, "pointPro" + currentTotalPoint).Split(new char[]
        {
            ';'
        })[1]);
        string pointPro = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, "pointPro" + node);
        // When the last node is already full, node moves one past it. The decrement below then
        // leaves node equal to the node count.
        if (node == currentTotalPoint && lastNodeProexp <= proexp)
        {
            node++;
        }
        // The cid's last digit decides which skin quality is named: 1 or 3 look up the digit plus
        // 1, others the digit plus 2. Example: ending "2" looks up quality "4". The three
        // characters from index 2 pick the role.
        if (cid.Substring(cid.Length - 1, 1) == "1" || cid.Substring(cid.Length - 1, 1) == "3")
        {
            this.Context.SkinNameTip = DataSingleton<LocalizationMgr>.instance.GetValue("升星解锁时装：");
            int skinQuality = int.Parse(cid.Substring(cid.Length - 1, 1)) + 1;
            string roleIDByCid = cid.Substring(2, 3);
            this.Context.SkinName = DataSingleton<HeroSkinMgr>.instance.GetInforByRoleAndQu(roleIDByCid, skinQuality.ToString(), HeroSkinKey.name);
        }
        else
        {
            this.Context.SkinNameTip = DataSingleton<LocalizationMgr>.instance.GetValue("下一星级解锁时装：");
            int skinQuality = int.Parse(cid.Substring(cid.Length - 1, 1)) + 2;
            string roleIDByCid = cid.Substring(2, 3);
            this.Context.SkinName = DataSingleton<HeroSkinMgr>.instance.GetInforByRoleAndQu(roleIDByCid, skinQuality.ToString(), HeroSkinKey.name);
        }
        Dictionary<string, string> valuesById = DataSingleton<RoleMgr>.instance.GetValuesById(cid);
        string skinId = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.skinId.ToString(), false);
        string headIcon = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.icon);
        this.Context.HeroHeadIcon = headIcon;
        this.OldHeroSkinIcon = headIcon;
        this.Context.HeroInjectStarLv = Tools.GetHeroStarById(hid, false);
        this.Context.HeroHeadBg = "head_box01b";
        this.Context.HeroHeadBox = Tools.GetHeroBoxById(hid, false);
        int needHeroLv = int.Parse(pointPro.Split(new char[]
        {
            ';'
        })[0]);
        int needProexp = int.Parse(pointPro.Split(new char[]
        {
            ';'
        })[1]);
        // From here on node holds the node count already completed. That count also becomes the
        // "+n" suffix on the hero name.
        node--;
        // Highest quality needs a cid ending in "5", the current node exactly full, and every node
        // done. In that case no next-quality skill preview is shown.
        if (cid.Substring(cid.Length - 1) == "5" && proexp == needProexp && node == currentTotalPoint)
        {
            this.Context.IsHighestQuality = true;
            this.Context.AddSkillDescript = string.Empty;
        }
        else
        {
            this.Context.IsHighestQuality = false;
            // Preview of what the next quality unlocks. The skill sits in column "skill" +
            // (quality + 2) of the next quality's cid. The halo table is used when the skill table
            // has no name for the id.
            int quality = DataSingleton<UserRolesMgr>.instance.GetQuality(hid, false);
            string hcidByQuality = DataSingleton<UserRolesMgr>.instance.GetHcidByQuality(hid, quality + 1);
            string skillId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hcidByQuality, "skill" + (quality + 2).ToString());
            string skillName = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.name + string.Empty);
            this.Context.EvolutionSkillId = skillId;
            this.Context.EvolutionSkillIcon = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.icon + string.Empty);
            if (string.IsNullOrEmpty(skillName))
            {
                this.Context.EvolutionSkillIcon = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillId, HaloKey.icon + string.Empty);
                skillName = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillId, HaloKey.name + string.Empty);
            }
            string roleId = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid).Substring(2, 3);
            // Product columns are comma lists of attr&value. The HeroProductAttr collection is
            // trimmed or grown to match the list, then item i takes entry i.
            string product = DataSingleton<HeroAbilityMgr>.instance._GetValueByPropertyName(roleId, "Product" + quality);
            if (!string.IsNullOrEmpty(product))
            {
                int count = this.Context.HeroProductAttr.Count;
                // Removes items from the end down to the entry count. Example: 5 items and 3
                // entries remove index 4 and then index 3.
                if (count > product.Split(new char[]
                {
                    ','
                }).Length)
                {
                    for (int i = 0; i < count; i++)
                    {
                        if (i >= product.Split(new char[]
                        {
                            ','
                        }).Length)
                        {
                            this.Context.HeroProductAttr.Remove(this.Context.HeroProductAttr.GetItem(count - 1 - i + product.Split(new char[]
                            {
                                ','
                            }).Length));
                        }
                    }
                }
                for (int i = 0; i < product.Split(new char[]
                {
                    ','
                }).Length; i++)
                {
                    HeroAttrCtx heroAttrCtx = null;
                    if (this.Context.HeroProductAttr.Count > i)
                    {
                        heroAttrCtx = this.Context.HeroProductAttr.GetItem(i);
                    }
                    else
                    {
                        heroAttrCtx = new HeroAttrCtx();
                        this.Context.HeroProductAttr.Add(heroAttrCtx);
                    }
                    string attr = product.Split(new char[]
                    {
                        ','
                    })[i].Split(new char[]
                    {
                        '&'
                    })[0];
                    heroAttrCtx.Icon = "icon_" + attr;
                    heroAttrCtx.attr = attr;
                    heroAttrCtx.AttrVal = product.Split(new char[]
                    {
                        ','
                    })[i].Split(new char[]
                    {
                        '&'
                    })[1];
                }
            }
            // The skill name color follows the slot: 3 green, 4 blue, 5 purple, 6 orange, anything
            // else white.
            int skillSlot = quality + 2;
            Color color = Constant.white1;
            if (skillSlot == 3)
            {
                color = Constant.green1;
            }
            else if (skillSlot == 4)
            {
                color = Constant.blue1;
            }
            else if (skillSlot == 5)
            {
                color = Constant.purple1;
            }
            else if (skillSlot == 6)
            {
                color = Constant.orange1;
            }
            this.Context.EvolutionSkillName = Tools.TargetColorText(color, skillName);
        }
        string[] points = pointPro.Split(new char[]
        {
            ';'
        })[2].Split(new char[]
        {
            ','
        });
        int pointCount = points.Length;
        // Proexp is capped at the requirement, so the lit count and progress cannot pass the full
        // node.
        if (proexp >= needProexp)
        {
            proexp = needProexp;
        }
        // Points lit = proexp divided by the per-point amount, in integers. Example: 250 with 600
        // over 6 lights 2.
        int litCount = (int)proexp / (needProexp / pointCount);
        bool isFivePoint = pointCount == 5;
        string heroName = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.name + string.Empty);
        if (node != 0)
        {
            heroName = heroName + "+" + node;
        }
        this.Context.HeroInjectName = Tools.GetColorHeroName(int.Parse(starLv), heroName);
        this.Context.HeroInfo.Name = this.Context.HeroInjectName;
        // Six point items are created once. A five-point node hides slot 5 (index 4), and its
        // fifth point is drawn in slot 6.
        if (this.Context.PointItemCollection.Count == 0)
        {
            for (int i = 0; i < 6; i++)
            {
                PointAddAttrCtx pointAddAttrCtx = new PointAddAttrCtx();
                pointAddAttrCtx.Icon = this.pointItemIcons[0];
                if (isFivePoint)
                {
                    if (i == 4)
                    {
                        pointAddAttrCtx.IsShowPoint = false;
                    }
                    else
                    {
                        pointAddAttrCtx.IsShowPoint = true;
                    }
                }
                else
                {
                    pointAddAttrCtx.IsShowPoint = true;
                }
                this.Context.PointItemCollection.Add(pointAddAttrCtx);
            }
        }
        for (int i = 0; i < 6; i++)
        {
            PointAddAttrCtx item = this.Context.PointItemCollection.GetItem(i);
            if (isFivePoint)
            {
                if (i == 4)
                {
                    item.IsShowPoint = false;
                }
                else
                {
                    item.IsShowPoint = true;
                }
            }
            else
            {
                item.IsShowPoint = true;
            }
        }
        for (int i = 1; i <= pointCount; i++)
        {
            int slot = i;
            if (isFivePoint && i == pointCount)
            {
                slot = 6;
            }
            PointAddAttrCtx item = this.Context.PointItemCollection.GetItem(slot - 1);
            bool isLit = false;
            // A point is lit when its number is within the lit count, or when the completed node
            // count is past the last node.
            if (i <= litCount || node >= currentTotalPoint + 1)
            {
                isLit = true;
            }
            else
            {
                isLit = false;
            }
            string point = points[i - 1];
            string attrName = DataSingleton<LocalizationMgr>.instance.GetValue(point.Split(new char[]
            {
                '&'
            })[0]);
            float attrVal = float.Parse(point.Split(new char[]
            {
                '&'
            })[1]);
            string attrText = string.Empty;
            // Values of 1 or more are flat. Smaller values are fractions shown as percent.
            // Example: 0.05 shows "+5%".
            if (attrVal >= 1f)
            {
                attrText = attrName + "+" + attrVal;
            }
            else
            {
                attrText = attrName + "+" + (attrVal * 100f).ToString() + "%";
            }
            item.Name = attrText;
            item.ActiveStr = attrText;
            item.Descrip = attrText;
            item.ConsumeMoJing = needProexp / pointCount;
            if (isLit)
            {
                item.Icon = "pp7";
            }
            else
            {
                item.Icon = "pp7_b";
            }
            item.IsActive = true;
            // Called for every point with change false, so the inject detail fields end up holding
            // the last point's data.
            this.NSetAddAttrData(item, false);
        }
        float progress = proexp / (needProexp * 1f);
        // Maps progress onto the bar's usable span: 0 gives 0.158, 1 gives 0.852, half gives
        // 0.505. OtherProgressVal keeps the raw ratio.
        this.Context.ProgressVal = Mathf.Lerp(0.158f, 0.852f, progress);
        this.Context.OtherProgressVal = progress;
        this.Context.NeedMoJing = (needProexp - proexp).ToString();
        this.Context.ShowInjectBtn = Tools.HeroCanInjectExp(hid);
        if (!this.Context.ShowInjectBtn)
        {
            this.Context.InjectNeedHeroLevel = DataSingleton<LocalizationMgr>.instance.GetValue("需要英雄等级：{0}", new object[]
            {
                needHeroLv
            });
        }
        else
        {
            this.Context.InjectNeedHeroLevel = string.Empty;
        }
        int activeCount = 0;
        float totalNeed = 0f;
        for (int i = 1; i < totalNeed; i++)
        {
            string[] nodePointPro = valuesById["pointPro" + i].Split(new char[]
            {
                ';'
            });
            totalNeed += int.Parse(nodePointPro[1]);
        }
        this.Context.EvolutionGold = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.nextGold.ToString());
        this.Context.ActiveStr = string.Format("{0}/{1}", activeCount, 6);
        if (isRefreshConsume)
        {
            this.RefreshConsumeItems(hid);
        }
        string nextId = valuesById[RoleKey.nextId.ToString()];
        int heroQuality = DataSingleton<UserRolesMgr>.instance.GetQuality(hid, false);
        // Evolution is offered only with the last node full and quality below 5. While it is, the
        // inject control is swapped for the gold cost.
        if (node == currentTotalPoint && lastNodeProexp <= proexp && heroQuality != 5)
        {
            this.Context.CanEvolution = true;
        }
        else
        {
            this.Context.CanEvolution = false;
        }
        this.Context.IsHighest = (this.Context.IsHighestQuality && node == currentTotalPoint);
        this.Context.IsShowGold = this.Context.CanEvolution;
        this.Context.CanInject = !this.Context.CanEvolution;
        int heroLevel = DataSingleton<UserRolesMgr>.instance.GetHeroLevel(hid);
        int nextLv = int.Parse(valuesById[RoleKey.nextLv + string.Empty]);
        // Required hero level is red when the hero is below it.
        if (heroLevel >= nextLv)
        {
            this.Context.EvolutionLevel = valuesById[RoleKey.nextLv + string.Empty];
        }
        else
        {
            this.Context.EvolutionLevel = Tools.TargetColorText(Color.red, valuesById[RoleKey.nextLv + string.Empty]);
        }
        this.Context.IsCanUpQuality = MonoSingleton<RedPointHandle>.instance.IsHeroCanUpQuality(hid);
    }

    /// <summary>
    /// Copies a point's data into the shared detail fields. With change false it also sets the
    /// inject icon with any "_b" suffix removed, so the unlit sprite name maps to the lit one, plus
    /// name and description.
    /// </summary>
    private void NSetAddAttrData(PointAddAttrCtx paac, bool change = false)
    {
        if (!change)
        {
            if (paac.Icon.EndsWith("_b"))
            {
                this.Context.InjectIcon = paac.Icon.Substring(0, paac.Icon.IndexOf("_b"));
            }
            else
            {
                this.Context.InjectIcon = paac.Icon;
            }
            this.Context.InjectName = paac.Name;
            this.Context.InjectDescript = paac.Descrip;
        }
        this.Context.AddAttrIcon = paac.Icon;
        this.Context.AddAttrName = paac.Name;
        this.Context.AddAttrActiveStr = paac.ActiveStr;
        this.Context.ConsumeMoJing = paac.ConsumeMoJing;
    }

    /// <summary>
    /// Same as NSetAddAttrData, but with change false it also copies the point's progress values.
    /// OnPressItem passes true, so only the AddAttr fields change when a point is pressed.
    /// </summary>
    private void SetAddAttrData(PointAddAttrCtx paac, bool change = false)
    {
        if (!change)
        {
            if (paac.Icon.EndsWith("_b"))
            {
                this.Context.InjectIcon = paac.Icon.Substring(0, paac.Icon.IndexOf("_b"));
            }
            else
            {
                this.Context.InjectIcon = paac.Icon;
            }
            this.Context.InjectName = paac.Name;
            this.Context.OtherProgressVal = paac.OtherProgressVal;
            this.Context.InjectDescript = paac.Descrip;
            this.Context.ProgressVal = paac.ProgressVal;
            this.Context.ProgressStr = paac.ProgressStr;
        }
        this.Context.AddAttrIcon = paac.Icon;
        this.Context.AddAttrName = paac.Name;
        this.Context.AddAttrActiveStr = paac.ActiveStr;
        this.Context.ConsumeMoJing = paac.ConsumeMoJing;
    }

    /// <summary>
    /// Evolves the current hero after checking the required level and the EvolutionGold shown by
    /// RefreshStarMap. It stores the old model, name and node for the result page, then sends
    /// request "2007" with the hero's whole role data.
    /// </summary>
    public void OnClickEvolution()
    {
        string curHeroId = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(curHeroId, UserRolesKey.cid.ToString());
        int heroLevel = DataSingleton<UserRolesMgr>.instance.GetHeroLevel(curHeroId);
        int nextLv = int.Parse(DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.nextLv.ToString()));
        if (heroLevel < nextLv)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("需要英雄等级{0}", new object[]
            {
                nextLv
            }));
            return;
        }
        int evolutionGold = int.Parse(this.Context.EvolutionGold);
        int gold = DataSingleton<UserMgr>.instance.GetGold();
        if (evolutionGold > gold)
        {
            MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.goldLimit, evolutionGold, null, string.Empty);
            return;
        }
        this.oldHeroModelId = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(curHeroId, true, false);
        Dictionary<string, string> valuesById = DataSingleton<UserRolesMgr>.instance.GetValuesById(curHeroId);
        Dictionary<string, object> requestData = new Dictionary<string, object>();
        requestData.Add("role", valuesById);
        MonoSingleton<MainPageMgr>.instance.Context.pageHero.OldHeroNames = Tools.GetHeroInjectName(curHeroId, false);
        this.OldNode = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(curHeroId, UserRolesKey.node.ToString());
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2007", requestData, true);
        DataSingleton<UserMgr>.instance.SetFightVal();
    }

    /// <summary>
    /// Called while the inject button is held. The effect shows only while InjectExp reports
    /// progress.
    /// </summary>
    public void OnPressInject()
    {
        if (this.InjectExp())
        {
            this.Context.IsShowInjectEffect = "1";
        }
        else
        {
            this.Context.IsShowInjectEffect = string.Empty;
        }
    }

    /// <summary>
    /// Release. If nothing was sent during this hold, the gain is sent now. Otherwise the one-send
    /// guard is re-armed. The snapshot flag is reset so the next hold measures from its own start.
    /// </summary>
    public void OnPressInjectUp()
    {
        this.Context.IsShowInjectEffect = string.Empty;
        if (this.SendHeroExpOne)
        {
            this.SendExpData(this.Context.CurHeroId);
        }
        else
        {
            this.SendHeroExpOne = true;
        }
        DataSingleton<UserMgr>.instance.SetFightVal();
        this.SetOldInjectData = true;
    }

    /// <summary>
    /// Builds the four fetter partner entries for hid when the fetter module is open. identifie 0
    /// reads the player's own heroes, and 1 reads PVP data, where hid keys PvpFetterHeroMgr. Each
    /// partner gets icon, frame, stone progress, bonus texts and owned, summonable or obtainable
    /// state. FeterHeroList keeps config order and SortFeterHeroList is sorted.
    /// </summary>
    public void InitFetters(string hid)
    {
        string lockTip = string.Empty;
        this.Context.FetterModuleIsOpen = MonoSingleton<MainPageMgr>.instance.ModuleIsOpenById("34", ref lockTip);
        this.Context.FetterTip = DataSingleton<ModuleOpenRewardMgr>.instance._GetValueByPropertyName("18", ModuleOpenRewardKey.discription.ToString());
        if (!this.Context.FetterModuleIsOpen)
        {
            return;
        }
        string cid = string.Empty;
        if (DataSingleton<FettersMgr>.instance.identifie == 0)
        {
            cid = ((!string.IsNullOrEmpty(hid)) ? DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid) : cid);
            string heroCid = cid;
            string node = string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, string.Concat(UserRolesKey.node))) ? "1" : DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, string.Concat(UserRolesKey.node));
            string camp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroCid, RoleKey.camp.ToString());
            string heroName = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroCid, RoleKey.name.ToString());
            string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroCid, RoleKey.heroId.ToString());
            string collectTip = DataSingleton<LocalizationMgr>.instance.GetValue("集齐以下英雄，[FFFFFF]{0}[-]将获得属性提升。", new object[]
            {
                heroName
            });
            List<BaseHeroFeterContext> feterList = new List<BaseHeroFeterContext>();
            for (int i = 1; i <= 4; i++)
            {
                BaseHeroFeterContext baseHeroFeterContext = new BaseHeroFeterContext();
                string roleId = DataSingleton<FettersMgr>.instance.GetValueByHeroID(heroId, (FettersKey)Enum.Parse(typeof(FettersKey), "roleId" + i));
                string fetterStar = DataSingleton<UserRolesMgr>.instance.GetFetterStar(heroCid, i, string.Empty);
                int star = string.IsNullOrEmpty(fetterStar) ? 0 : int.Parse(fetterStar);
                // Partner cids are built from strings. "10" + roleId + "1" reads the partner's
                // base star, then "10" + roleId + baseStar is the cid shown. Example: roleId "123"
                // with base star "3" gives "101233".
                string feterCid = "10" + roleId + "1";
                string baseStar = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(feterCid, RoleKey.star + string.Empty);
                feterCid = "10" + roleId + baseStar;
                baseHeroFeterContext.HeroIcon = DataSingleton<HeroSkinMgr>.instance.GetSkinIcon(feterCid);
                baseHeroFeterContext.HeroBg = "head_box0" + DataSingleton<UserRolesMgr>.instance.GetHeroQuByRoleId(roleId) + "b";
                baseHeroFeterContext.HeroBox = Tools.GetHeroBoxByStarLv(int.Parse(baseStar));
                baseHeroFeterContext.StarCount = baseStar.ToString();
                // From base star 6 up, the extra star count is baseStar - 5 and the badge is
                // icon_bs05. Below that, the badge is icon_bs0 followed by the star.
                baseHeroFeterContext.NewStar = ((int.Parse(baseStar) >= 6) ? (int.Parse(baseStar) - 5).ToString() : string.Empty);
                baseHeroFeterContext.NewStarPic = ((int.Parse(baseStar) >= 6) ? "icon_bs05" : ("icon_bs0" + baseStar));
                string stoneId = "122" + roleId;
                int stoneCtn = DataSingleton<UserMgr>.instance.GetItemCtn(stoneId);
                // Stones needed: the next star's row while below max, the current row at max, and
                // for an unowned partner (star 0) the summon cost at its base star.
                int needStoneCtn = (star < DataSingleton<UserRolesMgr>.instance.MaxHeroStar()) ? int.Parse(DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName(star + 1 + string.Empty, RoleStarKey.stone + string.Empty)) : int.Parse(DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName(star.ToString(), RoleStarKey.stone + string.Empty));
                if (star == 0)
                {
                    needStoneCtn = DataSingleton<RoleStarMgr>.instance.GetNeedStone(int.Parse(baseStar));
                }
                baseHeroFeterContext.StarBarVal = (float)stoneCtn / needStoneCtn;
                baseHeroFeterContext.StoneText = stoneCtn + "/" + needStoneCtn;
                baseHeroFeterContext.IsFullStar = (star == DataSingleton<UserRolesMgr>.instance.MaxHeroStar());
                string cidByRoleID = DataSingleton<UserRolesMgr>.instance.GetCidByRoleID(roleId);
                baseHeroFeterContext.CID = (string.IsNullOrEmpty(cidByRoleID) ? feterCid : cidByRoleID);
                // Three states: owned below max shows the current bonus in green and the next one.
                // Unowned shows the base-star bonus in grey, with CanCall when enough stones are
                // held and CanGet otherwise. Max star shows the bonus with the max text.
                if (star != 0 && star != DataSingleton<UserRolesMgr>.instance.MaxHeroStar())
                {
                    string attrText = DataSingleton<FettersMgr>.instance.GetNameOrValue(heroId, i, "0", 1) + "+" + DataSingleton<FettersMgr>.instance.GetNameOrValue(heroId, i, "1", star);
                    baseHeroFeterContext.EnchanceAttr = string.Format("[26e22c]{0}[-]", attrText);
                    baseHeroFeterContext.AttrDescript = DataSingleton<LocalizationMgr>.instance.GetValue("下一品阶{0}", new object[]
                    {
                        DataSingleton<FettersMgr>.instance.GetNameOrValue(heroId, i, "0", 1) + " +" + DataSingleton<FettersMgr>.instance.GetNameOrValue(heroId, i, "1", star + 1)
                    });
                    baseHeroFeterContext.Descript = baseHeroFeterContext.EnchanceAttr;
                    baseHeroFeterContext.NewAttr = DataSingleton<LocalizationMgr>.instance.GetValue("[26e22c]{0}阶 {1} 加成：{2}[-]", new object[]
                    {
                        star,
                        DataSingleton<RoleMgr>.instance._GetValueByPropertyName(baseHeroFeterContext.CID, RoleKey.name),
                        baseHeroFeterContext.EnchanceAttr
                    });
                    baseHeroFeterContext.IsHave = true;
                }
                else if (star == 0)
                {
                    string attrText = DataSingleton<FettersMgr>.instance.GetNameOrValue(heroId, i, "0", 1) + "+" + DataSingleton<FettersMgr>.instance.GetNameOrValue(heroId, i, "1", int.Parse(baseStar));
                    baseHeroFeterContext.EnchanceAttr = string.Format("[404040]{0}[-]", attrText);
                    baseHeroFeterContext.AttrDescript = DataSingleton<LocalizationMgr>.instance.GetValue("[9a9b9f]点击头像查看获取途径[-]");
                    baseHeroFeterContext.Descript = baseHeroFeterContext.EnchanceAttr;
                    baseHeroFeterContext.NewAttr = DataSingleton<LocalizationMgr>.instance.GetValue("[9a9b9f]{0}阶 {1} 加成：{2}[-]", new object[]
                    {
                        star,
                        DataSingleton<RoleMgr>.instance._GetValueByPropertyName(baseHeroFeterContext.CID, RoleKey.name),
                        baseHeroFeterContext.EnchanceAttr
                    });
                    string callStoneId = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(baseHeroFeterContext.CID, RoleKey.heroId + string.Empty);
                    int callStoneCtn = DataSingleton<UserMgr>.instance.GetItemCtn(callStoneId);
                    int needStone = DataSingleton<RoleStarMgr>.instance.GetNeedStone(int.Parse(baseStar));
                    if (callStoneCtn >= needStone)
                    {
                        baseHeroFeterContext.CanCall = true;
                        baseHeroFeterContext.AttrDescript = string.Empty;
                    }
                    else
                    {
                        baseHeroFeterContext.CanGet = true;
                    }
                }
                else if (star == DataSingleton<UserRolesMgr>.instance.MaxHeroStar())
                {
                    string attrText = DataSingleton<FettersMgr>.instance.GetNameOrValue(heroId, i, "0", 1) + "+" + DataSingleton<FettersMgr>.instance.GetNameOrValue(heroId, i, "1", star);
                    baseHeroFeterContext.EnchanceAttr = string.Format("[26e22c]{0}[-]", attrText);
                    baseHeroFeterContext.AttrDescript = DataSingleton<LocalizationMgr>.instance.GetValue("hero_quality_max");
                    baseHeroFeterContext.Descript = baseHeroFeterContext.EnchanceAttr;
                    baseHeroFeterContext.NewAttr = DataSingleton<LocalizationMgr>.instance.GetValue("[26e22c]{0}阶 {1} 加成：{2}[-]", new object[]
                    {
                        star,
                        DataSingleton<RoleMgr>.instance._GetValueByPropertyName(baseHeroFeterContext.CID, RoleKey.name),
                        baseHeroFeterContext.EnchanceAttr
                    });
                    baseHeroFeterContext.IsHave = true;
                }
                feterList.Add(baseHeroFeterContext);
            }
            Tools.CopyContextList<BaseHeroFeterContext>(feterList, this.Context.FeterHeroList);
            feterList.Sort(new Comparison<BaseHeroFeterContext>(this.Compare));
            Tools.CopyContextList<BaseHeroFeterContext>(feterList, this.Context.SortFeterHeroList);
            string starLv = (!string.IsNullOrEmpty(hid)) ? DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv) : DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroCid, RoleKey.star);
            Dictionary<string, string> riseValues = this.GetRiseValues(heroCid, starLv);
        }
        else if (DataSingleton<FettersMgr>.instance.identifie == 1)
        {
            cid = ((!string.IsNullOrEmpty(hid)) ? DataSingleton<PvpFetterHeroMgr>.instance._GetValueByPropertyName(hid, PvpFetterHeroKey.cid) : cid);
            string heroCid = cid;
            string node = string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, string.Concat(UserRolesKey.node))) ? "1" : DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, string.Concat(UserRolesKey.node));
            string camp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroCid, RoleKey.camp.ToString());
            string heroName = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroCid, RoleKey.name.ToString());
            string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroCid, RoleKey.heroId.ToString());
            string collectTip = DataSingleton<LocalizationMgr>.instance.GetValue("集齐以下英雄，[FFFFFF]{0}[-]将获得属性提升。", new object[]
            {
                heroName
            });
            // PVP star info is a JSON list of objects with "cid" and "star". It must hold at least
            // four entries, one per partner.
            List<object> starInfos = Json.Deserialize(DataSingleton<PvpFetterHeroMgr>.instance._GetValueByPropertyName(hid, PvpFetterHeroKey.fetterStarInfos)) as List<object>;
            List<BaseHeroFeterContext> feterList = new List<BaseHeroFeterContext>();
            for (int j = 1; j <= 4; j++)
            {
                Dictionary<string, object> starInfo = starInfos[j - 1] as Dictionary<string, object>;
                string roleId = starInfo["cid"].ToString();
                BaseHeroFeterContext baseHeroFeterContext = new BaseHeroFeterContext();
                string starText = starInfo["star"].ToString();
                int star = string.IsNullOrEmpty(starText) ? 0 : int.Parse(starText);
                string feterCid = "10" + roleId + "1";
                string baseStar = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(feterCid, RoleKey.star + string.Empty);
                feterCid = "10" + roleId + baseStar;
                baseHeroFeterContext.HeroIcon = DataSingleton<HeroSkinMgr>.instance.GetSkinIcon(feterCid);
                baseHeroFeterContext.HeroBg = "head_box0" + DataSingleton<UserRolesMgr>.instance.GetHeroQuByRoleId(roleId) + "b";
                baseHeroFeterContext.HeroBox = Tools.GetHeroBoxByStarLv(int.Parse(baseStar));
                baseHeroFeterContext.StarCount = baseStar.ToString();
                string cidByRoleID = DataSingleton<UserRolesMgr>.instance.GetCidByRoleID(roleId);
                baseHeroFeterContext.CID = (string.IsNullOrEmpty(cidByRoleID) ? feterCid : cidByRoleID);
                if (star != 0 && star != DataSingleton<UserRolesMgr>.instance.MaxHeroStar())
                {
                    string attrText = DataSingleton<FettersMgr>.instance.GetNameOrValue(heroId, j, "0", 1) + "+" + DataSingleton<FettersMgr>.instance.GetNameOrValue(heroId, j, "1", star);
                    baseHeroFeterContext.EnchanceAttr = string.Format("[26e22c]{0}[-]", attrText);
                    baseHeroFeterContext.AttrDescript = DataSingleton<LocalizationMgr>.instance.GetValue("下一品阶{0}", new object[]
                    {
                        DataSingleton<FettersMgr>.instance.GetNameOrValue(heroId, j, "0", 1) + " +" + DataSingleton<FettersMgr>.instance.GetNameOrValue(heroId, j, "1", star + 1)
                    });
                    baseHeroFeterContext.Descript = baseHeroFeterContext.EnchanceAttr;
                    baseHeroFeterContext.NewAttr = DataSingleton<LocalizationMgr>.instance.GetValue("[26e22c]{0}阶 {1} 加成：{2}[-]", new object[]
                    {
                        star,
                        DataSingleton<RoleMgr>.instance._GetValueByPropertyName(baseHeroFeterContext.CID, RoleKey.name),
                        baseHeroFeterContext.EnchanceAttr
                    });
                    baseHeroFeterContext.IsHave = true;
                }
                else if (star == 0)
                {
                    string attrText = DataSingleton<FettersMgr>.instance.GetNameOrValue(heroId, j, "0", 1) + "+" + DataSingleton<FettersMgr>.instance.GetNameOrValue(heroId, j, "1", int.Parse(baseStar));
                    baseHeroFeterContext.EnchanceAttr = string.Format("[9a9b9f]{0}[-]", attrText);
                    baseHeroFeterContext.AttrDescript = DataSingleton<LocalizationMgr>.instance.GetValue("[9a9b9f]点击头像查看获取途径[-]");
                    baseHeroFeterContext.Descript = baseHeroFeterContext.EnchanceAttr;
                    baseHeroFeterContext.NewAttr = DataSingleton<LocalizationMgr>.instance.GetValue("[9a9b9f]{0}阶 {1} 加成：{2}[-]", new object[]
                    {
                        baseStar,
                        DataSingleton<RoleMgr>.instance._GetValueByPropertyName(baseHeroFeterContext.CID, RoleKey.name),
                        baseHeroFeterContext.EnchanceAttr
                    });
                    string callStoneId = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(baseHeroFeterContext.CID, RoleKey.heroId + string.Empty);
                    int callStoneCtn = DataSingleton<UserMgr>.instance.GetItemCtn(callStoneId);
                    int needStone = DataSingleton<RoleStarMgr>.instance.GetNeedStone(int.Parse(baseStar));
                    if (callStoneCtn >= needStone)
                    {
                        baseHeroFeterContext.CanCall = true;
                    }
                    else
                    {
                        baseHeroFeterContext.CanGet = true;
                    }
                }
                else if (star == DataSingleton<UserRolesMgr>.instance.MaxHeroStar())
                {
                    string attrText = DataSingleton<FettersMgr>.instance.GetNameOrValue(heroId, j, "0", 1) + "+" + DataSingleton<FettersMgr>.instance.GetNameOrValue(heroId, j, "1", star);
                    baseHeroFeterContext.EnchanceAttr = string.Format("[26e22c]{0}[-]", attrText);
                    baseHeroFeterContext.AttrDescript = DataSingleton<LocalizationMgr>.instance.GetValue("hero_quality_max");
                    baseHeroFeterContext.Descript = baseHeroFeterContext.EnchanceAttr;
                    baseHeroFeterContext.NewAttr = DataSingleton<LocalizationMgr>.instance.GetValue("[26e22c]{0}阶 {1} 加成：{2}[-]", new object[]
                    {
                        baseStar,
                        DataSingleton<RoleMgr>.instance._GetValueByPropertyName(baseHeroFeterContext.CID, RoleKey.name),
                        baseHeroFeterContext.EnchanceAttr
                    });
                    baseHeroFeterContext.IsHave = true;
                }
                feterList.Add(baseHeroFeterContext);
            }
            Tools.CopyContextList<BaseHeroFeterContext>(feterList, this.Context.FeterHeroList);
            feterList.Sort(new Comparison<BaseHeroFeterContext>(this.Compare));
            Tools.CopyContextList<BaseHeroFeterContext>(feterList, this.Context.SortFeterHeroList);
            string starLv = (!string.IsNullOrEmpty(hid)) ? DataSingleton<PvpFetterHeroMgr>.instance._GetValueByPropertyName(hid, "star") : DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroCid, RoleKey.star);
            Dictionary<string, string> riseValues = this.GetRiseValues(heroCid, starLv);
            List<FeterAttrAdd> attrAdds = new List<FeterAttrAdd>();
            foreach (KeyValuePair<string, string> current in riseValues)
            {
                FeterAttrAdd item = new FeterAttrAdd();
                item.Attr = DataSingleton<LocalizationMgr>.instance.GetValue("{0}成长 {1}", new object[]
                {
                    DataSingleton<LocalizationMgr>.instance.GetValue(current.Key),
                    current.Value
                });
                attrAdds.Add(item);
            }
        }
    }

    /// <summary>
    /// Growth values of the five base attributes for the hero behind hcid at starLv, as strings
    /// keyed by attribute name.
    /// </summary>
    private Dictionary<string, string> GetRiseValues(string hcid, string starLv)
    {
        Dictionary<string, string> riseValues = new Dictionary<string, string>();
        Dictionary<string, string> valuesById = DataSingleton<RoleMgr>.instance.GetValuesById(hcid);
        string[] names = Enum.GetNames(typeof(BasePropKey));
        string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hcid, RoleKey.heroId.ToString());
        riseValues.Add("attBase", DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "attBase").ToString());
        riseValues.Add("hpBase", DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "hpBase").ToString());
        riseValues.Add("defBase", DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "defBase").ToString());
        riseValues.Add("magicStr", DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "magicStr").ToString());
        riseValues.Add("wisBase", DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "wisBase").ToString());
        return riseValues;
    }

    /// <summary>
    /// Owned partners come first, then ascending by numeric CID. Every CID must parse as an int.
    /// </summary>
    private int Compare(BaseHeroFeterContext bhfc1, BaseHeroFeterContext bhfc2)
    {
        if (bhfc1.IsHave && !bhfc2.IsHave)
        {
            return -1;
        }
        if (!bhfc1.IsHave && bhfc2.IsHave)
        {
            return 1;
        }
        if (int.Parse(bhfc1.CID) < int.Parse(bhfc2.CID))
        {
            return -1;
        }
        if (int.Parse(bhfc1.CID) > int.Parse(bhfc2.CID))
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Rebuilds the evolution cost list. nextItem "0" means no cost. Otherwise it is a ';' list of
    /// itemId&amp;count, each shown as "owned/needed", with owned green when enough and red when
    /// not.
    /// </summary>
    public void RefreshConsumeItems(string hid)
    {
        for (int i = 0; i < this.Context.ConsumCollection.Count; i++)
        {
            this.Context.ConsumCollection.GetItem(i).IsShow = false;
        }
        this.Context.ConsumCollection.Clear();
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid.ToString());
        Dictionary<string, string> valuesById = DataSingleton<RoleMgr>.instance.GetValuesById(cid);
        string nextItem = valuesById[RoleKey.nextItem.ToString()];
        if (nextItem != "0")
        {
            string[] entries = nextItem.Split(new char[]
            {
                ';'
            });
            if (entries != null)
            {
                for (int i = 0; i < entries.Length; i++)
                {
                    string[] entry = entries[i].Split(new char[]
                    {
                        '&'
                    });
                    string itemId = entry[0];
                    string countText = entry[1];
                    ConsumePointCtx consumePointCtx = new ConsumePointCtx();
                    consumePointCtx.IsShow = true;
                    string icon = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(itemId, ItemKey.image.ToString());
                    consumePointCtx.Icon = icon;
                    consumePointCtx.Id = itemId;
                    Dictionary<string, int> items = DataSingleton<UserMgr>.instance.GetItems();
                    int needCtn = int.Parse(countText);
                    int haveCtn = 0;
                    if (items.ContainsKey(itemId))
                    {
                        haveCtn = items[itemId];
                    }
                    string color = (haveCtn >= needCtn) ? Constant.green3 : Constant.red1;
                    consumePointCtx.Amount = Tools.TargetColorText(color, haveCtn.ToString()) + Tools.TargetColorText(Constant.white3, "/" + needCtn);
                    this.Context.ConsumCollection.Add(consumePointCtx);
                }
                this.Context.HasConsum = true;
            }
        }
        else
        {
            this.Context.HasConsum = false;
        }
    }

    public void OnPressPointItem()
    {
        this.Context.ShowInfo = true;
    }

    public void OnPressUpPointItem()
    {
        this.Context.ShowInfo = false;
    }

    /// <summary>
    /// Shows a pressed point's data in the shared panel without touching the inject progress
    /// fields.
    /// </summary>
    public void OnPressItem(PointAddAttrCtx paac)
    {
        this.SetAddAttrData(paac, true);
        this.Context.ShowInfo = true;
    }

    public void OnPressUpItem()
    {
        this.Context.ShowInfo = false;
    }

    /// <summary>
    /// Clears both bound effect flags and tells listeners to reset their own effects.
    /// </summary>
    private void ResetEffects()
    {
        this.Context.IsShowInjectEffect = string.Empty;
        this.Context.IsShowGetNewPointEffect = string.Empty;
        Messenger.Broadcast("ResetPageHeroEffects");
    }

    /// <summary>
    /// On press, fills the camp tip: name, two descriptions and up to 12 heroes of the camp. The 12
    /// head slots are created once, and heroes beyond 12 are not shown. The tween plays forward on
    /// press and back on release.
    /// </summary>
    public void OnPressCamp(bool isDown)
    {
        if (isDown)
        {
            CampTipContext campTipContext = this.Context.campTipContext;
            string heroCid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(this.Context.CurHeroId, UserRolesKey.cid.ToString());
            int camp = int.Parse(DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroCid, RoleKey.camp.ToString()));
            HeroCamp campType = (HeroCamp)camp;
            string campName = Tools.GetCampName(camp.ToString());
            campTipContext.Title = campName;
            campTipContext.Descript1 = DataSingleton<LocalizationMgr>.instance.GetValue("campDescript" + camp);
            campTipContext.Descript2 = DataSingleton<LocalizationMgr>.instance.GetValue("campSkillDescript" + camp);
            campTipContext.Descript3 = DataSingleton<LocalizationMgr>.instance.GetValue("{0}其他角色：", new object[]
            {
                campName
            });
            List<string> hcidByCamp = DataSingleton<RoleMgr>.instance.GetHcidByCamp(camp.ToString());
            if (campTipContext.CampHeadCollection.Count <= 0)
            {
                for (int i = 0; i < 12; i++)
                {
                    campTipContext.CampHeadCollection.Add(new CampHead());
                }
            }
            for (int i = 0; i < campTipContext.CampHeadCollection.Count; i++)
            {
                CampHead item = campTipContext.CampHeadCollection.GetItem(i);
                item.IsShow = false;
                if (i < hcidByCamp.Count)
                {
                    string cid = hcidByCamp[i];
                    item.IsShow = true;
                    item.Icon = cid;
                }
            }
        }
        this.campInfoTween.Play(isDown);
    }

    /// <summary>
    /// Sends pending skill level-ups, then checks today's purchases against the VIP limit. The cost
    /// is that of purchase number buyCount + 1. Example: 2 bought of 5 shows "3/5". Confirming
    /// sends request "2052".
    /// </summary>
    public void OnClickBuySkill()
    {
        if (this.skillInfo.Count != 0)
        {
            this.SendSkillLevelUpInfo(this.upLevelSkillItem, this.skillInfo);
        }
        int buyCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buySkillPointCount.ToString()));
        int buyLimit = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.buySkillLimit));
        if (buyCount >= buyLimit)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("技能点数的购买今日已达到上限{0}次,请提升VIP等级增加购买次数", new object[]
            {
                buyLimit
            }), null, "确定", true, true);
            return;
        }
        int cost = DataSingleton<BuyPowerMgr>.instance.GetCost(buyCount + 1, BuyPowerKey.skillPointCost);
        MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("是否购买10点技能点？\n还可购买{0}/{1}次", new object[]
        {
            buyLimit - buyCount,
            buyLimit
        }), delegate
        {
            MonoSingleton<HttpRequestControl>.instance.SendRequest("2052", null, true);
        }, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"), true, "2", cost + string.Empty);
    }

    /// <summary>
    /// After a bought batch, the regen timer is restarted from now and the label redrawn.
    /// </summary>
    private void OnBuySkillPoints()
    {
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("购买技能点成功"));
        DataSingleton<UserMgr>.instance.SetValue(UserKey.skillpotcd + string.Empty, MonoSingleton<ServerTimeMgr>.instance.ServerTime + string.Empty, true);
        this.RefreshSkillPoint();
    }

    public void OnPressFeters()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, this.Context.heroFetersContext.CID, PressDirection.Bottom, PressShowType.Feters, this.Context.heroFetersContext.ID);
        Debug.Log("显示:" + this.Context.heroFetersContext.CID + "\t" + this.Context.heroFetersContext.ID);
    }

    /// <summary>
    /// Reset is allowed only when ShowReset is set, meaning the level limit is reached. It sends
    /// request "6002" for curHeroId with fixed flag values.
    /// </summary>
    public void OnClickReset()
    {
        if (!this.Context.ShowReset)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("has_reborn_hero"));
            return;
        }
        Dictionary<string, object> requestData = new Dictionary<string, object>();
        requestData.Add("rid", this.curHeroId);
        requestData.Add("isGet", 0);
        requestData.Add("isKeepStar", 0);
        requestData.Add("firstEnter", 1);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("6002", requestData, true);
    }
}
