/*
 * Suit ticket entry built on BaseItemContext that adds a bindable tip and selection type plus
 * plain data fields. It routes clicks to the blacksmith page's suit ticket and suit second-item
 * handlers.
 */
using UnityEngine;
using EZData;

public class SuitTicketItem : BaseItemContext
{

    /// <summary>
    /// Plain public fields, not bindable; Copy carries them over to another instance.
    /// </summary>
    public int pos;
    public int suitId;
    public string costMaterials;
    public int lockType;

    private readonly Property<string> _privateTipProperty = new Property<string>();
    public Property<string> TipProperty
    {
        get {
            return _privateTipProperty;
        }
    }
    public string Tip
    {
        get {
            return TipProperty.GetValue();
        }
        set {
            TipProperty.SetValue(value);
        }
    }
    private readonly Property<int> _privateSelectTypeProperty = new Property<int>();
    public Property<int> SelectTypeProperty
    {
        get {
            return _privateSelectTypeProperty;
        }
    }
    public int SelectType
    {
        get {
            return SelectTypeProperty.GetValue();
        }
        set {
            SelectTypeProperty.SetValue(value);
        }
    }

    public void OnClickSelect()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickSuitTicket(this);
    }

    /// <summary>
    /// Clicks are dropped while the inherited CanClick is false; otherwise they take the same path
    /// as OnClickSelect.
    /// </summary>
    public override void OnClickItem()
    {
        if (!CanClick)
        {
            return;
        }
        OnClickSelect();
    }

    public void OnClickSuitSecondItem()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickSuitSecondItem();
    }

    /// <summary>
    /// The cast throws InvalidCastException unless source is a SuitTicketItem; own fields are
    /// copied first, then base.Copy copies the inherited state.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        var s = (SuitTicketItem)source;
        Tip = s.Tip;
        SelectType = s.SelectType;
        lockType = s.lockType;
        costMaterials = s.costMaterials;
        suitId = s.suitId;
        pos = s.pos;
        base.Copy(source);
    }
}
