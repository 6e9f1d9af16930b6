/*
 * Hosts the purchase dialog during a climb fight. Awake creates and binds a ClimbBuyPowerContext,
 * pauses ClimbFightUI with time scale 0, subscribes to the "BuyPower" message and seeds the
 * context. BuyPower applies the server's reply to user data, resumes the fight and destroys the
 * page.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageClimbBuyPower : MonoSingleton<PageClimbBuyPower>
{
	public NguiRootContext View;

	private ClimbBuyPowerContext context;

	private void Awake()
	{
		context = new ClimbBuyPowerContext();
		View.SetContext(context);
		// Pausing uses the scale-based timer; the context's press throttle uses real time, so it
		// keeps working.
		MonoSingleton<TimeManager>.instance.SetTimeScale(MonoSingleton<ClimbFightUI>.instance, 0f);
		Messenger<object>.AddListener("BuyPower", BuyPower);
		UpdateInfo();
	}

	private void OnDestroy()
	{
		Messenger<object>.RemoveListener("BuyPower", BuyPower);
	}

	/// <summary>
	/// Only deactivates the object, so OnDestroy does not run and the "BuyPower" listener stays
	/// registered.
	/// </summary>
	public void DestroySelf()
	{
		base.gameObject.SetActive(false);
	}

	private void BuyPower(object ob)
	{
		// Reads PurchaseNumbers before anything changes, so the tip shows the bought amount, e.g.
		// count 2 × purchase_power 10 gives 10 × 2 = 20.
		MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("购买成功，获得体力：{0}", int.Parse(context.PurchaseNumbers) * (int)DataSingleton<ConstantMgr>.instance.GetValue("purchase_power")));
		Dictionary<string, object> response = ob as Dictionary<string, object>;
		// Only fields present in "data" are applied. A power update also broadcasts
		// RefreshMopUpData.
		if (response.ContainsKey("data"))
		{
			Dictionary<string, object> data = response["data"] as Dictionary<string, object>;
			if (data.ContainsKey("power"))
			{
				DataSingleton<UserMgr>.instance.SetValue(UserKey.power.ToString(), data["power"].ToString(), true);
				Messenger.Broadcast("RefreshMopUpData");
			}
			if (data.ContainsKey("diam"))
			{
				DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString(), data["diam"].ToString(), true);
			}
			if (data.ContainsKey("buyPowerCount"))
			{
				DataSingleton<UserMgr>.instance.SetValue(UserKey.buyPowerCount.ToString(), data["buyPowerCount"].ToString(), true);
			}
		}
		// Resumes the fight, then destroys the object; OnDestroy then removes the listener.
		MonoSingleton<TimeManager>.instance.SetTimeScale(MonoSingleton<ClimbFightUI>.instance, 1f);
		Object.Destroy(base.gameObject);
	}

	private void UpdateInfo()
	{
		int boughtCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyPowerCount.ToString()));
		int buyLimit = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.powerLimit));
		int powerPerPurchase = (int)DataSingleton<ConstantMgr>.instance.GetValue("purchase_power");
		int addValue = DataSingleton<BuyPowerMgr>.instance.GetAddValue(1, BuyPowerKey.powerCost);
		context.MidPurchaseInfor = DataSingleton<LocalizationMgr>.instance.GetValue("(今日已购买次数: {0}/{1})", boughtCount, buyLimit);
		context.BackPurchaseInfor = DataSingleton<LocalizationMgr>.instance.GetValue("金钱价格恒定:{0}钻石购买体力{1}", addValue, powerPerPurchase);
		context.DiamondsNumerber = addValue.ToString();
		context.GoldCoinNumber = powerPerPurchase.ToString();
		context.DiamousColor = Color.white;
		context.LeftBtn = "button_11";
		// Adding is possible only with at least 2 remaining. Example: limit 5 and bought 4 leave
		// 1, so RightBtn is button_11.
		if (buyLimit - boughtCount >= 2)
		{
			context.RightBtn = "button_09";
		}
		else
		{
			context.RightBtn = "button_11";
		}
		context.PurchaseNumbers = "1";
		// With none remaining the count starts at 0, which PurchaseGoldCoin refuses.
		if (buyLimit - boughtCount == 0)
		{
			context.PurchaseNumbers = "0";
			context.RightBtn = "button_11";
		}
		int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam.ToString()));
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
