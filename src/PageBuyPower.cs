/*
 * Unity page for buying power with diamonds. On Awake it registers itself with MainPageMgr, picks
 * up the shared PageBuyPowerContext, and listens for the BuyPower message until it is destroyed.
 * Each time the page is brought in, UpdateInfo resets the bound context to a one-purchase quote.
 * The server reply arrives through BuyPower, which writes the new power, diamond and purchase
 * totals into UserMgr and then resets the quote again.
 */
using System.Collections.Generic;

public class PageBuyPower : TweenPage {
        public FloatText ft;
    private PageBuyPowerContext context;
    /// <summary>
    /// Set by PageBuyPowerContext.PurchaseGoldCoin just before request 7010 is sent, and read back
    /// in BuyPower to size the success tip.
    /// </summary>
    public int BuyPowerNumber;
    public PageBuyPower () {
        
    }
    
    protected override void Awake() {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageBuyPower = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageBuyPowerCtx;
        Messenger<object>.AddListener("BuyPower", BuyPower);
    }
    
    private void OnDestroy() {
        Messenger<object>.RemoveListener("BuyPower", BuyPower);
    }
    
    protected override void OnPreBringIn() {
        base.OnPreBringIn();
        UpdateInfo();
    }
    
    private void UpdateInfo(){
        int count = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyPowerCount.ToString()));//已购买次数
        int totalCount = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.powerLimit));//购买限制次数
        int rewardValue = (int)DataSingleton<ConstantMgr>.instance.GetValue("purchase_power");//购买获得体力
        int diamonds = DataSingleton<BuyPowerMgr>.instance.GetAddValue(1, BuyPowerKey.powerCost);
                
        context.MidPurchaseInfor = DataSingleton<LocalizationMgr>.instance.GetValue("(今日已购买次数: {0}/{1})",new object[]{count, totalCount});
        context.BackPurchaseInfor = DataSingleton<LocalizationMgr>.instance.GetValue("金钱价格恒定:{0}钻石购买体力{1}",new object[]{diamonds, rewardValue});
        context.DiamondsNumerber = diamonds.ToString();
        context.GoldCoinNumber = rewardValue.ToString();
        context.DiamousColor = UnityEngine.Color.white;
        context.LeftBtn = "button_11";
        // The purchases left today decide the plus button. With a limit of 5 and 3 bought, 2
        // remain and RightBtn becomes button_09. With only 1 left it is button_11, the value used
        // whenever a step is blocked.
        if(totalCount - count >= 2){
            context.RightBtn = "button_09";
        }
        else {
            context.RightBtn = "button_11";
        }
        context.PurchaseNumbers = "1";
        // With none left, the quantity drops to 0, which PurchaseGoldCoin refuses.
        if (totalCount - count == 0) {
            context.PurchaseNumbers = "0";
            context.RightBtn = "button_11";
        }
        int playerDiam = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam.ToString()));//玩家钻石
    }
    
    public void OnClickBuyPower() {
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7010", null, true);
    }
    
    public void OnClickShowVip(){
        
        MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
    }
    private void BuyPower(object datas){
        // The tip multiplies BuyPowerNumber by purchase_power, so 3 purchases at a purchase_power
        // of 60 would show 180. It is built before the reply payload is read, and datas is
        // expected to be a Dictionary<string, object>.
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("购买成功，获得体力：{0}",new object[]{BuyPowerNumber * (int)DataSingleton<ConstantMgr>.instance.GetValue("purchase_power")}));
        Dictionary<string, object> obj = datas as Dictionary<string, object>;
        if (obj.ContainsKey("data")) {
            Dictionary<string, object> data = obj["data"] as Dictionary<string, object>;
            // Only a reply that carries power triggers the RefreshMopUpData broadcast. The diam
            // and buyPowerCount values are each stored on their own when present, and UpdateInfo
            // then rebuilds the quote from them.
            if (data.ContainsKey("power")) {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.power.ToString(), data["power"].ToString(), true);
                Messenger.Broadcast("RefreshMopUpData");
            }
            
            if (data.ContainsKey("diam")) {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString(), data["diam"].ToString(), true);
            }
            
            if (data.ContainsKey("buyPowerCount")) {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.buyPowerCount.ToString(), data["buyPowerCount"].ToString(), true);
            }
        }
        UpdateInfo();
    }
}
