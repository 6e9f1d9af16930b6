/*
 * Holds the bindable display state of one item in an exchange store list and handles its two click
 * actions. Each value is stored in an EZData Property and read or written through a plain
 * accessor. ClickBuy sends the item's numId to the server. OnClickInfo picks an info page from the
 * kind of id in CID. Copy pulls every value from another item of the same class, then hands the
 * same source to the base class.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class CombineExchangeStoreItem : BaseItemContext
{
    /// <summary>
    /// Sent as the only field of the buy request in ClickBuy. Copy carries it over as a plain
    /// field, not through a Property.
    /// </summary>
    public string numId;
    /// <summary>
    /// The pattern repeats for every field below: the Property instance is exposed for binding, and
    /// the matching accessor goes through GetValue and SetValue, so writes land in the bound
    /// Property.
    /// </summary>
    Property<int> _privateStoreItemStateProperty = new Property<int>();
    public Property<int> StoreItemStateProperty
    {
        get
        {
            return _privateStoreItemStateProperty;
        }
    }

    public int StoreItemState
    {
        get
        {
            return StoreItemStateProperty.GetValue();
        }
        set
        {
            StoreItemStateProperty.SetValue(value);
        }
    }
    Property<string> _privatePriceTexProperty = new Property<string>();
    public Property<string> PriceTexProperty
    {
        get
        {
            return _privatePriceTexProperty;
        }
    }

    public string PriceTex
    {
        get
        {
            return PriceTexProperty.GetValue();
        }
        set
        {
            PriceTexProperty.SetValue(value);
        }
    }
    Property<bool> _privateIsEnoughProperty = new Property<bool>();
    public Property<bool> IsEnoughProperty
    {
        get
        {
            return _privateIsEnoughProperty;
        }
    }

    public bool IsEnough
    {
        get
        {
            return IsEnoughProperty.GetValue();
        }
        set
        {
            IsEnoughProperty.SetValue(value);
        }
    }
    Property<string> _privatePriceTypeIconProperty = new Property<string>();
    public Property<string> PriceTypeIconProperty
    {
        get
        {
            return _privatePriceTypeIconProperty;
        }
    }

    public string PriceTypeIcon
    {
        get
        {
            return PriceTypeIconProperty.GetValue();
        }
        set
        {
            PriceTypeIconProperty.SetValue(value);
        }
    }
    Property<string> _privateBuyLimitProperty = new Property<string>();
    public Property<string> BuyLimitProperty
    {
        get
        {
            return _privateBuyLimitProperty;
        }
    }

    public string BuyLimit
    {
        get
        {
            return BuyLimitProperty.GetValue();
        }
        set
        {
            BuyLimitProperty.SetValue(value);
        }
    }

    Property<string> _privateBuyTextProperty = new Property<string>();
    public Property<string> BuyTextProperty
    {
        get
        {
            return _privateBuyTextProperty;
        }
    }

    public string BuyText
    {
        get
        {
            return BuyTextProperty.GetValue();
        }
        set
        {
            BuyTextProperty.SetValue(value);
        }
    }

    //  兑换 唯一id
    public void ClickBuy()
    {
        // The request body holds just the "numId" key with this item's numId.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("numId", numId);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7330", dic, true);
    }

    public void OnClickInfo()
    {
        // The two hero branches and the stone check call GetDataIdType with true. The equip, prop,
        // money and skin checks pass false.
        if (Tools.GetDataIdType(this.CID, true) == DataIdType.Hero)
        {
            // Looks up the heroId column for this CID in RoleMgr and prefixes "122" to build the
            // id handed to the hero info page.
            string realCID = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(this.CID, RoleKey.heroId + string.Empty);
            MonoSingleton<MainPageMgr>.instance.BringPageGetInfo(true, realCID, string.Empty, 3, true);
        }
        else if (Tools.GetDataIdType(this.CID, true) == DataIdType.HeroSpecify)
        {
            // Builds an id from three characters of CID starting at index 2, so CID needs at least
            // five characters. For example, "ab345cd" gives "345" and then "103451".
            string heroId = string.Format("10{0}1", this.CID.Substring(2, 3));
            string realCID = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroId, RoleKey.heroId + string.Empty);
            MonoSingleton<MainPageMgr>.instance.BringPageGetInfo(true, realCID, string.Empty, 3, true);
        }
        else
        {
            // Every other type gets a new StoreItemCtx. It starts with NowHave "0", ShowHave true
            // and HaveProgress false, and the branches below override only what their type needs.
            StoreItemCtx storeItemCtx = new StoreItemCtx();
            storeItemCtx.IsShow = true;
            storeItemCtx.CID = this.CID;
            // True only when the type is Equip.
            storeItemCtx.IsEquipOrProp = Tools.GetDataIdType(this.CID, false) == DataIdType.Equip;
            storeItemCtx.NowHave = "0";
            storeItemCtx.ShowHave = true;
            storeItemCtx.HaveProgress = false;
            storeItemCtx.Amount = this.Amount;
            if (Tools.GetDataIdType(this.CID, true) == DataIdType.Stone)
            {
                // This one stone id shows an owned count the way props do. Other stones show a
                // progress bar instead.
                if (this.CID == "122999")
                {
                    storeItemCtx.NowHave = DataSingleton<UserMgr>.instance.GetItemCtn(this.CID) + string.Empty;
                }
                else
                {
                    storeItemCtx.HaveProgress = true;
                    // A temporary stone context keyed by CID supplies the texture and progress
                    // value through its HeroData.
                    BaseStoneContext stoneData = new BaseStoneContext();
                    stoneData.CID = this.CID;
                    storeItemCtx.StoneTex = stoneData.HeroData.StoneTex;
                    storeItemCtx.StoneProgressVal = stoneData.HeroData.StoneProgressVal;
                }
            }
            else if (Tools.GetDataIdType(this.CID, false) == DataIdType.Prop)
            {
                storeItemCtx.NowHave = DataSingleton<UserMgr>.instance.GetItemCtn(this.CID) + string.Empty;
            }
            else if (Tools.GetDataIdType(this.CID, false) == DataIdType.Equip)
            {
                // Equip leaves NowHave at "0" and fills the ctx's AttrValues and
                // RateAttriCollection from the equip's config values.
                Dictionary<string, string> dic = DataSingleton<EquipMgr>.instance.GetValuesById(this.CID);
                DataSingleton<UserEquipMgr>.instance.SetEquipAttrs(this.CID, dic, storeItemCtx.AttrValues, storeItemCtx.RateAttriCollection);
            }
            else if (Tools.GetDataIdType(this.CID, false) == DataIdType.Money)
            {
                // Money reads the userField name for this CID from ResourcesMgr, then reads that
                // field's value from UserMgr.
                storeItemCtx.NowHave = DataSingleton<UserMgr>.instance.GetValue(DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(this.CID, ResourcesKey.userField + string.Empty));
            }
            else if (Tools.GetDataIdType(this.CID, false) == DataIdType.HeroSkin)
            {
                storeItemCtx.ShowHave = false;
            }
            // The page always opens as the Mystical store type, whatever the item.
            MonoSingleton<MainPageMgr>.instance.BringStoreItemInfoPage(true, storeItemCtx, StoreType.Mystical, false, false);
        }
    }

    public override void Copy(BaseUnitContext source)
    {
        // The cast throws InvalidCastException when source is not a CombineExchangeStoreItem.
        CombineExchangeStoreItem target = ((CombineExchangeStoreItem)(source));
        this.StoreItemState = target.StoreItemState;
        this.PriceTypeIcon = target.PriceTypeIcon;
        this.IsEnough = target.IsEnough;
        this.PriceTex = target.PriceTex;
        this.BuyLimit = target.BuyLimit;
        this.BuyText = target.BuyText;
        this.numId = target.numId;
        base.Copy(source);
    }
}
