/*
 * Holds the display and state values for one bag item slot as bindable properties, and turns that
 * slot's button clicks into calls on the main page manager. Each value lives in a read-only
 * Property<T> that the UI can bind to, paired with a plain property that reads and writes through
 * it. Click handlers pass the item's eid or cid on to the bag page, the blacksmith page or the
 * get-info page. The soul and suit handlers first ask whether a module is open and show the
 * returned reason as a tip if it is not. Copy lets one context take on another's values, reusing
 * its attribute entries in place. A second small context holds a single bindable attribute string.
 */
using System;
using EZData;
using UnityEngine;

/// <summary>
/// Per-slot data context for a bag item, combining bindable values with the click handlers for that
/// slot.
/// </summary>
public class BagItemContext : Context
{
    private static BagItemContext PreBagItem;

    /// <summary>
    /// Item id used as the key for the blacksmith page and the equip call; the handlers read it as
    /// is and never check it for empty.
    /// </summary>
    public string eid;
    /// <summary>
    /// Id handed to the get-info page by OnGet.
    /// </summary>
    public string cid;
    
    //是否可点
    private readonly Property<bool> _privateIsCanOpenProperty = new Property<bool>();
    /// <summary>
    /// Each bindable value follows this pattern: the Property object is exposed so the UI can bind
    /// to it, and its value changes only through SetValue.
    /// </summary>
    public Property<bool> IsCanOpenProperty
    {
        get { return _privateIsCanOpenProperty; }
    }
    /// <summary>
    /// Reads and writes go through the Property above, so setting this value updates anything bound
    /// to IsCanOpenProperty.
    /// </summary>
    public bool IsCanOpen
    {
        get { return IsCanOpenProperty.GetValue(); }
        set { IsCanOpenProperty.SetValue(value); }
    }
    //是否无法装备(不是自己，背包)
    private readonly Property<bool> _privateCantEquipProperty = new Property<bool>();
    public Property<bool> CantEquipProperty
    {
        get { return _privateCantEquipProperty; }
    }
    public bool CantEquip
    {
        get { return CantEquipProperty.GetValue(); }
        set { CantEquipProperty.SetValue(value); }
    }
    //是否可提升评分
    private readonly Property<bool> _privateIsCanUpAttackProperty = new Property<bool>();
    public Property<bool> IsCanUpAttackProperty
    {
        get { return _privateIsCanUpAttackProperty; }
    }
    public bool IsCanUpAttack
    {
        get { return IsCanUpAttackProperty.GetValue(); }
        set { IsCanUpAttackProperty.SetValue(value); }
    }
    //图标大小
    private readonly Property<Vector2> _privateSpriteSizeProperty = new Property<Vector2>();
    public Property<Vector2> SpriteSizeProperty
    {
        get { return _privateSpriteSizeProperty; }
    }
    public Vector2 SpriteSize
    {
        get { return SpriteSizeProperty.GetValue(); }
        set { SpriteSizeProperty.SetValue(value); }
    }
    //图标
    private readonly Property<string> _privateIconProperty = new Property<string>();
    public Property<string> IconProperty
    {
        get { return _privateIconProperty; }
    }
    public string Icon
    {
        get { return IconProperty.GetValue(); }
        set { IconProperty.SetValue(value); }
    }
    //剩余数量
    private readonly Property<int> _privateAmountProperty = new Property<int>();
    public Property<int> AmountProperty
    {
        get { return _privateAmountProperty; }
    }
    public int Amount
    {
        get { return AmountProperty.GetValue(); }
        set { AmountProperty.SetValue(value); }
    }
    //物品短缺数量
    private readonly Property<string> _privateLackAmountProperty = new Property<string>();
    public Property<string> LackAmountProperty
    {
        get { return _privateLackAmountProperty; }
    }
    public string LackAmount
    {
        get { return LackAmountProperty.GetValue(); }
        set { LackAmountProperty.SetValue(value); }
    }
    //是否显示
    private readonly Property<bool> _privateIsShowProperty = new Property<bool>();
    public Property<bool> IsShowProperty
    {
        get { return _privateIsShowProperty; }
    }
    public bool IsShow
    {
        get { return IsShowProperty.GetValue(); }
        set { IsShowProperty.SetValue(value); }
    }
    //物品描述
    private readonly Property<string> _privateDescriptProperty = new Property<string>();
    public Property<string> DescriptProperty
    {
        get { return _privateDescriptProperty; }
    }
    public string Descript
    {
        get { return DescriptProperty.GetValue(); }
        set { DescriptProperty.SetValue(value); }
    }
    //是否是装备或物品
    private readonly Property<bool> _privateIsEquipOrPropProperty = new Property<bool>();
    public Property<bool> IsEquipOrPropProperty
    {
        get { return _privateIsEquipOrPropProperty; }
    }
    public bool IsEquipOrProp
    {
        get { return IsEquipOrPropProperty.GetValue(); }
        set { IsEquipOrPropProperty.SetValue(value); }
    }
    //等级
    private readonly Property<string> _privateLevelProperty = new Property<string>();
    public Property<string> LevelProperty
    {
        get { return _privateLevelProperty; }
    }
    public string Level
    {
        get { return LevelProperty.GetValue(); }
        set { LevelProperty.SetValue(value); }
    }
    //名称
    private readonly Property<string> _privateNameProperty = new Property<string>();
    public Property<string> NameProperty
    {
        get { return _privateNameProperty; }
    }
    public string Name
    {
        get { return NameProperty.GetValue(); }
        set { NameProperty.SetValue(value); }
    }
    //职业限制
    private readonly Property<string> _privateCareerProperty = new Property<string>();
    public Property<string> CareerProperty
    {
        get { return _privateCareerProperty; }
    }
    public string Career
    {
        get { return CareerProperty.GetValue(); }
        set { CareerProperty.SetValue(value); }
    }
    //是否是选中
    private readonly Property<bool> _privateIsSelectProperty = new Property<bool>();
    public Property<bool> IsSelectProperty
    {
        get { return _privateIsSelectProperty; }
    }
    public bool IsSelect
    {
        get { return IsSelectProperty.GetValue(); }
        set { IsSelectProperty.SetValue(value); }
    }
    //是否满级(仅适用于装备)
    private readonly Property<bool> _privateIsMaxEquipProperty = new Property<bool>();
    public Property<bool> IsMaxEquipProperty
    {
        get { return _privateIsMaxEquipProperty; }
    }
    public bool IsMaxEquip
    {
        get { return IsMaxEquipProperty.GetValue(); }
        set { IsMaxEquipProperty.SetValue(value); }
    }
    //是否可售卖
    private readonly Property<bool> _privateCanSellProperty = new Property<bool>();
    public Property<bool> CanSellProperty
    {
        get { return _privateCanSellProperty; }
    }
    public bool CanSell
    {
        get { return CanSellProperty.GetValue(); }
        set { CanSellProperty.SetValue(value); }
    }
    //是否可强化
    private readonly Property<bool> _privateCanStrengthProperty = new Property<bool>();
    public Property<bool> CanStrengthProperty
    {
        get { return _privateCanStrengthProperty; }
    }
    public bool CanStrength
    {
        get { return CanStrengthProperty.GetValue(); }
        set { CanStrengthProperty.SetValue(value); }
    }
    //附加属性列表
    private readonly Collection<EquipAttriCtx> _privateAttrValues = new Collection<EquipAttriCtx>(false);
    public Collection<EquipAttriCtx> AttrValues
    {
        get { return _privateAttrValues; }
    }
    //百分比属性列表
    private readonly Collection<EquipAttriCtx> _privateRateAttrValues = new Collection<EquipAttriCtx>(false);
    public Collection<EquipAttriCtx> RateAttrValues
    {
        get { return _privateRateAttrValues; }
    }
    /// <summary>
    /// Integer value that OnClickCross sends to the bag page as text.
    /// </summary>
    private readonly Property<int> _privateComponentProperty = new Property<int>();
    public Property<int> ComponentProperty
    {
        get { return _privateComponentProperty; }
    }
    public int Component
    {
        get { return ComponentProperty.GetValue(); }
        set { ComponentProperty.SetValue(value); }
    }
    //装备职业标记
    private readonly Property<string> _privateEquipTagProperty = new Property<string>();
    public Property<string> EquipTagProperty
    {
        get { return _privateEquipTagProperty; }
    }
    public string EquipTag
    {
        get { return EquipTagProperty.GetValue(); }
        set { EquipTagProperty.SetValue(value); }
    }
    //能否装备军魂
    private readonly Property<bool> _privateIsCanSuitProperty = new Property<bool>();
    public Property<bool> IsCanSuitProperty
    {
        get { return _privateIsCanSuitProperty; }
    }
    public bool IsCanSuit
    {
        get { return IsCanSuitProperty.GetValue(); }
        set { IsCanSuitProperty.SetValue(value); }
    }
    //能否开孔
    private readonly Property<bool> _privateIsCanSoulProperty = new Property<bool>();
    public Property<bool> IsCanSoulProperty
    {
        get { return _privateIsCanSoulProperty; }
    }
    public bool IsCanSoul
    {
        get { return IsCanSoulProperty.GetValue(); }
        set { IsCanSoulProperty.SetValue(value); }
    }
    //是否显示装备框背景
    private readonly Property<bool> _privateIsShowEmptyBackProperty = new Property<bool>();
    public Property<bool> IsShowEmptyBackProperty
    {
        get { return _privateIsShowEmptyBackProperty; }
    }
    public bool IsShowEmptyBack
    {
        get { return IsShowEmptyBackProperty.GetValue(); }
        set { IsShowEmptyBackProperty.SetValue(value); }
    }
    //限制在几星（限制品质）
    private readonly Property<string> _privateLimitStarProperty = new Property<string>();
    public Property<string> LimitStarProperty
    {
        get { return _privateLimitStarProperty; }
    }
    public string LimitStar
    {
        get { return LimitStarProperty.GetValue(); }
        set { LimitStarProperty.SetValue(value); }
    }
    //发光表现对应的品质
    private readonly Property<float> _privateStarLvProperty = new Property<float>();
    /// <summary>
    /// Float, unlike the string-typed LimitStar above it.
    /// </summary>
    public Property<float> StarLvProperty
    {
        get { return _privateStarLvProperty; }
    }
    public float StarLv
    {
        get { return StarLvProperty.GetValue(); }
        set { StarLvProperty.SetValue(value); }
    }

    /// <summary>
    /// Hands this item to the bag page, then clears the page's IsShowWindow flag; the flag is set
    /// after the call, so it ends false even if OnClickItem changed it.
    /// </summary>
    public void OnClickItem()
    {
        MainPageMgr.instance.Context.pageBage.OnClickItem(this);
        Debug.Log("点击item");
        MainPageMgr.instance.Context.pageBage.Context.IsShowWindow = false;
    }
    public void OnClickSoul()
    {
        string reason = string.Empty;
        // ModuleIsOpenById fills reason through ref when it returns false; that text is what the
        // tip shows, and the early return keeps the blacksmith page closed.
        if(!MainPageMgr.instance.ModuleIsOpenById("35", ref reason))
        {
            CommonPageMgr.instance.BringTextTip(reason);
            return;
        }
        // Opens the blacksmith page on the Soul tab for this item's eid; the trailing 1 is passed
        // as given.
        MainPageMgr.instance.BringPageBlacksmith(true,eid, BlacksmithTabState.Soul, 1);
    }
    public void OnClickOpenGift()
    {
        Debug.Log("开启礼包");
    }
    /// <summary>
    /// Same gate-then-open flow as OnClickSoul, but checks module "36" and opens the Suit tab.
    /// </summary>
    public void OnClickSuit()
    {
        string reason = string.Empty;
        if (!MainPageMgr.instance.ModuleIsOpenById("36", ref reason))
        {
            CommonPageMgr.instance.BringTextTip(reason);
            return;
        }
        MainPageMgr.instance.BringPageBlacksmith(true, eid,BlacksmithTabState.Suit, 1);
    }
    public void OnClickStrengthen()
    {
        Debug.Log("按下强化按钮");
        // Opens the blacksmith page on the Strength tab with 3 as the last argument, the same call
        // OnClickStrength makes.
        MainPageMgr.instance.BringPageBlacksmith(true, eid, BlacksmithTabState.Strength, 3);
    }
    public void OnClickCross()
    {
        Debug.Log("穿装按钮");
        // Adding string.Empty turns the int Component into text, e.g. 3 becomes "3".
        MainPageMgr.instance.Context.pageBage.OnClickGetEquip(this.eid, this.Component + string.Empty);
    }
    /// <summary>
    /// Copies each bindable value and both ids from item into this context through the setters, so
    /// bound views refresh; the two attribute lists are merged in place instead of being swapped.
    /// </summary>
    public void Copy(BagItemContext item)
    {
        this.CantEquip = item.CantEquip;
        this.IsCanUpAttack = item.IsCanUpAttack;
        this.IsCanSoul = item.IsCanSoul;
        this.IsCanSuit = item.IsCanSuit;
        this.Component = item.Component;
        this.Amount = item.Amount;
        this.CanSell = item.CanSell;
        this.CanStrength = item.CanStrength;
        this.Career = item.Career;
        this.cid = item.cid;
        this.Descript = item.Descript;
        this.eid = item.eid;
        this.SpriteSize = item.SpriteSize;
        this.Icon = item.Icon;
        this.IsEquipOrProp = item.IsEquipOrProp;
        this.IsMaxEquip = item.IsMaxEquip;
        this.IsShow = item.IsShow;
        this.IsShowEmptyBack = item.IsShowEmptyBack;
        this.LackAmount = item.LackAmount;
        this.Level = item.Level;
        this.Name = item.Name;
        this.IsShowEmptyBack = item.IsShowEmptyBack;
        this.IsSelect = item.IsSelect;
        this.EquipTag = item.EquipTag;
        this.LimitStar = item.LimitStar;
        this.StarLv = item.StarLv;
        // Plain and percentage attributes go through the same in-place merge, each into its own
        // list.
        this.CopyAttrData(item.AttrValues, this.AttrValues);
        this.CopyAttrData(item.RateAttrValues, this.RateAttrValues);
    }
    /// <summary>
    /// Merges source into target by index without removing entries, so target never shrinks.
    /// Example: target has 5 entries and source has 3, so entries 0–2 take the source values and
    /// entries 3–4 stay hidden. With target 2 and source 4, two entries are reused and two new ones
    /// are added.
    /// </summary>
    private void CopyAttrData(Collection<EquipAttriCtx> source, Collection<EquipAttriCtx> target)
    {
        // Hiding every existing entry first keeps the entries beyond source.Count hidden, because
        // the loop below never reaches them.
        for (int i = 0; i < target.Count; i++)
        {
            target.GetItem(i).IsShow = false;
        }
        for (int i = 0; i < source.Count; i++)
        {
            EquipAttriCtx attr = null;
            // Reuses an existing entry while the index is inside target, and appends a new one
            // only past its end.
            if (i < target.Count)
            {
                attr = target.GetItem(i);
            }
            else
            {
                attr = new EquipAttriCtx();
                target.Add(attr);
            }
            
            // Only AttriVal and IsShow are taken from the source entry; any other state on a
            // reused entry stays as it was.
            attr.AttriVal = source.GetItem(i).AttriVal;
            attr.IsShow = source.GetItem(i).IsShow;
        }
    }
    /// <summary>
    /// Leaves the sell flow to the bag page and passes this context whole.
    /// </summary>
    public void OnClickSell()
    {
        MainPageMgr.instance.Context.pageBage.OnClickSell(this);
    }
    /// <summary>
    /// Same blacksmith call as OnClickStrengthen, without the log line.
    /// </summary>
    public void OnClickStrength()
    {
        MainPageMgr.instance.BringPageBlacksmith(true, this.eid, BlacksmithTabState.Strength, 3);
    }
    /// <summary>
    /// Opens the blacksmith page on the Advance tab for this eid, with 3 as the last argument.
    /// </summary>
    public void OnClickAdvance()
    {
        MainPageMgr.instance.BringPageBlacksmith(true, this.eid, BlacksmithTabState.Advance, 3);
    }
    /// <summary>
    /// Opens the get-info page for this item's cid, passing an empty string and true as the other
    /// arguments.
    /// </summary>
    public void OnGet()
    {
        MainPageMgr.instance.GotoGetInfo(this.cid, string.Empty, true);
    }
}

/// <summary>
/// Context holding one bindable attribute text. Unlike BagItemContext, its backing Property is
/// named attrVal and is reached through AttrValProperty.
/// </summary>
public class BagEquipAttrContext : Context
{
    private readonly Property<string> attrVal = new Property<string>();
    public Property<string> AttrValProperty
    {
        get { return this.attrVal; }
    }

    public string AttrVal
    {
        get { return this.attrVal.GetValue(); }
        set { this.attrVal.SetValue(value); }
    }
}
