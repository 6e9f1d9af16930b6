/*
 * Handles decoded server replies for the dice and relic mode, the hunt modes, friends and guilds.
 * Each handler gets the parsed reply as an object, casts it to a string-keyed dictionary and, in
 * most handlers, works only when a "data" entry is present. It copies the values found into shared
 * singleton managers (DataSingleton and MonoSingleton instances) and then signals the interface
 * with Messenger broadcasts or by opening pages. Within a handler, stores usually come before the
 * broadcast so listeners read fresh state, but a few handlers broadcast before their last store.
 * Some handlers pass the raw reply straight on to a manager or a listener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;


/// <summary>
/// 项目所有HTTP 返回数据处理
/// </summary>
public partial class HttpCallBack
{
    /// <summary>
    /// 异魔战结束，翻牌奖励
    /// </summary>
    public void OnMidasFightOver(object datas)
    {
        // Every step sits inside the "data" check, so a reply without it changes nothing,
        // broadcasts nothing and leaves IsSettleDateBack untouched.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;

        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            if (dataDic.ContainsKey("relic"))
            {
                // The single "relic" record is wrapped in a one-element list because ApplyDataBase
                // takes a list of records. The other relic handlers below repeat this pattern.
                Dictionary<string, object> userDic = dataDic["relic"] as Dictionary<string, object>;
                List<object> userList = new List<object>();
                userList.Add(userDic);
                DataSingleton<UserMidasMgr>.instance.ApplyDataBase(userList);
            }
            if (dataDic.ContainsKey("events"))
            {
                List<object> dicePoint = dataDic["events"] as List<object>;
                // The field now refers to the reply's own list object. The Clear in MidasReset
                // therefore empties this same list in place.
                DataSingleton<UserMidasMgr>.instance.eventList = dicePoint;
            }
            if (dataDic.ContainsKey("obtains"))
            {
                Dictionary<string, object> obtainList = dataDic["obtains"] as Dictionary<string, object>;
                // obtainDic must be assigned before ApplyObtainData runs. That call takes no
                // arguments, and this field is the only input handed to it here.
                DataSingleton<UserMidasMgr>.instance.obtainDic = obtainList;
                DataSingleton<UserMidasMgr>.instance.ApplyObtainData();
            }
            if (dataDic.ContainsKey("point"))
            {
                // Going through ToString and int.Parse accepts a boxed number of any integer type
                // or a numeric string. For example, a boxed long 6 becomes "6" and then 6.
                DataSingleton<UserMidasMgr>.instance.dicePoint = int.Parse(dataDic["point"].ToString());
            }
            if (dataDic.ContainsKey("relicKey"))
            {
                // MidasSettlement fires before "id" is read below, so a listener reading pvpBoxId
                // during this broadcast sees the previous value. MidasUseMedic stores the id
                // first.
                int relicKey = int.Parse(dataDic["relicKey"].ToString());
                Messenger<int>.Broadcast("MidasSettlement", relicKey);
            }
            
            if (dataDic.ContainsKey("id"))
            {
                string pvpBoxId = dataDic["id"].ToString();
                DataSingleton<UserMidasMgr>.instance.pvpBoxId = pvpBoxId;
            }
            // Reuses the dice-roll event with item id "0" and a null dictionary, so MidasUseItem
            // listeners must accept null data.
            Messenger<string, Dictionary<string, object>>.Broadcast("MidasUseItem","0",null);
            // Set last, after every store and broadcast, so code polling this flag finds the relic
            // state already applied.
            MonoSingleton<LevelManager>.instance.IsSettleDateBack = true;
        }
    }

    /// <summary>
    /// 异度骰子掷出点数
    /// </summary>
    public void MidasUseItem(object datas)
    {
        // Handles the dice-roll reply. It updates the relic record, events and points, then hands
        // the whole data dictionary to listeners.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            // Stays empty when "itemId" is absent, so the broadcast below still goes out, carrying
            // "".
            string itemid=string.Empty;
            if (dataDic.ContainsKey("itemId"))
            {
                itemid = dataDic["itemId"].ToString();
            }
            if (dataDic.ContainsKey("relic"))
            {
                Dictionary<string, object> userDic = dataDic["relic"] as Dictionary<string, object>;
                List<object> userList = new List<object>();
                userList.Add(userDic);
                DataSingleton<UserMidasMgr>.instance.ApplyDataBase(userList);
            }
            if (dataDic.ContainsKey("events"))
            {
                List<object> dicePoint = dataDic["events"] as List<object>;
                DataSingleton<UserMidasMgr>.instance.eventList = dicePoint;
            }
            if (dataDic.ContainsKey("point"))
            {
                DataSingleton<UserMidasMgr>.instance.dicePoint = int.Parse(dataDic["point"].ToString());
            }
            
            // Passes the full dataDic so listeners can read keys this method does not store, such
            // as "obtains", which is not applied here.
            Messenger<string, Dictionary<string, object>>.Broadcast("MidasUseItem",itemid,dataDic);
        }
    }
    /// <summary>
    /// 异魔重置
    /// </summary>
    public void MidasReset(object datas)
    {
        // Resets the relic run. Counters come from the reply, and local progress is wiped whenever
        // "data" is present.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            if (dataDic.ContainsKey("relic"))
            {
                Dictionary<string, object> userDic = dataDic["relic"] as Dictionary<string, object>;
                List<object> userList = new List<object>();
                userList.Add(userDic);
                DataSingleton<UserMidasMgr>.instance.ApplyDataBase(userList);
            }
            if (dataDic.ContainsKey("relicDiceCount"))//骰子数量
            {
                // The dice count is written as the stock of a fixed item id rather than as a user
                // key.
                DataSingleton<UserMgr>.instance.SetItemCtn("123001", int.Parse(dataDic["relicDiceCount"].ToString()));
            }
            if (dataDic.ContainsKey("relicResetCount"))
            {
                // The key is the UserKey enum member's name; the value stays a string, as in the
                // "diam" branch.
                DataSingleton<UserMgr>.instance.SetValue(UserKey.relicResetCount.ToString(), dataDic["relicResetCount"].ToString());
            }
            if (dataDic.ContainsKey("diam"))
            {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString(), dataDic["diam"].ToString());
            }
            // These three resets run whatever keys the reply holds. eventList and obtainDic are
            // cleared in place, and the lists may be the objects stored by an earlier reply.
            DataSingleton<UserMidasMgr>.instance.eventList.Clear();
            DataSingleton<UserMidasMgr>.instance.pvpBoxId = string.Empty;
            DataSingleton<UserMidasMgr>.instance.obtainDic.Clear();
            // Broadcast after the wipe, so listeners rebuild from the emptied events and obtains.
            Messenger.Broadcast("OnMidasReset");
        }
    }
    /// <summary>
    /// 异魔使用医疗包
    /// </summary>
    public void MidasUseMedic(object datas)
    {
        // Same sequence as OnMidasFightOver except for the ending. This handler sends no
        // MidasUseItem broadcast and does not set IsSettleDateBack.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            if (dataDic.ContainsKey("relic"))
            {
                Dictionary<string, object> userDic = dataDic["relic"] as Dictionary<string, object>;
                List<object> userList = new List<object>();
                userList.Add(userDic);
                DataSingleton<UserMidasMgr>.instance.ApplyDataBase(userList);
            }
            if (dataDic.ContainsKey("events"))
            {
                List<object> dicePoint = dataDic["events"] as List<object>;
                DataSingleton<UserMidasMgr>.instance.eventList = dicePoint;
            }
            if (dataDic.ContainsKey("obtains"))
            {
                Dictionary<string, object> obtainList = dataDic["obtains"] as Dictionary<string, object>;
                DataSingleton<UserMidasMgr>.instance.obtainDic = obtainList;
                DataSingleton<UserMidasMgr>.instance.ApplyObtainData();
            }
            if (dataDic.ContainsKey("point"))
            {
                DataSingleton<UserMidasMgr>.instance.dicePoint = int.Parse(dataDic["point"].ToString());
            }
            // pvpBoxId is stored before MidasSettlement fires, so a listener of that event here
            // reads the new id.
            if (dataDic.ContainsKey("id"))
            {
                string pvpBoxId = dataDic["id"].ToString();
                DataSingleton<UserMidasMgr>.instance.pvpBoxId = pvpBoxId;
            }
            if (dataDic.ContainsKey("relicKey"))
            {
                int relicKey = int.Parse(dataDic["relicKey"].ToString());
                Messenger<int>.Broadcast("MidasSettlement", relicKey);
            }
        }
    }
    /// <summary>
    /// pvp异魔，打开精英箱子获得奖励
    /// </summary>
    public void OnOpenMidasBox(object datas)
    {
        // Applies the reward from opening a box. The interface is notified only when the reply
        // carries "show".
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            if (dataDic.ContainsKey("relic"))
            {
                Dictionary<string, object> userDic = dataDic["relic"] as Dictionary<string, object>;
                List<object> userList = new List<object>();
                userList.Add(userDic);
                DataSingleton<UserMidasMgr>.instance.ApplyDataBase(userList);
            }
            if (dataDic.ContainsKey("obtains"))
            {
                Dictionary<string, object> obtainList = dataDic["obtains"] as Dictionary<string, object>;
                DataSingleton<UserMidasMgr>.instance.obtainDic = obtainList;
                DataSingleton<UserMidasMgr>.instance.ApplyObtainData();
            }
            if (dataDic.ContainsKey("show"))
            {
                // The "show" value reaches listeners as its ToString text.
                Messenger<string>.Broadcast("OnOpenMidasBox", dataDic["show"].ToString());
            }
        }
    }
    /// <summary>
    /// 购买金币
    /// </summary>
    public void PurchaseGoldCoin(object datas)
    {
        // Applies a gold purchase. It writes every returned user field, plays the purchase sound
        // and reports the offset.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            // Defaults to 0 when "goldOffset" is missing, and that 0 is what the success event
            // carries.
            int odlGold = 0;//记录发放前的金币

            List<string> datakeys = new List<string>();
            List<string> datavalues = new List<string>();
            // Keeps only entries whose key exactly matches a UserKey member name (case-sensitive).
            // The parallel lists keep each key and value at the same index. For example, with data
            // {gold:500, foo:1} where only gold names a member, SetValues gets ["gold"] and
            // ["500"].
            string[] isHave = Enum.GetNames(typeof(UserKey));
            foreach (var temp in dataDic)
            {
                foreach (var one in isHave)
                {
                    if (one == temp.Key)
                    {
                        datakeys.Add(temp.Key);
                        datavalues.Add(temp.Value.ToString());
                    }
                }
            }
            // Called even when nothing matched, with two empty lists.
            DataSingleton<UserMgr>.instance.SetValues(datakeys, datavalues);

            if (dataDic.ContainsKey("goldOffset"))
            {
                odlGold = int.Parse(dataDic["goldOffset"].ToString());
            }
            // The sound is requested before the success event, so both happen in the same frame
            // once the data has been written.
            Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.PurchaseSuccess, true);
            Messenger<int>.Broadcast("PurchaseGoldCoinSuccess", odlGold);
        }
    }
    /// <summary>
    /// 直接购买体力
    /// </summary>
    public void BuyPower(object datas)
    {
        // Passes the raw reply on unparsed; listeners of "BuyPower" do their own reading.
        Messenger<object>.Broadcast("BuyPower", datas);
    }


    #region 妖精战

    /// <summary>
    /// 获取妖精战界面信息
    /// </summary>
    public void GetHunt(object datas)
    {
        // Loads the hunt screen state and opens its page when the page manager exists.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        // "star" is read from the top level of the reply here, while HuntNYData and ResestHunt
        // read it inside "data".
        if (msg.ContainsKey("star"))
        {
            DataSingleton<UserHuntMgr>.instance.CurrentStar = msg["star"].ToString();
        }
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> huntDic = msg["data"] as Dictionary<string, object>;
            DataSingleton<UserHuntMgr>.instance.ApplyUserHuntData(huntDic);
            // The IsExist check gates the page call. Without a page manager, the hunt data is
            // stored but nothing is shown.
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPageHunt(true);
            }
        }

    }

    /// <summary>
    /// 妖精战刷新匹配的妖精
    /// </summary>
    public void HuntNYData(object datas)
    {
        // Applies a refresh of the matched opponents. "HuntNY" is broadcast only after every
        // present key has been stored.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;

            if (dataDic.ContainsKey("hunt"))
            {
                Dictionary<string, object> huntDic = dataDic["hunt"] as Dictionary<string, object>;
                DataSingleton<UserHuntMgr>.instance.ApplyUserHuntData(huntDic);
            }
            if (dataDic.ContainsKey("diam"))
            {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString(), dataDic["diam"].ToString());
            }
            if (dataDic.ContainsKey("star"))
            {
                DataSingleton<UserHuntMgr>.instance.CurrentStar = dataDic["star"].ToString();
            }
            if (dataDic.ContainsKey("sweepTicketNum"))
            {
                // The sweep ticket count is written as the stock of a fixed item id, parsed to
                // int.
                DataSingleton<UserMgr>.instance.SetItemCtn("121998", int.Parse(dataDic["sweepTicketNum"].ToString()));
            }
            if (dataDic.ContainsKey("rewards"))
            {
                Dictionary<string, object> rewardsDic = dataDic["rewards"] as Dictionary<string, object>;
                // Rewards go through UpdateAndShowRewards, which is handed the whole rewards
                // dictionary at once.
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewardsDic);
            }
            Messenger.Broadcast("HuntNY");
        }
    }
    #endregion
    #region 讨伐战
    /// <summary>
    /// 讨伐战领取奖励返回
    /// </summary>
    public void MonsterHuntingGetData(object datas)
    {
        // Applies the reward claim for this mode: crops, hunt state, obtained values, items and
        // equipment, then the drop display.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;

            if (dataDic.ContainsKey("crops"))
            {
                // A hard cast, so a non-list "crops" value throws here instead of yielding null as
                // the `as` casts elsewhere do.
                List<object> cropsList = (List<object>)dataDic["crops"];
                // Uses ApplyDataBaseNoClear, whereas ResestHunt passes its "roles" list to
                // ApplyDataBase.
                DataSingleton<UserRolesMgr>.instance.ApplyDataBaseNoClear(cropsList);
            }
            if (dataDic.ContainsKey("hunt"))
            {
                Dictionary<string, object> huntDic = dataDic["hunt"] as Dictionary<string, object>;
                DataSingleton<UserHuntMgr>.instance.ApplyUserHuntData(huntDic);
            }
            if (dataDic.ContainsKey("obtains"))
            {
                Dictionary<string, object> obtainsDic = dataDic["obtains"] as Dictionary<string, object>;
                List<string> datakeys = new List<string>();
                List<string> datavalues = new List<string>();
                // Copies the obtains entries whose key is a UserKey name. "res" and "equis" are
                // excluded because they hold nested collections that are handled below.
                string[] userKeyNames = Enum.GetNames(typeof(UserKey));
                foreach (var obtain in obtainsDic)
                {
                    foreach (var keyName in userKeyNames)
                    {
                        if (keyName == obtain.Key && keyName != "res" && keyName != "equis")
                        {
                            datakeys.Add(obtain.Key);
                            datavalues.Add(obtain.Value.ToString());
                        }
                    }
                }
                DataSingleton<UserMgr>.instance.SetValues(datakeys, datavalues);

                if (obtainsDic.ContainsKey("res"))
                {
                    Dictionary<string, object> resDic = (Dictionary<string, object>)obtainsDic["res"];
                    foreach (var resEntry in resDic)
                    {
                        // Each "res" entry is an item id with a count. For example, an entry
                        // "A":"3" becomes SetItemCtn("A", 3).
                        DataSingleton<UserMgr>.instance.SetItemCtn(resEntry.Key, int.Parse(resEntry.Value.ToString()));
                    }
                }
                if (obtainsDic.ContainsKey("equis"))
                {
                    List<object> equisList = obtainsDic["equis"] as List<object>;
                    DataSingleton<UserEquipMgr>.instance.CorrectDataBase(equisList);
                }
            }
            if (dataDic.ContainsKey("show"))
            {
                List<object> dropList = (List<object>)dataDic["show"];
                // The drop event fires only for a non-null list; "show" is otherwise ignored.
                if (dropList != null)
                {
                    Messenger<List<object>>.Broadcast("HuntingSettlement", dropList);
                }
            }
        }
        // Set outside the "data" check, so it turns true even for a reply without data.
        // OnMidasFightOver sets it only inside that check.
        MonoSingleton<LevelManager>.instance.IsSettleDateBack = true;
    }
    /// <summary>
    /// 妖精战重置关卡
    /// </summary>
    public void ResestHunt(object datas)
    {
        // Resets the hunt stage: star level, role list and hunt state.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            if (dataDic.ContainsKey("star"))
            {
                DataSingleton<UserHuntMgr>.instance.CurrentStar = dataDic["star"].ToString();
            }
            if (dataDic.ContainsKey("roles"))
            {
                List<object> monsterHuntList = dataDic["roles"] as List<object>;
                DataSingleton<UserRolesMgr>.instance.ApplyDataBase(monsterHuntList);
            }

            if (dataDic.ContainsKey("hunt"))
            {
                Dictionary<string, object> huntDic = dataDic["hunt"] as Dictionary<string, object>;
                DataSingleton<UserHuntMgr>.instance.ApplyUserHuntData(huntDic);
                // ResetHunt fires only inside the "hunt" branch. A reply with only "star" or
                // "roles" updates the data without notifying the interface.
                Messenger.Broadcast("ResetHunt");
            }
        }
    }
    #endregion

    #region 好友系统

    /// <summary>
    /// 获取我的好友列表返回
    /// </summary>
    public void GetFriendsData(object datas)
    {
        // Stores the player's friend list and tells the friend view to show its friend-list tab.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;

            if (dataDic.ContainsKey("friendList"))
            {
                List<object> friendList = dataDic["friendList"] as List<object>;
                // The second argument is true for the friend list, while GetFriendRequestsData
                // passes false for the request list into the same ApplyDataBase.
                DataSingleton<UserFriendMgr>.instance.ApplyDataBase(friendList, true);
                Messenger<int, bool>.Broadcast("GetFriendsData", (int)UserFriendView.ViewType.FriendList, true);
            }
        }
    }
    /// <summary>
    /// 获取申请我为好友的列表返回
    /// </summary>
    public void GetFriendRequestsData(object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;

            if (dataDic.ContainsKey("friendRequestList"))
            {
                List<object> requestList = dataDic["friendRequestList"] as List<object>;
                DataSingleton<UserFriendMgr>.instance.ApplyDataBase(requestList, false);
                // Passes the literal 3 as the view index, where the other friend handlers cast a
                // UserFriendView.ViewType member.
                Messenger<int, bool>.Broadcast("GetFriendsData", 3, true);
            }
        }
    }
    /// <summary>
    /// 获取推荐好友的信息返回
    /// </summary>
    public void GetFriendRecommend(object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            // Here "data" is a list, not a dictionary.
            List<object> dataList = msg["data"] as List<object>;
            DataSingleton<UserFriendMgr>.instance.ApplyRecommendDatas(dataList);
        }
        // Broadcast outside the "data" check, so the recommend view refreshes even when no new
        // list arrived and shows whatever UserFriendMgr already holds.
        Messenger<int, bool>.Broadcast("GetFriendsData", (int)UserFriendView.ViewType.RecommendFriend, true);
    }
    /// <summary>
    /// 申请加一个好友
    /// </summary>
    public void RequestAddFriend(object datas)
    {
        // Forwards the raw reply to "RequestAddFriend" listeners without parsing.
        Messenger<object>.Broadcast("RequestAddFriend", datas);
    }
    /// <summary>
    /// 同意、拒绝 好友请求返回
    /// </summary>
    public void HandleAddFriend(object datas)
    {
        // UserFriendMgr parses the raw reply itself. The blacklist, delete and power handlers
        // below follow the same pattern.
        DataSingleton<UserFriendMgr>.instance.HandleOneData(datas);
    }
    /// <summary>
    /// 查看好友详细信息返回
    /// </summary>
    public void LookFriendDetailInfo(object datas)
    {
        // Fills the Pvp* managers with the viewed player's profile, roles, equipment, talents and
        // heroes, then opens the detail page.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            //用户
            if (dataDic.ContainsKey("users"))
            {
                List<object> pvpUserList = dataDic["users"] as List<object>;
                DataSingleton<PvpUserMgr>.instance.ApplyDataBase(pvpUserList);
            }
            //用户的角色
            if (dataDic.ContainsKey("roles"))
            {
                List<object> pvpUserRoleList = dataDic["roles"] as List<object>;
                DataSingleton<PvpUserRolesMgr>.instance.ApplyDataBase(pvpUserRoleList);
            }
            //用户装备
            if (dataDic.ContainsKey("equis"))
            {
                List<object> pvpUserEquipList = dataDic["equis"] as List<object>;
                DataSingleton<PvpUserEquipMgr>.instance.ApplyDataBase(pvpUserEquipList);
            }
            //用户天赋
            if (dataDic.ContainsKey("talents"))
            {
                List<object> fpTalentList = dataDic["talents"] as List<object>;
                DataSingleton<PvpUserTalentMgr>.instance.ApplyDataBase(fpTalentList);
            }
            //妖精
            if (dataDic.ContainsKey("heroList"))
            {
                Debuger.Log("接受heroList 信息");
                List<object> fpCrossNyList = dataDic["heroList"] as List<object>;
                DataSingleton<PvpFetterHeroMgr>.instance.ApplyDataBase(fpCrossNyList);
            }
        }
        // Stored outside the "data" check, so lookInfoData holds the whole raw reply even when it
        // has no data. The page opens only after all the managers above are filled.
        DataSingleton<UserFriendMgr>.instance.lookInfoData = datas;
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageLookInfo(true);
        }
        // Broadcast whether or not the page manager exists.
        Messenger.Broadcast("OnOpenPageLookInfo");
    }
    /// <summary>
    /// 添加或则移除黑名单返回
    /// </summary>
    public void AddOrDelBlackList(object datas)
    {
        // UserFriendMgr reads the reply to add a player to, or remove one from, the black list.
        DataSingleton<UserFriendMgr>.instance.AddOrDelBlackList(datas);
    }

    /// <summary>
    /// 删除好友返回
    /// </summary>
    public void DelFriend(object datas)
    {
        // The raw reply goes to UserFriendMgr, which removes the friend.
        DataSingleton<UserFriendMgr>.instance.DelFriend(datas);
    }
    /// <summary>
    /// 好友赠送/领取体力返回
    /// </summary>
    public void GetOrGivePower(object datas)
    {
        // The raw reply goes to UserFriendMgr for both sending and receiving power.
        DataSingleton<UserFriendMgr>.instance.GetOrGivePower(datas);
    }
    #endregion


    #region 战队
    /// <summary>
    /// 领取战队祈福活动进度奖励返回
    /// </summary>
    public void GetPrayProgressRewards(object datas)
    {
        // Applies a claimed prayer progress reward and the new claim progress, then refreshes the
        // reward display.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;

        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            if (dataDic.ContainsKey("reward"))
            {
                Dictionary<string, object> reward = dataDic["reward"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(reward);
            }
            if (dataDic.ContainsKey("rewardProgress"))//刷新战队祈福领取数据
            {
                // The progress is kept as the raw string from the reply, exactly as GetGuildInfor
                // and CreateGuild store it.
                DataSingleton<GuildQfJDMgr>.instance.GuildQFJDRewards = dataDic["rewardProgress"].ToString();
            }
            Messenger.Broadcast("UpdateGuildQFRewards");
        }
    }
    /// <summary>
    /// 获取战队信息
    /// </summary>
    public void GetGuildInfor(object datas)
    {
        // Loads the guild screen. Depending on the keys present it stores the leave time, the
        // guild list, the own guild and its members, and it opens either the create page or the
        // guild page.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            if (dataDic.ContainsKey("exitTime"))
            {
                DataSingleton<GuildMgr>.instance.exitTime = dataDic["exitTime"].ToString();
            }
            else
            {
                // A missing "exitTime" sets the value to null, so a time from an earlier reply
                // never survives a refresh.
                DataSingleton<GuildMgr>.instance.exitTime = null;
                Debug.Log("无时间");
            }
            //如果返回没有战队列表的话需要判断当前的战队列表是不是为空
            if (dataDic.ContainsKey("guildList"))
            {
                List<object> guildList = dataDic["guildList"] as List<object>;
                // A null or empty list skips ApplyDataBase, so GuildMgr keeps its previous list.
                if (guildList != null && guildList.Count > 0)
                {
                    DataSingleton<GuildMgr>.instance.ApplyDataBase(guildList);
                }
            }

            if (dataDic.ContainsKey("guildPage"))
            {
                // PlayerPrefs persists this page value, and the same key is written by
                // RefreshGuildList and FindGuildList.
                PlayerPrefs.SetString("GuildCurrentPage", dataDic["guildPage"].ToString());
                MonoSingleton<MainPageMgr>.instance.BringPageCreateGuild(true);
                DataSingleton<UserMgr>.instance.SetValue(UserKey.guildName.ToString(), string.Empty);//没有战队则改成无
            }
            if (dataDic.ContainsKey("guildInfo"))
            {
                Dictionary<string, object> guildInfo = dataDic["guildInfo"] as Dictionary<string, object>;
                DataSingleton<GuildMgr>.instance.ApplyLoadData(guildInfo);
                // The guild name is copied into the user data so it can be read from UserMgr as
                // well as GuildMgr.
                if (guildInfo.ContainsKey(GuildKey.name.ToString()))
                {
                    DataSingleton<UserMgr>.instance.SetValue(UserKey.guildName.ToString(), guildInfo[GuildKey.name.ToString()].ToString());
                }
            }
            if (dataDic.ContainsKey("rewardProgress"))//刷新战队祈福领取数据
            {
                DataSingleton<GuildQfJDMgr>.instance.GuildQFJDRewards = dataDic["rewardProgress"].ToString();
            }
            if (dataDic.ContainsKey("memberList"))
            {
                List<object> memberList = dataDic["memberList"] as List<object>;
                //需要按职位排列
                DataSingleton<GuildMemberMgr>.instance.ApplyDataBase(Tools.GetOrderListObjct(memberList, "job"));
                // If "guildPage" opened the create page earlier in this same call, it is closed
                // here before the guild page opens.
                if (MonoSingleton<MainPageMgr>.instance.IsPageShow(MonoSingleton<MainPageMgr>.instance.pageCreateGuild))
                {
                    MonoSingleton<MainPageMgr>.instance.BringPageCreateGuild(false);
                }
                MonoSingleton<MainPageMgr>.instance.BringPageGuild(true);
            }

            // The "1" flag is cleared before the alert is shown, so the notice appears once rather
            // than on every later guild refresh.
            if (MonoSingleton<GameControl>.instance.GuildOver == "1")
            {
                MonoSingleton<GameControl>.instance.GuildOver = string.Empty;
                MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("您的战队已经被解散或者被请出战队！"), null, "确定");
            }
        }
    }
    /// <summary>
    /// 修改战队信息
    /// </summary>
    public void CorrectGuildInformation(object data)
    {
        // Applies edited guild details. The "type" value picks which of two events fires.
        Dictionary<string, object> msg = data as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;
            if (dataDic.ContainsKey("guildInfo"))
            {
                Dictionary<string, object> guildInfo = dataDic["guildInfo"] as Dictionary<string, object>;
                DataSingleton<GuildMgr>.instance.ApplyLoadData(guildInfo);

                if (guildInfo.ContainsKey(GuildKey.name.ToString()))
                {
                    DataSingleton<UserMgr>.instance.SetValue(UserKey.guildName.ToString(), guildInfo[GuildKey.name.ToString()].ToString());
                }
            }

            if (dataDic.ContainsKey("type"))
            {
                // Only "1" and "2" trigger a broadcast; any other type value updates data
                // silently.
                if (dataDic["type"].ToString() == "1")
                {
                    Messenger.Broadcast("CorrectGuildInformationH");
                }

                if (dataDic["type"].ToString() == "2")
                {
                    Messenger.Broadcast("CorrectGuildInformation");
                }

            }
            // The diamond balance is written after the events fire, so their listeners still read
            // the old balance.
            if (dataDic.ContainsKey("diam"))
            {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString(), dataDic["diam"].ToString());
            }
        }
    }
    /// <summary>
    /// 获取战队成员列表返回
    /// </summary>
    public void GetMemberList(object data)
    {
        // Here "data" is a list of members. It is sorted by "job" as in GetGuildInfor and then the
        // member management page opens.
        Dictionary<string, object> msg = data as Dictionary<string, object>;

        if (msg.ContainsKey("data"))
        {
            //需要按职位排列

            List<object> dataList = msg["data"] as List<object>;
            DataSingleton<GuildMemberMgr>.instance.ApplyDataBase(Tools.GetOrderListObjct(dataList, "job"));

            MonoSingleton<MainPageMgr>.instance.BringPageManageMember(true);
        }

    }
    /// <summary>
    /// 战队商店购买物品返回
    /// </summary>
    public void BuyMidasItems(object data)
    {
        // Applies a guild shop purchase. It updates diamonds and passes the rewards to
        // UpdateUserProperty, and it sends no broadcast.
        Dictionary<string, object> msg = data as Dictionary<string, object>;

        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;

            if (dataDic.ContainsKey("diam"))
            {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString(), dataDic["diam"].ToString());
            }
            if (dataDic.ContainsKey("rewards"))
            {
                Dictionary<string, object> rewards = dataDic["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateUserProperty(rewards);
            }
        }
    }
    /// <summary>
    ///  审批队员加入战队返回
    /// </summary>
    public void AgreeGuildMember(object data)
    {
        // Applies the leader's decision on a join request. "agree" sets the member's job, and
        // "refuse" deletes the member.
        Dictionary<string, object> msg = data as Dictionary<string, object>;

        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;

            if (dataDic.ContainsKey("agree"))
            {
                Dictionary<string, object> agreeDic = dataDic["agree"] as Dictionary<string, object>;

                // Each list holds at most one entry; the uid and job line up as a pair only when
                // both keys are present.
                List<string> keyList = new List<string>();
                List<string> valueList = new List<string>();
                if (agreeDic.ContainsKey("uid"))
                {
                    string uid = agreeDic["uid"].ToString();
                    keyList.Add(uid);
                }
                if (agreeDic.ContainsKey("job"))
                {
                    string job = agreeDic["job"].ToString();
                    valueList.Add(job);
                }
                // GuildMemberKey.job names the field that SetValues writes for the given uid.
                DataSingleton<GuildMemberMgr>.instance.SetValues(keyList, valueList, GuildMemberKey.job);

                // "1" marks an approval and "2" a refusal; both events fire if the reply carries
                // both keys.
                Messenger<string>.Broadcast("AgreeOrRefuseMember", "1");
                Messenger.Broadcast("RefreshGuildHall");
            }
            if (dataDic.ContainsKey("refuse"))
            {
                DataSingleton<GuildMemberMgr>.instance.DeleteMember(dataDic["refuse"].ToString());
                Messenger<string>.Broadcast("AgreeOrRefuseMember", "2");
            }
            // Red points are refreshed after either decision, or even when neither key is present.
            Messenger.Broadcast("RefreshRedPoints");
        }
    }
    /// <summary>
    ///  创建战会返回
    /// </summary>
    public void CreateGuild(object datas)
    {
        // Applies a newly created guild. Unlike GetGuildInfor, it stores the member list unsorted
        // and opens no page.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;

            if (dataDic.ContainsKey("guildInfo"))
            {
                Dictionary<string, object> guildInfo = dataDic["guildInfo"] as Dictionary<string, object>;
                DataSingleton<GuildMgr>.instance.ApplyLoadData(guildInfo);
                if (guildInfo.ContainsKey(GuildKey.name.ToString()))
                {
                    DataSingleton<UserMgr>.instance.SetValue(UserKey.guildName.ToString(), guildInfo[GuildKey.name.ToString()].ToString());
                }
            }
            if (dataDic.ContainsKey("rewardProgress"))//刷新战队祈福领取数据
            {
                DataSingleton<GuildQfJDMgr>.instance.GuildQFJDRewards = dataDic["rewardProgress"].ToString();
            }
            if (dataDic.ContainsKey("memberList"))
            {
                List<object> memberList = dataDic["memberList"] as List<object>;
                DataSingleton<GuildMemberMgr>.instance.ApplyDataBase(memberList);
            }

            if (dataDic.ContainsKey("diam"))
            {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString(), dataDic["diam"].ToString());
            }
            // Broadcast last, after guild info, progress, members and diamonds are stored.
            Messenger.Broadcast("UpdateGuildInformation");
        }
    }
    /// <summary>
    ///  加入战队返回
    /// </summary>
    public void JoinGuild(object datas)
    {
        // Applies a join attempt. "memberInfo" only shows a pending-approval tip, while
        // "guildInfo" loads the guild.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;

            if (dataDic.ContainsKey("memberInfo"))
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("你已经申请了战队，等待队长的审核"));
            }
            if (dataDic.ContainsKey("guildInfo"))
            {
                Dictionary<string, object> guildInfo = dataDic["guildInfo"] as Dictionary<string, object>;
                DataSingleton<GuildMgr>.instance.ApplyLoadData(guildInfo);
                // NJoinGuild fires before "memberList" is applied below, so its listeners still
                // see the previous member list.
                Messenger.Broadcast("NJoinGuild");
            }
            if (dataDic.ContainsKey("memberList"))
            {
                List<object> memberList = dataDic["memberList"] as List<object>;
                DataSingleton<GuildMemberMgr>.instance.ApplyDataBase(memberList);
            }
        }
    }
    /// <summary>
    ///  刷新战队列表
    /// </summary>
    public void RefreshGuildList(object datas)
    {
        // Replaces the listed guilds and records which page of the list is shown.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = msg["data"] as Dictionary<string, object>;

            if (dataDic.ContainsKey("guildList"))
            {
                List<object> guildList = dataDic["guildList"] as List<object>;
                DataSingleton<GuildMgr>.instance.ApplyDataBase(guildList);
                // BrushGuildList fires before "guildPage" is saved, so listeners reading that
                // PlayerPrefs key during the event see the previous page.
                Messenger.Broadcast("BrushGuildList");

            }

            if (dataDic.ContainsKey("guildPage"))
            {
                PlayerPrefs.SetString("GuildCurrentPage", dataDic["guildPage"].ToString());
            }
        }
    }
    /// <summary>
    ///  查找战队列表
    /// </summary>
    public void FindGuildList(object datas)
    {
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            // Here "data" is a list of search results.
            List<object> dataList = msg["data"] as List<object>;
            // An empty result only shows a tip and leaves the current guild list in place.
            if (dataList.Count == 0)
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("没有匹配到您需要的战队"));
            }
            else
            {
                DataSingleton<GuildMgr>.instance.ApplyDataBase(dataList);
                Messenger.Broadcast("BrushGuildList");
                // The page is reset to "0" after the broadcast, so listeners reading it during
                // BrushGuildList still see the old page.
                PlayerPrefs.SetString("GuildCurrentPage", "0");
            }
        }
    }
    /// <summary>
    /// 解散战队
    /// </summary>
    public void DissolutionGuild(object datas)
    {
        // Clears the local guild state once the server confirms the dissolution, then sends a
        // follow-up request.
        Dictionary<string, object> msg = datas as Dictionary<string, object>;
        if (msg.ContainsKey("data"))
        {
            DataSingleton<UserMgr>.instance.SetValue(UserKey.guildName.ToString(), string.Empty);
            // The four Guild_fb dictionaries are emptied in place.
            DataSingleton<Guild_fb_dekMgr>.instance.IdDataDic.Clear();
            DataSingleton<Guild_fbMgr>.instance.DataDic.Clear();
            DataSingleton<Guild_fbMgr>.instance.IdDataDic.Clear();
            DataSingleton<Guild_fb_dekMgr>.instance.DataDic.Clear();
            MonoSingleton<MainPageMgr>.instance.BringPageGuild(false);
            DataSingleton<UserMgr>.instance.SetValue(UserKey.guildName.ToString(), string.Empty);//没有战队则改成无
            // Sends request "7202" with no parameters, after the local state is cleared and the
            // guild page is hidden.
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7202", null);
        }
    }
    #endregion


}
