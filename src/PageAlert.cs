/*
 * Provides a reusable modal alert page. PageAlertContext exposes each text, flag and price as a
 * bindable Property<T> with a plain wrapper, and it forwards button and mask clicks back to the
 * PageAlert that created it. PageAlert builds that context in Awake and binds it to View, and Init
 * fills it and stores the OK and cancel callbacks. Each click dismisses the page through
 * CommonPageMgr before running the stored callback. The price overload of Init must come after the
 * main one, because the main one resets HaveCost to false.
 */
using System;
using UnityEngine;
using EZData;

public class PageAlertContext : Context
{
    /// <summary>
    /// Back reference set by the constructor, which all three click handlers below rely on.
    /// </summary>
    private PageAlert pageAlert;

    public PageAlertContext(PageAlert pageAlert)
    {
        this.pageAlert = pageAlert;
    }

    /// <summary>
    /// Each field pairs a Property&lt;T&gt; for view binding with a wrapper that reads and writes
    /// its value, and the same pattern repeats for every field in this class.
    /// </summary>
    Property<string> _privateTitleProperty = new Property<string>();
    public Property<string> TitleProperty
    {
        get
        {
            return _privateTitleProperty;
        }
    }
    public string Title
    {
        set
        {
            TitleProperty.SetValue(value);
        }
        get
        {
            return TitleProperty.GetValue();
        }
    }

    Property<string> _privateMsgProperty = new Property<string>();
    public Property<string> MsgProperty
    {
        get
        {
            return _privateMsgProperty;
        }
    }
    public string Msg
    {
        set
        {
            MsgProperty.SetValue(value);
        }
        get
        {
            return MsgProperty.GetValue();
        }
    }

    Property<string> _privateMsg1Property = new Property<string>();
    public Property<string> Msg1Property
    {
        get
        {
            return _privateMsg1Property;
        }
    }
    public string Msg1
    {
        set
        {
            Msg1Property.SetValue(value);
        }
        get
        {
            return Msg1Property.GetValue();
        }
    }

    Property<string> _privateBtnOKProperty = new Property<string>();
    public Property<string> BtnOKProperty
    {
        get
        {
            return _privateBtnOKProperty;
        }
    }
    public string BtnOK
    {
        set
        {
            BtnOKProperty.SetValue(value);
        }
        get
        {
            return BtnOKProperty.GetValue();
        }
    }

    Property<string> _privateBtnCancelProperty = new Property<string>();
    public Property<string> BtnCancelProperty
    {
        get
        {
            return _privateBtnCancelProperty;
        }
    }
    public string BtnCancel
    {
        set
        {
            BtnCancelProperty.SetValue(value);
        }
        get
        {
            return BtnCancelProperty.GetValue();
        }
    }

    Property<bool> _privateHasCancelProperty = new Property<bool>();
    public Property<bool> HasCancelProperty
    {
        get
        {
            return _privateHasCancelProperty;
        }
    }
    public bool HasCancel
    {
        set
        {
            HasCancelProperty.SetValue(value);
        }
        get
        {
            return HasCancelProperty.GetValue();
        }
    }

    Property<bool> _privateCanClickMaskProperty = new Property<bool>();
    public Property<bool> CanClickMaskProperty
    {
        get
        {
            return _privateCanClickMaskProperty;
        }
    }
    public bool CanClickMask
    {
        set
        {
            CanClickMaskProperty.SetValue(value);
        }
        get
        {
            return CanClickMaskProperty.GetValue();
        }
    }

    /// <summary>
    /// Set to true only by the price overload of PageAlert.Init; the main Init resets it to false.
    /// </summary>
    Property<bool> _privateHaveCostProperty = new Property<bool>();
    public Property<bool> HaveCostProperty
    {
        get
        {
            return _privateHaveCostProperty;
        }
    }
    public bool HaveCost
    {
        set
        {
            HaveCostProperty.SetValue(value);
        }
        get
        {
            return HaveCostProperty.GetValue();
        }
    }

    Property<string> _privatePriceIconProperty = new Property<string>();
    public Property<string> PriceIconProperty
    {
        get
        {
            return _privatePriceIconProperty;
        }
    }
    public string PriceIcon
    {
        set
        {
            PriceIconProperty.SetValue(value);
        }
        get
        {
            return PriceIconProperty.GetValue();
        }
    }

    Property<string> _privatePriceProperty = new Property<string>();
    public Property<string> PriceProperty
    {
        get
        {
            return _privatePriceProperty;
        }
    }
    public string Price
    {
        set
        {
            PriceProperty.SetValue(value);
        }
        get
        {
            return PriceProperty.GetValue();
        }
    }

    #region EVENTS

    public void OnClickMask()
    {
        pageAlert.OnClickMask();
    }

    public void OnClickOK()
    {
        pageAlert.OnClickOK();
    }

    public void OnClickCancel()
    {
        // Forwards to OnClickCanel, the name PageAlert uses.
        pageAlert.OnClickCanel();
    }

    #endregion
}

public class PageAlert : TweenPage
{
    public NguiRootContext View;
    public PageAlertContext Context;

    public event Action EventOnClickOK;
    public event Action EventOnClickCancel;

    protected override void Awake()
    {
        base.Awake();
        // The context is created here, so Init relies on Awake having run first.
        Context = new PageAlertContext(this);
        View.SetContext(Context);
    }

    public void Init(string title, string msg, bool hasCancelBtn, Action clickOK, string txt_ok, Action clickCancel, string txt_cancel, bool canClickMask, string msg1 = "")
    {
        // Callbacks left from an earlier use are cleared first, so a null clickOK or clickCancel
        // leaves that event empty instead of keeping the old callback.
        EventOnClickOK = null;
        EventOnClickCancel = null;
        Context.Title = DataSingleton<LocalizationMgr>.instance.GetValue(title);
        // The message is localized first and the localized text is then cut to 60 characters.
        msg = DataSingleton<LocalizationMgr>.instance.GetValue(msg) ?? string.Empty;
        if(msg.Length>60)
        {
            msg = msg.Substring(0, 60);
        }
        Context.HaveCost = false;
        Context.Msg = msg;
        // msg1 is stored as given, while the title, message and button labels pass through
        // LocalizationMgr.
        Context.Msg1 = msg1;
        Context.HasCancel = hasCancelBtn;
        Context.BtnOK = DataSingleton<LocalizationMgr>.instance.GetValue(txt_ok);
        Context.BtnCancel = DataSingleton<LocalizationMgr>.instance.GetValue(txt_cancel);
        Context.CanClickMask = canClickMask;
        if(clickOK != null)
        {
            EventOnClickOK = clickOK;
        }
        if(clickCancel != null)
        {
            EventOnClickCancel = clickCancel;
        }
        Debuger.Log("pageAlert player prefs : "+PlayerPrefs.GetInt(DataSingleton<UserMgr>.instance.GetValue(UserKey.uid)));
        // Tutorial hook. It fires when the raw title and OK label equal these two localized
        // strings and the PlayerPrefs int keyed by the user's uid is 0. It then flags
        // TeachLobbyControl, tags the OK button and sends the tutorial event.
        if (title == DataSingleton<LocalizationMgr>.instance.GetValue("背包装备超额") && txt_ok == DataSingleton<LocalizationMgr>.instance.GetValue("穿戴装备")
            && PlayerPrefs.GetInt(DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))==0)
        {
            MonoSingleton<TeachLobbyControl>.instance.IsRidOfAlert = true;
            Debuger.Log("pageAlert !");
            AddTeachGuiButton();
            MonoSingleton<TeachManager>.instance.ReceiveEvent("outOfEquipment_1");
        }
    }
    //添加一个教学Gui按钮
    void AddTeachGuiButton()
    {
        // The path is the single-button layout. The buttonID is set whether the TeachGUIButton
        // already exists or is added here.
        UnityEngine.GameObject btn = transform.Find("center/oneBtn/btn_ok").gameObject;
        if(btn!=null)
        {
            Debuger.Log("--------------------AddTeachGuiButton----------------------");
            TeachGUIButton teach_btn =btn.GetComponent<TeachGUIButton>();
            if(teach_btn == null)
            {
                TeachGUIButton teach_btn1 = btn.AddComponent<TeachGUIButton>();
                teach_btn1.buttonID = "outOfEquipment_in";
            }
            else
            {
                teach_btn.buttonID = "outOfEquipment_in";
            }
            
        }
    }
    /// <summary>
    /// pormptCost Page specially defined
    /// </summary>
    public void Init(string priceIcon, string price)
    {
        // Call this after the main Init, which sets HaveCost back to false.
        Context.HaveCost = true;
        Context.PriceIcon = priceIcon;
        Context.Price = price;
    }

    /// <summary>
    /// Overrides the base with an empty body, so nothing the base class does here runs for alerts.
    /// </summary>
    protected override void SetDelayTime(bool forward)
    {
        
    }

    #region EVENTS
    public void OnClickOK()
    {
        // The page is dismissed before the callback runs, so a callback that opens another alert
        // does so after this one is out.
        BringOut();
        if (EventOnClickOK != null)
        {
            EventOnClickOK();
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
    /// With a cancel callback set, a mask click acts as Cancel. Without one, both events are
    /// cleared and the page just closes, so no OK callback runs.
    /// </summary>
    public void OnClickMask()
    {
        if(EventOnClickCancel != null)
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

    void BringOut()
    {
        // Asks CommonPageMgr to close whichever slot, the alert or the message box, holds this
        // instance. If it holds neither, nothing happens.
        if (MonoSingleton<CommonPageMgr>.instance.alertPage == this)
        {
            MonoSingleton<CommonPageMgr>.instance.BringAlertPageOut();
        }
        else if (MonoSingleton<CommonPageMgr>.instance.msgBoxPage == this)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOut();
        }
    }
    #endregion
}
