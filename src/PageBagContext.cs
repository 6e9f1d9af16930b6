/*
 * Holds the bindable state of a bag page with three item categories, equipment, props and
 * soulstones, each with its own collection and selection flag. It also tracks the current and
 * selected equipment, the visibility of several panels, and the amount values. The category click
 * handlers forward to the page stored as pageBage on MainPageMgr. The constructor creates three
 * BagItemContext holders with private setters, so outside code changes their contents but cannot
 * replace them. The close handlers clear one visibility flag each.
 */
using UnityEngine;
using EZData;

public class PageBagContext :  Context
{
		
	/// <summary>
	/// CurEquipInfo and SelectEquipInfo hold PageEquipContext values, separate from the
	/// BagItemContext holders created in the constructor.
	/// </summary>
	private readonly Property<PageEquipContext> _privateCurEquipInfoProperty = new Property<PageEquipContext>();
    	
	public Property<PageEquipContext> CurEquipInfoProperty
	{
		get
		{
			return _privateCurEquipInfoProperty;
		}
	}
	
	public PageEquipContext CurEquipInfo
	{
		get
		{
			return CurEquipInfoProperty.GetValue();
		}
		set
		{
			CurEquipInfoProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateIsShowCurInfoProperty = new Property<bool>();
	
	public Property<bool> IsShowCurInfoProperty
	{
		get
		{
			return _privateIsShowCurInfoProperty;
		}
	}
	
	public bool IsShowCurInfo
	{
		get
		{
			return IsShowCurInfoProperty.GetValue();
		}
		set
		{
			IsShowCurInfoProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateIsShowInfoProperty = new Property<bool>();
	
	public Property<bool> IsShowInfoProperty
	{
		get
		{
			return _privateIsShowInfoProperty;
		}
	}
	
	public bool IsShowInfo
	{
		get
		{
			return IsShowInfoProperty.GetValue();
		}
		set
		{
			IsShowInfoProperty.SetValue(value);
		}
	}
	
	private readonly Property<PageEquipContext> _privateSelectEquipInfoProperty = new Property<PageEquipContext>();
    	
	public Property<PageEquipContext> SelectEquipInfoProperty
	{
		get
		{
			return _privateSelectEquipInfoProperty;
		}
	}
	
	public PageEquipContext SelectEquipInfo
	{
		get
		{
			return SelectEquipInfoProperty.GetValue();
		}
		set
		{
			SelectEquipInfoProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// One collection per category; EquipItems, PropItems and SoulstoneItems are exposed without
	/// setters, so bindings always see the same instances.
	/// </summary>
	private readonly Collection<BagItemContext> _privateEquipItems = new Collection<BagItemContext>(false);
	
	public Collection<BagItemContext> EquipItems
	{
		get
		{
			return _privateEquipItems;	
		}
	}
	
	private readonly Collection<BagItemContext> _privatePropItems = new Collection<BagItemContext>(false);
	
	public Collection<BagItemContext> PropItems
	{
		get
		{
			return _privatePropItems;	
		}
	}
	
	private readonly Collection<BagItemContext> _privateSoulstoneItems = new Collection<BagItemContext>(false);
	
	public Collection<BagItemContext> SoulstoneItems
	{
		get
		{
			return _privateSoulstoneItems;	
		}
	}
	
	/// <summary>
	/// One selection flag per category, alongside IsSelectProp and IsSelectSoulStone.
	/// </summary>
	private readonly Property<bool> _privateIsSelectEquipProperty = new Property<bool>();
	
	public Property<bool> IsSelectEquipProperty
	{
		get
		{
			return _privateIsSelectEquipProperty;
		}
	}
	
	public bool IsSelectEquip
	{
		get
		{
			return IsSelectEquipProperty.GetValue();
		}
		set
		{
			IsSelectEquipProperty.SetValue(value);
		}
	}
	private readonly Property<bool> _privateIsSelectPropProperty = new Property<bool>();
	
	public Property<bool> IsSelectPropProperty
	{
		get
		{
			return _privateIsSelectPropProperty;
		}
	}
	
	public bool IsSelectProp
	{
		get
		{
			return IsSelectPropProperty.GetValue();
		}
		set
		{
			IsSelectPropProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateIsSelectSoulStoneProperty = new Property<bool>();
	
	public Property<bool> IsSelectSoulStoneProperty
	{
		get
		{
			return _privateIsSelectSoulStoneProperty;
		}
	}
	
	public bool IsSelectSoulStone
	{
		get
		{
			return IsSelectSoulStoneProperty.GetValue();
		}
		set
		{
			IsSelectSoulStoneProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Only the constructor assigns it, so bindings keep one instance for the context's whole
	/// lifetime.
	/// </summary>
	public BagItemContext SelectItemInfo { get; private set;}
	
	/// <summary>
	/// The maximum is an int, while AmountVal is kept as a display string.
	/// </summary>
	private readonly Property<int> _privateMaxEquipAmountProperty = new Property<int>();	
		
	public Property<int> MaxEquipAmountProperty
	{
		get
		{
			return _privateMaxEquipAmountProperty;
		}
	}
	
	public int MaxEquipAmount
	{
		get
		{
			return MaxEquipAmountProperty.GetValue();
		}
		set
		{
			MaxEquipAmountProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateAmountValProperty = new Property<string>();	
    	
	public Property<string> AmountValProperty
	{
		get
		{
			return _privateAmountValProperty;
		}
	}
	
	public string AmountVal
	{
		get
		{
			return AmountValProperty.GetValue();
		}
		set
		{
			AmountValProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateIsHaveProperty = new Property<bool>();	
		
	public Property<bool> IsHaveProperty
	{
		get
		{
			return _privateIsHaveProperty;
		}
	}
	
	public bool IsHave
	{
		get
		{
			return IsHaveProperty.GetValue();
		}
		set
		{
			IsHaveProperty.SetValue(value);
		}
	}

	private readonly Property<bool> _privateIsShowWindowProperty = new Property<bool>();	
		
	public Property<bool> IsShowWindowProperty
	{
		get
		{
			return _privateIsShowWindowProperty;
		}
	}
	
	public bool IsShowWindow
	{
		get
		{
			return IsShowWindowProperty.GetValue();
		}
		set
		{
			IsShowWindowProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateIsShowCurEquipProperty = new Property<bool>();	
		
	public Property<bool> IsShowCurEquipProperty
	{
		get
		{
			return _privateIsShowCurEquipProperty;
		}
	}
	
	public bool IsShowCurEquip
	{
		get
		{
			return IsShowCurEquipProperty.GetValue();
		}
		set
		{
			IsShowCurEquipProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Creates all three holders at construction, so their getters never return null.
	/// </summary>
	public PageBagContext()
	{
		bagInfo = new BagItemContext();
		SelectItemInfo = new BagItemContext();
		CurItemInfo = new BagItemContext();
	}
	
	public BagItemContext CurItemInfo { get; private set;}
	
	/// <summary>
	/// Forwards to pageBage on MainPageMgr's context; if that reference is null, this throws
	/// NullReferenceException.
	/// </summary>
	public void OnClickEquip()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageBage.OnClickEquip();
	}
	
	public void OnClickProp()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageBage.OnClickProp();
	}
	
	public void OnClickSoulstone()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageBage.OnClickSoulstone();
	}
	
	public BagItemContext bagInfo { get; private set;}
	
	/// <summary>
	/// Clears only IsShowInfo; IsShowCurInfo and IsShowBagInfo keep their values.
	/// </summary>
	public void CloseEquipInfo()
	{
		IsShowInfo = false;	
	}
	
	private readonly Property<bool> _privateIsShowBagInfoProperty = new Property<bool>();	
		
	public Property<bool> IsShowBagInfoProperty
	{
		get
		{
			return _privateIsShowBagInfoProperty;
		}
	}
	
	public bool IsShowBagInfo
	{
		get
		{
			return IsShowBagInfoProperty.GetValue();
		}
		set
		{
			IsShowBagInfoProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Hides the bag info panel through IsShowBagInfo, a flag separate from the one CloseEquipInfo
	/// clears.
	/// </summary>
	public void CloseInfoPanel()
	{
		IsShowBagInfo = false;
	}
}
