/*
 * Offers a choice between an Iapppay charge and an Apple charge: the context forwards UI clicks to
 * the page, which broadcasts the chosen charge message with IAPFactory's pending order id and iap
 * id and then closes. Clicking the mask closes the page without broadcasting.
 */
using EZData;
using UnityEngine;

public class PageIapppayContext : Context
{
	private PageIapppay pageIapppay;

	public PageIapppayContext(PageIapppay pageIapppay)
	{
		this.pageIapppay = pageIapppay;
	}

	public void OnClickIapppay()
	{
		pageIapppay.OnClickIapppay();
	}

	public void OnClickApple()
	{
		pageIapppay.OnClickApple();
	}

	public void OnClickMask()
	{
		pageIapppay.OnClickMask();
	}
}
public class PageIapppay : TweenPage
{
	public NguiRootContext View;

	public PageIapppayContext Context;

	protected override void Awake()
	{
		base.Awake();
		// The context holds a reference to this page, so it is created here and bound to View
		// before any click can reach it.
		Context = new PageIapppayContext(this);
		View.SetContext(Context);
	}

	private void Start()
	{
	}

	public void OnClickIapppay()
	{
		Debuger.Log("OnclickIapppay");
		Messenger<string, string>.Broadcast("IapppayChargeDown", MonoSingleton<IAPFactory>.instance.tempOrderid, MonoSingleton<IAPFactory>.instance.iapId);
		MonoSingleton<CommonPageMgr>.instance.BringPageIapppay(isIn: false);
	}

	public void OnClickApple()
	{
		Debuger.Log("OnClickApple");
		Messenger<string, string>.Broadcast("AppleChargeDown", MonoSingleton<IAPFactory>.instance.tempOrderid, MonoSingleton<IAPFactory>.instance.iapId);
		MonoSingleton<CommonPageMgr>.instance.BringPageIapppay(isIn: false);
	}

	public void OnClickMask()
	{
		MonoSingleton<CommonPageMgr>.instance.BringPageIapppay(isIn: false);
	}
}
