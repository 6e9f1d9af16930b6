/*
 * Sets up a battle scene when this singleton component wakes. It reads the game type from
 * GameControl, spawns the player's heroes, the enemy heroes and hidden reserve heroes at named
 * spawn points, registers halos and team talent skills, and for several PvE types assigns gold and
 * item drops to the recorded monsters in advance. Awake branches once on the game type, and
 * AddHeroIds runs first so that HeroIds, EnemyHeroIds and the remaining-hero counts are ready
 * before InitHalo and the per-mode init methods read them. Later waves come from coroutines:
 * light-battle and guild-teach heroes appear in timed batches after the fight starts, and god-PvP
 * rounds 2 and 3 replace both teams through InitGodPvpRound. Settlement values (GetAllObjects,
 * SettleMentObjects, old experience, gold and magic counts) are kept in public fields filled
 * during setup.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Most of its state is public and written during Awake; the hero slot fields, HeroIds and
/// EnemyHeroIds are written again on each god-PvP round and when the "S2C_AddObejct" message
/// arrives.
/// </summary>
public class InitPlayer : MonoSingleton<InitPlayer>
{

    /// <summary>
    /// Assigned as the CoinsObject of each monster that receives a gold share in
    /// DistributionGoldCoinAndEquipment, and used as the coin drop model in Hide, Guard and Run
    /// levels.
    /// </summary>
    public GameObject GoldCoinsPrefab;
    /// <summary>
    /// Drop model for a monster carrying a grouped item whose id Tools.GetDataIdType does not
    /// classify as DataIdType.Equip; NEquipmentPrefab below is used when it does, and it is also
    /// the single equipment model in Hide, Guard and Run levels.
    /// </summary>
    public GameObject EquipmentPrefab;
    public GameObject NEquipmentPrefab;
    public GameObject NEquipmentPrefab03;
    public GameObject NEquipmentPrefab04;
    public GameObject NEquipmentPrefab05;
    public GameObject CreateAssistHeroEffect;

    /// <summary>
    /// The effect prefabs and sounds in this block are not set in the Inspector; Awake loads each
    /// one through ResourceManager after the heroes have been spawned.
    /// </summary>
    [HideInInspector]
    public GameObject GoldCoinsEffect;
    [HideInInspector]
    public GameObject EquipmentEffect;
    [HideInInspector]
    public GameObject MagicPowerEffect;
    [HideInInspector]
    public AudioClip MagicPowerSound;
    [HideInInspector]
    public GameObject MagicPowerHit;
    [HideInInspector]
    public ChangePosition changePosition;

    /// <summary>
    /// Init, HideInit and the PvP player init methods only read hero ids and spawn heroes when this
    /// is 1; with any other value the player fields stay null and the camera orbit gets a null
    /// target.
    /// </summary>
    public int LevelNumber = 1;
    /// <summary>
    /// Init, HideInit and the two PvP player init methods set this back to true, so an Inspector
    /// value of false does not survive their runs.
    /// </summary>
    public bool SaveDatas = true;
    public int Formation = 1;

    /// <summary>
    /// Holds the fight's item rewards under the key "items": a map from item id to count as a
    /// string, built by DistributionGoldCoinAndEquipment or replaced by InitActivity1Rewards.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, object> GetAllObjects = new Dictionary<string, object>();
    /// <summary>
    /// Settlement values by name: "dropGold" and "magicstone" as ints, "userExp" and "heroExp" as
    /// strings, and "dropItem0", "dropItem1" and so on as "id|count". Dictionary.Add is used, so
    /// filling it twice in one fight throws on the repeated key.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, object> SettleMentObjects = new Dictionary<string, object>();
    /// <summary>
    /// Both summon skill data lists are emptied at the start of each god-PvP round in
    /// InitGodPvpRound.
    /// </summary>
    [HideInInspector]
    public List<SummonSkillData> PlayerSummonSkillData = new List<SummonSkillData>();
    [HideInInspector]
    public List<SummonSkillData> MonsterSummonSkillData = new List<SummonSkillData>();
    /// <summary>
    /// AI components of the player's hidden slot 4 and 5 heroes, added by
    /// InitPvpSurpriseStrikePlayer; superiseEnemys below holds the opponent's counterparts from
    /// InitPvpSupriseStrikeEnemys.
    /// </summary>
    public List<AI> superisePlayers = new List<AI>();
    public List<AI> superiseEnemys = new List<AI>();

    /// <summary>
    /// Objects for the up to three controlled heroes; each player init path resets them to null
    /// before spawning, and the one with position code 1 becomes the camera's orbit target.
    /// </summary>
    private GameObject player1;
    private GameObject player2;
    private GameObject player3;

    /// <summary>
    /// Set by the god-PvP enemy team methods in spawn order and overwritten each round.
    /// </summary>
    private GameObject enemy1;
    private GameObject enemy2;
    private GameObject enemy3;

    /// <summary>
    /// Hero ids for the three player slots. Init, HideInit and the PvP player methods only write a
    /// slot while it is still empty, so ids fill in order and a value already present is kept.
    /// </summary>
    [HideInInspector]
    public string id1;
    [HideInInspector]
    public string id2;
    [HideInInspector]
    public string id3;

    /// <summary>
    /// Experience snapshots for the heroes at position codes 1 to 5, filled by GetHeroOldExp one
    /// second into the fight and, in PvP, by InitPvpPlayer or InitGuildPvpPlayer as each id is
    /// picked; an empty or unparseable value becomes 0 in the TryParse paths.
    /// </summary>
    [HideInInspector]
    public float Player1OldExp;
    [HideInInspector]
    public float Player2OldExp;
    [HideInInspector]
    public float Player3OldExp;
    [HideInInspector]
    public float Player4OldExp;
    [HideInInspector]
    public float Player5OldExp;

    /// <summary>
    /// User experience read at init time; a failed parse leaves 0.
    /// </summary>
    [HideInInspector]
    public float UserOldExp;

    /// <summary>
    /// OldGoldCoin and OldMagicPower come from UserMgr's gold and spar values in Awake;
    /// int.TryParse leaves 0 when the stored value is absent or not a number.
    /// </summary>
    [HideInInspector]
    public int OldGoldCoin;
    [HideInInspector]
    public int OldMagicPower;
    [HideInInspector]
    LevelManager lm;
    [HideInInspector]
    UserRolesMgr Urm;

    /// <summary>
    /// Lets Update take the old-experience snapshot exactly once; it is cleared right after
    /// GetHeroOldExp runs.
    /// </summary>
    private bool OpenGetOldExp = true;

    //guildboss
    [HideInInspector]
    public List<string> HeroIds = new List<string>();
    /// <summary>
    /// Together with HeroIds just above, these hold the hero ids AddHeroIds collects for modes
    /// whose teams do not come from the normal position slots. The god-PvP team methods clear and
    /// refill them each round, and InitHalo reads their first three entries for New_Pvp and the
    /// Lord modes.
    /// </summary>
    public List<string> EnemyHeroIds = new List<string>();
    [HideInInspector]
    public int OldGuildBossHp;
    [HideInInspector]
    public List<string> PlayerSecondAwake = new List<string>();
    [HideInInspector]
    public List<string> InitPlayerSecondAwake = new List<string>();
    [HideInInspector]
    public List<string> MonsterSecondAwake = new List<string>();
    /// <summary>
    /// Hunt slot numbers (1 to 3) that held a hero in Monster_Hunting, in the same order as the ids
    /// added to HeroIds.
    /// </summary>
    [HideInInspector]
    public List<int> cropsList = new List<int>();

    /// <summary>
    /// Parsed as a float from UserMgr's current normal mission in Awake; float.Parse throws if that
    /// value is empty or not numeric.
    /// </summary>
    [HideInInspector]
    public float missionId = 1;

    /// <summary>
    /// Seconds of running fight time counted by Update; it keeps growing after the one-second
    /// experience snapshot.
    /// </summary>
    [HideInInspector]
    public float TempTime = 0f;

    [HideInInspector]
    public AudioClip GoldCoinDropSound;

    [HideInInspector]
    public GameObject GuildPostEffect;

    [HideInInspector]
    public AudioClip GameSuccessSound;
    [HideInInspector]
    public AudioClip GameFailSound;
    [HideInInspector]
    public AudioClip GameGetStarSound;
    [HideInInspector]
    public AudioClip GameStartSound;
    [HideInInspector]
    public AudioClip SettlementSuccessSound;
    [HideInInspector]
    public AudioClip SettleMentFailSound;

    /// <summary>
    /// Scene instance of the summon skill model prefab, created on the first InitSummonerSkill call
    /// and kept for later calls such as each god-PvP round.
    /// </summary>
    private GameObject SummonerSkillP;

    /// <summary>
    /// Ids of the player's reserve heroes on defpos slots 4 and 5, filled by
    /// InitPvpSurpriseStrikePlayer.
    /// </summary>
    string id4 = string.Empty;
    string id5 = string.Empty;

    /// <summary>
    /// Zero-based index of the last entry Init took from HeroIds (DieHeroPos) or InitGodPvpEnemy
    /// took from EnemyHeroIds (DieEnemyPos); AddHeroIds sets DieHeroPos to -1 when an assist PvE
    /// fight has any hero.
    /// </summary>
    [HideInInspector]
    public int DieHeroPos = 0;
    [HideInInspector]
    public int DieEnemyPos = 0;

    /// <summary>
    /// Counts of heroes not yet on the field. AddHeroIds sets the starting totals per mode, each
    /// hero that Init, HideInit or InitGodPvpEnemy takes subtracts one, and god-PvP rounds subtract
    /// a whole team's size.
    /// </summary>
    [HideInInspector]
    public int RemainPlayerCount = 0;
    [HideInInspector]
    public int RemainEnemyCount = 0;

    /// <summary>
    /// The player's reserve slot 4 and 5 heroes, spawned inactive.
    /// </summary>
    private GameObject SuperisePlayer1;
    private GameObject SuperisePlayer2;

    /// <summary>
    /// Total item units rolled by DistributionGoldCoinAndEquipment; curentEquipIDs holds one id per
    /// unit, so after rolling EquipNumber equals its Count.
    /// </summary>
    private int EquipNumber;
    private List<int> curentEquipIDs = new List<int>();
    private List<int> currentEquipNumber = new List<int>();

    /// <summary>
    /// 协同等待时间
    /// </summary>
    private WaitForSeconds wait = new WaitForSeconds(0.5f);

    /// <summary>
    /// Runs all scene setup in a fixed order: hero id lists, halos, the mode-specific spawning,
    /// LevelManager's role refresh, effect loading, talents and the summon skill model. The
    /// listener added at the end is removed in OnDestroy.
    /// </summary>
    void Awake()
    {
        lm = LevelManager.instance;
        Urm = UserRolesMgr.instance;
        // Must run before InitHalo and the init branches, which read HeroIds, EnemyHeroIds and the
        // remaining counts it sets.
        AddHeroIds();
        InitHalo();
        // float.Parse throws when the mission string is empty or not a number, so Awake needs a
        // current mission to exist.
        missionId = float.Parse(UserMgr.instance.DropGetCurrentMission(MissionType.Normal));
        int.TryParse(UserMgr.instance.GetValue(UserKey.gold.ToString()), out OldGoldCoin);
        int.TryParse(UserMgr.instance.GetValue(UserKey.spar.ToString()), out OldMagicPower);
        // Must be assigned before the spawn branches below, whose player init methods set
        // CurrentState and call SetNavAvoidancePriority on it.
        changePosition = ChangePosition.instance;

        string missionID = UserMgr.instance.GetCurrentMission(MissionType.Normal);

        // PVP, GuildProtoss, Friend_Pvp and WorldBossUserRob share one pattern: visible player
        // heroes, hidden reserve heroes, then the same two steps for the opponent. All of them
        // except Friend_Pvp also call SetHeroCareer(true) on the opponent's talent state.
        if (GameControl.instance.gameType == GameType.PVP)
        {
            InitPvpPlayer();
            InitPvpSurpriseStrikePlayer();
            InitPvpEnemys(GameControl.instance.gameType);
            InitPvpSupriseStrikeEnemys(GameControl.instance.gameType);
            PvpUserMgr.instance.talentStateDic[GameControl.instance.pvpUserId].SetHeroCareer(true);
        }
        else if (GameControl.instance.gameType == GameType.GuildProtoss)
        {
            InitPvpPlayer();
            InitPvpSurpriseStrikePlayer();
            InitPvpEnemys(GameType.GuildProtoss);
            InitPvpSupriseStrikeEnemys(GameType.GuildProtoss);
            PvpUserMgr.instance.talentStateDic[GameControl.instance.pvpUserId].SetHeroCareer(true);
        }
        else
        {
            // Every other mode goes through this chain; Init spawns the player's heroes, and the
            // extra call in some branches adds the enemy side or helper waves. A game type that
            // matches no branch spawns nothing here.
            if (GameControl.instance.gameType == GameType.Level)
            {
                Init();
            }
            else if (GameControl.instance.gameType == GameType.Hide)
            {
                HideInit();
            }
            else if (GameControl.instance.gameType == GameType.Guard)
            {
                Init();
            }
            else if (GameControl.instance.gameType == GameType.Run)
            {
                HideInit();
            }
            else if (GameControl.instance.gameType == GameType.Activity || GameControl.instance.gameType == GameType.Activity1)
            {
                // This one activity id is spawned like a Hide level with a single controlled hero;
                // every other activity uses Init.
                if (GameControl.instance.ActivityId == "80200")
                {
                    HideInit();
                }
                else
                {
                    Init();
                }
            }
            else if (GameControl.instance.gameType == GameType.Midas_Pve)
            {
                Init();
            }
            else if (GameControl.instance.gameType == GameType.Midas_Pvp)
            {
                // Midas_Pvp spawns the opponent with the PvP enemy method, which takes spawn slot
                // names from the stored pos field in this mode (see InitPvpEnemys).
                Init();
                InitPvpEnemys(GameControl.instance.gameType);
            }
            else if (GameControl.instance.gameType == GameType.Lord_Pve)
            {
                Init();
                InitGodPvpEnemy();
            }
            else if (GameControl.instance.gameType == GameType.Lord_Pvp)
            {
                Init();
                InitGodPvpEnemy();
            }
            else if (GameControl.instance.gameType == GameType.Monster_Hunting)
            {
                Init();
            }
            else if (GameControl.instance.gameType == GameType.GuildBoss)
            {
                // GuildBoss also copies the guild dungeon cid into GameControl.Fb.
                Init();
                GameControl.instance.Fb = DataSingleton<Guild_fbMgr>.instance.GetValue(Guild_fbKey.cid);
            }
            else if (GameControl.instance.gameType == GameType.Teach)
            {
                Init();
            }
            else if (GameControl.instance.gameType == GameType.Teach_Guild)
            {
                Init();
                InitTeachGuildPlayer();
            }
            else if (GameControl.instance.gameType == GameType.LightFight)
            {                
                // SetDataToLightBattle must run before InitLightBattlePlayer, because the spawning
                // reads the ordered user list it builds in LightFightStatistics.
                Init();
                SetDataToLightBattle();
                InitLightBattlePlayer();
            }
            else if (GameControl.instance.gameType == GameType.New_Pvp)
            {
                // New_Pvp spawns only team 1 of each side here; InitGodPvpRound brings in teams 2
                // and 3.
                LevelManager.instance.IsGodPvpRound1 = true;
                InitGodPvpPlayerTeam1();
                InitGodPvpEnemyTeam1();
                PvpUserMgr.instance.talentStateDic[GameControl.instance.pvpUserId].SetHeroCareer(true);
            }
            else if (GameControl.instance.gameType == GameType.RobShip)
            {
                Init();
                InitGodPvpEnemy();
            }
            else if (GameControl.instance.gameType == GameType.Friend_Pvp)
            {
                InitPvpPlayer();
                InitPvpSurpriseStrikePlayer();
                InitPvpEnemys(GameControl.instance.gameType);
                InitPvpSupriseStrikeEnemys(GameControl.instance.gameType);
            }
            else if (GameControl.instance.gameType == GameType.Climb_Tower)
            {
                Init();
            }
            else if (GameControl.instance.gameType == GameType.WorldBoss)
            {
                Init();
            }
            else if (GameControl.instance.gameType == GameType.WorldBossUserRob)
            {
                InitPvpPlayer();
                InitPvpSurpriseStrikePlayer();
                InitPvpEnemys(GameControl.instance.gameType);
                InitPvpSupriseStrikeEnemys(GameControl.instance.gameType);
                PvpUserMgr.instance.talentStateDic[GameControl.instance.pvpUserId].SetHeroCareer(true);
            }

            // Drops are assigned only for modes outside this list; in this branch that leaves
            // Level, Hide, Guard, Run, Activity and Activity1, plus any game type matching no
            // branch above. The modes handled before this else never reach it.
            if (GameControl.instance.gameType != GameType.Midas_Pve && GameControl.instance.gameType != GameType.Midas_Pvp
                && GameControl.instance.gameType != GameType.Friend_Pvp && GameControl.instance.gameType != GameType.Monster_Hunting && GameControl.instance.gameType != GameType.GuildBoss && GameControl.instance.gameType != GameType.RobShip
                && GameControl.instance.gameType != GameType.Teach && GameControl.instance.gameType != GameType.Lord_Pve && GameControl.instance.gameType != GameType.Lord_Pvp
                && GameControl.instance.gameType != GameType.New_Pvp && GameControl.instance.gameType != GameType.Teach_Guild && GameControl.instance.gameType != GameType.Climb_Tower
                && GameControl.instance.gameType != GameType.WorldBoss && GameControl.instance.gameType != GameType.Guild_Pvp && GameControl.instance.gameType != GameType.LightFight && GameControl.instance.gameType != GameType.WorldBossUserRob)
            {
                DistributionGoldCoinAndEquipment();
            }

        }

        // Called after every spawn branch so LevelManager sees the heroes created above.
        LevelManager.instance.RefreshRoles();

        // These fields are still null while the heroes above are being created.
        GuildPostEffect = ResourceManager.instance.Load("Prefabs/e_movetarget", typeof(GameObject)) as GameObject;
        GoldCoinsEffect = ResourceManager.instance.Load("Prefabs/drop_gold02", typeof(GameObject)) as GameObject;
        EquipmentEffect = ResourceManager.instance.Load("Prefabs/drop_chest02", typeof(GameObject)) as GameObject;
        MagicPowerEffect = ResourceManager.instance.Load("Prefabs/drop_magicpower01", typeof(GameObject)) as GameObject;
        MagicPowerHit = ResourceManager.instance.Load("Prefabs/drop_magicpower02", typeof(GameObject)) as GameObject;
        MagicPowerSound = ResourceManager.instance.Load("Sound/sound_magicpower", typeof(AudioClip), false, true) as AudioClip;
        GoldCoinDropSound = ResourceManager.instance.Load("Sound/GoldCoinDrop", typeof(AudioClip), false, true) as AudioClip;
        GameGetStarSound = ResourceManager.instance.Load("Sound/Sound_getStar", typeof(AudioClip), false, true) as AudioClip;
        GameSuccessSound = ResourceManager.instance.Load("Sound/Sound_taskComplete", typeof(AudioClip), false, true) as AudioClip;
        GameFailSound = ResourceManager.instance.Load("Sound/Sound_taskFail", typeof(AudioClip), false, true) as AudioClip;
        GameStartSound = ResourceManager.instance.Load("Sound/Sound_taskStart", typeof(AudioClip), false, true) as AudioClip;
        SettlementSuccessSound = ResourceManager.instance.Load("Sound/Sound_gameSuccess", typeof(AudioClip), false, true) as AudioClip;
        SettleMentFailSound = ResourceManager.instance.Load("Sound/Sound_gameFail", typeof(AudioClip), false, true) as AudioClip;
        // Teach fights skip the player's talent career setting and do not get the SoulChainManager
        // and TalentBXFF components.
        if (GameControl.instance.gameType != GameType.Teach)
        {
            if (UserMgr.instance.talentState != null)
            {
                UserMgr.instance.talentState.SetHeroCareer(false);
            }

            gameObject.AddComponent<SoulChainManager>();
            gameObject.AddComponent<TalentBXFF>();
        }
        // Rebuilds the ready summon skill lists for both sides from their talents; InitGodPvpRound
        // calls it again each round.
        InitSummonerSkill();
        // The handler re-runs halo setup and spawns the guild PvP teams each time that message
        // arrives; OnDestroy removes the same handler.
        Messenger.AddListener("S2C_AddObejct", AddObject);
    }
    /// <summary>
    /// Removes the handler Awake registered, so a destroyed instance is not called when the message
    /// is broadcast later.
    /// </summary>
    void OnDestroy()
    {
        Messenger.RemoveListener("S2C_AddObejct", AddObject);
    }

    /// <summary>
    /// Builds the six-user light battle line-up in LightFightStatistics.users. Every known PvP user
    /// plus the local user is sorted by pvpSword, split into two sides by sorted index, given spawn
    /// positions and up to three heroes each, then ordered local user first, allies next and
    /// opponents last, and finally passed to SortUser. SortUser reads six entries, so six users
    /// must be known.
    /// </summary>
    void SetDataToLightBattle()
    {
        string myUid = UserMgr.instance.GetValue(UserKey.uid.ToString());
        List<LightFightUserModel> allUsers = new List<LightFightUserModel>();
        Dictionary<string, Dictionary<string, string>> dic = PvpUserMgr.instance.IdDataDic;
        List<Dictionary<string, string>> userList = new List<Dictionary<string, string>>();

        //自己信息要先添加进去，不然有可能存在myUserData拿到的数据可能因为pvpUserData刷新导致数据变化导致索引变化的问题
        Dictionary<string, string> myUserDic = new Dictionary<string, string>();
        // The local user's data is copied as strings and added to PvpUserMgr.IdDataDic itself when
        // its uid is not yet a key, so the shared dictionary keeps that entry afterwards.
        Dictionary<string, object> myUserData = PvpUserMgr.instance.myUserData as Dictionary<string, object>;
        foreach (KeyValuePair<string, object> values in myUserData)
        {
            if (!myUserDic.ContainsKey(values.Key.ToString()))
            {
                myUserDic.Add(values.Key, values.Value.ToString());
            }
        }
        if (myUserDic.ContainsKey("uid") && !dic.ContainsKey(myUserDic["uid"]))
        {
            dic.Add(myUserDic["uid"], myUserDic);
        }

        foreach (string uid in dic.Keys)
        {
            userList.Add(dic[uid]);
        }

        // Descending pvpSword order puts the strongest user at index 0. Indices 0, 3 and 4 form
        // one side and 1, 2 and 5 the other, so one side holds the 1st, 4th and 5th strongest and
        // the other the 2nd, 3rd and 6th.
        userList.Sort(LightBattleHeroSortCompareByFight);
        int selfIndex = FindPosInUsers(userList, myUid);
        bool isSelfAndP1 = false;//自己是否和对手在同一队
        // True when the local user lands on the 0/3/4 side; that side then becomes the player
        // side.
        if(selfIndex == 0 || selfIndex == 3 || selfIndex == 4)
        {
            isSelfAndP1 = true;
        }

        // Allies other than the local user take spawn positions 1 and 2 in sorted order and
        // opponents take 3, 4 and 5; the local user's userPos is not assigned here. Example with
        // the local user at sorted index 1: index 0 gets 3, index 2 gets 1, index 3 gets 4, index
        // 4 gets 5 and index 5 gets 2.
        List<int> Patch1Pos = new List<int>() { 1, 2 };
        List<int> Patch2Pos = new List<int>() { 3, 4, 5 };
        int loopCount = 3;
        for (int i = 0; i < userList.Count; i++)
        {
            LightFightUserModel user = new LightFightUserModel();
            user.userID = userList[i]["uid"];
            user.UserName = userList[i]["nickname"];
            if (i == 0 || i == 3 || i == 4)
            {
                user.IsPlayer = isSelfAndP1;
                if (isSelfAndP1)
                {
                    if(user.userID != myUid)
                    {
                        user.userPos = Patch1Pos[0];
                        Patch1Pos.RemoveAt(0);
                    }                    
                }
                else
                {
                    user.userPos = Patch2Pos[0];
                    Patch2Pos.RemoveAt(0);
                }
            }
            else
            {
                if(!isSelfAndP1)
                {
                    if(user.userID != myUid)
                    {
                        user.userPos = Patch1Pos[0];
                        Patch1Pos.RemoveAt(0);
                    }
                }
                else
                {
                    user.userPos = Patch2Pos[0];
                    Patch2Pos.RemoveAt(0);
                }
                user.IsPlayer = !isSelfAndP1;
            }

            // Other users get their first three heroes from PvpUserRolesMgr, with pos 1 to 3 by
            // list order; the local user's heroes come from its own slots in the else branch.
            if (selfIndex != i)
            {
                List<RoleModel> heroes = DataSingleton<PvpUserRolesMgr>.instance.GetHeroRoleInfo(user.userID);
                loopCount = heroes.Count > 3 ? 3 : heroes.Count;
                for (int j = 0; j < loopCount; j++)
                {
                    LightFightAIModel heroModel = new LightFightAIModel();
                    heroModel.belongUserID = user.userID;
                    heroModel.heroID = heroes[j].id;
                    heroModel.pos = j + 1;
                    user.heros.Add(heroModel);
                }
            }
            else
            {
                //自己
                int index = 1;
                // Reads the local user's slots 1 to 3 and skips empty ones, so HeroName counts
                // only filled slots while pos keeps the slot number. Example: slots 1 and 3 filled
                // give Player1 at pos 1 and Player2 at pos 3.
                for (int k = 1; k <= 3; k++)
                {
                    Dictionary<string, string> data = DataSingleton<UserRolesMgr>.instance.GetValuesByPos(k, PosType.pos);
                    if (data != null)
                    {
                        LightFightAIModel heroModel = new LightFightAIModel();
                        heroModel.belongUserID = data[UserRolesKey.uid.ToString()].ToString();
                        heroModel.heroID = data[UserRolesKey.id.ToString()].ToString();
                        heroModel.HeroName = "Player" + index;
                        heroModel.pos = k;
                        index++;
                        user.heros.Add(heroModel);
                    }
                }
            }
            allUsers.Add(user);
        }

        //对战双方上阵自己的默认排和左右顺序
        for (int i = 0; i < allUsers.Count; i++)
        {
            // The local user is appended to LightFightStatistics.users first; entries are only
            // appended here, and SortUser later clears and refills that list.
            if (allUsers[i].userID == myUid)
            {
                MonoSingleton<LightFightStatistics>.instance.users.Add(allUsers[i]);
                allUsers.RemoveAt(i);
                Debug.Log("自己位置：" + i);
                break;
            }
        }
        Debug.Log("剩余:" + allUsers.Count);
        // Walking backwards lets RemoveAt run without skipping entries and adds the allies in
        // reverse sorted order. In the example above the final order is: local user, index 5,
        // index 2, then the opponents at indices 0, 3 and 4.
        for (int i = allUsers.Count - 1; i >= 0; i--)
        {
            if (allUsers[i].userID != myUid)
            {
                if (allUsers[i].IsPlayer)
                {
                    MonoSingleton<LightFightStatistics>.instance.users.Add(allUsers[i]);
                    allUsers.RemoveAt(i);
                }
            }
        }
        Debug.Log("剩余:" + allUsers.Count);
        for (int i = 0; i < allUsers.Count; i++)
        {
            MonoSingleton<LightFightStatistics>.instance.users.Add(allUsers[i]);
        }
        // Every user starts with the same integral, the param1 value stored under key "3" in
        // BattleObtainMgr; int.Parse throws if it is empty.
        string currentIntegral = DataSingleton<BattleObtainMgr>.instance._GetValueByPropertyName("3", BattleObtainKey.param1);
        for (int i = 0; i < MonoSingleton<LightFightStatistics>.instance.users.Count; i++)
        {
            MonoSingleton<LightFightStatistics>.instance.users[i].currentIntegral = int.Parse(currentIntegral);
        }
        SortUser(MonoSingleton<LightFightStatistics>.instance.users, myUid);
    }

    //base 0:playeruser 1-5:enemyuser
    void SortUser(List<LightFightUserModel> users,string myUid)
    {
        //先根据战力从高到低排序
        List<LightFightUserModel> users_P1 = new List<LightFightUserModel>();//偶数,左边
        List<LightFightUserModel> users_P2 = new List<LightFightUserModel>();//奇数右边
        // Treats the first three entries as the player side and the next three as opponents, and
        // sorts each side by fightCount from highest to lowest. The local user is then moved to
        // index 0 of its side by swapping, and the same swap is applied on the opponent side so
        // paired indices stay matched. Example: if the local user sorts to index 2, entries 0 and
        // 2 trade places on both sides. The list is rebuilt as side one followed by side two,
        // which CreateLightBattleHero addresses by index 0 to 5.
        for (int i = 0; i < 3; i++)
        {
            users_P1.Add(users[i]);
        }

        users_P1.Sort(LightBattleModelSortCompareByFight);
        for (int i = 3; i < 6; i++)
        {
            users_P2.Add(users[i]);
        }

        users_P2.Sort(LightBattleModelSortCompareByFight);
        //玩家是要放在中间（偶数、左侧）
        int selfIndex = 0;//自己的索引 0-2
        // If the local user is not found, selfIndex stays 0 and no swap happens.
        for (int i = 0; i < users_P1.Count; i++)
        {
            if (users_P1[i].userID == myUid)
            {
                selfIndex = i;
                break;
            }
        }
        if(selfIndex == 1)
        {
            ChangePos(users_P1[1], users_P1[0]);
            ChangePos(users_P2[1], users_P2[0]);
        }
        else if (selfIndex == 2)
        {
            ChangePos(users_P1[2], users_P1[0]);
            ChangePos(users_P2[2], users_P2[0]);
        }
        users.Clear();
        users.AddRange(users_P1);
        users.AddRange(users_P2);
    }
    /// <summary>
    /// Swaps the data of two models through a temporary copy instead of swapping list entries, so
    /// both objects stay in their list positions while their contents trade places.
    /// </summary>
    void ChangePos(LightFightUserModel f1,LightFightUserModel f2)
    {
        LightFightUserModel model = new LightFightUserModel();
        model.Copy(f1);
        f1.Copy(f2);
        f2.Copy(model);
    }

    /// <summary>
    /// Comparison for List.Sort that orders models by fightCount from highest to lowest; equal
    /// counts return 0, and List.Sort does not keep the earlier order of equal entries.
    /// </summary>
    int LightBattleModelSortCompareByFight(LightFightUserModel m1, LightFightUserModel m2)
    {
        if (m1.fightCount > m2.fightCount)
        {
            return -1;
        }
        else if (m1.fightCount < m2.fightCount)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Same descending order for raw user dictionaries, using the integer value of "pvpSword"; the
    /// lookup or int.Parse throws if a user has no numeric value there.
    /// </summary>
    int LightBattleHeroSortCompareByFight(Dictionary<string, string> r1, Dictionary<string, string> r2)
    {
        if (int.Parse(r1["pvpSword"]) > int.Parse(r2["pvpSword"]))
        {
            return -1;
        }
        else if (int.Parse(r1["pvpSword"]) < int.Parse(r2["pvpSword"]))
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Linear search for a uid in the sorted list. When it is absent it logs and returns 5, and
    /// SetDataToLightBattle then handles the entry at index 5 as its own.
    /// </summary>
    int FindPosInUsers(List<Dictionary<string, string>> users, string uid)
    {
        for (int i = 0; i < users.Count; i++)
        {
            if (users[i]["uid"] == uid)
            {
                return i;
            }
        }
        Debug.Log("没有找到自己");
        return 5;
    }

    /// <summary>
    /// Resets and refills ReleaseSummonSkill's ready skill lists for both sides from their talent
    /// team skills. Each talent's cid is looked up in TalentSkillMgr, and its last character, read
    /// as a digit, picks the skill type in SetTeamSkill; for example a cid ending in 4 adds
    /// lightning. If ReleaseSummonSkill does not exist nothing is cleared or added, and enemy
    /// skills are only read when GameControl.pvpUserId is set.
    /// </summary>
    void InitSummonerSkill()
    {
        if (SummonerSkillP == null)
        {
            // The prefab is loaded, instantiated and its asset bundle unloaded once;
            // SummonerSkillP then holds the scene instance, so later calls skip this block.
            SummonerSkillP = ResourceManager.instance.Load("Prefabs/SummonSkillModel", typeof(GameObject)) as GameObject;
            SummonerSkillP = (GameObject)Instantiate(SummonerSkillP);
            AssetBundleLoadMgr.instance.Unload("Prefabs/SummonSkillModel");
        }

        string userId = GameControl.instance.pvpUserId;

        List<string> PlayerTalentSkill = DataSingleton<UserMgr>.instance.GetTalentState(false, string.Empty).TalentTeanSkillList;
        List<string> EnemyTalentSkill = new List<string>();
        if (!string.IsNullOrEmpty(userId))
        {
            EnemyTalentSkill = DataSingleton<UserMgr>.instance.GetTalentState(true, userId).TalentTeanSkillList;
        }

        if (ReleaseSummonSkill.IsExist())
        {
            ReleaseSummonSkill.instance.ReadyMonsterSummonerSkill.Clear();
            ReleaseSummonSkill.instance.ReadyPlayerSummonerSkill.Clear();
            Debuger.Log("清空双方天赋技能释放情况");
            for (int i = 0; i < PlayerTalentSkill.Count; i++)
            {
                string index = PlayerTalentSkill[i];
                string cid = DataSingleton<TalentSkillMgr>.instance._GetValueByPropertyName(index, TalentSkillKey.cid.ToString());
                if (!string.IsNullOrEmpty(cid))
                {
                    // int.Parse throws if the last character is not a digit; digits outside 1 to 6
                    // reach no case in SetTeamSkill and add nothing.
                    int suoyin = int.Parse(cid.Substring(cid.Length - 1, 1));
                    SetTeamSkill(suoyin, true);
                }
            }

            if (!string.IsNullOrEmpty(userId))
            {
                for (int i = 0; i < EnemyTalentSkill.Count; i++)
                {
                    string index = EnemyTalentSkill[i];
                    string cid = DataSingleton<TalentSkillMgr>.instance._GetValueByPropertyName(index, TalentSkillKey.cid.ToString());
                    if (!string.IsNullOrEmpty(cid))
                    {
                        int suoyin = int.Parse(cid.Substring(cid.Length - 1, 1));
                        SetTeamSkill(suoyin, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps the digits 1 to 6 to the six summoner skill types and adds the type to the player's
    /// ready list when IsPlayer is true, otherwise to the monster side's list.
    /// </summary>
    private static void SetTeamSkill(int Index, bool IsPlayer)
    {
        switch (Index)
        {
            //Treatment  治疗类技能
            //inspire    激励类技能
            //guard      守卫类技能
            //lightning  闪电类技能
            //duwu       毒雾类技能
            //frozen     冰霜类技能
            case 1:
                if (IsPlayer)
                {
                    ReleaseSummonSkill.instance.ReadyPlayerSummonerSkill.Add(SummonerSkillType.treatment);
                }
                else
                {
                    ReleaseSummonSkill.instance.ReadyMonsterSummonerSkill.Add(SummonerSkillType.treatment);
                }
                break;
            case 2:
                if (IsPlayer)
                {
                    ReleaseSummonSkill.instance.ReadyPlayerSummonerSkill.Add(SummonerSkillType.inspire);
                }
                else
                {
                    ReleaseSummonSkill.instance.ReadyMonsterSummonerSkill.Add(SummonerSkillType.inspire);
                }
                break;
            case 3:
                if (IsPlayer)
                {
                    ReleaseSummonSkill.instance.ReadyPlayerSummonerSkill.Add(SummonerSkillType.guard);
                }
                else
                {
                    ReleaseSummonSkill.instance.ReadyMonsterSummonerSkill.Add(SummonerSkillType.guard);
                }
                break;
            case 4:
                if (IsPlayer)
                {
                    ReleaseSummonSkill.instance.ReadyPlayerSummonerSkill.Add(SummonerSkillType.lightning);
                }
                else
                {
                    ReleaseSummonSkill.instance.ReadyMonsterSummonerSkill.Add(SummonerSkillType.lightning);
                }
                break;
            case 5:
                if (IsPlayer)
                {
                    ReleaseSummonSkill.instance.ReadyPlayerSummonerSkill.Add(SummonerSkillType.duwu);
                }
                else
                {
                    ReleaseSummonSkill.instance.ReadyMonsterSummonerSkill.Add(SummonerSkillType.duwu);
                }
                break;
            case 6:
                if (IsPlayer)
                {
                    ReleaseSummonSkill.instance.ReadyPlayerSummonerSkill.Add(SummonerSkillType.frozen);
                }
                else
                {
                    ReleaseSummonSkill.instance.ReadyMonsterSummonerSkill.Add(SummonerSkillType.frozen);
                }
                break;
        }
    }

    /// <summary>
    /// Fills HeroIds and EnemyHeroIds and sets RemainPlayerCount and RemainEnemyCount for the modes
    /// whose line-ups do not come straight from Init's normal slots. Each block tests the game type
    /// on its own, so a mode can match one block plus the assist PvE block at the end. InitHalo
    /// reads these lists for New_Pvp and the Lord modes, and Init takes ids from them by index.
    /// </summary>
    private void AddHeroIds()
    {
        if (GameControl.instance.gameType == GameType.New_Pvp)
        {
            for (int i = 0; i < GameControl.instance.godPvpPlayerTeam1.Count; i++)
            {
                if (!string.IsNullOrEmpty(GameControl.instance.godPvpPlayerTeam1[i]))
                {
                    HeroIds.Add(GameControl.instance.godPvpPlayerTeam1[i]);
                }
            }
            for (int i = 0; i < GameControl.instance.godPvpEnemyTeam1.Count; i++)
            {
                if (!string.IsNullOrEmpty(GameControl.instance.godPvpEnemyTeam1[i]))
                {
                    EnemyHeroIds.Add(GameControl.instance.godPvpEnemyTeam1[i]);
                }
            }
            // Remaining counts use the full team list sizes, including the empty entries skipped
            // above; InitGodPvpRound subtracts the same Count values each round, so the two agree.
            // Example: three teams of three on each side give 9, then 6 after round 2 and 3 after
            // round 3.
            RemainEnemyCount = GameControl.instance.godPvpEnemyTeam1.Count + GameControl.instance.godPvpEnemyTeam2.Count + GameControl.instance.godPvpEnemyTeam3.Count;
            RemainPlayerCount = GameControl.instance.godPvpPlayerTeam1.Count + GameControl.instance.godPvpPlayerTeam2.Count + GameControl.instance.godPvpPlayerTeam3.Count;
            Debuger.Log("new Pvp Init RemainEnemy and Player : " + RemainEnemyCount + "   " + RemainPlayerCount);
        }
        if (GameControl.instance.gameType == GameType.RobShip)
        {
            for (int i = 0; i < GameControl.instance.godPvpPlayers.Count; i++)
            {
                HeroIds.Add(GameControl.instance.godPvpPlayers[i]);
            }

            for (int k = 0; k < GameControl.instance.godPvpEnemys.Count; k++)
            {

                EnemyHeroIds.Add(GameControl.instance.godPvpEnemys[k]);

            }
            // At most three enemies are counted as remaining even when more ids were added.
            RemainEnemyCount = EnemyHeroIds.Count > 3 ? 3 : EnemyHeroIds.Count;
            Debuger.Log("EnemyHeroIds.Count : " + EnemyHeroIds.Count + "       RemainEnemyCount : " + RemainEnemyCount);
            RemainPlayerCount = HeroIds.Count;
        }
        if (GameControl.instance.gameType == GameType.Lord_Pve || GameControl.instance.gameType == GameType.Lord_Pvp)
        {
            for (int i = 0; i < GameControl.instance.LordPlayerDatas.Count; i++)
            {
                HeroIds.Add(GameControl.instance.LordPlayerDatas[i]);
            }
            for (int k = 0; k < GameControl.instance.LordEnemyIds.Count; k++)
            {
                EnemyHeroIds.Add(GameControl.instance.LordEnemyIds[k]);
            }

            RemainPlayerCount = HeroIds.Count;
        }
        if (GameControl.instance.gameType == GameType.Midas_Pve || GameControl.instance.gameType == GameType.Midas_Pvp)
        {
            // Relic slots 1 to 6 are scanned in order and empty ones skipped, so HeroIds holds the
            // filled ids packed together.
            for (int i = 1; i <= 6; i++)
            {
                if (!string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance.GetValueByRelicPos(i, UserRolesKey.id.ToString())))
                {
                    HeroIds.Add(DataSingleton<UserRolesMgr>.instance.GetValueByRelicPos(i, UserRolesKey.id.ToString()));
                }
            }
            RemainPlayerCount = HeroIds.Count;
        }
        if (GameControl.instance.gameType == GameType.Monster_Hunting)
        {
            for (int i = 1; i <= 3; i++)
            {
                if (!string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance.GetValueByhuntPos(i, UserRolesKey.id.ToString())))
                {
                    HeroIds.Add(DataSingleton<UserRolesMgr>.instance.GetValueByhuntPos(i, UserRolesKey.id.ToString()));
                    // cropsList records which hunt slot each added id came from.
                    cropsList.Add(i);
                }
            }
            RemainPlayerCount = HeroIds.Count;
        }
        if (GameControl.instance.gameType == GameType.GuildBoss)
        {
            for (int i = 1; i <= 3; i++)
            {
                if (!string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance.GetValueByGuildBossPos(i, UserRolesKey.id.ToString())))
                {
                    HeroIds.Add(DataSingleton<UserRolesMgr>.instance.GetValueByGuildBossPos(i, UserRolesKey.id.ToString()));
                }
            }
            RemainPlayerCount = HeroIds.Count;
        }
        if (GameControl.instance.gameType == GameType.Friend_Pvp || GameControl.instance.gameType == GameType.WorldBossUserRob)
        {
            for (int i = 1; i <= 3; i++)
            {
                if (!string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id.ToString(), PosType.pos)))
                {
                    HeroIds.Add(DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id.ToString(), PosType.pos));
                }
            }
            RemainPlayerCount = HeroIds.Count;
        }
        if (GameControl.instance.gameType == GameType.Activity1)
        {
            // Only this activity id takes its heroes from activityPos slots 1 to 3; other
            // Activity1 fights leave HeroIds empty and the remaining count at 0.
            if (GameControl.instance.ActivityId == "80200")
            {
                //骚年探宝，捣蛋匹诺奇奥
                for (int i = 1; i <= 3; i++)
                {
                    if (!string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id.ToString(), PosType.activityPos)))
                    {
                        HeroIds.Add(DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id.ToString(), PosType.activityPos));
                    }
                }
            }
            else
            {
                HeroIds.Clear();
            }
            RemainPlayerCount = HeroIds.Count;
        }

        // Assist PvE fights add the heroes on normal slots 4 and 5 after any ids added above. With
        // at least one id present, DieHeroPos becomes -1 and RemainPlayerCount the full list size.
        if (Tools.IsAssistPve())
        {
            for (int i = 4; i <= 5; i++)
            {
                string heroId = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id.ToString() + string.Empty, PosType.pos);
                if (!string.IsNullOrEmpty(heroId))
                {
                    HeroIds.Add(heroId);
                }
            }

            if (HeroIds.Count >= 1)
            {
                DieHeroPos = -1;
                RemainPlayerCount = HeroIds.Count;
            }
        }
    }

    /// <summary>
    /// Handler for the "S2C_AddObejct" message registered in Awake: it registers halos again and
    /// spawns the guild PvP player and enemy heroes.
    /// </summary>
    private void AddObject()
    {
        Debug.Log("InitPlayer AddObject");
        InitHalo();
        InitGuildPvpPlayer();
        InitGuildPvpEnemy();
    }

    /// <summary>
    /// 初始化光环
    /// </summary>
    private void InitHalo()
    {
        // Registers halos in HaloDataManager for the hero ids that will fight, choosing where the
        // ids come from by game type. As the RobShip case shows, AddHalo's second argument is
        // false for the player's heroes and true for enemies; the GuildBoss, Friend_Pvp and PVP
        // case passes the same flag to GetHidByPos to read that side's defpos slots 1 to 5.
        switch (GameControl.instance.gameType)
        {
            case GameType.GuildBoss:
            case GameType.Friend_Pvp:
            case GameType.PVP:
                for (int i = 1; i <= 5; i++)
                {
                    string pId = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i, UserRolesKey.defpos.ToString() + string.Empty, false);
                    if (!string.IsNullOrEmpty(pId))
                    {
                        HaloDataManager.instance.AddHalo(pId, false);
                    }
                    pId = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i, UserRolesKey.defpos.ToString() + string.Empty, true);
                    if (!string.IsNullOrEmpty(pId))
                    {
                        HaloDataManager.instance.AddHalo(pId, true);
                    }
                }
                break;
            // Midas_Pvp reads relic slots 1 to 3 for both sides and passes the ids on without an
            // empty check.
            case GameType.Midas_Pvp:
                for (int i = 1; i <= 3; i++)
                {
                    string pId = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i, UserRolesKey.relicPos.ToString() + string.Empty, false);
                    HaloDataManager.instance.AddHalo(pId, false);
                    pId = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i, UserRolesKey.relicPos.ToString() + string.Empty, true);
                    HaloDataManager.instance.AddHalo(pId, true);
                }
                break;
            case GameType.RobShip:
                for (int i = 0; i < GameControl.instance.godPvpPlayers.Count; i++)
                {
                    string id = GameControl.instance.godPvpPlayers[i];
                    HaloDataManager.instance.AddHalo(id, false);
                }
                for (int i = 0; i < GameControl.instance.godPvpEnemys.Count; i++)
                {
                    string id = GameControl.instance.godPvpEnemys[i];
                    HaloDataManager.instance.AddHalo(id, true);
                }
                break;
            // These modes use the first three entries of HeroIds and EnemyHeroIds, which
            // AddHeroIds has already filled, so Awake must keep AddHeroIds before InitHalo.
            case GameType.New_Pvp:
            case GameType.Lord_Pve:
            case GameType.Lord_Pvp:
                for (int i = 0; i < 3; i++)
                {
                    if (HeroIds.Count >= i + 1)
                    {
                        HaloDataManager.instance.AddHalo(HeroIds[i], false);
                    }
                    if (EnemyHeroIds.Count >= i + 1)
                    {
                        HaloDataManager.instance.AddHalo(EnemyHeroIds[i], true);
                    }
                }
                break;
            default:
                // Other modes outside Level, Guard and Hide register the player's slots 1 to 3
                // (activityPos for Activity1) without an empty check; Level and Guard read pos
                // slots 1 to 5 and Hide reads activityPos slots 1 to 5, skipping empty ones.
                if (GameControl.instance.gameType != GameType.Level && GameControl.instance.gameType != GameType.Guard && GameControl.instance.gameType != GameType.Hide)
                {
                    for (int i = 1; i <= 3; i++)
                    {
                        string pId = string.Empty;
                        if (GameControl.instance.gameType != GameType.Activity1)
                        {
                            pId = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id.ToString() + string.Empty, PosType.pos);
                        }
                        else
                        {
                            pId = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id.ToString() + string.Empty, PosType.activityPos);
                        }
                        HaloDataManager.instance.AddHalo(pId, false);
                    }
                }
                else
                {
                    for (int i = 1; i <= 5; i++)
                    {
                        string pId = string.Empty;

                        if (GameControl.instance.gameType == GameType.Level || GameControl.instance.gameType == GameType.Guard)
                        {
                            pId = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id.ToString() + string.Empty, PosType.pos);
                        }
                        else
                        {
                            pId = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id.ToString() + string.Empty, PosType.activityPos);
                        }
                        if (!string.IsNullOrEmpty(pId))
                        {
                            HaloDataManager.instance.AddHalo(pId, false);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 初始化英雄，隐匿模式下玩家只控制一个人
    /// </summary>
    void HideInit()
    {
        // Hide-mode setup with a single controlled hero: the first filled slot among 1 to 3
        // becomes id1, one hero is created for it with position code 1, placed at that code's
        // spawn axis and made the camera target, and RemainPlayerCount drops by one. Activity1
        // reads activityPos slots; every other mode reads the normal pos slots.
        SaveLevelData saveLevelData = SaveLevelData.instance;
        UserMgr userMgr = UserMgr.instance;
        if (!float.TryParse(userMgr.GetValue(UserKey.exp.ToString()), out UserOldExp))
        {
            UserOldExp = 0;
        }

        SaveDatas = true;
        player1 = null;
        if (LevelNumber == 1)
        {
            for (int i = 1; i <= 3; i++)
            {
                string id = string.Empty;
                if (GameControl.instance.gameType == GameType.Activity1)
                {
                    id = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id.ToString() + string.Empty, PosType.activityPos);
                }
                else
                {
                    id = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id.ToString() + string.Empty, PosType.pos);
                }
                // The string.IsNullOrEmpty(id1) check keeps the first filled slot, and later
                // filled slots do not replace it. Example: slot 1 empty, slot 2 = A, slot 3 = B
                // gives id1 = A.
                if (!string.IsNullOrEmpty(id) && string.IsNullOrEmpty(id1))
                {
                    id1 = id;
                }
            }

            saveLevelData.player1Id = id1;
            int playerPosition = 1;
            string activePlayerId = string.Empty;
            if (!string.IsNullOrEmpty(id1))
            {
                activePlayerId = id1;
                saveLevelData.FirstPositonCode = playerPosition;
            }
            // id2 and id3 are not set in this method, so these fallbacks only apply when those
            // public fields already hold ids.
            if (!string.IsNullOrEmpty(id2) && activePlayerId == string.Empty)
            {
                activePlayerId = id2;
                saveLevelData.FirstPositonCode = playerPosition;
            }
            if (!string.IsNullOrEmpty(id3) && activePlayerId == string.Empty)
            {
                activePlayerId = id3;
                saveLevelData.FirstPositonCode = playerPosition;
            }

            player1 = HeroCreator.CreatePlayerHero(activePlayerId);
            // Only one hero is placed now, so only one is taken off the remaining count.
            RemainPlayerCount--;
            player1.GetComponentInChildren<AnimationController>().PositionCode = playerPosition;
        }

        OrbitGameObject orbit = UnityEngine.Object.FindObjectOfType<OrbitGameObject>();
        GameObject activePlayer = null;

        int position = 1;

        if ((bool)player1)
        {
            player1.name = "Player1";
            SetPosition(player1, saveLevelData.FirstPositonCode);
            position += 1;
            Tools.AddSecondAwake(player1, true);
        }

        {
            if (saveLevelData.FirstPositonCode == 1 && (bool)player1)
            {
                activePlayer = player1;
                changePosition.CurrentState = 1;
            }
        }

        // FindObjectOfType returns an active OrbitGameObject in the scene; if there is none, this
        // assignment throws.
        orbit.Target = activePlayer;

        changePosition.SetNavAvoidancePriority();
    }

    /// <summary>
    /// Snapshots each hero's experience for position codes 1 to 5 through
    /// Tools.GetUserRoleInformationByPositonCode, storing 0 for an empty value; float.Parse still
    /// throws on a non-numeric one. Activity1 fights skip the snapshot entirely. Update calls this
    /// once, one second into the running fight.
    /// </summary>
    private void GetHeroOldExp()
    {
        if (GameControl.instance.gameType != GameType.Activity1)
        {
            for (int i = 1; i < 6; i++)
            {
                switch (i)
                {
                    case 1:
                        Player1OldExp = string.IsNullOrEmpty(Tools.GetUserRoleInformationByPositonCode(i, UserRolesKey.exp.ToString())) ? 0 : float.Parse(Tools.GetUserRoleInformationByPositonCode(i, UserRolesKey.exp.ToString()));
                        break;
                    case 2:
                        Player2OldExp = string.IsNullOrEmpty(Tools.GetUserRoleInformationByPositonCode(i, UserRolesKey.exp.ToString())) ? 0 : float.Parse(Tools.GetUserRoleInformationByPositonCode(i, UserRolesKey.exp.ToString()));
                        break;
                    case 3:
                        Player3OldExp = string.IsNullOrEmpty(Tools.GetUserRoleInformationByPositonCode(i, UserRolesKey.exp.ToString())) ? 0 : float.Parse(Tools.GetUserRoleInformationByPositonCode(i, UserRolesKey.exp.ToString()));
                        break;
                    case 4:
                        Player4OldExp = string.IsNullOrEmpty(Tools.GetUserRoleInformationByPositonCode(i, UserRolesKey.exp.ToString())) ? 0 : float.Parse(Tools.GetUserRoleInformationByPositonCode(i, UserRolesKey.exp.ToString()));
                        break;
                    case 5:
                        Player5OldExp = string.IsNullOrEmpty(Tools.GetUserRoleInformationByPositonCode(i, UserRolesKey.exp.ToString())) ? 0 : float.Parse(Tools.GetUserRoleInformationByPositonCode(i, UserRolesKey.exp.ToString()));
                        break;
                }
            }
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// 隐匿模式下，剩余的英雄
    /// </summary>
    /// <param name="Pos"></param>
    /// <returns></returns>
    string GetHeroIDInHideModel(int Pos)
    {
        // Returns the id of the Pos-th filled slot among pos slots 1 to 3, or an empty string when
        // there are not that many. Ids are parsed as long values and 0 marks an empty slot.
        // Example: with slot 1 empty, slot 2 = 7 and slot 3 = 9, Pos 1 gives 7 and Pos 2 gives 9;
        // Pos 3 gives a result only when all three slots are filled.
        string id = string.Empty;
        long markId = 0;
        long posA = 0;
        long posB = 0;
        long posC = 0;
        for (int i = 1; i <= 3; i++)
        {
            // long.Parse throws if a filled slot's id is not numeric.
            if ((!string.IsNullOrEmpty(Urm.GetValueByPos(i, UserRolesKey.id.ToString(), PosType.pos))))
            {
                switch (i)
                {
                    case 1:
                        posA = long.Parse(Urm.GetValueByPos(i, UserRolesKey.id.ToString(), PosType.pos));
                        break;
                    case 2:
                        posB = long.Parse(Urm.GetValueByPos(i, UserRolesKey.id.ToString(), PosType.pos));
                        break;
                    case 3:
                        posC = long.Parse(Urm.GetValueByPos(i, UserRolesKey.id.ToString(), PosType.pos));
                        break;
                }
            }

        }
        switch (Pos)
        {
            case 1:
                if (posA != 0)
                {
                    markId = posA;
                }
                else if (posB != 0)
                {
                    markId = posB;
                }
                else if (posC != 0)
                {
                    markId = posC;
                }
                break;
            case 2:
                if (posA != 0 && posB != 0)
                {
                    markId = posB;
                }
                if (posA != 0 && posB == 0 && posC != 0)
                {
                    markId = posC;
                }
                if (posA == 0 && posB != 0 && posC != 0)
                {
                    markId = posC;
                }
                break;
            case 3:
                if (posA != 0 && posB != 0 && posC != 0)
                {
                    markId = posC;
                }
                break;
        }
        if (markId != 0)
        {
            id = markId.ToString();
        }
        return id;
    }

    /// <summary>
    /// 游戏开始时初始化PVE
    /// 初始化3个id 只有pvp才有第五个人
    /// </summary>
    void Init()
    {
        // Standard setup for the player's side: gathers up to three hero ids from the source that
        // fits the game type, packs them into id1 to id3, spawns one hero per id with position
        // codes 1, 2, 3 in that order, places each at its BAxis, DAxis or FAxis point, and makes
        // the position-code 1 hero the camera target and the controlled hero. Enemies are not
        // created here; Awake adds them through other methods where a mode needs them.
        Debuger.Log("-------------------------------------------------------------Init------------------------------------------------");
        SaveLevelData saveLevelData = SaveLevelData.instance;
        UserMgr userMgr = UserMgr.instance;
        if (!float.TryParse(userMgr.GetValue(UserKey.exp.ToString()), out UserOldExp))
        {
            UserOldExp = 0;
        }

        SaveDatas = true;
        player1 = null;
        player2 = null;
        player3 = null;

        if (LevelNumber == 1)
        {
            for (int i = 1; i <= 3; i++)
            {
                string id = string.Empty;
                // Slot-based modes read pos slots 1 to 3, or activityPos slots for Activity1.
                if (Tools.IsPVE() || GameControl.instance.gameType == GameType.Climb_Tower || GameControl.instance.gameType == GameType.LightFight || GameControl.instance.gameType == GameType.Teach_Guild || GameControl.instance.gameType == GameType.WorldBoss)
                {
                    if (GameControl.instance.gameType != GameType.Activity1)
                    {
                        id = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id.ToString() + string.Empty, PosType.pos);
                    }
                    else
                    {
                        id = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id.ToString() + string.Empty, PosType.activityPos);
                    }
                }
                else if (GameControl.instance.gameType == GameType.Midas_Pve || GameControl.instance.gameType == GameType.Midas_Pvp || GameControl.instance.gameType == GameType.New_Pvp
                    || GameControl.instance.gameType == GameType.RobShip || GameControl.instance.gameType == GameType.Lord_Pve || GameControl.instance.gameType == GameType.Lord_Pvp)
                {
                    // List-based modes take HeroIds by index. Except in New_Pvp, each id taken
                    // lowers RemainPlayerCount, and DieHeroPos ends as the index of the last id
                    // taken; with two ids it ends at 1.
                    if (HeroIds != null && i <= HeroIds.Count)
                    {
                        id = HeroIds[i - 1];
                        if (GameControl.instance.gameType != GameType.New_Pvp)
                        {
                            RemainPlayerCount--;
                        }
                        DieHeroPos = i - 1;
                    }
                }
                else if (GameControl.instance.gameType == GameType.Monster_Hunting || GameControl.instance.gameType == GameType.GuildBoss || GameControl.instance.gameType == GameType.Friend_Pvp
                    || GameControl.instance.gameType == GameType.Guild_Pvp || GameControl.instance.gameType == GameType.WorldBossUserRob)
                {
                    if (HeroIds != null && i <= HeroIds.Count)
                    {
                        id = HeroIds[i - 1];
                    }
                }
                else if (Tools.IsTeach())
                {
                    // Teach mode uses the fixed id "1" for the first slot only; the teach heroes
                    // are created by CreateTeachPlayerHero rather than from stored ids.
                    if (i == 1)
                    {
                        id = i.ToString();
                    }
                    else
                    {
                        id = String.Empty;
                    }
                }
                // Ids go into the first empty one of id1, id2, id3, so gaps in the slots
                // disappear. Example: slot 1 = A, slot 2 empty, slot 3 = B gives id1 = A and id2 =
                // B, and B then gets position code 2.
                if (!string.IsNullOrEmpty(id))
                {
                    if (string.IsNullOrEmpty(id1)) { id1 = id; }
                    else if (string.IsNullOrEmpty(id2)) { id2 = id; }
                    else if (string.IsNullOrEmpty(id3)) { id3 = id; }
                }
            }

            saveLevelData.player1Id = id1;
            saveLevelData.player2Id = id2;
            saveLevelData.player3Id = id3;

            // Position codes follow creation order, not the slot number, so the first created hero
            // gets code 1.
            int position = 1;
            if (!string.IsNullOrEmpty(id1))
            {
                if (GameControl.instance.gameType == GameType.Teach)
                {
                    player1 = HeroCreator.CreateTeachPlayerHero("1");
                }
                else
                {
                    player1 = HeroCreator.CreatePlayerHero(id1);
                }
                player1.GetComponentInChildren<AnimationController>().PositionCode = position;
                saveLevelData.FirstPositonCode = position;
                position += 1;
            }
            if (!string.IsNullOrEmpty(id2))
            {
                if (GameControl.instance.gameType == GameType.Teach)
                {
                    player2 = HeroCreator.CreateTeachPlayerHero("2");
                }
                else
                {
                    player2 = HeroCreator.CreatePlayerHero(id2);
                }
                player2.GetComponentInChildren<AnimationController>().PositionCode = position;
                saveLevelData.SecondPositonCode = position;
                position += 1;
            }
            if (!string.IsNullOrEmpty(id3))
            {
                if (GameControl.instance.gameType == GameType.Teach)
                {
                    player3 = HeroCreator.CreateTeachPlayerHero("3");
                }
                else
                {
                    player3 = HeroCreator.CreatePlayerHero(id3);
                }
                player3.GetComponentInChildren<AnimationController>().PositionCode = position;
                saveLevelData.ThirdPositonCode = position;
                position += 1;
            }
        }

        OrbitGameObject orbit = UnityEngine.Object.FindObjectOfType<OrbitGameObject>();
        GameObject activePlayer = null;

        int position1 = 1;

        // SetPosition moves each hero to the spawn axis of its saved position code; it handles
        // only codes 1 to 3.
        if ((bool)player1)
        {
            player1.name = "Player1";
            SetPosition(player1, saveLevelData.FirstPositonCode);
            position1 += 1;
            Tools.AddSecondAwake(player1, true);
        }
        if ((bool)player2)
        {
            player2.name = "Player2";
            SetPosition(player2, saveLevelData.SecondPositonCode);
            position1 += 1;
            Tools.AddSecondAwake(player2, true);
        }
        if ((bool)player3)
        {
            player3.name = "Player3";
            SetPosition(player3, saveLevelData.ThirdPositonCode);
            position1 += 1;
            Tools.AddSecondAwake(player3, true);
        }

        {
            // The hero with position code 1 becomes the controlled one, and CurrentState records
            // which of the three fields holds it; with no hero the orbit target is null.
            if (saveLevelData.FirstPositonCode == 1 && (bool)player1)
            {
                activePlayer = player1;
                changePosition.CurrentState = 1;
            }
            else if (saveLevelData.SecondPositonCode == 1 && (bool)player2)
            {
                activePlayer = player2;
                changePosition.CurrentState = 2;
            }
            else if (saveLevelData.ThirdPositonCode == 1 && (bool)player3)
            {
                activePlayer = player3;
                changePosition.CurrentState = 3;
            }
        }

        orbit.Target = activePlayer;

        changePosition.SetNavAvoidancePriority();
    }

    /// <summary>
    /// Deactivates the second and third heroes and leaves player1 active; null fields are skipped.
    /// </summary>
    private void HideHero()
    {
        if (player2 != null)
        {
            player2.SetActive(false);
        }

        if (player3 != null)
        {
            player3.SetActive(false);
        }
    }

    /// <summary>
    /// PVP初始化玩家
    /// </summary>
    void InitPvpPlayer()
    {
        // PvP setup for the player's visible heroes: walks every role in UserRolesMgr.IdDataDic,
        // keeps those whose defpos is not 0, 4 or 5, and fills id1 to id3 in dictionary
        // enumeration order, recording each hero's old experience as it goes. Each hero is spawned
        // with CreatePlayerHero(id, true) and placed at the BornPosition1 child named by its PvP
        // position from GetHeroPvpPos; the first one becomes the controlled hero.
        GameObject bornPosition1 = GameObject.Find("BornPosition1");
        PosType myPosType = PosType.defpos;
        SaveLevelData saveLevelData = SaveLevelData.instance;
        UserRolesMgr UserRolesMgr_instance = DataSingleton<UserRolesMgr>.instance;

        UserMgr userMgr = UserMgr.instance;
        if (!float.TryParse(userMgr.GetValue(UserKey.exp.ToString()), out UserOldExp))
        {
            UserOldExp = 0;
        }

        SaveDatas = true;
        player1 = null;
        player2 = null;
        player3 = null;

        if (LevelNumber == 1)
        {
            foreach (Dictionary<string, string> information in DataSingleton<UserRolesMgr>.instance.IdDataDic.Values)
            {
                string heroId = null;
                // defpos 0 is skipped, and 4 and 5 are the reserve slots that
                // InitPvpSurpriseStrikePlayer spawns instead; a role without the defpos key makes
                // the indexer throw.
                if (information[string.Concat(myPosType, string.Empty)] != "0"
                    && information[string.Concat(myPosType, string.Empty)] != "4"
                    && information[string.Concat(myPosType, string.Empty)] != "5")
                {
                    heroId = information[string.Concat(UserRolesKey.id, string.Empty)];
                }

                if (!string.IsNullOrEmpty(heroId))
                {
                    // A fourth qualifying role finds all three ids set and is ignored.
                    if (string.IsNullOrEmpty(id1))
                    {
                        id1 = heroId;

                        if (!float.TryParse(UserRolesMgr_instance._GetValueByPropertyName(id1, string.Concat(UserRolesKey.exp, string.Empty)), out Player1OldExp))
                        {
                            Player1OldExp = 0;
                        }
                    }
                    else if (string.IsNullOrEmpty(id2))
                    {
                        id2 = heroId;

                        if (!float.TryParse(UserRolesMgr_instance._GetValueByPropertyName(id2, string.Concat(UserRolesKey.exp, string.Empty)), out Player2OldExp))
                        {
                            Player2OldExp = 0;
                        }
                    }
                    else if (string.IsNullOrEmpty(id3))
                    {
                        id3 = heroId;

                        if (!float.TryParse(UserRolesMgr_instance._GetValueByPropertyName(id3, string.Concat(UserRolesKey.exp, string.Empty)), out Player3OldExp))
                        {
                            Player3OldExp = 0;
                        }
                    }
                }
            }

            saveLevelData.player1Id = id1;
            saveLevelData.player2Id = id2;
            saveLevelData.player3Id = id3;

            int position = 1;
            if (!string.IsNullOrEmpty(id1))
            {
                player1 = HeroCreator.CreatePlayerHero(id1, true);
                player1.GetComponentInChildren<AnimationController>().PositionCode = position;
                string posCode = string.Empty;
                if (myPosType == PosType.defpos)
                {
                    posCode = DataSingleton<UserRolesMgr>.instance.GetHeroPvpPos(id1, myPosType, false, string.Empty).ToString();
                }
                else
                {
                    posCode = UserRolesMgr_instance._GetValueByPropertyName(id1, string.Concat(myPosType, string.Empty));
                }
                // Transform.Find returns null when no child has that name, so BornPosition1 needs
                // one child per PvP position code or the next access throws.
                player1.transform.position = bornPosition1.transform.Find(posCode).position;
                player1.transform.rotation = bornPosition1.transform.Find(posCode).rotation;
                saveLevelData.FirstPositonCode = position;
                position += 1;
            }
            if (!string.IsNullOrEmpty(id2))
            {
                player2 = HeroCreator.CreatePlayerHero(id2, true);
                player2.GetComponentInChildren<AnimationController>().PositionCode = position;
                string posCode = string.Empty;
                if (myPosType == PosType.defpos)
                {
                    posCode = DataSingleton<UserRolesMgr>.instance.GetHeroPvpPos(id2, myPosType, false, string.Empty).ToString();
                }
                else
                {
                    posCode = UserRolesMgr_instance._GetValueByPropertyName(id2, string.Concat(myPosType, string.Empty));
                }
                player2.transform.position = bornPosition1.transform.Find(posCode).position;
                player2.transform.rotation = bornPosition1.transform.Find(posCode).rotation;
                saveLevelData.SecondPositonCode = position;
                position += 1;
            }
            if (!string.IsNullOrEmpty(id3))
            {
                player3 = HeroCreator.CreatePlayerHero(id3, true);
                player3.GetComponentInChildren<AnimationController>().PositionCode = position;
                string posCode = string.Empty;
                if (myPosType == PosType.defpos)
                {
                    posCode = DataSingleton<UserRolesMgr>.instance.GetHeroPvpPos(id3, myPosType, false, string.Empty).ToString();
                }
                else
                {
                    posCode = UserRolesMgr_instance._GetValueByPropertyName(id3, string.Concat(myPosType, string.Empty));
                }
                player3.transform.position = bornPosition1.transform.Find(posCode).position;
                player3.transform.rotation = bornPosition1.transform.Find(posCode).rotation;
                saveLevelData.ThirdPositonCode = position;
                position += 1;
            }
        }

        OrbitGameObject orbit = UnityEngine.Object.FindObjectOfType<OrbitGameObject>();
        GameObject activePlayer = null;

        int position1 = 1;

        // Unlike Init, there is no SetPosition call here: the heroes keep the spawn transforms set
        // above.
        if ((bool)player1)
        {
            player1.name = "Player1";
            position1 += 1;
            Tools.AddSecondAwake(player1, true);
        }
        if ((bool)player2)
        {
            player2.name = "Player2";
            position1 += 1;
            Tools.AddSecondAwake(player2, true);
        }
        if ((bool)player3)
        {
            player3.name = "Player3";
            position1 += 1;
            Tools.AddSecondAwake(player3, true);
        }

        if (saveLevelData.FirstPositonCode == 1 && (bool)player1)
        {
            activePlayer = player1;
            changePosition.CurrentState = 1;
        }
        else if (saveLevelData.SecondPositonCode == 1 && (bool)player2)
        {
            activePlayer = player2;
            changePosition.CurrentState = 2;
        }
        else if (saveLevelData.ThirdPositonCode == 1 && (bool)player3)
        {
            activePlayer = player3;
            changePosition.CurrentState = 3;
        }

        orbit.Target = activePlayer;

        changePosition.SetNavAvoidancePriority();
    }

    /// <summary>
    /// GuildPvp初始化玩家
    /// </summary>
    protected void InitGuildPvpPlayer()
    {
        // Guild PvP counterpart of InitPvpPlayer, run from AddObject when the "S2C_AddObejct"
        // message arrives. Ids come from GuildPvpMgr.playerDic in enumeration order, and heroes
        // are created with CreateGuildPvpPlayer(id, false) and placed at the BornPosition1 child
        // named by each entry's pos value. Only id1 and id2 are spawned, so at most two player
        // heroes appear.
        GameObject bornPosition1 = GameObject.Find("BornPosition1");
        PosType myPosType = PosType.pos;
        SaveLevelData saveLevelData = SaveLevelData.instance;
        UserRolesMgr UserRolesMgr_instance = DataSingleton<UserRolesMgr>.instance;

        UserMgr userMgr = UserMgr.instance;
        if (!float.TryParse(userMgr.GetValue(UserKey.exp.ToString()), out UserOldExp))
        {
            UserOldExp = 0;
        }

        SaveDatas = true;
        player1 = null;
        player2 = null;
        player3 = null;

        if (LevelNumber == 1)
        {
            foreach (Dictionary<string, string> information in DataSingleton<GuildPvpMgr>.instance.playerDic.Values)
            {
                string heroId = null;
                heroId = information[string.Concat(UserRolesKey.id, string.Empty)];

                if (!string.IsNullOrEmpty(heroId))
                {
                    if (string.IsNullOrEmpty(id1))
                    {
                        id1 = heroId;

                        if (!float.TryParse(UserRolesMgr_instance._GetValueByPropertyName(id1, string.Concat(UserRolesKey.exp, string.Empty)), out Player1OldExp))
                        {
                            Player1OldExp = 0;
                        }
                    }
                    else if (string.IsNullOrEmpty(id2))
                    {
                        id2 = heroId;

                        if (!float.TryParse(UserRolesMgr_instance._GetValueByPropertyName(id2, string.Concat(UserRolesKey.exp, string.Empty)), out Player2OldExp))
                        {
                            Player2OldExp = 0;
                        }
                    }
                    else if (string.IsNullOrEmpty(id3))
                    {
                        id3 = heroId;

                        if (!float.TryParse(UserRolesMgr_instance._GetValueByPropertyName(id3, string.Concat(UserRolesKey.exp, string.Empty)), out Player3OldExp))
                        {
                            Player3OldExp = 0;
                        }
                    }
                }
            }

            saveLevelData.player1Id = id1;
            saveLevelData.player2Id = id2;
            saveLevelData.player3Id = id3;

            int position = 1;
            if (!string.IsNullOrEmpty(id1))
            {
                player1 = HeroCreator.CreateGuildPvpPlayer(id1, false);
                player1.GetComponentInChildren<AnimationController>().PositionCode = position;
                // The pos value is read from playerDic itself, not from UserRolesMgr.
                string posCode = DataSingleton<GuildPvpMgr>.instance.playerDic[id1][myPosType.ToString()];
                Debug.Log("pos:" + posCode);

                player1.transform.position = bornPosition1.transform.Find(posCode).position;
                player1.transform.rotation = bornPosition1.transform.Find(posCode).rotation;

                saveLevelData.FirstPositonCode = position;
                position += 1;
            }
            if (!string.IsNullOrEmpty(id2))
            {
                player2 = HeroCreator.CreateGuildPvpPlayer(id2, false);
                player2.GetComponentInChildren<AnimationController>().PositionCode = position;
                string posCode = DataSingleton<GuildPvpMgr>.instance.playerDic[id2][myPosType.ToString()];
                Debug.Log("pos:" + posCode);

                player2.transform.position = bornPosition1.transform.Find(posCode).position;
                player2.transform.rotation = bornPosition1.transform.Find(posCode).rotation;

                saveLevelData.SecondPositonCode = position;
                position += 1;
            }
        }

        OrbitGameObject orbit = UnityEngine.Object.FindObjectOfType<OrbitGameObject>();
        GameObject activePlayer = null;

        int position1 = 1;

        if ((bool)player1)
        {
            player1.name = "Player1";
            position1 += 1;
            Tools.AddSecondAwake(player1, true);
        }
        if ((bool)player2)
        {
            player2.name = "Player2";
            position1 += 1;
            Tools.AddSecondAwake(player2, true);
        }
        if ((bool)player3)
        {
            player3.name = "Player3";
            position1 += 1;
            Tools.AddSecondAwake(player3, true);
        }

        if (saveLevelData.FirstPositonCode == 1 && (bool)player1)
        {
            activePlayer = player1;
            changePosition.CurrentState = 1;
        }
        else if (saveLevelData.SecondPositonCode == 1 && (bool)player2)
        {
            activePlayer = player2;
            changePosition.CurrentState = 2;
        }
        else if (saveLevelData.ThirdPositonCode == 1 && (bool)player3)
        {
            activePlayer = player3;
            changePosition.CurrentState = 3;
        }

        orbit.Target = activePlayer;

        changePosition.SetNavAvoidancePriority();
    }

    /// <summary>
    /// GuildPvp初始化敌人
    /// </summary>
    protected void InitGuildPvpEnemy()
    {
        // Spawns at most two enemies from GuildPvpMgr.enemyDic at the BornPosition2 child named by
        // each entry's pos value, names them Enemy1 and Enemy2, then refreshes LevelManager's
        // roles. index starts at 1 and the loop stops once it passes 2.
        GameObject pos = null;
        PosType otherPosType = PosType.pos;
        pos = GameObject.Find("BornPosition2");
        int index = 1;
        foreach (Dictionary<string, string> information in DataSingleton<GuildPvpMgr>.instance.enemyDic.Values)
        {
            if (index > 2)
            {
                break;
            }
            string heroId = information[string.Concat(UserRolesKey.id, string.Empty)];
            GameObject roles = HeroCreator.CreateGuildPvpPlayer(heroId, true);

            string posCode = information[string.Concat(otherPosType, string.Empty)];
            Transform fromPosition = pos.transform.Find(posCode);
            roles.transform.position = fromPosition.position;
            roles.transform.rotation = fromPosition.rotation;
            roles.name = "Enemy" + index;
            index++;
            Tools.AddSecondAwake(roles, false);
        }
        LevelManager.instance.RefreshRoles();
    }

    /// <summary>
    /// PVP时奇袭对手
    /// </summary>
    public void InitPvpSurpriseStrikePlayer()
    {
        // Spawns the player's reserve heroes on defpos slots 4 and 5 under SuperiseBorn1 and
        // deactivates them at once, so they are not in the fight until something activates them.
        // Their AI components go into superisePlayers, and they get position codes 4 and 5 and the
        // names Player4 and Player5. Only the first two matching roles are used.
        GameObject pos = null;
        PosType otherPosType = PosType.defpos;
        pos = GameObject.Find("SuperiseBorn1");
        SaveLevelData saveLevelData = SaveLevelData.instance;
        UserRolesMgr UserRolesMgr_instance = DataSingleton<UserRolesMgr>.instance;

        UserMgr userMgr = UserMgr.instance;

        if (LevelNumber == 1)
        {
            foreach (Dictionary<string, string> information in DataSingleton<UserRolesMgr>.instance.IdDataDic.Values)
            {
                string heroId = null;
                Debuger.Log("id : " + information[string.Concat(UserRolesKey.id, string.Empty)] + " pos : " + information[string.Concat(otherPosType, string.Empty)]);
                // Only reserve slots 4 and 5 qualify, the opposite of the filter in InitPvpPlayer.
                if (information[string.Concat(otherPosType, string.Empty)] == "4"
                    || information[string.Concat(otherPosType, string.Empty)] == "5")
                {
                    heroId = information[string.Concat(UserRolesKey.id, string.Empty)];
                    Debuger.Log("Superise Temp Id : " + heroId);
                }
                if (!string.IsNullOrEmpty(heroId))
                {
                    if (string.IsNullOrEmpty(id4))
                    {
                        id4 = heroId;
                    }
                    else if (string.IsNullOrEmpty(id5))
                    {
                        id5 = heroId;
                    }
                }
            }

            if (!string.IsNullOrEmpty(id4))
            {
                SuperisePlayer1 = HeroCreator.CreatePlayerHero(id4, true);
                superisePlayers.Add(SuperisePlayer1.transform.GetComponentInChildren<AI>());
                SuperisePlayer1.GetComponentInChildren<AnimationController>().PositionCode = 4;
                string posCode = string.Empty;
                if (otherPosType == PosType.defpos)
                {
                    posCode = DataSingleton<UserRolesMgr>.instance.GetHeroPvpPos(id4, otherPosType, false, string.Empty).ToString();
                }
                else
                {
                    posCode = UserRolesMgr_instance._GetValueByPropertyName(id4, string.Concat(otherPosType, string.Empty));
                }
                SuperisePlayer1.transform.position = pos.transform.Find(posCode).position;
                SuperisePlayer1.transform.rotation = pos.transform.Find(posCode).rotation;
                SuperisePlayer1.name = "Player4";
                SuperisePlayer1.SetActive(false);
            }
            if (!string.IsNullOrEmpty(id5))
            {
                SuperisePlayer2 = HeroCreator.CreatePlayerHero(id5, true);
                superisePlayers.Add(SuperisePlayer2.transform.GetComponentInChildren<AI>());
                Debuger.Log("id5 Creator : " + id5);
                SuperisePlayer2.GetComponentInChildren<AnimationController>().PositionCode = 5;
                string posCode = string.Empty;
                if (otherPosType == PosType.defpos)
                {
                    posCode = DataSingleton<UserRolesMgr>.instance.GetHeroPvpPos(id5, otherPosType, false, string.Empty).ToString();
                }
                else
                {
                    posCode = UserRolesMgr_instance._GetValueByPropertyName(id5, string.Concat(otherPosType, string.Empty));
                }
                SuperisePlayer2.transform.position = pos.transform.Find(posCode).position;
                SuperisePlayer2.transform.rotation = pos.transform.Find(posCode).rotation;
                SuperisePlayer2.name = "Player5";
                SuperisePlayer2.SetActive(false);
            }


        }

        OrbitGameObject orbit = UnityEngine.Object.FindObjectOfType<OrbitGameObject>();
    }

    /// <summary>
    /// PVP初始化对手
    /// </summary>
    void InitPvpEnemys(GameType gametype)
    {
        // Spawns the opponent's visible heroes: each role in PvpUserRolesMgr.IdDataDic whose uid
        // equals GameControl.pvpUserId and whose defpos is not 0, 4 or 5 is created with
        // CreateEnemyPvpHero and placed at the BornPosition2 child named by its position code.
        // Heroes are named Enemy1, Enemy2 and so on in enumeration order.
        string UserId = GameControl.instance.pvpUserId;
        Debug.Log("InitPvpEnemys userId=" + UserId);
        GameObject pos = null;
        PosType otherPosType = PosType.defpos;
        pos = GameObject.Find("BornPosition2");

        int index = 1;

        foreach (KeyValuePair<string, Dictionary<string, string>> roleEntry in DataSingleton<PvpUserRolesMgr>.instance.IdDataDic)
        {
            Dictionary<string, string> information = roleEntry.Value;
            if (information[string.Concat(UserRolesKey.uid, string.Empty)] == UserId)
            {
                string heroId = information[string.Concat(UserRolesKey.id, string.Empty)];
                string posCode = string.Empty;
                // Midas_Pvp uses the role's stored pos field as the spawn child name;
                // WorldBossUserRob and the other modes compute it with GetHeroPvpPos, passing true
                // and the opponent's uid.
                if (gametype == GameType.Midas_Pvp || gametype == GameType.WorldBossUserRob)
                {
                    posCode = information[string.Concat(UserRolesKey.pos, string.Empty)];
                    if (gametype == GameType.WorldBossUserRob)
                    {
                        otherPosType = PosType.defpos;
                        posCode = DataSingleton<UserRolesMgr>.instance.GetHeroPvpPos(heroId, PosType.defpos, true, UserId).ToString();
                    }
                }
                else
                {
                    posCode = DataSingleton<UserRolesMgr>.instance.GetHeroPvpPos(heroId, PosType.defpos, true, UserId).ToString();
                }


                // The filter checks defpos in every mode, including Midas_Pvp where the spawn name
                // came from pos.
                if (information[string.Concat(otherPosType, string.Empty)] != "0"
                    && information[string.Concat(otherPosType, string.Empty)] != "4"
                    && information[string.Concat(otherPosType, string.Empty)] != "5")
                {
                    GameObject roles = HeroCreator.CreateEnemyPvpHero(heroId);

                    Transform fromPosition = null;

                    Debuger.Log("pos : " + posCode);
                    fromPosition = pos.transform.Find(posCode);
                    roles.transform.position = fromPosition.position;
                    if (GameControl.instance.gameType == GameType.Midas_Pvp)
                    {
                        // Quaternion.Euler(0, 0, 0) is the identity rotation, so Midas_Pvp enemies
                        // face the same way as their spawn point, as in the else branch.
                        roles.transform.rotation = fromPosition.rotation * Quaternion.Euler(new Vector3(0, 0, 0));
                    }
                    else
                    {
                        roles.transform.rotation = fromPosition.rotation;
                    }
                    roles.name = "Enemy" + index;
                    index++;

                    Tools.AddSecondAwake(roles, false);
                }

            }
        }
    }

    /// <summary>
    /// PVP时奇袭敌人
    /// </summary>
    public void InitPvpSupriseStrikeEnemys(GameType gametype)
    {

        // Opponent counterpart of InitPvpSurpriseStrikePlayer: the roles of pvpUserId on defpos 4
        // or 5 are spawned under SuperiseBorn2, added to superiseEnemys and deactivated. Names use
        // the slot value (Enemy4, Enemy5) rather than a running counter.
        string UserId = GameControl.instance.pvpUserId;
        GameObject pos = null;
        PosType otherPosType = PosType.defpos;
        pos = GameObject.Find("SuperiseBorn2");
        foreach (KeyValuePair<string, Dictionary<string, string>> roleEntry in DataSingleton<PvpUserRolesMgr>.instance.IdDataDic)
        {
            Dictionary<string, string> information = roleEntry.Value;
            if (information[string.Concat(UserRolesKey.uid, string.Empty)] == UserId)
            {
                string heroId = information[string.Concat(UserRolesKey.id, string.Empty)];
                string posCode = string.Empty;
                if (gametype == GameType.Midas_Pvp)
                {
                    posCode = information[string.Concat(UserRolesKey.pos, string.Empty)];
                }
                else
                {
                    posCode = DataSingleton<UserRolesMgr>.instance.GetHeroPvpPos(heroId, PosType.defpos, true, UserId).ToString();
                }

                if (information[string.Concat(otherPosType, string.Empty)] == "4"
                    || information[string.Concat(otherPosType, string.Empty)] == "5")
                {
                    GameObject roles = HeroCreator.CreateEnemyPvpHero(heroId);
                    superiseEnemys.Add(roles.transform.GetComponentInChildren<AI>());
                    Transform fromPosition = null;
                    Debuger.Log("pos : " + posCode);
                    fromPosition = pos.transform.Find(posCode);
                    roles.transform.position = fromPosition.position;
                    if (GameControl.instance.gameType == GameType.Midas_Pvp)
                    {
                        roles.transform.rotation = fromPosition.rotation * Quaternion.Euler(new Vector3(0, 0, 0));
                    }
                    else
                    {
                        roles.transform.rotation = fromPosition.rotation;
                    }
                    roles.name = "Enemy" + information[string.Concat(otherPosType, string.Empty)];
                    roles.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Spawns the light battle heroes in three batches: user index 3 at once, indices 1 and 4 after
    /// one TeachGuildCreateHeroTime delay, and 2 and 5 after twice that delay. Example: with a
    /// constant of 10, the second batch appears 10 seconds and the third 20 seconds after the fight
    /// starts. Index 0 is the local user, whose heroes come from Init.
    /// </summary>
    void InitLightBattlePlayer()
    {
        CreateLightBattleHero(3);

        StartCoroutine(LightBattleWaitCreateHero(DataSingleton<ConstantMgr>.instance.GetValue("TeachGuildCreateHeroTime"), 1));
        StartCoroutine(LightBattleWaitCreateHero(DataSingleton<ConstantMgr>.instance.GetValue("TeachGuildCreateHeroTime") * 2, 2));
    }

    /// <summary>
    /// Same three-batch schedule for the guild teach fight, selecting guildCZList entries by Pcode:
    /// 3 at once, then 1 and 4, then 2 and 5.
    /// </summary>
    void InitTeachGuildPlayer()
    {
        CreateGuildHero(3);

        StartCoroutine(GuildTeachWaitCreateHero(DataSingleton<ConstantMgr>.instance.GetValue("TeachGuildCreateHeroTime"), 1));
        StartCoroutine(GuildTeachWaitCreateHero(DataSingleton<ConstantMgr>.instance.GetValue("TeachGuildCreateHeroTime") * 2, 2));
    }

    /// <summary>
    /// Polls each frame until LevelManager.FightStart is true, so the delay counts from the fight's
    /// start rather than from scene setup; a Patch other than 1 or 2 spawns nothing.
    /// </summary>
    IEnumerator GuildTeachWaitCreateHero(float waitTime, int Patch)
    {
        while (!LevelManager.instance.FightStart)
        {
            yield return null;
        }
        yield return new WaitForSeconds(waitTime);
        if (Patch == 1)
        {
            CreateGuildHero(1);
            CreateGuildHero(4);
        }
        else if (Patch == 2)
        {
            CreateGuildHero(2);
            CreateGuildHero(5);
        }
    }

    /// <summary>
    /// Same wait as GuildTeachWaitCreateHero, spawning by index into LightFightStatistics.users.
    /// </summary>
    IEnumerator LightBattleWaitCreateHero(float waitTime, int Patch)
    {
        while (!LevelManager.instance.FightStart)
        {
            yield return null;
        }
        yield return new WaitForSeconds(waitTime);
        if (Patch == 1)
        {
            CreateLightBattleHero(1);
            CreateLightBattleHero(4);
        }
        else if (Patch == 2)
        {
            CreateLightBattleHero(2);
            CreateLightBattleHero(5);
        }
    }

    /// <summary>
    /// 创建工会战指定层级的英雄
    /// </summary>
    /// <param name="Pcode"></param>
    void CreateGuildHero(int Pcode)
    {
        // Spawns every guildCZList entry whose Pcode equals the argument at the child named
        // IndexHero of the scene object "pos" plus that Pcode, turned 90 degrees about Y from the
        // slot's rotation. IsPlay sets both the creation flag and the name: PlayerHelp plus
        // IndexHero for allies, Enemy plus IndexHero otherwise.
        for (int i = 0; i < GameControl.instance.guildCZList.Count; i++)
        {
            int pos = GameControl.instance.guildCZList[i].Pcode;
            if (pos == Pcode)
            {
                GameObject bornPos = GameObject.Find("pos" + pos);
                Transform heroSlot = null;
                heroSlot = bornPos.transform.Find(GameControl.instance.guildCZList[i].IndexHero);
                GameObject roles = HeroCreator.CreateGuildPlayerHero(GameControl.instance.guildCZList[i].HeroId, GameControl.instance.guildCZList[i].IsPlay);
                if (GameControl.instance.guildCZList[i].IsPlay)
                {
                    roles.name = "PlayerHelp" + GameControl.instance.guildCZList[i].IndexHero;
                }
                else
                {
                    roles.name = "Enemy" + GameControl.instance.guildCZList[i].IndexHero;
                }
                roles.transform.position = heroSlot.position;
                roles.transform.rotation = heroSlot.rotation * Quaternion.Euler(new Vector3(0, 90, 0));
            }
        }
    }

    /// <summary>
    /// 创建某一方的英雄，pcode是方位
    /// </summary>
    /// <param name="Pcode"></param>
    void CreateLightBattleHero(int Pcode)
    {
        // Spawns up to three heroes of LightFightStatistics.users[Pcode] at the children of "pos"
        // plus Pcode named by each hero's pos, turned 90 degrees about Y. Pcode is a list index,
        // so it must be below the list count, which is six after SortUser.
        Debug.Log("pcode:" + Pcode + "\tcount:" + LightFightStatistics.instance.users[Pcode].heros.Count);
        // count ends as the smaller of 3 and the hero count: a user with two heroes spawns two,
        // one with five spawns three.
        int count = 3;
        if (LightFightStatistics.instance.users[Pcode].heros.Count <= count)
        {
            count = LightFightStatistics.instance.users[Pcode].heros.Count;
        }
        for (int i = 0; i < count; i++)
        {
            GameObject bornPos = GameObject.Find("pos" + Pcode);
            Transform heroSlot = null;
            heroSlot = bornPos.transform.Find(LightFightStatistics.instance.users[Pcode].heros[i].pos + string.Empty);
            GameObject roles = HeroCreator.CreateLightBattleHero(LightFightStatistics.instance.users[Pcode].heros[i].heroID, LightFightStatistics.instance.users[Pcode].userID, LightFightStatistics.instance.users[Pcode].IsPlayer);
            if (LightFightStatistics.instance.users[Pcode].IsPlayer)
            {
                roles.name = "PlayerHelp" + LightFightStatistics.instance.users[Pcode].heros[i].pos;
            }
            else
            {
                roles.name = "Enemy" + LightFightStatistics.instance.users[Pcode].heros[i].pos;
            }
            roles.transform.position = heroSlot.position;
            roles.transform.rotation = heroSlot.rotation * Quaternion.Euler(new Vector3(0, 90, 0));
        }
    }

    /// <summary>
    /// Spawns every guildCZList entry regardless of Pcode, one per frame, with the same placement
    /// and naming as CreateGuildHero.
    /// </summary>
    IEnumerator WaitInitTeachGuildPlayer()
    {
        for (int i = 0; i < GameControl.instance.guildCZList.Count; i++)
        {
            int pos = GameControl.instance.guildCZList[i].Pcode;
            GameObject bornPos = GameObject.Find("pos" + pos);
            Transform heroSlot = null;
            heroSlot = bornPos.transform.Find(GameControl.instance.guildCZList[i].IndexHero);
            GameObject roles = HeroCreator.CreateGuildPlayerHero(GameControl.instance.guildCZList[i].HeroId, GameControl.instance.guildCZList[i].IsPlay);
            if (GameControl.instance.guildCZList[i].IsPlay)
            {
                roles.name = "PlayerHelp" + GameControl.instance.guildCZList[i].IndexHero;
            }
            else
            {
                roles.name = "Enemy" + GameControl.instance.guildCZList[i].IndexHero;
            }
            roles.transform.position = heroSlot.position;
            roles.transform.rotation = heroSlot.rotation * Quaternion.Euler(new Vector3(0, 90, 0));
            yield return null;
        }
    }

    /// <summary>
    /// Spawns the first three EnemyHeroIds at the BornPosition2 children "1", "2" and "3", turned
    /// 90 degrees about Y, as Enemy1 to Enemy3. The first loop only does the bookkeeping: each of
    /// those up to three ids lowers RemainEnemyCount, and DieEnemyPos ends as the last index taken.
    /// Example: RobShip with five enemy ids starts at 3 from AddHeroIds and ends at 0 here, with
    /// DieEnemyPos 2.
    /// </summary>
    void InitGodPvpEnemy()
    {
        for (int i = 1; i <= 3; i++)
        {
            string id = string.Empty;
            if (EnemyHeroIds != null && i <= EnemyHeroIds.Count)
            {
                id = EnemyHeroIds[i - 1];
                RemainEnemyCount--;
                DieEnemyPos = i - 1;
            }
        }
        GameObject pos = null;
        pos = GameObject.Find("BornPosition2");
        // Ids beyond the third are skipped.
        for (int i = 0; i < EnemyHeroIds.Count; i++)
        {
            Debuger.Log("EnemyHeroIds hid : ");
            if (i < 3)
            {
                string hid = EnemyHeroIds[i];
                string posCode = string.Concat(i + 1, string.Empty);
                Debuger.Log("Createor hid : " + hid);
                GameObject roles = HeroCreator.CreateEnemyPvpHero(hid);

                Transform fromPosition = null;

                fromPosition = pos.transform.Find(posCode);
                roles.transform.position = fromPosition.position;
                roles.transform.rotation = fromPosition.rotation * Quaternion.Euler(new Vector3(0, 90, 0));
                roles.name = "Enemy" + (i + 1);

                Tools.AddSecondAwake(roles, false);
            }
        }
    }

    /// <summary>
    /// Spawns god-PvP enemy team 1 from GameControl.godPvpEnemyTeam1, skipping empty ids. Heroes
    /// use every second spawn child: the first goes to "2", the next to "4", then "6". Example:
    /// ["a", "", "b"] puts a at "2" as Enemy1 and b at "4" as Enemy2. Unlike teams 2 and 3, it
    /// leaves EnemyHeroIds as AddHeroIds filled it.
    /// </summary>
    public void InitGodPvpEnemyTeam1()
    {
        GameObject pos = null;
        pos = GameObject.Find("BornPosition2");
        int index = 0;
        int slot = 0;
        foreach (string id in GameControl.instance.godPvpEnemyTeam1)
        {
            if (!string.IsNullOrEmpty(id))
            {
                string hid = id;

                slot += 2;
                string posCode = string.Concat(slot, string.Empty);

                Debuger.Log("Createor hid : " + hid);
                GameObject roles = HeroCreator.CreateEnemyPvpHero(hid);

                // enemy1 to enemy3 follow the count of spawned heroes, not the list index, so an
                // empty id leaves no gap.
                if (index == 0)
                {
                    enemy1 = roles;
                }
                if (index == 1)
                {
                    enemy2 = roles;
                }
                if (index == 2)
                {
                    enemy3 = roles;
                }

                Transform fromPosition = null;

                fromPosition = pos.transform.Find(posCode);
                roles.transform.position = fromPosition.position;
                roles.transform.rotation = fromPosition.rotation * Quaternion.Euler(new Vector3(0, 90, 0));
                roles.name = "Enemy" + (index + 1);

                Tools.AddSecondAwake(roles, false);

                index++;
            }
        }
    }

    /// <summary>
    /// Round 2 version of InitGodPvpEnemyTeam1: EnemyHeroIds is cleared and refilled with team 2's
    /// non-empty ids, and heroes take children "2", "4" and "6" as before.
    /// </summary>
    public void InitGodPvpEnemyTeam2()
    {
        EnemyHeroIds.Clear();
        GameObject pos = null;
        pos = GameObject.Find("BornPosition2");
        int index = 0;
        int slot = 0;
        foreach (string id in GameControl.instance.godPvpEnemyTeam2)
        {
            if (!string.IsNullOrEmpty(id))
            {
                string hid = id;
                EnemyHeroIds.Add(hid);
                slot += 2;
                string posCode = string.Concat(slot, string.Empty);

                GameObject roles = HeroCreator.CreateEnemyPvpHero(hid);

                if (index == 0)
                {
                    enemy1 = roles;
                }
                if (index == 1)
                {
                    enemy2 = roles;
                }
                if (index == 2)
                {
                    enemy3 = roles;
                }

                Transform fromPosition = null;

                fromPosition = pos.transform.Find(posCode);
                roles.transform.position = fromPosition.position;
                roles.transform.rotation = fromPosition.rotation * Quaternion.Euler(new Vector3(0, 90, 0));
                roles.name = "Enemy" + (index + 1);

                Tools.AddSecondAwake(roles, false);

                index++;
            }
        }
    }

    /// <summary>
    /// Round 3 version, built the same way from godPvpEnemyTeam3.
    /// </summary>
    public void InitGodPvpEnemyTeam3()
    {
        EnemyHeroIds.Clear();
        GameObject pos = null;
        pos = GameObject.Find("BornPosition2");
        int index = 0;
        int slot = 0;
        foreach (string id in GameControl.instance.godPvpEnemyTeam3)
        {
            if (!string.IsNullOrEmpty(id))
            {
                string hid = id;
                EnemyHeroIds.Add(hid);
                slot += 2;
                string posCode = string.Concat(slot, string.Empty);

                GameObject roles = HeroCreator.CreateEnemyPvpHero(hid);

                if (index == 0)
                {
                    enemy1 = roles;
                }
                if (index == 1)
                {
                    enemy2 = roles;
                }
                if (index == 2)
                {
                    enemy3 = roles;
                }

                Transform fromPosition = null;

                fromPosition = pos.transform.Find(posCode);
                roles.transform.position = fromPosition.position;
                roles.transform.rotation = fromPosition.rotation * Quaternion.Euler(new Vector3(0, 90, 0));
                roles.name = "Enemy" + (index + 1);

                Tools.AddSecondAwake(roles, false);

                index++;
            }
        }
    }

    /// <summary>
    /// Spawns god-PvP player team 1 at the BornPosition1 children "2", "4" and "6", moves
    /// AxisControl to BornPosition1, and rebuilds HeroIds and the SaveLevelData ids from the
    /// non-empty entries. Position codes 1, 2, 3 follow spawn order, so the first non-empty id
    /// becomes Player1, the controlled hero and the camera target. Each hero is also handed to
    /// changePosition.Player1 to Player3.
    /// </summary>
    public void InitGodPvpPlayerTeam1()
    {
        SaveLevelData saveLevelData = SaveLevelData.instance;
        player1 = null;
        player2 = null;
        player3 = null;

        // Clearing here replaces the ids AddHeroIds collected with the team being spawned.
        HeroIds.Clear();
        int index = 0;
        int slot = 0;
        int playerPos = 1;
        GameObject pos = GameObject.Find("BornPosition1");
        AxisControl.instance.gameObject.transform.position = pos.transform.position;
        foreach (string id in GameControl.instance.godPvpPlayerTeam1)
        {
            if (!string.IsNullOrEmpty(id))
            {
                string hid = id;

                HeroIds.Add(hid);
                slot += 2;
                string posCode = string.Concat(slot, string.Empty);

                GameObject roles = HeroCreator.CreatePlayerHero(hid, true);

                if (index == 0)
                {
                    saveLevelData.player1Id = id;
                    player1 = roles;
                    player1.GetComponentInChildren<AnimationController>().PositionCode = playerPos;
                    saveLevelData.FirstPositonCode = playerPos;
                }
                if (index == 1)
                {
                    saveLevelData.player2Id = id;
                    player2 = roles;
                    player2.GetComponentInChildren<AnimationController>().PositionCode = playerPos;
                    saveLevelData.SecondPositonCode = playerPos;
                }
                if (index == 2)
                {
                    saveLevelData.player3Id = id;
                    player3 = roles;
                    player3.GetComponentInChildren<AnimationController>().PositionCode = playerPos;
                    saveLevelData.ThirdPositonCode = playerPos;
                }

                Transform fromPosition = null;

                fromPosition = pos.transform.Find(posCode);
                roles.transform.position = fromPosition.position;
                roles.transform.rotation = fromPosition.rotation * Quaternion.Euler(new Vector3(0, 90, 0));

                index++;
                playerPos += 1;
            }
        }

        OrbitGameObject orbit = UnityEngine.Object.FindObjectOfType<OrbitGameObject>();
        GameObject activePlayer = null;

        int position1 = 1;

        if ((bool)player1)
        {
            player1.name = "Player1";
            position1 += 1;
            changePosition.Player1 = player1;
            Tools.AddSecondAwake(player1, true);
        }
        if ((bool)player2)
        {
            player2.name = "Player2";
            position1 += 1;
            changePosition.Player2 = player2;
            Tools.AddSecondAwake(player2, true);
        }
        if ((bool)player3)
        {
            player3.name = "Player3";
            position1 += 1;
            changePosition.Player3 = player3;
            Tools.AddSecondAwake(player3, true);
        }

        if (saveLevelData.FirstPositonCode == 1 && (bool)player1)
        {
            activePlayer = player1;
            changePosition.CurrentState = 1;
        }
        else if (saveLevelData.SecondPositonCode == 1 && (bool)player2)
        {
            activePlayer = player2;
            changePosition.CurrentState = 2;
        }
        else if (saveLevelData.ThirdPositonCode == 1 && (bool)player3)
        {
            activePlayer = player3;
            changePosition.CurrentState = 3;
        }
        orbit.Target = activePlayer;

        changePosition.SetNavAvoidancePriority();
    }

    /// <summary>
    /// Round 2 version of InitGodPvpPlayerTeam1, using godPvpPlayerTeam2; the player fields from
    /// the previous round are dropped and replaced.
    /// </summary>
    public void InitGodPvpPlayerTeam2()
    {
        SaveLevelData saveLevelData = SaveLevelData.instance;
        player1 = null;
        player2 = null;
        player3 = null;

        HeroIds.Clear();
        int index = 0;
        int slot = 0;
        int playerPos = 1;
        GameObject pos = GameObject.Find("BornPosition1");
        AxisControl.instance.gameObject.transform.position = pos.transform.position;
        foreach (string id in GameControl.instance.godPvpPlayerTeam2)
        {
            if (!string.IsNullOrEmpty(id))
            {
                string hid = id;

                HeroIds.Add(hid);
                slot += 2;
                string posCode = string.Concat(slot, string.Empty);

                GameObject roles = HeroCreator.CreatePlayerHero(hid, true);

                if (index == 0)
                {
                    saveLevelData.player1Id = id;
                    player1 = roles;
                    player1.GetComponentInChildren<AnimationController>().PositionCode = playerPos;
                    saveLevelData.FirstPositonCode = playerPos;
                }
                if (index == 1)
                {
                    saveLevelData.player2Id = id;
                    player2 = roles;
                    player2.GetComponentInChildren<AnimationController>().PositionCode = playerPos;
                    saveLevelData.SecondPositonCode = playerPos;
                }
                if (index == 2)
                {
                    saveLevelData.player3Id = id;
                    player3 = roles;
                    player3.GetComponentInChildren<AnimationController>().PositionCode = playerPos;
                    saveLevelData.ThirdPositonCode = playerPos;
                }
                index++;
                playerPos += 1;

                Transform fromPosition = null;

                fromPosition = pos.transform.Find(posCode);
                roles.transform.position = fromPosition.position;
                roles.transform.rotation = fromPosition.rotation * Quaternion.Euler(new Vector3(0, 90, 0));

            }
        }

        OrbitGameObject orbit = UnityEngine.Object.FindObjectOfType<OrbitGameObject>();
        GameObject activePlayer = null;

        int position1 = 1;

        if ((bool)player1)
        {
            player1.name = "Player1";
            position1 += 1;
            changePosition.Player1 = player1;
            Tools.AddSecondAwake(player1, true);
        }
        if ((bool)player2)
        {
            player2.name = "Player2";
            position1 += 1;
            changePosition.Player2 = player2;
            Tools.AddSecondAwake(player2, true);
        }
        if ((bool)player3)
        {
            player3.name = "Player3";
            position1 += 1;
            changePosition.Player3 = player3;
            Tools.AddSecondAwake(player3, true);
        }

        if (saveLevelData.FirstPositonCode == 1 && (bool)player1)
        {
            activePlayer = player1;
            changePosition.CurrentState = 1;
        }
        else if (saveLevelData.SecondPositonCode == 1 && (bool)player2)
        {
            activePlayer = player2;
            changePosition.CurrentState = 2;
        }
        else if (saveLevelData.ThirdPositonCode == 1 && (bool)player3)
        {
            activePlayer = player3;
            changePosition.CurrentState = 3;
        }

        orbit.Target = activePlayer;

        changePosition.SetNavAvoidancePriority();
    }

    /// <summary>
    /// Round 3 version, using godPvpPlayerTeam3.
    /// </summary>
    public void InitGodPvpPlayerTeam3()
    {
        SaveLevelData saveLevelData = SaveLevelData.instance;
        player1 = null;
        player2 = null;
        player3 = null;

        HeroIds.Clear();
        int index = 0;
        int slot = 0;
        int playerPos = 1;
        GameObject pos = GameObject.Find("BornPosition1");
        AxisControl.instance.gameObject.transform.position = pos.transform.position;
        foreach (string id in GameControl.instance.godPvpPlayerTeam3)
        {
            if (!string.IsNullOrEmpty(id))
            {
                string hid = id;

                HeroIds.Add(hid);
                slot += 2;
                string posCode = string.Concat(slot, string.Empty);

                GameObject roles = HeroCreator.CreatePlayerHero(hid, true);

                if (index == 0)
                {
                    saveLevelData.player1Id = id;
                    player1 = roles;
                    player1.GetComponentInChildren<AnimationController>().PositionCode = playerPos;
                    saveLevelData.FirstPositonCode = playerPos;
                }
                if (index == 1)
                {
                    saveLevelData.player2Id = id;
                    player2 = roles;
                    player2.GetComponentInChildren<AnimationController>().PositionCode = playerPos;
                    saveLevelData.SecondPositonCode = playerPos;
                }
                if (index == 2)
                {
                    saveLevelData.player3Id = id;
                    player3 = roles;
                    player3.GetComponentInChildren<AnimationController>().PositionCode = playerPos;
                    saveLevelData.ThirdPositonCode = playerPos;
                }

                Transform fromPosition = null;

                fromPosition = pos.transform.Find(posCode);
                roles.transform.position = fromPosition.position;
                roles.transform.rotation = fromPosition.rotation * Quaternion.Euler(new Vector3(0, 90, 0));

                index++;
                playerPos += 1;
            }
        }

        OrbitGameObject orbit = UnityEngine.Object.FindObjectOfType<OrbitGameObject>();
        GameObject activePlayer = null;

        int position1 = 1;

        if ((bool)player1)
        {
            player1.name = "Player1";
            position1 += 1;
            changePosition.Player1 = player1;
            Tools.AddSecondAwake(player1, true);
        }
        if ((bool)player2)
        {
            player2.name = "Player2";
            position1 += 1;
            changePosition.Player2 = player2;
            Tools.AddSecondAwake(player2, true);
        }
        if ((bool)player3)
        {
            player3.name = "Player3";
            position1 += 1;
            changePosition.Player3 = player3;
            Tools.AddSecondAwake(player3, true);
        }

        if (saveLevelData.FirstPositonCode == 1 && (bool)player1)
        {
            activePlayer = player1;
            changePosition.CurrentState = 1;
        }
        else if (saveLevelData.SecondPositonCode == 1 && (bool)player2)
        {
            activePlayer = player2;
            changePosition.CurrentState = 2;
        }
        else if (saveLevelData.ThirdPositonCode == 1 && (bool)player3)
        {
            activePlayer = player3;
            changePosition.CurrentState = 3;
        }

        orbit.Target = activePlayer;

        changePosition.SetNavAvoidancePriority();
    }

    /// <summary>
    /// Coroutine that brings in the next god-PvP teams. It waits until the round-over animation
    /// flag clears, resets the saved ids and summon data, broadcasts the teardown messages, then
    /// tags each active Player and Monster object "DieHero", renames it and hides it. For round 2
    /// or 3 it spawns that round's player team, waits 0.5 seconds, spawns the enemy team and takes
    /// the previous team's size off the remaining counts; any other round value only does the
    /// cleanup and the closing broadcasts.
    /// </summary>
    public System.Collections.IEnumerator InitGodPvpRound(int round)
    {
        while (MonoSingleton<LevelManager>.instance.IsPlayGodPvpOverAnim)
        {
            yield return null;
        }
        MonoSingleton<SaveLevelData>.instance.player1Id = null;
        MonoSingleton<SaveLevelData>.instance.player2Id = null;
        MonoSingleton<SaveLevelData>.instance.player3Id = null;

        PlayerSummonSkillData.Clear();
        MonsterSummonSkillData.Clear();

        Messenger.Broadcast("InitAvatarPvp");//just for pvp

        Messenger.Broadcast("ForceDestroySelf");

        // Retagging and renaming set the previous team's objects apart from the heroes spawned
        // next, which reuse the names Player1 and Enemy1 onward.
        GameObject[] GodPvpDiePlayers = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < GodPvpDiePlayers.Length; i++)
        {
            if (GodPvpDiePlayers[i].activeInHierarchy)
            {
                GodPvpDiePlayers[i].tag = "DieHero";
                GodPvpDiePlayers[i].name = "GodPvpPlayer_Die";
                GodPvpDiePlayers[i].SetActive(false);
            }
        }
        if (MonoSingleton<UI_Fight>.IsExist())
        {
            // The round label gets round - 1, so 1 when round 2 starts.
            MonoSingleton<UI_Fight>.instance.SetGodPvpRoundLabel(round - 1);
        }
        GameObject[] GodPvpDieMonsters = GameObject.FindGameObjectsWithTag("Monster");
        for (int i = 0; i < GodPvpDieMonsters.Length; i++)
        {
            if (GodPvpDieMonsters[i].activeInHierarchy)
            {
                GodPvpDieMonsters[i].tag = "DieHero";
                GodPvpDieMonsters[i].name = "GodPvpEnemy_Die";
                GodPvpDieMonsters[i].SetActive(false);
            }
        }
        if (round == 2)
        {
            InitGodPvpPlayerTeam2();
            // wait is the shared 0.5 second WaitForSeconds field, reused each round instead of a
            // new one.
            yield return wait;
            InitGodPvpEnemyTeam2();
            // Subtracts the full size of the team that just left, empty entries included, matching
            // how AddHeroIds summed the team sizes.
            RemainEnemyCount = RemainEnemyCount - GameControl.instance.godPvpEnemyTeam1.Count;
            RemainPlayerCount = RemainPlayerCount - GameControl.instance.godPvpPlayerTeam1.Count;
            LevelManager.instance.IsGodPvpRound2 = true;
        }
        if (round == 3)
        {
            InitGodPvpPlayerTeam3();
            yield return wait;
            InitGodPvpEnemyTeam3();
            RemainEnemyCount = RemainEnemyCount - GameControl.instance.godPvpEnemyTeam2.Count;
            RemainPlayerCount = RemainPlayerCount - GameControl.instance.godPvpPlayerTeam2.Count;
            LevelManager.instance.IsGodPvpRound3 = true;
        }

        Messenger.Broadcast("GodPvpRoundStartAnim");
        UI_Fight.instance.ResetGodPvpCountDown();
        // Talent skills are rebuilt after the teams change and before the broadcasts that refresh
        // the skill UI.
        InitSummonerSkill();
        Messenger.Broadcast("RefreshTeamSkillIcon");
        Messenger.Broadcast("RefreshSummonSkill");
        Messenger.Broadcast("BindSummonSkillUIData");
    }

    /// <summary>
    /// getitem-金币和物品数据
    /// </summary>
    void DistributionGoldCoinAndEquipment()
    {
        // Rolls the fight's rewards from the SceneTypeMgr row of GameControl.missionId during
        // Awake and stores them for settlement. Gold, magic stone and experience come straight
        // from the row, with the double-drop rate where it applies; up to seven item entries are
        // each rolled against their chance, some with pity counters. Level and Activity levels
        // then hand items and gold to individual recorded monsters, and Hide, Guard and Run levels
        // pack the whole drop onto the first recorded monster.
        SceneTypeMgr sceneTypeMgr = DataSingleton<SceneTypeMgr>.instance;
        GameControl gameControl = MonoSingleton<GameControl>.instance;
        string missionId = gameControl.missionId;
        //双倍掉落 倍率
        int rate = 1;
        if (!string.IsNullOrEmpty(missionId))
        {
            // The first character of the mission id is the mission type passed to
            // Tools.IsOpenDoubleReward; int.Parse throws if it is not a digit.
            int missionType = int.Parse(missionId.Substring(0, 1));//1-普通 2-精英 3-噩梦
            string mission = DataSingleton<UserMgr>.instance.GetCurrentMission(MissionType.Normal);

            // The rate doubles only when double reward is open for that type and the player's
            // current normal mission, read as a number, is above 10212.
            if (Tools.IsOpenDoubleReward(missionType) && !string.IsNullOrEmpty(mission) && int.Parse(mission) > 10212)
            {
                rate = 2;
            }
        }


        int dropGold = int.Parse(sceneTypeMgr.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.dropGold));
        // The talent bonus is applied before truncating to int, then the rate. Example: 100 gold
        // with a bonus of 0.5 and rate 2 gives (int)(100 * 1.5) * 2 = 300.
        dropGold = (int)(dropGold * (1 + DataSingleton<UserMgr>.instance.talentState.TalentGoldAdd())) * rate;
        SettleMentObjects.Add("dropGold", dropGold);

        // Magic stone gets the rate but no talent bonus; experience gets neither.
        int dropMagic = int.Parse(sceneTypeMgr.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.magicstone)) * rate;
        SettleMentObjects.Add("magicstone", dropMagic);

        int userExp = int.Parse(sceneTypeMgr.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.userExp));
        int heroExp = int.Parse(sceneTypeMgr.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.heroExp));
        SettleMentObjects.Add("userExp", userExp.ToString());
        SettleMentObjects.Add("heroExp", heroExp.ToString());

        string DropItem1 = sceneTypeMgr.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.dropItem1);
        // Each of dropItem1 to dropItem5 is read as "cid&chance&count"; an empty value gives cid
        // 0, which skips the roll below. count already includes the rate.
        int cid1 = string.IsNullOrEmpty(DropItem1) ? 0 : int.Parse(DropItem1.Split('&')[0]);
        float chance1 = string.IsNullOrEmpty(DropItem1) ? 0 : float.Parse(DropItem1.Split('&')[1]);
        int count1 = string.IsNullOrEmpty(DropItem1) ? 0 : int.Parse(DropItem1.Split('&')[2]) * rate;

        string DropItem2 = sceneTypeMgr.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.dropItem2);
        int cid2 = string.IsNullOrEmpty(DropItem2) ? 0 : int.Parse(DropItem2.Split('&')[0]);
        float chance2 = string.IsNullOrEmpty(DropItem2) ? 0 : float.Parse(DropItem2.Split('&')[1]);
        int count2 = string.IsNullOrEmpty(DropItem2) ? 0 : int.Parse(DropItem2.Split('&')[2]) * rate;

        string DropItem3 = sceneTypeMgr.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.dropItem3);
        int cid3 = string.IsNullOrEmpty(DropItem3) ? 0 : int.Parse(DropItem3.Split('&')[0]);
        float chance3 = string.IsNullOrEmpty(DropItem3) ? 0 : float.Parse(DropItem3.Split('&')[1]);
        int count3 = string.IsNullOrEmpty(DropItem3) ? 0 : int.Parse(DropItem3.Split('&')[2]) * rate;

        string DropItem4 = sceneTypeMgr.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.dropItem4);
        int cid4 = string.IsNullOrEmpty(DropItem4) ? 0 : int.Parse(DropItem4.Split('&')[0]);
        float chance4 = string.IsNullOrEmpty(DropItem4) ? 0 : float.Parse(DropItem4.Split('&')[1]);
        int count4 = string.IsNullOrEmpty(DropItem4) ? 0 : int.Parse(DropItem4.Split('&')[2]) * rate;

        string DropItem5 = sceneTypeMgr.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.dropItem5);
        int cid5 = string.IsNullOrEmpty(DropItem5) ? 0 : int.Parse(DropItem5.Split('&')[0]);
        float chance5 = string.IsNullOrEmpty(DropItem5) ? 0 : float.Parse(DropItem5.Split('&')[1]);
        int count5 = string.IsNullOrEmpty(DropItem5) ? 0 : int.Parse(DropItem5.Split('&')[2]) * rate;


        //物品配表格式：物品1的兼容id1&物品1兼容id2&物品1兼容id3,概率%&物品ID1&数量1,物品1的兼容id1&物品1兼容id2&物品1兼容id3,概率%&物品ID2&数量2

        string activityRewardItemIDs = sceneTypeMgr.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.dropItem6);

        // dropItem6 is read as two comma-separated entries by position, each split on '&' into the
        // same cid, chance and count fields as above; reading index 1 needs the second entry to be
        // present.
        int cid6 = string.IsNullOrEmpty(activityRewardItemIDs) ? 0 : int.Parse((activityRewardItemIDs.Split(','))[0].Split('&')[0]);
        float chance6 = string.IsNullOrEmpty(activityRewardItemIDs) ? 0 : float.Parse((activityRewardItemIDs.Split(','))[0].Split('&')[1]);
        int count6 = string.IsNullOrEmpty(activityRewardItemIDs) ? 0 : int.Parse((activityRewardItemIDs.Split(','))[0].Split('&')[2]) * rate;

        int cid7 = string.IsNullOrEmpty(activityRewardItemIDs) ? 0 : int.Parse((activityRewardItemIDs.Split(','))[1].Split('&')[0]);
        float chance7 = string.IsNullOrEmpty(activityRewardItemIDs) ? 0 : float.Parse((activityRewardItemIDs.Split(','))[1].Split('&')[1]);
        int count7 = string.IsNullOrEmpty(activityRewardItemIDs) ? 0 : int.Parse((activityRewardItemIDs.Split(','))[1].Split('&')[2]) * rate;

        int dropCid1 = 0;
        int dropCid2 = 0;
        int dropCid3 = 0;
        int dropCid4 = 0;
        int dropCid5 = 0;
        int dropCid6 = 0;
        int dropCid7 = 0;

        // Random.Range(0, 101) returns an int from 0 to 100 inclusive, so a chance of 30 succeeds
        // on 31 of 101 values; a chance of 100 or more always succeeds and a negative chance never
        // does.
        if (cid1 != 0)
        {
            if (UnityEngine.Random.Range(0, 101) <= chance1)
            {
                dropCid1 = cid1;
                // When the mission id starts with 2, item 1 has a pity counter in
                // ActivityFbMgr.elitPassCount1: a hit resets it to 0, a miss raises it, and the
                // third miss in a row forces the drop and resets it. Trace: 0, miss to 1, miss to
                // 2, then a miss makes 2 + 1 == 3, so the item drops and the counter returns to 0.
                if (MonoSingleton<GameControl>.instance.missionId.Substring(0, 1) == "2")
                {
                    DataSingleton<ActivityFbMgr>.instance.elitPassCount1 = "0";
                }
            }
            else
            {
                if (MonoSingleton<GameControl>.instance.missionId.Substring(0, 1) == "2")
                {
                    int missCount = int.Parse(DataSingleton<ActivityFbMgr>.instance.elitPassCount1);
                    if (missCount + 1 == 3)
                    {
                        dropCid1 = cid1;
                        DataSingleton<ActivityFbMgr>.instance.elitPassCount1 = "0";
                    }
                    else
                    {
                        DataSingleton<ActivityFbMgr>.instance.elitPassCount1 = (missCount + 1).ToString();
                    }
                }
            }
        }
        if (cid2 != 0)
        {
            if (UnityEngine.Random.Range(0, 101) <= chance2)
            {
                dropCid2 = cid2;
            }
        }
        if (cid3 != 0)
        {
            if (UnityEngine.Random.Range(0, 101) <= chance3)
            {
                dropCid3 = cid3;
                // Item 3 has the same three-miss pity counter, elitPassCount2, but tests the scene
                // row's type field for "2" instead of the mission id's first character.
                if (DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(gameControl.missionId, SceneTypeKey.type) == "2")
                {
                    DataSingleton<ActivityFbMgr>.instance.elitPassCount2 = "0";
                }
            }
            else
            {
                if (DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(gameControl.missionId, SceneTypeKey.type) == "2")
                {
                    int missCount = int.Parse(DataSingleton<ActivityFbMgr>.instance.elitPassCount2);
                    if (missCount + 1 == 3)
                    {
                        dropCid3 = cid3;

                        DataSingleton<ActivityFbMgr>.instance.elitPassCount2 = "0";
                    }
                    else
                    {
                        DataSingleton<ActivityFbMgr>.instance.elitPassCount2 = (missCount + 1).ToString();
                    }
                }
            }
        }
        if (cid4 != 0)
        {
            if (UnityEngine.Random.Range(0, 101) <= chance4)
            {
                dropCid4 = cid4;
                // Item 4 uses nightMareCount4 with a limit of 7 for scene rows of type "3": six
                // misses are counted, and the seventh miss in a row forces the drop.
                if (DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(gameControl.missionId, SceneTypeKey.type) == "3")
                {
                    DataSingleton<ActivityFbMgr>.instance.nightMareCount4 = "0";
                }
            }
            else
            {
                if (DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(gameControl.missionId, SceneTypeKey.type) == "3")
                {
                    int missCount = int.Parse(DataSingleton<ActivityFbMgr>.instance.nightMareCount4);
                    if (missCount + 1 == 7)
                    {
                        dropCid4 = cid4;

                        DataSingleton<ActivityFbMgr>.instance.nightMareCount4 = "0";
                    }
                    else
                    {
                        DataSingleton<ActivityFbMgr>.instance.nightMareCount4 = (missCount + 1).ToString();
                    }
                }
            }
        }
        if (cid5 != 0)
        {
            if (UnityEngine.Random.Range(0, 101) <= chance5)
            {
                dropCid5 = cid5;
            }
        }
        if (cid6 != 0)
        {
            if (UnityEngine.Random.Range(0, 101) <= chance6)
            {
                dropCid6 = cid6;
            }
        }
        if (cid7 != 0)
        {
            if (UnityEngine.Random.Range(0, 101) <= chance7)
            {
                dropCid7 = cid7;
            }
        }
        // Each successful roll adds its count to EquipNumber and that many ids to curentEquipIDs.
        // GetEquipIdByID is called once per unit, so a package id can resolve to a different item
        // for each unit; item 1 with count 2 that rolled a package may add two different ids.
        for (int i = 0; i < 7; i++)
        {
            if (i == 0 && dropCid1 != 0)
            {
                EquipNumber += count1;
                for (int k = 0; k < count1; k++)
                {
                    curentEquipIDs.Add(int.Parse(GetEquipIdByID(dropCid1.ToString())));
                }
            }
            if (i == 1 && dropCid2 != 0)
            {
                EquipNumber += count2;
                for (int k = 0; k < count2; k++)
                {
                    curentEquipIDs.Add(int.Parse(GetEquipIdByID(dropCid2.ToString())));
                }
            }
            if (i == 2 && dropCid3 != 0)
            {
                EquipNumber += count3;
                for (int k = 0; k < count3; k++)
                {
                    curentEquipIDs.Add(int.Parse(GetEquipIdByID(dropCid3.ToString())));
                }
            }
            if (i == 3 && dropCid4 != 0)
            {
                EquipNumber += count4;
                for (int k = 0; k < count4; k++)
                {
                    curentEquipIDs.Add(int.Parse(GetEquipIdByID(dropCid4.ToString())));
                }
            }
            if (i == 4 && dropCid5 != 0)
            {
                EquipNumber += count5;
                for (int k = 0; k < count5; k++)
                {
                    curentEquipIDs.Add(int.Parse(GetEquipIdByID(dropCid5.ToString())));
                }
            }
            if (i == 5 && dropCid6 != 0)
            {
                EquipNumber += count6;
                for (int k = 0; k < count6; k++)
                {
                    curentEquipIDs.Add(int.Parse(GetEquipIdByID(dropCid6.ToString())));
                }
            }
            if (i == 6 && dropCid7 != 0)
            {
                EquipNumber += count7;
                for (int k = 0; k < count7; k++)
                {
                    curentEquipIDs.Add(int.Parse(GetEquipIdByID(dropCid7.ToString())));
                }
            }
        }

        LevelManager _level = LevelManager.instance;
        EquipMgr equipMgr = DataSingleton<EquipMgr>.instance;
        ItemMgr itemMgr = DataSingleton<ItemMgr>.instance;

        Dictionary<string, string> dropCounts = new Dictionary<string, string>();
        int aiNumber = _level.RecordMonsterAIs.Count;
        // RecordMonsters is the same list object as LevelManager.RecordMonsterAIs, so the Remove
        // calls below shrink LevelManager's list too; aiNumber keeps the count from before any
        // removal.
        List<AI> RecordMonsters = _level.RecordMonsterAIs;
        if (GameControl.instance.gameType == GameType.Level || GameControl.instance.gameType == GameType.Activity
                || GameControl.instance.gameType == GameType.Activity1)
        {
            // Groups the rolled ids into id-to-count strings, so three units of one id become one
            // entry with "3".
            for (int j = 0; j < EquipNumber; j++)
            {
                if (dropCounts.ContainsKey(curentEquipIDs[j].ToString()))
                {
                    dropCounts[curentEquipIDs[j].ToString()] = (int.Parse((dropCounts[curentEquipIDs[j].ToString()])) + 1).ToString();
                }
                else
                {
                    dropCounts.Add(curentEquipIDs[j].ToString(), "1");
                }
            }

            if (GameControl.instance.gameType == GameType.Level || GameControl.instance.gameType == GameType.Activity)
            {
                GetAllObjects.Add("items", dropCounts);
                int index = 0;
                foreach (KeyValuePair<string, string> drop in dropCounts)
                {
                    SettleMentObjects.Add("dropItem" + index, drop.Key + "|" + drop.Value);

                    // Each grouped item goes to a random monster, which is then removed from the
                    // list; the range shrinks by one each time, matching the list's current
                    // length. A null or destroyed entry is still removed but receives nothing.
                    int i = UnityEngine.Random.Range(0, aiNumber - index);
                    if (RecordMonsters[i])
                    {
                        RecordMonsters[i].CoinsDieNumber = 1;
                        // The id and CoinsValue both come from the grouped key, and CoinsValue
                        // also shows the grouped count.
                        RecordMonsters[i].EquiptId = drop.Key;
                        // An id prefix of "11" reads the name from EquipMgr and "12" from ItemMgr;
                        // any other prefix leaves CoinsValue unchanged.
                        if (drop.Key.Substring(0, 2) == "11")
                        {
                            RecordMonsters[i].CoinsValue = equipMgr._GetValueByPropertyName(drop.Key.ToString(), EquipKey.name.ToString()) + "x" + drop.Value;
                        }
                        else if (drop.Key.Substring(0, 2) == "12")
                        {
                            RecordMonsters[i].CoinsValue = itemMgr._GetValueByPropertyName(drop.Key.ToString(), ItemKey.name.ToString()) + "x" + drop.Value;
                        }
                        RecordMonsters[i].dropObjectType = DropObjectType.Equipment;
                        if (Tools.GetDataIdType(RecordMonsters[i].EquiptId, false) == DataIdType.Equip)
                        {
                            RecordMonsters[i].CoinsObject = NEquipmentPrefab;
                        }
                        else
                        {
                            RecordMonsters[i].CoinsObject = EquipmentPrefab;
                        }
                    }
                    RecordMonsters.Remove(RecordMonsters[i]);
                    index++;
                }
                // If every monster already carries an item, no gold is assigned and the method
                // ends here.
                if (aiNumber - index <= 0)
                {
                    return;
                }
                // Gold is split over the monsters still in the list. Example: 1000 gold over 8
                // monsters gives JinBi 125 and RmdJb 41; a share drawn from 112 to 136 then yields
                // 2 or 3 dropped coins (share / 41), each labelled 41.
                int JinBi = dropGold / (aiNumber - index);
                // RmdJb is the value shown per coin and is at least 1, so the division below never
                // divides by zero even when JinBi is below 3.
                int RmdJb = Mathf.Max(1, JinBi / 3);
                int remainingGold = dropGold;
                for (int i = 0; i < RecordMonsters.Count; i++)
                {
                    if (RecordMonsters[i] != null)
                    {
                        if (remainingGold > 0)
                        {
                            // Each monster's share varies by ±10% around JinBi, from 90 up to 109
                            // when JinBi is 100. Shares are taken from remainingGold until it
                            // reaches zero, and later monsters get no coins.
                            int share = UnityEngine.Random.Range((int)(JinBi - JinBi * 0.1f), (int)(JinBi + JinBi * 0.1f));
                            remainingGold -= share;
                            // Integer division drops the remainder, so the coins shown add up to
                            // at most the share; a share below RmdJb gives 0 coins.
                            RecordMonsters[i].CoinsDieNumber = share / RmdJb;
                            RecordMonsters[i].CoinsValue = DataSingleton<LocalizationMgr>.instance.GetValue("金币+{0}", RmdJb.ToString());
                            RecordMonsters[i].dropObjectType = DropObjectType.GoldCoins;
                            RecordMonsters[i].CoinsObject = GoldCoinsPrefab;

                        }
                        else
                        {
                            // Monsters after the gold runs out are reset to no coins, so no
                            // earlier value carries over.
                            RecordMonsters[i].CoinsDieNumber = 0;
                            RecordMonsters[i].CoinsValue = string.Empty;
                            RecordMonsters[i].dropObjectType = DropObjectType.GoldCoins;
                        }
                    }
                }
            }
        }
        // Hide, Guard and Run levels do not spread drops: the coin model and, when any item
        // rolled, the equipment model go onto the first recorded monster together with six coins
        // of dropGold / 6 each. Example: 100 gold gives six coins of 16. This needs at least one
        // recorded monster.
        if (GameControl.instance.gameType == GameType.Hide || GameControl.instance.gameType == GameType.Guard || GameControl.instance.gameType == GameType.Run)
        {
            List<DropDownObjectModel> DDOModel = new List<DropDownObjectModel>();
            DropDownObjectModel DDODropCoinModel = new DropDownObjectModel();
            DDODropCoinModel.DropGameObject = GoldCoinsPrefab;
            DDODropCoinModel.DropType = DropObjectType.GoldCoins;
            DDOModel.Add(DDODropCoinModel);

            DropDownObjectModel DDODropObjectModel = new DropDownObjectModel();
            if (EquipNumber > 0)
            {
                DDODropObjectModel.DropGameObject = NEquipmentPrefab;
                DDODropObjectModel.DropType = DropObjectType.Equipment;
                DDOModel.Add(DDODropObjectModel);
            }

            List<DropEquipInforModel> DEIModel = new List<DropEquipInforModel>();
            // dropCounts is still empty here because the Level branch above did not run for these
            // types, so this grouping starts fresh.
            for (int j = 0; j < EquipNumber; j++)
            {
                if (dropCounts.ContainsKey(curentEquipIDs[j].ToString()))
                {
                    dropCounts[curentEquipIDs[j].ToString()] = (int.Parse((dropCounts[curentEquipIDs[j].ToString()])) + 1).ToString();
                }
                else
                {
                    dropCounts.Add(curentEquipIDs[j].ToString(), "1");
                }
            }

            int index = 0;
            foreach (KeyValuePair<string, string> drop in dropCounts)
            {
                SettleMentObjects.Add("dropItem" + index, drop.Key + "|" + drop.Value);
                DropEquipInforModel DEI = new DropEquipInforModel();
                DEI.EquipID = drop.Key;
                DEI.EquipNumber = int.Parse(drop.Value);
                DEIModel.Add(DEI);
                index++;
            }
            GetAllObjects.Add("items", dropCounts);

            DropGoldCoinInforModel DGCIModel = new DropGoldCoinInforModel();
            DGCIModel.GoleCoinNumber = 6;
            DGCIModel.GoldCoinValue = (dropGold / 6).ToString();
            RecordMonsters[0].HideLevel_DropObjects = DDOModel;
            RecordMonsters[0].HideLevel_DropCoinInfor = DGCIModel;
            RecordMonsters[0].HideLevel_DropEquipInfor = DEIModel;
        }

    }

    /// <summary>
    /// 初始化活动1物品
    /// </summary>
    /// <param name="stage"></param>
    public void InitActivity1Rewards(int stage)
    {
        // For Activity1 only: reads the rewards dictionary from ActivityCondition and stores it
        // under "items" in GetAllObjects, replacing any earlier value instead of adding a second
        // key. Other game types leave GetAllObjects untouched.
        Dictionary<string, string> rewardsDic = new Dictionary<string, string>();
        if (GameControl.instance.gameType == GameType.Activity1)
        {
            GetHeroOldExp();
            Debuger.Log("InitPlayer Rewards Activity Id : " + GameControl.instance.ActivityId);
            rewardsDic = ActivityCondition.instance.GetRewardsDic();

            string oldstageString = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(GameControl.instance.ActivityId, ActivityFbKey.rewards1);

            if (!GetAllObjects.ContainsKey("items"))
            {
                GetAllObjects.Add("items", rewardsDic);
            }
            else
            {
                GetAllObjects["items"] = rewardsDic;
            }
        }

    }

    /// <summary>
    /// Resolves a dropped id to a concrete item id. Ids starting with "13" are packages whose bags
    /// value in PackageMgr is an '&amp;'-separated list, and one entry is picked uniformly at
    /// random; Random.Range with an int maximum excludes it, so "a&amp;b&amp;c" yields each entry
    /// with chance 1/3. An empty bags value is logged as an error and gives an empty string; any
    /// other id is returned unchanged.
    /// </summary>
    private string GetEquipIdByID(string OldEquipId)
    {
        string ResultStr = string.Empty;

        if (OldEquipId.Substring(0, 2) == "13")
        {
            string packageIDNew = DataSingleton<PackageMgr>.instance._GetValueByPropertyName(OldEquipId, PackageKey.bags.ToString());
            if (!string.IsNullOrEmpty(packageIDNew))
            {
                string[] packgelistNew = packageIDNew.Split('&');

                int ran_id = UnityEngine.Random.Range(0, packgelistNew.Length);
                ResultStr = packgelistNew[ran_id];
            }
            else
            {
                Debuger.LogError("PackageID is null!");
            }
        }
        else
        {
            ResultStr = OldEquipId;
        }

        return ResultStr;
    }

    /// <summary>
    /// 设置英雄的出生点
    /// </summary>
    /// <param name="player"></param>
    /// <param name="positionCode"></param>
    public void SetPosition(GameObject player, int positionCode)
    {
        // Places a hero at the spawn axis for position code 1, 2 or 3 (the scene objects BAxis,
        // DAxis, FAxis), taking the position from the axis and the rotation from its parent. Any
        // other code leaves targetObject null and the next line throws.
        GameObject targetObject = null;
        if (positionCode == 1)
        {
            targetObject = GameObject.Find("BAxis");
        }
        else if (positionCode == 2)
        {
            targetObject = GameObject.Find("DAxis");
        }
        else if (positionCode == 3)
        {
            targetObject = GameObject.Find("FAxis");
        }

        player.transform.position = targetObject.transform.position;
        player.transform.rotation = targetObject.transform.parent.rotation;
    }

    /// <summary>
    /// Counts unpaused fight time and, once it reaches one second, takes the one-time
    /// old-experience snapshot. Nothing is counted before FightStart, after game over or while
    /// TimeManager has time stopped, so the snapshot comes one second of active fighting in.
    /// </summary>
    void Update()
    {
        if (!LevelManager.instance.FightStart)
        {
            return;
        }

        if (LevelManager.instance.IsGameOvers)
        {
            return;
        }

        if (TimeManager.instance.IsStopTime())
        {
            return;
        }

        TempTime += Time.deltaTime;

        if (OpenGetOldExp && TempTime >= 1.0f)
        {
            GetHeroOldExp();
            OpenGetOldExp = false;
        }
    }


    /// <summary>
    /// 操作教学中英雄上下阵
    /// </summary>
    /// <param name="id"></param>
    /// <param name="positionCode"></param>
    /// <param name="targetPosition"></param>
    public void CreateTeachRole(string id, int positionCode, Transform targetPosition)
    {
        // Places a teach hero on a slot: creates it at the given transform, assigns its position
        // code and the name Player plus that code, records the id in SaveLevelData for codes 1 to
        // 3, then refreshes LevelManager's roles and ChangePosition's player list so both see the
        // new hero. Codes outside 1 to 3 still spawn and name the hero but record no id.
        GameObject roles = HeroCreator.CreateTeachPlayerHero(id);
        roles.transform.position = targetPosition.position;
        roles.transform.rotation = targetPosition.rotation;
        AnimationController animCtrl = roles.GetComponentInChildren<AnimationController>();
        animCtrl.PositionCode = positionCode;

        changePosition.SetNavAvoidancePriority();

        roles.name = "Player" + positionCode;

        if (positionCode == 1)
        {
            SaveLevelData.instance.player1Id = id;
        }
        else if (positionCode == 2)
        {
            SaveLevelData.instance.player2Id = id;
        }
        else if (positionCode == 3)
        {
            SaveLevelData.instance.player3Id = id;
        }

        LevelManager.instance.RefreshRoles();
        ChangePosition.instance.GetPlayers();
    }

    protected override void OnRelease()
    {
        base.OnRelease();
    }
}
