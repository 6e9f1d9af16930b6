/*
 * Drives iOS in-app purchases for the IAPBase factory. Purchase rate-limits taps and asks the
 * server for an order with request "8898". The "OnIOSCallBackGetOrderId" reply stores the order
 * id, then either builds a parameter set for Operator values "3" to "8" or, for "1" and "2",
 * starts the store purchase through IOSInAppPurchase. A store success queues the receipt and
 * starts a coroutine on the factory that polls the server every three seconds, and
 * "OnIOSRequestOrder" replies apply the bought product, drop the order from the queue and restart
 * polling while the status is "0". OnAwake must run first because it subscribes every handler, and
 * requestCount is shared by the poll loop, RequestGoods and the reply handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using MiniJSON;
using Vellatro;
using System.Collections;

public class IAPImp_iOS : IAPBase
{
    /// <summary>
    /// Real time of the last accepted Purchase call; 0 means no purchase has been accepted yet, and
    /// nothing shown sets it back to 0, so every later call goes through the five-second gap check.
    /// </summary>
    public float nowtime;
    public bool isUpdateOrderInfo = false;
    /// <summary>
    /// Number of polls sent in the current loop. RequestUnFinishedOrder stops at 20, so any write
    /// of 20 from elsewhere ends the loop at its next check.
    /// </summary>
    int requestCount;
    /// <summary>
    /// Order ids or receipts waiting for a server result. DelayCheckResult adds each one only once,
    /// and OnIOSRequestOrder removes an entry when the server reply names it.
    /// </summary>
    List<string> orderIdQueue = new List<string>();

    public IAPImp_iOS() : base ()
    {
    }

    public override void OnAwake()
    {
        // Each subscription here must be undone in OnDestroy with the same handler and the same
        // type arguments, or a destroyed instance keeps receiving store events and server replies.
        IOSInAppPurchase.OnPurchaseSuccessEvent += OnPurchaseSuccessEvent;
        Messenger<object>.AddListener("OnIOSCallBackGetOrderId", OnIOSCallBackGetOrderId);
        Messenger<string>.AddListener("RechargeSuccess", RechargeSuccess);
        Messenger<string, int>.AddListener("RequestGoods", RequestGoods);
        Messenger<object>.AddListener("OnIOSRequestOrder", OnIOSRequestOrder);
    }

    public override void OnDestroy()
    {
        IOSInAppPurchase.OnPurchaseSuccessEvent -= OnPurchaseSuccessEvent;
        Messenger<string>.RemoveListener("RechargeSuccess", RechargeSuccess);
        Messenger<object>.RemoveListener("OnIOSCallBackGetOrderId", OnIOSCallBackGetOrderId);
        Messenger<string, int>.RemoveListener("RequestGoods", RequestGoods);
        Messenger<object>.RemoveListener("OnIOSRequestOrder", OnIOSRequestOrder);
    }

    //直接购买
    public override void Purchase(string iapId)
    {
        // The first purchase always goes through, and the time read here is the starting point for
        // the five-second gap below.
        if (nowtime == 0)
        {
			Debuger.Log("-----------------------------Purchase 0-----------------------" + " Iapid: " + iapId);
			nowtime = Time.realtimeSinceStartup;
			RequestOrderId ( iapId );
            return;
        }

        //5s后才可以继续支付
        if (Time.realtimeSinceStartup - nowtime > 5)
        {
            // For example, with nowtime at 100.0, a tap at 104.0 only gets the wait tip, while a
            // tap at 105.5 sends a new order request and moves nowtime to 105.5.
            Debuger.Log("-----------------------------Purchase-----------------------" + " Iapid: " + iapId);
			nowtime = Time.realtimeSinceStartup;
			RequestOrderId ( iapId );
            return;
        }
        // A tap within five seconds of the last accepted one only shows a wait tip and sends
        // nothing to the server.
        MonoSingleton<CommonPageMgr>.instance.BringTextTip("您的订单正在提交当中，请稍后");

    }

	/// <summary>
	/// Nothing is returned here; the order id is handled in OnIOSCallBackGetOrderId, which expects
	/// a "data" map with "orderId" and "productId".
	/// </summary>
	void RequestOrderId(string iapId)
	{
		Dictionary<string, object> dictData = new Dictionary<string, object>();
		dictData.Add("productId", iapId);
		MonoSingleton<HttpRequestControl>.instance.SendRequest ( "8898", dictData,true );
	}

    //处理金币id
    void OnIOSCallBackGetOrderId(object datas)
    {
        Debuger.Log("--------------------------------------------OnIOSCallBackGetOrderId------------------------------------------ : 订单获取成功");
        string iosId = string.Empty;         //金币crm后台的id
        // A reply without both orderId and productId is logged and dropped, so no store purchase
        // starts, and nowtime still blocks new taps for five seconds.
        Dictionary<string, object> dictData = datas as Dictionary<string, object>;
        if (dictData.ContainsKey("data"))
        {
            Dictionary<string, object> dataDict = dictData["data"] as Dictionary<string, object>;
            string orderId = string.Empty; //订单号
            string iapId = string.Empty;
            if (dataDict.ContainsKey("orderId"))
            {
                orderId = dataDict["orderId"].ToString();
            }
            if (dataDict.ContainsKey("productId"))
            {
                iapId = dataDict["productId"].ToString();
            }
            if (string.IsNullOrEmpty(orderId) || string.IsNullOrEmpty(iapId))
            {
                Debuger.Log("OnGetOrderId error,orderId:" + orderId + " iapId:" + iapId);
                return;
            }
            // Kept on the factory so RequestGoods can later send this order id with request "8899"
            // for operators that do not poll by receipt.
            MonoSingleton<IAPFactory>.instance.tempOrderid = orderId;
            // Operators "3" to "8" get their own parameter set in OnIOSGetOrderId. The store call
            // further down runs only for "1" and "2", and any other Operator value does neither.
            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "3" || MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "4" || MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "5" || MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "6" || MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "7" || MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "8")
            {
                OnIOSGetOrderId(orderId, iapId);
                Debug.Log("--------11111-------orderId=" + orderId + ";iapId=" + iapId + ";AssetBundleLoadMgr.instance.serverSetting.Operator=" + MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator);
            }

            // Clears the poll count left over from an earlier order before the new purchase
            // starts.
            requestCount = 0;
            Debuger.Log("--------------------------------------------OnIOSCallBackGetOrderId------------------------------------------ : 拉起sdk购买");
            iosId = DataSingleton<IAPMgr>.instance.getIosId(iapId);
			///检测发现money参数为0.00总是导致IOS游戏失败，导致应用商店无法审核通过
			string price = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.price)+".00";
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("cp_order_id", orderId);
            values.Add("roleid", DataSingleton<UserMgr>.instance.GetValue(UserKey.uid));
            values.Add("rolename", DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname));
            values.Add("serverid", MonoSingleton<ServiceManager>.instance.currentServiceData.id);
            values.Add("money", price);
            values.Add("gold", DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.diamond) + "钻石");
			values.Add("productid", iosId);
            values.Add("product_name", DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.name));
            values.Add("ext", "NoInformation");
            values.Add("test", ((int)DataSingleton<ConstantMgr>.instance.GetValue("iosSdK_ServiceType")).ToString());
            string jsonData = MiniJSON.Json.Serialize(values);
            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "1" || MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "2")
            {
                // Only the iOS product id is passed to the store; the JSON built above is written
                // to the log.
                MonoSingleton<IOSInAppPurchase>.instance.Purchase(iosId);
                Debug.Log("----OnIOSCallBackGetOrderId----dics=" + jsonData);
            }
        }
    }

    //获取订单号结果
    void OnIOSGetOrderId(string orderId, string iapId)
    {
        // Each Operator value gets its own keys and formats. Operators "3", "6" and "7" also show
        // the waiting page with "1", and "5" chooses a charge path from the IapppayState constant.
        Debuger.Log("OnIOSGetOrderId is in");
        string channel = string.Empty;
        string level = DataSingleton<UserMgr>.instance.GetLevel().ToString();
        string gold = DataSingleton<UserMgr>.instance.GetDiam().ToString();
        channel = MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.ios_ChannelId;
        string price = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.price);
        string gold_income = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.diamond);
        string gold_free = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.firstGet);
        string general_server = MonoSingleton<ServiceManager>.instance.currentServiceData.id;
        string general_serverName = MonoSingleton<ServiceManager>.instance.currentServiceData.name;
        string product_name = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.name);
        string productIOSId = DataSingleton<IAPMgr>.instance.getIosId(iapId);
        //贝聊支付传参
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "3")
        {
            // Multiplies the price by 100, so a price of "6" gives 600, sent as "600". float.Parse
            // throws if the configured price is not a number.
            float result = float.Parse(price) * 100;
            Dictionary<string, object> cx_valDict = new Dictionary<string, object>();
            cx_valDict.Add("serverId", general_server);
            cx_valDict.Add("serverName", general_serverName);
            cx_valDict.Add("productName", product_name);
            cx_valDict.Add("productID", productIOSId);
            cx_valDict.Add("amount", result.ToString());
            cx_valDict.Add("moneyType", "MONEY_TYPE_RMB");
            cx_valDict.Add("exchangeRate", 10);//比例xx:1
            cx_valDict.Add("roleId", DataSingleton<UserMgr>.instance.GetValue(UserKey.uid));
            cx_valDict.Add("roleName", DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname));
            cx_valDict.Add("roleLevel", level);
            cx_valDict.Add("vipLevel", DataSingleton<VipMgr>.instance.VipLevel());
            cx_valDict.Add("union", String.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString()))? "暂无战队" : DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString()));
            cx_valDict.Add("balance", string.Empty);
            cx_valDict.Add("extInfo", orderId);
            cx_valDict.Add("otherParams", null);
            string jsonData = Json.Serialize(cx_valDict);
            Debuger.Log("------------------------OnIOSGetOrderId --------------------- : xqDatas=" + jsonData);
		// The "1" shown here is paired with the "0" that RechargeSuccess and the status replies in
		// OnIOSRequestOrder pass to hide the page again.
		MonoSingleton<IOSInAppPurchase>.instance.OnBringWaitingPage("1");
		}
        //触乐支付传参
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "4")
        {
            Dictionary<string, object> cx_valDict = new Dictionary<string, object>();
            cx_valDict.Add("rmb", price);
            cx_valDict.Add("productID", productIOSId);
            cx_valDict.Add("name", product_name);
            cx_valDict.Add("charid", DataSingleton<UserMgr>.instance.GetValue(UserKey.uid));
            cx_valDict.Add("serverid", general_server);
            cx_valDict.Add("info", MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.ios_ChannelId);
            cx_valDict.Add("cporderid", orderId);
            string jsonData = Json.Serialize(cx_valDict);
            Debuger.Log("------------------------OnIOSGetOrderId --------------------- : cxDatas=" + jsonData);
        }
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "6")
        {
            Dictionary<string, object> cx_valDict = new Dictionary<string, object>();
            cx_valDict.Add("paramPrice", price);
            cx_valDict.Add("BillTitle", product_name);
            cx_valDict.Add("RoleId", DataSingleton<UserMgr>.instance.GetValue(UserKey.uid));
            cx_valDict.Add("ZoneId", general_server);
            cx_valDict.Add("BillNo", orderId);
            string jsonData = Json.Serialize(cx_valDict);
            Debuger.Log("------------------------OnIOSGetOrderId --------------------- : cxDatas=" + jsonData);
            MonoSingleton<IOSInAppPurchase>.instance.OnBringWaitingPage("1");
        }
        //Madhouse支付传参
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "7")
        {
            Dictionary<string, object> xq_valDict = new Dictionary<string, object>();
            xq_valDict.Add("price", price);//金额，元

            xq_valDict.Add("subject", product_name);
            xq_valDict.Add("serverId", general_server);
            xq_valDict.Add("serverName", general_serverName);
            xq_valDict.Add("payID", MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Paid);
            // Server id and order id are joined with "&", so server "12" and order "A9" give
            // "12&A9".
            xq_valDict.Add("orderId", general_server + "&" + orderId);//cp订单号


            string jsonData = Json.Serialize(xq_valDict);
            Debuger.Log("------------------------OnIOSGetOrderId --------------------- : cxDatas=" + jsonData);
            MonoSingleton<IOSInAppPurchase>.instance.OnBringWaitingPage("1");
        }
        //乐糖光年
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "8")
        {
            //8 乐糖光年
            Dictionary<string, object> cx_valDict = new Dictionary<string, object>();
            // The price times 100 as text, so "30" becomes "3000".
            cx_valDict.Add("OrderAtm", (float.Parse(price) * 100).ToString());
            cx_valDict.Add("OrderName", product_name);
            cx_valDict.Add("AppPayProductId", productIOSId);
            // Server id and order id are joined with a comma, so server "12" and order "A9" give
            // "12,A9".
            cx_valDict.Add("OrderDetail", general_server + "," + orderId);
            string jsonData = Json.Serialize(cx_valDict);
            Debuger.Log("------------------------OnIOSGetOrderId --------------------- :乐糖光年 LTGNDatas=" + jsonData);
        }
        //爱贝支付状态
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "5")
        {
            string iapppayState = DataSingleton<ConstantMgr>.instance._GetValueByPropertyName("IapppayState", ConstantKey.values);
            Debuger.Log("iapppayState : " + iapppayState);

            // Products "15", "16" and "17" can only go to IapppayChargeDown, under state "2" or
            // "3"; under state "1" nothing happens for them.
            if (iapId == "15" || iapId == "16" || iapId == "17")
            {
                if (iapppayState == "2" || iapppayState == "3")
                {
                    IapppayChargeDown(orderId, iapId);
                }
            }
            else
            {
                if (iapppayState == "1")
                {
                    AppleChargeDown(orderId, iapId);
                }
                if (iapppayState == "2")
                {
                    IapppayChargeDown(orderId, iapId);
                }
                if (iapppayState == "3")
                {
                    // State "3" opens a page instead of charging directly.
                    MonoSingleton<CommonPageMgr>.instance.BringPageIapppay(true);
                }
            }
        }

        Debuger.Log("OnIOSGetOrderId is finished");
    }

    //支付成功
    void RechargeSuccess(string orderId)
    {
        // Marks the store purchase as done, hides the waiting page and resets the poll count. It
        // then collects level and diamond values for the log and stops TimeManager's requests
        // last.
        MonoSingleton<IOSInAppPurchase>.instance.isBuySuccess = true;
        Debuger.Log("------------------------------RechargeSuccess------------------------------ 取消遮罩 ");
		MonoSingleton<IOSInAppPurchase>.instance.OnBringWaitingPage ("0");
        requestCount = 0;
        Debuger.Log("------------------------------RechargeSuccess------------------------------ transactionId :  " + orderId);
		string transactionId = orderId;
        string level = DataSingleton<UserMgr>.instance.GetLevel().ToString();
        string gold = DataSingleton<UserMgr>.instance.GetDiam().ToString();
        // The diamond values come from the factory's iapId field, not from the orderId passed in.
        string gold_income = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(MonoSingleton<IAPFactory>.instance.iapId, IAPKey.diamond);
        string gold_free = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(MonoSingleton<IAPFactory>.instance.iapId, IAPKey.firstGet);
        Dictionary<string, object> entryGameDict = new Dictionary<string, object>();
        entryGameDict.Add("orderID", transactionId);
        entryGameDict.Add("level", level);
        entryGameDict.Add("gold", gold);
        entryGameDict.Add("incomegold", gold_income);
        entryGameDict.Add("freegold", gold_free);
        Debuger.Log("------------------------------RechargeSuccess------------------------------ orderID :  " + transactionId + "   level : " +
            level + "   gold : " + gold + "   incomegold : " + gold_income + "   freegold : " + gold_free);
        string jsonData = Json.Serialize(entryGameDict);
		MonoSingleton<TimeManager>.instance.StopRequest();
    }

    //go : orderId
    void OnPurchaseSuccessEvent(string receipt)
    {
        Debuger.Log("------------------------------OnPurchaseSuccessEvent------------------------------"+"receipt="+receipt);
        // The store's receipt string is used as the order key. An empty receipt is only logged, so
        // nothing is polled for it.
        string orderId = receipt;
        if (!string.IsNullOrEmpty(orderId))
        {
            Debuger.Log("OnPurchaseSuccessEvent 正常获取货物");
            DelayCheckResult(orderId);
        }
        else
        {
            Debuger.Log("OnPurchaseSuccessEvent 缓存orderid为空");
        }
    }

    //第一次先延时3秒，之后每次3秒
    void DelayCheckResult(string orderId = "")
    {
        Debuger.Log("-----------------------------------------DelayCheckResult----------------------------------------");
        // An empty id is not queued but still restarts polling, and an id already in the queue is
        // not added twice.
        if (!string.IsNullOrEmpty(orderId) && !orderIdQueue.Contains(orderId))
        {
            orderIdQueue.Add(orderId);
        }
        // Each call gives the loop a fresh budget of 20 polls. StopAllCoroutines ends any
        // coroutine already running on the factory, including a poll loop for another order.
        requestCount = 0;
        factory.StopAllCoroutines();
        factory.StartCoroutine(RequestUnFinishedOrder(orderId));

    }

    private IEnumerator RequestUnFinishedOrder(string orderId)
    {
        // Waits frame by frame until UserMgr exists and its CanSend8998 flag is set; only then
        // does the first three-second delay start.
        while ((DataSingleton<UserMgr>.IsExist() && !DataSingleton<UserMgr>.instance.CanSend8998) || !DataSingleton<UserMgr>.IsExist())
        {
            yield return null;
        }

        yield return new WaitForSeconds(3.0f);
        while (requestCount < 20)
        {
            // For Operator "1" or "2", the receipt is sent once with request "8888", and the count
            // jumps to 20 to end the loop. Other operators send "8998" with platform "ios" every
            // three seconds, up to 20 times, so the last poll goes out about 60 seconds after the
            // first.
            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "1" || MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "2")
            {
                Dictionary<string, object> requestDic = new Dictionary<string, object>();
                requestDic.Add("receipt", orderId);
                Debuger.Log("--------------------------RequestGoods 8888 发送轮循-----------------------------data=" + Json.Serialize(requestDic));
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8888", requestDic, true);
                requestCount = 20;
            }
            else
            {
                string platfrom = "ios";
                Dictionary<string, object> requestDic = new Dictionary<string, object>();
                requestDic.Add("platform", platfrom);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8998", requestDic, true);
                Debuger.Log("--------------------------RequestGoods  发送轮循-----------------------------data=" + Json.Serialize(requestDic) + ";requestCount=" + requestCount);
                requestCount++;
            }
            yield return new WaitForSeconds(3.0f);
        }
    }

    //go : orderId
    void RequestGoods(string orderId, int opcode)
    {
        // Setting the count to 20 ends a running poll loop, because this request replaces it. That
        // happens even when the UserMgr check below returns without sending anything.
        requestCount = 20;
		Debuger.Log("--------------------------RequestGoods-----------------------------");
        if ((DataSingleton<UserMgr>.IsExist() && !DataSingleton<UserMgr>.instance.CanSend8998) || !DataSingleton<UserMgr>.IsExist())
        {
			return;
        }
        Dictionary<string, object> dictData = new Dictionary<string, object>();
		if(MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "1" || MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "2")
		{
			dictData.Add("receipt", orderId);
			Debuger.Log("--------------------------RequestGoods  发送轮循-----------------------------data="+Json.Serialize(dictData));
			MonoSingleton<HttpRequestControl>.instance.SendRequest("8888", dictData, true);
		}
        else
        {
			// The order id comes from tempOrderid, the one last stored by OnIOSCallBackGetOrderId,
			// not from the orderId argument.
			dictData.Add("orderId", MonoSingleton<IAPFactory>.instance.tempOrderid);
			dictData.Add("opcode", 0.ToString());//目前8899目前只传给服务器0,需要检查这个参数的话，服务器也要改
			dictData.Add("channel", MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.ios_ChannelId);
			MonoSingleton<HttpRequestControl>.instance.SendRequest("8899", dictData, true);
        }
    }


    public void VerifiedPurchase(string transactionId)
    {
        Debuger.Log("------------------------------VerifiedPurchase------------------------------ transactionId :  " + transactionId);
    }

    public void IapppayChargeDown(string orderId, string iapId)
    {
        Debuger.Log("Iapppay支付");
    }

    /// <summary>
    /// Runs when Operator is "5" and IapppayState is "1" for a product other than "15" to "17". It
    /// starts the store purchase with the mapped iOS product id.
    /// </summary>
    public void AppleChargeDown(string orderId, string iapId)
    {
        Debuger.Log("苹果支付");
        string iosId = DataSingleton<IAPMgr>.instance.getIosId(iapId);
        Debuger.Log("AppleChargeDown : " + iosId);
        MonoSingleton<IOSInAppPurchase>.instance.Purchase(iosId);
    }

    void OnIOSRequestOrder(object datas)
    {
        Debuger.Log("----------------------------------OnIOSRequestOrder--------------------------------");
        // A "product" entry is applied to UserIAPMgr, a named orderId leaves the queue, and the
        // status then decides whether polling restarts or the waiting page closes.
        Dictionary<string, object> dictData = datas as Dictionary<string, object>;
        if (dictData.ContainsKey("data"))
        {
            Debuger.Log("----------------------------------OnIOSRequestOrder   have data--------------------------------");
            Dictionary<string, object> dataDict = dictData["data"] as Dictionary<string, object>;
            if (dataDict.ContainsKey("product")) //订单生效返回
            {
                Dictionary<string, object> productDict = dataDict["product"] as Dictionary<string, object>;
                //正常购买
                DataSingleton<UserIAPMgr>.instance.ApplyOneData(productDict);
                Debuger.Log("UserIAPMgr---------OnIOSRequestOrderios轮询回调方法  allData=" + Json.Serialize(DataSingleton<UserIAPMgr>.instance.IdDataDic));
            }
            string orderId = string.Empty;
            if (dataDict.ContainsKey("orderId"))
            {
                orderId = dataDict["orderId"].ToString();
                if (orderIdQueue.Contains(orderId))
                {
                    orderIdQueue.Remove(orderId);
                }
            }

            string status = string.Empty;
            if (dataDict.ContainsKey("status"))
            {
                status = dataDict["status"].ToString();
                //0为审核中需要轮询
                if (status == "0")
                {
                    Debuger.Log("----------------------------------DelayCheckResult  status = 0  --------------------------------");
                    // DelayCheckResult resets the count to 0, so the count is saved and restored
                    // around it. Repeated "0" replies therefore share one budget of 20 polls
                    // instead of starting over each time.
                    int sentCount = requestCount;
                    DelayCheckResult(orderId);
                    requestCount = sentCount;
                }
                // Both "-1" and "1" only hide the waiting page, because the queue was already
                // updated above.
                if (status == "-1")     //失败的时候
                {
                    MonoSingleton<IOSInAppPurchase>.instance.OnBringWaitingPage("0");
                }
                if (status == "1")     //支付成功的时候
                {
                    MonoSingleton<IOSInAppPurchase>.instance.OnBringWaitingPage("0");
                }
            }
        }
    }
}
