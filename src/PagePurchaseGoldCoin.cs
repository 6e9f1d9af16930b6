/*
 * Builds the display state for the page that buys gold with diamonds. PurchaseGoldCoin reads
 * today's purchase count, the VIP daily limit and the one-purchase gold and diamond amounts. It
 * then writes labels, button sprite names and a default quantity into the shared
 * PurchaseGoldCoinContext. GetMiddleNumber recomputes the totals for a chosen quantity by summing
 * the table rows that follow the current count. The display is rebuilt before the page is shown
 * and again when the PurchaseGoldCoinSuccess message arrives.
 */
using UnityEngine;

public class PagePurchaseGoldCoin : TweenPage
{
    /// <summary>
    /// 滚轮动画
    /// </summary>
    public LoopSelectItemSell loop;
    public UIScrollView scroll;

    private PurchaseGoldCoinContext purchaseGoldCoinContext;

    public UILabel btnLable;

    protected override void Awake()
    {
        base.Awake();
        purchaseGoldCoinContext = MonoSingleton<MainPageMgr>.instance.Context.purchaseGoldCoinContext;
        // Registers this page on the shared context so other code can reach it; OnDestroy removes
        // the listener added on the next line.
        MonoSingleton<MainPageMgr>.instance.Context.pagePurchaseGoldCoin = this;
        Messenger<int>.AddListener("PurchaseGoldCoinSuccess", PurchaseGoldCoinSuccess);
    }

    protected void OnDestroy()
    {
        Messenger<int>.RemoveListener("PurchaseGoldCoinSuccess", PurchaseGoldCoinSuccess);
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        PurchaseGoldCoin();
    }

    /// <summary>
    /// 有其他界面盖在上面时
    /// </summary>
    /// <param name="higherPage"></param>
    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);
        // Runs the bring-in handling again when the page covering this one closes.
        OnBringIn();
    }

    private void PurchaseGoldCoinSuccess(int GetGoldCoin)
    {
        // Rebuilds the display from the current user data, then shows a tip formatted with the
        // gold amount carried by the message.
        PurchaseGoldCoin();
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("购买成功，获得金币：{0}", GetGoldCoin));
    }

    private void PurchaseGoldCoin()
    {
        // Values come back as strings and go through int.Parse, which throws if the stored text is
        // not a whole number.
        int buyNumber = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyGoldCount.ToString()));

        int limitNumber = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.clickGoldLimit));

        int startTimes = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyGoldCount.ToString()));

        int purchaseRose = DataSingleton<BuyPowerMgr>.instance.GetAddValue(1, BuyPowerKey.gold);

        int diamousCost = DataSingleton<BuyPowerMgr>.instance.GetAddValue(1, BuyPowerKey.goldHandCost);
        purchaseGoldCoinContext.MidPurchaseInfor = DataSingleton<LocalizationMgr>.instance.GetValue("(今日已购买次数: {0}/{1})", buyNumber, limitNumber);
        purchaseGoldCoinContext.BackPurchaseInfor = DataSingleton<LocalizationMgr>.instance.GetValue("金钱价格恒定:{0}钻石可购买金币{1}", diamousCost, purchaseRose);
        purchaseGoldCoinContext.DiamondsNumerber = diamousCost.ToString();
        purchaseGoldCoinContext.GoldCoinNumber = purchaseRose.ToString();
        purchaseGoldCoinContext.DiamousColor = Color.white;
        purchaseGoldCoinContext.LeftBtn = "button_11";
        // The remaining purchases decide the right button sprite. With a limit of 10 and 8 bought,
        // 2 remain and it gets button_09; with 9 bought, 1 remains and it gets button_11.
        if (limitNumber - buyNumber >= 2)
        {
            purchaseGoldCoinContext.RightBtn = "button_09";
        }
        else
        {
            purchaseGoldCoinContext.RightBtn = "button_11";
        }

        purchaseGoldCoinContext.PurchaseNumbers = "1";
        // At the limit, for example 10 of 10 bought, the default quantity drops from 1 to 0 and
        // the right button is forced to button_11.
        if (limitNumber - buyNumber == 0)
        {
            purchaseGoldCoinContext.PurchaseNumbers = "0";
            purchaseGoldCoinContext.RightBtn = "button_11";
        }

        int diam = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam.ToString()));

    }
    /// <param name="MidNumber">购买次数</param>
    public void GetMiddleNumber(int MidNumber)
    {
        int diam = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam.ToString()));
        int buyNumber = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyGoldCount.ToString()));

        // Stops without touching the context when the table has no diamond cost for the next
        // purchase number, so the earlier totals stay shown.
        if (string.IsNullOrEmpty(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName((buyNumber + 1).ToString(), BuyPowerKey.goldHandCost.ToString())))
        {
            return;
        }

        int purchaseRose = 0;

        int diamousCost = 0;
        // Sums the rows after the current count: with 3 bought and MidNumber 2, rows 4 and 5 are
        // added. A MidNumber of 0 or less leaves both totals at 0.
        for (int i = 1; i <= MidNumber; i++)
        {
            purchaseRose += int.Parse(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName((buyNumber + i).ToString(), BuyPowerKey.gold.ToString()));
            diamousCost += int.Parse(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName((buyNumber + i).ToString(), BuyPowerKey.goldHandCost.ToString()));
        }

        purchaseGoldCoinContext.PurchaseNumbers = MidNumber.ToString();
        purchaseGoldCoinContext.DiamondsNumerber = diamousCost.ToString();
        purchaseGoldCoinContext.GoldCoinNumber = purchaseRose.ToString();
        int diamous = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam.ToString()));

        // Turns the total red when the player's diamonds cannot cover it. This sets GoldCoinColor,
        // while PurchaseGoldCoin sets DiamousColor.
        if (diamous < diamousCost)
        {
            purchaseGoldCoinContext.GoldCoinColor = Color.red;
        }
        else
        {
            purchaseGoldCoinContext.GoldCoinColor = Color.white;
        }
    }
}
