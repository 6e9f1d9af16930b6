/*
 * Handles server responses for the bonus draw event and its leaderboard, server welfare, points
 * gifts, the well feature, stone synthesis, hero reset, guild red packets and wishes, PVP,
 * equipment star-up, washing, the climbing tower, team boss search and the world boss. Each
 * handler receives the decoded JSON response as an object and casts it to a string-keyed
 * dictionary. It then reads its "data" node and copies selected fields into shared singleton
 * managers such as ActivityRewardMgr, UserMgr, climbTowerMgr, WorldBossRankMgr and GameControl.
 * Next it may bring up a page through MainPageMgr, and in most handlers it ends with a Messenger
 * broadcast so listeners read the state already stored. Some handlers guard keys with ContainsKey,
 * while others index directly and throw KeyNotFoundException when a key is absent.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
/// <summary>
/// * 请求回调方法
/// 以JSON命令字区分调用方法
/// </summary>
public partial class HttpCallBack
{
    #region 百科转换
    /// <summary>
    /// 百科转换
    /// </summary>
    /// <param name="datas"></param>
	public void GetBaccaratData(object datas)//瓦西里百科转换抽大奖
	{
        // The "as" cast yields null for a payload that is not a dictionary, and the ContainsKey
        // call below would then throw NullReferenceException; the same holds for every handler in
        // this class.
        Dictionary<string, object> pateMsg = datas as Dictionary<string, object>;
		if (pateMsg.ContainsKey ("data")) 
		{
            Dictionary<string, object> delVars = pateMsg["data"] as Dictionary<string, object>;

            #region 七日百科转换活动
            // Each scalar is kept as its string form, so a numeric issue of 3 is stored as "3"; a
            // key the server leaves out keeps the manager's previous value, because nothing is
            // cleared.
            if (delVars.ContainsKey("issue"))//期数
            {
                DataSingleton<ActivityRewardMgr>.instance.BaccaratPeriod = delVars["issue"].ToString();
            }
            if (delVars.ContainsKey("myGoldDiam"))//我当前拥有金钻
            {
                DataSingleton<ActivityRewardMgr>.instance.BaccaratCurrentJz = delVars["myGoldDiam"].ToString();
            }
            if (delVars.ContainsKey("goldDiamPool"))//本期奖池总金钻
            {
                DataSingleton<ActivityRewardMgr>.instance.BaccaratTotalJZ = delVars["goldDiamPool"].ToString();
            }
            if (delVars.ContainsKey("isEndDay"))//是不是最后一天
            {
                DataSingleton<ActivityRewardMgr>.instance.BaccaratIsLastDay = delVars["isEndDay"].ToString();
            }
            if (delVars.ContainsKey("diam"))//钻石
            {
                // Diamonds go into the general user store rather than the activity manager, so
                // other pages that read UserKey.diam see the new balance.
                DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString(), delVars["diam"].ToString(), true);
            }
            if (delVars.ContainsKey("records"))//抽奖记录
            {
                List<object> records = delVars["records"] as List<object>;
                // The list reference from the response is stored as is; if "records" is not a list
                // the cast stores null.
                DataSingleton<ActivityRewardMgr>.instance.BaccaratRewardList = records;
            }
            if (delVars.ContainsKey("bigRewards")) //上期大奖
            {
                DataSingleton<ActivityRewardMgr>.instance.bigRewards = delVars["bigRewards"].ToString();
            }

            // Without "rewards" the response is treated as plain event info and the draw page is
            // opened, but only when MainPageMgr exists.
            if (!delVars.ContainsKey("rewards"))
            {
                if (MonoSingleton<MainPageMgr>.IsExist())
                {
                    MonoSingleton<MainPageMgr>.instance.BringPageBaccarat(true);
                }
            }
            else
            {
                // With both "rewards" and "extractList" the response is a draw result: properties
                // update silently because the draw lists are shown through the broadcast further
                // down. With "rewards" alone, UpdateAndShowRewards is used instead.
                if (delVars.ContainsKey("extractList"))//抽奖返回
                {
                    Dictionary<string, object> rewards = delVars["rewards"] as Dictionary<string, object>;
                    DataSingleton<UserMgr>.instance.UpdateUserProperty(rewards);
                }
                else
                {
                    Dictionary<string, object> rewards = delVars["rewards"] as Dictionary<string, object>;
                    DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
                }
            }

            // Fires only when both lists are present. For example, a response with "rewards" and
            // "extractList" but no "raffleList" updates user properties and broadcasts nothing at
            // all, since the check below also fails.
            if (delVars.ContainsKey("extractList") && delVars.ContainsKey("raffleList"))//currPlayerCanDraw大于0为可以抽奖和意外点击情况（达到5次，抽大奖）返回本期领取记录和本所有抽奖记录
            {
                List<object> nowDrawReward = delVars["extractList"] as List<object>;
                List<object> totalDrawReward = delVars["raffleList"] as List<object>;
                Messenger<List<object>, List<object>>.Broadcast("BaccaratDrawReward", nowDrawReward, totalDrawReward);
            }
            // This condition matches the UpdateAndShowRewards branch above, so that path always
            // ends with the recharge event.
            if (delVars.ContainsKey("rewards") && !delVars.ContainsKey("extractList"))//购买钻石返回
            {
                Messenger.Broadcast("BaccaratRechargetDiamous");
            }
            #endregion
		}
	}
	/// <summary>
	/// Fills the leaderboard state of the draw event: paging flag, big-prize history and the
	/// player's own records.
	/// </summary>
	public void GetBaccaratRankData(object datas)//get百科转换活动排行榜信息
	{
        Dictionary<string, object> pateMsg = datas as Dictionary<string, object>;
		if (pateMsg.ContainsKey ("data")) 
		{
            Dictionary<string, object> dataVal = pateMsg["data"] as Dictionary<string, object>;

            #region 瓦西里百科转换活动
            // Stored as the string form of whatever value the server sent, so readers compare
            // strings rather than a bool.
            if (dataVal.ContainsKey("hasNextPage"))
            {
                DataSingleton<ActivityRewardMgr>.instance.BaccratHasPage = dataVal["hasNextPage"].ToString();
            }
            if (dataVal.ContainsKey("bigRewardRecords")) //大奖记录
            {
                List<object> bigRecords = dataVal["bigRewardRecords"] as List<object>;

                // History is stored before either branch below so both the refresh listener and a
                // freshly opened page read the same list.
                DataSingleton<ActivityRewardMgr>.instance.BaccratHistory = bigRecords;
                // If MainPageMgr does not exist, the history is still stored but no page is opened
                // and no event is sent.
                if (MonoSingleton<MainPageMgr>.IsExist())
                {
                    // The rank page is checked for existence before IsShow is read. When it is
                    // already visible only a refresh event is sent; otherwise the page is opened
                    // instead of broadcasting.
                    if (MonoSingleton<MainPageMgr>.instance.Context.pageBaccaratRank && MonoSingleton<MainPageMgr>.instance.Context.pageBaccaratRank.IsShow)
                    {
                        Messenger.Broadcast("BaccaratUpdateHistory");
                    }
                    else
                    {
                        MonoSingleton<MainPageMgr>.instance.BringPageBaccaratRank(true);
                    }
                }
            }
            // Own records are stored and broadcast whether or not any page is open.
            if (dataVal.ContainsKey("myRecords"))//抽奖记录
            {
                List<object> myRecord = dataVal["myRecords"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.BaccratMyRecord = myRecord;
                Messenger.Broadcast("BaccaratUpdateMyRecord");
            }
            #endregion
		}
	}
    #endregion

    #region 服务器福利
    /// <summary>
    /// 服务器福利回调
    /// </summary>
    /// <param name="datas"></param>
    public void GetServerWelfareData(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        // "data" is indexed without a ContainsKey check, unlike the draw handlers above.
        Dictionary<string, object> dictDatas = strNode["data"] as Dictionary<string, object>;  //服务器福利信息
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            // The page is requested before the broadcast; swapping the two lines would send the
            // data before the page is brought up.
            MonoSingleton<MainPageMgr>.instance.BringPageServerWelfare(true);
        }
        Messenger<Dictionary<string, object>>.Broadcast("GetServerWelfareData", dictDatas);
    }
    #endregion

    #region 积分好礼
    /// <summary>
    /// 打开积分好礼界面返回
    /// </summary>
    /// <param name="datas"></param>
    public void GetIntegralGiftData(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        // Same open-then-broadcast sequence as the welfare handler, with the response's data
        // dictionary passed along unchanged.
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;  //积分好礼信息
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageIntegralGift(true);
        }
        Messenger<Dictionary<string, object>>.Broadcast("GetIntegralGiftData", datasDict);
    }
    #endregion

    #region 轮回井
    /// <summary>
    /// 获取轮回井数据回调
    /// </summary>
    /// <param name="datas"></param>
    public void GetLHJData(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        // Same open-then-broadcast sequence; the data dictionary is forwarded without being stored
        // anywhere.
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;  //轮回井信息
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageLHJ(true);
        }
        Messenger<Dictionary<string, object>>.Broadcast("GetLHJData", datasDict);
    }

    #endregion

    #region 石头合成

    #region 正式服
    /// <summary>
    /// 石头合成
    /// </summary>
    /// <param name="datas"></param>
    public void ToConvertStone(object datas)//石头合成
    {
        // Applies a synthesis result: refreshes the user record if one came back, then notifies
        // listeners.
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        Dictionary<string, object> delVar = _datas["data"] as Dictionary<string, object>;
        if (delVar.ContainsKey("user"))
        {
            // ApplyDataBase takes a list, so the single "user" object is wrapped in a one-element
            // list.
            List<object> userCont = new List<object>();
            userCont.Add(delVar["user"]);
            DataSingleton<UserMgr>.instance.ApplyDataBase(userCont);
        }
        // Broadcast even when "user" is absent, so listeners run after every synthesis response.
        Messenger.Broadcast("ToConvertStone");
    }
    #endregion
    #endregion

    #region 重置修正
    /// <summary>
    /// The reset page opens only when the response carries "gains", but the data is broadcast in
    /// every case so an already open page can refresh.
    /// </summary>
    public void GetHeroResetData(object datas)
    {
        Dictionary<string, object> pateMsg = datas as Dictionary<string, object>;
        Dictionary<string, object> delVars = pateMsg["data"] as Dictionary<string, object>;
        if (delVars.ContainsKey("gains") && MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageHeroReset(true);
        }
        Messenger<Dictionary<string, object>>.Broadcast("GetHeroResetData", delVars);
    }
    #endregion

    #region 军团红包

    /// <summary>
    /// 军团红包回调
    /// </summary>
    /// <param name="datas"></param>
    public void SendGuildRedBag(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        // Only forwards the data dictionary; no state is stored here.
        Dictionary<string, object> dictDatas = strNode["data"] as Dictionary<string, object>;  //军团红包信息
        //发送军团红包/
        Messenger<Dictionary<string, object>>.Broadcast("SendGuildRedBag", dictDatas);
    }

    /// <summary>
    /// 获取军团红包信息回调
    /// </summary>
    /// <param name="datas"></param>
    public void GetGuildRedBagData(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        Dictionary<string, object> dictDatas = strNode["data"] as Dictionary<string, object>;  //军团红包信息

        // The child page is opened only while the guild page exists and is visible; the null check
        // comes first so IsShow is never read on a missing page. The guild page is passed as the
        // parent of the red packet page.
        if (MonoSingleton<MainPageMgr>.IsExist() && null != MonoSingleton<MainPageMgr>.instance.pageGuild && MonoSingleton<MainPageMgr>.instance.pageGuild.IsShow)
        {
            MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageGuildRedBag", MonoSingleton<MainPageMgr>.instance.pageGuild, string.Empty);
        }

        //获取军团红包信息
        Messenger<Dictionary<string, object>>.Broadcast("GetGuildRedBagData", dictDatas);
    }
    #endregion

    #region 军团许愿
    /// <summary>
    /// 军团许愿回调
    /// </summary>
    /// <param name="datas"></param>
    public void GetGuildWishData(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        Dictionary<string, object> _guildWishDatas = _datas["data"] as Dictionary<string, object>;

        // Same visibility rule as the red packet handler, with the wish page opened under the
        // guild page.
        if (MonoSingleton<MainPageMgr>.IsExist() && null != MonoSingleton<MainPageMgr>.instance.pageGuild && MonoSingleton<MainPageMgr>.instance.pageGuild.IsShow)
        {
            MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageGuildWish", MonoSingleton<MainPageMgr>.instance.pageGuild, string.Empty);
        }
        // Uses the same event name as the wish-start handler, so one listener serves both
        // responses.
        Messenger<Dictionary<string, object>>.Broadcast("BrushGuildWishData", _guildWishDatas);
    }

    /// <summary>
    /// 开始许愿通知
    /// </summary>
    /// <param name="datas"></param>
    public void StartOnGuildWishData(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        Dictionary<string, object> _guildWishDatas = _datas["data"] as Dictionary<string, object>;
        // The Chinese text serves as the lookup key in LocalizationMgr, and the tip is shown
        // before the data refresh is broadcast.
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("许愿成功！"));
        Messenger<Dictionary<string, object>>.Broadcast("BrushGuildWishData", _guildWishDatas);
    }

    /// <summary>
    /// 赠送我的魔法石回调
    /// </summary>
    /// <param name="datas"></param>
    public void GuildWishDonateMagicStone(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        Dictionary<string, object> _guildWishInfo = _datas["data"] as Dictionary<string, object>;
        // Concatenating with string.Empty turns the value into a string and turns null into an
        // empty string instead of throwing.
        if (_guildWishInfo.ContainsKey("mItem"))
        {
            DataSingleton<UserMgr>.instance.SetValue(UserKey.res + string.Empty, _guildWishInfo["mItem"] + string.Empty, true);
        }
        // Only the nested "tPrayInfo" object is forwarded, under an event name separate from the
        // full wish refresh.
        if (_guildWishInfo.ContainsKey("tPrayInfo"))
        {
            Dictionary<string, object> _guildWishData = _guildWishInfo["tPrayInfo"] as Dictionary<string, object>;
            Messenger<Dictionary<string, object>>.Broadcast("UpdateGuildWishData", _guildWishData);
        }
        if (_guildWishInfo.ContainsKey("rewards"))
        {
            Dictionary<string, object> rewards = _guildWishInfo["rewards"] as Dictionary<string, object>;
            
            //升级弹提示
            string tip = "赠送成功，获得";
            // Collects one entry per resource whose amount grew, for the tip text built below.
            List<BaseItemContext> listNeed = new List<BaseItemContext>();

            // Walks every resource definition. Each entry's userField names the user property it
            // maps to, and the indexer throws if a definition lacks that key.
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in DataSingleton<ResourcesMgr>.instance.IdDataDic)
            {
                string field = pair.Value[ResourcesKey.userField + string.Empty];
                // Resources whose user field is "hyd" are left out of the tip, though
                // UpdateUserProperty still applies them.
                if (rewards.ContainsKey(field) && field != "hyd")
                {
                    BaseItemContext item = new BaseItemContext();
                    // The reward values are new totals, not deltas, so the gain is the new total
                    // minus the current stored value. For example, gold "1500" against a stored
                    // "1200" gives Amount "300". int.Parse throws on non-numeric text or values
                    // beyond the int range.
                    item.Amount = int.Parse(rewards[field].ToString()) - int.Parse(DataSingleton<UserMgr>.instance.GetValue(field)) + string.Empty;
                    item.CID = DataSingleton<ResourcesMgr>.instance.GetResourceId(field);
                    // Zero or negative differences are skipped, so unchanged resources do not
                    // appear in the tip.
                    if (int.Parse(item.Amount) > 0)
                    {
                        listNeed.Add(item);
                    }
                }
            }
            // Must run after the loop: updating first would make every difference zero and the tip
            // would list nothing.
            DataSingleton<UserMgr>.instance.UpdateUserProperty(rewards);
            for (int i = 0; i < listNeed.Count; i++)
            {
                // The last item gets no trailing separator. For two items the tip reads prefix,
                // name A, "X300", "、", name B, "X5". With no items the tip is only the prefix.
                if (i == (listNeed.Count - 1))
                {

                    tip = tip + Tools.GetNameByDataId(listNeed[i].CID) + "X" + listNeed[i].Amount;
                }
                else
                {
                    tip = tip + Tools.GetNameByDataId(listNeed[i].CID) + "X" + listNeed[i].Amount + "、";
                }
            }
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(tip);
        }
    }

    /// <summary>
    /// 查看祈愿记录返回
    /// </summary>
    /// <param name="datas"></param>
    public void ShowGuildWishRecord(object datas)
    {
        // Opens the record page before parsing and without an IsExist check, unlike most handlers
        // here.
        MonoSingleton<MainPageMgr>.instance.BringPageWishRecord(true);
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        // Here "data" is a list of records, not a dictionary; a dictionary would cast to null and
        // be broadcast as null.
        List<object> summondata = strNode["data"] as List<object>;
        Messenger<List<object>>.Broadcast("BrushGuildWishRecordData", summondata);
    }

    /// <summary>
    /// 领取军团红包回调
    /// </summary>
    /// <param name="datas"></param>
    public void GetGuildRedBagReward(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        // Forwards the claim result unchanged; no user property is updated in this handler.
        Dictionary<string, object> dictDatas = strNode["data"] as Dictionary<string, object>;
        Messenger<Dictionary<string, object>>.Broadcast("GetGuildRedBagReward", dictDatas);
    }
    #endregion

    #region 石头合成
    /// <summary>
    /// 获取石头合成数据回调
    /// </summary>
    /// <param name="datas"></param>
    public void GetConvertStoneData(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;  //石头合成信息
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            // The page is brought up before the broadcast, the same order as the other open
            // handlers.
            MonoSingleton<MainPageMgr>.instance.BringPageConvertStone(true);
        }
        Messenger<Dictionary<string, object>>.Broadcast("GetConvertStoneData", datasDict);
    }
    /// <summary>
    /// 石头合成通知客户端用户数据信息
    /// </summary>
    /// <param name="datas"></param>
    public void ConvertStoneRefresh(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;  //石头合成信息
        // The refresh updates user properties first and then reuses the "GetConvertStoneData"
        // event, so open listeners handle a refresh exactly like the initial load without
        // reopening the page.
        DataSingleton<UserMgr>.instance.UpdateUserProperty(datasDict);
        Messenger<Dictionary<string, object>>.Broadcast("GetConvertStoneData", datasDict);
    }
    #endregion

    #region PVP战斗
    /// <summary>
    /// 5连战词条修改回调
    /// </summary>
    /// <param name="datas"></param>
    public void PvpFightFive(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;  //pvp信息
        // The count is converted with string concatenation so a numeric JSON value is stored as
        // text.
        if (datasDict.ContainsKey("pvpcount"))
        {
            string pvpcount = datasDict["pvpcount"] + string.Empty;
            DataSingleton<UserMgr>.instance.SetValue(UserKey.pvpcount + string.Empty, pvpcount, true);
        }
        if (datasDict.ContainsKey("rewards"))
        {
            // The reward page is opened without checking that MainPageMgr exists, and only when
            // "rewards" is present.
            MonoSingleton<MainPageMgr>.instance.BringPageGetReward(true, DataSingleton<UserMgr>.instance.GetRewardList(datasDict["rewards"] as Dictionary<string, object>));
        }
        // Broadcast on every response, whether or not a count or rewards arrived.
        Messenger.Broadcast("PvpFightFive");
    }
    /// <summary>
    /// 战斗日志回调
    /// </summary>
    /// <param name="datas"></param>
    public void GetPvpLog(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;  //pvp信息
        // Only the "battleInfos" list is forwarded; a missing key throws and nothing is broadcast.
        List<object> pvpLogList = datasDict["battleInfos"] as List<object>;
        Messenger<List<object>>.Broadcast("GetPvpLog", pvpLogList);
    }
    #endregion

    #region 装备升星
    /// <summary>
    /// Applies a star-up result: resources, changed equipment and diamonds, each only if present,
    /// then notifies listeners.
    /// </summary>
    public void EquipUpStar(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;  //升星信息
        if (datasDict.ContainsKey("res"))
        {
            DataSingleton<UserMgr>.instance.SetValue(UserKey.res + string.Empty, datasDict["res"].ToString(), true);
        }
        if (datasDict.ContainsKey("equis"))
        {
            List<object> list = datasDict["equis"] as List<object> ;
            // The changed equipment list goes to UserEquipMgr.CorrectDataBase rather than the user
            // store.
            DataSingleton<UserEquipMgr>.instance.CorrectDataBase(list);
        }
        if (datasDict.ContainsKey("diam"))
        {
            DataSingleton<UserMgr>.instance.SetValue(UserKey.diam + string.Empty, datasDict["diam"].ToString(), true);
        }
        Messenger.Broadcast("EquipUpStar");
    }
    #endregion

    #region 洗练
    /// <summary>
    /// The four wash handlers share one pattern: push the whole data node into UpdateUserProperty,
    /// then broadcast a handler-specific event.
    /// </summary>
    public void RequestWash(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;  //洗练结果
        DataSingleton<UserMgr>.instance.UpdateUserProperty(datasDict);
        Messenger.Broadcast("RequestWash");
    }
    public void GetWashResult(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;  //洗练结果
        DataSingleton<UserMgr>.instance.UpdateUserProperty(datasDict);
        Messenger.Broadcast("GetWashResult");
    }
    public void SaveWash(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;  //洗练结果
        DataSingleton<UserMgr>.instance.UpdateUserProperty(datasDict);
        // Only the exact text "1" counts as saved. A numeric 1 also gives "1" and passes, while a
        // bool true becomes "True" and yields false. A missing "save" key throws after the
        // properties were already updated.
        bool inNured = datasDict["save"].ToString() == "1";
        Messenger<bool>.Broadcast("SaveWash", inNured);
    }
    public void SaveWashLimit(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;  //洗练结果
        // No flag is read here; listeners get a bare event after the properties update.
        DataSingleton<UserMgr>.instance.UpdateUserProperty(datasDict);
        Messenger.Broadcast("SaveWashLimit");
    }
    #endregion

    #region 爬塔
    /// <summary>
    /// 打开爬塔界面返回
    /// </summary>
    /// <param name="datas"></param>
    public void OpenClimbTower(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        // "data" is indexed directly here, so a response without it throws before the guarded
        // parse below runs.
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;

        //解析爬塔状态数据
        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> Datas = _datas["data"] as Dictionary<string, object>;

            if (Datas.ContainsKey("towerInfo"))
            {
                Dictionary<string, object> Info = Datas["towerInfo"] as Dictionary<string, object>;

                if (Info.ContainsKey("buffs"))
                {
                    // The buffs value is a JSON string inside the response and is deserialized a
                    // second time; text that is not a JSON object stores null. DealWithBuff is
                    // called only after ClimbAddBuffData has been replaced.
                    DataSingleton<climbTowerMgr>.instance.ClimbAddBuffData = Json.Deserialize(Info["buffs"].ToString()) as Dictionary<string, object>;
                    DataSingleton<climbTowerMgr>.instance.DealWithBuff();
                }
            }
        }
       
        // The tower page is opened after the buffs are processed, so it comes up after the buff
        // state has been replaced.
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageClimbTower(true);
        }

        Messenger<Dictionary<string, object>>.Broadcast("OpenClimbTower", datasDict);
    }

    /// <summary>
    /// Repeats the buff parsing of OpenClimbTower but opens no page, and reuses the
    /// "OpenClimbTower" event so an open tower page refreshes as on first open.
    /// </summary>
    public void ResetClimbTowerData(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> Datas = _datas["data"] as Dictionary<string, object>;
            if (Datas.ContainsKey("towerInfo"))
            {
                Dictionary<string, object> Info = Datas["towerInfo"] as Dictionary<string, object>;
                if (Info.ContainsKey("buffs"))
                {
                    DataSingleton<climbTowerMgr>.instance.ClimbAddBuffData = Json.Deserialize(Info["buffs"].ToString()) as Dictionary<string, object>;
                    DataSingleton<climbTowerMgr>.instance.DealWithBuff();
                }
            }
        }

        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        // This direct index runs after the guarded block, so a response without "data" throws here
        // even though the block above skipped it.
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;

        Messenger<Dictionary<string, object>>.Broadcast("OpenClimbTower", datasDict);
    }
    /// <summary>
    /// 进入爬塔副本返回
    /// </summary>
    /// <param name="datas"></param>
    public void EnterClimbTower(object datas)
    {
        // Updates stamina, experience and talent values and keeps the token returned by the
        // server, then prepares and starts loading the tower level.
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> Datas = _datas["data"] as Dictionary<string, object>;
            if (Datas.ContainsKey("power"))
            {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.power.ToString(), Datas["power"].ToString() , true);
            }
            if (Datas.ContainsKey("exp"))
            {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.exp.ToString(), Datas["exp"].ToString() , true);
            }
            if (Datas.ContainsKey("talpot"))
            {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.talpot.ToString(), Datas["talpot"].ToString() , true);
            }
            if (Datas.ContainsKey("validateToken"))
            {
                // The token is stored on climbTowerMgr for later use; it is overwritten by each
                // entry response that carries one.
                DataSingleton<climbTowerMgr>.instance.validateToken = Datas["validateToken"].ToString();
            }
            if (Datas.ContainsKey("towerInfo"))
            {
                Dictionary<string, object> Info = Datas["towerInfo"] as Dictionary<string, object>;
                if (Info.ContainsKey("level"))
                {
                    // ClimbId must be set before the lookups below, which read config rows by this
                    // id; if "level" is absent the previous ClimbId is used.
                    MonoSingleton<GameControl>.instance.ClimbId = Info["level"].ToString();
                }
                if (Info.ContainsKey("buffs"))
                {
                    DataSingleton<climbTowerMgr>.instance.ClimbAddBuffData = Json.Deserialize(Info["buffs"].ToString()) as Dictionary<string, object>;
                    DataSingleton<climbTowerMgr>.instance.DealWithBuff();
                }
                // The game type is switched to the tower before the scene names are filled in and
                // the load starts.
                MonoSingleton<GameControl>.instance.gameType = GameType.Climb_Tower;

                // sceneName comes from the Configuration column while terrainName comes from
                // terrainScene, and the async load below uses the terrain scene.
                MonoSingleton<GameControl>.instance.sceneName = DataSingleton<climbTowerMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.ClimbId, climbTowerKey.Configuration);
                MonoSingleton<GameControl>.instance.terrainName =DataSingleton<climbTowerMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.ClimbId, climbTowerKey.terrainScene);

                // No level loads unless "towerInfo" is present, and nothing is broadcast from this
                // handler.
                MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync(DataSingleton<climbTowerMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.ClimbId, climbTowerKey.terrainScene));
            }
        }
    }
    /// <summary>
    /// 爬塔副本 进入时Buff返回
    /// </summary>
    /// <param name="datas"></param>
    public void ClimbSaveBuffData(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> Datas = _datas["data"] as Dictionary<string, object>;

            if (Datas.ContainsKey("towerInfo"))
            {
                Dictionary<string, object> Info = Datas["towerInfo"] as Dictionary<string, object>;

                if (Info.ContainsKey("buffs"))
                {
                    DataSingleton<climbTowerMgr>.instance.ClimbAddBuffData = Json.Deserialize(Info["buffs"].ToString()) as Dictionary<string, object>;
                    DataSingleton<climbTowerMgr>.instance.DealWithBuff();
                }
                // Sent whenever "towerInfo" is present, even if it carried no buffs, so listeners
                // may see unchanged buff data.
                Messenger.Broadcast("ClimbAddBuffs");
            }
        }
    }
    
    /// <summary>
    /// 爬塔副本结算
    /// </summary>
    /// <param name="datas"></param>
    public void ClimbTowerOverData(object datas)
    {
        // The response content is not read; only the flag telling LevelManager that settlement
        // data arrived is raised.
        MonoSingleton<LevelManager>.instance.IsSettleDateBack = true;
    }
    #endregion

    #region 组队打魔王
    /// <summary>
    /// 打开组队界面返回
    /// </summary>
    /// <param name="datas"></param>
    public void OpenSerachTeam(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;  //Boss信息
        Dictionary<string, object> Dict = new Dictionary<string, object>();


        // SerachTeamMgr.Dic receives the same dictionary object that is broadcast below, so both
        // refer to one instance.
        DataSingleton<SerachTeamMgr>.instance.Dic = strNode["data"] as Dictionary<string, object>;
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            Debug.Log("httpcallback++++++++");
            // The page is opened with the argument "1", and only when MainPageMgr exists; the log
            // line runs in the same case.
            MonoSingleton<MainPageMgr>.instance.BringPageSerachTeam(true, "1");
        }
        Messenger<Dictionary<string, object>>.Broadcast("OpenTeam", datasDict);
    }
    /// <summary>
    /// 好友打开组队界面返回
    /// </summary>
    /// <param name="datas"></param>
    public void OpenInviteTeam(object datas)
    {
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;  //组队信息
        Dictionary<string, object> Dict = new Dictionary<string, object>();


        // Only opens the invited-team page; nothing from the response is stored or broadcast here.
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageInvitedTeam(true);
        }
    }

    #endregion

    #region 世界Boss
    /// <summary>
    /// 获取用户排名回调
    /// </summary>
    /// <param name="datas"></param>
    public void GetSelfWorldBossRank(object datas)
    {
        // Without MainPageMgr the whole response is dropped and no rank state changes.
        if (false == MonoSingleton<MainPageMgr>.IsExist())
        {
            return;
        }
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;

        // Fields are parsed in order and each int.Parse throws on a missing key or non-integer
        // text. A failure part way leaves earlier fields updated and later ones stale.
        DataSingleton<WorldBossRankMgr>.instance.myRank = int.Parse(datasDict["myRank"].ToString());  //获取我的排名
        DataSingleton<WorldBossRankMgr>.instance.myGRank = int.Parse(datasDict["myGRank"].ToString());  //获取军团排名
        DataSingleton<WorldBossRankMgr>.instance.StartTimeStamp= datasDict["starttime"].ToString();  //获取排行榜生成时间
        DataSingleton<WorldBossRankMgr>.instance.bossCd = int.Parse(datasDict["wb_cdtime"].ToString());  //获取Boss cd时间
        DataSingleton<WorldBossRankMgr>.instance.userRobCd = int.Parse(datasDict["hunt_cdtime"].ToString());  //获取自己的cd时间
        DataSingleton<WorldBossRankMgr>.instance.totalSize = int.Parse(datasDict["totalSize"].ToString()); //总Ranking数


        // The page number is not stored in the manager; it only travels with the broadcast.
        int page = int.Parse(datasDict["page"].ToString()); //获取页数
        List<object> rankDatas = datasDict["rankData"] as List<object>;
        DataSingleton<WorldBossRankMgr>.instance.myRankDatas = datasDict["myData"] as Dictionary<string, object>;
        DataSingleton<WorldBossRankMgr>.instance.myGuildRankDatas = datasDict["myGData"] as Dictionary<string, object>;

        // My-row data is stored before the list is applied, and the page is opened only after, so
        // the view reads complete data.
        DataSingleton<WorldBossRankMgr>.instance.ApplyUserRankDatas(rankDatas);  //处理数据

        MonoSingleton<MainPageMgr>.instance.BringPageWorldBoss(true);   //打开Boss界面

        Messenger<int>.Broadcast("LoadWorldBossUserRank", page);
    }
    /// <summary>
    /// 获取军团排名回调
    /// </summary>
    /// <param name="datas"></param>
    public void GetGuildWorldBossRank(object datas)
    {
        if (false == MonoSingleton<MainPageMgr>.IsExist())
        {
            return;
        }

        Dictionary<string, object> strNode = datas as Dictionary<string, object>;

        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;
        DataSingleton<WorldBossRankMgr>.instance.totalSize = int.Parse(datasDict["totalSize"].ToString()); //总Ranking数

        // Unlike the user rank handler, no page is opened; the guild list is applied and only the
        // event is sent.
        int page = int.Parse(datasDict["page"].ToString()); //获取页数
        DataSingleton<WorldBossRankMgr>.instance.myGRank = int.Parse(datasDict["myGRank"].ToString());  //获取军团排名
        List<object> rankDatas = datasDict["rankData"] as List<object>;

        DataSingleton<WorldBossRankMgr>.instance.myGuildRankDatas = datasDict["myGData"] as Dictionary<string, object>;
        DataSingleton<WorldBossRankMgr>.instance.ApplyGuildRankDatas(rankDatas);  //处理数据

        Messenger<int>.Broadcast("LoadWorldBossGuildRank", page);
    }

    /// <summary>
    /// 开始世界Boss战斗
    /// </summary>
    /// <param name="datas"></param>
    public void StartWorldBossFight(object datas)
    {
        // The response content is ignored; this only triggers the fight scene load through its
        // event.
        Messenger.Broadcast("LoadWorldBossFightScenes");
    }

    /// <summary>
    /// 世界Boss战斗结算
    /// </summary>
    /// <param name="datas"></param>
    public void WorldBossTotalSettle(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        Dictionary<string, object> dataGame = _datas["data"] as Dictionary<string, object>;

        // The presence of "isEnd" alone ends the fight: even a value of 0 sets WorldBossIsEnd, and
        // "userdata" is then not read.
        if (dataGame.ContainsKey("isEnd"))
        {
            MonoSingleton<LevelManager>.instance.WorldBossIsEnd = true;
        }
        else
        {
            Dictionary<string, object> userData = dataGame["userdata"] as Dictionary<string, object>;
            // Without "isEnd", "userdata" and its "point" are required, and a missing key throws
            // before the settlement is shown.
            MonoSingleton<GameControl>.instance.myCurPoint = int.Parse(userData["point"].ToString());
        }

        if (dataGame.ContainsKey("huntPoints"))
        {
            // The hunt points are kept in hurtPoint only when sent; otherwise the previous value
            // remains.
            MonoSingleton<GameControl>.instance.hurtPoint = int.Parse(dataGame["huntPoints"].ToString());
        }
        // The settlement view is shown in both branches, after points are stored.
        MonoSingleton<LevelManager>.instance.ShowWorldBossFightSettlement();
    }

    public void GetWorldBossNotices(object datas)
    {
        if (false == MonoSingleton<MainPageMgr>.IsExist())
        {
            return;
        }
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;  //信息

        // Notices must be a list under "notices"; ApplyNoticesDatas processes them before the fill
        // event is sent.
        List<object> bossNotices = datasDict["notices"] as List<object>;
        DataSingleton<WorldBossRankMgr>.instance.ApplyNoticesDatas(bossNotices);


         Messenger.Broadcast("FillUpNoticeData");
    }

    //获取世界Boss排名结算 or 军团结算
    public void WorldBossTotalSettlement(object datas)
    {
        if (false == MonoSingleton<MainPageMgr>.IsExist())
        {
            return;
        }
        Dictionary<string, object> strNode = datas as Dictionary<string, object>;
        Dictionary<string, object> datasDict = strNode["data"] as Dictionary<string, object>;
        // This response uses "myGuildRank" and "myGuildData", not the "myGRank" and "myGData" keys
        // read by the rank handlers.
        DataSingleton<WorldBossRankMgr>.instance.myRank = int.Parse(datasDict["myRank"].ToString());  //获取我的排名
        DataSingleton<WorldBossRankMgr>.instance.myGRank = int.Parse(datasDict["myGuildRank"].ToString());  //获取我的公会排名

        List<object> top3UserData = datasDict["top3UserData"] as List<object>;
        // The same Apply methods used for paged ranks are fed the top-three user and guild lists
        // here.
        DataSingleton<WorldBossRankMgr>.instance.ApplyUserRankDatas(top3UserData);  //处理数据

        List<object> top3GuildData = datasDict["top3GuildData"] as List<object>;
        DataSingleton<WorldBossRankMgr>.instance.ApplyGuildRankDatas(top3GuildData);  //处理数据

        DataSingleton<WorldBossRankMgr>.instance.myGuildRankDatas = datasDict["myGuildData"] as Dictionary<string, object>;
        DataSingleton<WorldBossRankMgr>.instance.myRankDatas = datasDict["myData"] as Dictionary<string, object>;

        // The event is sent only after both lists and both my-data dictionaries are stored.
        Messenger.Broadcast("BringWorldBossTotalSettlement");
    }
    #endregion
}
