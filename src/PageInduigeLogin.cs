/*
 * Registers the Induige login page with MainPageMgr and, when the InduigeLoginSuccess message
 * arrives, shows a success tip and closes the page; the listener added in Awake is removed in
 * OnDestroy.
 */
using EZData;
using LitJson;
using UnityEngine;

public class PageInduigeLogin : TweenPage
{
	private InduigeLoginContext induigeLoginContext;

	protected override void Awake()
	{
		base.Awake();
		induigeLoginContext = MonoSingleton<MainPageMgr>.instance.Context.induigeLoginContext;
		MonoSingleton<MainPageMgr>.instance.Context.pageInduigeLogin = this;
		Messenger.AddListener("InduigeLoginSuccess", InduigeLoginSuccess);
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener("InduigeLoginSuccess", InduigeLoginSuccess);
	}

	private void InduigeLoginSuccess()
	{
		MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("恭喜你，提交数据成功！"));
		MonoSingleton<MainPageMgr>.instance.BringPageInduigeLogin(isIn: false);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
