/*
 * Lists the player's equipment records whose rid is empty or "0", so the player can tick items and
 * sell them in one request. PageQuickSellContext and BagSellItemContext are bindable models whose
 * click handlers forward to the PageQuickSell registered on MainPageMgr. The page rebuilds the
 * list in the DelayRefreshEquip coroutine, where the white and green toggles decide which items
 * start ticked. After that, single ticks update SellGold and the "checked/total" text SellCountStr
 * step by step and recompute the toggles. OnClickSell gathers the ticked ids, asks for
 * confirmation when needed and sends request "2049". The "OnQuickSellEquip" message then shows a
 * tip and closes the page.
 */
using System;
using UnityEngine;
using EZData;
using System.Collections.Generic;
/// <summary>
/// Bindable state of the page. Each property wraps a Property&lt;T&gt; that bindings observe, and
/// the plain accessor reads or writes that property's value.
/// </summary>
public class PageQuickSellContext : Context
{
    private readonly Property<string> _privateSellCountStrProperty = new Property<string>();

    public Property<string> SellCountStrProperty
    {
        get { return _privateSellCountStrProperty; }
    }

    /// <summary>
    /// Text of the form "checked/total". OnClickCheck parses it back, so it must hold two integers
    /// separated by one '/'.
    /// </summary>
    public string SellCountStr
    {
        get { return SellCountStrProperty.GetValue(); }
        set { SellCountStrProperty.SetValue(value); }
    }

    private readonly Property<int> _privateSellGoldProperty = new Property<int>();

    public Property<int> SellGoldProperty
    {
        get { return _privateSellGoldProperty; }
    }

    /// <summary>
    /// Sum of the gold of all ticked items, kept in step with SellCountStr.
    /// </summary>
    public int SellGold
    {
        get { return SellGoldProperty.GetValue(); }
        set { SellGoldProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsSelectWhiteProperty = new Property<bool>();

    public Property<bool> IsSelectWhiteProperty
    {
        get { return _privateIsSelectWhiteProperty; }
    }

    /// <summary>
    /// True when every listed item of color "1" is ticked. The filter button sets it, and
    /// RefreshChecks recomputes it.
    /// </summary>
    public bool IsSelectWhite
    {
        get { return IsSelectWhiteProperty.GetValue(); }
        set { IsSelectWhiteProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsSelectGreenProperty = new Property<bool>();

    public Property<bool> IsSelectGreenProperty
    {
        get { return _privateIsSelectGreenProperty; }
    }

    public bool IsSelectGreen
    {
        get { return IsSelectGreenProperty.GetValue(); }
        set { IsSelectGreenProperty.SetValue(value); }
    }

    private readonly Collection<BagSellItemContext> _privateBagSellItemCollection = new Collection<BagSellItemContext>(false);
    public Collection<BagSellItemContext> BagSellItemCollection
    {
        get { return _privateBagSellItemCollection; }
    }

    /// <summary>
    /// These handlers only forward to the page instance that registered itself on MainPageMgr in
    /// its Awake, so that page must exist first.
    /// </summary>
    public void OnClickWhite()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageQuickSell.OnClickWhite();
    }

    public void OnClickGreen()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageQuickSell.OnClickGreen();
    }
    public void OnClickSell()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageQuickSell.OnClickSell();
    }
}

/// <summary>
/// One slot of the sell grid. The empty padding slots use this type too, with no eid and a hidden
/// checkbox.
/// </summary>
public class BagSellItemContext : BagItemContext
{
    private readonly Property<bool> _privateIsShowCheckProperty = new Property<bool>();

    public Property<bool> IsShowCheckProperty
    {
        get { return _privateIsShowCheckProperty; }
    }

    public bool IsShowCheck
    {
        get { return IsShowCheckProperty.GetValue(); }
        set { IsShowCheckProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsCheckProperty = new Property<bool>();

    public Property<bool> IsCheckProperty
    {
        get { return _privateIsCheckProperty; }
    }

    public bool IsCheck
    {
        get { return IsCheckProperty.GetValue(); }
        set { IsCheckProperty.SetValue(value); }
    }

    /// <summary>
    /// Sell price of the item from the equipment config, or 0 for padding slots. It is added to
    /// SellGold when the item is ticked and taken off when unticked.
    /// </summary>
    public int gold;

    public void OnClickCheck()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageQuickSell.OnClickCheck(this);
    }
}

public class PageQuickSell : TweenPage
{

    public PageQuickSellContext Context;

    PageQuickSellSelectType selectType = PageQuickSellSelectType.none;
    public UIScrollView scrollView;

    /// <summary>
    /// True while DelayRefreshEquip is rebuilding the list. OnClickSell refuses to sell during that
    /// time.
    /// </summary>
    bool isRefreshing;
    protected override void Awake()
    {
        base.Awake();
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageQuickSellContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageQuickSell = this;

        // Added here and removed in OnDestroy, so the listener lives as long as the page object.
        Messenger.AddListener("OnQuickSellEquip", OnQuickSellEquip);
    }
    void OnDestroy()
    {
        Messenger.RemoveListener("OnQuickSellEquip", OnQuickSellEquip);
    }
    /// <summary>
    /// Each opening clears both toggles and rebuilds with none, so no item starts ticked.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        selectType = PageQuickSellSelectType.none;

        Context.IsSelectGreen = false;
        Context.IsSelectWhite = false;

        RefreshEquip(PageQuickSellSelectType.none);

        isRefreshing = false;
    }

    /// <summary>
    /// The toggle is flipped before the rebuild because DelayRefreshEquip reads IsSelectWhite to
    /// set the ticks. Ticks made by hand on single items are not kept by the rebuild.
    /// </summary>
    public void OnClickWhite()
    {

        if (!Context.IsSelectWhite)
        {
            Context.IsSelectWhite = true;
            RefreshEquip(PageQuickSellSelectType.selectWhite);
        }
        else
        {
            Context.IsSelectWhite = false;
            RefreshEquip(PageQuickSellSelectType.unSelectWhite);
        }
    }
    public void OnClickGreen()
    {
        if (!Context.IsSelectGreen)
        {
            Context.IsSelectGreen = true;
            RefreshEquip(PageQuickSellSelectType.selectGreen);
        }
        else
        {
            Context.IsSelectGreen = false;
            RefreshEquip(PageQuickSellSelectType.unSelectGreen);
        }
    }
    public void OnClickSell()
    {
        // Selling is refused during a rebuild, because the slots are still being rewritten then.
        if (isRefreshing)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("刷新中，请稍等"));
            return;
        }

        List<string> eidList = new List<string>();

        bool isHaveHighcolor = false;
        bool isHaveCost = false;

        for (int i = 0; i < Context.BagSellItemCollection.Count; i++)
        {
            BagSellItemContext bsic = Context.BagSellItemCollection.GetItem(i);
            // Skips padding slots (no eid), hidden slots left over from a longer earlier list, and
            // unticked items.
            if (string.IsNullOrEmpty(bsic.eid) || !bsic.IsShow ||!bsic.IsCheck)
            {
                continue;
            }

            eidList.Add(bsic.eid);
   
            string color = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bsic.cid, EquipKey.color + "");
            // Any ticked item with color above 2, or with exp above 0, makes the sale ask for
            // confirmation first.
            if (Int32.Parse(color) > 2)
            {
                isHaveHighcolor = true;
            }

            int exp = Int32.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(bsic.eid, UserEquipKey.exp + ""));
            if(exp > 0)
            {
                isHaveCost = true;
            }
        }
        if (eidList.Count == 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请选择装备"));
            return;
        }

        // The callback captures eidList, so confirming sells exactly the items gathered here even
        // if the ticks change while the box is open.
        if (isHaveHighcolor || isHaveCost)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageTwo(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("出售的装备中含有已强化或高阶级装备\n是否确认出售？"), () => {
                SellEquips(eidList);
            }, "确定", null, "取消", true);

            return;
        }


        SellEquips(eidList);
    }

    void SellEquips(List<string> eidList)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("equipIds", eidList);

        // Sends the gathered ids under "equipIds" as request "2049". The page is closed later by
        // OnQuickSellEquip, not here.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2049", param, true);
    }

    void RefreshScrollViews()
    {
        scrollView.ResetPosition();
    }

    /// <summary>
    /// The coroutine is started and stopped by name so that StopCoroutine can cancel a rebuild
    /// still in progress. Each call therefore restarts the rebuild from the beginning.
    /// </summary>
    public void RefreshEquip(PageQuickSellSelectType selectType = PageQuickSellSelectType.none)
    {
        StopCoroutine("DelayRefreshEquip");
        StartCoroutine("DelayRefreshEquip", selectType);
    }

    System.Collections.IEnumerator DelayRefreshEquip(PageQuickSellSelectType selectType)
    {
        isRefreshing = true;
        RefreshScrollViews();

        // Reads every user equipment record. Records whose rid is set and not "0" are skipped.
        Dictionary<string, Dictionary<string, string>>.ValueCollection userEquips = DataSingleton<UserEquipMgr>.instance.IdDataDic.Values;
        int SummonerExp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp + ""));
        string SummonerLevel = DataSingleton<ExpMgr>.instance.GetUserLevel(SummonerExp) + "";
        
        List<BagSellItemContext> equips = new List<BagSellItemContext>();
        foreach (Dictionary<string, string> userEquip in userEquips)
        {
            if (!string.IsNullOrEmpty(userEquip["rid" + ""]) && userEquip["rid" + ""] != "0")
            {
                continue;
            }
            string ecid = userEquip["cid" + ""];
            Dictionary<string, string> equip = DataSingleton<EquipMgr>.instance.GetValuesById(ecid);
            //------------初始化-----------
            BagSellItemContext bic = new BagSellItemContext();
            string eid = userEquip["id" + ""];
            bic.EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(eid);
            bic.eid = eid;
            bic.cid = ecid;
            bic.IsShow = true;
            bic.Icon = equip["icon" + ""];


            bic.Amount = 0;
            bic.Component = Int32.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bic.cid, EquipKey.component + ""));

            bic.IsCanSuit = DataSingleton<UserEquipMgr>.instance.IsCanSuit(ecid);
            bic.IsCanSoul = DataSingleton<UserEquipMgr>.instance.IsCanSoul(ecid);

            bic.Name = DataSingleton<EquipMgr>.instance.GetColorName(ecid, equip["name" + ""]);

            bic.Level = "LV" + DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eid);
            if (bic.Level == "LV30")
            {
                bic.Level = "MAX";
            }
            // IsMaxEquip is true when the item can neither advance nor be strengthened. CanSell is
            // false only when the config price is 0.
            bic.IsMaxEquip = !(DataSingleton<UserEquipMgr>.instance.IsEquipCanAdvance(eid) || DataSingleton<UserEquipMgr>.instance.IsEquipCanStrenghten(eid));
            int price = Int32.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.price + ""));
            bic.CanSell = !(price == 0);
            bic.CanStrength = DataSingleton<UserEquipMgr>.instance.IsEquipCanStrenghten(eid);
            bic.IsEquipOrProp = true; //是装备
            bic.Career = string.Format("{0}({1})", Tools.GetEquipmentTypeName(equip["component" + ""]), Tools.GetCareerName(equip["profNeed" + ""]));
            bic.Descript = equip["descp" + ""];
            bic.IsShowEmptyBack = false;
            bic.IsShowCheck = true;
            bic.IsCheck = false;
            equips.Add(bic);
        }

        // Second pass: sets each item's gold and initial tick, and totals the ticked ones.
        int sumGold = 0;
        int checkCount = 0;
        for (int i = 0; i < equips.Count; i++)
        {
            BagSellItemContext bic = equips[i];
            string color = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bic.cid, EquipKey.color + "");
            //初始化勾选
            bic.gold = Int32.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bic.cid, EquipKey.price + ""));
            // Only colors "1" and "2" follow the toggles. Items of other colors keep the false
            // tick set when they were created.
            if (Context.IsSelectWhite )
            {
                if (color == "1")
                {
                    bic.IsCheck = true;
                }
            }
            else
            {
                if (color == "1")
                {
                    bic.IsCheck = false;
                }
            }
            if (Context.IsSelectGreen)
            {
                if (color == "2")
                {
                    bic.IsCheck = true;
                }
            }
            else
            {
                if (color == "2")
                {
                    bic.IsCheck = false;
                }
            }

            // With none, every item ends unticked whatever the toggles say, as happens when the
            // page opens.
            if(selectType == PageQuickSellSelectType.none)
            {
                bic.IsCheck = false;
            }
            if (bic.IsCheck)
            {
                sumGold += bic.gold;
                checkCount++;
            }
        }
        // Sorted after ticking so that ticked items come first; the order is set by
        // CompareBagEquip.
        equips.Sort(CompareBagEquip);

        Context.SellGold = sumGold;
        // For example, 3 ticked out of 25 listed gives SellCountStr "3/25", with SellGold as the
        // sum of those three prices.
        Context.SellCountStr = checkCount + "/" + equips.Count;

        // All existing slots are hidden first. Slots beyond the new list plus padding stay hidden,
        // because the collection never shrinks.
        for(int i= 0;i < Context.BagSellItemCollection.Count;i++)
        {
            BagSellItemContext item = Context.BagSellItemCollection.GetItem(i);
            item.IsShow = false;
            item.IsSelect = false;
            item.IsShowEmptyBack = false;
        }

        // Slots are reused by index and only added when the collection is too short. New data is
        // copied into a reused slot rather than replacing the object.
        for (int i = 0; i < equips.Count; i++)
        {
            BagSellItemContext bic = null;
            if (Context.BagSellItemCollection.Count > i)
            {
                bic = Context.BagSellItemCollection.GetItem(i);
            }
            else
            {
                bic = new BagSellItemContext();
                Context.BagSellItemCollection.Add(bic);
            }
            CopyBagEquipData(equips[i], bic);

            // Items 0 to 20 are copied in the same frame. From index 21 on, the coroutine yields
            // after each item, spreading long lists over several frames.
            if (i > 20)
            {
                yield return 1;
            }
        }
        int equipCtn = equips.Count;
        //显示空背包
        int maxCtn = 18;
        int ctnPerLine = 6;
        int emptyBakCtn = 0;
        // Pads the grid with empty slots. Under 18 items it fills up to 18, and otherwise up to
        // the next full row of 6. For example, 10 items add 8, 20 items add 4 to make 24, and 24
        // items add none.
        if (equipCtn < maxCtn)
        {
            emptyBakCtn = maxCtn - equipCtn;
        }
        else if (equipCtn % ctnPerLine != 0)
        {
            emptyBakCtn = ctnPerLine - (equipCtn % ctnPerLine);
        }

        for (int i = 0; i < emptyBakCtn; i++)
        {
            int itemIndex = equipCtn + i;
            BagSellItemContext bic = null;
            if (Context.BagSellItemCollection.Count > itemIndex)
            {
                bic = Context.BagSellItemCollection.GetItem(itemIndex);
            }
            else
            {
                bic = new BagSellItemContext();
                Context.BagSellItemCollection.Add(bic);
            }
            
            // Padding slots clear eid and cid and hide the checkbox. OnClickSell and RefreshChecks
            // rely on the empty eid to skip them.
            bic.eid = null;
            bic.cid = null;

            bic.IsSelect = false;
            bic.IsShow = true;
            bic.IsShowEmptyBack = true;
            bic.IsShowCheck = false;
            bic.IsCheck = false;
            bic.gold = 0;
            // Padding also yields once per slot when there are more than 20 items.
            if (equipCtn > 20)
            {
                yield return 1;
            }
        }

        // Reset only when the coroutine runs to its end. A run stopped by RefreshEquip leaves the
        // flag for the new run to clear.
        isRefreshing = false;

    }

    /// <summary>
    /// Ticked items come before unticked ones. Among ticked items, higher color, then higher level,
    /// then smaller cid come first. Among unticked items, lower color, then lower level, then
    /// smaller cid come first. For example, two unticked items of color 2 and 3 put the color 2
    /// item first. cid is parsed as an integer, so each compared slot needs a numeric cid.
    /// </summary>
    int CompareBagEquip(BagSellItemContext bic1, BagSellItemContext bic2)
    {
        int c1 = Int32.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bic1.cid, EquipKey.color + ""));
        int c2 = Int32.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bic2.cid, EquipKey.color + ""));

        int l1 = DataSingleton<UserEquipMgr>.instance.GetEquipLevel(bic1.eid);
        int l2 = DataSingleton<UserEquipMgr>.instance.GetEquipLevel(bic2.eid);
        if(bic1.IsCheck && !bic2.IsCheck)//op勾选，op2没有勾选
        {
            return -1;
        }
        else if(!bic1.IsCheck && bic2.IsCheck)
        {
            return 1;
        }
        else if(bic1.IsCheck && bic2.IsCheck)
        {
            if (c1 > c2)
            {
                return -1;
            }
            if (c1 < c2)
            {
                return 1;
            }
            if (l1 > l2)
            {
                return -1;
            }
            if (l1 < l2)
            {
                return 1;
            }
            if (Int32.Parse(bic1.cid) < Int32.Parse(bic2.cid))
            {
                return -1;
            }
            if (Int32.Parse(bic1.cid) > Int32.Parse(bic2.cid))
            {
                return 1;
            }
        }
        else if(!bic1.IsCheck && !bic2.IsCheck)
        {
            if (c1 > c2)
            {
                return 1;
            }
            if (c1 < c2)
            {
                return -1;
            }
            if (l1 > l2)
            {
                return 1;
            }
            if (l1 < l2)
            {
                return -1;
            }
            if (Int32.Parse(bic1.cid) < Int32.Parse(bic2.cid))
            {
                return -1;
            }
            if (Int32.Parse(bic1.cid) > Int32.Parse(bic2.cid))
            {
                return 1;
            }
        }

        return 0;
    }

    /// <summary>
    /// 复制包包内装备数据 
    /// </summary>
    void CopyBagEquipData(BagSellItemContext source, BagSellItemContext target)
    {
        CopyData(source, target);
        // CopyData does not copy the attribute lists. They are rebuilt here from the target's eid
        // and cid through UserEquipMgr.
        Dictionary<string, string> data = DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(target.eid, false, true, 0, -1);
        DataSingleton<UserEquipMgr>.instance.SetEquipAttrs(target.cid, data, target.AttrValues, target.RateAttrValues);
    }

    /// <summary>
    /// Copies each shown field one by one, so an existing slot bound to the UI takes on the new
    /// item's data.
    /// </summary>
    void CopyData(BagSellItemContext source, BagSellItemContext target)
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
        target.IsMaxEquip = source.IsMaxEquip;
        target.CanSell = source.CanSell;
        target.CanStrength = source.CanStrength;
        target.IsEquipOrProp = source.IsEquipOrProp;
        target.Career = source.Career;
        target.Descript = source.Descript;
        target.IsSelect = source.IsSelect;
        target.IsShowEmptyBack = source.IsShowEmptyBack;
        target.IsShowCheck = source.IsShowCheck;
        target.IsCheck = source.IsCheck;
        target.gold = source.gold;
        target.EquipTag = source.EquipTag;
    }

    public void OnClickCheck(BagSellItemContext bsic)
    {
        // The tick is flipped first, and the totals are then adjusted by one item instead of being
        // recomputed. For example, unticking a ticked item worth 100 turns "3/25" into "2/25" and
        // lowers SellGold by 100.
        bsic.IsCheck = !bsic.IsCheck;
        
        // Both numbers are parsed back from SellCountStr, so it must already hold "n/m" from a
        // rebuild.
        int count = int.Parse(Context.SellCountStr.Split('/')[0]);
        int total = int.Parse(Context.SellCountStr.Split('/')[1]);
        string color = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bsic.cid, EquipKey.color + "");
        if (!bsic.IsCheck)
        {
            count -= 1;
            Context.SellGold -= bsic.gold;
            Context.SellCountStr = count + "/" + total;
        }
        else
        {
            count += 1;
            Context.SellGold += bsic.gold;
            Context.SellCountStr = count + "/" + total;
        }
        // The toggles are then recomputed from the current ticks.
        RefreshChecks();
    }

    /// <summary>
    /// A toggle ends true when no visible item of its color ("1" or "2") is left unticked. This
    /// includes the case where the list holds no items of that color.
    /// </summary>
    void RefreshChecks()
    {
        bool notAllWhite = false;
        bool notAllGreen = false;
        for (int i = 0; i < Context.BagSellItemCollection.Count; i++)
        {
            BagSellItemContext bsic = Context.BagSellItemCollection.GetItem(i);
            if (!bsic.IsShow || string.IsNullOrEmpty(bsic.eid))
            {
                continue;
            }
            string color = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bsic.cid, EquipKey.color + "");

            if(color == "1")
            {
                if (!bsic.IsCheck)
                {
                    notAllWhite = true;
                }
            }

            if (color == "2")
            {
                if (!bsic.IsCheck)
                {
                    notAllGreen = true;
                }
            }
        }

        Context.IsSelectGreen = !notAllGreen;
        Context.IsSelectWhite = !notAllWhite;
    }
    /// <summary>
    /// Unticks every visible ticked item of color "1" when the argument is true, or of color "2"
    /// when it is false. It goes through OnClickCheck, so gold, count and toggles follow each
    /// change.
    /// </summary>
    void UnSelectItems(bool isWhiteOrGreen)
    {
        for (int i = 0; i < Context.BagSellItemCollection.Count; i++)
        {
            BagSellItemContext bsic = Context.BagSellItemCollection.GetItem(i);
            if (!bsic.IsShow)
            {
                continue;
            }
            if (!bsic.IsCheck)
            {
                continue;
            }
            string color = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(bsic.cid, EquipKey.color + "");
            if (isWhiteOrGreen)
            {
                if (color == "1")
                {
                    OnClickCheck(bsic);
                }
            }
            else
            {
                if (color == "2")
                {
                    OnClickCheck(bsic);
                }
            }
        }
    }

    /// <summary>
    /// Handles the sale result message: shows a localized tip and closes the page.
    /// </summary>
    void OnQuickSellEquip()
    {
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("出售成功！"));
        MonoSingleton<MainPageMgr>.instance.BringPageQuickSell(false);
    }
}
