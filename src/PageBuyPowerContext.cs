/*
 * View-model bound to the power purchase dialog. It holds the quote texts, colors, button sprite
 * names and the chosen quantity, which is kept as the string PurchaseNumbers.
 * PageBuyPower.UpdateInfo seeds these values. The add, reduce and max handlers then move the
 * quantity within the purchases left today (the VIP limit minus buyPowerCount), and the add
 * handler also keeps it within the diamond balance; each handler that changes the quantity ends in
 * BindData, which rebuilds the cost and reward text. PurchaseGoldCoin checks the limit and balance
 * again, stores the quantity on the PageBuyPower page, and sends request 7010; the page handles
 * the reply. Counts and balances are reread from UserMgr, VipMgr and BuyPowerMgr on every call
 * rather than cached here.
 */
using System.Collections.Generic;

public class PageBuyPowerContext : EZData.Context {
    public PageBuyPowerContext () {
    }
    
    /// <summary>
    /// BindData turns this red when the quoted diamond cost exceeds the balance and white
    /// otherwise.
    /// </summary>
    public EZData.Property<UnityEngine.Color> DiamousColorProperty {
        get {
            return _privateDiamousColorProperty;
        }
    }
    private readonly EZData.Property<UnityEngine.Color> _privateDiamousColorProperty = new EZData.Property<UnityEngine.Color>();
    
    public UnityEngine.Color DiamousColor {
        get {
            return DiamousColorProperty.GetValue();
        }
        set {
            DiamousColorProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> DiamondsNumerberProperty {
        get {
            return _privateDiamondsNumerberProperty;
        }
    }
    private readonly EZData.Property<string> _privateDiamondsNumerberProperty = new EZData.Property<string>();
    
    public string DiamondsNumerber {
        get {
            return DiamondsNumerberProperty.GetValue();
        }
        set {
            DiamondsNumerberProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> GoldCoinNumberProperty {
        get {
            return _privateGoldCoinNumberProperty;
        }
    }
    private readonly EZData.Property<string> _privateGoldCoinNumberProperty = new EZData.Property<string>();
    
    public string GoldCoinNumber {
        get {
            return GoldCoinNumberProperty.GetValue();
        }
        set {
            GoldCoinNumberProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> PurchaseNumberProperty {
        get {
            return _privatePurchaseNumberProperty;
        }
    }
    private readonly EZData.Property<string> _privatePurchaseNumberProperty = new EZData.Property<string>();
    
    public string PurchaseNumber {
        get {
            return PurchaseNumberProperty.GetValue();
        }
        set {
            PurchaseNumberProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> MidPurchaseInforProperty {
        get {
            return _privateMidPurchaseInforProperty;
        }
    }
    private readonly EZData.Property<string> _privateMidPurchaseInforProperty = new EZData.Property<string>();
    
    public string MidPurchaseInfor {
        get {
            return MidPurchaseInforProperty.GetValue();
        }
        set {
            MidPurchaseInforProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> BackPurchaseInforProperty {
        get {
            return _privateBackPurchaseInforProperty;
        }
    }
    private readonly EZData.Property<string> _privateBackPurchaseInforProperty = new EZData.Property<string>();
    
    public string BackPurchaseInfor {
        get {
            return BackPurchaseInforProperty.GetValue();
        }
        set {
            BackPurchaseInforProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> BtnNameProperty {
        get {
            return _privateBtnNameProperty;
        }
    }
    private readonly EZData.Property<string> _privateBtnNameProperty = new EZData.Property<string>();
    
    public string BtnName {
        get {
            return BtnNameProperty.GetValue();
        }
        set {
            BtnNameProperty.SetValue(value);
        }
    }
    
    public EZData.Property<bool> NoFinishProperty {
        get {
            return _privateNoFinishProperty;
        }
    }
    private readonly EZData.Property<bool> _privateNoFinishProperty = new EZData.Property<bool>();
    
    public bool NoFinish {
        get {
            return NoFinishProperty.GetValue();
        }
        set {
            NoFinishProperty.SetValue(value);
        }
    }
    
    public EZData.Property<UnityEngine.Color> GoldCoinColorProperty {
        get {
            return _privateGoldCoinColorProperty;
        }
    }
    private readonly EZData.Property<UnityEngine.Color> _privateGoldCoinColorProperty = new EZData.Property<UnityEngine.Color>();
    
    public UnityEngine.Color GoldCoinColor {
        get {
            return GoldCoinColorProperty.GetValue();
        }
        set {
            GoldCoinColorProperty.SetValue(value);
        }
    }
    
    /// <summary>
    /// LeftBtn drives the minus button and RightBtn the plus button. Each shows button_09 when that
    /// step can still be taken and button_11 when it is blocked.
    /// </summary>
    public EZData.Property<string> LeftBtnProperty {
        get {
            return _privateLeftBtnProperty;
        }
    }
    private readonly EZData.Property<string> _privateLeftBtnProperty = new EZData.Property<string>();
    
    public string LeftBtn {
        get {
            return LeftBtnProperty.GetValue();
        }
        set {
            LeftBtnProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> RightBtnProperty {
        get {
            return _privateRightBtnProperty;
        }
    }
    private readonly EZData.Property<string> _privateRightBtnProperty = new EZData.Property<string>();
    
    public string RightBtn {
        get {
            return RightBtnProperty.GetValue();
        }
        set {
            RightBtnProperty.SetValue(value);
        }
    }
    
    /// <summary>
    /// The quantity the stepper edits, stored as text and parsed with int.Parse wherever it is
    /// used. The handlers here only ever write non-negative digit strings to it.
    /// </summary>
    public EZData.Property<string> PurchaseNumbersProperty {
        get {
            return _privatePurchaseNumbersProperty;
        }
    }
    private readonly EZData.Property<string> _privatePurchaseNumbersProperty = new EZData.Property<string>();
    
    public string PurchaseNumbers {
        get {
            return PurchaseNumbersProperty.GetValue();
        }
        set {
            PurchaseNumbersProperty.SetValue(value);
        }
    }
    
    public void PurchaseGoldCoin() {
        int count = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyPowerCount.ToString()));//已购买次数
        int totalCount = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.powerLimit));//购买限制次数
        // Both limits are checked again at send time. With a limit of 5 and 5 already bought, or
        // with a quantity of 0, the VIP alert opens with OpenVip as its confirm action and nothing
        // is sent.
        if (totalCount <= count || int.Parse(PurchaseNumbers) == 0) {
            MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("购买提示"), DataSingleton<LocalizationMgr>.instance.GetValue("你的购买的次数用完，请提升VIP等级。"), OpenVip, "确定", null, "取消");
            return;
        }
        // GetAddValue gives the diamond price for the chosen quantity, and that price is compared
        // with the balance before anything is sent.
        int diamonds = DataSingleton<BuyPowerMgr>.instance.GetAddValue(int.Parse(PurchaseNumbers),BuyPowerKey.powerCost);
        
        int playerDiam = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam));//玩家钻石
        if (diamonds > playerDiam) {
            MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("购买提示"), DataSingleton<LocalizationMgr>.instance.GetValue("你的购买金币钻石不足，请先获得钻石。"), OpenVip, "确定", null, "取消");
            return;
        }
        // The page reference comes from MainPageMgr, so PageBuyPower must already have run Awake.
        // BuyPower reads this number back when the reply arrives.
        MonoSingleton<MainPageMgr>.instance.Context.pageBuyPower.BuyPowerNumber = int.Parse(PurchaseNumbers);
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // The count goes out as the same string the stepper holds.
        dic.Add("count", PurchaseNumbers);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7010", dic, true);
    }
    
    public void CancelPurchase() {
        MonoSingleton<MainPageMgr>.instance.BringBuyPower(false);
    }
    /// <summary>
    /// Shared by both press handlers, so add and reduce together fire at most once per 0.15 s. A
    /// step at 1.00 s blocks any further step until after 1.15 s, whichever button is being held.
    /// </summary>
    private float lastTime = 0;
    public void OnPressDownReduce() {
        if (UnityEngine.Time.time - lastTime > .15f) {
            OnClickReduce();
            lastTime = UnityEngine.Time.time;
        }
    }
    
    public void OnPressDownAdd() {
        if (UnityEngine.Time.time - lastTime > .15f) {
            Add(false);
            lastTime = UnityEngine.Time.time;
        }
    }
    
    /// <summary>
    /// IsJeep is true only for a tap through OnClickAdd, so the press path steps silently while a
    /// tap also raises an alert when blocked. A step is blocked when the quantity already equals
    /// what is left, for example 3 with a limit of 5 and 2 bought. It is also blocked when the
    /// powerCost entry keyed by the next quantity exceeds the balance. In either case only RightBtn
    /// changes.
    /// </summary>
    private void Add(bool IsJeep) {
        int purchase = int.Parse(PurchaseNumbers);
        int count = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyPowerCount.ToString()));//已购买次数
        int totalCount = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.powerLimit));//购买限制次数
        if (purchase >= totalCount - count) {
            if (IsJeep) {
                MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("购买提示"), DataSingleton<LocalizationMgr>.instance.GetValue("你的购买的次数用完，请提升VIP等级。"), OpenVip, "确定", null, "取消");
            }
            RightBtn = "button_11";
            return;
        }
        int diamonds = int.Parse(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName((purchase + 1).ToString(), BuyPowerKey.powerCost));
        int playerDiam = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam));//玩家钻石
        if (diamonds > playerDiam) {
            if (IsJeep) {
                MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("购买提示"), DataSingleton<LocalizationMgr>.instance.GetValue("你的购买金币钻石不足，请先获得钻石。"), OpenVip, "确定", null, "取消");
            }
            RightBtn = "button_11";
            return;
        }
        // After a successful step the minus button becomes available, and the plus button is
        // blocked once the quantity reaches what is left.
        PurchaseNumbers = (purchase + 1).ToString();
        LeftBtn = "button_09";
        if (int.Parse(PurchaseNumbers) >= totalCount - count) {
            RightBtn = "button_11";
        }
        int diamonds2 = int.Parse(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName((int.Parse(PurchaseNumbers) + 1).ToString(), BuyPowerKey.goldHandCost));//下一加号是否能点击
        if (diamonds > playerDiam) {
            RightBtn = "button_11";
        }
        // Refreshes cost, reward and color for the new quantity.
        BindData();
    }
    /// <summary>
    /// Confirm action for every alert in this class; it brings in the IAP page with argument 1.
    /// </summary>
    public void OpenVip(){
        MonoSingleton<MainPageMgr>.instance.BringPageIAP(true, 1);
    }
    
    /// <summary>
    /// Keeps the quantity at 1 or more. From 3 it goes to 2 and re-enables the plus button; from 2
    /// it goes to 1 and blocks the minus button. At 1 or below only LeftBtn is reset and nothing is
    /// rebound. Unlike the press path, a tap here has no throttle.
    /// </summary>
    public void OnClickReduce() {
        int purchase = int.Parse(PurchaseNumbers);
        if (purchase <= 1) {
            LeftBtn = "button_11";
            return;
        }
        PurchaseNumbers = (purchase - 1).ToString();
        RightBtn = "button_09";
        if (int.Parse(PurchaseNumbers) == 1) {
            LeftBtn = "button_11";
        }
        BindData();
    }
    
    public void OnClickAdd() {
        // 点击加号
        Add(true);
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    private void BindData() {
        //绑定数据
        int count = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyPowerCount.ToString()));//已购买次数
        int totalCount = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.powerLimit));//购买限制次数
        // The reward scales with the quantity, for example 3 times purchase_power. The cost comes
        // from GetAddValue for the same quantity.
        int rewardValue = int.Parse(PurchaseNumbers)//数量
            * (int)DataSingleton<ConstantMgr>.instance.GetValue("purchase_power");//购买获得体力
        int diamonds = DataSingleton<BuyPowerMgr>.instance.GetAddValue(int.Parse(PurchaseNumbers), BuyPowerKey.powerCost);//所需钻石
        int playerDiam = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam));//玩家钻石
        
        if (diamonds > playerDiam) {
            DiamousColor = UnityEngine.Color.red;
        }
        else {
            DiamousColor = UnityEngine.Color.white;
        }                                    
        // Uses the same format keys as UpdateInfo, with bought count over limit first and cost
        // before reward, so both paths render the dialog alike.
        MidPurchaseInfor = DataSingleton<LocalizationMgr>.instance.GetValue("(今日已购买次数: {0}/{1})",new object[]{count, totalCount});
        BackPurchaseInfor = DataSingleton<LocalizationMgr>.instance.GetValue("金钱价格恒定:{0}钻石购买体力{1}",new object[]{diamonds, rewardValue});
        DiamondsNumerber = diamonds.ToString();
        GoldCoinNumber = rewardValue.ToString();
        // At the daily limit the quantity is forced to 0 after the texts are built, which makes
        // PurchaseGoldCoin refuse it.
        if (totalCount == count) {
            PurchaseNumbers = "0";
        }
    }
    
    /// <summary>
    /// Jumps to everything left today. For example, a limit of 5 with 2 bought gives 3, enables the
    /// minus button and blocks the plus button. With nothing left the quantity shows 1 and both
    /// buttons are blocked. The balance does not cap the quantity, so an unaffordable maximum only
    /// shows as red cost text from BindData and is then refused by PurchaseGoldCoin.
    /// </summary>
    public void OnClickMax() {
        //购买最大次数
        int count = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyPowerCount.ToString()));//已购买次数
        int totalCountInt = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.powerLimit));//购买限制次数
        int purchase = totalCountInt - count;
        if (purchase == 0) {
            PurchaseNumbers = "1";
            LeftBtn = "button_11";
            RightBtn = "button_11";
        }
        else {
            PurchaseNumbers = purchase.ToString();
            int diamonds = DataSingleton<BuyPowerMgr>.instance.GetAddValue(purchase, BuyPowerKey.powerCost);
            int playerDiam = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam.ToString()));//玩家钻石
            if (PurchaseNumbers == "1" || PurchaseNumbers == "0") {
                LeftBtn = "button_11";
            }
            else {
                LeftBtn = "button_09";
            }
            RightBtn = "button_11";
        }
        BindData();
    }
}
