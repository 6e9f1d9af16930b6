/*
 * Describes one reward item in a settlement list. The name, icon, count, effect, hero flag and
 * star level are bindable EZData values, while cid, Name and Descript are plain public fields with
 * no change tracking. SettlementExpContext keeps these items in its SettlementGood collection.
 * Pressing an item asks CommonPageMgr to show a tip for its cid, and releasing it hides the tip.
 */
using UnityEngine;
using EZData;

public class SettelementGoodInfor : Context
{

    /// <summary>
    /// The item id passed to CommonPageMgr on press. Whatever value it holds, null or empty
    /// included, is sent as is.
    /// </summary>
    public string cid;
    /// <summary>
    /// Name and Descript are plain fields, not Property objects. Changing them does not touch
    /// GoodName or any other bound value.
    /// </summary>
    public string Name;
    public string Descript;

    #region Binding Property GoodName

    private readonly Property<string> _privateGoodNameProperty = new Property<string>();
    public Property<string> GoodNameProperty
    {
        get
        {
            return _privateGoodNameProperty;
        }
    }
    public string GoodName
    {
        get
        {
            return GoodNameProperty.GetValue();
        }
        set
        {
            GoodNameProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property GoodIcon

    private readonly Property<string> _privateGoodIconProperty = new Property<string>();
    public Property<string> GoodIconProperty
    {
        get
        {
            return _privateGoodIconProperty;
        }
    }
    public string GoodIcon
    {
        get
        {
            return GoodIconProperty.GetValue();
        }
        set
        {
            GoodIconProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property GoodNumber

    private readonly Property<string> _privateGoodNumberProperty = new Property<string>();
    public Property<string> GoodNumberProperty
    {
        get
        {
            return _privateGoodNumberProperty;
        }
    }
    public string GoodNumber
    {
        get
        {
            return GoodNumberProperty.GetValue();
        }
        set
        {
            GoodNumberProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property Effect

    private readonly Property<string> _privateEffectProperty = new Property<string>();
    public Property<string> EffectProperty
    {
        get
        {
            return _privateEffectProperty;
        }
    }
    public string Effect
    {
        get
        {
            return EffectProperty.GetValue();
        }
        set
        {
            EffectProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property IsHero

    /// <summary>
    /// A flag set per item. Nothing in this class ties it to StarLv below.
    /// </summary>
    private readonly Property<bool> _privateIsHeroProperty = new Property<bool>();
    public Property<bool> IsHeroProperty
    {
        get
        {
            return _privateIsHeroProperty;
        }
    }
    public bool IsHero
    {
        get
        {
            return IsHeroProperty.GetValue();
        }
        set
        {
            IsHeroProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property StarLv

    /// <summary>
    /// The star level is kept as text, like the count in GoodNumber.
    /// </summary>
    private readonly Property<string> _privateStarLvProperty = new Property<string>();
    public Property<string> StarLvProperty
    {
        get
        {
            return _privateStarLvProperty;
        }
    }
    public string StarLv
    {
        get
        {
            return StarLvProperty.GetValue();
        }
        set
        {
            StarLvProperty.SetValue(value);
        }
    }

    #endregion

    /// <summary>
    /// Shows the tip for this item's cid. PressDirection.Top and PressShowType.Custom are the same
    /// for every item.
    /// </summary>
    public void OnPressDown()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, cid, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
    /// <summary>
    /// Hides the tip by passing false with an empty id, so hiding does not depend on which item was
    /// pressed.
    /// </summary>
    public void OnPressUp()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}
