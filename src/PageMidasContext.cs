/*
 * Root binding model for the Midas board page. It owns one instance of each sub-window context,
 * and exposes counters for dice, remote dice, turtles, speed, medicine, keys and resets as display
 * strings, plus flags that switch parts of the view. The tool buttons share one pattern: check the
 * stock through UserMgr, then either open the tool's window on the Midas page or, when the player
 * holds none, show a priced purchase dialog that sends request "7328". The other buttons forward
 * straight to the Midas page or to MainPageMgr.
 */
using EZData;
using System.Collections.Generic;
public class PageMidasContext : Context {
	/// <summary>
	/// These counts are display text only. The stock checks in the click handlers read UserMgr, not
	/// these properties.
	/// </summary>
	private readonly Property<string> _privateRemoteDiceCountProperty = new Property<string>();
	public Property<string> RemoteDiceCountProperty { get { return _privateRemoteDiceCountProperty; } }
	public string RemoteDiceCount {
		get { return RemoteDiceCountProperty.GetValue(); }
		set { RemoteDiceCountProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateTurtlesCountProperty = new Property<string>();
	public Property<string> TurtlesCountProperty { get { return _privateTurtlesCountProperty; } }
	public string TurtlesCount {
		get { return TurtlesCountProperty.GetValue(); }
		set { TurtlesCountProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateSpeedCountProperty = new Property<string>();
	public Property<string> SpeedCountProperty { get { return _privateSpeedCountProperty; } }
	public string SpeedCount {
		get { return SpeedCountProperty.GetValue(); }
		set { SpeedCountProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateMedicCountProperty = new Property<string>();
	public Property<string> MedicCountProperty { get { return _privateMedicCountProperty; } }
	public string MedicCount {
		get { return MedicCountProperty.GetValue(); }
		set { MedicCountProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateDiceCountProperty = new Property<string>();
	public Property<string> DiceCountProperty { get { return _privateDiceCountProperty; } }
	public string DiceCount {
		get { return DiceCountProperty.GetValue(); }
		set { DiceCountProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateKeyCountProperty = new Property<string>();
	public Property<string> KeyCountProperty { get { return _privateKeyCountProperty; } }
	public string KeyCount {
		get { return KeyCountProperty.GetValue(); }
		set { KeyCountProperty.SetValue(value); }
	}
	
	private readonly Property<bool> _privateIsShowDiceOrFightProperty = new Property<bool>();
	public Property<bool> IsShowDiceOrFightProperty { get { return _privateIsShowDiceOrFightProperty; } }
	public bool IsShowDiceOrFight {
		get { return IsShowDiceOrFightProperty.GetValue(); }
		set { IsShowDiceOrFightProperty.SetValue(value); }
	}
	
	private readonly Property<bool> _privateIsShowTurtleOrSpeedProperty = new Property<bool>();
	public Property<bool> IsShowTurtleOrSpeedProperty { get { return _privateIsShowTurtleOrSpeedProperty; } }
	public bool IsShowTurtleOrSpeed {
		get { return IsShowTurtleOrSpeedProperty.GetValue(); }
		set { IsShowTurtleOrSpeedProperty.SetValue(value); }
	}
	
	private readonly Property<bool> _privateIsShowDiceTextProperty = new Property<bool>();
	public Property<bool> IsShowDiceTextProperty { get { return _privateIsShowDiceTextProperty; } }
	public bool IsShowDiceText {
		get { return IsShowDiceTextProperty.GetValue(); }
		set { IsShowDiceTextProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateDiceTextProperty = new Property<string>();
	public Property<string> DiceTextProperty { get { return _privateDiceTextProperty; } }
	public string DiceText {
		get { return DiceTextProperty.GetValue(); }
		set { DiceTextProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateResetCountProperty = new Property<string>();
	public Property<string> ResetCountProperty { get { return _privateResetCountProperty; } }
	public string ResetCount {
		get { return ResetCountProperty.GetValue(); }
		set { ResetCountProperty.SetValue(value); }
	}
	
	private readonly Property<bool> _privateIsTurtlesProperty = new Property<bool>();
	public Property<bool> IsTurtlesProperty { get { return _privateIsTurtlesProperty; } }
	public bool IsTurtles {
		get { return IsTurtlesProperty.GetValue(); }
		set { IsTurtlesProperty.SetValue(value); }
	}
	
	/// <summary>
	/// This is the one int counter, because OnClickRemoteDice compares it: while it is above 0, the
	/// remote dice is refused.
	/// </summary>
	private readonly Property<int> _privateTurtlesRoundCountProperty = new Property<int>();
	public Property<int> TurtlesRoundCountProperty { get { return _privateTurtlesRoundCountProperty; } }
	public int TurtlesRoundCount {
		get { return TurtlesRoundCountProperty.GetValue(); }
		set { TurtlesRoundCountProperty.SetValue(value); }
	}
	
	//CONTEXT
	public MidasItemContext midasItemContext {get;private set;}
	public RemoteDiceWindowContext remoteDiceWindowContext {get;private set;}
	public MidasTeamContext midasTeamContext {get;private set;}
	public MidasPveContext pveContext {get;private set;}
	public MidasEndRewardContext endRewardContext {get;private set;}
	public MidasRewardConext rewardContext {get;private set;}
	
	//聚宝盆初始化数据
	public PageMidasContext() {
		// Each sub-context is created exactly once, here. The private setters keep these
		// references fixed afterwards, so bindings made to them stay valid for the page's
		// lifetime.
		midasItemContext = new MidasItemContext();
		remoteDiceWindowContext = new RemoteDiceWindowContext();
		midasTeamContext = new MidasTeamContext();
		pveContext = new MidasPveContext();
		endRewardContext = new MidasEndRewardContext();
		rewardContext = new MidasRewardConext();
	}
	
	public void OnClickRemoteDice() {
		// Example: with TurtlesRoundCount 2 a tip naming item 123004 is shown and the method
		// returns; with 0 it goes on to the stock check.
		if(TurtlesRoundCount > 0)
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已经使用了{0}",DataSingleton<ItemMgr>.instance._GetValueByPropertyName("123004", ItemKey.name.ToString())));
			return;
		}
		string itemCid = "123002";
		// A stock of 0 or less opens the purchase dialog. Any positive stock opens the remote dice
		// window with true.
		if(DataSingleton<UserMgr>.instance.GetItemCtn(itemCid)<=0)
		{
			string itemName = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(itemCid, ItemKey.name.ToString());
			// The price comes from a ConstantMgr value parsed with int.Parse. Text that is not an
			// integer throws before the dialog appears.
			int cost = int.Parse(DataSingleton<ConstantMgr>.instance.GetValue("diam_cost_buyDice").ToString());
			Dictionary<string,object> SendValue = new Dictionary<string,object>();
			SendValue.Add("item", itemCid);
			MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(DataSingleton<LocalizationMgr>.instance.GetValue("购买{0}",itemName), DataSingleton<LocalizationMgr>.instance.GetValue("是否购买{0}？",itemName), () =>
				{
					// Buying only sends the request with the item id captured in SendValue. The
					// remote dice window is not opened afterwards here.
					MonoSingleton<HttpRequestControl>.instance.SendRequest("7328", SendValue, true);
				}, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"), true, "2", cost.ToString());
		}else{
			MonoSingleton<MainPageMgr>.instance.Context.pageMidas.BringRemoteDiceWindow(true);
		}
	}
	/// <summary>
	/// This handler and the dice, team and reset handlers hold no logic of their own; they only
	/// forward to the Midas page.
	/// </summary>
	public void OnClickSpeed() {
		MonoSingleton<MainPageMgr>.instance.Context.pageMidas.BringSpeedWindow();
	}
	public void OnClickTurtles() {
		// Same buy-or-open flow as OnClickRemoteDice, with a different item and cost constant and
		// no TurtlesRoundCount check.
		string itemCid = "123004";
		if(DataSingleton<UserMgr>.instance.GetItemCtn(itemCid)<=0)
		{
			string itemName = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(itemCid, ItemKey.name.ToString());
			int cost = int.Parse(DataSingleton<ConstantMgr>.instance.GetValue("diam_cost_buyCard").ToString());
			Dictionary<string, object> SendValue = new Dictionary<string, object>();
			SendValue.Add("item", itemCid);
			MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(DataSingleton<LocalizationMgr>.instance.GetValue("购买{0}",itemName), DataSingleton<LocalizationMgr>.instance.GetValue("是否购买{0}？",itemName), () =>
				{
					MonoSingleton<HttpRequestControl>.instance.SendRequest("7328", SendValue, true);
				}, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"), true, "2", cost.ToString());
		}else{
			MonoSingleton<MainPageMgr>.instance.Context.pageMidas.BringTurtleWindow();
		}
	}
	public void OnClickDiceButton() {
		MonoSingleton<MainPageMgr>.instance.Context.pageMidas.ClickDiceButton();
	}
	/// <summary>
	/// The rule page and the room page are opened through MainPageMgr itself, not through
	/// pageMidas.
	/// </summary>
	public void OnClickRule() {
		MonoSingleton<MainPageMgr>.instance.BringPageHuntRule(true);
	}
	public void OnClickTeam() {
		MonoSingleton<MainPageMgr>.instance.Context.pageMidas.BringTeamWindow(true);
	}
	public void OnClickRoom()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageMidasRoom(true);
	}
	public void OnClickReset()
	{
		// Forwards to the page method of the same name. ResetCount is not checked here.
		MonoSingleton<MainPageMgr>.instance.Context.pageMidas.OnClickReset();
	}
}
