/*
 * Runs a store purchase through the Vellatro SDK and confirms it with the game server. Purchase
 * only sends request 8898; OnVellatroGetOrderId then takes the returned order id, builds a payload
 * for the operator in serverSetting.Operator and passes it to AndroidPurchase. The SDK result
 * comes back through IAPEvent: success queues the order and starts a coroutine on the factory that
 * polls request 8998, while failure reports the order with opcode 1. OnVellatroRequestOrder
 * applies confirmed products and can restart polling. Three more handlers forward login, role
 * creation and level-up to operator-specific SDK calls. OnDestroy undoes every subscription made
 * in OnAwake.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Collections.Generic;

public class IAPImp_Vellatro : IAPBase
{
    /// <summary>
    /// Counts the polls sent in the current cycle. DelayCheckResult resets it, the coroutine
    /// increments it and stops at 20, and OnVellatroRequestOrder may restore an earlier value.
    /// </summary>
    public int requestCount = 0;
    /// <summary>
    /// Holds order ids waiting for server confirmation. DelayCheckResult adds an id only when it is
    /// absent, so no id appears twice, and a server reply for that order removes it.
    /// </summary>
    List<string> orderIdQueue = new List<string>();
    public override void OnAwake()
    {
        // The handler is a method-group delegate, so the matching -= in OnDestroy removes it:
        // delegates to the same method on the same instance compare equal.
        Vellatro.VellatroCallback.IAPEvent += this.IAPEvent;
        Messenger<object>.AddListener("OnVellatroGetOrderId", OnVellatroGetOrderId);
        Messenger<object>.AddListener("OnVellatroRequestOrder", OnVellatroRequestOrder);
        Messenger.AddListener("AndroidSubUserRoleInfor", AndroidSubUserRoleInfor);
        Messenger.AddListener("YunTianKongCreateRoles", YunTianKongCreateRoles);
        Messenger.AddListener("YunTianKongLevelUpData", YunTianKongLevelUpData);


    }

    public override void OnDestroy()
    {
        // Each removal mirrors a subscription in OnAwake; without the first one, IAPEvent would
        // still call this instance after IAPFactory.OnRelease.
        Vellatro.VellatroCallback.IAPEvent -= this.IAPEvent;
        Messenger<object>.RemoveListener("OnVellatroGetOrderId", OnVellatroGetOrderId);
        Messenger<object>.RemoveListener("OnVellatroRequestOrder", OnVellatroRequestOrder);
        Messenger.RemoveListener("AndroidSubUserRoleInfor", AndroidSubUserRoleInfor);
        Messenger.RemoveListener("YunTianKongCreateRoles", YunTianKongCreateRoles);
        Messenger.RemoveListener("YunTianKongLevelUpData", YunTianKongLevelUpData);
    }
    /// <summary>
    /// 提交登录用户信息
    /// </summary>
	public void AndroidSubUserRoleInfor()
    {
        // The payload is built for every operator, but it is serialized and submitted only for
        // operator 100. Operator 102 reports entry without it, and any other operator sends
        // nothing.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("roleId", DataSingleton<UserMgr>.instance.GetValue(UserKey.uid));
        dic.Add("roleName", DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname));
        dic.Add("roleLevel", DataSingleton<UserMgr>.instance.GetLevel());
        dic.Add("zoneId", MonoSingleton<ServiceManager>.instance.currentServiceData.id);
        dic.Add("zoneName", MonoSingleton<ServiceManager>.instance.currentServiceData.name);

        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "100")
        {
            var json = MiniJSON.Json.Serialize(dic);
            Debug.Log("unity3d AndroidSubUserRoleInfor json=" + json);
            MonoSingleton<Vellatro.VellatroManager>.instance.submitPurchaseStartData(json);
            MonoSingleton<Vellatro.VellatroManager>.instance.submitYunTiankongSelectServer();

        }
        //19games 正式游戏登录角色以后
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "102")
        {

            MonoSingleton<Vellatro.VellatroManager>.instance.submit19GameEnterGame();

        }

    }
    /// <summary>
    /// 上传角色创建
    /// </summary>
	public void YunTianKongCreateRoles()
    {

        // Operators 100 and 102 each have their own SDK call; any other value leaves role creation
        // unreported.
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "100")
        {

            MonoSingleton<Vellatro.VellatroManager>.instance.submitCreateUserRoleData();
        }
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "102")
        {

            MonoSingleton<Vellatro.VellatroManager>.instance.submit19CreateRole();
        }


    }
    /// <summary>
    /// 等级上升 
    /// </summary>
    public void YunTianKongLevelUpData()
    {
        // This uses the same operator split as role creation. The else-if acts like two separate
        // ifs, since one string cannot equal both values.
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "100")
        {

            MonoSingleton<Vellatro.VellatroManager>.instance.submitYunTiankongLevelUp();
        }
        else if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "102")
        {

            MonoSingleton<Vellatro.VellatroManager>.instance.submit19GameLevelUp();
        }
    }


    /// <summary>
    /// 購買支付
    /// </summary>
    /// <param name="iapId"></param>
    public override void Purchase(string iapId)
    {
        RequestOrderId(iapId);
    }

    void IAPEvent(Vellatro.CallbackIAPData data)
    {
        string orderId = data.orderId;
        Debug.Log("unity3d  IAPEvent data.status=" + data.status + ";data.orderId="+data.orderId);
        // Status 1 means the SDK reports payment, so the order is queued and polling starts. Any
        // other status reports the order with opcode 1 and shows the failure tip through the
        // factory. That path leaves the queue and the poll untouched.
        if (data.status == 1)
        {
            DelayCheckResult(orderId);
        }else{
            CheckOrder(orderId, 1);

            factory.OnPurchaseFailed();
        }
    }

    /// <summary>
    /// Only asks the server for an order id. The SDK is invoked later, in OnVellatroGetOrderId, when
    /// the reply arrives.
    /// </summary>
    void RequestOrderId(string iapId)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // OnVellatroGetOrderId reads the product id from the reply, not from any value stored
        // here, so this class keeps no state between the two steps.
        dic.Add("productId", iapId);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8898", dic, true);
    }

    void OnVellatroGetOrderId(object datas)
    {
        // The reply must be a dictionary whose data entry holds orderId and productId; if there is
        // no data entry, the method does nothing.
        Dictionary<string, object> dic = datas as Dictionary<string, object>;
        if (dic.ContainsKey("data"))
        {
            Dictionary<string, object> item = dic["data"] as Dictionary<string, object>;
            string orderId = string.Empty;
            string productId = string.Empty;
            if (item.ContainsKey("orderId"))
            {
                orderId = item["orderId"].ToString();
            }
 
            if (item.ContainsKey("productId"))
            {
                productId = item["productId"].ToString();
            }
            Debuger.Log("--------------------------------------OnVellatroGetOrderId-------------------------------------- : iapid  : " + productId);
            // A missing or empty order id or product id ends the purchase here with only a log
            // line. The SDK is never opened and no failure tip is shown.
            if (string.IsNullOrEmpty(orderId) || string.IsNullOrEmpty(productId))
            {
                Debuger.Log("OnGetOrderId error,orderId:" + orderId + " iapId:" + productId);
                return;
            }

            Vellatro.VellatroIAPInfo info = new Vellatro.VellatroIAPInfo();
            info.productName = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(productId, IAPKey.name.ToString());
            info.desc = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(productId, IAPKey.descript.ToString());
            info.productDesc = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(productId, IAPKey.descript.ToString());
            info.exchangeRatio = "1";
            info.orderId = orderId;
            info.roleId = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString());
            info.roleName = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname.ToString());
            info.grade = DataSingleton<UserMgr>.instance.GetLevel().ToString();
            info.subject = MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.gameName;
            info.serverId = MonoSingleton<ServiceManager>.instance.currentServiceData.id;
            info.serverName = MonoSingleton<ServiceManager>.instance.currentServiceData.name;
            info.goodsCount = productId;
            info.notifyUrl = string.Empty;
            info.extraInfo = string.Empty;
            info.price = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(productId, IAPKey.price);

            // channel starts as the SDK manager's channel id. It is serialized into json below
            // before any operator branch replaces it with ios_ChannelId, so the closing log keeps
            // the first value.
            string channel = MonoSingleton<Vellatro.VellatroManager>.instance.channelId; ;
            string pid = string.Empty;
           
            string currency = "CNY";
            // money, incomeGold and freeGold are the product's catalog price, diamond and firstGet
            // values, held as strings.
            string money = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(productId, IAPKey.price);
            string incomeGold = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(productId, IAPKey.diamond);
            string freeGold = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(productId, IAPKey.firstGet);

            Dictionary<string, object> dic2 = new Dictionary<string, object>();
            dic2.Add("orderId", orderId);
            dic2.Add("channel", channel);
            dic2.Add("pid", pid);
            dic2.Add("currency", currency);
            dic2.Add("money", money);
            dic2.Add("incomeGold", incomeGold);
            dic2.Add("freeGold", freeGold);
            var json = MiniJSON.Json.Serialize(dic2);
            // The operator branches are separate ifs on exclusive values, so at most one payload
            // reaches AndroidPurchase. Any other operator gets no SDK call.
            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "100")
            {
                channel = MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.ios_ChannelId;
                Dictionary<string, object> dicInor = new Dictionary<string, object>();
                dicInor.Add("unitName", DataSingleton<IAPMgr>.instance._GetValueByPropertyName(productId, IAPKey.name.ToString()));
                
                // unitPrice is the catalog price times 100, as text, so a price of 6 becomes 600.
                // int.Parse throws on a price that is not a whole number, such as 6.5, and the SDK
                // is never called.
                dicInor.Add("unitPrice", ((int.Parse(money) * 100)).ToString());
                dicInor.Add("count", "1");
                // callBackInfo joins the server id and the order id with a comma; for server 3 and
                // order A1 it reads 3,A1.
                dicInor.Add("callBackInfo", MonoSingleton<ServiceManager>.instance.currentServiceData.id + "," + orderId);
                dicInor.Add("callBackUrl", DataSingleton<ChannelDataMgr>.instance.GetNotifyURLByChannelIDs(MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.ios_ChannelId));
                // These two strings name the Unity object and the method that are given to the SDK
                // for its pay result.
                dicInor.Add("gameObject", "VellatroCallback");
                dicInor.Add("payResultListener", "OnPayProcessListener");
                var json2 = MiniJSON.Json.Serialize(dicInor);
                Debug.Log("unity3d  AssetBundleLoadMgr.instance.serverSetting.Operator=" + MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator+";dicInor="+MiniJSON.Json.Serialize(dicInor));
                MonoSingleton<Vellatro.VellatroManager>.instance.AndroidPurchase(json2);
            }
            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "101")
            {
                 channel = MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.ios_ChannelId;
                Dictionary<string, object> dicInor = new Dictionary<string, object>();
                // Operator 101 sends the store product id mapped by getIosId and the price
                // unscaled, unlike the scaled amounts used by operators 100 and 102.
                dicInor.Add("ProductId", DataSingleton<IAPMgr>.instance.getIosId(productId));
                dicInor.Add("ProductName", DataSingleton<IAPMgr>.instance._GetValueByPropertyName(productId,IAPKey.name.ToString()));
                dicInor.Add("ProductDescription", DataSingleton<IAPMgr>.instance._GetValueByPropertyName(productId, IAPKey.descript.ToString()));
                dicInor.Add("Amount", DataSingleton<IAPMgr>.instance._GetValueByPropertyName(productId, IAPKey.price));
                dicInor.Add("ServerId", MonoSingleton<ServiceManager>.instance.currentServiceData.id);
                //渠道号，订单号（都要防止被串改）
                dicInor.Add("GameExtra", channel + "," + orderId);
                var json2 = MiniJSON.Json.Serialize(dicInor);
                Debug.Log("unity3d  AssetBundleLoadMgr.instance.serverSetting.Operator=" + MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator + ";dicInor=" + MiniJSON.Json.Serialize(dicInor));
                MonoSingleton<Vellatro.VellatroManager>.instance.AndroidPurchase(json2);
            }
            if(MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "102"){
                channel = MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.ios_ChannelId;
                Dictionary<string, object> dicInor = new Dictionary<string, object>();
                // uid is the user id kept by FirstInitData; roleId below is the game uid from
                // UserMgr.
                dicInor.Add("uid", MonoSingleton<FirstInitData>.instance.androd19GameUserId);


                //商户订单号（非空，服务端生成唯一的订单号，如：20150930185438wpHdVqd86b1-8b2f-437c-a5d5-18adb12946ab）

                dicInor.Add("orderId", orderId);

                //充值金额，单位为分（非空，整数，如10，20，50）

                dicInor.Add("amount", ((int.Parse(money) * 100)).ToString()); ;

                //商品编码（非空， 不大于64， 区分大小写，应尽量做到混淆处理）

                dicInor.Add("productId", DataSingleton<IAPMgr>.instance._GetValueByPropertyName(productId, IAPKey.id.ToString()));

                //商品描述（非空，不大于128,，如：战力卡，月卡，年卡30元档位）

                dicInor.Add("productDesc", DataSingleton<IAPMgr>.instance._GetValueByPropertyName(productId, IAPKey.descript.ToString()));

                //商品名称（非空，不大于128，如：大圣令）
                dicInor.Add("productName",  DataSingleton<IAPMgr>.instance._GetValueByPropertyName(productId, IAPKey.name.ToString()));

                //虚拟货币数量（非空，不大于16，正整数，如：560）

                dicInor.Add("yuanbao", DataSingleton<IAPMgr>.instance._GetValueByPropertyName(productId, IAPKey.diamond));

                //玩家角色VIP等级（角色VIP等级，从0开始，大于等于0的整数，不大于16，如：0，1，2，不能传null）
                dicInor.Add("vip", DataSingleton<VipMgr>.instance.VipLevel().ToString());

                //玩家角色游戏等级（不大于16，如：1，2，10）
                int curExp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString()));
                // The level is derived from stored exp through ExpMgr rather than from
                // UserMgr.GetLevel, which the other payloads use. int.Parse above throws if exp is
                // not an integer string.
                dicInor.Add("level", DataSingleton<ExpMgr>.instance.GetUserLevel(curExp).ToString());

                //玩家角色所属帮派（帮派名称，不大于128，如：战神联盟）

                dicInor.Add("partyName",string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName)) ?"无" : DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName));

                // 玩家游戏角色ID（不大于20，不能传null）

                dicInor.Add("roleId", DataSingleton<UserMgr>.instance.GetValue(UserKey.uid));

                //角色名称（不大于64，不能传null）

                dicInor.Add("roleName", DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname));

                //区服ID（不大于32的数字，不能传null）





                dicInor.Add("serverId", MonoSingleton<ServiceManager>.instance.currentServiceData.id);

                 //玩家角色所在游戏区服名称（不大于64，不能传null）

                dicInor.Add("serverName", MonoSingleton<ServiceManager>.instance.currentServiceData.name);

                 //扩展域（角色ID|创建角色的时间毫秒值，2000000010|1393597918066）

                dicInor.Add("ext", MonoSingleton<ServiceManager>.instance.currentServiceData.id + "," + orderId+","+channel);

                 //元宝余额（账户当前余额， 数据与请求时刻一致即可）
                //余额（角色虚拟币剩余额度，充值成功后的余额。例如：充值成功获得560元宝前一刻的余额是800，则用户角色余额为1360. 则传12000）
                dicInor.Add("balance", DataSingleton<UserMgr>.instance.GetValue(UserKey.recharge));

                 //游戏名称
                dicInor.Add("gameName", MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.gameName);

                // ext, added above, joins server id, order id and channel with commas, for example
                // 3,A1,ch. The payload is serialized once for the SDK and again for the log line.
                var json2 = MiniJSON.Json.Serialize(dicInor);
                Debug.Log("unity3d  AssetBundleLoadMgr.instance.serverSetting.Operator=" + MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator + ";dicInor=" + MiniJSON.Json.Serialize(dicInor));
                MonoSingleton<Vellatro.VellatroManager>.instance.AndroidPurchase(json2);
            }
            // This line is logged for every reply that passes the id check, whatever the operator.
            Debuger.Log("------------------------------OnVellatroGetOrderId--------------------------- : " + json);
        }
    }


    void DelayCheckResult(string orderId="")
    {
        // RequestUnFinishedOrder reads EndLunxun after every 3-second wait; while it is true, the
        // loop ends after the poll it has just sent.
        MonoSingleton<IAPFactory>.instance.EndLunxun = factory;
        Debuger.Log("-----------------------------------------DelayCheckResult----------------------------------------");
        // An empty id, as passed from OnVellatroRequestOrder when a reply has no status, restarts
        // polling without changing the queue.
        if (!string.IsNullOrEmpty(orderId))
        {
            if (!orderIdQueue.Contains(orderId))
            {
                orderIdQueue.Add(orderId);
            }
        }
        requestCount = 0;
        // StopAllCoroutines halts every coroutine on the factory object, not only an earlier poll,
        // so just one poll loop runs, and it starts with requestCount at 0.
        factory.StopAllCoroutines();
        factory.StartCoroutine(RequestUnFinishedOrder(orderId));
    }

    IEnumerator RequestUnFinishedOrder(string orderId)
    {
        // Waits frame by frame while UserMgr is absent, or present but not yet allowing request
        // 8998. The polls start only once both conditions hold.
        while (DataSingleton<UserMgr>.IsExist() && !DataSingleton<UserMgr>.instance.CanSend8998 || !DataSingleton<UserMgr>.IsExist())
        {
            yield return null;
        }
        // Sends up to 20 polls, 3 seconds apart, which is about one minute in all; the platform is
        // always sent as android.
        while (requestCount < 20)
        {
            string platfrom = "android";
            Dictionary<string, object> requestDic = new Dictionary<string, object>();
            requestDic.Add("platform", platfrom);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8998", requestDic, true);
            Debuger.Log("--------------------------RequestGoods  发送轮循-----------------------------data=" + Json.Serialize(requestDic) + ";requestCount=" + requestCount);

            
            requestCount++;
            yield return new WaitForSeconds(3);
            // Setting requestCount to 20 ends the loop at its next check.
            if (MonoSingleton<IAPFactory>.instance.EndLunxun)
            {
                requestCount = 20;
            }
        }

    }

    IEnumerator YieldReqeustResult()
    {
        // Real time is used, so the 3-second wait ignores Time.timeScale. Afterwards only the
        // oldest queued order is checked, with opcode 2.
        float beginTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - beginTime < 3)
        {
            yield return null;
        }
        if (orderIdQueue.Count > 0)
        {
            CheckOrder(orderIdQueue[0], 2);
        }
    }

    void CheckOrder(string orderId, int opcode)
    {
        // Empty ids are dropped, so a failed SDK result without an order id sends no request here,
        // though the failure tip still shows.
        if (string.IsNullOrEmpty(orderId))
            return;
        // The channel is fixed at 1. The opcode is 1 for a failed SDK result and 2 after the
        // delayed check.
        int channelCode = 1;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("orderId", orderId);
        dic.Add("opcode", opcode);
        dic.Add("channel", channelCode);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8899", dic, true);
    }

    void OnVellatroRequestOrder(object datas)
    {

        // A reply with data applies its product through UserIAPMgr, if the product is present,
        // before the status is read.
        Dictionary<string, object> dic = datas as Dictionary<string, object>;
        if (dic.ContainsKey("data"))
        {
            Dictionary<string, object> data = dic["data"] as Dictionary<string, object>;
            if (data.ContainsKey("product"))
            {
                Dictionary<string, object> item = data["product"] as Dictionary<string, object>;
                DataSingleton<UserIAPMgr>.instance.ApplyOneData(item);
            }
            string orderId = string.Empty;
            if (data.ContainsKey("orderId"))
            {
                orderId = data["orderId"].ToString();
                // The order leaves the queue once the server answers for it; a status of 0 below
                // puts it back through DelayCheckResult.
                if (orderIdQueue.Contains(orderId))
                {
                    orderIdQueue.Remove(orderId);
                }
            }
            string status = string.Empty;
            if (data.ContainsKey("status"))
            {
                status = data["status"].ToString();
                if (status == "0")
                {
                    // Status "0" restarts the polling cycle for this order, within the same 20 polls.
                    int sentCount = requestCount;
                    // StartCoroutine runs the new loop up to its first wait. If UserMgr is ready,
                    // a poll goes out and requestCount becomes 1 before the restore on the next
                    // line. With 5 polls sent earlier, the count returns to 5, leaving 15 more
                    // polls after that immediate one.
                    DelayCheckResult(orderId);
                    requestCount = sentCount;
                }
            }
            else
            {
                // When a reply has no status, polling restarts from zero only if some order is
                // still queued; the empty id leaves the queue as it is.
                if (orderIdQueue.Count > 0)
                {
                    DelayCheckResult();
                }

               
            }
        }
    }

}
