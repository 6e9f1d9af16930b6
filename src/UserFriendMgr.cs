/*
 * Keeps the player's social list in memory. Friends and incoming friend requests share idDataDic,
 * keyed by uid, and the server responses handled here insert, update or remove those entries. An
 * entry that has a team field is treated as a friend, and one without it as a pending request. The
 * recommendation list is kept apart in recommendList. Each handler ends by broadcasting
 * "GetFriendsData" so views can redraw. HandleOneData reads targetUid, AllType and refuseIds, so
 * callers must set those fields before the matching response arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserFriendMgr : DataSingleton<UserFriendMgr>
{
    public object lookInfoData;
    /// <summary>
    /// Request counter sent with request "7110". It only grows; InitData increments it after
    /// reading it.
    /// </summary>
    public int curRefreshTimes;
    /// <summary>
    /// Recommended players keyed by uid, each one a flat string map. ApplyRecommendDatas replaces
    /// the whole set and HandleOneRecData removes single entries.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> recommendList = new Dictionary<string, Dictionary<string, string>>();
    public int tabState = 1;
    /// <summary>
    /// Selects the HandleOneData branch: "1" handles the single-request response, "-1" handles the
    /// bulk response, and any other value only re-broadcasts.
    /// </summary>
    public string targetUid = string.Empty;
    /// <summary>
    /// Bulk mode read by HandleOneData when targetUid is "-1": "0" removes every id in refuseIds,
    /// "1" adds each friendInfo entry.
    /// </summary>
    public string AllType = string.Empty;
    /// <summary>
    /// Uids that HandleOneData removes from idDataDic after a bulk refusal (targetUid "-1", AllType
    /// "0"); the caller fills it beforehand.
    /// </summary>
    public List<string> refuseIds = new List<string>();
    /// <summary>
    /// Received-power count kept as a string. HaveGetPowerByFriend parses it, so it must stay
    /// numeric.
    /// </summary>
    public string curGetPowerCount="0";
	public UserFriendMgr()
	{

	}

    /// <summary>
    /// Fires three requests in a row; the responses are handled elsewhere and come back through the
    /// Apply/Handle methods below.
    /// </summary>
    public override void InitData()
    {
        base.InitData();
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7100", null, true);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7101", null, true);
        Dictionary<string, object> msg = new Dictionary<string, object>();
        // Post-increment: the first call sends refreshCount 0 and leaves curRefreshTimes at 1.
        msg.Add("refreshCount", curRefreshTimes++);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7110", msg, true);
    }

   

    //消费服务器数据
    public void ApplyDataBase(List<object> values, bool isFriend)
    {
        // Merges one server list into idDataDic, then prunes only the kind of entry being
        // refreshed. With isFriend true it drops entries that have a team field but are absent
        // from values. With isFriend false it drops entries that lack a team field. So refreshing
        // friends never deletes pending requests, and the reverse holds too. Every element must be
        // a Dictionary<string, object> with a uid key, or the cast or index throws.
        List<string> ids = new List<string>();
        foreach (object obj in values)
        {
            Dictionary<string, object> data = (Dictionary<string, object>)obj;
            Dictionary<string, string> oneData = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> kvp in data)
            {
                if (!oneData.ContainsKey(kvp.Key.ToString()))
                {
                    oneData.Add(kvp.Key, kvp.Value.ToString());
                }
            }
            if (oneData.ContainsKey(UserFriendKey.team + string.Empty))
            {
                ids.Add(oneData[UserFriendKey.uid + string.Empty]);
            }
            else
            { 
               ids.Add(oneData[UserFriendKey.uid + string.Empty]);
            }

            // Upsert by uid: a later element with the same uid replaces the earlier one rather
            // than throwing.
            if (idDataDic.ContainsKey(oneData[UserFriendKey.uid + string.Empty]))
            {
                idDataDic[oneData[UserFriendKey.uid + string.Empty]] = oneData;
            }
            else
            {
                idDataDic.Add(oneData[UserFriendKey.uid + string.Empty], oneData);
            }

        }
        // Removals are gathered first and applied after the loop because idDataDic cannot be
        // changed while its keys are enumerated. Example: A (has team) and B (no team) are stored
        // and values holds only A with isFriend true. A is updated, B is kept because it has no
        // team, and any other friend not in values is removed.
        List<string> delIds = new List<string>();
        foreach (string id in idDataDic.Keys)
        {
            if (isFriend)
            {
                if (!ids.Contains(id) && idDataDic[id].ContainsKey(UserFriendKey.team + string.Empty))
                {
                    delIds.Add(id);
                }
            }
            else
            {
                if (!ids.Contains(id) && !idDataDic[id].ContainsKey(UserFriendKey.team + string.Empty))
                {
                    delIds.Add(id);
                }
            }
        }
        for (int i = 0; i < delIds.Count; i++)
        {
            idDataDic.Remove(delIds[i]);
        }
        // Copies the stored received-power count from UserMgr each time a list is applied.
        curGetPowerCount = DataSingleton<UserMgr>.instance.GetValue(UserKey.recedPowerCount + string.Empty);
    }
    //消费推荐列表数据
    public void ApplyRecommendDatas(List<object> values)
    {
        // The old list is cleared first, so the result holds only this response. Add throws if one
        // response repeats a uid.
        recommendList.Clear();
        List<string> ids = new List<string>();
        foreach (object obj in values)
        {
            Dictionary<string, object> data = (Dictionary<string, object>)obj;
            Dictionary<string, string> oneData = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> kvp in data)
            {
                if (!oneData.ContainsKey(kvp.Key.ToString()))
                {
                    oneData.Add(kvp.Key, kvp.Value.ToString());
                }
            }
            recommendList.Add(oneData[UserFriendKey.uid + string.Empty], oneData);
        }
        OnLoadFinish();
    }

    //发送申请好友成功 移除推荐列表数据
    public void HandleOneRecData(string id)
    {
        if (recommendList.ContainsKey(id))
        {
            recommendList.Remove(id);
        }
        // Removes the uid if present, then always broadcasts so the recommendation view refreshes
        // even when the uid was unknown.
        Messenger<int, bool>.Broadcast("GetFriendsData", (int)UserFriendView.ViewType.RecommendFriend, true);
    }

    //消费服务器返回的单个数据
    public void HandleOneData(object datas)
    {
        // Handles a friend-request reply. The branch comes from targetUid and AllType as set
        // before the request, not from fields in the response. A response without a "data" key
        // skips all changes but still broadcasts.
        Dictionary<string, object> dic = datas as Dictionary<string, object>;
        if (dic.ContainsKey("data"))
        {
            Dictionary<string, object> typeDic = dic["data"] as Dictionary<string, object>;
            if (targetUid == "1")
            {
                // requestUid is read before the branch and used only when friendInfo is absent; it
                // must exist in the response either way, or the index throws.
                string id = typeDic["requestUid"].ToString();
                if (typeDic.ContainsKey("friendInfo"))
                {
                    Dictionary<string, object> data = (Dictionary<string, object>)typeDic["friendInfo"];
                    Dictionary<string, string> oneData = new Dictionary<string, string>();
                    foreach (KeyValuePair<string, object> kvp in data)
                    {
                        if (!oneData.ContainsKey(kvp.Key.ToString()))
                        {
                            oneData.Add(kvp.Key, kvp.Value.ToString());
                        }
                    }
                    if (idDataDic.ContainsKey(oneData[UserFriendKey.uid + string.Empty]))
                    {
                        idDataDic[oneData[UserFriendKey.uid + string.Empty]] = oneData;
                    }
                    else
                    {
                        idDataDic.Add(oneData[UserFriendKey.uid + string.Empty], oneData);
                    }
                    // A team value of "0" is the same value GetFriendState and
                    // HaveGetPowerByFriend treat as an accepted friend. Here it triggers the
                    // localized success tip, and the entry must carry a team key or the index
                    // throws.
                    if (oneData[UserFriendKey.team + string.Empty] == "0")
                    {
                        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("添加好友成功！"));
                    }
                }
                else
                {
                    // No friendInfo means the request was not turned into a friend, so the pending
                    // entry for requestUid is dropped.
                    if (idDataDic.ContainsKey(id))
                    {
                        idDataDic.Remove(id);
                    }
                }


            }
            else if (targetUid == "-1")
            {
                // Bulk refusal changes only local ids listed in refuseIds; ids already missing are
                // skipped. The tip is shown whatever the count.
                if (AllType == "0")
                {
                    for (int i = 0; i < refuseIds.Count; i++)
                    {
                        if (idDataDic.ContainsKey(refuseIds[i]))
                        {
                            idDataDic.Remove(refuseIds[i]);
                        }
                    }
                    MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("一键拒绝好友成功！"));
                }
                else if (AllType == "1")
                {
                    // Bulk accept upserts each friendInfo element by uid. The tip is shown only
                    // when friendInfo is present, and a friendInfo that is not a List<object>
                    // makes list null and the loop throws.
                    if (typeDic.ContainsKey("friendInfo"))
                    {
                        List<object> list = typeDic["friendInfo"] as List<object>;
                        for (int i = 0; i < list.Count; i++)
                        {
                            Dictionary<string, object> data = (Dictionary<string, object>)list[i];
                            Dictionary<string, string> oneData = new Dictionary<string, string>();
                            foreach (KeyValuePair<string, object> kvp in data)
                            {
                                if (!oneData.ContainsKey(kvp.Key.ToString()))
                                {
                                    oneData.Add(kvp.Key, kvp.Value.ToString());
                                }
                            }
                            if (idDataDic.ContainsKey(oneData[UserFriendKey.uid + string.Empty]))
                            {
                                idDataDic[oneData[UserFriendKey.uid + string.Empty]] = oneData;
                            }
                            else
                            {
                                idDataDic.Add(oneData[UserFriendKey.uid + string.Empty], oneData);
                            }
                        }

                        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("一键添加好友成功！"));
                    }
                }
            }
        }
        Messenger<int, bool>.Broadcast("GetFriendsData", 3, true);
    }
    
     /// <summary>
     /// Type "1" upserts the friendInfo entry for the target, and type "2" removes targetUid from
     /// idDataDic. Other types change nothing but still broadcast a FriendList refresh. The
     /// response must contain data.targetUid and data.type.
     /// </summary>
     public void AddOrDelBlackList(object datas)
    {
        Dictionary<string, object> dic = datas as Dictionary<string, object>;
        Dictionary<string, object> typeDic = dic["data"] as Dictionary<string, object>;
        string id=typeDic["targetUid"].ToString();
        string type=typeDic["type"].ToString();
        if (type == "1")
        {
            if (typeDic.ContainsKey("friendInfo"))
            {
                Dictionary<string, object> data = (Dictionary<string, object>)typeDic["friendInfo"];
                Dictionary<string, string> oneData = new Dictionary<string, string>();
                foreach (KeyValuePair<string, object> kvp in data)
                {
                    if (!oneData.ContainsKey(kvp.Key.ToString()))
                    {
                        oneData.Add(kvp.Key, kvp.Value.ToString());
                    }
                }
                if (idDataDic.ContainsKey(oneData[UserFriendKey.uid + string.Empty]))
                {
                    idDataDic[oneData[UserFriendKey.uid + string.Empty]] = oneData;
                }
                else
                {
                    idDataDic.Add(oneData[UserFriendKey.uid + string.Empty], oneData);
                }
            }
           
        }
        else if (type == "2")
        {
            if (idDataDic.ContainsKey(id))
            {
                idDataDic.Remove(id);
            }
        }

        Messenger<int, bool>.Broadcast("GetFriendsData", (int)UserFriendView.ViewType.FriendList, true);
    }

     /// <summary>
     /// Removes targetUid locally. The success tip and the "CloseLookInfo" message fire only when
     /// the uid was stored, while the FriendList refresh is always broadcast.
     /// </summary>
     public void DelFriend(object datas)
     {
         Dictionary<string, object> dic = datas as Dictionary<string, object>;
         Dictionary<string, object> typeDic = dic["data"] as Dictionary<string, object>;
         string id = typeDic["targetUid"].ToString();
         if (idDataDic.ContainsKey(id))
         {
             idDataDic.Remove(id);
             MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("删除好友成功！"));
             Messenger.Broadcast("CloseLookInfo");
         }
         Messenger<int, bool>.Broadcast("GetFriendsData", (int)UserFriendView.ViewType.FriendList, true);
     }

     /// <summary>
     /// Applies a power give/receive reply. Type "1" marks one target's givePower "1", type "3"
     /// marks one target's recedPower "2", and type "4" marks recedPower "2" for each listed uid
     /// that is stored. Type "2" sets givePower "1" on every entry, requests included. Rewards and
     /// the received count are updated when their keys are present, independent of type.
     /// </summary>
     public void GetOrGivePower(object datas)
     {
         Dictionary<string, object> dic = datas as Dictionary<string, object>;
         Dictionary<string, object> typeDic = dic["data"] as Dictionary<string, object>;
         string type = typeDic["type"].ToString();
         if (typeDic.ContainsKey("targetUid"))
         {
             if (type == "1")
             {
                 // Indexes idDataDic directly, so a targetUid that is not stored throws here. The
                 // type "4" path checks ContainsKey first.
                 idDataDic[typeDic["targetUid"].ToString()][UserFriendKey.givePower + string.Empty] = "1";
             }
             else if (type == "3")
             {
                 idDataDic[typeDic["targetUid"].ToString()][UserFriendKey.recedPower + string.Empty] = "2";
             }
         }
         if (typeDic.ContainsKey("targetUidList"))
         {
             if (type == "4")
             {
                 List<object> list = typeDic["targetUidList"] as List<object>;
                 for (int i = 0; i < list.Count; i++)
                 {
                     string id = list[i].ToString();
                     if (idDataDic.ContainsKey(id))
                     {
                         idDataDic[id][UserFriendKey.recedPower + string.Empty] = "2";
                     }
 
                 }
             }
         }
         if (typeDic.ContainsKey("power"))
         {
             // The whole data map is passed on, so UserMgr reads the reward fields itself.
             DataSingleton<UserMgr>.instance.UpdateAndShowRewards(typeDic);
         }
         if (typeDic.ContainsKey("recedPowerCount"))
         {
             curGetPowerCount = typeDic["recedPowerCount"].ToString();
             // Both the local count and UserMgr are updated so the two stay equal; ApplyDataBase
             // later reads the value back from UserMgr.
             DataSingleton<UserMgr>.instance.SetValue(UserKey.recedPowerCount + string.Empty, curGetPowerCount, true);
         }
         if (type == "2")
         {
             foreach (Dictionary<string, string> oneData in idDataDic.Values)
             {
                 oneData[UserFriendKey.givePower + string.Empty] = "1";
             }
         }
         // Passes false as the second argument, unlike the other handlers, which pass true.
         Messenger<int, bool>.Broadcast("GetFriendsData",(int)UserFriendView.ViewType.FriendList, false);
     }

     /// <summary>
     /// True only when at least one accepted friend (team "0") has recedPower "1" and the received
     /// count is still below Constant.GetPowerLimit. Entries with recedPower "2" do not count.
     /// Every recedPower and curGetPowerCount must parse as int, or int.Parse throws.
     /// </summary>
     public bool HaveGetPowerByFriend()
     {
         bool flag = false;
         foreach (var item in IdDataDic.Values)
         {
             Dictionary<string, string> oneDic = item;
             if (oneDic.ContainsKey(UserFriendKey.team + string.Empty) && oneDic[UserFriendKey.team + string.Empty] == "0")
             {
                 if (oneDic.ContainsKey(UserFriendKey.recedPower + string.Empty))
                 {
                     int tempRecedPower = int.Parse(oneDic[UserFriendKey.recedPower + string.Empty]);
                     if (tempRecedPower == 1)
                     {
                         flag = true;
                     }
                    
                 }
             }
         }
         // Example: one friend with recedPower "1" and curGetPowerCount "5". The result is true if
         // the limit is above 5 and false if it is 5 or lower.
         flag &= int.Parse(curGetPowerCount) < Constant.GetPowerLimit;
        return flag;
     }

     /// <summary>
     /// Returns true as soon as any entry lacks a team field, which is the marker for a pending
     /// request, and false on an empty dictionary.
     /// </summary>
     public bool HaveRequestByFriend()
     {
         foreach (var item in IdDataDic.Values)
         {
             Dictionary<string, string> oneDic = item;
             if (!oneDic.ContainsKey(UserFriendKey.team + string.Empty))
             {
                 return true;
             }
         }
         return false;
     }

    /// <summary>
    /// Returns 1 for a stored entry with team "0", 2 for a stored entry with any other team value,
    /// and 3 for an unknown uid or a stored entry without a team field.
    /// </summary>
    public int GetFriendState(string uid)
    {
        if (idDataDic.ContainsKey(uid) )
        {
            if (idDataDic[uid].ContainsKey(UserFriendKey.team + string.Empty))
            {
                if (idDataDic[uid][UserFriendKey.team + string.Empty] == "0")
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
        }
        return 3;
    }
}
