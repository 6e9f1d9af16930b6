/*
 * Applies the results of server HTTP requests to the client's cached state and then tells the UI
 * about them. Each handler takes the decoded JSON reply as an untyped object and casts it to a
 * Dictionary<string, object>. Most handlers read their fields from the nested "data" entry and
 * write them as strings into data singletons such as UserMgr, UserEquipMgr, UserRolesMgr, MailMgr,
 * UserTalentMgr and UserMidasMgr. Some handlers first open a page through MainPageMgr when that
 * object exists. Most then broadcast a named message, and in most of them the state writes come
 * before the broadcast so listeners read the new values. The store, lucky and mop-up handlers
 * mostly forward the raw payload to listeners unchanged, and the email handlers also broadcast an
 * unread count that falls back to 0.
 */
using HotfixMessenger = Messenger;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
/// <summary>
/// 接受http请求回调处理
/// </summary>
public partial class HttpCallBack
{
    /// <summary>
    /// 通天塔更新体力
    /// </summary>
    /// <param name="datas"></param>
    public void ClimbUpdatePower(object datas)
    {
        // The `as` cast yields null when the payload is not a dictionary, and the ContainsKey call
        // on the next line would then throw. Every handler below that casts the payload shares
        // this precondition.
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;

        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;

            if (dic.ContainsKey("power"))
            {
                // Only the power field triggers a broadcast, and it fires before exp, talpot and
                // lastUpdateTime are written. Listeners of ClimbTowerUpdatePower therefore still
                // see the old values of those three.
                DataSingleton<UserMgr>.instance.SetValue(UserKey.power.ToString(), dic["power"].ToString(), true);

                HotfixMessenger.Broadcast("ClimbTowerUpdatePower");
            }

            if (dic.ContainsKey("exp"))
            {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.exp.ToString(), dic["exp"].ToString(), true);
            }

            if (dic.ContainsKey("talpot"))
            {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.talpot.ToString(), dic["talpot"].ToString(), true);
            }

            if (dic.ContainsKey("lastUpdateTime"))
            {
                // The tower's last update time is kept on climbTowerMgr as the raw string sent by
                // the server, not on UserMgr.
                DataSingleton<climbTowerMgr>.instance.lastUpdateTime = dic["lastUpdateTime"].ToString();
            }

        }
    }

    /// <summary>
    /// 随机取的昵称数据
    /// </summary>
    /// <param name="datas"></param>
    public void RandomSummonerName(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;

        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;

            if (dic.ContainsKey("name"))
            {
                // Nothing is stored here; the name is only passed to listeners as the message
                // argument.
                Messenger<string>.Broadcast("RandomGetSummonerName", dic["name"].ToString());
            }
        }
    }
    /// <summary>
    /// 修改昵称
    /// </summary>
    /// <param name="datas"></param>
    public void CorrectSummonerName(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        // keys and values are parallel lists, and SetValues pairs them by index. Each field that
        // is present adds one entry to both lists, so the two lists stay the same length.
        List<string> keys = new List<string>();
        List<string> values = new List<string>();
        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;
            if (dic.ContainsKey("name"))
            {
                keys.Add(UserKey.nickname.ToString());
                values.Add(dic["name"].ToString());
            }

            if (dic.ContainsKey("diam"))
            {
                keys.Add(UserKey.diam.ToString());
                values.Add(dic["diam"].ToString());
            }

            if (dic.ContainsKey("modifyNameCount"))
            {
                keys.Add(UserKey.modifyNameCount.ToString());
                values.Add(dic["modifyNameCount"].ToString());
            }


            // All present fields go in one batch. If none of the three fields is present,
            // SetValues receives two empty lists, and the success message is still broadcast.
            DataSingleton<UserMgr>.instance.SetValues(keys, values);

            HotfixMessenger.Broadcast("CorrectSummonerNameSuccess");
        }
    }
    /// <summary>
    /// 修改头像回调
    /// </summary>
    /// <param name="datas"></param>
    public void CorrectSummonerIcon(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;

        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;

            if (dic.ContainsKey("head"))
            {
                // The success message is sent only when the reply carries a head value, so a reply
                // without one updates nothing and stays silent.
                DataSingleton<UserMgr>.instance.SetValue(UserKey.head.ToString(), dic["head"].ToString(), true);


                HotfixMessenger.Broadcast("HttpCorrectSummonerIconSuccess");
            }
        }
    }

    /// <summary>
    /// 回调出售物品
    /// </summary>
    /// <param name="datas"></param>
    public void OnSellItem(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;

            if (dic.ContainsKey("gold"))
            {
                // Concatenating an enum with "" gives its name, the same as ToString().
                // Concatenating a null object value with "" gives an empty string, where
                // ToString() would throw.
                DataSingleton<UserMgr>.instance.SetValue(UserKey.gold + "", dic["gold"] + "", true);
            }

            if (dic.ContainsKey("res"))
            {
                DataSingleton<UserMgr>.instance.SetValue(UserKey.res + "", dic["res"] + "", true);
            }

            if (dic.ContainsKey("equi"))
            {
                // The sold equipment is dropped from the cache by its id. Remove returns false and
                // changes nothing when the id is not cached.
                DataSingleton<UserEquipMgr>.instance.IdDataDic.Remove(dic["equi"] + "");
            }
        }

        // This broadcast sits outside the data check, so listeners are told even when the reply
        // has no "data" entry.
        HotfixMessenger.Broadcast("OnSellItem");
    }

    /// <summary>
    /// pvp减少体力成功
    /// </summary>
    public void PvpReducePowerSuccess(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;

            // The server field names are taken from the UserKey names themselves, so the reply
            // must use exactly "pvpcount" and "pvpcd". The indexer throws KeyNotFoundException if
            // either field is absent.
            string pvpCount = dic[UserKey.pvpcount + ""] + "";
            DataSingleton<UserMgr>.instance.SetValue(UserKey.pvpcount + "", pvpCount, true);

            string pvpCD = dic[UserKey.pvpcd + ""] + "";
            DataSingleton<UserMgr>.instance.SetValue(UserKey.pvpcd + "", pvpCD, true);

        }

        HotfixMessenger.Broadcast("PvpReducePowerSuccess");
    }

    /// <summary>
    /// pvp购买次数
    /// </summary>
    public void PvpBuyTimes(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;

            // All three fields are required here; ToString() throws on a null value and the
            // indexer throws on a missing key.
            string pvpCount = dic["pvpcount"].ToString();
            string diam = dic["diam"].ToString();
            string buyPvpCount = dic["buypvpCount"].ToString();
            // Only the last of these three writes passes true as the third argument.
            DataSingleton<UserMgr>.instance.SetValue(UserKey.pvpcount.ToString(), pvpCount, false);
            DataSingleton<UserMgr>.instance.SetValue(UserKey.buypvpCount.ToString(), buyPvpCount, false);
            DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString(), diam, true);

            HotfixMessenger.Broadcast("OnPvpBuyTimes");
        }
    }
    /// <summary>
    /// pvp延长cd
    /// </summary>
    public void ResetPvpCD(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;

            string pvpCount = dic["pvpcount"].ToString();
            string diam = dic["diam"].ToString();

            // The cooldown is set to "0" locally rather than read from the reply.
            DataSingleton<UserMgr>.instance.SetValue(UserKey.pvpcd.ToString(), "0", false);

            DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString(), diam, true);

            HotfixMessenger.Broadcast("ResetPvpCD");

        }
    }

    /// <summary>
    /// 强化装备成功
    /// </summary>
    public void EquipStrengthenSuccess(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;

            // The id, exp and gold fields and the stuff list are all required. The equipment id
            // must already be a key of UserEquipMgr.IdDataDic, or the indexer on the next write
            // throws.
            string id = dic["id"] + "";
            string exp = dic["exp"] + "";
            List<object> stuff = dic["stuff"] as List<object>;
            string gold = dic["gold"] + "";

            DataSingleton<UserEquipMgr>.instance.IdDataDic[id][UserEquipKey.exp + ""] = exp;

            // Every id in stuff is removed from the equipment cache. An id that is not cached is
            // skipped by Remove without error.
            for (int i = 0; i < stuff.Count; i++)
            {
                DataSingleton<UserEquipMgr>.instance.IdDataDic.Remove(stuff[i].ToString());
            }

            DataSingleton<UserMgr>.instance.SetValue(UserKey.gold + "", gold, true);

            // The listener gets the strengthened equipment's id, so it can look up the updated
            // record.
            Messenger<string>.Broadcast("EquipStrengthenSuccess", id);

        }
    }

    /// <summary>
    /// 进阶装备成功
    /// </summary>
    public void EquipAdvanceSuccess(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;
            // Success requires the text of isSuccess to be exactly "1". A numeric 1 prints as "1"
            // and counts as success, while "true" or 2 count as failure.
            bool isSuccess = dic["isSuccess"].ToString() == "1" ? true : false;
            string equipId = string.Empty;

            if (isSuccess)
            {
                // On success the reply carries the full advanced equipment record under "equi".
                Dictionary<string, object> equip = dic["equi"] as Dictionary<string, object>;
                Dictionary<string, string> data = new Dictionary<string, string>();

                foreach (KeyValuePair<string, object> keyvs in equip)
                {
                    // Each value is stored as a string; null values become "" through the
                    // concatenation.
                    data.Add(keyvs.Key, keyvs.Value + "");
                }
                equipId = data[UserEquipKey.id + ""];

                // The whole cached record for this id is replaced, not merged, so any field the
                // reply leaves out is lost from the cache.
                DataSingleton<UserEquipMgr>.instance.IdDataDic[equipId] = data;
            }



            // The consumed material, the costs and the failure rate are applied on both success
            // and failure.
            string stuffId = dic["stuff"] + "";
            string gold = dic["gold"] + "";
            string diam = dic["diam"] + "";
            string rate = dic[UserKey.equipAdvanceFailureRate + ""] + "";

            // This check keeps Remove from running when the material id is not cached. The
            // material id is read with + "", so a missing material becomes "" and matches no
            // cached entry.
            if (DataSingleton<UserEquipMgr>.instance.IdDataDic.ContainsKey(stuffId))
            {
                DataSingleton<UserEquipMgr>.instance.IdDataDic.Remove(stuffId);
            }

            DataSingleton<UserMgr>.instance.SetValue(UserKey.gold + "", gold, false);
            DataSingleton<UserMgr>.instance.SetValue(UserKey.diam + "", diam, true);
            DataSingleton<UserMgr>.instance.SetValue(UserKey.equipAdvanceFailureRate + "", rate, true);

            if (isSuccess)
            {
                // Success passes the equipment id to listeners, while failure sends a message with
                // no argument.
                Messenger<string>.Broadcast("EquipAdvanceSuccess", equipId);

            }
            else
            {
                HotfixMessenger.Broadcast("EquipAdvanceFail");
            }




        }
    }

    /// <summary>
    /// 技能升级成功
    /// </summary>
    public void SkillLevelUpSuccess(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;

            // The fields skillpots, gold, rid, skillpotcd and skills are all read with the
            // indexer, so each must be present. The role id must already exist in
            // UserRolesMgr.IdDataDic.
            string skillPoint = dic["skillpots"].ToString();
            string gold = dic["gold"].ToString();
            string rid = dic["rid"].ToString();
            string skillPointCD = dic["skillpotcd"] + "";
            List<object> skills = dic["skills"] as List<object>;
            // The role cache holds plain strings, so the skills list is serialized back to JSON
            // text before it is stored.
            string skillData = Json.Serialize(skills);
            DataSingleton<UserRolesMgr>.instance.IdDataDic[rid][UserRolesKey.skills + ""] = skillData;

            List<string> keys = new List<string>();
            keys.Add(UserKey.gold + "");
            keys.Add(UserKey.skillpots + "");
            List<string> values = new List<string>();
            values.Add(gold);
            values.Add(skillPoint);
            // Gold and skill points are written in one batch, pairing by index: gold with gold,
            // skillpots with skill points.
            DataSingleton<UserMgr>.instance.SetValues(keys, values);

            HotfixMessenger.Broadcast("SkillLevelUpSuccess");
            
        }
    }

    /// <summary>
    /// 更新技能点数
    /// </summary>
    public void UpdateSkillPoint(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;

            string skillPoint = dic["skillpots"]+"";
            string skillPointCD = dic["skillpotcd"] + "";

            // The skill point count and its cooldown are written together in one batch.
            List<string> keys = new List<string>();
            keys.Add(UserKey.skillpotcd + "");
            keys.Add(UserKey.skillpots + "");
            List<string> values = new List<string>();
            values.Add(skillPointCD);
            values.Add(skillPoint);
            // Unlike the handlers around it, this one writes the values but broadcasts nothing.
            DataSingleton<UserMgr>.instance.SetValues(keys, values);

            
        }

    }

    /// <summary>
    /// 装备成功
    /// </summary>
    /// <param name="datas"></param>
    public void EquipSuccess(object datas)
    {

        Dictionary<string, object> _datas = datas as Dictionary<string, object>;

        // The loop looks at every top-level entry but acts only on the one keyed "data".
        foreach (KeyValuePair<string, object> keyvs in _datas)
        {
            if (keyvs.Key == "data")
            {
                // A direct cast is used here, so a "data" value that is not a dictionary throws
                // InvalidCastException instead of giving null.
                Dictionary<string, object> value = (Dictionary<string, object>)keyvs.Value;
                //roles
                List<object> roles = value["roles"] as List<object>;
                List<object> equips = value["equis"] as List<object>;
                for (int i = 0; i < roles.Count; i++)
                {
                    Dictionary<string, object> rolesDic = roles[i] as Dictionary<string, object>;
                    string id = rolesDic["id"] + "";
                }

                // Each listed equipment id must already be cached. Its rid field is overwritten
                // with the value from the reply, which records the role it is now assigned to.
                for (int i = 0; i < equips.Count; i++)
                {
                    Dictionary<string, object> equipsDic = equips[i] as Dictionary<string, object>;
                    string id = equipsDic["id"] + "";
                    string rid = equipsDic["rid"] + "";
                    DataSingleton<UserEquipMgr>.instance.IdDataDic[id][UserEquipKey.rid + ""] = rid;
                }
                // The message is sent once for the "data" entry, after all equipment records are
                // updated.
                HotfixMessenger.Broadcast("OnEquipSuccess");
            }

        }


    }

    /// <summary>
    /// Opens the mystical store page before forwarding the payload, and only when MainPageMgr
    /// exists. Without that object, listeners still receive the data but no page is brought up.
    /// </summary>
    public void GetStoreData(object datas)
    {
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageAllStore(true, StoreType.Mystical);
            MonoSingleton<MainPageMgr>.instance.BringStorePage(true, StoreType.Mystical);
        }

        Messenger<object>.Broadcast("GetStoreData", datas);
    }
    /// <summary>
    /// Uses the same "GetStoreData" message as the initial load, so listeners handle a refresh the
    /// same way but no page is opened.
    /// </summary>
    public void RefreshStoreData(object datas)
    {
        Messenger<object>.Broadcast("GetStoreData", datas);
    }

    public void GetRefreshTimes(object datas)
    {
        Messenger<object>.Broadcast("GetRefreshTimes", datas);
    }

    /// <summary>
    /// The store purchase, refresh and reset handlers in this block store nothing themselves; they
    /// pass the untouched payload to listeners of the matching message.
    /// </summary>
    public void BuyStoreItem(object datas)
    {
        Messenger<object>.Broadcast("BuyStoreItem", datas);
    }
    
    /// <summary>
    /// Follows the same pattern as GetStoreData, but with the hunter store type and its own message
    /// name.
    /// </summary>
    public void GetHunterStoreData(object datas)
    {
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageAllStore(true, StoreType.Hunter);
            MonoSingleton<MainPageMgr>.instance.BringStorePage(true, StoreType.Hunter);
        }

        Messenger<object>.Broadcast("GetHunterStoreData", datas);
    }
    /// <summary>
    /// Follows the same pattern as GetStoreData, but with the society store type.
    /// </summary>
    public void GetSocietyStoreData(object datas)
    {
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageAllStore(true, StoreType.Society);
            MonoSingleton<MainPageMgr>.instance.BringStorePage(true, StoreType.Society);
        }

        Messenger<object>.Broadcast("GetSocietyStoreData", datas);
    }
    public void RefreshSocietyStoreData(object datas)
    {
        Messenger<object>.Broadcast("RefreshSocietyStoreData", datas);
    }
    public void ResetSocietyRefreshTimes(object datas)
    {
        Messenger<object>.Broadcast("ResetSocietyRefreshTimes", datas);
    }
    public void RefreshHunterStoreData(object datas)
    {
        Messenger<object>.Broadcast("RefreshHunterStoreData", datas);
    }
    public void BuyHunterStoreItem(object datas)
    {
        Messenger<object>.Broadcast("BuyHunterStoreItem", datas);
    }
    public void BuySocietyStoreItem(object datas)
    {
        Messenger<object>.Broadcast("BuySocietyStoreItem", datas);
    }
    public void ResetHunterRefreshTimes(object datas)
    {
        Messenger<object>.Broadcast("ResetHunterRefreshTimes", datas);
    }

    /// <summary>
    /// Follows the same pattern as GetStoreData, but with the PVP store type.
    /// </summary>
    public void GetPVPStoreData(object datas)
    {
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageAllStore(true, StoreType.PVP);
            MonoSingleton<MainPageMgr>.instance.BringStorePage(true, StoreType.PVP);
        }

        Messenger<object>.Broadcast("GetPVPStoreData", datas);
    }
    public void RefreshPVPStoreData(object datas)
    {
        Messenger<object>.Broadcast("RefreshPVPStoreData", datas);
    }
    public void BuyPVPStoreItem(object datas)
    {
        Messenger<object>.Broadcast("BuyPVPStoreItem", datas);
    }
    public void ResetPVPRefreshTimes(object datas)
    {
        Messenger<object>.Broadcast("ResetPVPRefreshTimes", datas);
    }

    /// <summary>
    /// 切换竞技场道具配置
    /// </summary>
    /// <param name="datas"></param>
    public void ChangePvpTeam(object datas)
    {
        // The reply payload is ignored; only a log line is written.
        Debuger.Log("ChangePvpTeam");
    }

    /// <summary>
    /// 获得每日任务数据
    /// </summary>
    /// <param name="datas"></param>
    public void GetDailyTaskData(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        // If the reply has no "data" entry, ApplyDataBase receives an empty list. If "data" is not
        // a list, the `as` cast makes listObj null and that null is passed on.
        List<object> listObj = new List<object>();
        if(_datas.ContainsKey("data"))
        {
            listObj = _datas["data"] as List<object>;
        }
        DataSingleton<UserDailyTaskMgr>.instance.ApplyDataBase(listObj);
    }
    public void GetMopUpResult(object datas)
    {
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            // The mop-up page is opened only when MainPageMgr exists, and the result is forwarded
            // to listeners either way.
            MonoSingleton<MainPageMgr>.instance.BringMopUpPage(true, 0, 1);
        }
        Messenger<object>.Broadcast("GetMopUpResult", datas);
    }
    public void GetLuckyData(object datas)
    {
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            // Same pattern as the mop-up handler: the page opens if it can, and the raw payload is
            // broadcast.
            MonoSingleton<MainPageMgr>.instance.BringLuckyPage(true);
        }

        Messenger<object>.Broadcast("GetLuckyData", datas);
    }
    /// 活动转转石请求结果
    public void ShowLucky(object datas)
    {
        // Forwards the payload only; no page is opened and nothing is stored.
        Messenger<object>.Broadcast("ShowLucky", datas);
    }
    public void GetEmailData(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        List<object> listObj = new List<object>();
        if (_datas.ContainsKey("data"))
        {
            listObj = _datas["data"] as List<object>;
            // EmailListData is replaced only by a real list, so a "data" value that is not a list
            // leaves the previous mail list in place.
            if (listObj != null)
            {
                DataSingleton<MailMgr>.instance.EmailListData = listObj;
            }

        }
        if(MonoSingleton<MainPageMgr>.IsExist())
        {
            // The mail page is opened before the mail data is applied and before BrushEmail is
            // sent.
            MonoSingleton<MainPageMgr>.instance.BringPageEmail(true);
        }
        // ApplyDataBase receives the empty list when "data" is absent, and null when "data" is not
        // a list.
        DataSingleton<MailMgr>.instance.ApplyDataBase(listObj);
        HotfixMessenger.Broadcast("BrushEmail");
    }

    public void GetAllEmailReceive(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;
            // Attachment rewards are applied from the same "data" dictionary before any mail is
            // removed.
            DataSingleton<UserMgr>.instance.UpdateAndShowRewards(dic);//领取附件的奖励
            if(dic.ContainsKey("delIds"))
            {
                List<object> list = dic["delIds"] as List<object>;
                // The ids of the mails the server deleted arrive as a list and are removed in one
                // call.
                DataSingleton<MailMgr>.instance.RemoveEmailData(list);

            }

            

            HotfixMessenger.Broadcast("BrushEmail");

            
        }
        // Here the unread count is read from the top level of the reply, not from "data".
        // int.Parse throws if the value's text is not an integer.
        if (_datas.ContainsKey("unreadEmailNum"))
        {
            Messenger<int>.Broadcast("ChangeEmailRedPoint", int.Parse(_datas["unreadEmailNum"].ToString()));
        }
        else
        {
            Messenger<int>.Broadcast("ChangeEmailRedPoint", 0);
        }
    }
    //删除邮件之后
    public void DelUserEmail(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;
            if(dic.ContainsKey("delId"))
            {
                // A single deleted mail id is removed. Unlike GetAllEmailReceive, the unread count
                // below is read from inside "data".
                DataSingleton<MailMgr>.instance.RemoveOneEmailData(dic["delId"].ToString());
            }

            HotfixMessenger.Broadcast("BrushEmail");
            // When no unread count is sent, the red point is reset to 0, and this only happens if
            // "data" was present.
            if (dic.ContainsKey("unreadEmailNum"))
            {
                Messenger<int>.Broadcast("ChangeEmailRedPoint", int.Parse(dic["unreadEmailNum"].ToString()));
            }
            else
            {
                Messenger<int>.Broadcast("ChangeEmailRedPoint", 0);
            }
        }
    }

    public void ReadEmailContent(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        if (_datas.ContainsKey("data"))
        {
            // The content page opens only when the reply has "data".
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPageEmailContent(true);
            }
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;
            if (dic.ContainsKey("id"))
            {
                // The opened mail's state field is set to "1" in the cached mail data.
                DataSingleton<MailMgr>.instance.CorrectMailData(dic["id"].ToString(), MailKey.state.ToString(), "1");
            }
            // Listeners receive the mail's "data" dictionary itself.
            Messenger<Dictionary<string, object>>.Broadcast("ReadEmailContent", _datas["data"] as Dictionary<string, object>);
        }

        // The list refresh and the red-point update below run whether or not "data" was present.
        HotfixMessenger.Broadcast("BrushEmail");

        if(_datas.ContainsKey("unreadEmailNum"))
        {
            Messenger<int>.Broadcast("ChangeEmailRedPoint",int.Parse(_datas["unreadEmailNum"].ToString()));
        }
        else
        {
            Messenger<int>.Broadcast("ChangeEmailRedPoint", 0);
        }
    }


    public void ShowNewEmailInformation(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;
        // The unread count lives at the top level of this message. A missing count resets the red
        // point to 0.
        if (_datas.ContainsKey("unreadEmailNum"))
        {
            Messenger<int>.Broadcast("ChangeEmailRedPoint", int.Parse(_datas["unreadEmailNum"].ToString()));
        }
        else
        {
            Messenger<int>.Broadcast("ChangeEmailRedPoint", 0);
        }

        if(_datas.ContainsKey("remind"))
        {
            List<object> list = _datas["remind"] as List<object>;
            // A "remind" list replaces redPointIDs with a fresh list. Each entry is parsed with
            // int.Parse, so each must print as an integer.
            DataSingleton<UserMgr>.instance.redPointIDs = new List<int>();
            foreach (var arr in list)
            {
                
                DataSingleton<UserMgr>.instance.redPointIDs.Add(int.Parse(arr.ToString()));
            }
            if(Tools.SevenGiftRedPoint())
            {
                // ID 56 is appended after the server's IDs whenever Tools.SevenGiftRedPoint()
                // returns true.
                DataSingleton<UserMgr>.instance.redPointIDs.Add(56);
            }
            
        }
        else if (Tools.SevenGiftRedPoint())
        {
            // Without "remind", ID 56 is appended to the existing list without resetting it first.
            DataSingleton<UserMgr>.instance.redPointIDs.Add(56);
        }

    }

    
    public void GetDailyTaskReward(object datas)
    {
        // Forwards the payload only; nothing is stored here.
        Messenger<object>.Broadcast("GetDailyTaskReward", datas);

    }

    /// <summary>
    /// 获得新角色
    /// </summary>
    public void GetNewHero(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;

        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;
            List<object> listObj = dic["roles"] as List<object>;
            // Only the first role in "roles" is shown. The list must hold at least one entry, and
            // that entry must carry cid and starlv.
            Dictionary<string, object> roleDic = listObj[0] as Dictionary<string, object>;

            // User properties are updated from the whole "data" dictionary before the hero page is
            // opened.
            DataSingleton<UserMgr>.instance.UpdateUserProperty(dic);

            // MainPageMgr.instance is used here without the IsExist check that the other
            // page-opening handlers make.
            MonoSingleton<MainPageMgr>.instance.BringGetHeroPage(true, roleDic[UserRolesKey.cid + ""].ToString(), 1, roleDic[UserRolesKey.starlv.ToString()].ToString(),string.Empty);
            HotfixMessenger.Broadcast("GetNewHero");

            //------------红点逻辑--------------
            HotfixMessenger.Broadcast("RefreshRedPoints");


        }
    }
    /// <summary>
    /// 获得图鉴信息
    /// </summary>
    public void GetEquipPictureInfo(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;

        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dataDic = _datas["data"] as Dictionary<string, object>;
            // Each entry is merged into getEquipDic: keys already there get the new value, new
            // keys are added, and keys not in the reply are kept. For example, a cache {a:1} and a
            // reply {a:2, b:3} give {a:2, b:3}.
            foreach (KeyValuePair<string, object> pair in dataDic)
            {
                if (DataSingleton<UserEquipMgr>.instance.getEquipDic.ContainsKey(pair.Key))
                {
                    DataSingleton<UserEquipMgr>.instance.getEquipDic[pair.Key] = pair.Value.ToString();
                }
                else
                {
                    DataSingleton<UserEquipMgr>.instance.getEquipDic.Add(pair.Key, pair.Value.ToString());
                }
            }
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPicturePage(true);
            }
            HotfixMessenger.Broadcast("GetEquipPictureInfo");
        }
    }

    /// <summary>
    /// 升级天赋成功
    /// </summary>
    /// <param name="datas"></param>
    public void UpLevelTalent(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;

        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;

            Dictionary<string, object> talentObj = dic["talentObj"] as Dictionary<string, object>;
            // The updated talent record is required and is applied before any resources are
            // written.
            DataSingleton<UserTalentMgr>.instance.ApplyOneData(talentObj);

            List<string> keys = new List<string>();
            List<string> values = new List<string>();
            // Only resources present in the reply are collected, in parallel key and value lists
            // that SetValues pairs by index.
            if (dic.ContainsKey("talpot"))
            {
                string talpot = dic["talpot"] + "";
                keys.Add(UserKey.talpot + "");
                values.Add(talpot);
            }
            if (dic.ContainsKey("magicka"))
            {
                string magicka = dic["magicka"] + "";
                keys.Add(UserKey.magicka + "");
                values.Add(magicka);
            }
            if (dic.ContainsKey("glamour"))
            {
                string glamour = dic["glamour"] + "";
                keys.Add(UserKey.glamour + "");
                values.Add(glamour);
            }
            if (dic.ContainsKey("elixir"))
            {
                string elixir = dic["elixir"] + "";
                keys.Add(UserKey.elixir + "");
                values.Add(elixir);
            }

            DataSingleton<UserMgr>.instance.SetValues(keys, values);
            // The talent state is reset only after the resource batch is written, and before the
            // success message goes out.
            DataSingleton<UserMgr>.instance.SetTalentState(false, string.Empty);
            
            HotfixMessenger.Broadcast("UpLevelTalentSuccess");
        }
    }

    public void ResetTalent(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;

        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;

            string talpot = dic["talpot"] + "";
            
            // Every cached talent is cleared; the reply carries no talent records to replace them.
            DataSingleton<UserTalentMgr>.instance.IdDataDic.Clear();

            Dictionary<string, object> resObj = dic["res"] as Dictionary<string, object>;
            // The item count is stored only if key "121999" is in "res". Otherwise an error is
            // logged and the handler still goes on to write resources and broadcast. The res
            // object must itself be present.
            if (resObj.ContainsKey("121999"))
            {
                int value = int.Parse(resObj["121999"] + "");
                DataSingleton<UserMgr>.instance.SetItemCtn("121999", value);
            }
            else
            {
                Debuger.LogError("天赋药水错误");
            }

            List<string> keys = new List<string>();
            List<string> values = new List<string>();
            // talpot is always written, and it becomes "" if the field was null. The other three
            // resources are added only when present.
            keys.Add(UserKey.talpot + "");
            values.Add(talpot);
            if (dic.ContainsKey("magicka"))
            {
                string magicka = dic["magicka"] + "";
                keys.Add(UserKey.magicka + "");
                values.Add(magicka);
            }
            if (dic.ContainsKey("glamour"))
            {
                string glamour = dic["glamour"] + "";
                keys.Add(UserKey.glamour + "");
                values.Add(glamour);
            }
            if (dic.ContainsKey("elixir"))
            {
                string elixir = dic["elixir"] + "";
                keys.Add(UserKey.elixir + "");
                values.Add(elixir);
            }

            DataSingleton<UserMgr>.instance.SetValues(keys, values);
            DataSingleton<UserMgr>.instance.SetTalentState(false, string.Empty);
            
            HotfixMessenger.Broadcast("ResetTalent");
        }
    }

    /// <summary>
    /// 选择技能只为组队
    /// </summary>
    /// <param name="datas"></param>
    public void TalentSelectTeamSkill(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;

        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;

            // The whole "data" dictionary is treated as one talent record.
            DataSingleton<UserTalentMgr>.instance.ApplyOneData(dic);

            // Here the success message is sent before SetTalentState, so listeners run while the
            // previous talent state is still set.
            HotfixMessenger.Broadcast("UpLevelTalentSuccess");
            DataSingleton<UserMgr>.instance.SetTalentState(false, string.Empty);
        }

    }

    /// <summary>
    /// 进入活动副本
    /// </summary>
    /// <param name="datas"></param>
    public void GotoActivityFb(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;

        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;

            string power = dic["power"] + "";
            string aid = dic["aid"] + "";
            string remainCount = dic["count"] + "";


            int intpower;
            // If power or count does not parse as an int, an error is logged and the handler
            // returns before any state is written or message sent.
            if (!int.TryParse(power, out intpower))
            {
                Debuger.LogError("power error");
                return;
            }

            int intRemainCount;
            if (!int.TryParse(remainCount, out intRemainCount))
            {
                Debuger.LogError("remainCount error");
                return;
            }

            // The parsed power is converted back to text, so a reply value such as "07" is stored
            // as "7".
            DataSingleton<UserMgr>.instance.SetValue(UserKey.power + "", intpower + "", true);
            // The message is chosen by the first character of aid: "8…" sends GotoActivityFb and
            // "9…" sends GotoActivityFbS. Any other first character only updates power, and an
            // empty aid makes Substring throw.
            if (aid.Substring(0, 1) == "9")
            {
                HotfixMessenger.Broadcast("GotoActivityFbS");
            }
            if (aid.Substring(0, 1) == "8")
            {
                HotfixMessenger.Broadcast("GotoActivityFb");
            }
        }

    }

    /// <summary>
    /// 探险获取皇家魔法数据
    /// </summary>
    /// <param name="datas"></param>
    public void GetMidasData(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;

        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;
            List<object> listObj = new List<object>();
            // ApplyDataBase takes a list, so the single record in "data" is wrapped in a
            // one-element list.
            listObj.Add( dic);
            DataSingleton<UserMidasMgr>.instance.ApplyDataBase(listObj);
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPageMidas(true);
            }

        }
    }

    public void ThrowDice(object datas)
    {
        Dictionary<string, object> _datas = datas as Dictionary<string, object>;

        if (_datas.ContainsKey("data"))
        {
            Dictionary<string, object> dic = _datas["data"] as Dictionary<string, object>;
            if(dic.ContainsKey("events"))
            {
                List<object> listObj = dic["events"] as List<object>;
                // A received event list replaces UserMidasMgr's previous one outright.
                DataSingleton<UserMidasMgr>.instance.eventList = listObj;
            }
            if(dic.ContainsKey("relic"))
            {
                Dictionary<string, object> relicObj = dic["relic"] as Dictionary<string, object>;
                List<object> list = new List<object>();
                list.Add(relicObj);
                // A relic record is wrapped in a one-element list, in the same way as in
                // GetMidasData.
                DataSingleton<UserMidasMgr>.instance.ApplyDataBase(list);
            }
            if(dic.ContainsKey("point"))
            {
                // The dice point must print as an integer, or int.Parse throws.
                DataSingleton<UserMidasMgr>.instance.dicePoint = int.Parse(dic["point"].ToString());
            }
            // The whole "data" dictionary goes to MidasUseItem listeners with "0" as the first
            // argument, after all three optional updates are applied.
            Messenger<string, Dictionary<string, object>>.Broadcast("MidasUseItem", "0", dic);
        }
    }
}
