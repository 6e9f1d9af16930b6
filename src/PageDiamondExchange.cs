/*
 * Shows how many diamonds a summoner rename costs and, when the player confirms, closes the page
 * and sends the entered name to the server. The page component takes its context from the shared
 * root context in MainPageMgr when it wakes and fills in the cost text in Start. The context's
 * public methods are the page's button handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;
using MiniJSON;

public class DiamondExchangeContext : Context{
	private readonly Property<string> _privateConsumeDiamondProperty = new Property<string>();
	public DiamondExchangeContext() {
	}
	public Property<string> ConsumeDiamondProperty {
		get {
			return _privateConsumeDiamondProperty;
		}
	}
	public string ConsumeDiamond {
		get {
			return ConsumeDiamondProperty.GetValue();
		}
		set {
			ConsumeDiamondProperty.SetValue(value);
		}
	}

	/// <summary>
	/// The page is hidden before the name is checked, so it closes whether the request goes out or
	/// the alert is shown.
	/// </summary>
	public void OpenCorrectName(){
		MainPageMgr.instance.BringPageDiamondExchange (false);
		SendMessageCorrectSN ();
	}

	/// <summary>
	/// The name is sent only when StripSQLInjection returns it unchanged; otherwise an alert is
	/// shown. The entered name is cleared in both branches, so the player has to type it again
	/// either way.
	/// </summary>
	void SendMessageCorrectSN(){
		string OverName = Tools.StripSQLInjection (MainPageMgr.instance.Context.correctSummonerNameContext.SummonerName);
		if (OverName == MainPageMgr.instance.Context.correctSummonerNameContext.SummonerName) {
			Dictionary<string,object> dics = new Dictionary<string,object> ();
			dics.Add ("name", OverName);
			HttpRequestControl.instance.SendRequest ("2027", dics,true);
			MainPageMgr.instance.Context.correctSummonerNameContext.SummonerName = string.Empty;
		} else {
			CommonPageMgr.instance.BringAlertPage(
				LocalizationMgr.instance.GetValue ("输入错误"),
				LocalizationMgr.instance.GetValue ("请不要输入攻击性字符。"),null,"确定",true);
			MainPageMgr.instance.Context.correctSummonerNameContext.SummonerName = string.Empty;
		}
	}

	public void ClosePlane(){
		MainPageMgr.instance.BringPageDiamondExchange (false);
	}
}
public class PageDiamondExchange : TweenPage {
	private DiamondExchangeContext diamondExchangeContext;
	protected override void Awake ()
	{
		base.Awake ();
		diamondExchangeContext = MainPageMgr.instance.Context.diamondExchangeContext;
	}

	void Start () {
		diamondExchangeContext.ConsumeDiamond = LocalizationMgr.instance.GetValue ("改名需要花费{0}钻石",Constant.CorrectSummonerNameConsumpDia);
	}

	void OnDestroy(){
	}
	void Update () {
	
	}
}
