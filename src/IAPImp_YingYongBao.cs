/*
 * Handles purchases through the YingYongBao SDK for the IAPBase factory. Purchase refuses while
 * any order id is queued, and otherwise asks the server for an order with request "8898"; the
 * "OnYingYongBaoGetOrderId" reply fills a YingYongBaoIAPInfo and hands it to YingYongBaoManager.
 * The SDK's IAPEvent callback stores the user's credentials in userInfo and queues the order id. A
 * coroutine on the factory then waits three seconds and sends request "8999" for the oldest queued
 * order with those credentials. "OnYingYongBaoRequestOrder" replies apply the product and rewards,
 * drop the order from the queue, and restart the check while the status is "0" or while orders
 * remain and no status is given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using YingYongBao;

/// <summary>
/// 应用宝支付
/// </summary>
public class IAPImp_YingYongBao : IAPBase
{
    /// <summary>
    /// Filled only by IAPEvent and read by CheckOrder, so a check made before the first IAPEvent
    /// sends whatever the new object holds.
    /// </summary>
    YingYongBaoUserInfo userInfo = new YingYongBaoUserInfo();
    /// <summary>
    /// Orders waiting for a final result. While the list is not empty, Purchase blocks new orders.
    /// </summary>
    List<string> orderIdQueue = new List<string>();

    public IAPImp_YingYongBao() : base()
    {

    }

    public override void OnAwake()
    {
        YingYongBaoCallback.IAPEvent += IAPEvent;
        Messenger<object>.AddListener("OnYingYongBaoGetOrderId", OnYingYongBaoGetOrderId);
        Messenger<object>.AddListener("OnYingYongBaoRequestOrder", OnYingYongBaoRequestOrder);
    }

    public override void OnDestroy()
    {
		YingYongBaoCallback.IAPEvent -= IAPEvent;
		Messenger<object>.RemoveListener("OnYingYongBaoGetOrderId", OnYingYongBaoGetOrderId);
        Messenger<object>.RemoveListener("OnYingYongBaoRequestOrder", OnYingYongBaoRequestOrder);
    }

    public override void Purchase(string iapId)
    {
        // Only one order at a time: a queued id from an earlier purchase blocks this one until a
        // server reply removes it.
        if (orderIdQueue.Count > 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("您有一笔订单正在处理中，请勿重复下单!"));
            return;
        }

        RequestOrderId(iapId);
    }

    void IAPEvent(string data)
    {
        // Every key is read with the dictionary indexer, so a callback missing any of them throws
        // KeyNotFoundException before the order is queued. "platform" must also parse as an
        // integer.
        Dictionary<string, object> dict = Json.Deserialize(data) as Dictionary<string, object>;
        userInfo.platform = int.Parse(dict["platform"].ToString());
        userInfo.openId = dict["openId"].ToString();
        userInfo.openKey = dict["openKey"].ToString();
        userInfo.appId = dict["appId"].ToString();
        userInfo.pf = dict["pf"].ToString();
        userInfo.pfKey = dict["pfKey"].ToString();

        string orderId = dict["orderId"].ToString();
        Debuger.Log("Pay : Orderid   " + userInfo.openId);
        Debuger.Log("Pay:   IAPEvent 1");
        Debuger.Log("Pay:   IAPEvent 2");

        // Queues the order and starts the delayed server check.
        DelayCheckResult(orderId);
    }

    //向服务器发起请求获取订单号
    void RequestOrderId(string iapId)
    {
        Dictionary<string, object> dictData = new Dictionary<string, object>();
        dictData.Add("productId", iapId);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8898", dictData, true);
    }
    //处理获取订单号请求
    void OnYingYongBaoGetOrderId(object datas)
    {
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
            if(dataDict.ContainsKey("productId"))
            {
                iapId = dataDict["productId"].ToString();
            }
            if (string.IsNullOrEmpty(orderId) || string.IsNullOrEmpty(iapId))
            {
                Debuger.Log("OnGetOrderId error,orderId:" + orderId + " iapId:" + iapId);
                return;
            }
            // desc and productDesc both take the product's descript value, and price is the
            // configured string unchanged.
            YingYongBaoIAPInfo iapInfo = new YingYongBaoIAPInfo();
            iapInfo.productName = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.name.ToString());
            iapInfo.desc = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.descript.ToString());
            iapInfo.productDesc = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.descript.ToString());
            iapInfo.exchangeRatio = "1";
            iapInfo.orderId = orderId;
            iapInfo.roleId = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString());
            iapInfo.roleName = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname.ToString());
            iapInfo.grade = DataSingleton<UserMgr>.instance.GetLevel().ToString();
            iapInfo.subject = DataSingleton<LocalizationMgr>.instance.GetValue("反派大联盟");
            iapInfo.serverId = MonoSingleton<ServiceManager>.instance.currentServiceData.id;
            iapInfo.serverName = MonoSingleton<ServiceManager>.instance.currentServiceData.name;
            iapInfo.goodsCount = iapId;
            iapInfo.notifyUrl = string.Empty;
            iapInfo.extraInfo = string.Empty;
            iapInfo.price = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.price);

            string channel = "200";//商城渠道
            string pid = string.Empty;//子渠道固定为空，或者为自定义维度
            string currency = "CNY";//货币类型，固定为人民币
            string money = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.price);//充值金额，注意这里金额单位为人民币，且不包含任何活动信息
            string incomeGold = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.diamond);//付费钻石
            string freeGold = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.firstGet);//赠送钻石
            Dictionary<string, object> dictValues = new Dictionary<string, object>();
            dictValues.Add("orderId", orderId);
            dictValues.Add("channel", channel);
            dictValues.Add("pid", pid);
            dictValues.Add("currency", currency);
            dictValues.Add("money", money);
            dictValues.Add("incomeGold", incomeGold);
            dictValues.Add("freeGold", freeGold);
            string json = MiniJSON.Json.Serialize(dictValues);

            // Only iapInfo is passed to the SDK; the dictValues JSON above is not passed on.
            MonoSingleton<YingYongBaoManager>.instance.Purchase(iapInfo);
        }
    }

    /// <summary>
    /// 第一次先延时3秒，之后每次3秒
    /// </summary>
    /// <param name="orderId"></param>
    void DelayCheckResult(string orderId = "")
    {
        Debuger.Log("Pay:   DelayCheckResult 1" + orderId);
        if (!string.IsNullOrEmpty(orderId) && !orderIdQueue.Contains(orderId))
        {
            Debuger.Log("Pay:   ADD 1" + orderId);
            orderIdQueue.Add(orderId);
        }
        // Stopping coroutines on the factory first means only one delayed check is running at a
        // time.
        factory.StopAllCoroutines();
        factory.StartCoroutine(YieldReqeustResult());
        
    }


    IEnumerator YieldReqeustResult()
    {
        
        Debuger.Log("Pay:   DelayCheckResult 2");
        // Counts three seconds of real time frame by frame, so Time.timeScale does not stretch or
        // shorten the wait.
        float beginTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - beginTime < 3)
        {
            yield return null;
        }


        // Only the oldest queued order is checked, with opcode 2, whatever id started this wait.
        if (orderIdQueue.Count > 0)
        {
            Debuger.Log("Pay:   DelayCheckResult 3");
            Debuger.Log("Pay:   orderid 0 : " + orderIdQueue[0]);
            CheckOrder(orderIdQueue[0], 2);
        }
         
        
    }

    void CheckOrder(string orderId, int opcode)
    {
        // An empty id sends nothing, and no further check is scheduled from here.
        if (string.IsNullOrEmpty(orderId))
        {
            Debuger.Log(" oder id is null Return!!!!!!!");
            return;
        }

        Dictionary<string, object> dictData = new Dictionary<string, object>();
        Dictionary<string, object> ydata = new Dictionary<string, object>();
        dictData.Add("orderId", orderId);
        dictData.Add("opcode", opcode);
        dictData.Add("openId", userInfo.openId);
        dictData.Add("openKey", userInfo.openKey);
        dictData.Add("pf", userInfo.pf);
        dictData.Add("pfKey",userInfo.pfKey);
        // platform is sent as the int parsed in IAPEvent.
        dictData.Add("platform", userInfo.platform);
        
        Debuger.Log("Pay:   CheckOrder 1  :   " + dictData.ToString());

        MonoSingleton<HttpRequestControl>.instance.SendRequest("8999", dictData, true);
    }

    /// <summary>
    /// 响应应用宝回调
    /// </summary>
    /// <param name="datas"></param>
    void OnYingYongBaoRequestOrder(object datas)
    {
        Debuger.Log("OnYingYongBaoRequestOrder:  is in");
        Dictionary<string, object> dictData = datas as Dictionary<string, object>;
        if (dictData.ContainsKey("data"))
        {
            Dictionary<string, object> dataDict = dictData["data"] as Dictionary<string, object>;
            if (dataDict.ContainsKey("product")) //订单生效返回
            {
                Dictionary<string, object> productDict = dataDict["product"] as Dictionary<string, object>;
                //正常购买
                DataSingleton<UserIAPMgr>.instance.ApplyOneData(productDict);
            }
            if (dataDict.ContainsKey("rewards"))
            {
                Dictionary<string, object> rewardsDict = dataDict["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateUserProperty(rewardsDict);

                // Whenever "rewards" is present it must contain "isFirst". A value of "1" sets the
                // first-pay state and its red point, then broadcasts "GetFirstPayData".
                if (rewardsDict["isFirst"].ToString() == "1")
                {
                    //首冲
                    DataSingleton<UserPayActivityMgr>.instance.firstPayState = 1;
                    DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_firstPunch", true, string.Empty);
                    Messenger.Broadcast("GetFirstPayData");

                }

                Debuger.Log("OnYingYongBaoRequestOrder:  is in OnBuyIap");
                // OnBuyIAP and the purchase report are sent for every reply that carries rewards.
                Messenger.Broadcast("OnBuyIAP");
                MonoSingleton<Vellatro.VellatroManager>.instance.submitPurchaseSucceededData(datas);
            }

            string orderId = string.Empty;
            if (dataDict.ContainsKey("orderId"))
            {
                Debuger.Log("OnYingYongBaoRequestOrder:  orderid remove");
                orderId = dataDict["orderId"].ToString();
                if (orderIdQueue.Contains(orderId))
                {
                    Debuger.Log("OnYingYongBaoRequestOrder:  orderid status1");
                    orderIdQueue.Remove(orderId);
                }
            }


            string status = string.Empty;
            if(dataDict.ContainsKey("status"))
            {
                Debuger.Log("OnYingYongBaoRequestOrder:  orderid status2");
                status = dataDict["status"].ToString();
                //0为审核中需要轮询
                if(status == "0")
                {
                    // A pending status re-queues the order just removed above, and checks it again
                    // after three seconds.
                    DelayCheckResult(orderId);
                }
            }
            else
            {
                // With no status in the reply, checking moves on to the oldest remaining order, if
                // there is one.
                if(orderIdQueue.Count > 0)
                {
                    Debuger.Log("OnYingYongBaoRequestOrder:  orderid status3");
                    DelayCheckResult();
                }
            }
           
        }
    }
}
