/*
 * Binding context for a gold-coin purchase dialog. PurchaseNumbers holds the chosen count as a
 * string. Add and OnClickReduce step that count within the remaining daily allowance (VIP limit
 * minus purchases already made) and within the diamond balance, and OnClickMax jumps to the
 * allowance. BindData recomputes cost, gold, colour and info texts after each change. LeftBtn and
 * RightBtn hold sprite names: "button_11" when that direction is blocked and "button_09" when it
 * is open. Every method reads counts fresh and uses int.Parse, so PurchaseNumbers must always hold
 * an integer string.
 */
using System.Collections.Generic;
using UnityEngine;
using EZData;
public class PurchaseGoldCoinContext : Context
{
	//每次前进/后退设定的时间差
	private float lastTime = 0;
	/// <summary>
	/// Set by BindData to the diamond cost for the current count.
	/// </summary>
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
	private readonly Property<string> _privateDiamondsNumerberProperty = new Property<string>();
	
	/// <summary>
	/// Set by BindData to the gold the current count yields.
	/// </summary>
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
	private readonly Property<string> _privateGoldCoinNumberProperty = new Property<string>();
	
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
	private readonly Property<string> _privatePurchaseNumberProperty = new Property<string>();
	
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
	private readonly Property<string> _privateMidPurchaseInforProperty = new Property<string>();
	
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
	private readonly Property<string> _privateBackPurchaseInforProperty = new Property<string>();
	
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
	private readonly Property<string> _privateBtnNameProperty = new Property<string>();
	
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
	private readonly Property<bool> _privateNoFinishProperty = new Property<bool>();
	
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
	private readonly Property<Color> _privateGoldCoinColorProperty = new Property<Color>();
	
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
	private readonly Property<string> _privateLeftBtnProperty = new Property<string>();
	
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
	private readonly Property<string> _privateRightBtnProperty = new Property<string>();
	
	/// <summary>
	/// The chosen purchase count, parsed as an integer by every method in this class.
	/// </summary>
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
	private readonly Property<string> _privatePurchaseNumbersProperty = new Property<string>();
	
	/// <summary>
	/// Set to red by BindData when the cost exceeds the diamond balance, and to white otherwise.
	/// </summary>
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
	private readonly Property<Color> _privateDiamousColorProperty = new Property<Color>();
	//购买
	public void PurchaseGoldCoin()
    {

		//购买次数
		int BuyGoldCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyGoldCount.ToString()));
		//VIP购买次数
		int clickGoldLimit = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.clickGoldLimit));
		// Blocked when no purchases remain or the count is 0; BindData sets the count to 0 once
		// the allowance is used up. Both alerts use OpenVip as the confirm action.
		if (!(clickGoldLimit > BuyGoldCount)|| int.Parse(PurchaseNumbers)==0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("购买提示"), DataSingleton<LocalizationMgr>.instance.GetValue("你的购买的次数用完，请提升VIP等级。"), OpenVip, "确定", null, "取消");

            return;
        }
		// Total cost of the chosen count from GetAddValue, checked against the current diamond
		// balance.
		int clickCostTwo = DataSingleton<BuyPowerMgr>.instance.GetAddValue(int.Parse(PurchaseNumbers), BuyPowerKey.goldHandCost);
		int diam = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam));
		if (clickCostTwo > diam)
        {
            MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("购买提示"), DataSingleton<LocalizationMgr>.instance.GetValue("你的购买金币钻石不足，请先获得钻石。"), OpenVip, "确定", null, "取消");
            return;
        }
        Dictionary<string,object> protov = new Dictionary<string, object>();
        protov.Add("count", PurchaseNumbers);
        // The count is sent under key "count" in its string form.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7011",protov, true);
    }
    
    public void OnPressDownReduce()
    {
		// Repeated press events step the count at most once every 0.15 s; both directions share
		// lastTime.
		if (Time.time - lastTime > 0.15f)
		{
			OnClickReduce();
			lastTime = Time.time;
		}
    }
    public void OnPressDownAdd()
    {
		if (Time.time - lastTime > 0.15f)
		{
			// Passes false so that holding the button only changes sprites and shows no alerts.
			Add(false);
			lastTime = Time.time;
		}
    }
	private void Add(bool IsJeep)
    {	//增加
		int purchaseNums = int.Parse(PurchaseNumbers);
		//购买次数
		int BuyGoldCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyGoldCount.ToString()));
		//VIP购买次数
		int clickGoldLimit = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.clickGoldLimit));
		
		// Remaining allowance is limit minus bought. For example, with limit 10 and bought 7, a
		// count of 3 cannot grow, and the add sprite becomes blocked.
		if (purchaseNums >= (clickGoldLimit- BuyGoldCount))
		{
			if (IsJeep) {
				MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("购买提示"), DataSingleton<LocalizationMgr>.instance.GetValue("你的购买的次数用完，请提升VIP等级。"), OpenVip, "确定", null, "取消");
			}
			RightBtn = "button_11";
		  return;
		}
		//消耗金币
		int clickCostTwo = int.Parse(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName((purchaseNums +1).ToString(), BuyPowerKey.goldHandCost));
		int diamonds = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam));
		if (clickCostTwo > diamonds)
		{
			if (IsJeep) {
				MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("购买提示"), DataSingleton<LocalizationMgr>.instance.GetValue("你的购买金币钻石不足，请先获得钻石。"), OpenVip, "确定", null, "取消");
			}
			RightBtn = "button_11";
			return;
		}
		
		// The count is raised only after both checks pass.
		PurchaseNumbers = (purchaseNums + 1).ToString();

        // Writes go through MainPageMgr's purchaseGoldCoinContext, not directly through this
        // instance.
        MonoSingleton<MainPageMgr>.instance.Context.purchaseGoldCoinContext.LeftBtn = "button_09";
		if (int.Parse(PurchaseNumbers) >= clickGoldLimit- BuyGoldCount)
		{
            MonoSingleton<MainPageMgr>.instance.Context.purchaseGoldCoinContext.RightBtn = "button_11";
		}
		//再次确定是否达到购买还是钻石的条件
		int TheCostNumber = int.Parse(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName((int.Parse(PurchaseNumbers) + 1).ToString(), BuyPowerKey.goldHandCost));
		if (TheCostNumber > diamonds)
		{
			MonoSingleton<MainPageMgr>.instance.Context.purchaseGoldCoinContext.RightBtn = "button_11";
		}
		BindData();
	}
    //取消
    public void CancelPurchase()
    {
        // Closes the purchase page.
        MonoSingleton<MainPageMgr>.instance.BringPagePurchaseGoldCoin(false);
    }
    public void OpenVip() {
		MonoSingleton<MainPageMgr>.instance.BringPageIAP(true,1);
    }
    public void OnClickReduce()
    {
        //减少
		int purchaseNums = int.Parse(PurchaseNumbers);
		
        // The count never goes below 1 here; at 1, reducing only marks the left sprite as blocked.
        if (purchaseNums <= 1)
        {
            MonoSingleton<MainPageMgr>.instance.Context.purchaseGoldCoinContext.LeftBtn = "button_11";
            return;
        }
		PurchaseNumbers = (purchaseNums - 1).ToString();

		// After a decrease, add is open again.
		MonoSingleton<MainPageMgr>.instance.Context.purchaseGoldCoinContext.RightBtn = "button_09";
		if (int.Parse(PurchaseNumbers) ==1 )
		{
			MonoSingleton<MainPageMgr>.instance.Context.purchaseGoldCoinContext.LeftBtn = "button_11";
		}
		BindData();
	}
	/// <summary>
	///购买数据
	/// </summary>
    private void BindData()
    {
        //已购买
		int buyGoldCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyGoldCount.ToString()));
		//可购买
		int clickGoldLimit= int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.clickGoldLimit));
		// Gold and cost are both computed from the current count with GetAddValue.
		int gold = DataSingleton<BuyPowerMgr>.instance.GetAddValue(int.Parse(PurchaseNumbers), BuyPowerKey.gold);
		//花费
		int purchaseCost = DataSingleton<BuyPowerMgr>.instance.GetAddValue(int.Parse(PurchaseNumbers), BuyPowerKey.goldHandCost);
		int diamoudNumbers = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam));
		if (purchaseCost > diamoudNumbers)
        {
            DiamousColor = Color.red;
		}
		else
		{
            DiamousColor = Color.white;
		}
		MidPurchaseInfor = DataSingleton<LocalizationMgr>.instance.GetValue("(今日已购买次数: {0}/{1})", buyGoldCount, clickGoldLimit);
		BackPurchaseInfor = DataSingleton<LocalizationMgr>.instance.GetValue("金钱价格恒定:{0}钻石可购买金币{1}", purchaseCost,gold);
		DiamondsNumerber = purchaseCost.ToString();
		GoldCoinNumber = gold.ToString();
		// When the allowance is used up, the count becomes "0". Add and reduce then stop, and
		// PurchaseGoldCoin shows an alert instead of sending a request.
		if (clickGoldLimit == buyGoldCount)
		{
			PurchaseNumbers = "0";
		}
	}
    //加
    public void OnClickAdd()
    {
		// A click passes true, so reaching a limit shows an alert.
		Add(true);
	}
	/// <summary>
	///最大可以购买的点金手数
	/// </summary>
	public void OnClickMax()
    {
		//已购买
		int buyGoldCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyGoldCount.ToString()));
		//可购买
		int clickGoldLimit = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.clickGoldLimit));
		// Diamonds are not checked here; BindData only turns the cost red when it cannot be paid.
		// When max is 0, the count is shown as 1 with both sprites blocked, and BindData then sets
		// it to "0".
		int max = clickGoldLimit - buyGoldCount;
		if (max == 0)
        {
			PurchaseNumbers = "1";
            LeftBtn = "button_11";
            RightBtn = "button_11";
        }
		else
		{
            PurchaseNumbers = max.ToString();
            //花费
            int purchaseCost = DataSingleton<BuyPowerMgr>.instance.GetAddValue(max, BuyPowerKey.goldHandCost);
            int diamoudNumbers = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam.ToString()));
            // With a count of 1, reduce is blocked; any higher count leaves it open.
            if (PurchaseNumbers == "1"||PurchaseNumbers=="0")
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
