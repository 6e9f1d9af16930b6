/*
 * Bootstraps the persistent game root: on Start it survives scene loads, publishes itself through
 * the static instance, and builds either the client-side SceneMng or the server-side
 * ServerGameMng, depending on isClientGame. The two mode properties combine that flag with the
 * current GameControl game type, so guild PvP runs as the server side when isClientGame is false.
 * In that server mode, Update pushes state through ServerGameMng at most about every two seconds,
 * and LoginGuildPvpSocket sends the socket login request through SocketRequestControl. With
 * isDevelop on, OnGUI draws buttons that trigger login, scene entry, a data request and a test
 * add-player broadcast.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏系统
/// 负责初始化游戏管理内容与核心管理
/// </summary>
public class GameCenter : MonoBehaviour
{
    #region 开关
    /// <summary>
    /// 是否客户端模式
    /// </summary>
    public bool isClientGame = true;

    /// <summary>
    /// 是否开启开发模式
    /// </summary>
    public bool isDevelop = false;

    /// <summary>
    /// 是否启动省电模式
    /// </summary>
    public bool lowerPower = false;
    #endregion

    #region 静态变量
    /// <summary>
    /// 实例引用
    /// </summary>
    public static GameCenter instance = null;

    /// <summary>
    /// 场景管理相关
    /// </summary>
    public static SceneMng sceneMng = null;

    /// <summary>
    /// 服务端-游戏管理相关
    /// </summary>
    public static ServerGameMng serverGameMng = null;
    #endregion

    /// <summary>
    /// Real-time stamp of the last server push. It moves only when a push is sent, so once two
    /// seconds have passed, Update checks every frame until the sending conditions hold.
    /// </summary>
    protected float lastUpdateTime = 0;
    protected float updateIntervalTime = 2f;
    protected bool startEnter = false;

    /// <summary>
    /// True only on the non-client side of guild PvP. That side pushes updates, and it logs in and
    /// binds with uid "0".
    /// </summary>
    public bool needSendAction
    {
        get { return MonoSingleton<GameControl>.instance.gameType == GameType.Guild_Pvp && !isClientGame; }
    }

    public bool isGuildPvpClient
    {
        get { return MonoSingleton<GameControl>.instance.gameType == GameType.Guild_Pvp && isClientGame; }
    }
    #region 程序入口
    void Start()
    {
        // Keeps this object through level loads, so instance and the static managers survive
        // EnterScene loading the PvP level.
        DontDestroyOnLoad(gameObject);
        instance = this;
        BeforeInit();
        Init();
    }

    private void BeforeInit()
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        if (isClientGame)
        {
            sceneMng = SceneMng.CreateNew();
            StartHeartbeat();
        }
        else
        {
            serverGameMng =  ServerGameMng.CreateNew();
        }
    }

    #endregion

    void Update()
    {
        if (Time.realtimeSinceStartup - lastUpdateTime > updateIntervalTime)
        {
            if (needSendAction && serverGameMng != null)
            {
                serverGameMng.Server_S2C_UpdateInfo();
                lastUpdateTime = Time.realtimeSinceStartup;
            }
        }
    }

    #region 游戏相关

    /// <summary>
    /// 进入场景
    /// </summary>
    public void EnterScene()
    {
        startEnter = true;
        MonoSingleton<GameControl>.instance.gameType = GameType.Guild_Pvp;
        MonoSingleton<GameControl>.instance.sceneName = "Level_PVP";
        MonoSingleton<GameControl>.instance.terrainName = "level_pvp1";
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("level_pvp1");
    }


    /// <summary>
    /// 测试用单人加入
    /// </summary>
    public void TestS2C_AddObejct()
    {
        Messenger.Broadcast("S2C_AddObejct");
    }

    void StartHeartbeat()
    {
        
    }

    public void LoginGuildPvpSocket()
    { 
        // The server side sends isHost 0 and uid "0"; a client sends isHost 1 and its stored uid.
        int wb = needSendAction ? 0 : 1;
        Dictionary<object, object> param = new Dictionary<object, object>();
        string uid = needSendAction ? "0" : DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + string.Empty);
        param.Add("uid", uid);
        param.Add("isHost", wb);
       MonoSingleton<SocketRequestControl>.instance.SendRequest((int)SocketProtocol.LoadSocket, param);
    }

    void OnGUI()
    { 
        if(!isDevelop)
        {
            return;
        }
        if (GUILayout.Button("loginGuildPvp"))
        {
            LoginGuildPvpSocket();
        }

        if(GUILayout.Button("enterScene"))
        {
            EnterScene();
        }

        if(GUILayout.Button("reqData"))
        {
            DataSingleton<GuildPvpMgr>.instance.ReqGuildPvpData();
        }

        if (GUILayout.Button("addPlayer"))
        {
            TestS2C_AddObejct();
        }
    }
    #endregion
}
