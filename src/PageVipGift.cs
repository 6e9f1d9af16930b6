/*
 * Builds the VIP gift package list shown in a scrolling page: one entry per VIP level from 1 to
 * VipMgr's maximum, each with its purchase state, price and reward items read from VIP config.
 * OnAwake creates the shared context and subscribes to purchase messages. Each bring-in and each
 * OnBuyVipPackage message rebuilds the whole list, sorts it and hands it to a coroutine that
 * copies it into Context.Items. An OnBuyIAP message only refreshes the VIP red point.
 */
using System.Collections.Generic;
using System.Linq;

public class PageVipGift : ChildTweenPage
{
    public UIScrollView scroll;

    private PageVipGiftContext Context;

    public override void OnAwake()
    {
        Messenger.AddListener("OnBuyVipPackage", OnBuyVipPackage);
        Context = new PageVipGiftContext();
        itemData.SetContext(Context);
        Messenger.AddListener("OnBuyIAP", OnBuyIAP);
    }

    /// <summary>
    /// Unsubscribes both handlers added in OnAwake so the messenger keeps no reference to a
    /// destroyed page.
    /// </summary>
    private void OnDestroy()
    {
        Messenger.RemoveListener("OnBuyVipPackage", OnBuyVipPackage);
        Messenger.RemoveListener("OnBuyIAP", OnBuyIAP);
    }

    private void OnBuyIAP()
    {
        DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_vip", DataSingleton<UserMgr>.instance.HaveVipGiftRedPoint());
    }

    public override void OnPreBringIn()
    {
        base.OnPreBringIn();
        scroll.ResetPosition();
        RefreshGiftData();
    }

    void RefreshGiftData()
    {
        List<VipGiftItem> li = new List<VipGiftItem>();

        for (int i = 0; i < DataSingleton<VipMgr>.instance.GetMaxVip(); i++)
        {
            VipGiftItem item = new VipGiftItem();
            var buyVipPackage = DataSingleton<UserMgr>.instance.GetBuyVipPackageState();

            item.PowerCurrentVip = i + 1;
            item.PowerDescript = DataSingleton<LocalizationMgr>.instance.GetValue("Vip{0}礼包", item.PowerCurrentVip);
            item.PowerSprite = "vip05";
            item.VipCanBuy = DataSingleton<LocalizationMgr>.instance.GetValue("Vip{0}可购买", item.PowerCurrentVip);
            // Bought takes priority over level: a package already in the bought list gets 0 even
            // when its level is reached. Otherwise it gets 2 when the player's VIP level is at or
            // above it, else 1.
            if (buyVipPackage.Contains(item.PowerCurrentVip))
            {
                item.HasBuyVipPackage = 0;
            }
            else if (item.PowerCurrentVip <= DataSingleton<VipMgr>.instance.VipLevel())
            {
                item.HasBuyVipPackage = 2;
            }
            else
            {
                item.HasBuyVipPackage = 1;
            }

            item.PackagePrice = int.Parse(DataSingleton<VipMgr>.instance._GetValueByPropertyName(item.PowerCurrentVip.ToString(), VipKey.vipPackagePrice.ToString()));

            string vipPackage = DataSingleton<VipMgr>.instance._GetValueByPropertyName(item.PowerCurrentVip.ToString(), VipKey.vipPackage.ToString());
            // Config text is 'id&count' pairs joined by ';', so '101&5;102&3' yields two reward
            // items: CID 101 with amount 5 and CID 102 with amount 3. A pair without '&' throws on
            // the [1] index.
            string[] packArray = vipPackage.Split(new char[] { ';' });

            List<BaseItemContext> items = new List<BaseItemContext>();
            for (int j = 0; j < packArray.Length; j++)
            {
                string pack = packArray[j];
                string itemID = pack.Split(new char[] { '&' })[0];
                string num = pack.Split(new char[] { '&' })[1];
                BaseItemContext itemCtx = new BaseItemContext();
                itemCtx.CID = itemID;
                itemCtx.IsShow = true;
                itemCtx.Amount = num;
                itemCtx.press = (innerBic) =>
                {
                    string equipId = innerBic.CID + string.Empty;
                    MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, equipId);
                };
                items.Add(itemCtx);
            }
            Tools.CopyContextList(items, item.RewardItems);

            li.Add(item);
        }

        li.Sort(Compare);

        StartCoroutine(Tools.DelayCopyContextList(li, Context.Items));
    }

    private int Compare(VipGiftItem vgi1, VipGiftItem vgi2)
    {
        // Sorts by state descending, then by VIP level ascending; e.g. buyable VIP1, buyable VIP3,
        // unreached VIP4, then bought VIP2.
        if (vgi1.HasBuyVipPackage < vgi2.HasBuyVipPackage)
            return 1;
        else if (vgi1.HasBuyVipPackage> vgi2.HasBuyVipPackage)
            return -1;
        else
        {
            if (vgi1.PowerCurrentVip < vgi2.PowerCurrentVip)
                return -1;
            else if (vgi1.PowerCurrentVip > vgi2.PowerCurrentVip)
                return 1;
        }
        return 0;
    }

    void OnBuyVipPackage()
    {
        RefreshGiftData();
    }
}
