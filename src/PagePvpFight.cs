/*
 * Drives the pre-battle PVP screen and starts the match. It fills the shared PagePvpFightContext
 * with both sides' fight values, levels and five-slot teams. Awake registers this page on
 * MainPageMgr's context so the context's click handlers reach it, and subscribes to the
 * power-reduce message. RefreshTeam runs when the page is brought in and when a page opened over
 * it closes, so the lineup shows edits made on the team pages. OnClickFight checks that a team is
 * set and sets the game type on GameControl. It then either loads the level at once for friend PVP
 * or runs WaitForLoad, which sends the server request and loads the level only after the message
 * flips isPvpReducePowerSuccess.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PagePvpFight : TweenPage
{
    /// <summary>
    /// Uid of the opponent, used to read their roles, fight value and experience, and sent as tuid
    /// in the fight request.
    /// </summary>
    public string enemyUid;
    private PagePvpFightContext Context;
    /// <summary>
    /// Set by the PvpReducePowerSuccess message and polled by WaitForLoad. It is reset at the start
    /// of each WaitForLoad so a true left from an earlier fight does not skip the wait.
    /// </summary>
    private bool isPvpReducePowerSuccess;
    /// <summary>
    /// Selects which stored lineup is shown and checked. Its enum name is also used as the position
    /// column in enemy role rows, see GetPosData.
    /// </summary>
    public PosType posType;
    public GameType gameType;
    /// <summary>
    /// Sent as the type field for GuildProtoss fights, where the value "1" also adds logId to the
    /// request.
    /// </summary>
    public string ProtossType = string.Empty;
    protected override void Awake()
    {
        base.Awake();
        // The context comes from MainPageMgr rather than being created here. Registering this page
        // on the same context lets PagePvpFightContext forward clicks to it.
        this.Context = MonoSingleton<MainPageMgr>.instance.Context.pagePvpFightCtx;
        MonoSingleton<MainPageMgr>.instance.Context.pagePvpFight = this;
        Messenger.AddListener("PvpReducePowerSuccess", new Action(this.PvpReducePowerSuccess));
    }
    private void OnDestroy()
    {
        // A delegate built from the same instance and method equals the one added in Awake, so
        // this removal matches that registration.
        Messenger.RemoveListener("PvpReducePowerSuccess", new Action(this.PvpReducePowerSuccess));
    }
    private void Start()
    {
    }
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        this.RefreshTeam();
    }
    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        // Leaving the page while the tutorial's last step is pvp_5 sends the tutorial its next
        // event.
        if (MonoSingleton<TeachManager>.instance.lastStepId == "pvp_5")
        {
            MonoSingleton<TeachManager>.instance.ReceiveEvent("pvpStore_1");
        }
    }
    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);
        // Refresh after a higher page closes, because the team pages opened by OnClickSetTeam can
        // change the lineup.
        this.RefreshTeam();
    }
    /// <summary>
    /// Rebuilds both team lists from scratch. Each side gets exactly five entries, one per position
    /// 1 to 5 in order. Empty positions still get an entry with IsShow false and IsEmpty true, so
    /// slots keep their places.
    /// </summary>
    private void RefreshTeam()
    {
        this.Context.MyFightVal = DataSingleton<RoleMgr>.instance.GetUserFightVal(this.posType).ToString() + string.Empty;
        this.Context.EnemyFightVal = DataSingleton<RoleMgr>.instance.GetPvpFightVal(this.enemyUid).ToString() + string.Empty;
        this.Context.MyLevel = DataSingleton<UserMgr>.instance.GetLevel().ToString();
        // The enemy's stored exp is parsed and converted to a level. int.Parse throws if the
        // stored value is not a valid integer, which aborts the whole refresh.
        int usrLv = int.Parse(DataSingleton<PvpUserMgr>.instance._GetValueByPropertyName(this.enemyUid, UserKey.exp.ToString()));
        this.Context.EnemyLevel = DataSingleton<ExpMgr>.instance.GetLevelByExp(usrLv, ExpKey.userExp).ToString();
        // Clearing first keeps repeated refreshes from appending a second set of slots.
        this.Context.MyTeam.Clear();
        for (int i = 0; i < 5; i++)
        {
            // Positions are 1-based while the loop index is 0-based, hence i + 1.
            string id = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i + 1, UserRolesKey.id.ToString(), this.posType);
            FightItemContext fightItemCtx = new FightItemContext();
            if (!string.IsNullOrEmpty(id))
            {
                fightItemCtx.IsShow = true;
                // The second argument is false for the player's own heroes and true for enemy
                // heroes.
                fightItemCtx.SetHeroInfo(id, false);
            }
            else
            {
                fightItemCtx.IsShow = false;
                fightItemCtx.IsEmpty = true;
                // When empty, only the fifth slot (i == 4) gets a lock state. It is locked until
                // the mission whose id is the strikePos1OpenLv constant has been won, and while
                // locked it carries the localized lock text.
                if (i == 4)
                {
                    // The constant is cast to int and then joined to an empty string, so the
                    // mission lookup receives it as a string key.
                    int unblock = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos1OpenLv");
                    UserMissionInfo missionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo(unblock + string.Empty);
                    fightItemCtx.IsLockSuperise = !missionInfo.hasWin;
                    if (fightItemCtx.IsLockSuperise)
                    {
                        fightItemCtx.LockSuperise = DataSingleton<LocalizationMgr>.instance.GetValue("第二章解锁");
                    }
                }
                else
                {
                    if (i == 5)
                    {
                        int unblock2 = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos2OpenLv");
                        fightItemCtx.IsLockSuperise = (int.Parse(this.Context.MyLevel) < unblock2);
                        if (fightItemCtx.IsLockSuperise)
                        {
                            fightItemCtx.LockSuperise = DataSingleton<LocalizationMgr>.instance.GetValue("{0}级解锁", new object[]
							{
								unblock2
							});
                        }
                    }
                }
            }
            this.Context.MyTeam.Add(fightItemCtx);
        }
        this.Context.EnemyTeam.Clear();
        // The enemy loop mirrors the player's loop, but it reads positions from PvpUserRolesMgr
        // rows instead of UserRolesMgr.
        for (int j = 0; j < 5; j++)
        {
            Dictionary<string, string> posData = this.GetPosData(j + 1, this.enemyUid);
            string id2 = string.Empty;
            // A null result means no row holds that position, so id2 stays empty and the slot is
            // built as empty.
            if (posData != null)
            {
                // Indexing throws KeyNotFoundException if the matched row lacks the id key.
                id2 = posData[UserRolesKey.id + string.Empty];
            }
            FightItemContext fightItemCtx2 = new FightItemContext();
            if (!string.IsNullOrEmpty(id2))
            {
                fightItemCtx2.IsShow = true;
                fightItemCtx2.SetHeroInfo(id2, true);
            }
            else
            {
                fightItemCtx2.IsShow = false;
                fightItemCtx2.IsEmpty = true;
                // The enemy's fifth-slot lock is decided from the local user's mission record, the
                // same as for the player's own team.
                if (j == 4)
                {
                    int unblock3 = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos1OpenLv");
                    UserMissionInfo missionInfo2 = DataSingleton<UserMgr>.instance.GetMissionInfo(unblock3 + string.Empty);
                    fightItemCtx2.IsLockSuperise = !missionInfo2.hasWin;
                    if (fightItemCtx2.IsLockSuperise)
                    {
                        fightItemCtx2.LockSuperise = DataSingleton<LocalizationMgr>.instance.GetValue("第二章解锁");
                    }
                }
                else
                {
                    if (j == 5)
                    {
                        int unblock4 = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos2OpenLv");
                        fightItemCtx2.IsLockSuperise = (int.Parse(this.Context.EnemyLevel) < unblock4);
                        if (fightItemCtx2.IsLockSuperise)
                        {
                            fightItemCtx2.LockSuperise = DataSingleton<LocalizationMgr>.instance.GetValue("{0}级解锁", new object[]
							{
								unblock4
							});
                        }
                    }
                }
            }
            this.Context.EnemyTeam.Add(fightItemCtx2);
        }
    }
    /// <summary>
    /// Scans every PvpUserRolesMgr row for one with the given uid whose column named after posType
    /// equals pos. For example, posType attackPos and pos 2 match a row where dic["attackPos"] is
    /// "2". With several matches the last one enumerated wins, and with none the result is null.
    /// Rows scanned before a match must have the uid and position keys and a numeric position, or
    /// indexing or int.Parse throws.
    /// </summary>
    private Dictionary<string, string> GetPosData(int pos, string enemyUid)
    {
        Dictionary<string, string> result = null;
        foreach (Dictionary<string, string> dic in DataSingleton<PvpUserRolesMgr>.instance.IdDataDic.Values)
        {
            if (dic[UserRolesKey.uid + string.Empty] == enemyUid && int.Parse(dic[this.posType + string.Empty]) == pos)
            {
                result = dic;
            }
        }
        return result;
    }
    public void OnClickSetTeam()
    {
        // attackPos opens the hero change page, and every other PosType opens the PVP team page.
        if (this.posType == PosType.attackPos)
        {
            MonoSingleton<MainPageMgr>.instance.BringHeroChangePage(true, this.posType);
        }
        else
        {
            MonoSingleton<MainPageMgr>.instance.BringPvpTeamPage(true, this.posType, true);
        }
    }
    public void OnClickFight()
    {
        // A team counts as set if any of positions 1 to 3 holds a hero, and positions 4 and 5 are
        // not checked. If none does, a message box is shown and nothing else happens.
        bool result = true;
        for (int i = 1; i <= 3; i++)
        {
            string hid = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i, this.posType.ToString(), false);
            if (!string.IsNullOrEmpty(hid))
            {
                result = false;
                break;
            }
        }
        if (result)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("请先设置阵容"), null, "确定", true, true);
        }
        else
        {
            // Set before the game-type branch so the PVP and GuildProtoss paths carry this
            // opponent's uid into the level.
            MonoSingleton<GameControl>.instance.pvpUserId = this.enemyUid;
            if (this.gameType == GameType.PVP)
            {
                MonoSingleton<GameControl>.instance.gameType = GameType.PVP;
            }
            else
            {
                if (this.gameType == GameType.GuildProtoss)
                {
                    MonoSingleton<GameControl>.instance.gameType = GameType.GuildProtoss;
                }
                else
                {
                    if (this.gameType == GameType.Friend_Pvp)
                    {
                        MonoSingleton<GameControl>.instance.gameType = GameType.Friend_Pvp;
                        string hisUid = string.Empty;
                        // Friend PVP takes the opponent uid from the first key of PvpUserMgr's
                        // data instead of enemyUid. An empty dictionary makes pvpKeyList[0] throw
                        // ArgumentOutOfRangeException.
                        List<string> pvpKeyList = new List<string>(DataSingleton<PvpUserMgr>.instance.IdDataDic.Keys);
                        hisUid = pvpKeyList[0];
                        MonoSingleton<GameControl>.instance.pvpUserId = hisUid;
                        MonoSingleton<GameControl>.instance.sceneName = "Level_PVP";
                        MonoSingleton<GameControl>.instance.terrainName = "level_pvp1";
                        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("level_pvp1");
                        // Returning here skips WaitForLoad, so no server request is sent and no
                        // message is awaited.
                        return;
                    }
                }
            }
            // Any game type other than PVP, GuildProtoss and Friend_Pvp reaches here with
            // GameControl's game type left unchanged.
            base.StartCoroutine(this.WaitForLoad());
        }
    }
    /// <summary>
    /// Sends the fight request for PVP or GuildProtoss, then yields one frame at a time until
    /// PvpReducePowerSuccess sets the flag. Only then is the PVP level loaded. Other game types
    /// send nothing but still wait for the flag.
    /// </summary>
    private IEnumerator WaitForLoad()
    {
        this.isPvpReducePowerSuccess = false;
        Dictionary<string, object> httpReq = new Dictionary<string, object>();
        if (this.gameType == GameType.PVP)
        {
            httpReq.Add("tuid", this.enemyUid);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("2018", httpReq, true);
        }
        else
        {
            if (this.gameType == GameType.GuildProtoss)
            {
                // ProtossType is copied to GameControl as well as sent in the request.
                MonoSingleton<GameControl>.instance.ProtossType = this.ProtossType;
                httpReq.Add("tuid", this.enemyUid);
                httpReq.Add("type", this.ProtossType);
                if (this.ProtossType == "1")
                {
                    httpReq.Add("logId", MonoSingleton<GameControl>.instance.logId);
                }
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7227", httpReq, true);
            }
        }
        // There is no timeout. The loop waits until the message arrives or until the coroutine is
        // stopped, for example when this object is destroyed.
        while (!this.isPvpReducePowerSuccess)
        {
            yield return null;
        }
        // Scene and terrain names are set on GameControl before the asynchronous load begins.
        MonoSingleton<GameControl>.instance.sceneName = "Level_PVP";
        MonoSingleton<GameControl>.instance.terrainName = "level_pvp1";
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("level_pvp1");
        yield break;
    }
    private void PvpReducePowerSuccess()
    {
        this.isPvpReducePowerSuccess = true;
    }
}
