/*
 * Equipment form of the item context, adding bindable level, attribute lists, soul and suit flags,
 * a tag icon and a star requirement. Init runs in one of two modes. With an ID it reads the owned
 * equipment and derives CID from it. With no ID it treats CID as a catalogue entry, reads base
 * config and fixes the level at LV1. Both modes then fill IsGet and the two attribute collections
 * and call base.Init; for owned equipment, Name is replaced afterwards. Copy duplicates each value
 * and list from another equipment context, then copies the base fields.
 */
using System.Collections.Generic;
using UnityEngine;
using EZData;

public class BaseEquipContext: BaseItemContext
{
    #region Setter Getter Prototype

    #region Public R/W Property

    #region IsGet 是否可以获得 bool
    /// <summary>
    /// Each bindable value pairs a readonly EZData.Property with a plain property that reads and
    /// writes through it, so views bound to the Property see every assignment.
    /// </summary>
    readonly EZData.Property<bool> _privateIsGetProperty = new EZData.Property<bool>();
    //Properties IsGet 是否可以获得
    public EZData.Property<bool> IsGetProperty
    {
        get
        {
            return _privateIsGetProperty;
        }
    }
    
    public bool IsGet
    {
        get
        {
            return IsGetProperty.GetValue();
        }
        set
        {
            //use Equal method to avoid loop-binding event will occur
            IsGetProperty.SetValue(value);
        }
    }
    #endregion //IsGet
    #region Level 等级 string
    readonly EZData.Property<string> _privateLevelProperty = new EZData.Property<string>();
    //Properties Level 等级
    public EZData.Property<string> LevelProperty
    {
        get
        {
            return _privateLevelProperty;
        }
    }
    
    public string Level
    {
        get
        {
            return LevelProperty.GetValue();
        }
        set
        {
            //use Equal method to avoid loop-binding event will occur
            LevelProperty.SetValue(value);
        }
    }
    #endregion //Level
    #region AttrValues 属性值 ObservableCollection<EquipAttriCtx>
    /// <summary>
    /// Both attribute collections are readonly, so bound views keep the same instance. Init refills
    /// them through SetEquipAttrs, and Copy refills them element by element with
    /// Tools.CopyContextList.
    /// </summary>
    readonly EZData.Collection<EquipAttriCtx> _privateAttrValues = new EZData.Collection<EquipAttriCtx>();
    //Properties AttrValues 属性值
    public EZData.Collection<EquipAttriCtx> AttrValues
    {
        get
        {
            return _privateAttrValues;
        }
    }
    #endregion //AttrValues
    #region RateAttriCollection 比例属性值 ObservableCollection<EquipAttriCtx>
    readonly EZData.Collection<EquipAttriCtx> _privateRateAttriCollection = new EZData.Collection<EquipAttriCtx>();
    //Properties RateAttriCollection 比例属性值
    public EZData.Collection<EquipAttriCtx> RateAttriCollection
    {
        get
        {
            return _privateRateAttriCollection;
        }
    }
    #endregion //RateAttriCollection

	#region SoulDescript 基因描述 string
	readonly EZData.Property<string> _privateSoulDescriptProperty = new EZData.Property<string>();
	//Properties SoulDescript 基因描述
	public EZData.Property<string> SoulDescriptProperty
	{
		get
		{
			return _privateSoulDescriptProperty;
		}
	}
	
	public string SoulDescript
	{
		get
		{
			return SoulDescriptProperty.GetValue();
		}
		set
		{
			//use Equal method to avoid loop-binding event will occur
			SoulDescriptProperty.SetValue(value);
		}
	}
	#endregion //SoulDescript

	#region IsCanSoul 是否可以基因改造
	readonly EZData.Property<bool> _privateIsCanSoulProperty = new EZData.Property<bool>();
	//Properties IsCanSoul 是否可以基因改造
	public EZData.Property<bool> IsCanSoulProperty
	{
		get
		{
			return _privateIsCanSoulProperty;
		}
	}
	
	public bool IsCanSoul
	{
		get
		{
			return IsCanSoulProperty.GetValue();
		}
		set
		{
			//use Equal method to avoid loop-binding event will occur
			IsCanSoulProperty.SetValue(value);
		}
	}
	#endregion //IsCanSoul

	#region IsCanSuit 是否可以进化
	readonly EZData.Property<bool> _privateIsCanSuitProperty = new EZData.Property<bool>();
	//Properties IsCanSuit 是否可以进化
	public EZData.Property<bool> IsCanSuitProperty
	{
		get
		{
			return _privateIsCanSuitProperty;
		}
	}
	
	public bool IsCanSuit
	{
		get
		{
			return IsCanSuitProperty.GetValue();
		}
		set
		{
			//use Equal method to avoid loop-binding event will occur
			IsCanSuitProperty.SetValue(value);
		}
	}
	#endregion //IsCanSuit

	#region EquipTag 装备技能标签icon string
	readonly EZData.Property<string> _privateEquipTagProperty = new EZData.Property<string>();
	//Properties EquipTag 装备技能标签icon
	public EZData.Property<string> EquipTagProperty
	{
		get
		{
			return _privateEquipTagProperty;
		}
	}
	
	public string EquipTag
	{
		get
		{
			return EquipTagProperty.GetValue();
		}
		set
		{
			//use Equal method to avoid loop-binding event will occur
			EquipTagProperty.SetValue(value);
		}
	}
	#endregion //EquipTag

	#region LimitStarSS 适用步数
	readonly EZData.Property<string> _privateLimitStarSSProperty = new EZData.Property<string>();
	//Properties LimitStarSS 适用步数
	public EZData.Property<string> LimitStarSSProperty
	{
		get
		{
			return _privateLimitStarSSProperty;
		}
	}
	
	public string LimitStarSS
	{
		get
		{
			return LimitStarSSProperty.GetValue();
		}
		set
		{
			//use Equal method to avoid loop-binding event will occur
			LimitStarSSProperty.SetValue(value);
		}
	}
	#endregion //LimitStarSS

	#endregion



    #endregion












    /// <summary>
    /// The cast throws InvalidCastException if source is not a BaseEquipContext. Scalar values are
    /// copied first, then both attribute lists, and then the inherited fields through base.Copy.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        BaseEquipContext bec = (BaseEquipContext)source;
		SoulDescript = bec.SoulDescript;
		IsCanSoul = bec.IsCanSoul;
		LimitStarSS = bec.LimitStarSS;
		IsCanSuit = bec.IsCanSuit;
		EquipTag = bec.EquipTag;
		Level = bec.Level;
		IsGet = bec.IsGet;
        Tools.CopyContextList<EquipAttriCtx>(bec.AttrValues, AttrValues);
        Tools.CopyContextList<EquipAttriCtx>(bec.RateAttriCollection, RateAttriCollection);
        base.Copy(source);
    }

    /// <summary>
    /// CID must already be set when ID is empty, because the catalogue branch and every later
    /// lookup use CID.
    /// </summary>
    public override void Init()
    {
        Dictionary<string, string> dic = null;
        if (!string.IsNullOrEmpty(ID))
        {
             // For owned equipment, dic comes from the user equipment manager, keyed by the
             // instance ID rather than by CID.
             dic= DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(ID);

			// CID is derived from ID here, so an owned item needs only ID set, and every lookup
			// after this line uses the derived CID.
			CID = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(ID, UserEquipKey.cid+string.Empty);

			// The star requirement takes two lookups: the equipment's color value is read first,
			// then it is used as the key into the consume table for wearNeedStar.
			string colorId = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(CID, EquipKey.color);
			LimitStarSS = DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(colorId, EquipConsumeKey.wearNeedStar);

            // set level
            int lv = DataSingleton<UserEquipMgr>.instance.GetEquipLevel(ID);
            // Levels below 30 show as "LV" plus the number, and 30 or above shows "MAX"; for
            // example, 12 gives "LV12" and 30 gives "MAX".
            if (lv < 30)
            {
				Level = "LV"+lv;
            }
            else
            {
                Level = "MAX";
            }


			SoulDescript = DataSingleton<UserEquipMgr>.instance.GetSoulDescript(ID);

			IsCanSoul = DataSingleton<UserEquipMgr>.instance.IsCanSoul(CID);
			IsCanSuit = DataSingleton<UserEquipMgr>.instance.IsCanSuit(CID);
			
			EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(ID);
        }
        else
        {
            // 图鉴条目
            dic = DataSingleton<EquipMgr>.instance.GetValuesById(CID);
			// Catalogue branch: the colour lookup is the same as for owned items, but the soul
			// description is fetched by CID, since there is no instance ID.
			string colorId = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(CID, EquipKey.color);
			LimitStarSS = DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(colorId, EquipConsumeKey.wearNeedStar);
			// set level
			Level = "LV1";


			SoulDescript = DataSingleton<UserEquipMgr>.instance.GetSoulDescriptByCid(CID);

			IsCanSoul = DataSingleton<UserEquipMgr>.instance.IsCanSoul(CID);
			IsCanSuit = DataSingleton<UserEquipMgr>.instance.IsCanSuit(CID);

			EquipTag = "xxxx";
        }

        // set state 
        IsGet = DataSingleton<UserEquipMgr>.instance.GetTheEquipIsGet(CID);

        // set attrs
        DataSingleton<UserEquipMgr>.instance.SetEquipAttrs (CID, dic, AttrValues, RateAttriCollection);

        // base.Init runs after the equipment fields and assigns Name from CID, which is why the
        // owned-item Name override must come after it.
        base.Init();

		if(!string.IsNullOrEmpty(ID))
		{
			// Only owned equipment gets this name, built from the instance ID; catalogue entries
			// keep the name base.Init set.
			Name = DataSingleton<UserEquipMgr>.instance.GetColorEquipNameWithSoul(ID);
		}
    }

	/// <summary>
	/// Opens the blacksmith page on its Soul tab for this equipment's ID.
	/// </summary>
	public void OnClickSoul ()
	{
		// jump to blacksmith page
		MonoSingleton<MainPageMgr>.instance.BringPageBlacksmith (true, ID, BlacksmithTabState.Soul, 1);
	}
	
	/// <summary>
	/// Same as OnClickSoul, but opens the Suit tab.
	/// </summary>
	public void OnClickSuit ()
	{
		// jump to blacksmith page
		MonoSingleton<MainPageMgr>.instance.BringPageBlacksmith (true, ID, BlacksmithTabState.Suit, 1);
	}
}
