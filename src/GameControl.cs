/*
 * Holds state for the current scene or battle as public fields on a singleton that other code
 * writes and reads. In this document MovieCameraControl reads gameType and missionId to decide
 * whether a cutscene may play, and MovieCameraData reads missionId to find the scene's boss. The
 * fields are grouped by prefix, such as the godPvp lists, the Lord_ and Crystal values and the
 * WorldBoss_ figures. Beyond ResetGameControl, which clears only a few of them, the class has no
 * behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameControl : MonoSingleton<GameControl>
{
    #region public
    //用于修改所有光照效果的全局变量
    public bool isFightLightBattle = false;
    public MainPageKey mainPageKey;
    /// <summary>
    /// PVP ID
    /// </summary>
    public string pvpUserId;
    /// <summary>
    /// 游戏场景种类
    /// </summary>
    public GameType gameType;
    public GameObject MissionMap;
    /// <summary>
    /// 游戏场景
    /// </summary>
    public string sceneName = string.Empty;
    /// <summary>
    /// 当前世界场景中的地形
    /// </summary>
    public string terrainName = string.Empty;


    /// <summary>
    /// godPvpPlayers and godPvpEnemys sit beside three per-team lists for each side, and nothing in
    /// this class keeps them in step, so code that changes one list must update the matching ones
    /// itself.
    /// </summary>
    public List<string> godPvpPlayers = new List<string>();
    public List<string> godPvpPlayerTeam1 = new List<string>();
    public List<string> godPvpPlayerTeam2 = new List<string>();
    public List<string> godPvpPlayerTeam3 = new List<string>();
    public List<string> godPvpEnemys = new List<string>();
    public List<string> godPvpEnemyTeam1 = new List<string>();
    public List<string> godPvpEnemyTeam2 = new List<string>();
    public List<string> godPvpEnemyTeam3 = new List<string>();
    public List<string> godPvpEnemysSkinIds = new List<string>();
    public int GodPvpType = 0;
    public int WinRound = 0;
    public int DefeatRound = 0;
    

    /// <summary>
    /// 主堡ID
    /// </summary>
    public string LordID = string.Empty;

    public int Lord_Owner = 0;
    public int Lord_Position = 0;
    public List<string> LordPlayerDatas = new List<string>();
    public int Lord_State = 9;

    /// <summary>
    /// 玩家血量
    /// </summary>
    public int CrystalCurrentBlood = 0;

    [HideInInspector]
    /// <summary>
    /// 玩家当前技能的扣血量
    /// </summary>
    public int CrystalHurt = 0;

    /// <summary>
    /// 玩家最大血量
    /// </summary>
    public int CrystalMaxBlood = 0;

    public List<string> LordEnemyIds = new List<string>();

    /// <summary>
    /// 怪物血量
    /// </summary>
    public List<float> LordPlayerBlood = new List<float>();

    /// <summary>
    /// 公会等级
    /// </summary>
    public int Lord_GuildLevel = 0;
    /// <summary>
    /// 我的公会等级
    /// </summary>
    public int Lord_MyGuildLevel = 0;

    public List<GuildCZData> guildCZList = new List<GuildCZData>();

    public string ClimbId = string.Empty;

    public string GuildOver = string.Empty;

    public int activtyModuleType = 0;
    public string Hunt_MonsterId = string.Empty;
    /// <summary>
    /// Read by MovieCameraControl.IsCanOpen, which swaps its first character for "1" to find the
    /// matching mission record. MovieCameraData uses it as the key for the scene's boss list.
    /// </summary>
    public string missionId = string.Empty;
    public string ActivityId = string.Empty;

    public string MidasBoss_MonsterId = string.Empty;
    public string Fb = string.Empty;

    /// <summary>世界boss id
    /// </summary>
    public string WorldBoss_MonsterId = string.Empty;
    public int myCurPoint = 0;
    public int hurtPoint = 0;
    public float WorldBoss_CurrentHp = 0;
    public float WorldBoss_RealTime = 0;

    public string ProtossType = string.Empty;

    public string ProtossWinOrFail = string.Empty;

    public string baseProtoss = string.Empty;
    public string lootProtoss = string.Empty;

    public string logId = string.Empty;

    /// <summary>
    /// 显示战斗队形
    /// </summary>
    public string IsShowFightOrder = string.Empty;
    /// <summary>
    /// 是否发送战前鱼群预测  0发送，1不发送，判断v1评分用
    /// </summary>
    public string IsSendForecase = "0";

    /// <summary>
    /// 是否跳过战斗表现
    /// </summary>
    public int isSkipAnimation = 0;
    /// <summary>
    /// 奖励双倍
    /// </summary>
    public int[] RewardDouble = new int[4];

    #region 攻城掠地

    public int robShipId;//占领镖车的id
    public int robShipCid;//占领镖车的占领公会id

    #endregion

    /// <summary>
    /// 进入战斗时，战斗开关状态
    /// </summary>
    public AutoFightState autoFightState;

    #endregion

    #region protected
    #endregion

    #region private
    #endregion
    #region Constructors

    #endregion
    #region Functions
    protected override void OnRelease()
    {
        base.OnRelease();
    }

    /// <summary>
    /// Clears only pvpUserId, sceneName and activtyModuleType; every other field keeps its last
    /// value. sceneName becomes null here although it starts as string.Empty, so readers should
    /// test it with string.IsNullOrEmpty.
    /// </summary>
    public void ResetGameControl()
    {
        pvpUserId = string.Empty;
        sceneName = null;
        activtyModuleType = 0;
    }


    #endregion

}
