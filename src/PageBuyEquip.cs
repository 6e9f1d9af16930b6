/*
 * Shows the limited-time equipment package offer. It scans every IAP entry of type "4" and keeps
 * those whose time window yields non-empty text from Tools.GetIapTime and that no record in
 * UserIAPMgr has bought. It then binds the first one into the shared BuyEquipContext. BindData
 * does this when the page is brought in; UpdatedailyReward repeats it on the "UpdatedailyReward"
 * message and also closes the page when nothing remains. Update then refreshes the remaining-time
 * text every frame from the selected package.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageBuyEquip : TweenPage
{
    private BuyEquipContext buyEquipContext;

    [HideInInspector]
    public List<PurchaseEquipData> PData = new List<PurchaseEquipData>();

    [HideInInspector]
    public PurchaseEquipData CurrentPData;

    protected override void Awake()
    {
        base.Awake();
        // Takes the shared context and registers this page in MainPageMgr before subscribing to
        // the message.
        buyEquipContext = MonoSingleton<MainPageMgr>.instance.Context.buyEquipContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageBuyEquip = this;
        Messenger.AddListener("UpdatedailyReward", UpdatedailyReward);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("UpdatedailyReward", UpdatedailyReward);
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BindData();
    }

    /// <summary>
    /// Same scan as BindData, but an empty result hides the page instead of leaving it as it was.
    /// </summary>
    private void UpdatedailyReward()
    {
        PData.Clear();
        buyEquipContext.BtnState = true;
        foreach (KeyValuePair<string, Dictionary<string, string>> iapData in DataSingleton<IAPMgr>.instance.IdDataDic)
        {
            string iapType = iapData.Value[IAPKey.type.ToString()];
            if (iapType == "4")
            {
                // The days value holds two numbers joined by '&', both parsed as doubles and
                // passed to Tools.GetIapTime. An empty result excludes the package.
                string timeList = iapData.Value[IAPKey.days.ToString()];
                string day = Tools.GetIapTime(double.Parse(timeList.Split('&')[0]), double.Parse(timeList.Split('&')[1]));
                if (!string.IsNullOrEmpty(day))
                {
                    if (NobuyEquip(iapData.Value[IAPKey.id.ToString()]))
                    {
                        PurchaseEquipData TempPData = new PurchaseEquipData();
                        TempPData.RMBId = iapData.Value[IAPKey.id.ToString()];
                        TempPData.RMB = iapData.Value[IAPKey.price.ToString()];
                        // The discount is descript divided by price, rounded to two decimals and
                        // scaled to a percent: descript 60 and price 30 give 2.00 and "200%".
                        TempPData.Discount = float.Parse((float.Parse(iapData.Value[IAPKey.descript.ToString()]) / (1f * float.Parse(iapData.Value[IAPKey.price.ToString()]))).ToString("0.00")) * 100f + "%";
                        TempPData.RewardData = iapData.Value[IAPKey.dailyReward.ToString()];
                        TempPData.TimeD = timeList;
                        PData.Add(TempPData);
                    }
                }
            }
        }
        if (PData.Count >= 1)
        {
            CurrentPData = PData[0];
            BindPurchaseEquipData();
        }
        else
        {
            // Nothing is eligible, so the page is closed.
            MonoSingleton<MainPageMgr>.instance.BringPageBuyEquip(false);
        }
    }

    private void BindData()
    {
        PData.Clear();
        buyEquipContext.BtnState = true;
        foreach (KeyValuePair<string, Dictionary<string, string>> iapData in DataSingleton<IAPMgr>.instance.IdDataDic)
        {
            string iapType = iapData.Value[IAPKey.type.ToString()];
            if (iapType == "4")
            {
                string timeList = iapData.Value[IAPKey.days.ToString()];
                string day = Tools.GetIapTime(double.Parse(timeList.Split('&')[0]), double.Parse(timeList.Split('&')[1]));
                if (!string.IsNullOrEmpty(day))
                {
                    if (NobuyEquip(iapData.Value[IAPKey.id.ToString()]))
                    {
                        PurchaseEquipData TempPData = new PurchaseEquipData();
                        TempPData.RMBId = iapData.Value[IAPKey.id.ToString()];
                        TempPData.RMB = iapData.Value[IAPKey.price.ToString()];
                        TempPData.Discount = float.Parse((float.Parse(iapData.Value[IAPKey.descript.ToString()]) / (1f * float.Parse(iapData.Value[IAPKey.price.ToString()]))).ToString("0.00")) * 100f + "%";
                        TempPData.RewardData = iapData.Value[IAPKey.dailyReward.ToString()];
                        TempPData.TimeD = timeList;
                        PData.Add(TempPData);
                    }
                }

            }
        }
        // With no eligible package, CurrentPData and the context keep whatever they held before.
        if (PData.Count >= 1)
        {
            CurrentPData = PData[0];
            BindPurchaseEquipData();
        }
    }

    private void BindPurchaseEquipData()
    {
        string timeStr = CurrentPData.TimeD;
        buyEquipContext.ActivityTime = Tools.GetIapTime(double.Parse(timeStr.Split('&')[0]), double.Parse(timeStr.Split('&')[1]));
        string rewardData = CurrentPData.RewardData;
        buyEquipContext.RMBId = CurrentPData.RMBId;
        buyEquipContext.RMB = CurrentPData.RMB;
        buyEquipContext.RMBLable = buyEquipContext.RMB + DataSingleton<LocalizationMgr>.instance.GetValue("money_type");
        buyEquipContext.Discount = CurrentPData.Discount;
        // The percent sign is stripped and the number scaled back: price 30 with "200%" gives
        // (int)(30 * 200 * 0.01) = 60, shown as the comparison price.
        string rmb = string.Empty + (int)(float.Parse(CurrentPData.RMB) * float.Parse(CurrentPData.Discount.Substring(0, CurrentPData.Discount.Length - 1)) * 0.01f);
        buyEquipContext.OldRMB = rmb;
        buyEquipContext.OldRMBLable = rmb + DataSingleton<LocalizationMgr>.instance.GetValue("money_type");
        // Title keys exist only for ids "10" to "14"; any other id leaves Title unchanged.
        switch (CurrentPData.RMBId)
        {
            case "10":
                buyEquipContext.Title = "label_xshl";
                break;
            case "11":
                buyEquipContext.Title = "label_qnbf";
                break;
            case "12":
                buyEquipContext.Title = "label_yxpy";
                break;
            case "13":
                buyEquipContext.Title = "label_zbjj";
                break;
            case "14":
                buyEquipContext.Title = "label_tzfm";
                break;
        }
        // Rewards are semicolon-separated cid&amount pairs. Existing list items are reused by
        // position and extra ones appended, while empty segments, such as the one after a trailing
        // ';', are skipped.
        for (int i = 0; i < rewardData.Split(';').Length; i++)
        {
            var temPstr = rewardData.Split(';')[i];
            if (!string.IsNullOrEmpty(temPstr))
            {
                BaseItemContext baseItem = null;
                if (buyEquipContext.RewardList.Count > i)
                {
                    baseItem = buyEquipContext.RewardList.GetItem(i);
                }
                else
                {
                    baseItem = new BaseItemContext();
                    buyEquipContext.RewardList.Add(baseItem);
                }
                baseItem.CID = temPstr.Split('&')[0];
                baseItem.Amount = temPstr.Split('&')[1];
                baseItem.press = OnPressItem;
                baseItem.pressUp = OnPressUpItem;
            }
        }
    }

    /// <summary>
    /// Returns false when any purchase record's cid equals ids, and true otherwise, including when
    /// there are no records. The loop does not stop at the first match.
    /// </summary>
    private bool NobuyEquip(string ids)
    {
        bool buyState = true;
        foreach (KeyValuePair<string, Dictionary<string, string>> IapData in DataSingleton<UserIAPMgr>.instance.IdDataDic)
        {
            if (IapData.Value[UserIAPKey.cid.ToString()] == ids)
            {
                buyState = false;
            }
        }
        return buyState;
    }

    private void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    private void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    void Start()
    {

    }

    /// <summary>
    /// Recomputes the remaining-time text every frame from CurrentPData's window string, parsed the
    /// same way as during the scan.
    /// </summary>
    void Update()
    {
        string timeStr = CurrentPData.TimeD;
        buyEquipContext.ActivityTime = Tools.GetIapTime(double.Parse(timeStr.Split('&')[0]), double.Parse(timeStr.Split('&')[1]));
    }
}
