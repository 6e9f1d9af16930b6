/*
 * Fills the loading screen for a six-player match split into two sides of three. Awake creates the
 * context and both sides, hands the context to the view, then calls Init. Init walks
 * lightBattleUsers entries 0 to 2 into Left and 3 to 5 into Right. For each player it picks the
 * data source by whether the ID matches the local uid, builds a GuildFightInfor, and adds the
 * parsed sword value to that side's total.
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class PageBattleLoad : MonoBehaviour {
    public NguiRootContext view;
    private LightBattleLoadContext ctx;

    private void Awake() {
        ctx = new LightBattleLoadContext();
        // Both sides must exist before Init, which adds straight into Left.Players and
        // Right.Players.
        ctx.Left = new LightBattleLoadItem();
        ctx.Right = new LightBattleLoadItem();
        view.SetContext(ctx);
        Init();
    }

    private void Init() {
        string userId;
        GuildFightInfor player;
        Dictionary<string, string> userData;
        var fitPower = 0;
        // The two loops index entries 0 to 5 in total, so lightBattleUsers must hold at least six.
        for (var ix = 0; ix < 3; ix++) {
            userId = DataSingleton<PvpUserMgr>.instance.lightBattleUsers[ix].userID;
            var sword = string.Empty;
            // For the local player, the profile comes from UserMgr and the sword value from
            // myUserData, whose values are objects turned to text with ToString. Other players'
            // data is already string.
            if (userId == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid)) {
                userData = DataSingleton<UserMgr>.instance.GetData();
                var data = DataSingleton<PvpUserMgr>.instance.myUserData as Dictionary<string, object>;
                sword = data[PvpUserKey.pvpSword.ToString()].ToString();
            } else {
                userData = DataSingleton<PvpUserMgr>.instance.GetPvpUserData(userId);
                sword = userData[PvpUserKey.pvpSword.ToString()];
            }

            player = new GuildFightInfor();
            var head = userData[PvpUserKey.head.ToString()];
            player.HeroIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroIcon);
            player.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBox);
            player.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBg);
            player.HeroLv = "Lv:" + DataSingleton<PvpUserMgr>.instance.GetLevel(userId);
            player.UserName = userData[PvpUserKey.nickname.ToString()];
            player.FightValue = "战斗力:" + sword;
            // int.Parse throws if sword is empty or not a whole number, so each user needs a
            // numeric pvpSword. For example, 1200, 900 and 1500 give a Left total of 3600, stored
            // as the string "3600".
            fitPower = fitPower + int.Parse(sword);
            ctx.Left.Players.Add(player);
        }

        ctx.Left.FightPower = string.Empty + fitPower;
        // Reset so the Right total counts only entries 3 to 5.
        fitPower = 0;
        for (var ix = 3; ix < 6; ix++) {
            userId = DataSingleton<PvpUserMgr>.instance.lightBattleUsers[ix].userID;
            var sword = string.Empty;
            if (userId == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid)) {
                userData = DataSingleton<UserMgr>.instance.GetData();
                var data = DataSingleton<PvpUserMgr>.instance.myUserData as Dictionary<string, object>;
                sword = data[PvpUserKey.pvpSword.ToString()].ToString();
            } else {
                userData = DataSingleton<PvpUserMgr>.instance.GetPvpUserData(userId);
                sword = userData[PvpUserKey.pvpSword.ToString()];
            }

            player = new GuildFightInfor();
            var head = userData[PvpUserKey.head.ToString()];
            player.HeroIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroIcon);
            player.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBox);
            player.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBg);
            player.HeroLv = "Lv:" + DataSingleton<PvpUserMgr>.instance.GetLevel(userId);
            player.UserName = userData[PvpUserKey.nickname.ToString()];
            player.FightValue = "战斗力:" + sword;
            fitPower = fitPower + int.Parse(sword);
            ctx.Right.Players.Add(player);
        }

        ctx.Right.FightPower = string.Empty + fitPower;
    }
}
