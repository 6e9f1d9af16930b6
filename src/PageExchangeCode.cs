/*
 * Lets the player enter a redemption code and send it to the server. The context holds the typed
 * code, and both cancel and send close the panel and clear that code. Send first passes the code
 * through Tools.StripSQLInjection and posts it as request "2030". PageExchangeCode only listens
 * for the success message and then shows a localized congratulation tip.
 */
using System.Collections.Generic;
using UnityEngine;
using EZData;

public class ExchangeCodeContext : Context
{
    private readonly Property<string> _privateExchangeCodeProperty = new Property<string>();
    public Property<string> ExchangeCodeProperty
    {
        get
        {
            return _privateExchangeCodeProperty;
        }
    }
    public string ExchangeCode
    {
        get
        {
            return ExchangeCodeProperty.GetValue();
        }
        set
        {
            ExchangeCodeProperty.SetValue(value);
        }
    }
    public void CancelPlane()
    {
        MonoSingleton<MainPageMgr>.instance.BringpageExchangeCode(false);
        // Reads and clears the context registered on MainPageMgr rather than this instance, so the
        // two match only when that registered object handles the click.
        MonoSingleton<MainPageMgr>.instance.Context.exchangeCodeContext.ExchangeCode = string.Empty;
    }
    public void SendExchangeCode()
    {

        string code = Tools.StripSQLInjection(MonoSingleton<MainPageMgr>.instance.Context.exchangeCodeContext.ExchangeCode);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2030", new Dictionary<string, object> { { "code", code } }, true);
        // The panel closes right after the request is sent, without waiting for a reply; success
        // is reported later through the "ExchangeCodeSuccess" message.
        MonoSingleton<MainPageMgr>.instance.BringpageExchangeCode(false);
        MonoSingleton<MainPageMgr>.instance.Context.exchangeCodeContext.ExchangeCode = string.Empty;
    }
}



public class PageExchangeCode : TweenPage
{
    private ExchangeCodeContext exchangeCodeContext;
    protected override void Awake()
    {
        base.Awake();

        Messenger.AddListener("ExchangeCodeSuccess", ExchangeCodeSuccess);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("ExchangeCodeSuccess", ExchangeCodeSuccess);
    }

    private void ExchangeCodeSuccess()
    {
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("恭喜你，兑换物品成功！"));
    }
}
