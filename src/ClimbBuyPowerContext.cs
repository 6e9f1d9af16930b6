/*
 * A purchase dialog's view model, shown during a climb-tower fight: its EZData properties feed the
 * bound NGUI view. Its state is the chosen purchase count, kept as a numeric string, plus the
 * labels, colours and button sprite names derived from it. PageClimbBuyPower creates it and seeds
 * every field in UpdateInfo. After that, the add, reduce and max handlers move the count between 1
 * and the day's remaining purchases (VIP powerLimit minus buyPowerCount), and each calls BindData
 * to refresh cost and power. PurchaseGoldCoin checks the limit and the diamond balance, then sends
 * request "7010".
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class ClimbBuyPowerContext : Context
{
	/// <summary>
	/// Each private EZData.Property backs a public pair: the XProperty getter hands out the
	/// property object for binding, and the plain property reads or writes its value through
	/// GetValue and SetValue.
	/// </summary>
	private readonly EZData.Property<Color> _privateDiamousColorProperty = new EZData.Property<Color>();

	private readonly EZData.Property<string> _privateDiamondsNumerberProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateGoldCoinNumberProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privatePurchaseNumberProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateMidPurchaseInforProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateBackPurchaseInforProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateBtnNameProperty = new EZData.Property<string>();

	private readonly EZData.Property<bool> _privateNoFinishProperty = new EZData.Property<bool>();

	private readonly EZData.Property<Color> _privateGoldCoinColorProperty = new EZData.Property<Color>();

	private readonly EZData.Property<string> _privateLeftBtnProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateRightBtnProperty = new EZData.Property<string>();

	/// <summary>
	/// Holds the chosen count as a decimal string; every handler parses it with int.Parse, so it
	/// must already hold a number ("1" or "0" from UpdateInfo) before any of them run.
	/// </summary>
	private readonly EZData.Property<string> _privatePurchaseNumbersProperty = new EZData.Property<string>();

	public Property<Color> DiamousColorProperty
	{
		get
		{
			return _privateDiamousColorProperty;
		}
	}

	public Color DiamousColor
	{
		get
		{
			return DiamousColorProperty.GetValue();
		}
		set
		{
			DiamousColorProperty.SetValue(value);
		}
	}

	public Property<string> DiamondsNumerberProperty
	{
		get
		{
			return _privateDiamondsNumerberProperty;
		}
	}

	public string DiamondsNumerber
	{
		get
		{
			return DiamondsNumerberProperty.GetValue();
		}
		set
		{
			DiamondsNumerberProperty.SetValue(value);
		}
	}

	public Property<string> GoldCoinNumberProperty
	{
		get
		{
			return _privateGoldCoinNumberProperty;
		}
	}

	public string GoldCoinNumber
	{
		get
		{
			return GoldCoinNumberProperty.GetValue();
		}
		set
		{
			GoldCoinNumberProperty.SetValue(value);
		}
	}

	public Property<string> PurchaseNumberProperty
	{
		get
		{
			return _privatePurchaseNumberProperty;
		}
	}

	public string PurchaseNumber
	{
		get
		{
			return PurchaseNumberProperty.GetValue();
		}
		set
		{
			PurchaseNumberProperty.SetValue(value);
		}
	}

	public Property<string> MidPurchaseInforProperty
	{
		get
		{
			return _privateMidPurchaseInforProperty;
		}
	}

	public string MidPurchaseInfor
	{
		get
		{
			return MidPurchaseInforProperty.GetValue();
		}
		set
		{
			MidPurchaseInforProperty.SetValue(value);
		}
	}

	public Property<string> BackPurchaseInforProperty
	{
		get
		{
			return _privateBackPurchaseInforProperty;
		}
	}

	public string BackPurchaseInfor
	{
		get
		{
			return BackPurchaseInforProperty.GetValue();
		}
		set
		{
			BackPurchaseInforProperty.SetValue(value);
		}
	}

	public Property<string> BtnNameProperty
	{
		get
		{
			return _privateBtnNameProperty;
		}
	}

	public string BtnName
	{
		get
		{
			return BtnNameProperty.GetValue();
		}
		set
		{
			BtnNameProperty.SetValue(value);
		}
	}

	public Property<bool> NoFinishProperty
	{
		get
		{
			return _privateNoFinishProperty;
		}
	}

	public bool NoFinish
	{
		get
		{
			return NoFinishProperty.GetValue();
		}
		set
		{
			NoFinishProperty.SetValue(value);
		}
	}

	public Property<Color> GoldCoinColorProperty
	{
		get
		{
			return _privateGoldCoinColorProperty;
		}
	}

	public Color GoldCoinColor
	{
		get
		{
			return GoldCoinColorProperty.GetValue();
		}
		set
		{
			GoldCoinColorProperty.SetValue(value);
		}
	}

	public Property<string> LeftBtnProperty
	{
		get
		{
			return _privateLeftBtnProperty;
		}
	}

	public string LeftBtn
	{
		get
		{
			return LeftBtnProperty.GetValue();
		}
		set
		{
			LeftBtnProperty.SetValue(value);
		}
	}

	public Property<string> RightBtnProperty
	{
		get
		{
			return _privateRightBtnProperty;
		}
	}

	public string RightBtn
	{
		get
		{
			return RightBtnProperty.GetValue();
		}
		set
		{
			RightBtnProperty.SetValue(value);
		}
	}

	public Property<string> PurchaseNumbersProperty
	{
		get
		{
			return _privatePurchaseNumbersProperty;
		}
	}

	public string PurchaseNumbers
	{
		get
		{
			return PurchaseNumbersProperty.GetValue();
		}
		set
		{
			PurchaseNumbersProperty.SetValue(value);
		}
	}

	public void PurchaseGoldCoin()
	{
		// Refuses when the day's purchases are used up or the count is 0, the value BindData and
		// UpdateInfo store once bought equals limit. Example: limit 5 and bought 5 shows the tip
		// and returns.
		int boughtCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyPowerCount.ToString()));
		int buyLimit = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.powerLimit));
		if (buyLimit <= boughtCount || int.Parse(PurchaseNumbers) == 0)
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("你的购买的次数用完!"));
			return;
		}
		// Uses the same GetAddValue total that BindData shows, so a cost drawn in red matches this
		// refusal.
		int addValue = DataSingleton<BuyPowerMgr>.instance.GetAddValue(int.Parse(PurchaseNumbers), BuyPowerKey.powerCost);
		int diamonds = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam));
		if (addValue > diamonds)
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("你的购买金币钻石不足"));
			return;
		}
		Dictionary<string, object> requestData = new Dictionary<string, object>();
		// The count is sent as the stored string, not parsed.
		requestData.Add("count", PurchaseNumbers);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7010", requestData, true);
	}

	/// <summary>
	/// Ends the run as a loss: sets both LevelManager flags, clears the tower-over win flag, hides
	/// the page and sets ClimbFightUI's time scale back to 1, undoing the 0 set in
	/// PageClimbBuyPower.Awake.
	/// </summary>
	public void CancelPurchase()
	{
		MonoSingleton<LevelManager>.instance.IsSettleDateBack = true;
		MonoSingleton<LevelManager>.instance.IsGameOvers = true;
		MonoSingleton<PageClimbTowerOver>.instance.isWin = false;
		MonoSingleton<PageClimbBuyPower>.instance.DestroySelf();
		MonoSingleton<TimeManager>.instance.SetTimeScale(MonoSingleton<ClimbFightUI>.instance, 1f);
	}

	/// <summary>
	/// Shared by both press handlers, so together they step at most once per 0.15 s.
	/// </summary>
	private float lastTime;

	public void OnPressDownReduce()
	{
		// realtimeSinceStartup ignores Time.timeScale, so the throttle still works while the fight
		// is paused at scale 0. Example: after a step at 10.00 s, a call at 10.10 s is skipped and
		// one at 10.20 s steps.
		if (Time.realtimeSinceStartup - lastTime > 0.15f)
		{
			OnClickReduce();
			lastTime = Time.realtimeSinceStartup;
		}
	}

	public void OnPressDownAdd()
	{
		if (Time.realtimeSinceStartup - lastTime > 0.15f)
		{
			// Passing false suppresses the tips, so a held button that reaches a limit stops
			// without repeating messages.
			Add(false);
			lastTime = Time.realtimeSinceStartup;
		}
	}

	/// <summary>
	/// When IsJeep is true, a refused step shows a tip. Either way, a refused step sets RightBtn to
	/// button_11.
	/// </summary>
	private void Add(bool IsJeep)
	{
		int count = int.Parse(PurchaseNumbers);
		int boughtCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyPowerCount.ToString()));
		int buyLimit = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.powerLimit));
		// Remaining is buyLimit - boughtCount. Example: limit 5 and bought 3 leave 2, so a step
		// from 1 to 2 passes and a click at 2 is refused.
		if (count >= buyLimit - boughtCount)
		{
			if (IsJeep)
			{
				MonoSingleton<CommonPageMgr>.instance.BringTextTip("你的购买的次数用完!");
			}
			RightBtn = "button_11";
			return;
		}
		// Looks up the cost row keyed by the next count (count + 1) and refuses the step if that
		// cost exceeds the diamond balance.
		int nextCost = int.Parse(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName((count + 1).ToString(), BuyPowerKey.powerCost));
		int diamonds = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam));
		if (nextCost > diamonds)
		{
			if (IsJeep)
			{
				MonoSingleton<CommonPageMgr>.instance.BringTextTip("你的购买金币钻石不足");
			}
			RightBtn = "button_11";
			return;
		}
		// After a step up, reducing is possible again, so LeftBtn becomes button_09. RightBtn
		// becomes button_11 once the count equals the remaining amount, e.g. 2 of 2.
		PurchaseNumbers = (count + 1).ToString();
		LeftBtn = "button_09";
		if (int.Parse(PurchaseNumbers) >= buyLimit - boughtCount)
		{
			RightBtn = "button_11";
		}
		int nextGoldHandCost = int.Parse(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName((int.Parse(PurchaseNumbers) + 1).ToString(), BuyPowerKey.goldHandCost));
		if (nextCost > diamonds)
		{
			RightBtn = "button_11";
		}
		// Recomputes cost, power and colour for the new count.
		BindData();
	}

	/// <summary>
	/// Keeps a floor of 1: at 1 or below only LeftBtn changes. A step down makes adding possible
	/// again (RightBtn button_09), and landing on 1 sets LeftBtn to button_11.
	/// </summary>
	public void OnClickReduce()
	{
		int count = int.Parse(PurchaseNumbers);
		if (count <= 1)
		{
			LeftBtn = "button_11";
			return;
		}
		PurchaseNumbers = (count - 1).ToString();
		RightBtn = "button_09";
		if (int.Parse(PurchaseNumbers) == 1)
		{
			LeftBtn = "button_11";
		}
		BindData();
	}

	/// <summary>
	/// Rereads limit, bought count and diamonds on each call, so the display follows the latest
	/// user data. Power is count times purchase_power; e.g. 3 × 10 gives 30.
	/// </summary>
	private void BindData()
	{
		int boughtCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyPowerCount.ToString()));
		int buyLimit = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.powerLimit));
		int totalPower = int.Parse(PurchaseNumbers) * (int)DataSingleton<ConstantMgr>.instance.GetValue("purchase_power");
		int addValue = DataSingleton<BuyPowerMgr>.instance.GetAddValue(int.Parse(PurchaseNumbers), BuyPowerKey.powerCost);
		int diamonds = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam));
		// Red when the GetAddValue total for the current count exceeds diamonds, white otherwise.
		DiamousColor = ((addValue <= diamonds) ? Color.white : Color.red);
		MidPurchaseInfor = DataSingleton<LocalizationMgr>.instance.GetValue("(今日已购买次数: {0}/{1})", boughtCount, buyLimit);
		BackPurchaseInfor = DataSingleton<LocalizationMgr>.instance.GetValue("金钱价格恒定:{0}钻石购买体力{1}", addValue, totalPower);
		DiamondsNumerber = addValue.ToString();
		GoldCoinNumber = totalPower.ToString();
		// Runs after the labels are filled, so they still show the count from before the reset.
		// With nothing left the count becomes 0, which PurchaseGoldCoin refuses.
		if (buyLimit == boughtCount)
		{
			PurchaseNumbers = "0";
		}
	}

	public void OnClickAdd()
	{
		Add(true);
	}

	/// <summary>
	/// Sets the count straight to the full remaining amount; affordability then shows through
	/// BindData's colour and is enforced in PurchaseGoldCoin.
	/// </summary>
	public void OnClickMax()
	{
		int boughtCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyPowerCount.ToString()));
		int buyLimit = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.powerLimit));
		int remaining = buyLimit - boughtCount;
		// With none remaining it shows 1 with both buttons at button_11, then the BindData call
		// below turns the count into 0 because limit equals bought.
		if (remaining == 0)
		{
			PurchaseNumbers = "1";
			LeftBtn = "button_11";
			RightBtn = "button_11";
		}
		else
		{
			PurchaseNumbers = remaining.ToString();
			int addValue = DataSingleton<BuyPowerMgr>.instance.GetAddValue(remaining, BuyPowerKey.powerCost);
			int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam.ToString()));
			// LeftBtn is button_11 when the maximum is 1 or 0, since there is no lower step;
			// RightBtn is button_11 because the count is already at the remaining limit.
			if (PurchaseNumbers == "1" || PurchaseNumbers == "0")
			{
				LeftBtn = "button_11";
			}
			else
			{
				LeftBtn = "button_09";
			}
			RightBtn = "button_11";
		}
		BindData();
	}
}
