/*
 * Applies server replies for the guild protoss and hugemoney features, notices, the version check,
 * pay activities and in-app purchases to the client's shared state. Each handler receives the
 * decoded reply as a Dictionary<string, object> whose payload sits under "data". It copies fields
 * into singleton managers such as UserMgr, UserIAPMgr and UserPayActivityMgr, then raises
 * Messenger events or opens pages so the UI can refresh. The pay-activity handlers follow one
 * pattern: store the data, broadcast, then open either the pay-activity page or a child page under
 * it, depending on UserPayActivityMgr.waitRequestId. The three purchase-result handlers share one
 * way of counting purchases by cid. UpdateOrderInfo sets IAPFactory.isShowRewards, and
 * RequestIapResult reads it.
 */
using System;
using System.Collections.Generic;



public partial class HttpCallBack
{

    /// <summary>
    /// Stores the protoss refresh stamp and passes each list under "matchDatas" to its PvP manager.
    /// Every sub-key is optional, so a partial reply updates only the managers whose keys are
    /// present.
    /// </summary>
    public void BrushProtossEnemyData(object datas)
    {
        // datas must be a Dictionary<string, object>, because the "as" cast turns any other type
        // into null and the ContainsKey call below then has nothing to call on.
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        if (dataDic.ContainsKey("data"))
        {
            Dictionary<string, object> data = dataDic["data"] as Dictionary<string, object>;
            if (data.ContainsKey("protossBrushStamp"))
            {
                // An empty stamp is logged and not written, so UserMgr keeps whatever stamp it
                // held before.
                if (!string.IsNullOrEmpty(data["protossBrushStamp"].ToString()))
                {
                    DataSingleton<UserMgr>.instance.SetValue(UserKey.protossBrushStamp.ToString(), data["protossBrushStamp"].ToString(), true);
                }
                else
                {
                    Debuger.LogError("no protossBrushStamp");
                }
            }
            if (data.ContainsKey("matchDatas"))
            {
                Dictionary<string, object> matchDatas = data["matchDatas"] as Dictionary<string, object>;
                if (matchDatas.ContainsKey("users"))
                {
                    List<object> users = matchDatas["users"] as List<object>;
                    DataSingleton<PvpUserMgr>.instance.ApplyDataBase(users);
                }
                if (matchDatas.ContainsKey("roles"))
                {
                    List<object> roles = matchDatas["roles"] as List<object>;
                    DataSingleton<PvpUserRolesMgr>.instance.ApplyDataBase(roles);
                }
                if (matchDatas.ContainsKey("equis"))
                {
                    List<object> equis = matchDatas["equis"] as List<object>;
                    DataSingleton<PvpUserEquipMgr>.instance.ApplyDataBase(equis);
                }
                if (matchDatas.ContainsKey("selfRoles"))
                {
                    List<object> selfRoles = matchDatas["selfRoles"] as List<object>;
                    // Own roles are not replaced as a table. Only the defpos field of the
                    // UserRolesMgr entry under each returned role id is overwritten with the
                    // server's value, so each id must already be held there.
                    foreach (object item in selfRoles)
                    {
                        Dictionary<string, object> role = item as Dictionary<string, object>;
                        string roleId = role["id"].ToString();
                        string defPos = role["defPos"].ToString();
                        DataSingleton<UserRolesMgr>.instance.IdDataDic[roleId][UserRolesKey.defpos.ToString()] = defPos;
                    }
                }
                if (matchDatas.ContainsKey("talents"))
                {
                    List<object> talents = matchDatas["talents"] as List<object>;
                    DataSingleton<PvpUserTalentMgr>.instance.ApplyDataBase(talents);
                }
                // The cooldown is broadcast only while the main page exists. "cdTime" is read with
                // int.Parse, so it must be integer text in any reply that carries "matchDatas" and
                // reaches this point.
                if (MonoSingleton<MainPageMgr>.IsExist())
                {
                    Messenger<int>.Broadcast("BrushProtossEnemyData", int.Parse(data["cdTime"].ToString()));
                }
            }
        }
    }

    /// <summary>
    /// Records the guild protoss rank and point totals, reports an error code if one is sent, and
    /// applies rewards. The error and reward parts are not exclusive, so one reply can raise both
    /// events.
    /// </summary>
    public void ProtossGetReward(object datas)
    {
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        if (dataDic.ContainsKey("data"))
        {
            Dictionary<string, object> data = dataDic["data"] as Dictionary<string, object>;
            // keys and values are parallel lists, and each optional field adds its key and value
            // at the same index. Example: a reply with xlRewdPot=5 and lootProtoss=3 gives keys
            // [xlRewdPot, lootProtoss] and values ["5", "3"].
            List<string> keys = new List<string>();
            List<string> values = new List<string>();
            if (data.ContainsKey("rank"))
            {
                // The rank goes into a static field on Constant rather than into UserMgr, so it is
                // read from there and not through the user key table.
                Constant.MyGuildProtossRanking = data["rank"].ToString();
            }
            if (data.ContainsKey("xlRewdPot"))
            {
                keys.Add(UserKey.xlRewdPot.ToString());
                values.Add(data["xlRewdPot"].ToString());
            }
            if (data.ContainsKey("baseProtoss"))
            {
                keys.Add(UserKey.baseProtoss.ToString());
                values.Add(data["baseProtoss"].ToString());
            }
            if (data.ContainsKey("lootProtoss"))
            {
                keys.Add(UserKey.lootProtoss.ToString());
                values.Add(data["lootProtoss"].ToString());
            }
            // SetValues is called even when no field matched, and then both lists are empty.
            DataSingleton<UserMgr>.instance.SetValues(keys, values);
            if (data.ContainsKey("infocode"))
            {
                // The server's infocode is used as a localization key, and the translated text is
                // sent to listeners.
                Messenger<string>.Broadcast("ProtossGetRewardError", DataSingleton<LocalizationMgr>.instance.GetValue(data["infocode"].ToString()));
            }
            if (data.ContainsKey("rewards"))
            {
                Dictionary<string, object> rewards = data["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateUserProperty(rewards);
                Messenger.Broadcast("ProtossGetRewardOK");
            }
        }
    }

    /// <summary>
    /// Spreads the guild hugemoney overview across several managers. It then uses "type" to pick
    /// which screen refreshes, and finally refreshes the fight-state page whenever that page is
    /// showing.
    /// </summary>
    public void GetGuildHugemoneyData(object datas)
    {
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        if (dataDic.ContainsKey("data"))
        {
            Dictionary<string, object> data = dataDic["data"] as Dictionary<string, object>;
            if (data.ContainsKey("battleRank"))
            {
                List<object> battleRank = data["battleRank"] as List<object>;
                DataSingleton<Guild_battle_rankMgr>.instance.ApplyDataBase(battleRank);
            }
            if (data.ContainsKey("protossRank"))
            {
                List<object> protossRank = data["protossRank"] as List<object>;
                DataSingleton<GuildMgr>.instance.GuildProtossRanking = protossRank;
            }
            if (data.ContainsKey("forecast"))
            {
                List<object> forecast = data["forecast"] as List<object>;
                // A forecast list with at least one entry sets the flag to "1". An empty list, or
                // a value that is not a list, sets it to "0". The list, possibly null, is still
                // handed to the forecast manager.
                if (forecast != null && forecast.Count >= 1)
                {
                    MonoSingleton<GameControl>.instance.IsSendForecase = "1";
                }
                else
                {
                    MonoSingleton<GameControl>.instance.IsSendForecase = "0";
                }
                DataSingleton<GuildBattleForecastMgr>.instance.ApplyDataBase(forecast);
            }
            if (data.ContainsKey("battleOrder"))
            {
                List<object> battleOrder = data["battleOrder"] as List<object>;
                DataSingleton<Guild_req_battleMgr>.instance.ApplyDataBase(battleOrder);
            }
            if (data.ContainsKey("events"))
            {
                List<object> events = data["events"] as List<object>;
                DataSingleton<Guild_winMgr>.instance.ApplyDataBase(events);
                Debuger.Log("获胜数据：" + MiniJSON.Json.Serialize(DataSingleton<Guild_winMgr>.instance.IdDataDic) + ";events=" + MiniJSON.Json.Serialize(events));
            }
            // The type values "0" to "3" are mutually exclusive, so at most one branch runs. Type
            // "0" opens the hugemoney page directly, and "1" to "3" only broadcast refresh events.
            // Any other value changes nothing here.
            if (data.ContainsKey("type"))
            {
                if (data["type"].ToString() == "0")
                {
                    MonoSingleton<MainPageMgr>.instance.BringpageHugemony(true);
                }
                if (data["type"].ToString() == "1")
                {
                    Messenger.Broadcast("BrushHugemoneyData");
                }
                if (data["type"].ToString() == "2")
                {
                    Messenger.Broadcast("BrushHugemoneySelectTeamData");
                }
                if (data["type"].ToString() == "3")
                {
                    Messenger.Broadcast("BrushHugemoneyHall");
                }
            }
            // This check is separate from "type", so the fight-state page is also refreshed after
            // a type-driven refresh whenever that page exists and is showing.
            if (MonoSingleton<MainPageMgr>.instance.Context.pageHugemoneyFightState != null && MonoSingleton<MainPageMgr>.instance.Context.pageHugemoneyFightState.IsShow)
            {
                Messenger.Broadcast("BrushPageHugemoneyFightState");
            }
        }
    }

    /// <summary>
    /// The payload itself is ignored. Having a "data" key is enough to raise the team-info event
    /// and the red-point refresh.
    /// </summary>
    public void SendhugemoneyTeamInfor(object datas)
    {
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        if (dataDic.ContainsKey("data"))
        {
            Messenger.Broadcast("SendhugemoneyTeamInfor");
            Messenger.Broadcast("RefreshRedPoints");
        }
    }

    /// <summary>
    /// Marks the forecast as sent on the client and updates gold if the reply carries it. This is
    /// the same flag that GetGuildHugemoneyData derives from the forecast list.
    /// </summary>
    public void SendForecaseData(object datas)
    {
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        if (dataDic.ContainsKey("data"))
        {
            Dictionary<string, object> data = dataDic["data"] as Dictionary<string, object>;
            // The flag is set before gold is read, so it changes even when the reply has no gold
            // field.
            MonoSingleton<GameControl>.instance.IsSendForecase = "1";
            if (data.ContainsKey("gold"))
            {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.gold.ToString(), data["gold"].ToString(), true);
            }
            Messenger.Broadcast("SendForecaseData");
            Messenger.Broadcast("RefreshRedPoints");
        }
    }

    /// <summary>
    /// Like SendhugemoneyTeamInfor, this reacts only to "data" being present and broadcasts success
    /// plus a red-point refresh.
    /// </summary>
    public void SendHugemoneyHeroData(object datas)
    {
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        if (dataDic.ContainsKey("data"))
        {
            Messenger.Broadcast("SendHugemoneyHeroDataSuccess");
            Messenger.Broadcast("RefreshRedPoints");
        }
    }

    /// <summary>
    /// Stores team info and war results for Guild_team_winMgr.
    /// </summary>
    public void GetTeamWinOrLoseInfor(object datas)
    {
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        if (dataDic.ContainsKey("data"))
        {
            Dictionary<string, object> data = dataDic["data"] as Dictionary<string, object>;
            if (data.ContainsKey("teamInfos"))
            {
                Dictionary<string, object> teamInfos = data["teamInfos"] as Dictionary<string, object>;
                // teamInfos is assigned as a whole dictionary rather than applied entry by entry.
                DataSingleton<Guild_team_winMgr>.instance.UserDatas = teamInfos;
            }
            if (data.ContainsKey("teamWarResults"))
            {
                List<object> teamWarResults = data["teamWarResults"] as List<object>;
                DataSingleton<Guild_team_winMgr>.instance.ApplyDataBase(teamWarResults);
                // The event fires only when "teamWarResults" is present, so a reply with only
                // teamInfos updates the manager without telling listeners.
                Messenger.Broadcast("GetTeamWinOrLoseInfor");
            }
        }
    }

    /// <summary>
    /// Turns the notice list into NoticeData records and hands them to NoticeMgr in one batch.
    /// </summary>
    public void GetNoticeData(object datas)
    {
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        if (dataDic.ContainsKey("data"))
        {
            // Here "data" is a list, unlike the other handlers, where it is a dictionary.
            List<object> data = dataDic["data"] as List<object>;
            List<NoticeMgr.NoticeData> notices = new List<NoticeMgr.NoticeData>();
            for (int i = 0; i < data.Count; i++)
            {
                Dictionary<string, object> item = data[i] as Dictionary<string, object>;
                NoticeMgr.NoticeData notice = new NoticeMgr.NoticeData();
                // Every field is parsed with int.Parse or long.Parse. A missing or non-numeric
                // field in any entry throws before AddData, so no notice from that reply is added.
                // Server names map to different fields: rangeTime goes to offsetTime, startTime to
                // beginTime and repeat to loopTimes.
                notice.level = int.Parse(item["level"].ToString());
                notice.content = item["content"].ToString();
                notice.id = int.Parse(item["id"].ToString());
                notice.offsetTime = int.Parse(item["rangeTime"].ToString());
                notice.beginTime = long.Parse(item["startTime"].ToString());
                notice.loopTimes = int.Parse(item["repeat"].ToString());
                notices.Add(notice);
            }
            DataSingleton<NoticeMgr>.instance.AddData(notices);
        }
    }

    /// <summary>
    /// Handles the version-check reply and acts on "isDown". It continues startup, offers an
    /// optional update, forces an update or shows an error tip.
    /// </summary>
    public void ManageVersionData(object datas)
    {
        ServerSetting serverSetting = MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting;
        // requestDic is built up front because onUpdate sends it again to the login URL after
        // opening the download address.
        Dictionary<string, object> requestDic = new Dictionary<string, object>();
        string releaseVersion = MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.releaseVersion;
        requestDic.Add("fpdlmVersion", releaseVersion);
        requestDic.Add("fpdlmName", serverSetting.gameName);
        requestDic.Add("channelId", serverSetting.ios_ChannelId);
        // isDown starts at 3, so a reply without "data" falls through to the error tip at the end.
        int isDown = 3;
        // The lambdas below capture downAddress as a variable, not as a value. The address
        // assigned later from the reply is what OpenURL receives when a button is pressed.
        string downAddress = string.Empty;
        string content = string.Empty;
        // title and content are never assigned, so both alert pages are shown with empty title and
        // body strings.
        string title = string.Empty;
        Action onUpdate = () =>
        {
            UnityEngine.Application.OpenURL(downAddress);
            MonoSingleton<HttpRequestControl>.instance.SendRequestByUrl("10002", requestDic, true, serverSetting.GetLoginUrl());
        };
        // A forced update opens the download address and quits the application, so no path
        // continues startup.
        Action onForceUpdate = () =>
        {
            UnityEngine.Application.OpenURL(downAddress);
            UnityEngine.Application.Quit();
        };
        // Skipping takes the same route as isDown 0 and continues with HasGetServerVersion.
        Action onSkip = () =>
        {
            MonoSingleton<ServiceManager>.instance.HasGetServerVersion();
        };
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        if (dataDic.ContainsKey("data"))
        {
            Dictionary<string, object> data = dataDic["data"] as Dictionary<string, object>;
            downAddress = data["downAddress"].ToString();
            isDown = int.Parse(data["isDown"].ToString());
            Debuger.LogWarning("ManageVersionData  回调 数据成功！！！    " + downAddress + "   " + isDown);
        }
        else
        {
            Debuger.LogError("ManageVersionData  未回调 数据成功！！！");
        }
        // Example: isDown "1" shows the two-button alert, where the first button runs onUpdate and
        // the second runs onSkip. isDown "2" shows the single-button alert bound to onForceUpdate.
        if (isDown == 0)
        {
            MonoSingleton<ServiceManager>.instance.HasGetServerVersion();
        }
        else if (isDown == 1)
        {
            MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(title, content, onUpdate, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), onSkip, DataSingleton<LocalizationMgr>.instance.GetValue("取消"));
        }
        else if (isDown == 2)
        {
            MonoSingleton<CommonPageMgr>.instance.BringAlertPage(title, content, onForceUpdate, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), false, string.Empty);
        }
        else
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("数据出现错误，请重新登录"));
        }
    }

    /// <summary>
    /// Loads sign-in data into UserPayActivityMgr and broadcasts it. If waitRequestId is "8001",
    /// the pay-activity page is opened. Otherwise the sign-in child page is opened under
    /// MainPageMgr.pagePayActivity.
    /// </summary>
    public void GetSignInData(object datas)
    {
        DataSingleton<UserPayActivityMgr>.instance.CheckSignInData(datas);
        Messenger.Broadcast("GetSignInData");
        if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8001")
        {
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
            }
        }
        else
        {
            // MainPageMgr.instance is read here without the IsExist check used in the other
            // branch, so this path expects the main page manager and its pagePayActivity to be
            // available.
            MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageSignIn", MonoSingleton<MainPageMgr>.instance.pagePayActivity, string.Empty);
        }
    }

    /// <summary>
    /// Follows the same store, broadcast and open pattern as GetSignInData, with LevelRewardMgr, id
    /// "8003" and the level-reward child page.
    /// </summary>
    public void GetLevelReward(object datas)
    {
        DataSingleton<LevelRewardMgr>.instance.SetData(datas);
        Messenger.Broadcast("GetLevelRewardData");
        if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8003")
        {
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
            }
        }
        else
        {
            MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageLevelReward", MonoSingleton<MainPageMgr>.instance.pagePayActivity, string.Empty);
        }
    }

    /// <summary>
    /// Same pattern with SwordRewardMgr and id "8009". Listeners subscribe to the event name
    /// "GetFightValRewardData", not to a name matching this method.
    /// </summary>
    public void GetSwordReward(object datas)
    {
        DataSingleton<SwordRewardMgr>.instance.SetData(datas);
        Messenger.Broadcast("GetFightValRewardData");
        if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8009")
        {
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
            }
        }
        else
        {
            MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageFightValReward", MonoSingleton<MainPageMgr>.instance.pagePayActivity, string.Empty);
        }
    }

    /// <summary>
    /// Unlike the other sign-in style handlers, this does not check waitRequestId. It opens the
    /// 30-day page whenever the main page exists and broadcasts after that.
    /// </summary>
    public void Get30SignInData(object datas)
    {
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        // "data" is read without a ContainsKey check, so a reply missing it passes null to
        // SetData.
        DataSingleton<SignIn30DayMgr>.instance.SetData(dataDic["data"] as Dictionary<string, object>);
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPage30SignIn(true, true);
        }
        Messenger.Broadcast("Get30SignInData");
    }

    /// <summary>
    /// Same pattern with GrowupFundMgr, id "8004" and the growup fund child page.
    /// </summary>
    public void GetGowupFundData(object datas)
    {
        DataSingleton<GrowupFundMgr>.instance.SetData(datas);
        Messenger.Broadcast("GetGowupFundData");
        if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8004")
        {
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
            }
        }
        else
        {
            MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageGowupFund", MonoSingleton<MainPageMgr>.instance.pagePayActivity, string.Empty);
        }
    }

    /// <summary>
    /// After a purchase, the GetGowupFundData event is raised again, so the same listeners that
    /// draw the fund data refresh.
    /// </summary>
    public void BuyGowupFund(object datas)
    {
        DataSingleton<GrowupFundMgr>.instance.Buy(datas);
        Messenger.Broadcast("GetGowupFundData");
    }

    public void GetPayActivityData(object datas)
    {
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        // Only the presence of an "openUI" key matters for the flag; its value is never read.
        DataSingleton<UserPayActivityMgr>.instance.ApplyData(dataDic["data"] as List<object>, dataDic.ContainsKey("openUI"));
    }

    /// <summary>
    /// Same pattern with GetPowerMgr, id "2051" and the get-power child page.
    /// </summary>
    public void GetPowerData(object datas)
    {
        DataSingleton<GetPowerMgr>.instance.SetData(datas);
        Messenger.Broadcast("GetPowerData");
        if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "2051")
        {
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
            }
        }
        else
        {
            MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageGetPower", MonoSingleton<MainPageMgr>.instance.pagePayActivity, string.Empty);
        }
    }

    /// <summary>
    /// Fills UserIAPMgr from the server list. This is the table that the purchase-result handlers
    /// below search by cid to count repeat purchases.
    /// </summary>
    public void GetUserIAPData(object datas)
    {
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        if (dataDic.ContainsKey("data"))
        {
            List<object> data = dataDic["data"] as List<object>;
            DataSingleton<UserIAPMgr>.instance.ApplyDataBase(data);
        }
    }

    /// <summary>
    /// Applies a purchase reply. It updates the purchase count, grants daily and normal rewards,
    /// marks the first payment, and forwards any transactionId for verification.
    /// </summary>
    public void BuyIAP(object datas)
    {
        Debuger.Log("---------------------------------------- BuyIAP -------------------------: " + datas.ToString());
        // orderId is read only for the log line below and is not used after that.
        string orderId = string.Empty;
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        if (dataDic.ContainsKey("data"))
        {
            Dictionary<string, object> data = dataDic["data"] as Dictionary<string, object>;
            if (data.ContainsKey("orderId"))
            {
                orderId = data["orderId"].ToString();
                Debuger.Log("--------------------BuyIAP   8888回调------------- 订单 OrderId : " + orderId);
            }
            if (data.ContainsKey("purchase"))
            {
                Dictionary<string, object> purchase = data["purchase"] as Dictionary<string, object>;
                bool isFirst = false;
                // Every IAP entry whose cid equals the purchase cid gets its string buyCount
                // raised by one, for example "2" becomes "3". If no entry matched, the purchase is
                // added as a new entry. Writing into dic.Value changes the inner dictionary, not
                // the collection being enumerated.
                foreach (KeyValuePair<string, Dictionary<string, string>> dic in DataSingleton<UserIAPMgr>.instance.IdDataDic)
                {
                    if (dic.Value[UserIAPKey.cid.ToString()] == purchase["cid"].ToString())
                    {
                        dic.Value[UserIAPKey.buyCount.ToString()] = (int.Parse(dic.Value[UserIAPKey.buyCount.ToString()]) + 1).ToString();
                        isFirst = true;
                    }
                }
                if (!isFirst)
                {
                    DataSingleton<UserIAPMgr>.instance.ApplyOneData(purchase);
                }
            }
            if (data.ContainsKey("dailyReward"))
            {
                Dictionary<string, object> dailyReward = data["dailyReward"] as Dictionary<string, object>;
                // A non-empty dailyReward is granted with the reward display, and "rewards" is
                // then applied. An empty one applies "rewards" and shows the localized purchase
                // tip instead.
                if (dailyReward.Count >= 1)
                {
                    DataSingleton<UserMgr>.instance.UpdateAndShowRewards(dailyReward);
                    Messenger.Broadcast("UpdatedailyReward");
                    if (dailyReward.Count == 0)
                    {
                        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("购买成功"));
                    }
                    if (data.ContainsKey("rewards"))
                    {
                        Dictionary<string, object> rewardsList = data["rewards"] as Dictionary<string, object>;
                        DataSingleton<UserMgr>.instance.UpdateUserProperty(rewardsList);
                        // Any reply with "rewards" must include "isFirst". A value of "1" sets
                        // firstPayState to 1, lights the first-pay red point and raises
                        // GetFirstPayData.
                        if (rewardsList["isFirst"].ToString() == "1")
                        {
                            DataSingleton<UserPayActivityMgr>.instance.firstPayState = 1;
                            DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_firstPunch", true, string.Empty);
                            Messenger.Broadcast("GetFirstPayData");
                        }
                    }
                }
                else
                {
                    if (data.ContainsKey("rewards"))
                    {
                        Dictionary<string, object> rewardsList = data["rewards"] as Dictionary<string, object>;
                        DataSingleton<UserMgr>.instance.UpdateUserProperty(rewardsList);
                        if (rewardsList["isFirst"].ToString() == "1")
                        {
                            DataSingleton<UserPayActivityMgr>.instance.firstPayState = 1;
                            DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_firstPunch", true, string.Empty);
                            Messenger.Broadcast("GetFirstPayData");
                        }
                    }
                    MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("购买成功"));
                }
            }
            // OnBuyIAP is raised whenever "data" is present, whichever reward branches ran.
            Messenger.Broadcast("OnBuyIAP");
            if (data.ContainsKey("transactionId"))
            {
                string transactionId = data["transactionId"].ToString();
                // The transactionId is forwarded by itself, not the whole reply.
                Messenger<string>.Broadcast("VerifiedPurchase", transactionId);
            }
        }
    }

    /// <summary>
    /// Checks that a new order carries both an order id and a product id before handing the whole
    /// reply on.
    /// </summary>
    public void RequestOrderId(object datas)
    {
        Debuger.Log("RequestOrderId  8898");
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        if (dataDic.ContainsKey("data"))
        {
            Dictionary<string, object> data = dataDic["data"] as Dictionary<string, object>;
            string orderId = string.Empty;
            string productId = string.Empty;
            if (data.ContainsKey("orderId"))
            {
                orderId = data["orderId"].ToString();
            }
            if (data.ContainsKey("productId"))
            {
                productId = data["productId"].ToString();
            }
            // If either id is missing or empty, the handler logs and returns without broadcasting,
            // so order listeners receive nothing.
            if (string.IsNullOrEmpty(orderId) || string.IsNullOrEmpty(productId))
            {
                Debuger.Log("OnGetOrderId error,orderId:" + orderId + " iapId:" + productId);
                return;
            }
            // Listeners get the full reply object, not just the "data" dictionary.
            Messenger<object>.Broadcast("OnVellatroGetOrderId", datas);
        }
    }

    /// <summary>
    /// Handles the unfinished-order check. When havOld is "1", it stores the pending product and
    /// order ids on IAPFactory, and on android it immediately sends request 8899 with opcode 2 for
    /// that order.
    /// </summary>
    public void UpdateOrderInfo(object datas)
    {
        Debuger.Log("---------------------------------UpdateOrderInfo-------------------------------");
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        if (dataDic.ContainsKey("data"))
        {
            Dictionary<string, object> data = dataDic["data"] as Dictionary<string, object>;
            string havOld = string.Empty;
            string platform = string.Empty;
            string orderId = string.Empty;
            if (data.ContainsKey("havOld"))
            {
                havOld = data["havOld"].ToString();
            }
            if (data.ContainsKey("platform"))
            {
                platform = data["platform"].ToString();
            }
            if (havOld == "1")
            {
                if (data.ContainsKey("productId"))
                {
                    MonoSingleton<IAPFactory>.instance.iapId = data["productId"].ToString();
                }
                if (data.ContainsKey("orderId"))
                {
                    MonoSingleton<IAPFactory>.instance.tempOrderid = data["orderId"].ToString();
                    // If the reply has no orderId, orderId stays empty, and the android request is
                    // still sent with an empty id.
                    orderId = data["orderId"].ToString();
                }
                Debuger.Log("---------------------------------UpdateOrderInfo------------------------------- 有未完成的订单");
                if (platform == "android")
                {
                    int opcode = 2;
                    Dictionary<string, object> requestDic = new Dictionary<string, object>();
                    requestDic.Add("orderId", orderId);
                    requestDic.Add("opcode", opcode);
                    MonoSingleton<HttpRequestControl>.instance.SendRequest("8899", requestDic, true);
                }
            }
            else
            {
                // isShowRewards is set to true only in this branch. When havOld is "1", the
                // previous value is left unchanged, and RequestIapResult reads that value to
                // choose between showing rewards and granting them silently.
                MonoSingleton<IAPFactory>.instance.isShowRewards = true;
            }
        }
    }

    /// <summary>
    /// Applies a purchase-result reply. It mirrors BuyIAP's purchase counting and reward handling,
    /// but also respects IAPFactory.isShowRewards and reports the purchase and order to other
    /// components.
    /// </summary>
    public void RequestIapResult(object datas)
    {
        Debuger.Log("RequestIapResult  8899");
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;

        if (dataDic.ContainsKey("data"))
        {
            // The success flag is set as soon as "data" exists, before any field is parsed.
            MonoSingleton<IOSInAppPurchase>.instance.isBuySuccess = true;

            Dictionary<string, object> data = dataDic["data"] as Dictionary<string, object>;

            string orderId = string.Empty;
            string productId = string.Empty;
            if (data.ContainsKey("orderId"))
            {
                orderId = data["orderId"].ToString();
            }
            if (data.ContainsKey("productId"))
            {
                productId = data["productId"].ToString();
            }
            if (data.ContainsKey("purchase"))
            {
                Dictionary<string, object> purchase = data["purchase"] as Dictionary<string, object>;
                bool isFirst = false;
                // Same cid matching as BuyIAP: matched entries get buyCount plus one, and an
                // unmatched purchase is added as a new entry.
                foreach (KeyValuePair<string, Dictionary<string, string>> dic in DataSingleton<UserIAPMgr>.instance.IdDataDic)
                {
                    if (dic.Value[UserIAPKey.cid.ToString()] == purchase["cid"].ToString())
                    {
                        dic.Value[UserIAPKey.buyCount.ToString()] = (int.Parse(dic.Value[UserIAPKey.buyCount.ToString()]) + 1).ToString();
                        isFirst = true;
                    }
                }
                if (!isFirst)
                {
                    DataSingleton<UserIAPMgr>.instance.ApplyOneData(purchase);
                }
            }

            if (data.ContainsKey("dailyReward"))
            {
                Dictionary<string, object> dailyReward = data["dailyReward"] as Dictionary<string, object>;
                if (dailyReward.Count >= 1)
                {
                    // If isShowRewards is false, the daily reward is granted without the reward
                    // display. The flag is then set back to true, so later replies show rewards
                    // again unless it is cleared before them.
                    if (MonoSingleton<IAPFactory>.instance.isShowRewards)
                    {
                        DataSingleton<UserMgr>.instance.UpdateAndShowRewards(dailyReward);
                    }
                    else
                    {
                        DataSingleton<UserMgr>.instance.UpdateUserProperty(dailyReward);
                    }
                    MonoSingleton<IAPFactory>.instance.isShowRewards = true;
                    Messenger.Broadcast("UpdatedailyReward");

                    if (dailyReward.Count == 0)
                    {
                        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("购买成功"));
                    }

                    if (data.ContainsKey("rewards"))
                    {
                        Dictionary<string, object> rewardsList = data["rewards"] as Dictionary<string, object>;
                        DataSingleton<UserMgr>.instance.UpdateUserProperty(rewardsList);
                        if (rewardsList["isFirst"].ToString() == "1")
                        {
                            DataSingleton<UserPayActivityMgr>.instance.firstPayState = 1;
                            DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_firstPunch", true, string.Empty);
                            Messenger.Broadcast("GetFirstPayData");
                        }
                    }
                }
                else
                {
                    if (data.ContainsKey("rewards"))
                    {
                        Dictionary<string, object> rewardsList = data["rewards"] as Dictionary<string, object>;
                        DataSingleton<UserMgr>.instance.UpdateUserProperty(rewardsList);
                        if (rewardsList["isFirst"].ToString() == "1")
                        {
                            DataSingleton<UserPayActivityMgr>.instance.firstPayState = 1;
                            DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_firstPunch", true, string.Empty);
                            Messenger.Broadcast("GetFirstPayData");
                        }
                    }
                    MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("购买成功"));

                }
                // Purchase success is reported to VellatroManager only for replies that contain
                // "dailyReward".
                MonoSingleton<Vellatro.VellatroManager>.instance.submitPurchaseSucceededData(datas);
            }

            Messenger.Broadcast("OnBuyIAP");

            // An empty orderId stops the handler only after OnBuyIAP, so purchase listeners have
            // already been told and only the order broadcast is skipped.
            if (string.IsNullOrEmpty(orderId))
            {
                Debuger.Log("OnGetOrderId error,orderId:" + orderId);
                return;
            }
            Debuger.Log("---------------------------------HttpCallback  RequestIapResult----------------------------------");
            Messenger<object>.Broadcast("OnVellatroRequestOrder", datas);
        }
    }



    /// <summary>
    /// Applies a purchase-result reply in a shorter way than RequestIapResult. It has the same cid
    /// counting but no "rewards" or first-pay handling and no isShowRewards check.
    /// </summary>
    public void YYBRequestIapResult(object datas)
    {
        Debuger.Log("RequestIapResult  8999");
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        if (dataDic.ContainsKey("data"))
        {
            Dictionary<string, object> data = dataDic["data"] as Dictionary<string, object>;

            string orderId = string.Empty;
            string productId = string.Empty;
            if (data.ContainsKey("orderId"))
            {
                orderId = data["orderId"].ToString();
            }
            if (data.ContainsKey("productId"))
            {
                productId = data["productId"].ToString();
            }
            if (data.ContainsKey("purchase"))
            {
                Dictionary<string, object> purchase = data["purchase"] as Dictionary<string, object>;
                bool isFirst = false;
                foreach (KeyValuePair<string, Dictionary<string, string>> dic in DataSingleton<UserIAPMgr>.instance.IdDataDic)
                {
                    if (dic.Value[UserIAPKey.cid.ToString()] == purchase["cid"].ToString())
                    {
                        dic.Value[UserIAPKey.buyCount.ToString()] = (int.Parse(dic.Value[UserIAPKey.buyCount.ToString()]) + 1).ToString();
                        isFirst = true;
                    }
                }
                if (!isFirst)
                {
                    DataSingleton<UserIAPMgr>.instance.ApplyOneData(purchase);
                }
            }
            if (data.ContainsKey("dailyReward"))
            {
                Dictionary<string, object> dailyReward = data["dailyReward"] as Dictionary<string, object>;

                // The daily reward is shown without checking its count, so an empty dictionary
                // also goes through UpdateAndShowRewards.
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(dailyReward);

                Messenger.Broadcast("UpdatedailyReward");
                // Here OnBuyIAP is raised only when "dailyReward" is present.
                Messenger.Broadcast("OnBuyIAP");
            }

            // There is no early return. An empty orderId only logs, and a non-empty one forwards
            // the whole reply to order listeners.
            if (string.IsNullOrEmpty(orderId))
            {
                Debuger.Log("OnGetOrderId error,orderId:" + orderId);
            }
            else
            {
                Messenger<object>.Broadcast("OnYingYongBaoRequestOrder", datas);
            }
        }
    }

    public void BuyIAPEditor(object datas)
    {
        // Delegates fully to BuyIAP, so both entry points process a reply the same way.
        BuyIAP(datas);
    }

    /// <summary>
    /// Same pattern as the other pay-activity handlers, with first-pay data, id "8007" and the
    /// first-pay child page.
    /// </summary>
    public void GetFirstPayData(object datas)
    {
        DataSingleton<UserPayActivityMgr>.instance.SetFirstPayData(datas);
        Messenger.Broadcast("GetFirstPayData");
        if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8007")
        {
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
            }
        }
        else
        {
            MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageFirstPay", MonoSingleton<MainPageMgr>.instance.pagePayActivity, string.Empty);
        }
    }

    /// <summary>
    /// Team-buy data is not stored in a manager. It reaches listeners only through the
    /// GetTeamBuyData broadcast, which is sent after the page is brought up.
    /// </summary>
    public void GetTeamBuyData(object datas)
    {
        Dictionary<string, object> dataDic = datas as Dictionary<string, object>;
        // "data" is read without a ContainsKey check, so a reply missing it broadcasts null.
        Dictionary<string, object> data = dataDic["data"] as Dictionary<string, object>;
        if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8902")
        {
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
            }
        }
        else
        {
            MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageTeamBuy", MonoSingleton<MainPageMgr>.instance.pagePayActivity, string.Empty);
        }
        Messenger<Dictionary<string, object>>.Broadcast("GetTeamBuyData", data);
    }
}
