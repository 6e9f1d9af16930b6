/*
 * Keeps the logged-in player's profile as a string-to-string dictionary (dataDic). ApplyDataBase
 * fills it from the reply to the "1001" login request that InitData sends. The "res" entry is a
 * JSON object of item id to count: RefreshItems parses it into itemData, and SetItemCtn and
 * UpdateUserProperty serialize itemData back into it, so the two must change together.
 * GetRewardList measures reward amounts against the current values before UpdateUserProperty
 * overwrites them, and most writes end with the "UpdateSummonerInformation" broadcast. Mission
 * progress comes from walking the SceneTypeMgr mission chain, talent display strings come from
 * TalentState, and fight values are uploaded only when they change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserMgr : DataSingleton<UserMgr>
{
    /// <summary>
    ///     英雄天赋
    /// </summary>
    public TalentState talentState;

    /// <summary>
    /// 是否抽过英雄头像
    /// </summary>
    public bool IsGetNewTexture = false;

    /// <summary>
    /// 是否可以发送8998
    /// </summary>
    public bool CanSend8998 = false;

    #region 外部使用

    /// <summary>
    /// account and psd are sent by InitData only when there is no SDK login data.
    /// </summary>
    public string account;
    public string psd;
    /// <summary>
    /// InitData resets token to an empty string before each login request.
    /// </summary>
    public string token;
    public List<int> redPointIDs = new List<int>();

    #endregion

    [HideInInspector]
    public List<string> saveSteps = new List<string>();

    public string GuildNames = string.Empty;

    public string CurrentMission;

    #region 战力监控

    /// <summary>
    /// The previous values start at 0, so the first SetFightVal call uploads whenever either
    /// current value is nonzero.
    /// </summary>
    private int mPrePveFightVal = 0;
    private int mCurPveFightVal = 0;

    private int mPrePvpFightVal = 0;
    private int mCurPvpFightVal = 0;

    /// <summary>
    /// Reads the attack (pos) and defence (defpos) team fight values from RoleMgr and keeps each as
    /// the new baseline when it differs. One upload covers both changes. For example, previous
    /// 1200/900 and current 1250/900 sends sword=1250 and psword=900 once.
    /// </summary>
    public void SetFightVal()
    {
        bool isNeedSend = false;
        mCurPveFightVal = DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.pos);
        if (mPrePveFightVal != mCurPveFightVal)
        {
            isNeedSend = true;
            mPrePveFightVal = mCurPveFightVal;
        }

        mCurPvpFightVal = DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.defpos);
        if (mPrePvpFightVal != mCurPvpFightVal)
        {
            isNeedSend = true;
            mPrePvpFightVal = mCurPvpFightVal;
        }

        // One request carries both values even when only one of them changed.
        if (isNeedSend)
        {
            SendFightVal();
        }
    }

    /// <summary>
    /// 上传战力
    /// </summary>
    private void SendFightVal()
    {
        // Always sends the current pair, never only the changed value.
        Dictionary<string, object> fightDic = new Dictionary<string, object>();
        fightDic.Add("sword", mCurPveFightVal);
        fightDic.Add("psword", mCurPvpFightVal);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("1016", fightDic, true);
    }

    #endregion

    /// <summary>
    /// 获得玩家头像 如果没有皮肤就返回头像
    /// 如果有皮肤，但是头像没有解锁 就返回头像+等级 如果等级是0就返回头像
    /// 如果有皮肤，头像解锁，就返回皮肤 如果没有等级就返回默认皮肤
    /// </summary>
    /// <returns></returns>
    public string GetHeroIconInfo(string heroHead, HeroIconInfor hiif)
    {
        // The result stays empty when hiif matches none of the three checked values.
        string headType = string.Empty;

        // A head string with '&' carries a skin id after the first '&', for example "h12&5003"
        // gives the skin id "5003". Any text after a second '&' is ignored.
        if (heroHead.Contains("&"))
        {
            string skinId = heroHead.Split('&')[1];
            // Both branches return the same icon and background names. They differ only in the box
            // name: borderLv "3" gives "head_box3a" when the skin's unlockLv is "0", and
            // "head_box31a" otherwise.
            if (DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.unlockLv) == "0")
            {
                string borderLv = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.borderLv);
                if (hiif == HeroIconInfor.HeroIcon)
                {
                    headType = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.icon);
                }
                if (hiif == HeroIconInfor.HeroBg)
                {
                    headType = "head_box" + borderLv + "b";
                }
                if (hiif == HeroIconInfor.HeroBox)
                {
                    headType = "head_box" + borderLv + "a";
                }
            }
            else
            {
                string borderLv = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.borderLv);
                string noEquipHead = heroHead.Split('&')[0];
                if (hiif == HeroIconInfor.HeroIcon)
                {
                    headType = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.icon);
                }
                if (hiif == HeroIconInfor.HeroBg)
                {
                    headType = "head_box" + borderLv + "b";
                }
                if (hiif == HeroIconInfor.HeroBox)
                {
                    headType = "head_box" + borderLv + "1a";
                }
            }
        }
        //没有皮肤
        else
        {
            // Without a skin, the icon is the head string unchanged, and the background and box
            // use the fixed literal below.
            if (hiif == HeroIconInfor.HeroIcon)
            {
                headType = heroHead;
            }
            if (hiif == HeroIconInfor.HeroBg || hiif == HeroIconInfor.HeroBox)
            {
                headType = "AAAAACCCCC";
            }
        }

        return headType;
    }

    public override void InitData()
    {
        base.InitData();
        // token is cleared first, so it holds no value from an earlier session while the login
        // request is in flight.
        token = string.Empty;
        Dictionary<string, object> parms = new Dictionary<string, object>();

        //sdk登陆
        if (!string.IsNullOrEmpty(MonoSingleton<FirstInitData>.instance.sdkLoginData))
        {
            // The SDK login JSON is parsed, given the server id and serialized again into
            // "loginData". Dictionary.Add throws if that JSON already has a "serverId" key.
            Dictionary<string, object> logindata = MiniJSON.Json.Deserialize(MonoSingleton<FirstInitData>.instance.sdkLoginData) as Dictionary<string, object>;
            logindata.Add("serverId", MonoSingleton<ServiceManager>.instance.currentServiceData.id);
            parms.Add("loginData", MiniJSON.Json.Serialize(logindata));
        }
        else
        {
            // Account login sends the stored account, psd and the device's unique identifier.
            parms.Add("userName", account);
            parms.Add("psd", psd);
            parms.Add("deviceId", SystemInfo.deviceUniqueIdentifier);
        }
        // serverId is also sent at the top level on both login paths.
        parms.Add("serverId", MonoSingleton<ServiceManager>.instance.currentServiceData.id);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("1001", parms, true);
    }

    public override void ApplyDataBase(List<object> values)
    {
        Debuger.Log("ApplyDataBase UserMgr");
        // values[0] must be a dictionary. Each value is stored as its string form (a null value
        // becomes ""). Keys already in dataDic that the reply omits are kept.
        Dictionary<string, object> srcPair = values[0] as Dictionary<string, object>;
        foreach ( KeyValuePair<string, object> kv in srcPair)
        {
            if (dataDic.ContainsKey(kv.Key))
            {
                dataDic[kv.Key] = kv.Value + "";
            }
            else
            {
                dataDic.Add(kv.Key, kv.Value + "");
            }
        }
        // idDataDic ends with exactly one entry, keyed by the uid value and pointing to the same
        // dataDic instance, so the two views stay in step.
        idDataDic.Clear();
        idDataDic.Add(dataDic[UserKey.uid + ""], dataDic);
        // RefreshItems reads dataDic["res"] directly, so the login reply must contain "res" or the
        // indexer throws.
        OnLoadFinish();
        RefreshItems();
        Messenger.Broadcast("UpdateSummonerInformation");
    }

    /// <summary>
    /// Returns null for a missing key. GetGold, GetDiam, GetPower, GetRecharge and SavePvpTeam pass
    /// that to int.Parse, which throws, so those keys must be present.
    /// </summary>
    public string GetValue(string property)
    {
        if (dataDic.Count > 0 && dataDic.ContainsKey(property))
        {
            return dataDic[property];
        }
        return null;
    }

    /// <summary>
    /// Returns the live dictionary: any change a caller makes changes the profile directly, without
    /// a broadcast or item refresh.
    /// </summary>
    public Dictionary<string, string> GetData()
    {
        return dataDic;
    }

    /// <summary>
    /// Unlike the string overload, returns an empty string, not null, for a missing key.
    /// </summary>
    public string GetValue(UserKey userKey)
    {
        if (dataDic.ContainsKey(userKey.ToString()))
        {
            return GetValue(userKey.ToString());
        }
        return string.Empty;
    }

    /// <summary>
    /// A null or empty property is logged and ignored. An existing key is overwritten and a new key
    /// is added.
    /// </summary>
    public void SetValue(string property, string val, bool isBroadcastMsg = true)
    {
        if (property.Equals("diam"))
        {
            Debug.Log("钻石改变");
        }
        if (string.IsNullOrEmpty(property))
        {
            Debuger.LogError("property value error!");
            return;
        }
        dataDic[property] = val;
        // Writing "res" rebuilds itemData from the new value, so val must be a JSON object of item
        // counts.
        if (property == UserKey.res.ToString())
        {
            RefreshItems();
        }
        // UpdateUserProperty passes false here so that a batch of writes ends in a single
        // broadcast.
        if (isBroadcastMsg)
        {
            BroadcastRefreshMsg();
        }
    }

    public void SetValue(UserKey key, string val, bool isBroadcastMsg = true)
    {
        SetValue(key.ToString(), val, isBroadcastMsg);
    }

    public void BroadcastRefreshMsg()
    {
        Messenger.Broadcast("UpdateSummonerInformation");
    }

    /// <summary>
    /// 批量操作
    /// </summary>
    /// <param name="properties"></param>
    /// <param name="vals"></param>
    public void SetValues(List<string> properties, List<string> vals)
    {
        // If the lists differ in length, nothing is written and nothing is broadcast.
        if (properties.Count != vals.Count)
        {
            Debuger.LogError("SetValues Count Error!");
            return;
        }

        for (int i = 0; i < properties.Count; ++i)
        {
            string property = properties[i];
            string val = vals[i];
            // An empty name or value stops the loop at that pair. Pairs before it stay written and
            // no broadcast is sent. Writing "res" here does not rebuild itemData.
            if (string.IsNullOrEmpty(property) || string.IsNullOrEmpty(val))
            {
                Debuger.LogError("property value error!");
                return;
            }
            dataDic[property] = val;
        }
        Messenger.Broadcast("UpdateSummonerInformation");
    }

    #region 道具列表处理 道具id 255开始为碎片 1开始为普通道具

    /// <summary>
    /// Parsed view of the "res" JSON: item id string to count. It is rebuilt by RefreshItems and
    /// written back by SetItemCtn and UpdateUserProperty.
    /// </summary>
    Dictionary<string, int> itemData = new Dictionary<string, int>();

    public Dictionary<string, int> GetItems()
    {
        return itemData;
    }

    /// <summary>
    /// 根据userinfo.res 查询道具信息
    /// </summary>
    void RefreshItems()
    {
        // Clears and rebuilds the whole map. Each JSON value is parsed through its string form, so
        // counts must be whole numbers. If "res" is not a JSON object, the cast yields null and
        // the loop throws.
        itemData.Clear();
        Dictionary<string, object> itemDic = new Dictionary<string, object>();
        itemDic = MiniJSON.Json.Deserialize(dataDic[UserKey.res + ""]) as Dictionary<string, object>;
        foreach (var v in itemDic)
        {
            itemData.Add(v.Key, int.Parse(v.Value.ToString()));
        }
    }

    /// <summary>
    /// 不清除数据的方式还原数据 用来处理一些数据是分开的问题 道具就是其中之一
    /// </summary>
    /// <param name="values"></param>
    public override void ApplyDataBaseNoClear(List<object> values)
    {
        // The base merge may change "res", so itemData is rebuilt after it.
        base.ApplyDataBaseNoClear(values);
        RefreshItems();
    }

    public override void ApplyOneData(Dictionary<string, object> pair)
    {
        // Same as above for a single-record update.
        base.ApplyOneData(pair);
        RefreshItems();
    }

    /// <summary>
    /// Items the player has never held count as 0.
    /// </summary>
    public int GetItemCtn(string itemId)
    {
        if (itemData.ContainsKey(itemId))
        {
            return itemData[itemId];
        }
        return 0;
    }

    /// <summary>
    /// 查询英雄碎片
    /// </summary>
    /// <param name="hid"></param>
    /// <returns></returns>
    public int GetHeroStoneNum(string hid)
    {
        // The hero record is looked up by hid and its config heroId is read. The stone item id is
        // "122" followed by that heroId, so heroId "15" gives "12215", and the count comes from
        // itemData.
        Dictionary<string, string> heroData = DataSingleton<RoleMgr>.instance.GetHeroDataWithAll(hid, false, string.Empty, false);
        string cfgHeroId = heroData[RoleKey.heroId.ToString()];
        string stoneId = "122" + cfgHeroId;

        return GetItemCtn(stoneId);
    }

    /// <summary>
    /// 获得英雄灵魂石的ID
    /// </summary>
    /// <param name="hid"></param>
    /// <returns></returns>
    public string GetHeroStoneID(string hid)
    {
        // Builds the same id as GetHeroStoneNum without reading the count.
        Dictionary<string, string> heroData = DataSingleton<RoleMgr>.instance.GetHeroDataWithAll(hid, false, string.Empty, false);
        string cfgHeroId = heroData[RoleKey.heroId.ToString()];
        return "122" + cfgHeroId;
    }

    /// <summary>
    /// 获得金币数量
    /// </summary>
    /// <returns></returns>
    public int GetGold()
    {
        // Throws if gold is missing or not a whole number, because GetValue(string) returns null
        // for absent keys.
        return int.Parse(GetValue(UserKey.gold + ""));
    }

    /// <summary>
    /// 获得钻石数量
    /// </summary>
    /// <returns></returns>
    public int GetDiam()
    {
        return int.Parse(GetValue(UserKey.diam + ""));
    }

    /// <summary>
    /// The local variable refers to the same dictionary as the field, so the update goes straight
    /// into itemData.
    /// </summary>
    public void SetItemCtn(string itemId, int ctn)
    {
        Dictionary<string, int> itemData = this.itemData;
        if (itemData.ContainsKey(itemId))
        {
            itemData[itemId] = ctn;
        }
        else
        {
            itemData.Add(itemId, ctn);
        }
        // Writes "res" directly into dataDic instead of through SetValue, so no rebuild and no
        // broadcast happen.
        string serializeData = MiniJSON.Json.Serialize(itemData);
        dataDic[UserKey.res + ""] = serializeData;
    }

    #endregion

    #region 关卡

    /// <summary>
    /// 根据关卡ID 获得guserckpot数据
    /// </summary>
    /// <param name="missionId"></param>
    /// <returns></returns>
    public UserMissionInfo GetMissionInfo(string missionId)
    {
        // For an empty id, missionId is left unset. The mission-walking loops rely on this to stop
        // when there is no next mission.
        if (string.IsNullOrEmpty(missionId))
        {
            return new UserMissionInfo();
        }
        UserMissionInfo ckpot = new UserMissionInfo();
        ckpot.missionId = missionId;
        //guserckpot
        if (DataSingleton<UserCkpotMgr>.instance.IdDataDic.ContainsKey(missionId))
        {
            ckpot.fightTime = int.Parse(DataSingleton<UserCkpotMgr>.instance._GetValueByPropertyName(missionId, UserCkpotKey.count.ToString()));
            ckpot.star = int.Parse(DataSingleton<UserCkpotMgr>.instance._GetValueByPropertyName(missionId, UserCkpotKey.star.ToString()));
            ckpot.hasWin = DataSingleton<UserCkpotMgr>.instance._GetValueByPropertyName(missionId, UserCkpotKey.passed.ToString()) == "1" ? true : false;
            ckpot.resetCount = int.Parse(DataSingleton<UserCkpotMgr>.instance._GetValueByPropertyName(missionId, UserCkpotKey.resetCount.ToString()));
            ckpot.getFirstPassReward = DataSingleton<UserCkpotMgr>.instance._GetValueByPropertyName(missionId, UserCkpotKey.rewards.ToString()) == "1" ? true : false;
        }

        //配置cuscenetype
        if (!string.IsNullOrEmpty(missionId) && DataSingleton<SceneTypeMgr>.instance.IdDataDic.ContainsKey(missionId))
        {
            // reqLv keeps its default when the config value is not an integer.
            int reqlv = 0;
            if (int.TryParse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId, SceneTypeKey.reqlv.ToString()), out reqlv))
            {
                ckpot.reqLv = reqlv;
            }
            string replay = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId, SceneTypeKey.replay.ToString());
            // Any replay value other than "0", including an empty one, allows replay.
            ckpot.canReplay = replay == "0" ? false : true;
        }
        return ckpot;
    }

    #endregion



    #region 天赋
    /// <summary>
    /// Returns "1"/"0" for Types 0, a skill icon name plus "a" for Types 1, the last character of a
    /// talent cid for Types 2, the talent count for Types 3 and a skill name for Types 4. In every
    /// other case it returns the initial literal. LeftOrRight true reads the player's own talents,
    /// and false reads those of the current pvp opponent.
    /// </summary>
    public string GetTeamTalentInfor(int TTKIndex, bool LeftOrRight, int Types)
    {
        //Types:0,人物头像上的小方格显示,1人物头像上的大方格，2主界面天赋格子
        //3，大厅天赋计数
        string _TeanTalent = "AAAACCCCCA";
        int _Tallentcount = 0;
        List<string> _CurListList = GetTalentState(false).TalentTeanSkillList;
        List<string> _PvpListList = new List<string>();
        // The opponent's talents are loaded only when a pvp opponent id is set. Without one, the
        // right side keeps the initial literal, except Types 0, which becomes "0" for any TTKIndex
        // of 1 or more.
        string _Pvpid = MonoSingleton<GameControl>.instance.pvpUserId;

        if (!string.IsNullOrEmpty(_Pvpid))
        {
            _PvpListList = GetTalentState(true, _Pvpid).TalentTeanSkillList;
        }
        if (LeftOrRight == true)
        {
            for (int Tindex = 0; Tindex < _CurListList.Count; Tindex++)
            {
                string talentId = _CurListList[Tindex];
                string _Pos = DataSingleton<TalentSkillMgr>.instance._GetValueByPropertyName(talentId, TalentSkillKey.cid.ToString());
                string _skillId = DataSingleton<TalentSkillMgr>.instance._GetValueByPropertyName(talentId, TalentSkillKey.skillId.ToString());
                // Talents without a skill id are skipped by Types 0, 1 and 4. Types 2 and 3 still
                // count them.
                if (!string.IsNullOrEmpty(_skillId))
                {
                    if (Types == 0)
                    {
                        _Tallentcount++;
                    }
                    // Slots are matched by cid "20" followed by TTKIndex, so TTKIndex 3 matches
                    // cid "203". If several talents match, the last one in the list wins.
                    if (Types == 1&& _Pos == "20" + TTKIndex)
                    {
                        _TeanTalent = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(_skillId, SkillDataKey.icon.ToString()) + "a";
                    } 
                    if (Types == 4 && _Pos == "20" + TTKIndex)
                    {
                        _TeanTalent = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(_skillId, SkillDataKey.name.ToString());
                    }
                }
            }
            // TTKIndex is 1-based here: 1 reads the first talent. It must be at least 1, because 0
            // would index -1.
            if (Types == 2 && _CurListList.Count >= TTKIndex)
            {
                string CID = DataSingleton<TalentSkillMgr>.instance._GetValueByPropertyName(_CurListList[TTKIndex - 1], TalentSkillKey.cid.ToString());
                if (!string.IsNullOrEmpty(CID))
                {
                    // Takes only the last character of the cid, so cid "203" gives "3".
                    _TeanTalent = CID.Substring(CID.Length - 1, 1);
                }
            }
            if (Types == 3)
            {
                _TeanTalent = _CurListList.Count.ToString();
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(_Pvpid))
            {
                for (int PTindex = 0; PTindex < _PvpListList.Count; PTindex++)
                {
                    string talentId = _PvpListList[PTindex];
                    string _Pos = DataSingleton<TalentSkillMgr>.instance._GetValueByPropertyName(talentId, TalentSkillKey.cid.ToString());
                    string _skillId = DataSingleton<TalentSkillMgr>.instance._GetValueByPropertyName(talentId, TalentSkillKey.skillId.ToString());
                    if (!string.IsNullOrEmpty(_skillId))
                    {
                        if (Types == 0)
                        {
                            _Tallentcount++;
                        }
                        if (Types == 1 && _Pos == "20" + TTKIndex)
                        {
                            _TeanTalent = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(_skillId, SkillDataKey.icon.ToString()) + "a";
                        }
                        if (Types == 4 && _Pos == "20" + TTKIndex)
                        {
                            _TeanTalent = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(_skillId, SkillDataKey.name.ToString());
                        }
                    }
                }
                if (Types == 2 && _PvpListList.Count >= TTKIndex)
                {
                    string CID = DataSingleton<TalentSkillMgr>.instance._GetValueByPropertyName(_PvpListList[TTKIndex - 1], TalentSkillKey.cid.ToString());
                    if (!string.IsNullOrEmpty(CID))
                    {
                        _TeanTalent = CID.Substring(CID.Length - 1, 1);
                    }
                }
                if (Types == 3)
                {
                    _TeanTalent = _PvpListList.Count.ToString();
                }
            }
        }
        // Types 0 reports whether slot TTKIndex is filled: with 2 talents that have skills,
        // TTKIndex 2 gives "1" and TTKIndex 3 gives "0".
        if (Types == 0)
        {
            if (TTKIndex <= _Tallentcount)
            {
                _TeanTalent = "1";
            }    
            else 
            {
                _TeanTalent = "0";
            }
        }
        return _TeanTalent;
    }

    /// <summary>
    /// The player's own state is cached in talentState and built on first use. Opponent states are
    /// cached in PvpUserMgr.talentStateDic under their uid.
    /// </summary>
    public TalentState GetTalentState(bool isPvp = false, string pvpUid = "")
    {
        if (!isPvp)
        {
            if (talentState == null)
            {
                SetTalentState(isPvp);
            }
            return talentState;
        }

        // An empty opponent uid gives null, so callers must check before reading
        // TalentTeanSkillList.
        if (string.IsNullOrEmpty(pvpUid))
        {
            Debuger.LogError("GetTalentState pvpUid is null");
            return null;
        }

        if (DataSingleton<PvpUserMgr>.instance.talentStateDic.ContainsKey(pvpUid))
        {
            return DataSingleton<PvpUserMgr>.instance.talentStateDic[pvpUid];
        }

        // On a cache miss the state is built, which stores it in the dictionary read on the next
        // line.
        SetTalentState(isPvp, pvpUid);
        return DataSingleton<PvpUserMgr>.instance.talentStateDic[pvpUid];
    }

    public void SetTalentState(bool isPvp, string pvpUid = "")
    {
        // Always builds a fresh TalentState, so a call replaces any cached one. For the opponent
        // side, SetTalent runs even when the uid check below then drops the result.
        TalentState ts = new TalentState();
        ts.SetTalent(isPvp, pvpUid);
        if (!isPvp)
        {
            talentState = ts;
        }
        else
        {
            if (string.IsNullOrEmpty(pvpUid))
            {
                Debuger.LogError("SetTalentState pvpUid is null");
                return;
            }
            // The existing entry is removed first because Dictionary.Add throws on a duplicate
            // key.
            if (DataSingleton<PvpUserMgr>.instance.talentStateDic.ContainsKey(pvpUid))
            {
                DataSingleton<PvpUserMgr>.instance.talentStateDic.Remove(pvpUid);
            }
            DataSingleton<PvpUserMgr>.instance.talentStateDic.Add(pvpUid, ts);
        }
    }
    #endregion

    /// <summary>
    ///  获取等级
    /// </summary>
    /// <returns></returns>
    public int GetLevel()
    {
        // A missing or empty exp counts as 0, which ExpMgr maps to a level.
        int exp = int.Parse(string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp + "")) ? "0" : DataSingleton<UserMgr>.instance.GetValue(UserKey.exp + ""));
        int level = DataSingleton<ExpMgr>.instance.GetLevelByExp(exp, ExpKey.userExp);
        return level;
    }

    #region 活动副本
    //不是活动副本的ID  返回0     
    public int GetActivityFbCount(string activityId)
    {
        string activityValue = DataSingleton<UserMgr>.instance.GetValue(UserKey.activity + "");
        // "activity" must hold a JSON object of activity id to count. Otherwise the cast yields
        // null and ContainsKey throws.
        Dictionary<string, object> activityDic = MiniJSON.Json.Deserialize(activityValue) as Dictionary<string, object>;
        if (!activityDic.ContainsKey(activityId))
        {
            return 0;
        }
        int count = int.Parse(activityDic[activityId] + "");
        return count;
    }

    //不是活动副本的ID
    public void SetActivityFbCount(string activityId, int count)
    {
        string activityValue = DataSingleton<UserMgr>.instance.GetValue(UserKey.activity + "");
        Dictionary<string, object> activityDic = MiniJSON.Json.Deserialize(activityValue) as Dictionary<string, object>;
        // Only ids already in the object can be updated. An unknown id is logged and left out.
        if (!activityDic.ContainsKey(activityId))
        {
            Debuger.LogError("activity ID error! Cannot set remain count");
            return;
        }
        activityDic[activityId] = count;
        // The object is serialized back through SetValue, which broadcasts the refresh.
        DataSingleton<UserMgr>.instance.SetValue(UserKey.activity + "", MiniJSON.Json.Serialize(activityDic));
    }
    #endregion

    /// <summary>
    /// 更新玩家属性
    /// </summary>
    /// <param name="values">
    /// userinfo skins rolelist itemlist combatEffict
    /// </param>
    public void UpdateUserProperty(Dictionary<string, object> values)
    {

        // Each entry in "roles" without a "soulId" is applied as a hero record, and fight values
        // are checked after each one. Entries with "soulId" are skipped here.
        if (values.ContainsKey(UserKey.roles.ToString()))
        {
            List<object> rolesList = values[UserKey.roles.ToString()] as List<object>;
            for (int i = 0; i < rolesList.Count; ++i)
            {
                Dictionary<string, object> rolePair = rolesList[i] as Dictionary<string, object>;
                if (rolePair.ContainsKey("soulId") == false)
                {
                    DataSingleton<UserRolesMgr>.instance.ApplyOneData(rolePair);
                    DataSingleton<UserMgr>.instance.SetFightVal();
                }
            }

        }

        //把一个单独的role info数据 更新给玩家
        if (values.ContainsKey(UserKey.role.ToString()))
        {
            DataSingleton<UserRolesMgr>.instance.ApplyOneData(values[UserKey.role.ToString()] as Dictionary<string, object>);
            DataSingleton<UserMgr>.instance.SetFightVal();
        }

        //更新物品
        if (values.ContainsKey(UserKey.res.ToString()))
        {
            // "res" arrives as a dictionary of absolute counts, not changes. Ids in the payload
            // overwrite or add entries, and all other held items are kept. For example, held
            // {"5":3,"7":1} plus payload {"5":8} gives {"5":8,"7":1}.
            Dictionary<string, object> getRes = (Dictionary<string, object>)values[UserKey.res.ToString()];
            Dictionary<string, int> itemDic = itemData;
            foreach (var v in getRes)
            {
               string itemId = v.Key;
               int itemCtn = int.Parse(v.Value.ToString());
                if (itemDic.ContainsKey(itemId))
                {
                    itemDic[itemId] = itemCtn;
                }
                else
                {
                    itemDic.Add(itemId, itemCtn);
                }
            }

            string serializeData = MiniJSON.Json.Serialize(itemDic);
            // The merged map is written back as JSON so that "res" and itemData stay equal,
            // without a broadcast.
            dataDic[UserKey.res + ""] = serializeData;
        }

        //更新皮肤
        if (values.ContainsKey(HeroSkinKey.skins.ToString()))
        {
            List<object> addSkins = values[HeroSkinKey.skins.ToString()] as List<object>;
            DataSingleton<UserHeroSkinMgr>.instance.AddSkin(addSkins);
        }

        //删除皮肤
        if (values.ContainsKey("delSkins"))
        {
            List<object> delSkins = values["delSkins"] as List<object>;
            DataSingleton<UserHeroSkinMgr>.instance.RemoveSkins(delSkins);
        }

        //更新装备
        if (values.ContainsKey("equis"))
        {
            List<object> equips = values["equis"] as List<object>;
            DataSingleton<UserEquipMgr>.instance.CorrectDataBase(equips);
        }
        
        //删除装备
        if (values.ContainsKey("delEquiIds"))
        {
            List<object> delEquips = values["delEquiIds"] as List<object>;
            DataSingleton<UserEquipMgr>.instance.DelEquips(delEquips);
        }

        //更新玩家其他属性值
        string[] userKeyArray = Enum.GetNames(typeof(UserKey));
        // Every UserKey name found in the payload is copied as its string form without its own
        // broadcast. One broadcast is sent at the end.
        for (int i = 0; i < userKeyArray.Length; ++i)
        {
            //这里res比较特殊 不刷新
            if (values.ContainsKey(userKeyArray[i]) && userKeyArray[i] != UserKey.res + "")
            {
                this.SetValue(userKeyArray[i], values[userKeyArray[i]].ToString(), false);
            }
        }

        //服务器问题 体力是用tPower传过来的
        if (values.ContainsKey("tPower"))
        {
            // This runs after the loop, so when a payload has both "power" and "tPower", the
            // "tPower" value is the one kept.
            this.SetValue(UserKey.power + "", values["tPower"].ToString(), false);
        }

        BroadcastRefreshMsg();
    }

    /// <summary>
    /// 保存竞技场
    /// </summary>
    public void SavePvpTeam(PosType posType)
    {
        Dictionary<string, object> parms = new Dictionary<string, object>();
        string changeKey = string.Empty;
        List<int> normalPosList = new List<int>();
        List<int> enemyPosList = new List<int>();

        // Only defpos fills the lists: three team slots and two other slots, with type "0". Any
        // other PosType sends empty lists and an empty type. Each slot value must be present and
        // numeric, or int.Parse throws.
        if (posType == PosType.defpos)
        {
            normalPosList.Add(int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.pvpCorpsBox1.ToString())));
            normalPosList.Add(int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.pvpCorpsBox2.ToString())));
            normalPosList.Add(int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.pvpCorpsBox3.ToString())));
            changeKey = "0";

            enemyPosList.Add(int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.pvpSuperiseCorpsBox1.ToString())));
            enemyPosList.Add(int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.pvpSuperiseCorpsBox2.ToString())));
        }
        parms.Add("pvpCorpsBox", normalPosList);
        parms.Add("pvpSuperiseCorpsBox", enemyPosList);
        parms.Add("type", changeKey);

        string data = MiniJSON.Json.Serialize(parms);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2044", parms, true);
    }

    #region 掉落副本
    /// <summary>
    /// 根据关卡类型，返回第一个未通过的副本ID
    /// </summary>
    /// <param name="missionType"></param>
    /// <returns></returns>
    public string GetCurrentMission(MissionType missionType)
    {
        // Starts from the first mission of the type and moves forward while the current mission is
        // won and exists in SceneTypeMgr. It stops before a mission whose reqLv is above the
        // player's level. For example, 10100 won, its next mission needing level 20 and the player
        // at 15 returns 10100.
        string missionId = GetFirstMissionId(missionType);
        UserMissionInfo missionInfo = GetMissionInfo(missionId);
        string currentMission = missionId;

        while (missionInfo.hasWin && DataSingleton<SceneTypeMgr>.instance.IdDataDic.ContainsKey(missionInfo.missionId))
        {
            string nextMission = DataSingleton<SceneTypeMgr>.instance.GetNextMissionId(missionInfo.missionId);
            missionInfo = GetMissionInfo(nextMission);
            // When the gate stops the walk, currentMission keeps the last won mission, not the
            // gated one.
            if (GetLevel() < missionInfo.reqLv)
            {
                break;
            }
            // An empty next id gives a default info with hasWin false. The walk ends and the last
            // id found is kept.
            if (!string.IsNullOrEmpty(missionInfo.missionId))
            {
                currentMission = missionInfo.missionId;
            }
        }
        return currentMission;
    }
    /// <summary>
    /// 根据关卡类型，返回第一个未通过的副本ID
    /// </summary>
    /// <param name="missionType"></param>
    /// <returns></returns>
    public string DropGetCurrentMission(MissionType missionType)
    {
        // Same walk as GetCurrentMission without the level gate, so it can return a mission above
        // the player's level.
        string missionId = GetFirstMissionId(missionType);
        UserMissionInfo missionInfo = GetMissionInfo(missionId);
        string currentMission = missionId;

        while (missionInfo.hasWin && DataSingleton<SceneTypeMgr>.instance.IdDataDic.ContainsKey(missionInfo.missionId))
        {
            string nextMission = DataSingleton<SceneTypeMgr>.instance.GetNextMissionId(missionInfo.missionId);
            missionInfo = GetMissionInfo(nextMission);
     
            if (!string.IsNullOrEmpty(missionInfo.missionId))
            {
                currentMission = missionInfo.missionId;
            }
        }
        return currentMission;
    }

    /// <summary>
    /// 根据副本类型检查当前有没有未打通的副本  
    /// </summary>
    /// <param name="missionType"></param>
    /// <returns></returns>
    public string GetCurrentNotWinMission(MissionType missionType)
    {
        // Performs the same walk as DropGetCurrentMission. It returns the first mission not won,
        // or the last mission in the chain when every one is won.
        string missionId = GetFirstMissionId(missionType);
        UserMissionInfo missionInfo = GetMissionInfo(missionId);
        string currentMission = missionId;

        while (missionInfo.hasWin && DataSingleton<SceneTypeMgr>.instance.IdDataDic.ContainsKey(missionInfo.missionId))
        {
            string nextMission = DataSingleton<SceneTypeMgr>.instance.GetNextMissionId(missionInfo.missionId);
            missionInfo = GetMissionInfo(nextMission);

            if (!string.IsNullOrEmpty(missionInfo.missionId))
            {
                currentMission = missionInfo.missionId;
            }
        }
        return currentMission;
    }

    public string GetFirstMissionId(MissionType missionType)
    {
        // Any type other than Elite or Nightmare starts from the normal chain's first id.
        string missionId = "10100";
        if (missionType == MissionType.Elite)
        {
            missionId = "20100";
        }
        else if (missionType == MissionType.Nightmare)
        {
            missionId = "30100";
        }
        return missionId;
    }

    #endregion

    #region 更新并且显示奖励

    public void UpdateAndShowRewards(Dictionary<string, object> rewards)
    {
        // GetRewardList also applies the rewards to the profile, so state is updated even when no
        // reward page is shown.
        List<BaseItemContext> rewardList = GetRewardList(rewards);

        //服务器有时会发一个空的res列表,这里防止弹出空白的奖励界面
        if (rewardList.Count != 0)
        {
            MonoSingleton<MainPageMgr>.instance.BringPageGetReward(true, rewardList);
        }
    }

    /// <summary>
    /// 根据服务器发的数据生成需要展示的奖励列表 role是英雄碎片 roles才是英雄
    /// </summary>
    /// <param name="rewards"></param>
    /// <returns></returns>
    public List<BaseItemContext> GetRewardList(Dictionary<string, object> rewards)
    {
        // Order matters: every displayed amount is measured against the current profile before
        // UpdateUserProperty at the end overwrites it with the new absolute values.
        List<BaseItemContext> rewardList = new List<BaseItemContext>();

        // Fragment item id to fragment amount, used to avoid showing a fragment twice when the
        // same id also appears under "res".
        Dictionary<string, string> srcItemsDic = new Dictionary<string, string>();

        //每个物品只展示差值
        if (rewards.ContainsKey(UserKey.roles.ToString()))
        {
            List<object> objList =  rewards[UserKey.roles.ToString()] as List<object>;
            for (int i = 0; i < objList.Count; ++i)
            {
                Dictionary<string, object> info = objList[i] as Dictionary<string, object>;
               
                string heroId = info["cid"].ToString(); //转字符串

                //是英雄 不是碎片
                if (info.ContainsKey("soulId") == false)
                {
                    BaseItemContext heroItem = new BaseItemContext();
                    heroItem.isGetNewHero = true;
                    heroItem.State = 1;
                    heroItem.IsHero = true;
                    heroItem.ShowHeroId = heroId;
                    heroItem.CID = heroItem.ShowHeroId;
                    heroItem.Amount = string.Empty;
                    if (info.ContainsKey("upStarLv"))
                    {
                        heroItem.State = 2;
                    }
                    else
                    {
                        heroItem.State = 1;
                    }
                    heroItem.StarLv = Tools.GetHeroBoxByStarLv(int.Parse(heroItem.State == 2 ? info["upStarLv"].ToString() : info["starlv"].ToString()));
                    heroItem.NstarLv = info["starlv"].ToString();
                    rewardList.Add(heroItem);
                }
                //碎片 显示为卡片 不可选中 不能进去
                else
                {
                    // Fragment entries show the hero card but use soulId as CID and the given
                    // amount. Add throws if two fragments share a soulId.
                    BaseItemContext heroItem = new BaseItemContext();
                    heroItem.isGetNewHero = true;
                    heroItem.State = 0;
                    heroItem.IsHero = true;
                    heroItem.ShowHeroId = heroId;
                    heroItem.CID = info["soulId"].ToString();
                    heroItem.Amount = info["amount"].ToString();
                    heroItem.NstarLv = info["starlv"].ToString();
                    heroItem.StarLv = Tools.GetHeroBoxByStarLv(int.Parse(info["starlv"].ToString()));
                    rewardList.Add(heroItem);
                    srcItemsDic.Add(heroItem.CID + "", heroItem.Amount);
                }
            }
        }
        //皮肤
        if (rewards.ContainsKey(HeroSkinKey.skins.ToString()))
        {
            List<object> srcList = rewards[HeroSkinKey.skins.ToString()] as List<object>;
            bool surplusDiamondAdded = false;
            for (int i = 0; i < srcList.Count; ++i)
            {
                Dictionary<string, object> info = srcList[i] as Dictionary<string, object>;
                string cid = info["cid"].ToString();
                //默认不发送
                if (cid.EndsWith("01"))
                {
                    continue;
                }
                BaseItemContext skinItem = new BaseItemContext();
                skinItem.CID = cid;
                skinItem.IsSkin = true;
                skinItem.ShowHeroId = info["h3id"].ToString();

                //被替换的皮肤 会返回兑换钻石
                if (rewards.ContainsKey(UserKey.skinTransfDiam.ToString()))
                {
                    skinItem.ChangeToDiamond = rewards[UserKey.skinTransfDiam.ToString()].ToString();
                    skinItem.State = 0;
                }
                else  if (rewards.ContainsKey("surplusskintodiamond"))
                {
                    skinItem.ChangeToDiamond = rewards["surplusskintodiamond"].ToString();
                    skinItem.State = SKIN_RES.NOT_SINGLE_OWNED;
                    // The surplus diamonds are added to the profile and shown as a single item
                    // with CID "2" once per call, however many skins are listed. If the rewards
                    // also carry "diam", UpdateUserProperty later overwrites this sum.
                    if (!surplusDiamondAdded)
                    {
                        surplusDiamondAdded = true;
                        SetValue(UserKey.diam, string.Empty + (GetDiam() + int.Parse(rewards["surplusskintodiamond"].ToString())));
                        BaseItemContext diamondItem = new BaseItemContext();
                        diamondItem.CID = "2";
                        diamondItem.Amount = rewards["surplusskintodiamond"].ToString();
                        rewardList.Add(diamondItem);
                    }
                }
                else
                {
                    skinItem.State = 1;
                }
                rewardList.Add(skinItem);
                Debug.Log("英雄皮肤");
            }
        }
        //海勇蒂
        if (rewards.ContainsKey("hyd"))
        {
            // "hyd" is shown as sent, not as a difference, and only when above 0. The resource
            // loop below skips it so it is not listed twice.
            BaseItemContext haiYongDiItem = new BaseItemContext();
            haiYongDiItem.Amount = rewards["hyd"].ToString();
            haiYongDiItem.CID = DataSingleton<ResourcesMgr>.instance.GetResourceId("hyd");
            if (int.Parse(haiYongDiItem.Amount) > 0)
            {
                rewardList.Add(haiYongDiItem);
            }
        }
        //一般道具
        if (rewards.ContainsKey(UserKey.res.ToString()))
        {
            Dictionary<string, object> srcItemDic = (Dictionary<string, object>)rewards[UserKey.res.ToString()];
            foreach (KeyValuePair<string, object> kv in srcItemDic)
            {
                BaseItemContext item = new BaseItemContext();
                item.CID = kv.Key;
                // The shown amount is the new count minus the held count, and only gains above 0
                // are listed. For example, new 12 with 5 held shows 7.
                item.Amount = int.Parse(kv.Value.ToString()) - DataSingleton<UserMgr>.instance.GetItemCtn(kv.Key) + "";
                if (int.Parse(item.Amount) > 0)
                {
                    // If a fragment with this id was already listed with the same amount, the item
                    // is skipped. Otherwise the shown amount becomes the fragment amount minus the
                    // gain, so a fragment of 10 and a gain of 7 shows 3.
                    if (srcItemsDic.ContainsKey(kv.Key))
                    {
                        if (item.Amount == srcItemsDic[kv.Key])
                        {
                            continue;
                        }
                        item.Amount = int.Parse(srcItemsDic[kv.Key]) - int.Parse(item.Amount) + "";
                    }
                    rewardList.Add(item);
                }
            }
        }
        //装备
        if (rewards.ContainsKey("equis"))
        {
            //这里equip为一个列表
            List<object> equips = rewards["equis"] as List<object>;
            //每个物品只展示差值 这里让奖励池的bug摊平
            Dictionary<string, int> equipIdCtnDic = new Dictionary<string, int>();
            // Equipment is listed per cid with the number of entries sent, not compared to what
            // the player holds. Three entries with cid "40" show one item with amount 3.
            for (int i = 0; i < equips.Count; ++i)
            {
                Dictionary<string, object> equiInfo = (Dictionary<string, object>)equips[i];
                string cid = equiInfo["cid"].ToString();
                if (equipIdCtnDic.ContainsKey(cid))
                {
                    equipIdCtnDic[cid] = equipIdCtnDic[cid] + 1;
                }
                else
                {
                    equipIdCtnDic.Add(cid, 1);
                }
            }
            foreach (var v in equipIdCtnDic)
            {
                string cid = v.Key;
                int ctn = v.Value;
                BaseItemContext item = new BaseItemContext();
                item.CID = cid;
                item.Amount = ctn + "";
                rewardList.Add(item);
            }
        }

        //体力 军贡 金币 钻石 coin wash
        foreach (var v in DataSingleton<ResourcesMgr>.instance.IdDataDic)
        {
            // Each resource row names the profile field it tracks. A reward with that field name
            // shows the new value minus the current profile value, when positive. The profile must
            // already hold the field, or int.Parse throws.
            string checkKey = v.Value[ResourcesKey.userField + ""];

            //由于之前的设计错误 这个界面需要做特殊处理
            if (rewards.ContainsKey(checkKey) && checkKey != "hyd")
            {
                BaseItemContext item = new BaseItemContext();
                item.Amount = int.Parse(rewards[checkKey].ToString()) - int.Parse(DataSingleton<UserMgr>.instance.GetValue(checkKey)) + "";
                item.CID = DataSingleton<ResourcesMgr>.instance.GetResourceId(checkKey);
                if (int.Parse(item.Amount) > 0)
                {
                    rewardList.Add(item);
                }
            }
        }

        //更新信息
        DataSingleton<UserMgr>.instance.UpdateUserProperty(rewards);
        return rewardList;
    }
    #endregion 更新并且显示奖励

    #region 友谊赛

    /// <summary>
    /// 获取竞技场CD时间
    /// </summary>
    /// <returns></returns>
    public int GetPvpCD()
    {
        // pvpcd holds the millisecond timestamp that the cooldown is measured from, and it must
        // parse as a long.
        string pvpCdTimeStamp = DataSingleton<UserMgr>.instance.GetValue(UserKey.pvpcd + "");
        long pvpCdTs = long.Parse(pvpCdTimeStamp);
        //毫秒时间戳
        long serverTs = MonoSingleton<ServerTimeMgr>.instance.ServerTime;
        //差多少秒 
        long diffTs = (serverTs - pvpCdTs) / 1000;
        //等待entity.cdtime
        int waitTime = Constant.PvpCdTime - (int)diffTs;
        // A cooldown that has already passed gives 0, not a negative wait.
        if (waitTime < 0)
        {
            waitTime = 0;
        }

        //vip特权 直接返回0
        if (DataSingleton<VipMgr>.instance.NoNeedPvpCD())
        {
            waitTime = 0;
        }
        return waitTime;
    }

    #endregion

    #region 体力
    public int GetPower()
    {
        return int.Parse(GetValue(UserKey.power.ToString()));
    }

    #endregion

    #region vip特权礼包
    //充值总量
    public int GetRecharge()
    {
        return int.Parse(GetValue(UserKey.recharge.ToString()));
    }
    //购买vip等级对应的礼包状态
    public List<int> GetBuyVipPackageState()
    {
        List<int> result = new List<int>();

        // The state is stored as comma-separated integers, so "1,0,1" gives [1, 0, 1]. A missing
        // or empty value gives an empty list.
        string buyVipPackageState = GetValue(UserKey.buyVipPackageState.ToString());
        if (string.IsNullOrEmpty(buyVipPackageState))
        {
            return result;
        }
        string[] buyStateNums = buyVipPackageState.Split(',');
        for (int i = 0; i < buyStateNums.Length; i++)
        {
            result.Add(int.Parse(buyStateNums[i]));
        }
        return result;
    }
    /// <summary>
    /// 是否有未领取的特权礼包，当vip等级为0时，vip特权礼包状态为空
    /// </summary>
    /// <returns></returns>
    public bool HaveVipGiftRedPoint()
    {
        bool flag = false;

        List<int> buyStateNums = DataSingleton<UserMgr>.instance.GetBuyVipPackageState();
        int vipLevel = DataSingleton<VipMgr>.instance.VipLevel();
        // True when the VIP level is at least 1 and higher than the number of stored states. For
        // example, level 3 with two entries is true. The values of the entries themselves are not
        // checked.
        if (vipLevel >= 1 && vipLevel > buyStateNums.Count)
        {
            flag = true;
        }

        return flag;
    }
    #endregion
}
