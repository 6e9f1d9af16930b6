/// <summary>
/// Decides whether a badge should be shown for many game features, using state from manager
/// singletons and from the `redPointIDs` list kept by `UserMgr`. Callers can call the public checks
/// directly, or go through `InvokeMethod`. `InvokeMethod` finds a method of this class by name
/// through reflection, ignoring case and including private methods. It runs that method with the
/// given arguments and caches the bool under a key built from the method name and its arguments,
/// for the current frame only. `LateUpdate` empties that cache every five seconds of game time.
/// `IsHeroCanUpSkillLevel` also writes a flag into the hero page context while it answers.
/// </summary>
public class RedPointHandle : MonoSingleton<RedPointHandle> {
    public RedPointHandle () {
    }

    /// <summary>
    /// Returns false without running anything when the name is empty or matches no instance method
    /// of this class. A match must return bool and accept `methodParams`; otherwise `Invoke` or the
    /// bool cast throws, and the exception reaches the caller.
    /// </summary>
    public bool InvokeMethod (string methodName, object[] methodParams) {
        if (string.IsNullOrEmpty(methodName)) {
            return false;
        }
        // Because `IgnoreCase` is combined with `NonPublic`, a string such as
        // "pagehero_hasredpoint" reaches the private `PageHero_HasRedPoint`. Private checks here
        // are therefore names that callers can pass.
        System.Reflection.MethodInfo method = typeof(RedPointHandle).GetMethod(methodName,
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.IgnoreCase);
        if (method == null) {
            // An unknown name is logged and answered with false rather than thrown, so a mistyped
            // name in caller data just hides the badge.
            Debuger.LogError("小红点方法错误:" + methodName);
            return false;
        }
        bool result = false;
        // The same name with equal arguments gives the same key, so repeated queries for one badge
        // within a frame share a single evaluation.
        string methodId = GetMehodId(methodName, methodParams);
        if (redPointDataDic.ContainsKey(methodId)) {
            RedPointMethodData data = redPointDataDic[methodId];
            // A stored value counts only if it was computed in this exact frame. A state change
            // made after the first query in a frame is not seen by later queries in that frame,
            // only from the next frame on.
            if (data.frameCount == UnityEngine.Time.frameCount) {
                result = data.value;
            } else {
                // An entry left over from an earlier frame is recomputed and overwritten in place,
                // so its key stays in the dictionary until the next five-second clear.
                result = (bool)method.Invoke(this, methodParams);
                data.frameCount = UnityEngine.Time.frameCount;
                data.value = result;
            }
        } else {
            // The first query for a key runs the method and records the result with the current
            // frame, so later queries in this frame skip the method and any side effects it has.
            result = (bool)method.Invoke(this, methodParams);
            RedPointMethodData data = new RedPointMethodData();
            data.frameCount = UnityEngine.Time.frameCount;
            data.value = result;
            data.methodId = methodId;
            redPointDataDic[methodId] = data;
        }
        return result;
    }

    protected override void OnRelease () {
        base.OnRelease();
    }

    /// <summary>
    /// All four chat channels are gated by the player level of 15 together. The world fight channel
    /// is not part of this check.
    /// </summary>
    public bool HaveChatMsg () {
        return (HaveSystemChat() || HaveWorldChat() || HaveGuildChat() || HavePrivateChat()) && DataSingleton<UserMgr>.instance.GetLevel() >= 15;
    }

    /// <summary>
    /// True when either friend check holds; the request check runs only if the power check is
    /// false.
    /// </summary>
    public bool HaveRedPointByFriend () {
        return HaveGetPowerByFriend() || HaveRequestByFriend();
    }

    /// <summary>
    /// Example: param "10,11" is split and checks 10 then 11, returning on the first id found.
    /// Param "30" skips the split and checks 30 alone. Any piece that is not an integer, including
    /// the empty piece in "10,", makes `int.Parse` throw.
    /// </summary>
    public bool IsShowActivityRedPointInIDs (string param) {
        System.Collections.Generic.List<int> redPointIDs = DataSingleton<UserMgr>.instance.redPointIDs;
        if (param.Contains(",")) {
            string[] ids = param.Split(new char[] { ',' });
            for (int i = 0; i < ids.Length; i++) {
                if (redPointIDs.Contains(int.Parse(ids[i]))) {
                    return true;
                }
            }
            return false;
        }
        return redPointIDs.Contains(int.Parse(param));
    }

    public bool HaveActivityRedPoint (string param) {
        // Passes param unchanged to the manager; what it means is up to that manager.
        return DataSingleton<UserPayActivityMgr>.instance.HaveRedPoint(param);
    }

    public bool HaveCExchangeRedPoint (string param) {
        return DataSingleton<ExchangeActivityMgr>.instance.HaveRedPoint(param);
    }

    public bool HaveGuildRedBag () {
        // True while id 61 is in the server red point list.
        return IsNumberRedPointShow(61);
    }

    public bool HaveGuildWish () {
        // True while id 73 is in the server red point list.
        return IsNumberRedPointShow(73);
    }

    /// <summary>
    /// Type "1" maps to prefix "8", and type "2" maps to prefix "9". Each type first requires its
    /// page to be in level, or the result is false. Any other type leaves the prefix empty and
    /// returns false.
    /// </summary>
    public bool HaveActivityFbChallengeTime (string type) {
        string prefix = string.Empty;
        if (type == "1") {
            prefix = "8";
            if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageActivity&1", false)) {
                return false;
            }
        } else if (type == "2") {
            prefix = "9";
            if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageStarTrek", false)) {
                return false;
            }
        }
        if (prefix == string.Empty) {
            return false;
        }
        if (type != "2") {
            // For type "1", the method scans every activity id in `ActivityFbMgr`. It returns true
            // on the first id that starts with "8" and whose mission can be fought.
            foreach (string activityId in DataSingleton<ActivityFbMgr>.instance.IdDataDic.Keys) {
                if (activityId.StartsWith(prefix) && IsShowActivityFbRedPoint(activityId)) {
                    return true;
                }
            }
        } else if (type == "2") {
            // The remaining attempts of the two entries "90100" and "90200" are summed. Example:
            // max 3, used 1, plus max 2, used 2, gives 2 + 0 = 2, so the result is true. A
            // negative remainder on one entry reduces the other entry's count.
            int remaining = Tools.GetStarTrekMaxNumber("90100") - DataSingleton<UserMgr>.instance.GetActivityFbCount("90100")
                + (Tools.GetStarTrekMaxNumber("90200") - DataSingleton<UserMgr>.instance.GetActivityFbCount("90200"));
            if (remaining > 0) {
                return true;
            }
            return false;
        }
        return false;
    }

    public bool IsShowActivityFbRedPoint (string activityId) {
        // Only asks `ActivityFbMgr` whether the mission for this id can be fought.
        if (DataSingleton<ActivityFbMgr>.instance.IsMissionCanFight(activityId)) {
            return true;
        }
        return false;
    }

    public bool IsShowAllActivityRedPoint () {
        // Checks ids 10, 11 and 30 first; the two activity challenge checks run only when none of
        // those ids is present.
        if (IsNumberRedPointShow(10) || IsNumberRedPointShow(11) || IsNumberRedPointShow(30) || HaveActivityFbChallengeTime("1") || HaveActivityFbChallengeTime("2")) {
            return true;
        }
        return false;
    }

    public bool IsShowAllPvpRedPoint () {
        // True while id 32 is in the server red point list.
        if (IsNumberRedPointShow(32)) {
            return true;
        }
        return false;
    }

    public bool IsShowHideButtonRedPoint () {
        // Any of ids 3 or 5, the mail flag, a hero badge or the daily task badge makes the button
        // eligible. It shows only while the lobby context's `IsShowDetail` is true; otherwise the
        // result is false even when all of these hold.
        if (IsNumberRedPointShow(3) || IsNumberRedPointShow(5) || MonoSingleton<MainPageMgr>.instance.Context.pageLobbyCtx.EmailRedPoint || PageHero_HasRedPoint() || HaveRedPointByDailyTask()) {
            if (MonoSingleton<MainPageMgr>.instance.Context.pageLobbyCtx.IsShowDetail) {
                return true;
            }
        }
        return false;
    }

    public bool HaveWorldChat () {
        // The `haveRedPoint` indexes used here are: 0 world, 1 system, 2 guild, 3 private, 4 world
        // fight. A slot set to 1 means unread. The array needs at least five entries, or
        // `HaveWorldFightChat` throws.
        return MonoSingleton<UserChatMgr>.instance.haveRedPoint[0] == 1;
    }

    public bool HaveSystemChat () {
        return MonoSingleton<UserChatMgr>.instance.haveRedPoint[1] == 1;
    }

    public bool HaveGuildChat () {
        // Guild membership is judged only by a non-empty `guildName` value. A leftover guild flag
        // is ignored once that value is empty.
        return MonoSingleton<UserChatMgr>.instance.haveRedPoint[2] == 1 && !string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString()));
    }

    public bool HaveWorldFightChat () {
        // Needs the unread flag, a guild name and the lobby's world fight visibility check,
        // evaluated in that order.
        return MonoSingleton<UserChatMgr>.instance.haveRedPoint[4] == 1 && !string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString())) && MonoSingleton<MainPageMgr>.instance.Context.pageLobby.IsShowWorldFight(false);
    }

    public bool HavePrivateChat () {
        return MonoSingleton<UserChatMgr>.instance.haveRedPoint[3] == 1;
    }

    /// <summary>
    /// Starts at 0, so the first clear happens once `Time.time` passes five seconds.
    /// </summary>
    private float lastClearTime;
    /// <summary>
    /// Keyed by `GetMehodId` output. An entry is valid only for the frame number it stores.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, RedPointMethodData> redPointDataDic = new System.Collections.Generic.Dictionary<string, RedPointMethodData>();
    /// <summary>
    /// Measured in seconds of `Time.time`, which is scaled game time.
    /// </summary>
    private float clearCacheInterval = 5f;

    /// <summary>
    /// The key is the method name followed by the decimal `GetHashCode` of each non-null argument.
    /// Example: "HaveActivityRedPoint" with one string argument becomes the name plus that string's
    /// hash digits. Null arguments add nothing to the key.
    /// </summary>
    private string GetMehodId (string methodName, object[] methodParams) {
        string methodId = methodName;
        if (methodParams != null) {
            for (int i = 0; i < methodParams.Length; i++) {
                if (methodParams[i] != null) {
                    methodId += methodParams[i].GetHashCode();
                }
            }
        }
        return methodId;
    }

    /// <summary>
    /// Runs once per frame after all Update calls. When more than five seconds have passed since
    /// the last clear, every cached entry is dropped, so keys for argument sets no longer queried
    /// do not pile up.
    /// </summary>
    private void LateUpdate () {
        if (UnityEngine.Time.time - lastClearTime > clearCacheInterval) {
            lastClearTime = UnityEngine.Time.time;
            redPointDataDic.Clear();
        }
    }

    private bool IsNumberRedPointShow (int number) {
        // A plain membership test on the server-supplied id list.
        if (DataSingleton<UserMgr>.instance.redPointIDs.Contains(number)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Collects heroes whose `pos` or `defpos` value differs from "0". Unlike `IsPveOrPvpHero`, an
    /// empty value is also different from "0", so such a hero is included here.
    /// </summary>
    public System.Collections.Generic.List<string> GetPvpPveHeros () {
        System.Collections.Generic.List<string> heros = new System.Collections.Generic.List<string>();
        foreach (string hid in DataSingleton<UserRolesMgr>.instance.IdDataDic.Keys) {
            if (DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.pos) != "0" || DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.defpos) != "0") {
                heros.Add(hid);
            }
        }
        return heros;
    }

    private bool PageHero_HasRedPoint () {
        // Copies the keys into a new list first, so the loop runs over a fixed snapshot. It stops
        // at the first hero with a badge.
        System.Collections.Generic.List<string> hids = new System.Collections.Generic.List<string>(DataSingleton<UserRolesMgr>.instance.IdDataDic.Keys);
        foreach (string hid in hids) {
            if (IsHeroShowRedPoint(hid)) {
                return true;
            }
        }
        return false;
    }

    private bool PageHero_HasUpAttack () {
        // Reachable only by name through `InvokeMethod`. It reads each hero's id from the record's
        // `id` field rather than from the dictionary key.
        foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<string, string>> pair in DataSingleton<UserRolesMgr>.instance.IdDataDic) {
            string hid = pair.Value[UserRolesKey.id + ""];
            if (IsPveOrPvpHero(hid) && DataSingleton<UserEquipMgr>.instance.IsCanUpAttack(hid)) {
                return true;
            }
        }
        return false;
    }

    public bool IsAllPvpRedPoint () {
        // True when any of ids 59, 32 or 84 is in the server list.
        if (DataSingleton<UserMgr>.instance.redPointIDs.Contains(59) || DataSingleton<UserMgr>.instance.redPointIDs.Contains(32) || DataSingleton<UserMgr>.instance.redPointIDs.Contains(84)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True only when the current normal mission id is at most 10200 and the player holds no skill
    /// points. Example: mission 10150 with 0 points gives true; mission 10300 gives false. A
    /// non-numeric stored value makes `int.Parse` throw.
    /// </summary>
    public bool isCanBuySkillPot () {
        int skillPots = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.skillpots + ""));
        string mission = DataSingleton<UserMgr>.instance.GetCurrentMission(MissionType.Normal);
        if (int.Parse(mission) <= 10200 && skillPots < 1) {
            return true;
        }
        return false;
    }

    public bool IsCanStrenght (string hId) {
        // Checks the first six equipment slots, so the returned list must have at least six
        // entries. An empty slot or one holding "0" is skipped.
        System.Collections.Generic.List<string> equips = DataSingleton<RoleMgr>.instance.GetHeroEquips(hId, false);
        for (int i = 0; i < 6; i++) {
            string equipId = equips[i];
            if (!string.IsNullOrEmpty(equipId) && equipId != "0") {
                if (DataSingleton<UserEquipMgr>.instance.HasStrenghtenMat(equipId)) {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsHeroShowRedPoint (string hid) {
        // Star and skin checks apply to every hero. The quality, equipment, skill, level, wash and
        // strengthen checks apply only to heroes placed in an attack or defence team, and run in
        // that order until one is true.
        bool starOrSkin = IsHeroCanUpStar(hid) || IsHeroSkinCanMake(hid);
        bool teamHeroPoint = false;
        if (IsPveOrPvpHero(hid)) {
            teamHeroPoint = IsHeroCanUpQuality(hid) || IsHeroHasBetterOrAvailableEquip(hid) || IsHeroCanUpSkillLevel(hid) || IsHeroCanUpLevel(hid) || IsHeroCanWash(hid) || IsCanStrenght(hid);
        } else {
            teamHeroPoint = false;
        }
        if (starOrSkin || teamHeroPoint) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loops over every equipment record in `UserEquipMgr`, not only those worn by this hero. It
    /// returns true on the first record that has a better item for this hero's career, advance
    /// materials, strengthen materials, or can be starred up.
    /// </summary>
    public bool EquipHasRedPoint (string hId) {
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hId, UserRolesKey.cid);
        string career = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.career);
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>.ValueCollection equips = DataSingleton<UserEquipMgr>.instance.IdDataDic.Values;
        foreach (System.Collections.Generic.Dictionary<string, string> equip in equips) {
            string equipId = equip[UserEquipKey.id + ""];
            if (!string.IsNullOrEmpty(equipId) && equipId != "0") {
                if (DataSingleton<UserEquipMgr>.instance.HasBetterEquip(equipId, career, hId)) {
                    return true;
                }
                if (DataSingleton<UserEquipMgr>.instance.HasAdvancetenMat(equipId)) {
                    return true;
                }
                if (DataSingleton<UserEquipMgr>.instance.HasStrenghtenMat(equipId)) {
                    return true;
                }
                if (DataSingleton<UserEquipMgr>.instance.IsCanUpStarEquip(equipId)) {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsPveOrPvpHero (string hid) {
        // Example: pos "3" gives true. Pos "0" with an empty defpos gives false, because both
        // values must be non-empty and not "0" to count.
        string pos = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.pos);
        string defpos = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.defpos);
        if ((pos != "0" && !string.IsNullOrEmpty(pos)) || (defpos != "0" && !string.IsNullOrEmpty(defpos))) {
            return true;
        }
        return false;
    }

    public bool Is30GetHeroReward () {
        bool canGet = false;
        // The check proceeds only when both stored values are present and fewer than 30 days have
        // been claimed. Without them the result stays false.
        if (!string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.lastFetchTime.ToString())) && !string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) && int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) < 30) {
            long lastFetchTime = 0L;
            string lastFetchValue = !string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.lastFetchTime.ToString())) ? DataSingleton<UserMgr>.instance.GetValue(UserKey.lastFetchTime.ToString()) : "0";
            // An unparsable time leaves 0. That skips the elapsed-time branch, so only the weekday
            // comparison decides.
            if (!long.TryParse(lastFetchValue, out lastFetchTime)) {
                lastFetchTime = 0L;
            }
            // Times are in milliseconds; dividing by 1000 gives seconds, and 86400 seconds is one
            // full day since the last claim.
            if (lastFetchTime != 0L && (MonoSingleton<ServerTimeMgr>.instance.ServerTime - lastFetchTime) / 1000f >= 86400f) {
                canGet = true;
            } else if ((int)Tools.GetDateTimeByMilliseconds(lastFetchTime).DayOfWeek != Tools.GetWeekDay()) {
                canGet = true;
            } else {
                canGet = false;
            }
        }
        return canGet;
    }

    public bool IsHeroSkinCanMake (string hid) {
        // Skins not marked complete are ignored. Owned skins and skins with an empty or "0" chip
        // cost are also skipped.
        System.Collections.Generic.List<string> skins = DataSingleton<HeroSkinMgr>.instance.GetAllSkins(hid, true);
        for (int i = 0; i < skins.Count; i++) {
            string skinId = skins[i];
            bool isComplete = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.isComplete + "") == "1";
            if (!isComplete) {
                continue;
            }
            string chipCost = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.chipCost + "");
            if (!DataSingleton<UserHeroSkinMgr>.instance.HaveSkin(skinId) && !string.IsNullOrEmpty(chipCost) && chipCost != "0") {
                // The chip cost has the form "itemId&count". Example: "x&50" gives true only when
                // the player holds at least 50 of item x. With fewer, the loop moves on to the
                // next skin.
                string[] cost = chipCost.Split(new char[] { '&' });
                int itemCount = DataSingleton<UserMgr>.instance.GetItemCtn(cost[0]);
                if (itemCount < int.Parse(cost[1])) {
                    continue;
                }
                return true;
            }
        }
        return false;
    }

    public bool IsHeroCanUpStar (string hid) {
        int starLv = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv.ToString()));
        // Heroes already at star level 5 never show this badge.
        if (starLv >= 5) {
            return false;
        }
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid.ToString());
        string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId.ToString());
        // The stone item id is "122" followed by the hero id from the role table. The cost comes
        // from the `RoleStar` row for the next star. Example: star level 2 reads row "3".
        string stoneId = "122" + heroId;
        int needMoney = int.Parse(DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName((starLv + 1).ToString(), RoleStarKey.money.ToString()));
        int needStone = int.Parse(DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName((starLv + 1).ToString(), RoleStarKey.stone.ToString()));
        int gold = DataSingleton<UserMgr>.instance.GetGold();
        int stoneCount = DataSingleton<UserMgr>.instance.GetItemCtn(stoneId);
        // Both the gold and the stone requirement must be met; failing either returns false.
        if (needMoney > gold || needStone > stoneCount) {
            return false;
        }
        return true;
    }

    public bool Guild_Apply () {
        System.Collections.Generic.List<object> members = Tools.GetMemberList();
        int applyCount = 0;
        for (int i = 0; i < members.Count; i++) {
            // Each member must be a string dictionary; any member whose `job` value is "0" is
            // counted, and one is enough to return true.
            System.Collections.Generic.Dictionary<string, string> member = members[i] as System.Collections.Generic.Dictionary<string, string>;
            if (member[GuildMemberKey.job.ToString()] == "0") {
                applyCount++;
            }
        }
        if (applyCount > 0) {
            return true;
        }
        return false;
    }

    public bool SendHugemoneyForecastRed () {
        // True only when the forecast is not yet sent, the time check returns "1", and the battle
        // rank table has at least one row.
        if (MonoSingleton<GameControl>.instance.IsSendForecase == "0" && Tools.GetTimeInfor("1", "0") == "1" && DataSingleton<Guild_battle_rankMgr>.instance.IdDataDic.Count >= 1) {
            return true;
        }
        return false;
    }

    public bool SendHugemoneyHeroDataRed () {
        string guildId = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id);
        string rank = DataSingleton<Guild_battle_rankMgr>.instance.GetValueByGuildID(guildId, Guild_battle_rankKey.rank);
        // Needs a rank for this guild, no battle request record for the user, and the same time
        // check.
        if (!string.IsNullOrEmpty(rank) && string.IsNullOrEmpty(DataSingleton<Guild_req_battleMgr>.instance.GetUserData(Guild_req_battleKey.uid)) && Tools.GetTimeInfor("1", "0") == "1") {
            return true;
        }
        return false;
    }

    public bool SendHugemoneySelectTeamRed () {
        // Needs the member to be in the guild order, no team data sent yet, and the same time
        // check.
        if (DataSingleton<GuildMemberMgr>.instance.IsComeInGuildOrder() && !DataSingleton<Guild_req_battleMgr>.instance.IsSendedTeamData() && Tools.GetTimeInfor("1", "0") == "1") {
            return true;
        }
        return false;
    }

    public bool IsCanOpenGuildBoss (string IndexSceneID, string pointId) {
        System.Collections.Generic.List<int> redPointIDs = DataSingleton<UserMgr>.instance.redPointIDs;
        // The point id is checked against the server list first. `IndexSceneID` is parsed only
        // when that check fails and the fight boss page exists.
        if (redPointIDs.Contains(int.Parse(pointId))) {
            return true;
        }
        if (MonoSingleton<MainPageMgr>.IsExist() && MonoSingleton<MainPageMgr>.instance.Context.pageFightBoss != null && MonoSingleton<MainPageMgr>.instance.Context.pageFightBoss.PresidentRefreshPoint(int.Parse(IndexSceneID))) {
            return true;
        }
        return false;
    }

    public bool IsGuildBossHavaRewards () {
        // Reads a flag kept by `TypeGuildfbMgr`.
        return DataSingleton<TypeGuildfbMgr>.instance.RedPointHasPassReward;
    }

    public bool IsHeroCanUpQuality (string hid) {
        if (string.IsNullOrEmpty(hid)) {
            return false;
        }
        if (MonoSingleton<MainPageMgr>.IsExist() && !MonoSingleton<MainPageMgr>.instance.isOpenUpQuality) {
            return false;
        }
        int spar = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.spar.ToString()));
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid.ToString());
        int proExp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.proexp.ToString()));
        // A missing node value counts as node 1.
        int node = string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.node)) ? 1 : int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.node));
        int exp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.exp.ToString()));
        string pointPro = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, "pointPro" + node);
        // The `pointPro` value has the form "level;exp;parts". Example: "20;300;1,2,3" gives
        // needLevel 20, needExp 300 and partCount 3. A hero whose level from exp is below 20
        // returns false.
        int needLevel = int.Parse(pointPro.Split(new char[] { ';' })[0]);
        int partCount = pointPro.Split(new char[] { ';' })[2].Split(new char[] { ',' }).Length;
        int needExp = int.Parse(pointPro.Split(new char[] { ';' })[1]);
        if (DataSingleton<ExpMgr>.instance.GetLevelByExp(exp, ExpKey.heroExp) < needLevel) {
            return false;
        }
        int currentExp = proExp;
        int totalExp = 0;
        int totalPoint = DataSingleton<RoleMgr>.instance.GetCurrentTotalPoint(cid);
        totalExp += int.Parse(DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, "pointPro" + totalPoint).Split(new char[] { ';' })[1]);
        int quality = DataSingleton<UserRolesMgr>.instance.GetQuality(hid, false);
        int maxPoint = DataSingleton<RoleMgr>.instance.GetCurrentTotalPoint(cid);
        // A quality 5 hero at the last node with enough progress exp has nothing left to raise, so
        // the result is false.
        if (quality == 5 && node == maxPoint && proExp >= needExp) {
            return false;
        }
        // For qualities 1 to 4 with enough progress exp, the next quality needs the hero level,
        // gold and every listed item. With a non-empty item list the result is decided here; with
        // an empty list the code falls through to the spar check.
        if (quality < 5 && quality > 0 && currentExp >= totalExp) {
            int heroLevel = DataSingleton<UserRolesMgr>.instance.GetHeroLevel(hid);
            int nextLevel = int.Parse(DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.nextLv.ToString()));
            if (heroLevel < nextLevel) {
                return false;
            }
            int nextGold = int.Parse(DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.nextGold.ToString()));
            int gold = DataSingleton<UserMgr>.instance.GetGold();
            if (nextGold > gold) {
                return false;
            }
            System.Collections.Generic.Dictionary<string, int> nextItems = DataSingleton<RoleMgr>.instance.GetNextItems(cid);
            if (nextItems.Count > 0) {
                foreach (System.Collections.Generic.KeyValuePair<string, int> item in nextItems) {
                    if (DataSingleton<UserMgr>.instance.GetItemCtn(item.Key) < item.Value) {
                        return false;
                    }
                }
                return true;
            }
        }
        // Integer division of the node exp by its part count. Example: 300 / 3 = 100, so 99 spar
        // gives false and 100 gives true. `Split` always yields at least one part, so the divisor
        // is never zero.
        if (spar < needExp / partCount) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Slots are numbered "1" to "6". A filled slot counts when a better item exists for the hero's
    /// career; an empty slot counts when any usable item exists for that part.
    /// </summary>
    public bool IsHeroHasBetterOrAvailableEquip (string hid) {
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "");
        string career = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.career + "");
        System.Collections.Generic.List<string> equips = DataSingleton<RoleMgr>.instance.GetHeroEquips(hid, false);
        for (int i = 0; i < 6; i++) {
            string part = (i + 1) + "";
            string equipId = equips[i];
            if (!string.IsNullOrEmpty(equipId) && equipId != "0") {
                if (DataSingleton<UserEquipMgr>.instance.HasBetterEquip(equipId, career, hid)) {
                    return true;
                }
            } else if (DataSingleton<UserEquipMgr>.instance.HasAvaliableEquip(part, career, hid, true)) {
                return true;
            }
        }
        return false;
    }

    public bool IsHeroCanUpSkillLevel (string hid) {
        if (string.IsNullOrEmpty(hid) || !DataSingleton<UserRolesMgr>.instance.IdDataDic.ContainsKey(hid)) {
            return false;
        }
        // When the main page exists but skill upgrades are not open, the result is false. Without
        // a main page, this gate is skipped.
        if (MonoSingleton<MainPageMgr>.IsExist() && !MonoSingleton<MainPageMgr>.instance.isOpenSkillUpLevel) {
            return false;
        }
        System.Collections.Generic.List<string> skills = DataSingleton<UserRolesMgr>.instance.GetAvaliableSkills(hid);
        // The available skill list must have at least six entries. Slot index is 1-based for the
        // level, price and hero-level lookups.
        for (int index = 1; index <= 6; index++) {
            string skillId = skills[index - 1];
            if (string.IsNullOrEmpty(skillId)) {
                continue;
            }
            // Uses the last two digits of the skill id. Example: an id ending "12" gives 12, which
            // is over 10; that skill is skipped when the halo table marks its type as "1".
            string suffix = skillId.Substring(skillId.Length - 2, 2);
            if (int.Parse(suffix) > 10 && DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillId, HaloKey.skillType) == "1") {
                continue;
            }
            int skillLevel = DataSingleton<UserRolesMgr>.instance.GetSkillLevels(hid, false)[index - 1];
            // Skills at level 0 and skills already at their maximum level are skipped, as are
            // skills whose price exceeds current gold.
            if (skillLevel == 0) {
                continue;
            }
            int maxLevel = DataSingleton<ExpMgr>.instance.GetMaxSkillLevel(skillId);
            if (skillLevel == maxLevel) {
                continue;
            }
            int price = DataSingleton<ExpMgr>.instance.GetSkillLevelUpPrice(hid, index, skillLevel, skillId);
            if (price > DataSingleton<UserMgr>.instance.GetGold()) {
                continue;
            }
            int skillPots = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.skillpots + ""));
            // Up to mission 10200, a skill needs at least one skill point to count.
            if (int.Parse(DataSingleton<UserMgr>.instance.CurrentMission) <= 10200 && skillPots < 1) {
                continue;
            }
            if (!DataSingleton<UserRolesMgr>.instance.IsSkillLevelInHeroLevel(index, hid, skillLevel, skillId)) {
                continue;
            }
            // Side effect: past mission 10200, outside a level, with the hero page open, the
            // page's `IsCanBuySkillPot` is set from whether points are zero. Through
            // `InvokeMethod` this runs only when the cached value is recomputed.
            if (!MonoSingleton<LevelManager>.IsExist() && int.Parse(DataSingleton<UserMgr>.instance.CurrentMission) > 10200 && MonoSingleton<MainPageMgr>.instance.Context.pageHero != null) {
                if (skillPots < 1) {
                    MonoSingleton<MainPageMgr>.instance.Context.pageHero.Context.SkillInfo.IsCanBuySkillPot = true;
                } else {
                    MonoSingleton<MainPageMgr>.instance.Context.pageHero.Context.SkillInfo.IsCanBuySkillPot = false;
                }
            }
            return true;
        }
        return false;
    }

    public bool IsHeroCanUpLevel (string hid) {
        if (!DataSingleton<UserRolesMgr>.instance.HasID(hid)) {
            return false;
        }
        int heroLevel = DataSingleton<UserRolesMgr>.instance.GetHeroLevel(hid);
        string starLv = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv);
        // The level cap is the global hero maximum plus a bonus from the halo table for the
        // current star level.
        int maxLevel = DataSingleton<ExpMgr>.instance.GetHeroMaxLevel() + DataSingleton<HaloMgr>.instance.GetHeroAddLevel(starLv);
        if (heroLevel >= maxLevel) {
            return false;
        }
        int medicalExp = DataSingleton<ExpMedicalMgr>.instance.GetAllExp();
        int heroExp = DataSingleton<UserRolesMgr>.instance.GetExp(hid);
        // Combines the hero's own exp with all exp from medical items. Example: level 30 with
        // combined exp reaching level 32 gives true. Only current level is compared, so a
        // reachable level above the cap still counts.
        int totalExp = heroExp + medicalExp;
        int reachLevel = DataSingleton<ExpMgr>.instance.GetLevelByExp(totalExp, ExpKey.heroExp);
        if (reachLevel > heroLevel) {
            return true;
        }
        return false;
    }

    public bool IsHeroCanWash (string hid) {
        // `PlayerPrefs.GetInt` returns 0 for a missing key, so the badge is suppressed only after
        // this key is stored as 1.
        if (UnityEngine.PlayerPrefs.GetInt("IsHeroCanWash") == 1) {
            return false;
        }
        if (!DataSingleton<UserRolesMgr>.instance.HasID(hid)) {
            return false;
        }
        // Any positive count of item "125122" is enough for an existing hero.
        int itemCount = DataSingleton<UserMgr>.instance.GetItemCtn("125122");
        if (itemCount > 0) {
            return true;
        }
        return false;
    }

    public bool HaveDailyTaskReward () {
        // Category "1" tasks or the daily box reward.
        return DataSingleton<UserDailyTaskMgr>.instance.HaveDailyTaskReward("1") || DataSingleton<UserDailyTaskMgr>.instance.HaveDailyTaskBoxReward();
    }

    public bool HaveAchieveTaskReward () {
        // Category "2" tasks.
        return DataSingleton<UserDailyTaskMgr>.instance.HaveDailyTaskReward("2");
    }

    public bool HaveBountyTaskReward () {
        // Bounty tasks, the bounty box, or id 23 in the server list.
        return DataSingleton<UserDailyTaskMgr>.instance.HaveBountyTaskReward() || DataSingleton<UserDailyTaskMgr>.instance.HaveBountyBoxReward() || DataSingleton<UserMgr>.instance.redPointIDs.Contains(23);
    }

    public bool HaveTitleTaskReward () {
        // Requires the daily task page context to exist; this method does not check for it.
        return MonoSingleton<MainPageMgr>.instance.Context.pageDailyTask.RefreshTitleRedPoint();
    }

    public bool HaveRedPointByDailyTask () {
        // Any of the three reward sources counts only while the "PageDailyTask&0" page is in
        // level.
        return (DataSingleton<UserMgr>.instance.redPointIDs.Contains(75) || HaveDailyTaskReward() || HaveAchieveTaskReward()) && MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageDailyTask&0", false);
    }

    public bool SevenRedPointFunction1 () {
        // Each of the twelve seven-day accessors reads one flag from the page context. Each
        // returns false when the main page manager or that page is absent.
        if (MonoSingleton<MainPageMgr>.IsExist() && MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners != null) {
            return MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners.RedPointFunction1;
        }
        return false;
    }

    public bool SevenRedPointFunction2 () {
        if (MonoSingleton<MainPageMgr>.IsExist() && MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners != null) {
            return MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners.RedPointFunction2;
        }
        return false;
    }

    public bool SevenRedPointFunction3 () {
        if (MonoSingleton<MainPageMgr>.IsExist() && MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners != null) {
            return MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners.RedPointFunction3;
        }
        return false;
    }

    public bool SevenRedPointFunction4 () {
        if (MonoSingleton<MainPageMgr>.IsExist() && MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners != null) {
            return MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners.RedPointFunction4;
        }
        return false;
    }

    public bool SevenRedPointFunction5 () {
        if (MonoSingleton<MainPageMgr>.IsExist() && MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners != null) {
            return MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners.RedPointFunction5;
        }
        return false;
    }

    public bool SevenRedPointDay1 () {
        if (MonoSingleton<MainPageMgr>.IsExist() && MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners != null) {
            return MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners.RedPointDay1;
        }
        return false;
    }

    public bool SevenRedPointDay2 () {
        if (MonoSingleton<MainPageMgr>.IsExist() && MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners != null) {
            return MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners.RedPointDay2;
        }
        return false;
    }

    public bool SevenRedPointDay3 () {
        if (MonoSingleton<MainPageMgr>.IsExist() && MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners != null) {
            return MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners.RedPointDay3;
        }
        return false;
    }

    public bool SevenRedPointDay4 () {
        if (MonoSingleton<MainPageMgr>.IsExist() && MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners != null) {
            return MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners.RedPointDay4;
        }
        return false;
    }

    public bool SevenRedPointDay5 () {
        if (MonoSingleton<MainPageMgr>.IsExist() && MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners != null) {
            return MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners.RedPointDay5;
        }
        return false;
    }

    public bool SevenRedPointDay6 () {
        if (MonoSingleton<MainPageMgr>.IsExist() && MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners != null) {
            return MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners.RedPointDay6;
        }
        return false;
    }

    public bool SevenRedPointDay7 () {
        if (MonoSingleton<MainPageMgr>.IsExist() && MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners != null) {
            return MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners.RedPointDay7;
        }
        return false;
    }

    public bool HaveCallHeroByPicture () {
        System.Collections.Generic.List<string> ownedCids = new System.Collections.Generic.List<string>();
        System.Collections.Generic.List<string> ownedHeroIds = new System.Collections.Generic.List<string>();
        foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<string, string>> pair in DataSingleton<UserRolesMgr>.instance.IdDataDic) {
            string cid = pair.Value[UserRolesKey.cid + ""];
            // Characters 3 to 5 of a role cid are taken as the hero id. Example: cid "101231"
            // gives "123", which matches the "10" + id + "1" form built below.
            string heroId = cid.Substring(2, 3);
            ownedHeroIds.Add(heroId);
            ownedCids.Add(cid);
        }
        System.Collections.Generic.List<string> starHeroIds = new System.Collections.Generic.List<string>(DataSingleton<HeroStarMgr>.instance.IdDataDic.Keys);
        for (int i = 0; i < starHeroIds.Count; i++) {
            string heroId = starHeroIds[i];
            string roleCid = "10" + starHeroIds[i] + "1";
            // Every hero id in the star table must have a role row under that built cid, or the
            // lookup throws `KeyNotFoundException`.
            System.Collections.Generic.Dictionary<string, string> role = DataSingleton<RoleMgr>.instance.IdDataDic[roleCid];
            // Only heroes the player does not own are considered. True for the first such hero
            // whose "122"-prefixed stone count reaches the amount required for its base star.
            if (!ownedCids.Contains(roleCid) && !ownedHeroIds.Contains(heroId)) {
                string stoneId = "122" + heroId;
                int stoneCount = DataSingleton<UserMgr>.instance.GetItemCtn(stoneId);
                string star = role[RoleKey.star.ToString()];
                int needStone = DataSingleton<RoleStarMgr>.instance.GetNeedStone(int.Parse(star));
                if (stoneCount >= needStone) {
                    return true;
                }
            }
        }
        return false;
    }

    public bool RBShareHasRedPoint () {
        // Reads a flag kept by `ActivityRewardMgr`.
        return DataSingleton<ActivityRewardMgr>.instance.RBShareHasRedPoint;
    }

    public bool HaveGetPowerByFriend () {
        return DataSingleton<UserFriendMgr>.instance.HaveGetPowerByFriend();
    }

    public bool HaveRequestByFriend () {
        return DataSingleton<UserFriendMgr>.instance.HaveRequestByFriend();
    }
}
