/*
 * Drives the points store page, which lists entries priced in points and three ways to earn
 * points. Awake builds the earning rows from draw config rows 1 to 3. It subscribes to
 * "GetIntegralStoreData" for the full listing and to "UpdateStoreIntegralNum" for a new balance
 * alone. The listing handler reuses item contexts by position and appends new ones when the
 * listing is longer. Request "8907" reloads the listing when Update finds the refresh point
 * reached, and when a higher page closes, unless that page is the get-info or item-info page.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageIntegralStore : TweenPage
{

    private PageIntegralStoreContext context;

    /// <summary>
    /// Server time of the last listing, checked in Update to trigger a reload.
    /// </summary>
    private long getdataTime;
    public UIScrollView scroll;
    float lastRefreshTime;
    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageIntegralStore = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageIntegralStoreCtx;
        context.GetInfos.Clear();
        for (int i = 1; i < 4; i++)
        {
            IntegralLuckyGetItem itemInfo = new IntegralLuckyGetItem();
            itemInfo.GetTip = DataSingleton<LocalizationMgr>.instance.GetValue("可获得1积分");
            if (i==1)
            {
                itemInfo.Tip = DataSingleton<LocalizationMgr>.instance.GetValue("消耗{0}钻石",DataSingleton<IntegralDrawMgr>.instance._GetValueByPropertyName((i)+(string.Empty),IntegralDrawKey.number));
            }
            else if(i == 2)
            {
                itemInfo.Tip = DataSingleton<LocalizationMgr>.instance.GetValue("消耗{0}体力",DataSingleton<IntegralDrawMgr>.instance._GetValueByPropertyName((i)+(string.Empty),IntegralDrawKey.number));
            }
            else if ( i== 3)
            {
                itemInfo.Tip = DataSingleton<LocalizationMgr>.instance.GetValue("参与竞技场");

            }
            itemInfo.getInfo = DataSingleton<IntegralDrawMgr>.instance._GetValueByPropertyName((i)+(string.Empty),IntegralDrawKey.dropguide);
            context.GetInfos.Add(itemInfo);
        }
        Messenger<Dictionary<string, object>>.AddListener("GetIntegralStoreData", GetIntegralStoreData);
        Messenger<string>.AddListener("UpdateStoreIntegralNum", UpdateStoreIntegralNum);
    }

    protected void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("GetIntegralStoreData", GetIntegralStoreData);
        Messenger<string>.RemoveListener("UpdateStoreIntegralNum", UpdateStoreIntegralNum);
    }

    void UpdateStoreIntegralNum(string num)
    {
        // Only the label changes; the IsEnough flags keep their values until UpdatePrice runs.
        context.IntegralNum = num;
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        scroll.ResetPosition();
    }

    void GetIntegralStoreData(Dictionary<string,object> dic)
    {
        // Set first because each item's affordability below parses this value, so it must be an
        // integer string.
        context.IntegralNum = dic["points"].ToString();

        context.OpenTime = DataSingleton<LocalizationMgr>.instance.GetValue(
           "活动时间：{0}",
               Tools.GetActivityTime(dic["startTime"].ToString(),dic["endTime"].ToString()));
        getdataTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime;
        List<object> itemList = dic["items"] as List<object>;
        for (int i = 0; i < itemList.Count; i++)
        {
            Dictionary<string, object> itemCtx = itemList[i] as Dictionary<string, object>;
            string id = itemCtx["id"].ToString();
            IntegralStoreItem integralStoreItem = null;
            // Contexts at existing positions are reused, and new ones are appended.
            if (i < context.Items.Count)
            {
                integralStoreItem = context.Items.GetItem(i);
            }
            else
            {
                integralStoreItem = new IntegralStoreItem();
                context.Items.Add(integralStoreItem);
            }
            integralStoreItem.IsShow = true;
            string cid = itemCtx["item"].ToString();
            integralStoreItem.id = int.Parse(id);
            integralStoreItem.CID = cid;
            integralStoreItem.IsEquipOrProp = Tools.GetDataIdType(cid,false) == DataIdType.Equip;
            integralStoreItem.NowHave = "0";
            // Entry id "0" skips the owned lookup and keeps NowHave at "0".
            if (id != "0")
            {
                // Props show the owned count and money shows the user field named in the resources
                // table. Equipment fills attribute lists instead and keeps NowHave at "0".
                if (Tools.GetDataIdType(cid,false) == DataIdType.Prop)
                {
                    integralStoreItem.NowHave = DataSingleton<UserMgr>.instance.GetItemCtn(cid) + string.Empty;
                }
                else if (Tools.GetDataIdType(cid,false) == DataIdType.Equip)
                {
                    Dictionary<string, string> newCtx = DataSingleton<EquipMgr>.instance.GetValuesById(cid);
                    DataSingleton<UserEquipMgr>.instance.SetEquipAttrs(cid, newCtx, integralStoreItem.AttrValues, integralStoreItem.RateAttriCollection);
                }
                else if (Tools.GetDataIdType(cid,false) == DataIdType.Money)
                {
                    integralStoreItem.NowHave = DataSingleton<UserMgr>.instance.GetValue(DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(cid, ResourcesKey.userField + (string.Empty)));
                }
            }
            integralStoreItem.IsEnough = true;
            // The sale field is split on '&' into resource and price; for example, "3&200" gives
            // price 200 and the icon of resource "3".
            string[] icon = DataSingleton<StoreMgr>.instance._GetValueByPropertyName(id, StoreKey.sale.ToString()).Split('&');
            integralStoreItem.price = int.Parse(icon[1]);
            integralStoreItem.PriceTex = DataSingleton<LocalizationMgr>.instance.GetValue("{0}积分", integralStoreItem.price);
            int ownedPoints = int.Parse(context.IntegralNum);
            // An item is affordable when points are at least its price; for example, 150 points
            // against 200 marks it not enough.
            if (ownedPoints < integralStoreItem.price)
            {
                integralStoreItem.IsEnough = false;
            }
            integralStoreItem.PriceTypeIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(icon[0], ResourcesKey.icon.ToString());
            integralStoreItem.StoreItemState = int.Parse(itemCtx["buy"].ToString());
            // Bought entries show amount 0, and the name label carries the same amount.
            integralStoreItem.Amount = integralStoreItem.StoreItemState == (int)StoreItemState.bought ? "0" : itemCtx["num"].ToString();
            integralStoreItem.NameTex = integralStoreItem.Name + "X" + integralStoreItem.Amount;
        }
    }

    /// <summary>
    /// Recomputes IsEnough for every listed item against the current balance, without reloading the
    /// listing.
    /// </summary>
    public void UpdatePrice()
    {
        for (int i = 0; i < context.Items.Count; i++)
        {
            IntegralStoreItem integralStoreItem = context.Items.GetItem(i);
            integralStoreItem.IsEnough = true;
            int ownedPoints = int.Parse(context.IntegralNum);
            if (ownedPoints < integralStoreItem.price)
            {
                integralStoreItem.IsEnough = false;
            }
        }
    }

    void Update()
    {
        if (!IsShow)
        {
            return;
        }

        // Checked once per real second, and only while the page is shown.
        if (Time.realtimeSinceStartup - lastRefreshTime > 1)
        {
            lastRefreshTime = Time.realtimeSinceStartup;

            if (Tools.RefreshTimePoint(getdataTime, 0))
            {
                getdataTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime;
                Dictionary<string, object> ctx = new Dictionary<string, object>();
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8907", ctx);
            }
        }
    }

    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);

        // Closing the get-info or item-info page returns here without a reload.
        if (higherPage is PageNewGetInfo || higherPage is PageStoreItemInfo)
        {
            return;
        }

        Dictionary<string, object> ctx = new Dictionary<string, object>();
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8907", ctx);
    }

    public override bool OnClickMask()
    {
        return false;
    }

    public override void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageIntegralStore(false);
    }
}
