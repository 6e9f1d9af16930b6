/*
 * Handles server responses for recharge and daily benefits, team-level rewards, the self-price and
 * VIP malls, the box-dimension activity, max-power and guild rankings, player red bags, Meizu
 * rewards, VIP packages, skill points, bounty tasks, equipment suits and god PVP. Most handlers
 * cast the response to a string-keyed dictionary, take its "data" entry, and copy fields into
 * shared DataSingleton or MonoSingleton managers. They then either broadcast a Messenger event so
 * an open page can redraw, or open the page through MainPageMgr or ChildPageMgr. Several handlers
 * write the same manager fields, such as SevenPrizeMgr.CurrentDay and
 * ActivityRewardMgr.GrabhasNextPage, so the last response wins. Within each handler, state is
 * written before events fire or pages open, so listeners read the new values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class HttpCallBack
{
    //充值福利解析
    public void GetRechargeBenefitsData(System.Object datas)
    {
        // The payload sits under "data". When that key is absent, the handler changes nothing.
        // Each later field is optional and only overwrites its manager value when present.
        Dictionary<string, object> dics = datas as Dictionary<string, object>;
        if (dics.ContainsKey("data"))
        {
            Dictionary<string, object> dics1 = dics["data"] as Dictionary<string, object>;
            if (dics1.ContainsKey("recharge"))
            {
                // The amounts are kept as strings and are only parsed below, when the red point is
                // worked out.
                DataSingleton<ActivityRewardMgr>.instance.CZFLRechargeDiamous = dics1["recharge"].ToString();
            }
            if (dics1.ContainsKey("fetched"))
            {
                DataSingleton<ActivityRewardMgr>.instance.CZFLGotDiamous = dics1["fetched"].ToString();
            }
            // The red point uses the stored values, not just this response. If "fetched" is
            // missing, the value kept from an earlier response is used. Example: recharge "300"
            // and fetched "100" give 200 > 0, so the point is on; "100" and "100" give 0, so it is
            // off. int.Parse throws on text that is not an integer, including an empty string.
            if (int.Parse(DataSingleton<ActivityRewardMgr>.instance.CZFLRechargeDiamous) - int.Parse(DataSingleton<ActivityRewardMgr>.instance.CZFLGotDiamous) > 0)
            {
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("recharge_benefits", true);
            }
            else
            {
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("recharge_benefits", false);
            }
            // A "rewards" entry marks a claim response. The rewards are applied and shown before
            // SuccessGetRechargeBenefitsData fires, so listeners see the updated user state.
            if (dics1.ContainsKey("rewards"))
            {
                Dictionary<string, object> dics2 = dics1["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(dics2);
                Messenger.Broadcast("SuccessGetRechargeBenefitsData");
            }
            // The presence of both time fields is what separates an opening response from a
            // refresh. Only the opening response sets the activity time and brings up a page. A
            // response without them just broadcasts UpdateCZFLData to the page already shown.
            if (dics1.ContainsKey("startTime") && dics1.ContainsKey("endTime"))
            {
                DataSingleton<ActivityRewardMgr>.instance.CZFLActivityTime = Tools.GetActivityTime(dics1["startTime"].ToString(), dics1["endTime"].ToString());
                // When waitRequestId matches this value, the whole pay-activity page is brought up
                // instead of the recharge-benefits child page. That call only runs while
                // MainPageMgr exists.
                if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8912")
                {//如果是红点引导进来的
                    if (MonoSingleton<MainPageMgr>.IsExist())
                    {
                        MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
                    }
                }
                else
                {
                    // If the pay-activity page already shows the recharge-benefits tab,
                    // UpdateCZFLData is broadcast first. BringPage is still called afterwards in
                    // either case.
                    if (MonoSingleton<MainPageMgr>.instance.Context.pagePayActivity != null && MonoSingleton<MainPageMgr>.instance.Context.pagePayActivity.VipPageName == "PageRechargeBenefits")
                    {
                        Messenger.Broadcast("UpdateCZFLData");
                    }
                    // The child page is opened inside MainPageMgr's pagePayActivity, which is
                    // passed as the parent.
                    MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageRechargeBenefits", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                }
            }
            else
            {
                Messenger.Broadcast("UpdateCZFLData");
            }
        }
    }

    //每日福利解析
    public void GetDailyBenefitsData(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            if (dataDic.ContainsKey("currDay"))
            {
                // CurrentDay is shared with the team-level, self-price and VIP-mall handlers
                // below, and each of them overwrites it when "currDay" is present.
                DataSingleton<SevenPrizeMgr>.instance.CurrentDay = dataDic["currDay"].ToString();
            }
            if (dataDic.ContainsKey("remind"))
            {
                List<object> remindList = dataDic["remind"] as List<object>;
                DataSingleton<SevenPrizeMgr>.instance.SevenRemind = remindList;
            }
            if (dataDic.ContainsKey("list"))
            {
                List<object> dataList = dataDic["list"] as List<object>;
                DataSingleton<SevenPrizeMgr>.instance.DailyBenefitsList = dataList;
                // If the seven-day page is visible, it is refreshed through an event. Otherwise it
                // is opened only when OpenSeven is set. Clearing the flag right after means later
                // list responses do not reopen the page.
                if (MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners != null && MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners.IsShow)
                {
                    Messenger.Broadcast("UpdateDailyBenefitsID");
                }
                else if (MonoSingleton<MainPageMgr>.instance.OpenSeven)
                {
                    MonoSingleton<MainPageMgr>.instance.BringPageSevenGoodManners(true, "1", DataSingleton<SevenPrizeMgr>.instance.CurrentDay);
                    MonoSingleton<MainPageMgr>.instance.OpenSeven = false;
                }
            }
            // id starts empty so the rewards branch can test it even when the response carries no
            // "id".
            string id = string.Empty;
            if (dataDic.ContainsKey("id"))
            {
                id = dataDic["id"].ToString();
                if (!string.IsNullOrEmpty(id))
                {
                    // The claimed entry is updated in SevenPrizeMgr before the rewards branch
                    // broadcasts UpdateDailyBenefitsID, so the refreshed page sees the new state.
                    DataSingleton<SevenPrizeMgr>.instance.UpdateDailyBenefitsList(id);
                }
            }
            if (dataDic.ContainsKey("rewards"))
            {
                Dictionary<string, object> rewards = dataDic["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
                // The page refresh fires only for a claim that names an id. The VIP mall update
                // below fires for every response with rewards.
                if (!string.IsNullOrEmpty(id))
                {
                    Messenger.Broadcast("UpdateDailyBenefitsID");
                }
                Messenger<string, string>.Broadcast("UpdateVipMallID", "1", "1");//领取后更新至尊福利界面的每日特惠
            }
        }
    }

    //团队等级奖励解析
    public void GetTeamLevelData(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            if (dataDic.ContainsKey("currDay"))
            {
                DataSingleton<SevenPrizeMgr>.instance.CurrentDay = dataDic["currDay"].ToString();
            }
            // tab decides where the list goes. "2" fills EMYJList and "3" fills TeamLevelList,
            // each followed by its own event. An empty or other tab value stores nothing and fires
            // no event.
            string tab = string.Empty;
            if (dataDic.ContainsKey("tab"))
            {
                tab = dataDic["tab"].ToString();
            }
            if (dataDic.ContainsKey("list"))
            {
                List<object> dataList = dataDic["list"] as List<object>;
                if (!string.IsNullOrEmpty(tab))
                {
                    if (tab == "2")
                    {
                        DataSingleton<SevenPrizeMgr>.instance.EMYJList = dataList;
                        Messenger.Broadcast("UpdateENYJData");
                    }
                    if (tab == "3")
                    {
                        DataSingleton<SevenPrizeMgr>.instance.TeamLevelList = dataList;
                        Messenger.Broadcast("UpdateTeamLevelData");
                    }
                }
            }
            // id defaults to empty; the per-item events below are skipped when it stays empty.
            string id = string.Empty;
            if (dataDic.ContainsKey("id"))
            {
                id = dataDic["id"].ToString();
            }
            if (dataDic.ContainsKey("rewards"))
            {
                Dictionary<string, object> rewards = dataDic["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
                // The per-item event is only sent after the rewards are applied. It uses the same
                // tab routing as the list, with a fixed second argument of "1".
                if (!string.IsNullOrEmpty(id))
                {
                    if (tab == "2")
                    {
                        Messenger<string, string>.Broadcast("UpdateENYJDataID", id, "1");
                    }
                    if (tab == "3")
                    {
                        Messenger<string, string>.Broadcast("UpdateTeamLevelDataID", id, "1");
                    }
                }
            }
        }
    }

    //自选特惠商城
    public void GetSelfPriceMall(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            if (dataDic.ContainsKey("currDay"))
            {
                DataSingleton<SevenPrizeMgr>.instance.CurrentDay = dataDic["currDay"].ToString();
            }
            if (dataDic.ContainsKey("list"))
            {
                // The list replaces SelfPriceMallList as a whole before UpdateSelfPriceMall fires.
                List<object> dataList = dataDic["list"] as List<object>;
                DataSingleton<SevenPrizeMgr>.instance.SelfPriceMallList = dataList;
                Messenger.Broadcast("UpdateSelfPriceMall");
            }
            string id = string.Empty;
            if (dataDic.ContainsKey("id"))
            {
                id = dataDic["id"].ToString();
            }
            // The diam value from the response is written straight into the user's diam key, with
            // true as the third SetValue argument.
            if (dataDic.ContainsKey("diam"))
            {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString(), dataDic["diam"].ToString(), true);
            }
            if (dataDic.ContainsKey("rewards"))
            {
                Dictionary<string, object> rewards = dataDic["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
                // UpdateSelfPriceMallID is broadcast whenever rewards are present, even if "id"
                // was absent and id is still empty.
                Messenger<string, string>.Broadcast("UpdateSelfPriceMallID", id, "1");
            }
        }
    }

    //至尊福利商城
    public void GetVipMallData(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            if (dataDic.ContainsKey("currDay"))
            {
                DataSingleton<SevenPrizeMgr>.instance.CurrentDay = dataDic["currDay"].ToString();
            }
            if (dataDic.ContainsKey("list"))
            {
                // VipMallList is replaced as a whole, and the open page is told to redraw through
                // UpdateVipMall.
                List<object> dataList = dataDic["list"] as List<object>;
                DataSingleton<SevenPrizeMgr>.instance.VipMallList = dataList;
                Messenger.Broadcast("UpdateVipMall");
            }
            string id = string.Empty;
            if (dataDic.ContainsKey("id"))
            {
                id = dataDic["id"].ToString();
            }
            // The diam update uses the same SetValue call as the self-price mall handler.
            if (dataDic.ContainsKey("diam"))
            {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString(), dataDic["diam"].ToString(), true);
            }
            if (dataDic.ContainsKey("rewards"))
            {
                Dictionary<string, object> rewards = dataDic["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
                // The item id is passed with a fixed "1". When "id" is missing, an empty string is
                // sent.
                Messenger<string, string>.Broadcast("UpdateVipMallID", id, "1");
            }
        }
    }

    //开启贝壳界面数据
    public void OpenBoxDimensionData(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            // The time, key and lock state are stored before "infos" is handled, so the page
            // opened below and the red point both read this response's values.
            if (dataDic.ContainsKey("startTime") && dataDic.ContainsKey("endTime"))
            {
                DataSingleton<ActivityRewardMgr>.instance.CYHLActivityTime = Tools.GetActivityTime(dataDic["startTime"].ToString(), dataDic["endTime"].ToString());
            }
            if (dataDic.ContainsKey("comucopiaKey"))
            {
                // The "comucopiaKey" and "isLock" values are kept as raw strings in
                // ActivityRewardMgr.
                DataSingleton<ActivityRewardMgr>.instance.CYHLCurrentKey = dataDic["comucopiaKey"].ToString();
            }
            if (dataDic.ContainsKey("isLock"))
            {
                DataSingleton<ActivityRewardMgr>.instance.CYHLKeyState = dataDic["isLock"].ToString();
            }
            if (dataDic.ContainsKey("infos"))
            {
                List<object> infos = dataDic["infos"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.CYHLList = infos;
                // When waitRequestId matches this value, the pay-activity page is opened while
                // MainPageMgr exists. Otherwise the box-dimension child page is opened inside
                // pagePayActivity.
                if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8917")
                {//如果是红点引导进来的
                    if (MonoSingleton<MainPageMgr>.IsExist())
                    {
                        MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
                    }
                }
                else
                {
                    MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageBoxDimension", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                }
                // The red point is set after CYHLList is assigned, so CYHLRedPoint is evaluated on
                // the state this response just wrote.
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_dimensionGift", DataSingleton<ActivityRewardMgr>.instance.CYHLRedPoint());
            }
        }
    }

    //开宝箱界面刷新
    public void OpenBoxDimensionLock(System.Object datas)
    {
        // Writes the same fields as OpenBoxDimensionData but opens no page. It broadcasts
        // BrushBoxDimension so an already open page can redraw.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            if (dataDic.ContainsKey("startTime") && dataDic.ContainsKey("endTime"))
            {
                DataSingleton<ActivityRewardMgr>.instance.CYHLActivityTime = Tools.GetActivityTime(dataDic["startTime"].ToString(), dataDic["endTime"].ToString());
            }
            if (dataDic.ContainsKey("comucopiaKey"))
            {
                DataSingleton<ActivityRewardMgr>.instance.CYHLCurrentKey = dataDic["comucopiaKey"].ToString();
            }
            if (dataDic.ContainsKey("isLock"))
            {
                DataSingleton<ActivityRewardMgr>.instance.CYHLKeyState = dataDic["isLock"].ToString();
            }
            if (dataDic.ContainsKey("infos"))
            {
                List<object> infos = dataDic["infos"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.CYHLList = infos;
                // The red point is recomputed before the redraw event, so the page and the
                // red-point display agree.
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_dimensionGift", DataSingleton<ActivityRewardMgr>.instance.CYHLRedPoint());
                Messenger.Broadcast("BrushBoxDimension");
            }
        }
    }
    /// <summary>
    /// Here "data" is a list, not a dictionary. It is stored as MaxPowerData, and the ranking page
    /// is opened with "5". The god PVP and guild handlers open the same page with "4" and "6".
    /// </summary>
    public void GetMaxPowerData(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            // A payload of another shape yields null from the as cast, and that null is what gets
            // stored.
            List<object> dataDic = msg["data"] as List<object>;
            MonoSingleton<LeaderboardMgr>.instance.MaxPowerData = dataDic;
            MonoSingleton<MainPageMgr>.instance.BringPageRanking(true,"5");
        }

    }

    public void GetGuildRankingData(System.Object data)
    {
        Dictionary<string, object> msg = data as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            // guild_id is stored even when the ranking list is missing.
            if (dataDic.ContainsKey("guild_id"))
            {
                DataSingleton<TypeGuildfbMgr>.instance.guild_id = dataDic["guild_id"].ToString();
            }
            //公会热血副本的排行榜数据;
            if (dataDic.ContainsKey("guild_rank_data"))
            {

                List<object> guildRankingData = dataDic["guild_rank_data"] as List<object>;
                DataSingleton<TypeGuildfbMgr>.instance.GuildRankingData = guildRankingData;
                // The ranking page opens only after GuildRankingData is assigned. When
                // "guild_rank_data" is absent, an error is logged and no page opens.
                MonoSingleton<MainPageMgr>.instance.BringPageRanking(true, "6");
            }
            else
            {
                Debuger.LogError("7241 has not guild_rank_data");
            }
        }
    }
    #region 玩家个人福利红包相关
    //红包管理页的数据
    public void SendRedBagData(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            // Each king and head field is copied as a string only when present. Missing keys keep
            // the previous values.
            if (dataDic.ContainsKey("diamKing"))
                DataSingleton<ActivityRewardMgr>.instance.diamKing = dataDic["diamKing"].ToString();
            if (dataDic.ContainsKey("diamKingHead"))
                DataSingleton<ActivityRewardMgr>.instance.diamKingHead = dataDic["diamKingHead"].ToString();
            if (dataDic.ContainsKey("goldKing"))
                DataSingleton<ActivityRewardMgr>.instance.goldKing = dataDic["goldKing"].ToString();
            if (dataDic.ContainsKey("goldKingHead"))
                DataSingleton<ActivityRewardMgr>.instance.goldKingHead = dataDic["goldKingHead"].ToString();
            if (dataDic.ContainsKey("redDiam"))
                DataSingleton<ActivityRewardMgr>.instance.redDiam = dataDic["redDiam"].ToString();
            // redGold is written into the user's gold key rather than into ActivityRewardMgr.
            if (dataDic.ContainsKey("redGold"))
                DataSingleton<UserMgr>.instance.SetValue(UserKey.gold.ToString(), dataDic["redGold"].ToString(), true);
            if (dataDic.ContainsKey("redRemind"))
            {
                // Only the exact string "1" turns the share red point on; any other value turns it
                // off. RefreshRedPoints is broadcast so the indicators redraw.
                DataSingleton<ActivityRewardMgr>.instance.RBShareHasRedPoint = dataDic["redRemind"].ToString() == "1";
                Messenger.Broadcast("RefreshRedPoints");
            }

            // Without a MainPageMgr the data above is still stored, but no page is refreshed or
            // opened.
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                // With the manage page visible, a "success" message is shown as a tip and the
                // share red point is forced on. The page is then refreshed through
                // UpdateSendRedBagData.
                if (MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage != null && MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage.IsShow)
                {
                    if (dataDic.ContainsKey("success"))
                    {//发红包成功后跳转至红包管理界面
                        MonoSingleton<CommonPageMgr>.instance.BringTextTip(dataDic["success"].ToString());
                        DataSingleton<ActivityRewardMgr>.instance.RBShareHasRedPoint = true;
                        Messenger.Broadcast("RefreshRedPoints");
                    }
                    Messenger.Broadcast("UpdateSendRedBagData");
                }
                else
                {
                    // When the manage page does not exist or is hidden, it is opened instead of
                    // refreshed.
                    if (MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage == null || 
                        (MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage != null && !MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage.IsShow))
                    {
                        MonoSingleton<MainPageMgr>.instance.BringPageRedBagManage(true);
                    }
                }

            }
        }
    }

    //领取红包列表数据
    public void GrabRedBagData(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            // GrabhasNextPage is also written by GetMyRedBagData, so it holds whichever paged list
            // response came last.
            if (dataDic.ContainsKey("hasNextPage"))
                DataSingleton<ActivityRewardMgr>.instance.GrabhasNextPage = dataDic["hasNextPage"].ToString();
            if (dataDic.ContainsKey("redBags"))
            {
                List<object> redBags = dataDic["redBags"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.GrabRecordData = redBags;
            }
            // UpdateGrabRedBagData fires even when "redBags" is missing, so the page redraws with
            // the list it already has.
            Messenger.Broadcast("UpdateGrabRedBagData");
        }
    }

    //领取单个红包奖励（改变红包状态）
    public void GrabRBGetReward(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            // Rewards are applied only when present, but ChangeRedBagState is broadcast for any
            // response that has "data".
            if (dataDic.ContainsKey("rewards"))
            {
                Dictionary<string, object> rewards = dataDic["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
            }
            Messenger.Broadcast("ChangeRedBagState");
        }
    }

    //玩家收集的红包数据
    public void GetMyRedBagData(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            if (dataDic.ContainsKey("hasNextPage"))
                DataSingleton<ActivityRewardMgr>.instance.GrabhasNextPage = dataDic["hasNextPage"].ToString();
            // The sent and received lists are independent. Each one is stored and announced with
            // its own event only when it is present.
            if (dataDic.ContainsKey("sendRedBags"))
            {
                List<object> sendRedBags = dataDic["sendRedBags"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.MySendRedBagData = sendRedBags;
                Messenger.Broadcast("UpdateMySendRedBagData");
            }

            if (dataDic.ContainsKey("receiveRedBags"))
            {
                List<object> receiveRedBags = dataDic["receiveRedBags"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.MyGrabRedBagData = receiveRedBags;
                Messenger.Broadcast("UpdateMyGrabRedBagData");
            }
        }
    }

    //排行榜数据
    public void GetRedBagRankData(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            // Rank and amount are stored as strings. Missing keys keep their earlier values.
            if (dataDic.ContainsKey("myRank"))
                DataSingleton<ActivityRewardMgr>.instance.MyRBRank = dataDic["myRank"].ToString();
            if (dataDic.ContainsKey("mySendMoney"))
                DataSingleton<ActivityRewardMgr>.instance.MyRBItemNumber = dataDic["mySendMoney"].ToString();
            // diamRanks and goldRanks are both stored into the same RedBagRankData field.
            if (dataDic.ContainsKey("diamRanks"))
            {
                List<object> diamRanks = dataDic["diamRanks"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.RedBagRankData = diamRanks;
            }

            if (dataDic.ContainsKey("goldRanks"))
            {
                List<object> goldRanks = dataDic["goldRanks"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.RedBagRankData = goldRanks;
            }
            // The rank page is told to redraw even if none of the rank fields were present.
            Messenger.Broadcast("UpdateRedBagRankData");
        }
    }
    #endregion

    //魅族领取奖励后拿到回传的奖励数据
    public void GetMeizuRewardData(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            // gradeInfos replaces MeiZuReward before either branch below runs, so both the refresh
            // and the newly opened page see it.
            if (dataDic.ContainsKey("gradeInfos"))
            {
                List<object> RewardStatus = dataDic["gradeInfos"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.MeiZuReward = RewardStatus;
            }
            // A "rewards" entry marks a claim and refreshes the open page. Without it, the
            // response is treated as an opening request: the page is opened first, then
            // OnOpenPageLookInfo is broadcast.
            if (dataDic.ContainsKey("rewards"))
            {
                Dictionary<string, object> rewards = dataDic["rewards"] as Dictionary<string, object>;
               
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
                Messenger.Broadcast("UpdateMeizuRewardData");
            }
            else
            {
                MonoSingleton<MainPageMgr>.instance.BringPageMeiZuReward(true);
                Messenger.Broadcast("OnOpenPageLookInfo");
            }
        }
    }

    //领取奖励成功后 后台返回的新的数据
    public void GetBoxDimensionReward(System.Object datas)
    {
        // Follows the same field order as OpenBoxDimensionLock, but applies and shows the claimed
        // rewards before the list is replaced and the page redraws.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            if (dataDic.ContainsKey("startTime") && dataDic.ContainsKey("endTime"))
            {
                DataSingleton<ActivityRewardMgr>.instance.CYHLActivityTime = Tools.GetActivityTime(dataDic["startTime"].ToString(), dataDic["endTime"].ToString());
            }
            if (dataDic.ContainsKey("comucopiaKey"))
            {
                DataSingleton<ActivityRewardMgr>.instance.CYHLCurrentKey = dataDic["comucopiaKey"].ToString();
            }
            if (dataDic.ContainsKey("isLock"))
            {
                DataSingleton<ActivityRewardMgr>.instance.CYHLKeyState = dataDic["isLock"].ToString();
            }
            if (dataDic.ContainsKey("rewards"))
            {
                Dictionary<string, object> rewards = dataDic["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
            }

            if (dataDic.ContainsKey("infos"))
            {
                List<object> infos = dataDic["infos"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.CYHLList = infos;
                // The red point is recomputed from the new list, because a claim can change
                // whether anything is left to collect.
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_dimensionGift", DataSingleton<ActivityRewardMgr>.instance.CYHLRedPoint());
                Messenger.Broadcast("BrushBoxDimension");
            }
        }

    }

    //至尊礼包购买成功返回数据
    public void BuyVipPackage(System.Object datas)
    {
        Dictionary<string, object> dics = datas as Dictionary<string, object>;
        if (dics.ContainsKey("data"))
        {
            Dictionary<string, object> dics1 = dics["data"] as Dictionary<string, object>;
            if (dics1.ContainsKey("diamCost"))
            {
                // diamCost is parsed to an int and converted back to a string, so only integer
                // text is accepted; int.Parse throws otherwise. The value is written with the
                // UserKey overload and false as the third argument.
                int dmCost = int.Parse(dics1["diamCost"].ToString());

                DataSingleton<UserMgr>.instance.SetValue(UserKey.diam, dmCost.ToString(), false);

            }
            if (dics1.ContainsKey("rewards"))
            {

                Dictionary<string, object> dics2 = dics1["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(dics2);
            }

            // The stored package state feeds HaveVipGiftRedPoint below, so it must be written
            // before the red point is recomputed.
            if (dics1.ContainsKey("buyVipPackageState"))
            {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.buyVipPackageState, dics1["buyVipPackageState"].ToString(), false);
            }

            // The VIP red point is recomputed only after the diam, rewards and package state
            // updates. BroadcastRefreshMsg then runs before OnBuyVipPackage.
            DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_vip", DataSingleton<UserMgr>.instance.HaveVipGiftRedPoint());
            DataSingleton<UserMgr>.instance.BroadcastRefreshMsg();

            //打开领取界面
            Messenger.Broadcast("OnBuyVipPackage");
        }
    }

    /// <summary>
    /// The whole "data" dictionary is handed to UpdateUserProperty, which applies whatever user
    /// fields it carries. BuySkillPoints is then broadcast.
    /// </summary>
    public void BuySkillPoints(System.Object datas)
    {
        Dictionary<string, object> dics = datas as Dictionary<string, object>;
        if (dics.ContainsKey("data"))
        {
            Dictionary<string, object> dics1 = dics["data"] as Dictionary<string, object>;
            DataSingleton<UserMgr>.instance.UpdateUserProperty(dics1);
            Messenger.Broadcast("BuySkillPoints");
        }
    }


    //请求赏金任务数据
    public void GetBountyTaskData(System.Object datas)
    {
        // Unlike most handlers here, "data" is read without a ContainsKey check. A response
        // without it throws KeyNotFoundException from the dictionary indexer.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
        DataSingleton<UserDailyTaskMgr>.instance.ApplyBountyData(dataDic);
    }


    /// <summary>
    /// 关闭赏金信息界面并开启任务
    /// </summary>
    /// <param name="datas"></param>
    public void OpenBountyTask(System.Object datas)
    {
        // The bounty info page is closed, when MainPageMgr exists, before the raw response is
        // passed to UserDailyTaskMgr.OpenBountyTask.
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageShowBountyInfo(false);
        }
        DataSingleton<UserDailyTaskMgr>.instance.OpenBountyTask(datas);
    }


    // 提交赏金任务进度 - 赏金:任务面板  赏金 单个
    public void GetBountyReward(System.Object datas)
    {
        // 对于数据的解析调用
        DataSingleton<UserDailyTaskMgr>.instance.GetBountyReward(datas);

        // 打开奖励面板
        MonoSingleton<MainPageMgr>.instance.BringPageBountyReward(true, datas);
    }


    /// <summary>
    /// Handled exactly like GetBountyReward: the reward data is parsed and then the reward page is
    /// opened with the same response.
    /// </summary>
    public void CostGetBountyReward(System.Object datas)
    {
        GetBountyReward(datas);
    }

    // 提交赏金任务神秘商店进度 - 神秘商店领取赏金 
    public void GetBountyBoxReward(System.Object datas)
    {
        // 对于数据的解析调用
        DataSingleton<UserDailyTaskMgr>.instance.GetBountyBoxReward(datas);
    }

    // 装备一件套装
    public void OnEquipAddSuit(System.Object datas)
    {
        // "data" is read without a presence check, and the user's properties are refreshed from it
        // before OnEquipAddSuit fires.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;

        //加成重新获取
        DataSingleton<UserMgr>.instance.UpdateUserProperty(dataDic);
        

        Messenger.Broadcast("OnEquipAddSuit");
    }

    // 神坛pvp匹配
    public void GodPvpMatch(System.Object datas)
    {
        // The raw response goes to PvpUserMgr before anything is read here. After that, the battle
        // count is stored and the match data is kept for later use.
        DataSingleton<PvpUserMgr>.instance.GodPvpOnMatchData(datas);
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
        // UserKey.battleCount + "" yields the enum member's name as the key. Concatenating with ""
        // turns a null battleCount value into an empty string rather than throwing.
        DataSingleton<UserMgr>.instance.SetValue(UserKey.battleCount + "", dataDic["battleCount"] + "", true);
        DataSingleton<UserDailyTaskMgr>.instance.godPvpMatchData = dataDic;
        Debug.Log("is receive");
        // PvpGodMatchEndCallBack is broadcast only after godPvpMatchData has been assigned, so its
        // listeners can read it.
        Messenger.Broadcast("PvpGodMatchEndCallBack");

    }

    // 神坛pvp战斗
    public void GodPvpFight(System.Object datas)
    {
        // 战斗数据运算
        DataSingleton<PvpUserMgr>.instance.OnMatchData(datas);
        // OnMatchData processes the raw response before godPvpFightData is stored and
        // ShowGodPvpSelect fires.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        DataSingleton<UserDailyTaskMgr>.instance.godPvpFightData = msg["data"] as Dictionary<string, object>;
        Messenger.Broadcast("ShowGodPvpSelect");
    }
    // 购买次数--神坛pvp
    public void BuyGodPvpMatchTimes(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
        // Whatever user properties come back are applied before BuyGodPvpMatchTimes is broadcast.
        DataSingleton<UserMgr>.instance.UpdateUserProperty(dataDic);
        Messenger.Broadcast("BuyGodPvpMatchTimes");
    }
    //神坛pvp排行榜
    public void GetGodPvpRank(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
        // Both "rank" and "my" are read with the indexer, so each must be present. The ranking
        // page then opens with "4".
        DataSingleton<UserDailyTaskMgr>.instance.godPvpRanks = dataDic["rank"] as List<object>;
        DataSingleton<UserDailyTaskMgr>.instance.godPvpMyRank = dataDic["my"] as Dictionary<string, object>;
        MonoSingleton<MainPageMgr>.instance.BringPageRanking(true, "4");
    }
    //神坛pvp历史
    public void GetGodPvpHistory(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
        // The history list is read from the "rank" key as well, and stored separately as
        // godPvpHistorys.
        DataSingleton<UserDailyTaskMgr>.instance.godPvpHistorys = dataDic["rank"] as List<object>;
        Messenger.Broadcast("ShowGodPvpHistory");
    }
    //神坛pvp结果
    public void GetGodPvpResult(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
        // The result dictionary is passed straight to LevelManager; nothing is stored here.
        MonoSingleton<LevelManager>.instance.BringGodPvpResult(dataDic);
    }
    //神坛pvp战报
    public void GetGodPvpLog(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        // The battle log is a list that is not stored. It only reaches ShowGodPvpLog listeners as
        // the event argument.
        List<object> dataDic = msg["data"] as List<object>;
        Messenger<List<object>>.Broadcast("ShowGodPvpLog", dataDic);
    }
    //神坛pvp信息
    public void GetGodPvpInfo(System.Object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
        // The info dictionary is stored even when MainPageMgr does not exist; only the page
        // opening depends on it.
        DataSingleton<UserDailyTaskMgr>.instance.myGodPvpRank = dataDic;
        if (MonoSingleton<MainPageMgr>.IsExist())
        {         
            MonoSingleton<MainPageMgr>.instance.BringPageGodPvp(true);
        }
    }
    //神坛pvp商城
    public void GetGodPvpStoreData(System.Object datas)
    {
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            // Both store pages are opened with StoreType.GodPvp before the data event, so their
            // listeners can receive it.
            MonoSingleton<MainPageMgr>.instance.BringPageAllStore(true, StoreType.GodPvp);
            MonoSingleton<MainPageMgr>.instance.BringStorePage(true, StoreType.GodPvp);
        }
        // The raw response is broadcast as an object whether or not the pages above were opened.
        Messenger<object>.Broadcast("GetGodPvpStoreData", datas);
    }
}
