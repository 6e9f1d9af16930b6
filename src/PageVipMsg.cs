/*
 * A modal VIP message box: PageVipMsgContext holds the bound texts, price and check-box state, and
 * forwards button and mask clicks to its owning PageVipMsg. Awake creates the context and binds it
 * to View, so Init works only after Awake. Init localizes all texts, resets the check box and
 * replaces both callbacks. OK passes the check-box state to its callback, while cancel and mask
 * clicks close the box through CommonPageMgr.
 */
using System;
using UnityEngine;

/// <summary>
/// Bindable state for the message box; it keeps the page it was created for and routes every click
/// to it.
/// </summary>
public class PageVipMsgContext : EZData.Context
{
    PageVipMsg pageVipMsg;
    public PageVipMsgContext(PageVipMsg pageVipMsg)
    {
        this.pageVipMsg = pageVipMsg;
    }

    private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
    public EZData.Property<string> TitleProperty
    {
        get { return this._privateTitleProperty; }
    }
    public string Title
    {
        get { return this.TitleProperty.GetValue(); }
        set { this.TitleProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateDescript1Property = new EZData.Property<string>();
    public EZData.Property<string> Descript1Property
    {
        get { return this._privateDescript1Property; }
    }
    public string Descript1
    {
        get { return this.Descript1Property.GetValue(); }
        set { this.Descript1Property.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateDescript2Property = new EZData.Property<string>();
    public EZData.Property<string> Descript2Property
    {
        get { return this._privateDescript2Property; }
    }
    public string Descript2
    {
        get { return this.Descript2Property.GetValue(); }
        set { this.Descript2Property.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateBtnOKProperty = new EZData.Property<string>();
    public EZData.Property<string> BtnOKProperty
    {
        get { return this._privateBtnOKProperty; }
    }
    public string BtnOK
    {
        get { return this.BtnOKProperty.GetValue(); }
        set { this.BtnOKProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateBtnCancelProperty = new EZData.Property<string>();
    public EZData.Property<string> BtnCancelProperty
    {
        get { return this._privateBtnCancelProperty; }
    }
    public string BtnCancel
    {
        get { return this.BtnCancelProperty.GetValue(); }
        set { this.BtnCancelProperty.SetValue(value); }
    }

    /// <summary>
    /// Only stored for the view; the page's OnClickMask does not read it.
    /// </summary>
    private readonly EZData.Property<bool> _privateCanClickMaskProperty = new EZData.Property<bool>();
    public EZData.Property<bool> CanClickMaskProperty
    {
        get { return this._privateCanClickMaskProperty; }
    }
    public bool CanClickMask
    {
        get { return this.CanClickMaskProperty.GetValue(); }
        set { this.CanClickMaskProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privatePriceIconProperty = new EZData.Property<string>();
    public EZData.Property<string> PriceIconProperty
    {
        get { return this._privatePriceIconProperty; }
    }
    public string PriceIcon
    {
        get { return this.PriceIconProperty.GetValue(); }
        set { this.PriceIconProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privatePriceProperty = new EZData.Property<string>();
    public EZData.Property<string> PriceProperty
    {
        get { return this._privatePriceProperty; }
    }
    public string Price
    {
        get { return this.PriceProperty.GetValue(); }
        set { this.PriceProperty.SetValue(value); }
    }

    /// <summary>
    /// Check-box state handed to the OK callback; Init resets it to false.
    /// </summary>
    private readonly EZData.Property<bool> _privateIsCheckProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsCheckProperty
    {
        get { return this._privateIsCheckProperty; }
    }
    public bool IsCheck
    {
        get { return this.IsCheckProperty.GetValue(); }
        set { this.IsCheckProperty.SetValue(value); }
    }

    /// <summary>
    /// Whether the check box may be toggled; set from Init's canCheck argument.
    /// </summary>
    private readonly EZData.Property<bool> _privateIsCanClickCheckProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsCanClickCheckProperty
    {
        get { return this._privateIsCanClickCheckProperty; }
    }
    public bool IsCanClickCheck
    {
        get { return this.IsCanClickCheckProperty.GetValue(); }
        set { this.IsCanClickCheckProperty.SetValue(value); }
    }

    /// <summary>
    /// Built in Init from a localized key formatted with the required VIP level.
    /// </summary>
    private readonly EZData.Property<string> _privateNeedVipTextProperty = new EZData.Property<string>();
    public EZData.Property<string> NeedVipTextProperty
    {
        get { return this._privateNeedVipTextProperty; }
    }
    public string NeedVipText
    {
        get { return this.NeedVipTextProperty.GetValue(); }
        set { this.NeedVipTextProperty.SetValue(value); }
    }

    public void OnClickMask()
    {
        pageVipMsg.OnClickMask();
    }

    public void OnClickOK()
    {
        pageVipMsg.OnClickOK();
    }

    public void OnClickCancel()
    {
        pageVipMsg.OnClickCanel();
    }

    /// <summary>
    /// When toggling is locked, a localized tip is shown and the state is left unchanged. Otherwise
    /// each click flips IsCheck.
    /// </summary>
    public void OnClickCheck()
    {
        if (!IsCanClickCheck)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("VIP等级不够"));
            return;
        }
        IsCheck = !IsCheck;
    }
}

public class PageVipMsg : TweenPage
{
    /// <summary>
    /// Target of the context binding in Awake; it has to be assigned before Awake runs.
    /// </summary>
    public NguiRootContext View;
    public PageVipMsgContext Context;
    /// <summary>
    /// Callback for OK, receiving the check-box state. Init clears it every time, so only the
    /// latest Init's callback fires.
    /// </summary>
    public event Action<bool> EventOnClickOK;
    public event Action EventOnClickCancel;
    protected override void Awake()
    {
        base.Awake();
        Context = new PageVipMsgContext(this);
        View.SetContext(Context);
    }

    /// <summary>
    /// 初始化参数
    /// </summary>
    /// <param name="needVip">需要VIP等级</param>
    /// <param name="title">标题</param>
    /// <param name="descript1">描述1</param>
    /// <param name="descript2">描述2</param>
    /// <param name="clickOK">确定回调</param>
    /// <param name="txt_ok">确定按钮文字</param>
    /// <param name="clickCancel">取消回调</param>
    /// <param name="txt_cancel">取消按钮文字</param>
    /// <param name="canClickMask">是否能点击遮罩层</param>
    public void Init(int needVip, string title, string descript1, string descript2, bool canCheck, Action<bool> clickOK, string txt_ok, Action clickCancel, string txt_cancel, bool canClickMask)
    {
        // Reset first so no check-box state or callback from an earlier use carries over. A null
        // clickOK or clickCancel therefore leaves that event empty rather than keeping the old
        // one.
        Context.IsCheck = false;
        Context.NeedVipText = DataSingleton<LocalizationMgr>.instance.GetValue("VIP{0}特权", needVip);
        Context.IsCanClickCheck = canCheck;
        EventOnClickOK = null;
        EventOnClickCancel = null;
        Context.Title = DataSingleton<LocalizationMgr>.instance.GetValue(title);
        Context.Descript1 = DataSingleton<LocalizationMgr>.instance.GetValue(descript1);
        Context.Descript2 = DataSingleton<LocalizationMgr>.instance.GetValue(descript2);
        Context.BtnOK = DataSingleton<LocalizationMgr>.instance.GetValue(txt_ok);
        Context.BtnCancel = DataSingleton<LocalizationMgr>.instance.GetValue(txt_cancel);
        Context.CanClickMask = canClickMask;
        if (clickOK != null)
        {
            EventOnClickOK = clickOK;
        }
        if (clickCancel != null)
        {
            EventOnClickCancel = clickCancel;
        }
    }

    /// <summary>
    /// Second overload for the price display only; it leaves texts, callbacks and the check box
    /// untouched. It does not localize, so priceIcon and price are shown as given.
    /// </summary>
    public void Init(string priceIcon, string price)
    {
        Context.PriceIcon = priceIcon;
        Context.Price = price;
    }

    /// <summary>
    /// Overridden with an empty body, so this page sets no delay in either direction.
    /// </summary>
    protected override void SetDelayTime(bool forward)
    {
    }

    /// <summary>
    /// Closes the box before invoking the callback, which receives the current check-box value.
    /// </summary>
    public void OnClickOK()
    {
        BringOut();
        if (EventOnClickOK != null)
        {
            EventOnClickOK(Context.IsCheck);
        }
    }

    public void OnClickCanel()
    {
        BringOut();
        if (EventOnClickCancel != null)
        {
            EventOnClickCancel();
        }
    }

    /// <summary>
    /// With a cancel callback set, a mask click acts like Cancel, closing the box and invoking it.
    /// Without one, it clears both events and just closes, so no stale OK callback is left behind.
    /// </summary>
    public void OnClickMask()
    {
        if (EventOnClickCancel != null)
        {
            OnClickCanel();
        }
        else
        {
            EventOnClickCancel = null;
            EventOnClickOK = null;
            BringOut();
        }
    }

    /// <summary>
    /// Every close path of this page goes through here.
    /// </summary>
    void BringOut()
    {
        MonoSingleton<CommonPageMgr>.instance.BringVipMsgBoxOut();
    }
}
