/*
 * Bindable view model for a single item cell, covering plain items, money, heroes, hero skins and
 * suit tickets. Init derives the display values from CID and then applies type-specific cases:
 * hero star boxes, skin frame sprites, and a multi-line bonus text for suit tickets. Press
 * handling shares canPress and pressTime between OnPressItemDown, OnPressItem and
 * OnPressItemUp/OnDragItem, so the press callback fires only when the item is held past a short
 * delay. Copy moves values and callbacks from another context, and CompareByItemID sorts contexts
 * by numeric CID, highest first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class BaseItemContext:BaseUnitContext,IHeroSetSkin
{
    /// <summary>
    /// Callback shape used by press and pressDown; it receives the context that raised it.
    /// </summary>
    public delegate void OnPress(BaseItemContext bic);

    /// <summary>
    /// A plain field, not a bindable property, so views are not notified when it changes; Copy
    /// carries it over.
    /// </summary>
    public bool isGetNewHero = false;

    /// <summary>
    /// press fires from OnPressItem after the hold delay, and pressDown fires immediately from
    /// OnPressItemDown. Copy assigns these delegates by reference, so a copy invokes the same
    /// handlers as its source.
    /// </summary>
    public OnPress press;
    public OnPress pressDown;
    public Action pressUp;

    /// <summary>
    /// canPress is true only between OnPressItemDown and the next OnPressItemUp or OnDragItem.
    /// pressTime is the Time.time of the last press down.
    /// </summary>
    bool canPress = false;
    float pressTime = 0;

    //定义所有的setter 和 getter请勿删除破坏格式


    #region Public R/W Property

    #region IsItem 是否是道具（猫粮不是道具，其他都是）类型 bool
    readonly EZData.Property<bool> _privateIsItemProperty = new EZData.Property<bool>();
    //Properties IsItem 是否是道具（猫粮不是道具，其他都是）
    public EZData.Property<bool> IsItemProperty {
        get {
            return _privateIsItemProperty;
        }
    }

    /// <summary>
    /// Init sets this to false only when the data type is Money; every other type counts as an
    /// item.
    /// </summary>
    public bool IsItem {
        get {
            return IsItemProperty.GetValue ();
        }
        set {
            // use Equal method to avoid loop-binding event will occur
            IsItemProperty.SetValue (value);
        }
    }

#endregion //IsItem

    #region Name 名称 string
    readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();
    //Properties Name 名称
    public EZData.Property<string> NameProperty {
        get {
            return _privateNameProperty;
        }
    }

    /// <summary>
    /// Init sets this from CID. BaseEquipContext overwrites it after base.Init for owned equipment.
    /// </summary>
    public string Name {
        get {
            return NameProperty.GetValue ();
        }
        set {
            // use Equal method to avoid loop-binding event will occur
            NameProperty.SetValue (value);
        }
    }

    #endregion //Name

    #region Icon icon string
    readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();
    //Properties Icon icon
    public EZData.Property<string> IconProperty {
        get {
            return _privateIconProperty;
        }
    }

    public string Icon {
        get {
            return IconProperty.GetValue ();
        }
        set {
            // use Equal method to avoid loop-binding event will occur
            IconProperty.SetValue (value);
        }
    }

    /// <summary>
    /// Sets Icon, StepBg and StepBorder together from one skin record, so the three stay consistent
    /// for the chosen skin.
    /// </summary>
    public void SetSkinIcon (string id,bool isHid,bool isPvp=false)
    {
        SkinHeroData sData = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(id, isHid, isPvp);
        Icon =sData.icon;
        StepBg = sData.stepBg;
        StepBorder = sData.stepBorder;

    }

    #endregion //Icon

    #region Descript 描述 string
    readonly EZData.Property<string> _privateDescriptProperty = new EZData.Property<string>();
    //Properties Descript 描述
    public EZData.Property<string> DescriptProperty {
        get {
            return _privateDescriptProperty;
        }
    }

    public string Descript {
        get {
            return DescriptProperty.GetValue ();
        }
        set {
            // use Equal method to avoid loop-binding event will occur
            DescriptProperty.SetValue (value);
        }
    }

    #endregion //Descript

    #region Career 升级基座信息 string
    readonly EZData.Property<string> _privateCareerProperty = new EZData.Property<string>();
    //Properties Career 升级基座信息
    public EZData.Property<string> CareerProperty {
        get {
            return _privateCareerProperty;
        }
    }

    public string Career {
        get {
            return CareerProperty.GetValue ();
        }
        set {
            // use Equal method to avoid loop-binding event will occur
            CareerProperty.SetValue (value);
        }
    }

    #endregion //Career

    #region GetInfos 获得途径 ObservableCollection<BaseGetInfoContext>
    /// <summary>
    /// Readonly, so bindings keep the same collection. Init fills it through
    /// Tools.GetGetInfosByDataId, and Copy copies it element by element.
    /// </summary>
    readonly EZData.Collection<BaseGetInfoContext> _privateGetInfos = new EZData.Collection<BaseGetInfoContext>();
    //Properties GetInfos 获得途径
    public EZData.Collection<BaseGetInfoContext> GetInfos {
        get {
            return _privateGetInfos;
        }
    }

    #endregion //GetInfos

    #region Amount 数量 string
    readonly EZData.Property<string> _privateAmountProperty = new EZData.Property<string>();
    //Properties Amount 数量
    public EZData.Property<string> AmountProperty {
        get {
            return _privateAmountProperty;
        }
    }

    public string Amount {
        get {
            return AmountProperty.GetValue ();
        }
        set {
            // use Equal method to avoid loop-binding event will occur
            AmountProperty.SetValue (value);
        }
    }

    #endregion //Amount

    #region Effect 粒子特效 string
    readonly EZData.Property<string> _privateEffectProperty = new EZData.Property<string>();
    //Properties Effect 粒子特效
    public EZData.Property<string> EffectProperty {
        get {
            return _privateEffectProperty;
        }
    }

    public string Effect {
        get {
            return EffectProperty.GetValue ();
        }
        set {
            // use Equal method to avoid loop-binding event will occur
            EffectProperty.SetValue (value);
        }
    }

    #endregion //Effect

    #region ShowEffect 是否有粒子特效 string
    readonly EZData.Property<string> _privateShowEffectProperty = new EZData.Property<string>();
    //Properties ShowEffect 是否有粒子特效
    public EZData.Property<string> ShowEffectProperty {
        get {
            return _privateShowEffectProperty;
        }
    }

    public string ShowEffect {
        get {
            return ShowEffectProperty.GetValue ();
        }
        set {
            // use Equal method to avoid loop-binding event will occur
            ShowEffectProperty.SetValue (value);
        }
    }

    #endregion //ShowEffect

    #region PlayTween 是否播放动画 string
    readonly EZData.Property<string> _privatePlayTweenProperty = new EZData.Property<string>();
    //Properties PlayTween 是否播放动画
    public EZData.Property<string> PlayTweenProperty {
        get {
            return _privatePlayTweenProperty;
        }
    }

    public string PlayTween {
        get {
            return PlayTweenProperty.GetValue ();
        }
        set {
            // use Equal method to avoid loop-binding event will occur
            PlayTweenProperty.SetValue (value);
        }
    }

    #endregion //PlayTween

    #region SuitTicketDescript 被抽到时显示的信息 string
    readonly EZData.Property<string> _privateSuitTicketDescriptProperty = new EZData.Property<string>();
    //Properties SuitTicketDescript 被抽到时显示的信息
    public EZData.Property<string> SuitTicketDescriptProperty {
        get {
            return _privateSuitTicketDescriptProperty;
        }
    }

    /// <summary>
    /// Init resets this to empty first, so it stays empty unless CID is recognised as a suit
    /// ticket.
    /// </summary>
    public string SuitTicketDescript {
        get {
            return SuitTicketDescriptProperty.GetValue ();
        }
        set {
            // use Equal method to avoid loop-binding event will occur
            SuitTicketDescriptProperty.SetValue (value);
        }
    }

    #endregion //SuitTicketDescript

    #region ShowHeroId 是否显示英雄名称 string
    readonly EZData.Property<string> _privateShowHeroIdProperty = new EZData.Property<string>();
    //Properties ShowHeroId 是否显示英雄名称
    public EZData.Property<string> ShowHeroIdProperty {
        get {
            return _privateShowHeroIdProperty;
        }
    }

    public string ShowHeroId {
        get {
            return ShowHeroIdProperty.GetValue ();
        }
        set {
            // use Equal method to avoid loop-binding event will occur
            ShowHeroIdProperty.SetValue (value);
        }
    }

    #endregion //ShowHeroId

    #region IsHero 是否是英雄类型 bool
    readonly EZData.Property<bool> _privateIsHeroProperty = new EZData.Property<bool>();
    //Properties IsHero 是否是英雄类型
    public EZData.Property<bool> IsHeroProperty {
        get {
            return _privateIsHeroProperty;
        }
    }

    public bool IsHero {
        get {
            return IsHeroProperty.GetValue ();
        }
        set {
            // use Equal method to avoid loop-binding event will occur
            IsHeroProperty.SetValue (value);
        }
    }

	#endregion //IsHero

	#region NstarLv 英雄星级更换后的标识 string
	readonly EZData.Property<string> _privateNstarLvProperty = new EZData.Property<string>();
	//Properties NstarLv 英雄可用星级标识
	public EZData.Property<string> NstarLvProperty {
		get {
			return _privateNstarLvProperty;
		}
	}
	
	public string NstarLv {
		get {
			return NstarLvProperty.GetValue ();
		}
		set {
			// use Equal method to avoid loop-binding event will occur
			NstarLvProperty.SetValue (value);
		}
	}
	#endregion //NstarLv

	#region State 英雄拥有的 int
	readonly EZData.Property<int> _privateStateProperty = new EZData.Property<int>();
	//Properties State 英雄拥有的
	public EZData.Property<int> StateProperty {
		get {
			return _privateStateProperty;
		}
	}

	/// <summary>
	/// Not set by Init; it holds only what callers or Copy assign.
	/// </summary>
	public int State {
		get {
			return StateProperty.GetValue ();
		}
		set {
			// use Equal method to avoid loop-binding event will occur
			StateProperty.SetValue (value);
		}
	}

	#endregion //State

	#region StepBorder 框 string
	readonly EZData.Property<string> _privateStepBorderProperty = new EZData.Property<string>();
	//Properties StepBorder 框
	public EZData.Property<string> StepBorderProperty {
		get {
			return _privateStepBorderProperty;
		}
	}

	/// <summary>
	/// Set either by SetSkinIcon or by Init for HeroSkin IDs; Copy carries it over.
	/// </summary>
	public string StepBorder {
		get {
			return StepBorderProperty.GetValue ();
		}
		set {
			// use Equal method to avoid loop-binding event will occur
			StepBorderProperty.SetValue (value);
		}
	}

	#endregion //StepBorder

	#region StepBg 英雄背板背景icon string
	readonly EZData.Property<string> _privateStepBgProperty = new EZData.Property<string>();
	//Properties StepBg 英雄背板背景icon
	public EZData.Property<string> StepBgProperty {
		get {
			return _privateStepBgProperty;
		}
	}

	public string StepBg {
		get {
			return StepBgProperty.GetValue ();
		}
		set {
			// use Equal method to avoid loop-binding event will occur
			StepBgProperty.SetValue (value);
		}
	}

	#endregion //StepBg

    #region StarLv 显示星级 string
    readonly EZData.Property<string> _privateStarLvProperty = new EZData.Property<string>();
    //Properties StarLv 显示星级
    public EZData.Property<string> StarLvProperty {
        get {
            return _privateStarLvProperty;
        }
    }

    /// <summary>
    /// For heroes, Init first reads a star number and then replaces it with the result of
    /// Tools.GetHeroBoxByStarLv, so after Init this holds that result, not the number itself.
    /// </summary>
    public string StarLv {
        get {
            return StarLvProperty.GetValue ();
        }
        set {
            // use Equal method to avoid loop-binding event will occur
            StarLvProperty.SetValue (value);
        }
    }

    #endregion //StarLv

    #region ChangeToDiamond 转换为钻石 string
    readonly EZData.Property<string> _privateChangeToDiamondProperty = new EZData.Property<string>();
    //Properties ChangeToDiamond 转换为钻石
    public EZData.Property<string> ChangeToDiamondProperty {
        get {
            return _privateChangeToDiamondProperty;
        }
    }

    public string ChangeToDiamond {
        get {
            return ChangeToDiamondProperty.GetValue ();
        }
        set {
            // use Equal method to avoid loop-binding event will occur
            ChangeToDiamondProperty.SetValue (value);
        }
    }

    #endregion //ChangeToDiamond

    #region IsSkin 是否为皮肤类型 bool
    readonly EZData.Property<bool> _privateIsSkinProperty = new EZData.Property<bool>();
    //Properties IsSkin 是否为皮肤类型
    public EZData.Property<bool> IsSkinProperty {
        get {
            return _privateIsSkinProperty;
        }
    }

    public bool IsSkin {
        get {
            return IsSkinProperty.GetValue ();
        }
        set {
            // use Equal method to avoid loop-binding event will occur
            IsSkinProperty.SetValue (value);
        }
    }

    #endregion //IsSkin

    #region TlriId 天梯战神数据ID
    readonly EZData.Property<int> _privateTlriIdProperty = new EZData.Property<int>();
    //Properties Id 天梯战神数据ID
    public EZData.Property<int> TlriIdProperty {
        get {
            return _privateTlriIdProperty;
        }
    }

    /// <summary>
    /// Not set by Init; only assignments from callers and Copy change it.
    /// </summary>
    public int TlriId {
        get {
            return TlriIdProperty.GetValue();
        }
        set {
            // use Equal method to avoid loop-binding event will occur
            TlriIdProperty.SetValue(value);
        }
    }

    #endregion //TlriId

    #endregion


    #region Public Method

    // 上拉/下拉时 长按不掉出信息
    float needPressTime = 0.2f;
    /// <summary>
    /// True within 0.2 s of the last press down. For example, a press at time 10.0 makes it true at
    /// 10.15 and false at 10.3. Because pressTime starts at 0, it is also true during the first 0.2
    /// s of play.
    /// </summary>
    public bool CanClick
    {
        get
        {
             return Time.time - pressTime <= needPressTime;
        }
    }


    /// <summary>
    /// Every lookup here is keyed by CID, so CID must be set before Init is called.
    /// </summary>
    public override void Init ()
    {
        // set basic data
        Name = Tools.GetNameByDataId (CID);
        Icon = Tools.GetIconByDataId (CID);
        Descript = Tools.GetDesByDataId (CID);
        Career = Tools.GetCareerByDataId (CID);

        // The single type value drives every special case below: the IsItem and IsHero flags, the
        // star box and the skin sprites.
        DataIdType type = Tools.GetDataIdType (CID);

        // 特殊处理 猫粮不属于道具
        IsItem = type != DataIdType.Money;
        // 特殊处理 英雄
        IsHero = type == DataIdType.Hero || type == DataIdType.HeroSpecify;
        // int.Parse below throws if the star text is not numeric. For HeroSpecify IDs, the star is
        // taken as the last character of CID, so only a single digit is supported there.
        if (IsHero)
        {
			if(type == DataIdType.HeroSpecify)
			{
				//指定英雄id的英雄直接设置星级
				StarLv = CID.Substring(CID.Length - 1);
			}
			else
			{
				StarLv = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(CID, RoleKey.star);
			}

			StarLv = Tools.GetHeroBoxByStarLv(int.Parse(StarLv));
        }

        // 特殊处理 皮肤
        if (type == DataIdType.HeroSkin)
        {
            // The last character of CID selects the sprite names; for example, '3' gives StepBg
            // "head_box03b" and StepBorder "head_box031a".
            string skinBg= CID.ToString().Substring(CID.ToString().Length-1);
            StepBg = "head_box0" + skinBg + "b";
            StepBorder = "head_box0" + skinBg + "1a";
        }

        // set GetInfo
		Tools.GetGetInfosByDataId(CID, GetInfos);

        // 设置当被抽到的时候 需要提示的信息
        SuitTicketDescript=string.Empty;

        // A null result means CID is not a suit ticket, and SuitTicketDescript keeps the empty
        // string set just above.
        SuitTicketData suitTicket = DataSingleton<SuitMgr>.instance.IsSuitTicket(CID);
        if (suitTicket != null)
        {
            // Indexing this dictionary throws KeyNotFoundException if the suit config is missing
            // any of the property or suit keys read below.
            Dictionary<string, string> suitConfig = DataSingleton<SuitMgr>.instance.GetValuesById(suitTicket.suitId);


            // Each table value has the form "key&amount". The [0] part goes through localization
            // and the [1] part is shown. The slot's property key uses suitTicket.pos, while the
            // equipType label uses suitTicket.pos+1.
            string[] propData = suitConfig["property" + suitTicket.pos].Split('&');
            string attriDescript = DataSingleton<LocalizationMgr>.instance.GetValue("{1}加成：{2}+{3}", 
                suitConfig[SuitKey.name+string.Empty], 
                DataSingleton<LocalizationMgr>.instance.GetValue("equipType" + (suitTicket.pos + 1)), 
                DataSingleton<LocalizationMgr>.instance.GetValue(propData[0]), 
                propData[1]
                );
            string suitTitle = DataSingleton<LocalizationMgr>.instance.GetValue("{0}加成", suitConfig[SuitKey.name+string.Empty]);

            string[] suit2Data = suitConfig[SuitKey.property_suit2+string.Empty].Split('&');
            // Each n-piece bonus value is "key&ratio", and the ratio is multiplied by 100 to show
            // a percentage; for example, "stat&0.15" shows 15.
            string suit2Descript = DataSingleton<LocalizationMgr>.instance.GetValue("装备2件时：{0}+{1}%", DataSingleton<LocalizationMgr>.instance.GetValue(suit2Data[0]), float.Parse(suit2Data[1]) * 100);
            
            string[] suit3Data = suitConfig[SuitKey.property_suit3+string.Empty].Split('&');
            string suit3Descript = DataSingleton<LocalizationMgr>.instance.GetValue("装备3件时：{0}+{1}%", DataSingleton<LocalizationMgr>.instance.GetValue(suit3Data[0]), float.Parse(suit3Data[1]) * 100);

			string[] suit4Data = suitConfig[SuitKey.property_suit4+string.Empty].Split('&');
			string suit4Descript = DataSingleton<LocalizationMgr>.instance.GetValue("装备4件时：{0}+{1}%", DataSingleton<LocalizationMgr>.instance.GetValue(suit4Data[0]), float.Parse(suit4Data[1]) * 100);

			string[] suit5Data = suitConfig[SuitKey.property_suit5+string.Empty].Split('&');
			string suit5Descript = DataSingleton<LocalizationMgr>.instance.GetValue("装备5件时：{0}+{1}%", DataSingleton<LocalizationMgr>.instance.GetValue(suit5Data[0]), float.Parse(suit5Data[1]) * 100);

            // The result has seven lines: the item description, the slot bonus, the suit title,
            // then the 2-, 3-, 4- and 5-piece bonuses.
            SuitTicketDescript = string.Format("{0}\n{1}\n{2}\n{3}\n{4}\n{5}\n{6}", Descript, attriDescript, suitTitle, suit2Descript, suit3Descript, suit4Descript, suit5Descript);

        }

        // base.Init runs last, after all item-level fields have been set.
        base.Init ();
    }

    /// <summary>
    /// The cast throws if source is not a BaseItemContext. This method does not assign Name, Icon,
    /// Descript, Career, ShowEffect or NstarLv; only base.Copy could carry those over.
    /// </summary>
    public override void Copy (BaseUnitContext source)
    {
        BaseItemContext bsv = (BaseItemContext)source;
        Amount = bsv.Amount;
        press = bsv.press;
        pressDown = bsv.pressDown;
        pressUp = bsv.pressUp;
        PlayTween = bsv.PlayTween;
        Effect = bsv.Effect;
        State = bsv.State;
        IsHero = bsv.IsHero;
        ShowHeroId = bsv.ShowHeroId;
        SuitTicketDescript = bsv.SuitTicketDescript;
        IsItem = bsv.IsItem;
        StepBg = bsv.StepBg;
        StepBorder = bsv.StepBorder;
        isGetNewHero = bsv.isGetNewHero;
        StarLv = bsv.StarLv;
        IsSkin = bsv.IsSkin;
        ChangeToDiamond = bsv.ChangeToDiamond;
        TlriId = bsv.TlriId;

        Tools.CopyContextList (bsv.GetInfos,GetInfos);
        base.Copy (source);
    }

    /// <summary>
    /// Opens the get-info page for this item's CID.
    /// </summary>
    public virtual void OnClickItem ()
    {	
        MonoSingleton<MainPageMgr>.instance.GotoGetInfo(CID, string.Empty, true);
    }

    /// <summary>
    /// Returns from the get-info page by calling its OnClickBack.
    /// </summary>
    public virtual void OnClickConfirm ()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageGetInfo.OnClickBack ();
    }

    /// <summary>
    /// Fires press only if Descript is non-empty, at least 0.2 s have passed since OnPressItemDown,
    /// the press is still held (canPress), and a handler is set. For example, with a press down at
    /// 5.0, a call at 5.1 returns and a call at 5.3 fires.
    /// </summary>
    public virtual void OnPressItem ()
    {
        if (string.IsNullOrEmpty(Descript))
        {
            return;
        }

		if (Time.time - pressTime <= needPressTime) {
			return;
		}

        if (canPress && press != null)
        {
            press(this);
        }
    }

    /// <summary>
    /// Arms canPress and starts the hold timer that OnPressItem and CanClick measure against.
    /// </summary>
    public virtual void OnPressItemDown ()
    {
        canPress = true;
        pressTime = Time.time;
        if (pressDown != null)
        {
            pressDown(this);
        }
    }

    /// <summary>
    /// Disarms canPress, so later OnPressItem calls do nothing until the next press down; pressUp
    /// takes no argument.
    /// </summary>
    public virtual void OnPressItemUp ()
    {
        canPress = false;
        if (pressUp != null)
        {
            pressUp();
        }
    }

    /// <summary>
    /// A drag ends the press exactly like a release, so a drag that starts during the hold never
    /// reaches the press callback.
    /// </summary>
    public virtual void OnDragItem()
    {
		OnPressItemUp ();
    }


    /// <summary>
    /// Sorts in descending numeric CID order; for example, 1002 against 1001 returns -1, so 1002
    /// comes first. int.Parse throws if either CID is not an integer.
    /// </summary>
    public static int CompareByItemID(BaseItemContext item1, BaseItemContext item2)
    {
        int itemid1=int.Parse(item1.CID);
        int itemid2=int.Parse(item2.CID);
        if (itemid1 > itemid2)
        {
            return -1;
        }
        else if (itemid1 < itemid2)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }



    #endregion

}
