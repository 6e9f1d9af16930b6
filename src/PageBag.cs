/*
 * Drives a three-tab bag screen (equipment, props and soulstones) by turning the player's
 * equipment and item tables into BagItemContext rows inside a PageBagContext that it shares with
 * MainPageMgr. A tab click sets one of the three IsSelect flags and starts a coroutine. That
 * coroutine builds fresh rows, sorts them with a comparer for that tab, and copies them over the
 * existing collection, reusing rows and appending only when the list grows. Clicking an equipment
 * row fills the CurEquipInfo and SelectEquipInfo detail contexts. The equip and unequip actions
 * change local role data first and then send a request, and Messenger events such as
 * OnEquipSuccess, OnSellItem and RefreshBag trigger rebuilds. Listeners are added in OnEnable and
 * removed in OnDisable, so only an enabled instance reacts to those events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inherits tabButtons and the page transition hooks from TweenPage. The overrides below reset tab
/// state around those transitions so each time the page is shown it starts from a real rebuild.
/// </summary>
public class PageBag : TweenPage
{
    /// <summary>
    /// Assigned in Awake from MainPageMgr's context, so every method here depends on Awake having
    /// run first.
    /// </summary>
    public PageBagContext Context;
    public NguiItemDataContext bagItemDC;

    /// <summary>
    /// ResetPosition is called on each of these before every rebuild, so a refreshed list starts
    /// from its top.
    /// </summary>
    public UIScrollView[] scrolViews;
    /// <summary>
    /// OnClickEquipUp acts only while this is 0; any other value turns that click into a no-op.
    /// </summary>
    public int equipType;
    /// <summary>
    /// Copied onto every row that DelayRefreshEquip and DelayRefreshProp build.
    /// </summary>
    public Vector2 spriteSize = new Vector2(80, 80);
    float curdic;
    /// <summary>
    /// Eid of the worn equipment last shown by ShowEquipInfo. RefreshEquipWindow redraws the
    /// current-equipment panel from it.
    /// </summary>
    string curSeleEid = string.Empty;
    bool curSeleEquipCanEquip = true;
    /// <summary>
    /// Eid and equippability of the bag row last shown by ShowEquipInfo. RefreshEquipWindow redraws
    /// the selected panel from these.
    /// </summary>
    string seleEid = string.Empty;
    bool seleEquipCanEquip = true;
    /// <summary>
    /// Counts OnClickEquip calls that switch tabs. Because it starts at 1, the first switch to the
    /// equipment tab plays no switch sound and every later one does.
    /// </summary>
    int Number = 1;
    /// <summary>
    /// Registers this page as pageBage and adopts the shared context. It then gives the context
    /// new, empty detail contexts and hides both info panels before any tab is chosen.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        MonoSingleton<MainPageMgr>.instance.Context.pageBage = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageBagCtx;
        // New PageEquipContext objects are created here so ShowEquipInfo and RefreshEquipWindow
        // always have a target to fill.
        Context.CurEquipInfo = new PageEquipContext();
        Context.SelectEquipInfo = new PageEquipContext();
        Context.IsShowCurInfo = false;
        Context.IsShowInfo = false;
        RefreshScrollViews();

        // A simulated click on the first tab runs that tab's handler, which sets the selection
        // flags and starts the first rebuild.
        tabButtons[0].tabButton.OnClick();
    }

    // Two bags share pageBagCtx (the lobby's page and the hero page's panel): the one shown is pageBage and hears the sales.
    void OnEnable()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageBage = this;
        // Each AddListener here is paired with a RemoveListener in OnDisable that uses the same
        // name string and handler. A new event needs both calls, and each name must match its
        // broadcaster's spelling exactly, including RefeshEquip.
        Messenger.AddListener("OnSellItem", OnSellItem);
        Messenger.AddListener("OnEquipSuccess", OnEquipSuccess);
        Messenger.AddListener("RefeshEquip", RefreshEquip);
        Messenger.AddListener("RefreshEquipWindow", RefreshEquipWindow);
        Messenger.AddListener("OnQuickSellEquip", OnQuickSellEquip);
        Messenger.AddListener("RefreshBag", RefreshBag);
        Messenger<string>.AddListener("RefreshOneEquip", RefreshOneEquip);
    }

    public void OnQuickSellEquip()
    {
        // Starts a rebuild, then clears the selection and hides the info panel at once. The
        // rebuild coroutine also clears the selection when it runs.
        RefreshEquip();
        Context.EquipItems.SelectItem(-1);
        Context.IsShowBagInfo = false;
    }

    public void RefreshEquipWindow()
    {
        // Redraws the detail panels from the remembered eids. The worn-equipment panel is redrawn
        // only while IsShowCurEquip is set, and it is always passed canEquip true.
        if (!string.IsNullOrEmpty(seleEid))
        {
            RefreshEquipInfo(Context.SelectEquipInfo, seleEid, seleEquipCanEquip, false);
        }
        if (!string.IsNullOrEmpty(curSeleEid) && Context.IsShowCurEquip)
        {
            RefreshEquipInfo(Context.CurEquipInfo, curSeleEid, true, false);
        }
    }

    public UIWidget curActor;
    public UIWidget selActor;
    public Transform rightActor;
    void SetEquipWindowSize()
    {
        // Called every frame from Update. This equality check makes it a no-op once selActor
        // already sits at rightActor's x, so panels are moved only when the anchor has changed.
        if (selActor.transform.localPosition.x == rightActor.localPosition.x)
        {
            return;
        }
        selActor.transform.localPosition = new Vector3(rightActor.localPosition.x, 0, -1000);
        // Puts the current-equipment panel one selActor width to the left of the selected panel.
        // For example, rightActor x 300 and width 250 place it at x 50. Both panels use z -1000.
        curActor.transform.localPosition = new Vector3(rightActor.localPosition.x - selActor.width, 0, -1000);
    }

    void Start()
    {
        Context.IsShowWindow = false;
    }

    void Update()
    {
        SetEquipWindowSize();
    }

    void OnDisable()
    {
        Messenger.RemoveListener("OnSellItem", OnSellItem);
        Messenger.RemoveListener("OnEquipSuccess", OnEquipSuccess);
        Messenger.RemoveListener("RefeshEquip", RefreshEquip);
        Messenger.RemoveListener("RefreshEquipWindow", RefreshEquipWindow);
        Messenger.RemoveListener("OnQuickSellEquip", OnQuickSellEquip);
        Messenger.RemoveListener("RefreshBag", RefreshBag);
        Messenger<string>.RemoveListener("RefreshOneEquip", RefreshOneEquip);
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Re-clicks the first tab each time the page comes in. OnPreBringOut has cleared all three
        // selection flags, so that tab's handler does not return early and rebuilds its list.
        tabButtons[0].tabButton.OnClick();
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        // With all flags cleared, the next tab click does a full rebuild. Until a tab is chosen
        // again, OnSellItem only shows its tip and RefreshBag does nothing.
        Context.IsSelectEquip = false;
        Context.IsSelectProp = false;
        Context.IsSelectSoulStone = false;
    }

    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);
        // Closing the quick-sell page starts an equipment rebuild so the list reflects whatever
        // that page changed.
        if (higherPage is PageQuickSell)
        {
            RefreshEquip();
        }
    }

    void RefreshScrollViews()
    {
        foreach (var item in scrolViews)
        {
            item.ResetPosition();
        }
    }

    protected override void OnBringOut()
    {
        base.OnBringOut();
        // Stops any rebuild still in progress so it does not keep writing rows after the page has
        // left.
        StopCoroutine("DelayRefreshEquip");
        StopCoroutine("DelayRefreshProp");
    }

    public void RefeshBagInfo()
    {
        // Hides the detail panel and restarts the equipment rebuild.
        Context.IsShowInfo = false;
        RefreshEquip();
    }

    public void RefreshEquip()
    {
        RefreshScrollViews();
        // In Unity, StopCoroutine with a name only stops coroutines started by that name, which is
        // why StartCoroutine also uses the string form. Together the two calls keep at most one
        // equipment rebuild running.
        StopCoroutine("DelayRefreshEquip");
        StartCoroutine("DelayRefreshEquip");
    }

    public void OnClickGetEquip(string equipId, string pos)
    {
        // The hero comes from the hero page's context. If its id is empty or "0", no hero is
        // chosen and nothing is sent.
        string heroId = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        string idx = pos;
        string eid = equipId;

        #region newrquest


        if (!string.IsNullOrEmpty(heroId) && heroId != "0")
        {
            // The local role data is updated before the request is sent, with pos passed through
            // as the slot.
            DataSingleton<UserRolesMgr>.instance.Equip(heroId, eid, idx);
            RequestEquip(heroId, eid, true);
        }
        #endregion
    }

    /// <summary>
    /// Builds the request body: hero id as rid, equipment instance as eid, and op "1" for putting
    /// on or "0" for taking off.
    /// </summary>
    private void RequestEquip(string hid, string eid, bool isUpOrDown)
    {
        Dictionary<string, object> equipRequest = new Dictionary<string, object>();
        equipRequest.Add("rid", hid);
        equipRequest.Add("eid", eid);
        equipRequest.Add("op", isUpOrDown ? "1" : "0");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2025", equipRequest, true);
    }

    void OnEquipSuccess()
    {
        // Returns at once when no hero page is registered, because the rest needs its current hero
        // and its RefreshHeroInfo.
        if (MonoSingleton<MainPageMgr>.instance.Context.pageHero == null)
        {
            return;
        }
        string heroId = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        // The hero view is refreshed first, then the equipment window is hidden and the bag
        // rebuilt, and finally the hero page's selected-equipment panel is hidden.
        MonoSingleton<MainPageMgr>.instance.Context.pageHero.RefreshHeroInfo(heroId, false);
        Debug.Log("穿卸回调");
        Context.IsShowWindow = false;
        RefeshBagInfo();
        MonoSingleton<MainPageMgr>.instance.Context.pageHero.HintSelectEquipInfo();
    }

    /// <summary>
    /// Rebuilds the equipment tab for the hero page's current hero. Unworn equipment that fits the
    /// hero's career becomes rows, which are sorted by CompareBagEquip and copied over the existing
    /// rows a few per frame.
    /// </summary>
    IEnumerator DelayRefreshEquip()
    {

        Context.IsShowBagInfo = false;
        Context.IsHave = true;
        Context.EquipItems.SelectItem(-1);
        var userEquips = DataSingleton<UserEquipMgr>.instance.IdDataDic.Values;
        string hid = MonoSingleton<MainPageMgr>.instance.Context.pageHero.Context.CurHeroId;
        int count = 0;
        int resetCount = 20;
        // When the hero id is empty, nothing below runs. The old rows stay as they were and IsHave
        // remains true.
        if (!string.IsNullOrEmpty(hid))
        {
            string starLvStr = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv);
            int starLv = int.Parse(starLvStr);
            string hcid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
            string hCareer = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hcid, RoleKey.career);
            List<string> userEids = DataSingleton<RoleMgr>.instance.GetHeroEquips(hid, false);
            // Hides every existing row first. Only the first equips.Count rows are overwritten
            // below, so any rows beyond that stay hidden.
            for (int i = 0; i < Context.EquipItems.Count; i++)
            {
                var item = Context.EquipItems.GetItem(i);
                item.IsShow = false;
                item.IsSelect = false;
                item.IsShowEmptyBack = false;
                item.IsCanUpAttack = false;
            }

            int SummonerExp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString()));
            string SummonerLevel = DataSingleton<ExpMgr>.instance.GetUserLevel(SummonerExp).ToString();

            List<BagItemContext> equips = new List<BagItemContext>();
            foreach (var userEquip in userEquips)
            {
                //unload equip
                if (!string.IsNullOrEmpty(userEquip[UserEquipKey.rid + string.Empty])
                    && userEquip[UserEquipKey.rid + string.Empty] != "0")
                {
                    continue;
                }

                // check career
                string ecid = userEquip[UserEquipKey.cid + string.Empty];

                string proNeed = DataSingleton<EquipMgr>.instance
                    ._GetValueByPropertyName(ecid, EquipKey.profNeed + string.Empty);
                // A profNeed of "0" lets any career use the item; otherwise it must equal the
                // hero's career.
                if (proNeed != "0" && proNeed != hCareer)
                {
                    continue;
                }

                Dictionary<string, string> equip = DataSingleton<EquipMgr>.instance.GetValuesById(ecid);
                var bic = new BagItemContext();
                string eid = userEquip[UserEquipKey.id + string.Empty];
                bic.eid = eid;
                //is can up attack
                string component = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.component);
                // Only components below 7 map onto the hero's worn slots, by component minus one:
                // component 3 reads userEids[2]. An empty slot always marks the item as an
                // upgrade, and a filled slot defers to HasBetterToThis.
                if (!string.IsNullOrEmpty(component) && int.Parse(component) < 7)
                {
                    string userEid = userEids[int.Parse(component) - 1];
                    if (string.IsNullOrEmpty(userEid))
                    {
                        bic.IsCanUpAttack = true;
                    }
                    else
                    {
                        bic.IsCanUpAttack = DataSingleton<UserEquipMgr>.instance.HasBetterToThis(eid, userEid, hCareer, hid);
                    }
                }
                else
                {
                    bic.IsCanUpAttack = false;
                }

                int Color = DataSingleton<UserEquipMgr>.instance.GetEquipColor(eid);
                string limtStar = DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(Color.ToString(), EquipConsumeKey.wearNeedStar);
                // Star gate: the equipment colour selects a required hero star level. For example,
                // hero star 2 against a requirement of 3 sets CantEquip and clears IsCanUpAttack.
                // Component 7 skips this gate.
                if (starLv < int.Parse(limtStar) && component != "7")
                {
                    bic.IsCanUpAttack = false;
                    bic.CantEquip = true;
                }
                else
                {
                    bic.CantEquip = false;
                }
                
                bic.SpriteSize = spriteSize;
                bic.cid = ecid;
                bic.Component = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bic.cid, EquipKey.component.ToString()));
                bic.IsShow = true;
                bic.Icon = equip[EquipKey.icon + string.Empty];
                bic.Amount = 0;
                bic.IsCanSuit = DataSingleton<UserEquipMgr>.instance.IsCanSuit(ecid);
                bic.IsCanSoul = DataSingleton<UserEquipMgr>.instance.IsCanSoul(ecid);
                bic.Name = DataSingleton<UserEquipMgr>.instance.GetColorEquipNameWithSoul(eid);
                bic.Level = "LV" + DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eid);
                // Level 30 is shown as MAX: GetEquipLevel returning 30 gives "LV30", which is
                // replaced here.
                if (bic.Level == "LV30")
                {
                    bic.Level = "MAX";
                }
                //wear condition
                string equipColor = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bic.cid, EquipKey.color.ToString());
                // These three cids get no wear-condition text. Every other item shows the star
                // requirement for its colour.
                if (bic.cid == "119997" ||
                    bic.cid == "119998" ||
                    bic.cid == "119999")
                {
                    bic.LimitStar = string.Empty;
                }
                else
                {
                    bic.LimitStar = string.Format("穿戴条件：英雄达到{0}星",
                        DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(equipColor, EquipConsumeKey.wearNeedStar));
                }
                //can strengthen or advance
                bic.IsMaxEquip = !(DataSingleton<UserEquipMgr>.instance.IsEquipCanAdvance(eid)
                    || DataSingleton<UserEquipMgr>.instance.IsEquipCanStrenghten(eid));

                //can sell
                int price = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.price + string.Empty));
                // A configured price of 0 marks the item as unsellable.
                bic.CanSell = !(price == 0);
                bic.StarLv = DataSingleton<UserEquipMgr>.instance.GetStarLv(eid); bic.CanStrength = DataSingleton<UserEquipMgr>.instance.IsEquipCanStrenghten(eid);
                bic.IsEquipOrProp = true;
                bic.Career = string.Format("{0}({1})", Tools.GetEquipmentTypeName(equip[EquipKey.component + string.Empty]),
                    Tools.GetCareerName(equip[EquipKey.profNeed + string.Empty]));
                bic.Descript = equip[EquipKey.descp + string.Empty];
                bic.IsSelect = true;
                bic.IsShowEmptyBack = false;
                bic.EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(eid, false);
                equips.Add(bic);
                count++;
                if (count > 20)
                {
                    resetCount += 20;
                }
            }

            // Sorting happens on the fresh list before any displayed row is touched, so the rows
            // never show a half-sorted order.
            equips.Sort(CompareBagEquip);
            // Shows the owned count against GetEquipUpLimit; for example, 18 items with a limit of
            // 100 read 18/100.
            Context.AmountVal =  "拥有装备：" + string.Format("{0}/{1}",equips.Count, DataSingleton<ExpMgr>.instance.GetEquipUpLimit());
            Context.IsHave = (equips.Count == 0) ? false : true;
            // Existing rows are reused by index and new ones appended only when the list is
            // longer, so this loop never shrinks the UI collection.
            for (int i = 0; i < equips.Count; i++)
            {
                BagItemContext bic = null;
                if (Context.EquipItems.Count > i)
                {
                    bic = Context.EquipItems.GetItem(i);
                }
                else
                {
                    bic = new BagItemContext();
                    Context.EquipItems.Add(bic);
                }

                CopyBagEquipData(equips[i], bic);
                // Rows 0 through 41 are copied in the starting frame. From i = 41 on, each copy is
                // followed by a yield, so a list of 45 rows finishes four frames later.
                if (i > 40)
                {
                    yield return 0;
                }
            }
        }
    }

    /// <summary>
    /// Field-by-field copy onto a displayed row. A field added to BagItemContext reaches the UI
    /// only if it is added here. The attribute collections are not copied; CopyBagEquipData fills
    /// them on the target.
    /// </summary>
    private void CopyData(BagItemContext source, BagItemContext target)
    {
        target.CantEquip = source.CantEquip;
        target.IsCanUpAttack = source.IsCanUpAttack;
        target.IsCanSoul = source.IsCanSoul;
        target.IsCanSuit = source.IsCanSuit;
        target.Component = source.Component;
        target.eid = source.eid;
        target.cid = source.cid;
        target.IsShow = source.IsShow;
        target.Icon = source.Icon;
        target.Amount = source.Amount;
        target.Name = source.Name;
        target.Level = source.Level;
        target.LimitStar = source.LimitStar;
        target.IsMaxEquip = source.IsMaxEquip;
        target.CanSell = source.CanSell;
        target.StarLv = source.StarLv;
        target.CanStrength = source.CanStrength;
        target.IsEquipOrProp = source.IsEquipOrProp;
        target.Career = source.Career;
        target.SpriteSize = source.SpriteSize;
        target.Descript = source.Descript;
        target.IsSelect = source.IsSelect;
        target.IsShowEmptyBack = source.IsShowEmptyBack;
        target.EquipTag = source.EquipTag;
    }

    /// <summary>
    /// Prop and soulstone rows need only the plain field copy.
    /// </summary>
    private void CopyBagPropData(BagItemContext source, BagItemContext target)
    {
        CopyData(source, target);
    }

    private void CopyBagEquipData(BagItemContext source, BagItemContext target)
    {
        CopyData(source, target);
        // Fills the target row's own AttrValues and RateAttrValues from the equipment's config, so
        // a reused row shows the stats of its new item.
        Dictionary<string, string> eCfg = DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(target.eid, false, true, 0);
        DataSingleton<UserEquipMgr>.instance.SetEquipAttrs(target.cid, eCfg, target.AttrValues, target.RateAttrValues);
    }

    /// <summary>
    /// Sort order: upgrades for the hero first, then components below 7 ahead of those at 7 and
    /// above, with the latter in ascending component. Ties within a group fall to the colour, level
    /// and cid checks below.
    /// </summary>
    private int CompareBagEquip(BagItemContext bic1, BagItemContext bic2)
    {
        int color1 = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bic1.cid, EquipKey.color + string.Empty));
        int color2 = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bic2.cid, EquipKey.color + string.Empty));

        int lv1 = DataSingleton<UserEquipMgr>.instance.GetEquipLevel(bic1.eid);
        int lv2 = DataSingleton<UserEquipMgr>.instance.GetEquipLevel(bic2.eid);
        string component1 = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bic1.cid, EquipKey.component);
        string component2 = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bic2.cid, EquipKey.component);
        if (bic1.IsCanUpAttack && !bic2.IsCanUpAttack)
        {
            return -1;
        }
        else if (!bic1.IsCanUpAttack && bic2.IsCanUpAttack)
        {
            return 1;
        }

        // Example: A with component 3 and B with component 8, both without IsCanUpAttack, return
        // -1 from the second test, so A sorts first whatever the colours are.
        if (int.Parse(component1) >= 7 && int.Parse(component2) < 7)
        {
            return 1;
        }
        else if (int.Parse(component2) >= 7 && int.Parse(component1) < 7)
        {
            return -1;
        }
        else if (int.Parse(component1) >= 7 && int.Parse(component2) >= 7
            && int.Parse(component1) != int.Parse(component2))
        {
            if (int.Parse(component1) > int.Parse(component2))
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        // Reached when both components are below 7, or both are the same at 7 or above. Higher
        // colour comes first, then higher level, then lower numeric cid; 0 is returned only when
        // all three match.
        if (color1 > color2)
        {
            return -1;
        }
        else if (color1 < color2)
        {
            return 1;
        }
        else
        {
            if (lv1 > lv2)
            {
                return -1;
            }
            else if (lv1 < lv2)
            {
                return 1;
            }
            else if (int.Parse(bic1.cid) < int.Parse(bic2.cid))
            {
                return -1;
            }
            else if (int.Parse(bic1.cid) > int.Parse(bic2.cid))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Props sort by ascending item type, then descending colour, then ascending numeric cid. For
    /// example, types 2 and 5 put the type 2 item first whatever its colour.
    /// </summary>
    private int CompareBagProp(BagItemContext bic1, BagItemContext bic2)
    {
        int type1 = int.Parse(DataSingleton<ItemMgr>.instance._GetValueByPropertyName(bic1.cid, ItemKey.type + string.Empty));
        int type2 = int.Parse(DataSingleton<ItemMgr>.instance._GetValueByPropertyName(bic2.cid, ItemKey.type + string.Empty));

        int color1 = int.Parse(DataSingleton<ItemMgr>.instance._GetValueByPropertyName(bic1.cid, ItemKey.colour + string.Empty));
        int color2 = int.Parse(DataSingleton<ItemMgr>.instance._GetValueByPropertyName(bic2.cid, ItemKey.colour + string.Empty));

        if (type1 < type2)
        {
            return -1;
        }
        else if (type1 > type2)
        {
            return 1;
        }
        else
        {
            if (color1 > color2)
            {
                return -1;
            }
            else if (color1 < color2)
            {
                return 1;
            }
            else if (int.Parse(bic1.cid) < int.Parse(bic2.cid))
            {
                return -1;
            }
            else if (int.Parse(bic1.cid) > int.Parse(bic2.cid))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Soulstones sort only by numeric cid, ascending, so "1220010" comes after "1220002" even
    /// though both parse cleanly.
    /// </summary>
    private int CompareBagStone(BagItemContext bic1, BagItemContext bic2)
    {
        if (int.Parse(bic1.cid) < int.Parse(bic2.cid))
        {
            return -1;
        }
        else if (int.Parse(bic1.cid) > int.Parse(bic2.cid))
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// isProp true rebuilds PropItems and false rebuilds SoulstoneItems. The named stop and start
    /// keep a single prop rebuild running, as in RefreshEquip.
    /// </summary>
    public void RefreshProp(bool isProp)
    {
        RefreshScrollViews();
        StopCoroutine("DelayRefreshProp");
        StartCoroutine("DelayRefreshProp", isProp);
    }

    /// <summary>
    /// Rebuilds the prop or soulstone tab from the user's item counts. It uses the same hide,
    /// build, sort and copy-by-index pattern as DelayRefreshEquip, including a yield per row after
    /// the 42nd.
    /// </summary>
    IEnumerator DelayRefreshProp(bool isProp)
    {
        EZData.Collection<BagItemContext> itemCollection;
        if (isProp)
        {
            itemCollection = Context.PropItems;
        }
        else
        {
            itemCollection = Context.SoulstoneItems;
        }
        for (int i = 0; i < itemCollection.Count; i++)
        {
            var item = itemCollection.GetItem(i);
            item.IsShow = false;
            item.IsSelect = false;
            item.IsShowEmptyBack = false;
        }
        int itemCollectionCtn = itemCollection.Count;
        Dictionary<string, int> items = DataSingleton<UserMgr>.instance.GetItems();
        List<BagItemContext> bagItems = new List<BagItemContext>();
        int totalAmount = 0;
        foreach (var item in items)
        {
            //filter eqp
            string itemId = item.Key;
            // Item ids starting with the prefix 122 belong to the soulstone tab and are skipped
            // for props, and all other ids are skipped for soulstones.
            if (isProp)
            {
                if (itemId.IndexOf("122") == 0)
                {
                    continue;
                }
            }
            else
            {
                if (itemId.IndexOf("122") != 0)
                {
                    continue;
                }
            }

            string count = item.Value.ToString();
            // Stacks with a count of 0 or less are not shown.
            if (int.Parse(count) <= 0)
            {
                continue;
            }

            Dictionary<string, string> itemData = DataSingleton<ItemMgr>.instance.GetValuesById(itemId);
            var bic = new BagItemContext();
            bic.cid = itemId;
            bic.Icon = itemData[ItemKey.image + string.Empty];
            // Component is set only when EquipMgr returns a component for this id; otherwise the
            // row keeps the default.
            if (DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bic.cid, EquipKey.component.ToString()) != null)
            {
                bic.Component = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bic.cid, EquipKey.component.ToString()));
            }

            bic.IsShow = true;
            bic.SpriteSize = spriteSize;
            bic.Amount = int.Parse(count);
            totalAmount += bic.Amount;
            bic.Name = DataSingleton<ItemMgr>.instance.GetColorName(bic.cid, itemData[ItemKey.name + string.Empty]);
            bic.Descript = itemData[ItemKey.describe + string.Empty];
            bic.IsEquipOrProp = false;
            string ecid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(bic.eid, UserEquipKey.cid + string.Empty);

            bic.IsCanSuit = DataSingleton<UserEquipMgr>.instance.IsCanSuit(ecid);
            bic.IsCanSoul = DataSingleton<UserEquipMgr>.instance.IsCanSoul(ecid);
            // The price field holds parts separated by '&', and the second part is the price. For
            // example, "x&0" gives 0, which makes the item unsellable.
            string[] priceTemp = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(bic.cid, EquipKey.price + string.Empty).Split('&');
            int price = int.Parse(priceTemp[1]);
            bic.CanSell = !(price == 0);
            bic.IsSelect = true;
            bic.IsShowEmptyBack = false;
            bic.EquipTag = "xxxx";
            if (isProp)
            {
                bic.Career = DataSingleton<LocalizationMgr>.instance.GetValue("材料");
            }
            else
            {
                bic.Career = DataSingleton<LocalizationMgr>.instance.GetValue("魂石");
            }
            bagItems.Add(bic);
        }
        // Shows the total count across stacks rather than the number of rows: stacks of 3 and 5
        // read 8.
        Context.AmountVal = "拥有材料：" + totalAmount;
        Context.IsHave = (bagItems.Count == 0) ? false : true;

        if (isProp)
        {
            
            // The comparer is chosen to match the tab, after the list is complete and before any
            // row is copied.
            bagItems.Sort(CompareBagProp);
        }
        else
        {
            bagItems.Sort(CompareBagStone);
        }

        for (int i = 0; i < bagItems.Count; i++)
        {
            BagItemContext ctx = null;
            if (itemCollection.Count > i)
            {
                ctx = itemCollection.GetItem(i);
            }
            else
            {
                ctx = new BagItemContext();
                itemCollection.Add(ctx);
            }
            CopyBagPropData(bagItems[i], ctx);
            if (i > 40)
            {
                yield return 0;
            }
        }
    }
    public override void OnClickBack()
    {
        // Leaving is handled by MainPageMgr rather than the base page behaviour.
        MonoSingleton<MainPageMgr>.instance.BringBagPage(false);
    }

    void OnSellItem()
    {
        // Only the active tab is rebuilt. If no tab is selected, the tip is still shown and the
        // info panel still hidden.
        if (Context.IsSelectEquip)
        {
            RefreshEquip();
        }
        else if (Context.IsSelectProp)
        {
            RefreshProp(true);
        }
        else if (Context.IsSelectSoulStone)
        {
            RefreshProp(false);
        }
        Context.IsShowBagInfo = false;
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("出售成功！"));
    }

    public void RefreshBag()
    {
        // Same dispatch as OnSellItem, without the tip or hiding the panel.
        if (Context.IsSelectEquip)
        {
            this.RefreshEquip();
        }
        else if (Context.IsSelectProp)
        {
            Debug.Log("c");
            RefreshProp(true);
        }
        else if (Context.IsSelectSoulStone)
        {
            Debug.Log("s");
            RefreshProp(false);
        }
    }

    /// <summary>
    /// On the equipment tab, the bag-info panel is hidden and the equipment detail panels are used.
    /// The other tabs copy the clicked row into bagInfo and show it.
    /// </summary>
    public void OnClickItem(BagItemContext bic)
    {
        if (Context.IsSelectEquip)
        {
            Context.IsShowBagInfo = false;
            Context.bagInfo.IsCanOpen = false;
            Context.EquipItems.SelectItem(GetItemIndex(bic, Context.EquipItems));
            ShowEquipInfo(bic);
        }
        else if (Context.IsSelectProp)
        {
            Context.IsShowBagInfo = true;
            // Only props of item type 7 can be opened from the info panel.
            if (DataSingleton<ItemMgr>.instance._GetValueByPropertyName(bic.cid, ItemKey.type) == "7")
                Context.bagInfo.IsCanOpen = true;
            else
                Context.bagInfo.IsCanOpen = false;
            Context.bagInfo.Copy(bic);
            Context.PropItems.SelectItem(GetItemIndex(bic, Context.PropItems));
        }
        else if (Context.IsSelectSoulStone)
        {
            Context.IsShowBagInfo = true;
            Context.bagInfo.IsCanOpen = false;
            Context.bagInfo.Copy(bic);
            Context.SoulstoneItems.SelectItem(GetItemIndex(bic, Context.SoulstoneItems));
        }
    }

    /// <summary>
    /// Fills the detail panels for a clicked equipment row. It remembers the shown eids so
    /// RefreshEquipWindow can redraw them later.
    /// </summary>
    private void ShowEquipInfo(BagItemContext item)
    {
        string component = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(item.cid, EquipKey.component);
        string hid = MonoSingleton<MainPageMgr>.instance.Context.pageHero.Context.CurHeroId;
        string userEid = string.Empty;

        // For components below 7, the hero's worn item in the same slot is shown next to the
        // selection when that slot is filled; component 2 reads userEids[1].
        if (int.Parse(component) < 7)
        {
            if (!string.IsNullOrEmpty(component))
            {
                Debug.Log(component);
                List<string> userEids = DataSingleton<RoleMgr>.instance.GetHeroEquips(hid, false);
                userEid = userEids[int.Parse(component) - 1];
                if (!string.IsNullOrEmpty(userEid) && userEid != "0")
                {
                    Context.IsShowInfo = true;
                    Context.IsShowCurInfo = true;
                    RefreshEquipInfo(Context.CurEquipInfo, userEid, !item.CantEquip);
                    curSeleEid = userEid;
                    curSeleEquipCanEquip = !item.CantEquip;
                }
                else
                {
                    Context.IsShowCurInfo = false;
                    Debuger.Log("不显示单前的装备");
                    Context.IsShowInfo = true;
                }
            }
        }
        else
        {
            // Components at 7 and above have no worn counterpart, so the simpler bag-info panel is
            // shown instead of the comparison panels.
            Context.IsShowInfo = false;
            Context.IsShowCurInfo = false;
            Context.IsShowBagInfo = true;
            Context.bagInfo.Copy(item);
        }
        string seleid = item.eid;
        if (!string.IsNullOrEmpty(seleid))
        {
            // The selected panel is filled even on the component 7 and above branch, keeping
            // seleEid current for RefreshEquipWindow.
            RefreshEquipInfo(Context.SelectEquipInfo, seleid, !item.CantEquip);
            seleEid = seleid;
            seleEquipCanEquip = !item.CantEquip;
            Debuger.Log("显示选择的装备");
        }
        Debug.Log("单前eid:" + userEid + "\t单前Compent:" + component + "\t单前Hid:" + hid);
    }

    public void HintEquipInfo()
    {

        // Hides the equipment detail panel and clears the equipment selection with index -1.
        Context.IsShowInfo = false;
        Context.EquipItems.SelectItem(-1);
    }

    public void HintBagInfo()
    {
        // The selection is cleared only on collections that have rows.
        if (Context.PropItems.Count > 0)
        {
            Context.PropItems.SelectItem(-1);
        }

        if(Context.SoulstoneItems.Count > 0)
        {
            Context.SoulstoneItems.SelectItem(-1);
        }
        Context.IsShowBagInfo = false;
    }

    public void OnClickEquipUp(string seleid)
    {
        //预留Equiptype

        if (equipType == 0)
        {
            string curHeroId = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;

            string eid = seleid;
            string ecid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid);
            string component = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.component);
            string hid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.rid);
            Debuger.Log("hid:" + hid + "\tcur:" + curHeroId);
            if (hid == curHeroId)
            {
                // A current hero id that is empty or "0" means no hero is chosen, and neither
                // branch sends anything.
                if (!string.IsNullOrEmpty(curHeroId) && curHeroId != "0")
                {

                    DataSingleton<UserRolesMgr>.instance.UnLoadEquipment(eid);
                    RequestEquip(curHeroId, eid, false);

                }
            }
            else
            {
                if (!string.IsNullOrEmpty(curHeroId) && curHeroId != "0")
                {
                    DataSingleton<UserRolesMgr>.instance.Equip(curHeroId, eid, component);

                    RequestEquip(curHeroId, eid, true);
                }
            }

        }
    }
    public void OnClickDown(string eid)
    {

        // Unloads locally, then sends op "0" for the hero page's current hero without checking
        // that id.
        DataSingleton<UserRolesMgr>.instance.UnLoadEquipment(eid);
        RequestEquip(MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId, eid, false);
    }

    /// <summary>
    /// Fills an equipment detail context. It does nothing when the user does not own eid, and reads
    /// pvp data when isPvp is set.
    /// </summary>
    public void RefreshEquipInfo(PageEquipContext equipCtx, string eid, bool canEquip, bool isPvp = false)
    {

        if (!DataSingleton<UserEquipMgr>.instance.isHasEquip(eid))
        {
            return;
        }
        string ecid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid + string.Empty, isPvp);
        Dictionary<string, string> eCfg = DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(eid, isPvp, true, 0);
        if (eCfg != null)
        {
            equipCtx.eid = eid;
            equipCtx.StarLv = DataSingleton<UserEquipMgr>.instance.GetStarLv(eid, isPvp);
            DataSingleton<UserEquipMgr>.instance.SetEquipAttrs(ecid, eCfg, equipCtx.EquipAttriCollection, equipCtx.RateAttriCollection);
            equipCtx.CanEquip = canEquip;
            equipCtx.IconName = eCfg[EquipKey.icon + string.Empty];
            equipCtx.Descript = eCfg[EquipKey.descp + string.Empty];
            equipCtx.Name = DataSingleton<UserEquipMgr>.instance.GetColorEquipNameWithSoul(eid, isPvp);
            equipCtx.Level = "Lv" + DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eid, isPvp);

            int Color = DataSingleton<UserEquipMgr>.instance.GetEquipColor(eid, isPvp);
            // The up-star option needs colour 4 or higher and the hero page to be among the open
            // pages.
            equipCtx.ShowUpStar = Color >= 4 && MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageHero");
            string needStar = DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(Color.ToString(), EquipConsumeKey.wearNeedStar);
            // The wear requirement is shown as a hero quality looked up from the star level needed
            // for this colour.
            equipCtx.LimitStar = DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName(needStar, RoleStarKey.heroquality) + DataSingleton<LocalizationMgr>.instance.GetValue("品阶");
            if (equipCtx.Level == "Lv30")
            {
                equipCtx.Level = "MAX";
            }
            equipCtx.Career = string.Format("{0}({1})", Tools.GetEquipmentTypeName(eCfg[EquipKey.component + string.Empty]),
                    Tools.GetCareerName(eCfg[EquipKey.profNeed + string.Empty]));

            if (!isPvp)
            {
                // StrengthType picks an action: 3 for these three cids, 2 when it can advance, and
                // 1 when it can only strengthen. If none applies, or when isPvp is set, the
                // previous value stays.
                if (ecid == "119997" ||
                    ecid == "119998" ||
                    ecid == "119999")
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
                equipCtx.IsCanSoul = DataSingleton<UserEquipMgr>.instance.IsCanSoul(ecid);
                equipCtx.IsCanSuit = DataSingleton<UserEquipMgr>.instance.IsCanSuit(ecid);
            }
            equipCtx.EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(eid, isPvp);
            equipCtx.SoulDescript = DataSingleton<UserEquipMgr>.instance.GetSoulDescript(eid, isPvp);
        }

        // Runs even when eCfg is null. Full advancement forces StrengthType to 0 and overrides the
        // choice above; otherwise CanAdvance reflects whether advance materials are held.
        if (DataSingleton<UserEquipMgr>.instance.IsMaxAdvance(eid))
        {
            equipCtx.StrengthType = 0;//装备满阶灭有最大等级
        }
        else
        {
            equipCtx.CanAdvance = DataSingleton<UserEquipMgr>.instance.HasAdvancetenMat(eid);
        }

        equipCtx.CanStrenge = DataSingleton<UserEquipMgr>.instance.HasStrenghtenMat(eid);


    }

    /// <summary>
    /// Finds a row by reference, not by eid. It returns -1 when the row is absent, the same value
    /// the page passes to SelectItem to clear a selection.
    /// </summary>
    private int GetItemIndex(BagItemContext bic, EZData.Collection<BagItemContext> collection)
    {
        for (int i = 0; i < collection.Count; i++)
        {
            if (collection.GetItem(i) == bic)
            {
                return i;
            }
        }
        return -1;
    }

    public void OnClickEquip()
    {
        Debuger.Log("选择装备");
        Context.IsShowBagInfo = false;
        // Returns before hiding the equipment info when this tab is already selected, so a
        // repeated click changes only IsShowBagInfo.
        if (Context.IsSelectEquip)
        {
            return;
        }
        HintEquipInfo();
        Context.IsSelectEquip = true;
        Context.IsSelectProp = false;
        Context.IsSelectSoulStone = false;
        // The sound is skipped on the first call, while Number is still 1.
        if (Number >= 2)
            Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.SwitchAudio, true);//背包，装备，魂石，晶石

        Number++;
        RefreshEquip();
    }

    public void OnClickProp()
    {
        // Unlike OnClickEquip, this hides the equipment info before the early return, so a
        // repeated click also clears the equipment selection.
        HintEquipInfo();
        Context.IsShowBagInfo = false;
        if (Context.IsSelectProp)
        {
            return;
        }
        Context.IsSelectEquip = false;
        Context.IsSelectProp = true;
        Context.IsSelectSoulStone = false;
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.SwitchAudio, true);//背包，装备，魂石，晶石

        RefreshProp(true);
    }

    public void OnClickSoulstone()
    {
        Debuger.Log("选择魂石");

        // Hides equipment info before the early return, like OnClickProp.
        HintEquipInfo();
        Context.IsShowBagInfo = false;
        if (Context.IsSelectSoulStone)
        {
            return;
        }

        Context.IsSelectEquip = false;
        Context.IsSelectProp = false;
        Context.IsSelectSoulStone = true;
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.SwitchAudio, true);//背包，装备，魂石，晶石

        RefreshProp(false);
    }

    /// <summary>
    /// Updates one displayed equipment row in place instead of rebuilding the whole tab. It also
    /// removes rows whose equipment the user no longer owns or whose eid is empty.
    /// </summary>
    public void RefreshOneEquip(string eeid)
    {
        if (string.IsNullOrEmpty(eeid))
        {
            return;
        }
        Debug.Log("eid:" + eeid);
        // eeid must be a key of IdDataDic; the indexer throws for an unknown id.
        Dictionary<string, string> userEquip = DataSingleton<UserEquipMgr>.instance.IdDataDic[eeid];
        string hid = MonoSingleton<MainPageMgr>.instance.Context.pageHero.Context.CurHeroId;
        string starLvStr = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv);
        int starLv = int.Parse(starLvStr);
        string hcid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
        string hCareer = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hcid, RoleKey.career);
        List<string> userEids = DataSingleton<RoleMgr>.instance.GetHeroEquips(hid, false);

        // The loop walks backwards so removing a row does not shift the indices still to be
        // visited. It stops after the matching row, so rows below that row are not checked.
        for (int i = Context.EquipItems.Count - 1; i >= 0; i--)
        {
            if (!DataSingleton<UserEquipMgr>.instance.isHasEquip(Context.EquipItems.GetItem(i).eid)||Context.EquipItems.GetItem(i).eid==string.Empty)
            {
                Context.EquipItems.Remove(Context.EquipItems.GetItem(i));
            }
            else
                if (Context.EquipItems.GetItem(i).eid == eeid)
            {
                // If the equipment is now worn or no longer fits the career, its row is left as it
                // was and the scan goes on.
                if (!string.IsNullOrEmpty(userEquip[UserEquipKey.rid + string.Empty])
                    && userEquip[UserEquipKey.rid + string.Empty] != "0")
                {
                    continue;
                }

                // check career
                string ecid = userEquip[UserEquipKey.cid + string.Empty];

                string proNeed = DataSingleton<EquipMgr>.instance
                    ._GetValueByPropertyName(ecid, EquipKey.profNeed + string.Empty);
                if (proNeed != "0" && proNeed != hCareer)
                {
                    Debug.Log("不属于这个职业:");
                    continue;
                }

                Dictionary<string, string> equip = DataSingleton<EquipMgr>.instance.GetValuesById(ecid);
                var bic = new BagItemContext();
                string eid = userEquip[UserEquipKey.id + string.Empty];
                bic.eid = eid;
                //is can up attack
                string component = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.component);
                if (!string.IsNullOrEmpty(component) && int.Parse(component) < 7)
                {
                    string userEid = userEids[int.Parse(component) - 1];
                    if (string.IsNullOrEmpty(userEid))
                    {
                        bic.IsCanUpAttack = true;
                    }
                    else
                    {
                        bic.IsCanUpAttack = DataSingleton<UserEquipMgr>.instance.HasBetterToThis(eid, userEid, hCareer, hid);
                    }
                }
                else
                {
                    bic.IsCanUpAttack = false;
                }
                int Color = DataSingleton<UserEquipMgr>.instance.GetEquipColor(eid);
                string limtStar = DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(Color.ToString(), EquipConsumeKey.wearNeedStar);
                if (starLv < int.Parse(limtStar) && component != "7")
                {
                    bic.IsCanUpAttack = false;
                    bic.CantEquip = true;
                }
                else
                {
                    bic.CantEquip = false;
                }
                bic.SpriteSize = spriteSize;
                bic.cid = ecid;
                bic.Component = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bic.cid, EquipKey.component.ToString()));
                bic.IsShow = true;
                bic.Icon = equip[EquipKey.icon + string.Empty];
                bic.Amount = 0;
                bic.IsCanSuit = DataSingleton<UserEquipMgr>.instance.IsCanSuit(ecid);
                bic.IsCanSoul = DataSingleton<UserEquipMgr>.instance.IsCanSoul(ecid);
                bic.Name = DataSingleton<UserEquipMgr>.instance.GetColorEquipNameWithSoul(eid);
                bic.Level = "LV" + DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eid);
                if (bic.Level == "LV30")
                {
                    bic.Level = "MAX";
                }
                //wear condition
                string equipColor = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bic.cid, EquipKey.color.ToString());
                if (bic.cid == "119997" ||
                    bic.cid == "119998" ||
                    bic.cid == "119999")
                {
                    bic.LimitStar = string.Empty;
                }
                else
                {
                    bic.LimitStar = string.Format("穿戴条件：英雄达到{0}星",
                        DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(equipColor, EquipConsumeKey.wearNeedStar));
                }
                //can strengthen or advance
                bic.IsMaxEquip = !(DataSingleton<UserEquipMgr>.instance.IsEquipCanAdvance(eid)
                    || DataSingleton<UserEquipMgr>.instance.IsEquipCanStrenghten(eid));

                //can sell
                int price = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.price + string.Empty));
                bic.CanSell = !(price == 0);
                bic.StarLv = DataSingleton<UserEquipMgr>.instance.GetStarLv(eid); bic.CanStrength = DataSingleton<UserEquipMgr>.instance.IsEquipCanStrenghten(eid);
                bic.IsEquipOrProp = true;
                bic.Career = string.Format("{0}({1})", Tools.GetEquipmentTypeName(equip[EquipKey.component + string.Empty]),
                    Tools.GetCareerName(equip[EquipKey.profNeed + string.Empty]));
                bic.Descript = equip[EquipKey.descp + string.Empty];
                bic.IsSelect = true;
                bic.IsShowEmptyBack = false;
                bic.EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(eid, false);
                // The rebuilt data is copied into the existing row, keeping its position in the
                // list rather than re-sorting.
                Context.EquipItems.GetItem(i).Copy(bic);
                break;
            }
        }
    }

    public void OnClickSell(BagItemContext bic)
    {
        // The prop and soulstone tabs sell the clicked row through the item-sell page. The
        // equipment tab ignores bic and opens quick sell, whose closing triggers a rebuild in
        // OnCloseHigherPage.
        if (!Context.IsSelectEquip)
        {
            MonoSingleton<MainPageMgr>.instance.BringItemSellPage(true, bic);
        }
        else
        {
            MonoSingleton<MainPageMgr>.instance.BringPageQuickSell(true);
        }
    }


}
