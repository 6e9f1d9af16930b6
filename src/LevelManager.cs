/*
 * Runs one battle scene as a MonoSingleton: it finds the fighters, watches each frame for victory
 * or defeat according to the current GameType, and starts the settlement that follows.
 * RefreshRoles rebuilds the cached player, monster and trap arrays from scene tags, and almost
 * every query and check here reads those caches. Update clears stale targets, moves the target
 * rings and guidepost, then runs the win and loss checks; a decided fight starts coroutines that
 * play the end animation, send a server request and place a result page under the UI camera.
 * One-shot flags (IsSettleData, updateEnabled_, SendGameFailOnce, hasSendData,
 * isSendGodPvpRequest) let each fight settle only once. Awake subscribes Messenger events that
 * OnRelease removes again, so the two lists must stay paired.
 */
using System.Collections.Generic;

using UnityEngine;

using System.Collections;

using System;

using CinemaDirector;

using EZData;




using AnimationOrTween;

public class LevelManager : MonoSingleton<LevelManager>

{

    /// <summary>
    /// Target chosen for the whole team. ClearTargetObject and UpdateGlobalTargetObject reset it to
    /// null when it dies, goes inactive or becomes unselectable, and while it is set both
    /// all-monsters-dead checks report false.
    /// </summary>
    public GameObject globalTargetObject;

    /// <summary>
    /// Target of the slot-one hero. Update passes it to ShowBottomTarget every frame, so a non-null
    /// value keeps a ring under it; ClearTargetObject and UpdateMasterTargetObject null it under
    /// the same rules as the global target.
    /// </summary>
    public GameObject masterTargetObject;

    public ClimbRewards CurrentClimbRewards;
    
    //取得初始数据

    [HideInInspector]
    public Dictionary<string, string> ClimbRewardData = new Dictionary<string, string>();
    
    /// <summary>
    /// Dictionary of string values, created empty next to ClimbRewardData and, like it, hidden from
    /// the Inspector.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, string> TempClimbRewardData = new Dictionary<string, string>();

    public float ChangeModelPropertyMultiple = 1.1f;

    //第一次登陆的数据

    public Dictionary<string, object> firstPassData;

    //是否是第一次战斗

    [NonSerialized]

    public bool isFirstFight;



    /// <summary>
    /// Delay in seconds kept as a tunable; the settlement coroutines in this class pass their own
    /// literal waits.
    /// </summary>
    public float WaitorTimeForGameOver = 2f;



    /// <summary>
    /// Seconds StartFight waits before setting FightStart, except in teaching scenes, which wait
    /// one frame.
    /// </summary>
    public float FithtStart = 2.2f;

    /// <summary>
    /// Gate for the first two three-round PVP rounds: GodPvpRoundListener and GodPvpTimeOverLose
    /// record a round 1 or 2 result only while this is true.
    /// </summary>
    [NonSerialized]

    public bool IsGodPvpRoundStart = true;



    /// <summary>
    /// Per-round outcomes of the three-round PVP mode, appended in order: true for a won round,
    /// false for a lost one.
    /// </summary>
    [HideInInspector]

    public List<bool> godPvpRoundResult = new List<bool>();



    public Dictionary<string, int> PlayerState = new Dictionary<string, int>();



    private float toSmallRingWaitTime = 1f;



    public UIAnimationModel PlayUIAnimationData;



    [HideInInspector]
    public GameObject AmodelChangeModelEfect;



    /// <summary>
    /// Name of the map area shown at Start; ControllerMap turns on the Map-tagged object with this
    /// name, and coin drops store it on each coin controller.
    /// </summary>
    public string CurrentMapArea;

    public InScenceAreaList[] MapAreas;



    public List<AI> RecordMonsterAIs;

    public CameraParamModel CameraChangeParam;

    [HideInInspector]

    public string CurrentCameraParamName;



    /// <summary>
    /// Becomes true once StartFight finishes waiting or a ClimbAddBuffs message arrives.
    /// </summary>
    [HideInInspector]

    public bool FightStart;



    [HideInInspector]

    public bool TeamSkillInPvp;

    //战斗是否更新

    public bool updateEnabled_;



    //控制是否更新

    protected bool controlEnabled_;



    /// <summary>
    /// Set one frame after SetGameOver broadcasts; it stops the condition timers, the guidepost and
    /// pending teaching-mode resurrections.
    /// </summary>
    public bool IsGameOvers;



    [NonSerialized]

    public bool IsGather;

    //天界乱舞第三轮是否结束

    [NonSerialized]

    public bool IsGodPvpRoundOver;



    /// <summary>
    /// The three round flags are only cleared here, through ResetGodPvpRound, at the end of each
    /// round.
    /// </summary>
    [HideInInspector]

    public bool IsGodPvpRound1;



    [HideInInspector]

    public bool IsGodPvpRound2;



    [HideInInspector]

    public bool IsGodPvpRound3;



    [HideInInspector]

    public bool IsPlayGodPvpOverAnim;



    /// <summary>
    /// Set when the world-boss fight time runs out, beside IsSettleDateBack.
    /// </summary>
    public bool isPlayMovie;



    /// <summary>
    /// ActivityOver waits while this is true before showing the activity settlement page.
    /// </summary>
    [NonSerialized]

    public bool isPlayingBeginAnimation;



    //是否设置视频参数

    public bool SetfieldOfView;



    /// <summary>
    /// Set by many end paths here (key settlement, hunting timeout, failures with no request,
    /// world-boss and guild endings) to record that the result can be treated as back.
    /// </summary>
    [NonSerialized]

    public bool IsSettleDateBack;



    [NonSerialized]

    public bool IsGiveDefeat;



    /// <summary>
    /// Role-death fail rules, one entry per "name,count" pair parsed in GameFailInit or restored
    /// from SaveLevelData; IsGameFailByCondition fails the fight as soon as an entry reaches zero.
    /// </summary>
    [HideInInspector]

    public KillPlayerModel[] killPlayerModels;



    /// <summary>
    /// Countdown in seconds to a time-out defeat. GameFailInit sets it, using float.MaxValue when
    /// the configured value is zero, and IsGameFailByCondition subtracts each frame's deltaTime.
    /// </summary>
    [NonSerialized]

    public float GameOverMaxTime;



    /// <summary>
    /// Deaths counted in the current three-round PVP round; a round ends when one side's count
    /// equals its team size, and ResetGodPvpDieNum zeroes both counts.
    /// </summary>
    [HideInInspector]

    public int GodPvpEnemyDieNum;



    [HideInInspector]

    public int GodPvpPlayerDieNum;



    /// <summary>
    /// Max HP of the world boss, read in Start from the first object tagged Monster.
    /// </summary>
    public int initWorldBossHp;



    public GameObject WorldBoss;



    /// <summary>
    /// Damage total that GetWorldBossTotalDamage turns into text for the world-boss damage request.
    /// </summary>
    public int worldBossTotalDamage;



    [HideInInspector]

    public bool WorldBossIsEnd;



    #region private初始化参数

    /// <summary>

    /// 怪物对象

    /// </summary>

    private GameObject[] gos;



    /// <summary>

    /// 玩家对象

    /// </summary>

    private GameObject[] goPs;



    /// <summary>

    /// 怪物AI组件合集

    /// </summary>

    private AI[] _monsterAIList;



    /// <summary>

    /// 玩家对象组件合集

    /// </summary>

    private AI[] playerAIs;

    #endregion



    #region 显示目标

    /// <summary>
    /// Prefabs for the move markers; Awake loads them from Resources, and SetMoveTarget
    /// instantiates each once.
    /// </summary>
    public GameObject singleMoveTargetPrefab;



    public GameObject gatherMoveTargetPrefab;



    /// <summary>
    /// Lazily created marker instances, reused on every later call instead of being created again.
    /// </summary>
    private GameObject singleMoveTarget_;



    private GameObject gatherMoveTarget_;



    /// <summary>
    /// Prefab for the marker that floats above the attacked monster, instantiated once in
    /// SetMonsterTarget.
    /// </summary>
    public GameObject enemyTargetPrefab;



    private GameObject enemyTarget_;



    /// <summary>
    /// Ring prefabs for ShowBottomTarget: the plain ring when no global target exists, the global
    /// ring when one does.
    /// </summary>
    public GameObject enemyTargetBottomPrefab;



    public GameObject enemyGlobalTargetBottomPrefab;



    private GameObject enemyTargetBottom_;



    private GameObject enemyGlobalTargetBottom_;



    /// <summary>
    /// Particle systems of the single move marker, replayed each time the marker moves.
    /// </summary>
    private ParticleSystem[] effects;



    /// <summary>
    /// Particle systems found in the active ring on each ShowBottomTarget call and resized to the
    /// target's NavMeshAgent radius.
    /// </summary>
    private ParticleSystem particle1_;



    private ParticleSystem particle2_;



    private ParticleSystem particle3_;



    /// <summary>
    /// NavMeshAgent of the object under the ring; its radius sets the ring size.
    /// </summary>
    private NavMeshAgent navComponent;



    private float tempSize;



    /// <summary>
    /// Number of half-unit steps by which the agent radius exceeds 1, used to enlarge the ring.
    /// </summary>
    private int temp;
    #endregion


    /// <summary>
    /// GameObject of the hero whose position code is 1; RefreshRoles sets it, and the guidepost is
    /// spawned and moved at its position.
    /// </summary>
    private GameObject posOnePlayer;



    /// <summary>
    /// AI references for the heroes in position codes 1, 2 and 3. RefreshRoles overwrites them only
    /// when it finds that code, and clears them first only in the two key modes.
    /// </summary>
    private AI posOnePlayerAI;



    /// <summary>
    /// Public flag, not read or written in this class.
    /// </summary>
    public bool DoorIsShow;



    private AI posTwoPlayerAI;



    private AI posThreePlayerAI;



    /// <summary>
    /// StarCondision on this GameObject, taken in Start; its IsPass drives victory in most modes.
    /// </summary>
    private StarCondision sc;



    /// <summary>
    /// Portal object found by name in Start; the guidepost points toward it when no monster is
    /// targeted.
    /// </summary>
    [HideInInspector]

    public GameObject goChuansongmen;



    /// <summary>
    /// True while a hero's awake effect plays; IEPlayAwakeEffect clears it when the wait ends,
    /// outside PVP-style modes.
    /// </summary>
    [HideInInspector]

    public bool IsPlayAwakeEffects;



    /// <summary>
    /// Field-of-view value kept for map areas; this class does not read it.
    /// </summary>
    [HideInInspector]

    public float areaFieldView;



    public string ShowRedByPlayer;

    //触发传送的传送点



    public GameObject TransportDoor;

    //存储装置的中央位置



    [HideInInspector]

    public Vector3 AxisPosition;

    /// <summary>
    /// Axis pose saved in Awake and written back in ResetPlayerLiver before the heroes are rebuilt.
    /// </summary>
    [HideInInspector]

    public Quaternion AxisRotation;



    /// <summary>
    /// Key count delivered by the MidasSettlement message.
    /// </summary>
    [HideInInspector]

    public int KeyNumber;





    /// <summary>
    /// AI whose awake effect is playing, cleared when the effect's wait ends.
    /// </summary>
    [HideInInspector]

    public AI IsAwakingAI;





    /// <summary>
    /// Set by the MidasGameOver message when the key-mode timer ends.
    /// </summary>
    [HideInInspector]

    public bool SceneChangeBlack;



    private float TempSceneChangeBlackTime;



    /// <summary>
    /// Per-effect hit records that FixedAI checks and extends so a fixed effect counts each AI only
    /// once.
    /// </summary>
    [HideInInspector]

    public List<FixedHitAI> FixedHitData;



    /// <summary>
    /// UISprite found by name in Start, when that object exists.
    /// </summary>
    [HideInInspector]

    public UISprite ChangeBlackGo;



    /// <summary>
    /// Distance setting for guide behaviour; this class keeps it but does not read it.
    /// </summary>
    public float GuideDistanceToMonster = 10f;



    /// <summary>

    /// 引导标志

    /// </summary>



    public bool GuildePostAvaliable;



    /// <summary>
    /// When true the guidepost points toward the closest monster (or the portal if none); when
    /// false it always points toward the portal.
    /// </summary>
    public bool GuildePostMonster;



    /// <summary>

    /// 引导标志生成时间

    /// </summary>

    [HideInInspector]

    public float GuidepostWaitTime = 0.5f;



    /// <summary>
    /// Guidepost created by CreateGuidepost, hidden at first and then shown and turned by
    /// UpdateGuidepost.
    /// </summary>
    private GameObject GuidepostInScene;



    private bool IsSHowGuidepost;



    /// <summary>

    /// 役使场景玩家生成点

    /// </summary>

    public GameObject CreatePlayerPosition;







    /// <summary>

    /// 役使场景怪物生成点

    /// </summary>

    public GameObject CreateEnemyPosition;







    /// <summary>
    /// Seconds the slot-one hero has gone without a target; the guidepost appears once this reaches
    /// 1 and is hidden and reset when a target exists.
    /// </summary>
    private float WaitShowGuidePost;



    /// <summary>
    /// Starts at 2 and grows by one for each hero made by AsyCreateActivityHero.
    /// </summary>
    private int heroCount = 2;



    private int GuidepostNumber;













    /// <summary>
    /// Countdown to a time-based victory, set in GameFailInit for the first level and reduced in
    /// IsGameFailByCondition; Update's default branch wins when it reaches zero.
    /// </summary>
    [HideInInspector]

    public float GameSuccessTime;















    /// <summary>
    /// Map-tagged objects found at Start; ControllerMap shows only the one whose name matches the
    /// area.
    /// </summary>
    [HideInInspector]

    public GameObject[] Maps;



    [HideInInspector]

    public bool IsGameSuccess;



    /// <summary>
    /// Frame of the last RefreshRoles call; freshFrame is set to the same value.
    /// </summary>
    private int lastRefreshFrame = 0;



    private int freshFrame = 0;



    /// <summary>
    /// Objects tagged Trap_Monster and their AIs, rebuilt by RefreshRoles; FindTargetAI searches
    /// them last.
    /// </summary>
    private GameObject[] Trap_Monster;



    private AI[] Trap_MonsterAIs;



    /// <summary>
    /// Teaching-mode countdown to respawning the heroes; Awake and each respawn reload it from the
    /// Teach_gPlayerLive constant.
    /// </summary>
    public float WaitResetLiveTime;



    public float GodPvpRoundResetTime;



    private bool isGod;



    /// <summary>
    /// Guards the request in the three-round PVP, ship-raid and Lord modes so Update sends it only
    /// once.
    /// </summary>
    private bool isSendGodPvpRequest;



    /// <summary>
    /// Set when the third three-round PVP round ends; Update starts NewPvpOver only after this.
    /// </summary>
    private bool isGodPvpRealOver;



    /// <summary>
    /// Makes SendServerData a one-shot: after the first call later calls return before sending.
    /// </summary>
    private bool hasSendData;



    public int resultType;



    /// <summary>
    /// Lets each fail reason broadcast GameFailPlayerAIAnimation only once, even though the checks
    /// run every frame.
    /// </summary>
    [HideInInspector]

    public bool SendGameFailOnce = true;



    /// <summary>
    /// Cleared when a fight is decided; Update then skips every win and loss check.
    /// </summary>
    private bool IsSettleData = true;



    #region 公会教学参数

    /// <summary>

    /// 战斗统计数据(教学模式)

    /// </summary>

    [HideInInspector]

    public GuildUserKillData gukd = new GuildUserKillData();



    /// <summary>

    /// 时时刷新显示统计

    /// </summary>

    [HideInInspector]

    public List<GuildTotalKillData> gtkdList = new List<GuildTotalKillData>();

    /// <summary>
    /// User indexes waiting to be revived in guild teaching; GuildWaitResurrection removes an index
    /// as it revives it.
    /// </summary>
    [HideInInspector]
    public List<int> NeedResurrectionData = new List<int>();
    #endregion



    public GameObject[] Players

    {

        get

        {

            return goPs;

        }

    }



    public AI[] MonsterAIs

    {

        get

        {

            return _monsterAIList;

        }

    }



    public GameObject[] Monsters

    {

        get

        {

            return gos;

        }

    }



    /// <summary>
    /// Returns an empty array before the first RefreshRoles, so loops over PlayerAIs work early,
    /// unlike MonsterAIs and Monsters, which stay null until then.
    /// </summary>
    public AI[] PlayerAIs

    {

        get

        {

            if (playerAIs == null)

            {

                return new AI[0];

            }

            return playerAIs;

        }

    }



    public GameObject PosOnePlayer

    {

        get

        {

            return posOnePlayer;

        }

    }



    public AI PosOnePlayerAI

    {

        get

        {

            return posOnePlayerAI;

        }

    }



    public AI PosTwoPlayerAI

    {

        get

        {

            return posTwoPlayerAI;

        }

    }



    public AI PosThreePlayerAI

    {

        get

        {

            return posThreePlayerAI;

        }

    }



    /// <summary>
    /// Looks up an AI by the name of its root object, checking player AIs before monster AIs, and
    /// returns the first match or null.
    /// </summary>
    public AI GetAiByName(string _name)

    {

        for (int i = 0, count = PlayerAIs.Length; i < count; i++)

        {

            if (PlayerAIs[i].GetRootGameObject().name == _name)

            {

                return PlayerAIs[i];

            }

        }

        for (int i = 0, count = MonsterAIs.Length; i < count; i++)

        {

            if (MonsterAIs[i].GetRootGameObject().name == _name)

            {

                return MonsterAIs[i];

            }

        }

        return null;

    }



    public void HideGather()

    {

        if (gatherMoveTarget_)

        {

            gatherMoveTarget_.SetActive(false);

        }

    }



    /// <summary>
    /// Moves a ground marker to a clicked point, passed as a boxed Vector3. Both markers are made
    /// on first use and their bundles unloaded at once. A non-null point first hides the monster
    /// marker, then shows the gather or single marker there; null hides only the single marker,
    /// which leaves the gather marker to HideGather.
    /// </summary>
    public void SetMoveTarget(object v, bool isGather = false)

    {

        // Nothing is shown unless both marker prefabs were loaded in Awake.
        if (null == singleMoveTargetPrefab || null == gatherMoveTargetPrefab)

        {

            return;

        }

        if (null == singleMoveTarget_)

        {

            singleMoveTarget_ = Instantiate(singleMoveTargetPrefab) as GameObject;

            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Prefabs/MoveTarget");

            effects = singleMoveTarget_.GetComponentsInChildren<ParticleSystem>();

        }

        if (null == gatherMoveTarget_)

        {

            gatherMoveTarget_ = Instantiate(gatherMoveTargetPrefab) as GameObject;

            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Prefabs/MoveTarget02");

            gatherMoveTarget_.SetActive(false);

        }

        if (v != null)

        {

            // SetMonsterTarget(null) and SetMoveTarget(null) hide each other's marker without
            // calling back, so the two never recurse.
            SetMonsterTarget(null);

            if (isGather)

            {

                gatherMoveTarget_.SetActive(true);

                gatherMoveTarget_.transform.position = (Vector3)v;

            }

            else

            {

                singleMoveTarget_.SetActive(true);

                singleMoveTarget_.transform.position = (Vector3)v;

                // Re-enabling each particle renderer and calling Play restarts the click effect
                // even if the marker was already active.
                for (int i = 0; i < effects.Length; i++)

                {

                    effects[i].renderer.enabled = true;

                    effects[i].Play();

                }

            }

        }

        else if (singleMoveTarget_.activeInHierarchy)

        {

            singleMoveTarget_.SetActive(false);

        }

    }



    /// <summary>
    /// Attaches the enemy marker to a target, floating above it, or hides it when passed null.
    /// Choosing a target hides the move marker.
    /// </summary>
    public void SetMonsterTarget(GameObject targetObject)

    {

        if (null == enemyTargetPrefab)

        {

            return;

        }

        if (null == enemyTarget_)

        {

            enemyTarget_ = Instantiate(enemyTargetPrefab, Vector3.zero, Quaternion.identity) as GameObject;

        }

        if (null != targetObject)

        {

            SetMoveTarget(null, false);

            if (null != enemyTarget_)

            {

                enemyTarget_.SetActive(true);

                // Parenting to the target makes the marker follow it with no per-frame update.
                enemyTarget_.transform.parent = targetObject.transform;

                // The marker sits at half the agent height but never below 0.5; for example an
                // agent 3 units tall puts it at local height 1.5, and a 0.6-unit agent leaves it
                // at 0.5.
                float targetHeight = 0.5f;

                NavMeshAgent agent = targetObject.GetComponent<NavMeshAgent>();

                if (null != agent)

                {

                    targetHeight = Mathf.Max(targetHeight, agent.height * 0.5f);

                }

                enemyTarget_.transform.localPosition = new Vector3(0, targetHeight, 0);

            }

        }

        else if (null != enemyTarget_)

        {

            enemyTarget_.SetActive(false);

        }

    }



    /// <summary>

    /// 显示目标底部光圈

    /// </summary>

    public void ShowBottomTarget(GameObject obj)

    {

        // Update calls this every frame with masterTargetObject, so finding the child particles
        // and sizing them runs each frame while a target exists; null hides both rings.
        if (obj != null)

        {

            // With no global target the plain ring is used and the global ring is hidden;
            // otherwise the reverse, so at most one ring shows.
            if (globalTargetObject == null)

            {

                if (enemyTargetBottom_ == null)

                {

                    enemyTargetBottom_ = Instantiate(enemyTargetBottomPrefab, Vector3.zero, Quaternion.identity) as GameObject;

                    // The asset bundle is unloaded right after the first instantiation; later
                    // calls reuse the instance.
                    MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Prefabs/EnemyTarget");

                }

                if (enemyGlobalTargetBottom_)

                {

                    enemyGlobalTargetBottom_.SetActive(false);

                }

                navComponent = obj.GetComponent<NavMeshAgent>();

                particle1_ = enemyTargetBottom_.transform.Find("choise").GetComponent<ParticleSystem>();

                particle2_ = enemyTargetBottom_.transform.Find("light").GetComponent<ParticleSystem>();

                // Ring size follows the agent radius: below 1 the fixed sizes 3 and 5 are used;
                // otherwise each whole half unit above 1 adds 1.5. Radius 2.2 gives (2.2 - 1) /
                // 0.5 = 2.4, truncated to 2, so sizes 6 and 8.
                if (navComponent.radius < 1f)

                {

                    particle1_.startSize = 3f;

                    particle2_.startSize = 5f;

                }

                else

                {

                    temp = (int)((navComponent.radius - 1f) / 0.5);

                    particle1_.startSize = 3f + temp * 1.5f;

                    particle2_.startSize = 5f + temp * 1.5f;

                }

                enemyTargetBottom_.SetActive(true);

                // The ring is placed once per call at the target's position, not parented, so it
                // keeps up only because Update calls this each frame.
                enemyTargetBottom_.transform.position = obj.transform.position;

            }

            else

            {

                if (enemyGlobalTargetBottom_ == null)

                {

                    enemyGlobalTargetBottom_ = Instantiate(enemyGlobalTargetBottomPrefab, Vector3.zero, Quaternion.identity) as GameObject;

                    MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Prefabs/GlobalEnemyTarget");

                }

                if (enemyTargetBottom_)

                {

                    enemyTargetBottom_.SetActive(false);

                }

                navComponent = obj.GetComponent<NavMeshAgent>();

                particle1_ = enemyGlobalTargetBottom_.transform.Find("innerChoise").GetComponent<ParticleSystem>();

                particle2_ = enemyGlobalTargetBottom_.transform.Find("light").GetComponent<ParticleSystem>();

                particle3_ = enemyGlobalTargetBottom_.transform.Find("outChoise").GetComponent<ParticleSystem>();

                // Same radius rule as the plain ring, with a third outer ring from a base of 3.5;
                // radius 1.6 gives one step, so 4.5, 6.5 and 5.
                if (navComponent.radius < 1f)

                {

                    particle1_.startSize = 3f;

                    particle2_.startSize = 5f;

                    particle3_.startSize = 3.5f;

                }

                else

                {

                    temp = (int)((navComponent.radius - 1f) / 0.5);

                    particle1_.startSize = 3f + temp * 1.5f;

                    particle2_.startSize = 5f + temp * 1.5f;

                    particle3_.startSize = 3.5f + temp * 1.5f;

                }

                enemyGlobalTargetBottom_.SetActive(true);

                enemyGlobalTargetBottom_.transform.position = obj.transform.position;

            }

        }

        else

        {

            if (enemyTargetBottom_)

            {

                enemyTargetBottom_.SetActive(false);

            }

            if (enemyGlobalTargetBottom_)

            {

                enemyGlobalTargetBottom_.SetActive(false);

            }

        }

    }



    /// <summary>
    /// Hides only the plain ring; the global ring stays as it is.
    /// </summary>
    public void HideBottomTarget()

    {

        if (null != enemyTargetBottom_)

        {

            enemyTargetBottom_.SetActive(false);

        }

    }



    /// <summary>
    /// Captures scene objects and constants, loads shared prefabs, subscribes to Messenger events
    /// and builds the UI camera before any Start runs.
    /// </summary>
    protected virtual void Awake()

    {
        
        

        

        // The portal and the Axis object are found by name, so both must exist in the scene; the
        // Axis pose is kept for ResetPlayerLiver.
        TransportDoor = GameObject.Find("chuansong_001");



        AxisPosition = GameObject.Find("Axis").transform.position;

        AxisRotation = GameObject.Find("Axis").transform.rotation;



        WaitResetLiveTime = DataSingleton<ConstantMgr>.instance.GetValue("Teach_gPlayerLive");

        Debuger.Log("WaitResetLiveTime=" + WaitResetLiveTime);



        GodPvpRoundResetTime = 3;



        // Caps rendering at 30 frames per second for the battle scene.
        Application.targetFrameRate = 30;



        // The four marker and ring prefabs are loaded once here; SetMoveTarget and
        // ShowBottomTarget return early or use these references.
        singleMoveTargetPrefab = MonoSingleton<ResourceManager>.instance.Load("Prefabs/MoveTarget", typeof(GameObject)) as GameObject;



        gatherMoveTargetPrefab = MonoSingleton<ResourceManager>.instance.Load("Prefabs/MoveTarget02", typeof(GameObject)) as GameObject;



        enemyTargetBottomPrefab = MonoSingleton<ResourceManager>.instance.Load("Prefabs/EnemyTarget", typeof(GameObject)) as GameObject;



        enemyGlobalTargetBottomPrefab = MonoSingleton<ResourceManager>.instance.Load("Prefabs/GlobalEnemyTarget", typeof(GameObject)) as GameObject;

        
        

        // Each AddListener here has a matching RemoveListener in OnRelease; adding one without the
        // other leaves a handler on a released singleton.
        Messenger<MagicModel>.AddListener("MaigcDrop", MaigcDrop);



        Messenger<DropObjectData>.AddListener("DropCoins", DropCoins);



        Messenger<AI, float>.AddListener("WaitPlayAwakeEffect", WaitPlayAwakeEffect);



        Messenger<int>.AddListener("MidasSettlement", MidasSettlement);



        Messenger.AddListener("MidasGameOver", MidasGameOver);



        Messenger.AddListener("HuntingTimeOver", HuntingTimeOver);



        Messenger<string>.AddListener("PlayGameSound", PlayGameSound);

        Messenger<float, int>.AddListener("TeachGuildReResurrectionMonster", TeachGuildReResurrectionMonster);

        Messenger.AddListener("WorldBossFightTimeOver", WorldBossFightTimeOver);


        Messenger.AddListener("ClimbAddBuffs", ClimbAddBuffs);

        // The UI camera must exist before Start and the settlement code look up "UI Root
        // (2D)/Camera" or PvpCamera.
        LoadResources();



        if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild)

        {

            // Guild teaching keeps six kill rows: row 0 is the local player's nickname, rows 1 to
            // 5 come from GuildNames split on ';', so that string needs at least five entries.
            for (int i = 0; i < 6; ++i)

            {

                GuildTotalKillData item = new GuildTotalKillData();

                if (i == 0)

                {

                    item.UserName = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname);

                    item.LXKill = 0;

                }

                else

                {

                    item.UserName = DataSingleton<UserMgr>.instance.GuildNames.Split(';')[i - 1];

                    item.LXKill = 0;

                }

                item.UserId = i;

                item.TotalKill = 0;

                gtkdList.Add(item);

            }

            // The statistics and reward pages are built in a coroutine so they are spread across
            // two frames.
            StartCoroutine(CreateGuildTeachUI());

        }

    }



    /// <summary>
    /// Instantiates the guild statistics page, waits one frame, then instantiates the guild
    /// teaching reward page, each parented under the UI camera at local height 10000 and renamed so
    /// GameObject.Find can locate it by name.
    /// </summary>
    private IEnumerator CreateGuildTeachUI()

    {

        GameObject goSucessTrip_ = MonoSingleton<ResourceManager>.instance.Load("UI/PageGuildStatistics", typeof(GameObject)) as GameObject;

        if (goSucessTrip_ == null)

        {

            Debuger.Log("PageGuildStatistics is null!");

        }

        Debuger.Log("goSucessTrip : " + goSucessTrip_.name);

        GameObject goST_ = Instantiate(goSucessTrip_, Vector3.zero, goSucessTrip_.transform.rotation) as GameObject;

        goST_.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;

        goST_.transform.localPosition = new Vector3(0, 10000, 0);

        goST_.name = "PageGuildStatistics";

        goST_.transform.localScale = new Vector3(1, 1, 1);

        // Yielding null spreads the two page builds over consecutive frames.
        yield return null;



        GameObject goSucessTrip = MonoSingleton<ResourceManager>.instance.Load("UI/PageGuildTeachReward", typeof(GameObject)) as GameObject;

        if (goSucessTrip == null)

        {

            Debuger.Log("PageGuildTeachReward is null!");

        }

        Debuger.Log("goSucessTrip : " + goSucessTrip_.name);

        GameObject goST = Instantiate(goSucessTrip, Vector3.zero, goSucessTrip.transform.rotation) as GameObject;

        goST.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;

        goST.transform.localPosition = new Vector3(0, 10000, 0);

        goST.name = "PageGuildTeachReward";

        goST.transform.localScale = new Vector3(1, 1, 1);

    }



    /// <summary>

    /// 玩家是否处于真实状态

    /// </summary>

    public bool IsPlayAwakeEffect()

    {

        return IsPlayAwakeEffects;

    }



    /// <summary>
    /// Handler for the MidasSettlement message: stores the key count and marks settlement data as
    /// back.
    /// </summary>
    public void MidasSettlement(int KeyNumbers)

    {

        KeyNumber = KeyNumbers;

        IsSettleDateBack = true;
    }

    /// <summary>
    /// Mirrors the subscriptions made in Awake so the Messenger keeps no handlers on a released
    /// manager.
    /// </summary>
    protected override void OnRelease()

    {

        base.OnRelease();

        Messenger<DropObjectData>.RemoveListener("DropCoins",DropCoins);

        Messenger<MagicModel>.RemoveListener("MaigcDrop", MaigcDrop);



        Messenger<AI, float>.RemoveListener("WaitPlayAwakeEffect", WaitPlayAwakeEffect);



        Messenger<int>.RemoveListener("MidasSettlement", MidasSettlement);



        Messenger.RemoveListener("MidasGameOver", MidasGameOver);



        Messenger.RemoveListener("HuntingTimeOver", HuntingTimeOver);



        Messenger<string>.RemoveListener("PlayGameSound", PlayGameSound);

        Messenger<float, int>.RemoveListener("TeachGuildReResurrectionMonster", TeachGuildReResurrectionMonster);

        Messenger.RemoveListener("WorldBossFightTimeOver", WorldBossFightTimeOver);

        Messenger.RemoveListener("ClimbAddBuffs", ClimbAddBuffs);
    }

    /// <summary>
    /// Handler for TeachGuildReResurrectionMonster; each message starts its own delayed
    /// resurrection.
    /// </summary>
    void TeachGuildReResurrectionMonster(float waitTime, int UserIndex)

    {

        StartCoroutine(GuildWaitResurrection(waitTime, UserIndex));

    }


    /// <summary>
    /// Handler for ClimbAddBuffs: applies the climb buffs and only then allows the fight to start.
    /// </summary>
    void ClimbAddBuffs()
    {
        Tools.ClimbTowerAddBuffs();
        FightStart = true;
    }

    IEnumerator GuildWaitResurrection(float waitTime, int UserIndex)

    {

        yield return new WaitForSeconds(waitTime);

        // Revives only if the fight is still running and the index is still pending; removing it
        // first means a second pending wait for the same index does nothing.
        if (!IsGameOvers && LevelManager.instance.NeedResurrectionData.Contains(UserIndex))

        {

            LevelManager.instance.NeedResurrectionData.Remove(UserIndex);

            Tools.GuildDoResurrection(UserIndex);

        }

    }



    /// <summary>
    /// Plays a one-off result sound by code: "1" start, "2" success, "3" fail, "4" star, "5"
    /// settlement success, "6" settlement fail, using clips on InitPlayer. Any other code, or a
    /// "SystemAudio" preference other than "1", plays nothing.
    /// </summary>
    void PlayGameSound(string Types)

    {

        string SystemSceen = PlayerPrefs.GetString("SystemAudio");

        AudioClip TempGameSound = null;

        if (SystemSceen == "1")

        {

            switch (Types)

            {

                case "1":

                    {

                        TempGameSound = MonoSingleton<InitPlayer>.instance.GameStartSound;

                        break;

                    }

                case "2":

                    {

                        TempGameSound = MonoSingleton<InitPlayer>.instance.GameSuccessSound;

                        break;

                    }

                case "3":

                    {

                        TempGameSound = MonoSingleton<InitPlayer>.instance.GameFailSound;

                        break;

                    }

                case "4":

                    {

                        TempGameSound = MonoSingleton<InitPlayer>.instance.GameGetStarSound;

                        break;

                    }

                case "5":

                    {

                        TempGameSound = MonoSingleton<InitPlayer>.instance.SettlementSuccessSound;

                        break;

                    }

                case "6":

                    {

                        TempGameSound = MonoSingleton<InitPlayer>.instance.SettleMentFailSound;

                        break;

                    }

            }

            if (TempGameSound != null)

            {

                // A new GameObject at the current camera's position carries the AudioSource, and a
                // DestroyDropEffect with time 6 and the camera as target is added to it.
                GameObject TempGameSoundGo = new GameObject();

                TempGameSoundGo.name = "PlayGameSound";

                TempGameSoundGo.transform.position = CameraManager.instance.CurrentCamera.gameObject.transform.position;

                AudioSource TempAudioSource = TempGameSoundGo.AddComponent<AudioSource>();

                // Custom rolloff is set before PlaySFX plays the clip on the new source.
                TempAudioSource.rolloffMode = AudioRolloffMode.Custom;

                AudioManager.PlaySFX(TempAudioSource, TempGameSound);

                DestroyDropEffect TempDestroyDropEffect = TempGameSoundGo.AddComponent<DestroyDropEffect>();

                TempDestroyDropEffect.TargetGO = CameraManager.instance.CurrentCamera.gameObject;

                TempDestroyDropEffect.TempTime = 6;

            }

        }

    }



    //驱逐异魔(怪物狩猎战斗时间结束)

    public void HuntingTimeOver()

    {

        // Only the monster-hunting mode reacts: the game is marked over, settlement counts as
        // back, and the fail page is placed under the UI camera.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Monster_Hunting)

        {

            StartCoroutine(SetGameOver());

            IsSettleDateBack = true;

            GameObject goSucessTrip = MonoSingleton<ResourceManager>.instance.Load("UI/PageGameFail", typeof(GameObject)) as GameObject;

            GameObject goST = Instantiate(goSucessTrip, Vector3.zero, goSucessTrip.transform.rotation) as GameObject;

            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/PageGameFail");

            goST.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;

            goST.transform.localPosition = new Vector3(0, 10000, 0);

            goST.transform.localScale = new Vector3(1, 1, 1);

        }

    }

    //世界BOSS战斗结束

    void WorldBossFightTimeOver()

    {



        // World boss: flags the end, then reports the accumulated damage, turned to text and back
        // to an int, in a request.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.WorldBoss)

        {



            LevelManager.instance.isPlayMovie = true;



            LevelManager.instance.IsSettleDateBack = true;



            int damage = int.Parse(GetWorldBossTotalDamage());



            Dictionary<string, object> requestData = new Dictionary<string, object>();

            requestData.Add("damage", damage);

            MonoSingleton<HttpRequestControl>.instance.SendRequest("11004", requestData, true);
        }


        // In the survival-based activity, reaching the time limit alive sets IsPass, which
        // Update's default branch then settles as a victory; otherwise ActivityOver runs at once.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Activity1)

        {

            if (ActivityCondition.instance.IsSurvival())
            {
                sc.IsPass = true;

            }
            else
            {
                StartCoroutine(ActivityOver());
            }

        }

    }



    //奥林匹斯之光战斗时间结束

    void MidasGameOver()

    {

        // Handler for MidasGameOver; only raises SceneChangeBlack.
        SceneChangeBlack = true;

    }



    //添加等待监听消息

    void WaitPlayAwakeEffect(AI CuAI, float WaiterTime)

    {

        // Handler for WaitPlayAwakeEffect; starts one timed coroutine per message.
        StartCoroutine(IEPlayAwakeEffect(CuAI, WaiterTime));

    }



    private IEnumerator IEPlayAwakeEffect(AI CuAI, float WaiterTime)

    {

        // After the wait, outside the six PVP-style modes, the hero goes back to layer 0,
        // AwakeUpEffect is broadcast with false, and the awake flags are cleared; in those modes
        // the flags stay as they are.
        yield return new WaitForSeconds(WaiterTime);

        if (MonoSingleton<GameControl>.instance.gameType != GameType.PVP && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob)

        {

            NGUITools.SetLayer(CuAI.GetRootGameObject(), 0);

            Messenger<AI, bool>.Broadcast("AwakeUpEffect", CuAI, false);

            MonoSingleton<LevelManager>.instance.IsPlayAwakeEffects = false;

            IsAwakingAI = null;

        }



    }

    //加载游戏预制体

    void LoadResources()

    {

        // Chooses UI/PvpCamera for the six PVP-style modes and UI/Camera otherwise, the same mode
        // list IEPlayAwakeEffect checks.
        string UICameraResource = string.Empty;

        GameObject UICamera = null;

        if (MonoSingleton<GameControl>.instance.gameType != GameType.PVP && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob)

        {

            UICameraResource = "UI/Camera";

            UICamera = MonoSingleton<ResourceManager>.instance.Load(UICameraResource, typeof(GameObject)) as GameObject;

        }

        else

        {

            UICameraResource = "UI/PvpCamera";

            UICamera = MonoSingleton<ResourceManager>.instance.Load(UICameraResource, typeof(GameObject)) as GameObject;

        }

        GameObject Ob = Instantiate(UICamera) as GameObject;

        // The bundle is unloaded right after instantiation; the instance stays alive.
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload(UICameraResource);

        // Taking the prefab's name removes the "(Clone)" suffix, so later GameObject.Find calls
        // with "UI Root (2D)/Camera" or "UI Root (2D)/PvpCamera" find it.
        Ob.name = UICamera.name;

        Ob.transform.parent = GameObject.Find("UI Root (2D)").transform;

        Ob.transform.localPosition = Vector3.zero;

        Ob.transform.localScale = Vector3.one;

    }



    void MaigcDrop(MagicModel magicModel)

    {

        // The integer Random.Range excludes its upper bound, so 3 or 4 magic drops are made; each
        // then gets its own random angle between 1 and 180.
        int RandomNumber = UnityEngine.Random.Range(3, 5);

        float RandomAngle = 360f / (RandomNumber * 0.1f);

        // Nothing spawns when the model carries no effect prefab.
        if (magicModel.MagicEffect)

        {

            for (int i = 0; i < RandomNumber; i++)

            {

                RandomAngle = UnityEngine.Random.Range(1f, 180f);

                CreateMagicGo(magicModel, RandomAngle, RandomNumber);

            }

        }

    }



    private void CreateMagicGo(MagicModel magicModel, float RandomAngle, int MagicGoNumber)

    {

        float waitorTime = 0;

        // A target that is not yet dead without animation gets an extra 0.2 s, plus a random 0.1
        // to 0.35 s per drop so drops do not all appear at once; for example 0.2 + 0.25 = 0.45 s.
        if (!magicModel.BeHitterAI.IsDeadWithoutAnimation())

        {

            waitorTime += 0.2f;

        }

        waitorTime += UnityEngine.Random.Range(0.1f, 0.35f);

        StartCoroutine(IECreateeMagicGo(waitorTime, magicModel, RandomAngle, MagicGoNumber));

    }



    private IEnumerator IECreateeMagicGo(float waitTime, MagicModel magicModel, float RandomAngle, int MagicGoNumber)

    {

        yield return new WaitForSeconds(waitTime);

        // After the wait the drop is spawned at the hit AI's root position only if that AI
        // reference is still set.
        if (magicModel.BeHitterAI != null)

        {

            GameObject MagicGo = Instantiate(magicModel.MagicEffect, magicModel.BeHitterAI.GetRootGameObject().transform.position, magicModel.BeHitterAI.GetRootGameObject().transform.rotation) as GameObject;

            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Prefabs/drop_magicpower01");

            MagicGo.transform.position = magicModel.BeHitterAI.GetRootGameObject().transform.position;

            MagicGo.transform.localScale = Vector3.one;

            MagicDropController mdc = null;

            // An existing MagicDropController on the prefab is reused; otherwise one is added.
            if (MagicGo.GetComponent<MagicDropController>() == null)

            {

                mdc = MagicGo.AddComponent<MagicDropController>();

            }

            else

            {

                mdc = MagicGo.GetComponent<MagicDropController>();

            }



            mdc.MagicHit = magicModel.MagicHit;



            mdc.BeHitterAI = magicModel.BeHitterAI;



            mdc.RandomAngle = RandomAngle;

            mdc.TargetGo = magicModel.TargetGo;

            mdc.MagicGoNumber = MagicGoNumber;



            // CarryOn is set last, after all other fields are filled.
            mdc.CarryOn = true;

        }

    }

    public static class AIFixedType { public const int SelectType = 1; }
    /// <summary>

    /// 判断某个AI是否被特定技能命中过

    /// </summary>

    public bool FixedAI(AI currentAI, int Types, GameObject TargetGO)

    {

        // Returns true when the AI may be counted for the effect and records it; returns false
        // when an entry for this effect object and type already lists the AI. For example the
        // first call for AI A on effect E adds A and returns true, and a second call returns
        // false.
        bool HasFixedAI = true;

        // With no records, or no entry matching both the effect object and type, nothing is
        // recorded and the result stays true.
        if (FixedHitData != null)

        {

            for (int i = 0; i < FixedHitData.Count; i++)

            {

                if (TargetGO != null && FixedHitData[i].EffectGO == TargetGO && FixedHitData[i].Types == Types)

                {

                    if (FixedHitData[i].HitAis != null)

                    {

                        bool IsFixedAI = false;

                        for (int j = 0; j < FixedHitData[i].HitAis.Count; j++)

                        {

                            if (FixedHitData[i].HitAis[j] == currentAI)

                            {

                                IsFixedAI = true;

                            }

                        }

                        if (!IsFixedAI)

                        {

                            FixedHitData[i].HitAis.Add(currentAI);

                        }

                        else

                        {

                            HasFixedAI = false;

                        }

                    }

                    else

                    {

                        // The first hit on an entry creates its hit list with this AI in it.
                        FixedHitData[i].HitAis = new List<AI>();

                        FixedHitData[i].HitAis.Add(currentAI);

                    }

                }

            }

        }

        return HasFixedAI;

    }



    //存储战斗数据

    public void SaveData()

    {

        // Copies the fight state into the SaveLevelData singleton so GameFailInit can restore the
        // time limit and role-death rules in the next stage; star fields come from the
        // StarCondision on this object.
        StarCondision TempStarCondision = LevelManager.instance.GetComponent<StarCondision>();

        SaveLevelData TempSaveLevelData = MonoSingleton<SaveLevelData>.instance;

        // Auto-fight state and player formation are read from components on the UI camera, which
        // must exist.
        TempSaveLevelData.IsAutoFight = (int)GameObject.Find("UI Root (2D)/Camera").GetComponent<ControlAutoFight>().autoFightState;

        TempSaveLevelData.CurrentPlayerState = GameObject.Find("UI Root (2D)/Camera").GetComponent<ChangePosition>().CurrentState;

        if (LevelManager.instance != null && TempStarCondision != null)
        {

            TempSaveLevelData.CurrentPassTime = TempStarCondision.PassInt;

            TempSaveLevelData.FirstStar = TempStarCondision.FirstStar;

            TempSaveLevelData.SecondStar = TempStarCondision.SecondStar;

            TempSaveLevelData.ThirdStar = TempStarCondision.ThirdStar;

            TempSaveLevelData.CurrentHeroBloodLowValue = TempStarCondision.CurrentHeroBloodLowValue;

            TempSaveLevelData.FirstKillMonsterNumber = TempStarCondision.FirstKillMonsterNumber;

            TempSaveLevelData.SecondKillMonsterNumber = TempStarCondision.SecondKillMonsterNumber;

            TempSaveLevelData.ThirdKillMonsterNumber = TempStarCondision.ThirdKillMonsterNumber;

            TempSaveLevelData.PassMonsterNumber = TempStarCondision.PassMonsterNumber;

            TempSaveLevelData.KillMonsterTime = TempStarCondision.KillMonsterTime;

            TempSaveLevelData.ReachTargetTime = TempStarCondision.ReachTargetTime;

            TempSaveLevelData.IsReachTargetF = TempStarCondision.IsReachTargetF;

            TempSaveLevelData.IsReachTargetS = TempStarCondision.IsReachTargetS;

            TempSaveLevelData.IsReachTargetT = TempStarCondision.IsReachTargetT;

            TempSaveLevelData.PickedUpGoodsNumber = TempStarCondision.PickedUpGoodsNumber;

            TempSaveLevelData.PickedUpGoodsNumber = TempStarCondision.PickedUpChestNumber;

            TempSaveLevelData.killPlayerModels = killPlayerModels;

            TempSaveLevelData.GameOverMaxTime = GameOverMaxTime;

        }



        // Slot data is rebuilt from the scene: all three slots start at 0 and are filled only for
        // objects named Player1, Player2 or Player3.
        GameObject[] playersObjs = GameObject.FindGameObjectsWithTag("Player");

        TempSaveLevelData.FirstPositonCode = 0;

        TempSaveLevelData.FirstRoleHp = 0;

        TempSaveLevelData.conditionTypeModel = MonoSingleton<StarCondision>.instance.conditionTypeModels;

        TempSaveLevelData.SecondPositonCode = 0;

        TempSaveLevelData.SecondRoleHp = 0;

        TempSaveLevelData.ThirdPositonCode = 0;

        TempSaveLevelData.ThirdRoleHp = 0;

        for (int i = 0; i < playersObjs.Length; ++i)

        {

            if (playersObjs[i].name == "Player1")

            {

                TempSaveLevelData.FirstPositonCode = playersObjs[i].GetComponentInChildren<AnimationController>().PositionCode;

                // HP comes from ChangeBackModel.CurrentHp when that component exists, otherwise
                // from the AI's MaxHp.
                if (playersObjs[i].GetComponent<ChangeBackModel>() != null)

                {

                    TempSaveLevelData.FirstRoleHp = playersObjs[i].GetComponent<ChangeBackModel>().CurrentHp;

                }

                else

                {

                    TempSaveLevelData.FirstRoleHp = playersObjs[i].GetComponentInChildren<AI>().MaxHp;

                }

            }

            else if (playersObjs[i].name == "Player2")

            {

                TempSaveLevelData.SecondPositonCode = playersObjs[i].GetComponentInChildren<AnimationController>().PositionCode;

                if (playersObjs[i].GetComponent<ChangeBackModel>() != null)

                {

                    TempSaveLevelData.SecondRoleHp = playersObjs[i].GetComponent<ChangeBackModel>().CurrentHp;

                }

                else

                {

                    TempSaveLevelData.SecondRoleHp = playersObjs[i].GetComponentInChildren<AI>().MaxHp;

                }

            }

            else if (playersObjs[i].name == "Player3")

            {

                TempSaveLevelData.ThirdPositonCode = playersObjs[i].GetComponentInChildren<AnimationController>().PositionCode;

                if (playersObjs[i].GetComponent<ChangeBackModel>() != null)

                {

                    TempSaveLevelData.ThirdRoleHp = playersObjs[i].GetComponent<ChangeBackModel>().CurrentHp;

                }

                else

                {

                    TempSaveLevelData.ThirdRoleHp = playersObjs[i].GetComponentInChildren<AI>().MaxHp;

                }

            }

        }

    }

    /// <summary>

    /// 延迟判断战斗是否开始

    /// </summary>

    IEnumerator StartFight()

    {

        // Teaching scenes start the fight after one frame; other scenes wait FithtStart seconds
        // (2.2 by default).
        if (Tools.IsTeach())

        {

            yield return null;

        }

        else

        {

            yield return new WaitForSeconds(FithtStart);

        }

        FightStart = true;

    }



    /// <summary>
    /// Finishes scene setup after every Awake, then sets up fight start, climb buffs, the start
    /// sound, fail conditions and the first-fight and world-boss values.
    /// </summary>
    protected virtual void Start()

    {



        sc = this.GetComponent<StarCondision>();

        // Map areas are switched only when the scene has Map-tagged objects; CurrentMapArea picks
        // which one stays active.
        if (GameObject.FindGameObjectsWithTag("Map") != null)

        {

            Maps = GameObject.FindGameObjectsWithTag("Map");

            ControllerMap(CurrentMapArea);

        }

        if (GameObject.Find("Sprite (blood01)") != null)

        {

            ChangeBlackGo = GameObject.Find("Sprite (blood01)").GetComponent<UISprite>();

        }



        // Enables the win and loss checks in Update until a fight is decided.
        updateEnabled_ = true;

        //找到传送门

        goChuansongmen = GameObject.Find("chuansong_001");



        // Every colour effect is set to mobile quality, and any on an object named "Camera" is
        // also switched off.
        AmplifyColorEffect[] Effects = FindObjectsOfType<AmplifyColorEffect>();

        if (Effects != null)

        {

            for (int j = 0; j < Effects.Length; j++)

            {

                if (Effects[j].gameObject.name == "Camera")

                {

                    Effects[j].gameObject.SetActive(false);

                }

                Effects[j].QualityLevel = AmplifyColor.Quality.Mobile;

            }

        }

        StartCoroutine(CreateGuidepost(GuidepostWaitTime));



        // The three-round PVP mode does not use StartFight here; other modes use it only when the
        // climb gate allows the fight to start.
        if (MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp)

        {

            if (Tools.ClimbCanFightStart())

            {

                StartCoroutine(StartFight());

            }

        }



        // When the climb gate blocks the start, the buff page is shown, and the ClimbAddBuffs
        // message later sets FightStart.
        if (!Tools.ClimbCanFightStart())
        {
            Tools.CreateUIInFight("PageAddBuff", true);
            Tools.CreateUIInFight("PageClimbTowerOver", false);
        }


        if (MonoSingleton<GameControl>.instance.gameType == GameType.Climb_Tower)

        {
            // In the climb tower with the gate open, buffs are applied at once and the tower
            // result page is created without being shown.
            if (Tools.ClimbCanFightStart())
            {
                Tools.ClimbTowerAddBuffs();
                Tools.CreateUIInFight("PageClimbTowerOver", false);
            }
        }



        StartCoroutine(StartPlaySound());

        // Must run after the StarCondision data is in place, since it reads time limits and death
        // rules from it.
        GameFailInit();



        if (Tools.IsPVE())

        {

            // A PVE mission counts as a first fight until the player has won it once.
            UserMissionInfo info = DataSingleton<UserMgr>.instance.GetMissionInfo(MonoSingleton<GameControl>.instance.missionId);

            if (info.hasWin)

            {

                isFirstFight = false;

            }

            else

            {

                isFirstFight = true;

            }



        }



        if (MonoSingleton<GameControl>.instance.gameType == GameType.WorldBoss)

        {

            // The world boss is taken as the first Monster-tagged object, and its max HP is kept.
            WorldBoss = GameObject.FindGameObjectWithTag("Monster");

            initWorldBossHp = WorldBoss.GetComponentInChildren<AI>().MaxHp;

        }



    }



    /// <summary>
    /// Plays the start sound 0.6 s after Start through the PlayGameSound message.
    /// </summary>
    IEnumerator StartPlaySound()

    {

        yield return new WaitForSeconds(0.6f);

        Messenger<string>.Broadcast("PlayGameSound", "1");

    }







    /// <summary>

    /// 玩家角色死亡后重新生成玩家角色

    /// </summary>

    public void CreatePlayer(GameObject OldPlayer)

    {

        // Replaces a dead hero or PVP enemy with the next one in its hero id list. Refreshing
        // first lets the position checks see who is alive now.
        RefreshRoles();

        string HeroId = string.Empty;

        // The old object's tag decides the side; each side needs its own spawn point, and the
        // method returns early without one.
        bool isPlayer = OldPlayer.tag == "Player";

        List<string> hIdList = null;

        if (isPlayer)

        {

            if (CreatePlayerPosition == null)

            {

                return;

            }

            hIdList = MonoSingleton<InitPlayer>.instance.HeroIds;

        }

        else

        {

            if (CreateEnemyPosition == null)

            {

                return;

            }

            hIdList = MonoSingleton<InitPlayer>.instance.EnemyHeroIds;

        }



        Debuger.Log("InitPlayer.instance.DieHeroPos : " + MonoSingleton<InitPlayer>.instance.DieHeroPos + ";hIdList=" + MiniJSON.Json.Serialize(hIdList));

        // The next hero is the one after the last used index: with DieHeroPos 1 and five ids,
        // index 2 is taken, DieHeroPos becomes 2 and one fewer reserve remains.
        for (int i = 0; i < hIdList.Count; i++)

        {

            string CurrentHeroId = hIdList[i];

            if (isPlayer)

            {

                if (MonoSingleton<InitPlayer>.instance.DieHeroPos + 1 == i)

                {

                    HeroId = CurrentHeroId;

                    MonoSingleton<InitPlayer>.instance.RemainPlayerCount--;

                    MonoSingleton<InitPlayer>.instance.DieHeroPos++;

                    break;

                }

            }

            else

            {

                if (MonoSingleton<InitPlayer>.instance.DieEnemyPos + 1 == i)

                {

                    HeroId = CurrentHeroId;

                    MonoSingleton<InitPlayer>.instance.RemainEnemyCount--;

                    MonoSingleton<InitPlayer>.instance.DieEnemyPos++;

                    break;

                }

            }

        }

        // With no reserve left the dead object is only tagged Finish, so tag searches stop
        // returning it.
        if (string.IsNullOrEmpty(HeroId))

        {

            OldPlayer.tag = "Finish";

            return;

        }

        GameObject PrePlayer = null;

        if (isPlayer)

        {

            PrePlayer = HeroCreator.CreatePlayerHero(HeroId);

        }

        else

        {

            PrePlayer = HeroCreator.CreateEnemyPvpHero(HeroId);

        }



        AnimationController anController = PrePlayer.GetComponentInChildren<AnimationController>();

        // The new hero takes the old name before the old object is renamed, so name-based checks
        // such as Player1 to Player3 find the new one.
        PrePlayer.name = OldPlayer.name;


        if (isPlayer)

        {

            // Walking slots 3 down to 1 and keeping the last empty one gives the hero the lowest
            // empty slot; if slots 1 and 3 are empty it ends in slot 1.
            for (int i = 3; i >= 1; i--)

            {

                if (PosPlayerIsDie(i))

                {

                    anController.PositionCode = i;

                    RefreshRoles();

                }

            }

        }

        // Tagging the old object Finish and renaming it takes it out of the Player and Monster tag
        // searches in RefreshRoles.
        OldPlayer.tag = "Finish";

        if (isPlayer)

        {

            OldPlayer.name = "Player_IsDie";

            PrePlayer.transform.position = CreatePlayerPosition.transform.position;

            PrePlayer.transform.rotation = CreatePlayerPosition.transform.rotation;

        }

        else

        {

            OldPlayer.name = "Enemy_IsDie";

            PrePlayer.transform.position = CreateEnemyPosition.transform.position;

            PrePlayer.transform.rotation = CreateEnemyPosition.transform.rotation;

        }

        // Refreshing again picks up the new hero in the caches; ChangePosition then rereads the
        // players and the team heads are refreshed for the side that changed.
        RefreshRoles();

        MonoSingleton<ChangePosition>.instance.GetPlayers();

        if (isPlayer)

        {

            Messenger<UI_Fight.RefreshHeadType>.Broadcast("RefreshTeamHead", UI_Fight.RefreshHeadType.player);

        }

        else

        {

            Messenger<UI_Fight.RefreshHeadType>.Broadcast("RefreshTeamHead", UI_Fight.RefreshHeadType.enemy);

        }

        if (Tools.IsAssistPve())

        {

            Messenger<int>.Broadcast("UpdateAssistHeroIconData", MonoSingleton<InitPlayer>.instance.DieHeroPos);

        }

        // The spawn effect is always played at the player spawn point.
        Tools.createEffectAndDestroy(MonoSingleton<InitPlayer>.instance.CreateAssistHeroEffect, CreatePlayerPosition.transform);

    }



    /// <summary>
    /// Stopping and starting by method name lets a newer call cancel a pending one, so at most one
    /// activity hero creation waits at a time.
    /// </summary>
    public void CreateActivityHero(GameObject OldPlayer)

    {
        
        StopCoroutine("AsyCreateActivityHero");



        StartCoroutine("AsyCreateActivityHero", OldPlayer);

    }





    IEnumerator AsyCreateActivityHero(GameObject OldPlayer)

    {

        if (OldPlayer == null)

        {

            Debuger.LogError("出生位置不能为空");

        }

        // The hero is created one second after the request, always from the player hero id list.
        yield return new WaitForSeconds(1f);

        string HeroId = string.Empty;

        bool isPlayer = OldPlayer.tag == "Player";

        List<string> hIdList = null;

        Debuger.Log("InitPlayer.instance.DieHeroPos : " + MonoSingleton<InitPlayer>.instance.DieHeroPos);

        hIdList = MonoSingleton<InitPlayer>.instance.HeroIds;

        for (int i = 0; i < hIdList.Count; i++)

        {

            string CurrentHeroId = hIdList[i];

            if (isPlayer)

            {

                // Uses the same next-index rule as CreatePlayer: the id after DieHeroPos is taken,
                // and with no reserve left the coroutine ends.
                if (MonoSingleton<InitPlayer>.instance.DieHeroPos + 1 == i)

                {

                    HeroId = CurrentHeroId;

                    MonoSingleton<InitPlayer>.instance.RemainPlayerCount--;

                    MonoSingleton<InitPlayer>.instance.DieHeroPos++;

                    break;

                }

            }

        }

        if (string.IsNullOrEmpty(HeroId))

        {

            yield break;

        }

        GameObject PrePlayer = null;

        if (isPlayer)

        {

            PrePlayer = HeroCreator.CreatePlayerHero(HeroId);

            // The new hero is always named Player1 and takes the old object's position and
            // rotation.
            PrePlayer.name = "Player" + 1;

            PrePlayer.transform.position = OldPlayer.transform.position;

            PrePlayer.transform.rotation = OldPlayer.transform.rotation;

        }



        AnimationController anController = PrePlayer.GetComponentInChildren<AnimationController>();

        heroCount++;


        Tools.AddSecondAwake(PrePlayer, isPlayer);


        if (isPlayer)

        {

            // Without a refresh inside the loop, the lowest slot that PosPlayerIsDie reports empty
            // is kept.
            for (int i = 3; i >= 1; i--)

            {

                if (PosPlayerIsDie(i))

                {

                    anController.PositionCode = i;

                }

            }

        }

        RefreshRoles();

        MonoSingleton<ChangePosition>.instance.GetPlayers();

        if (isPlayer)

        {

            Messenger<UI_Fight.RefreshHeadType>.Broadcast("RefreshTeamHead", UI_Fight.RefreshHeadType.player);

        }

    }



    /// <summary>

    /// 判断玩家是否已经死亡

    /// </summary>

    private bool PosPlayerIsDie(int PosCode)

    {

        // A slot counts as dead when no living cached player AI holds that position code;
        // playerAIs must have been filled by RefreshRoles first.
        bool Isdie = true;

        for (int i = 0; i < playerAIs.Length; i++)

        {

            if (playerAIs[i] && !playerAIs[i].IsDead() && playerAIs[i]._aniCtrl.PositionCode == PosCode)

            {

                Isdie = false;

            }

        }

        return Isdie;

    }







    /// <summary>
    /// Creates the hidden guidepost at the slot-one hero after GuidepostWaitTime, which gives
    /// RefreshRoles time to set posOnePlayer.
    /// </summary>
    private IEnumerator CreateGuidepost(float WaitTime)

    {

        yield return new WaitForSeconds(WaitTime);

        // Needs both the guidepost effect on InitPlayer and GuildePostAvaliable; otherwise no
        // guidepost exists and UpdateGuidepost does nothing.
        if (MonoSingleton<InitPlayer>.instance.GuildPostEffect != null && GuildePostAvaliable)

        {

            GuidepostInScene = Instantiate(MonoSingleton<InitPlayer>.instance.GuildPostEffect, posOnePlayer.transform.position, posOnePlayer.transform.rotation) as GameObject;

            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Prefabs/e_movetarget");

            GuidepostInScene.transform.position = posOnePlayer.transform.position;

            GuidepostInScene.transform.localScale = Vector3.one;

            GuidepostInScene.name = "Guidepost";

            GuidepostInScene.SetActive(false);

        }



    }



    /// <summary>
    /// Points drawn by OnDrawGizmos.
    /// </summary>
    private List<Vector3> Vlists = new List<Vector3>();



    /// <summary>
    /// Draws the points in Vlists as a red connected line in the editor's Scene view.
    /// </summary>
    void OnDrawGizmos()

    {

        UnityEngine.Gizmos.color = Color.red;

        if (Vlists.Count >= 1)

        {

            Vector3 v1 = Vlists[0];

            for (int i = 0; i < Vlists.Count; ++i)

            {

                if (i + 1 <= Vlists.Count - 1)

                {

                    UnityEngine.Gizmos.DrawLine(v1, Vlists[i + 1]);

                    v1 = Vlists[i + 1];

                }

            }

        }

    }



    private void UpdateGuidepost()

    {
        
        // The guidepost works only in PVE while the fight runs; in every other case it is hidden
        // and its timer reset.
        if (MonoSingleton<InitPlayer>.instance.GuildPostEffect != null && GuildePostAvaliable && GuidepostInScene != null && !IsGameOvers && Tools.IsPVE())
        {

            if (GuildePostMonster)

            {

                // While the slot-one hero has a target the guidepost hides and the idle timer
                // restarts.
                if (posOnePlayerAI._targetObject != null)

                {

                    if (GuidepostInScene != null)

                    {

                        WaitShowGuidePost = 0;

                        GuidepostInScene.SetActive(false);

                    }

                }

                else

                {

                    if (GuidepostInScene != null)

                    {

                        WaitShowGuidePost += Time.deltaTime;

                        // After one idle second the direction is recomputed every frame, since the
                        // timer is not reset while it shows.
                        if (WaitShowGuidePost >= 1)

                        {

                            NavMeshPath path = new NavMeshPath();

                            // Points at the closest target found by the slot-one hero, or at the
                            // portal when none is found.
                            GameObject m_MonsterAI = posOnePlayerAI.FindClosestTarget(0f, string.Empty);

                            Vector3 TargetDestination = Vector3.zero;

                            if (m_MonsterAI != null)

                            {

                                NavMesh.CalculatePath(PosOnePlayer.transform.position, m_MonsterAI.transform.position, -1, path);

                                TargetDestination = m_MonsterAI.transform.position;

                            }

                            else

                            {

                                NavMesh.CalculatePath(PosOnePlayer.transform.position, goChuansongmen.transform.position, -1, path);

                                TargetDestination = goChuansongmen.transform.position;

                            }

                            // corners[0] is the start; with more than two corners the guidepost
                            // faces corners[1], the first turn, instead of the end. A path start,
                            // c1, c2, end faces c1, while a straight two-corner path faces the
                            // target.
                            if (path.corners.Length > 2)

                            {

                                TargetDestination = path.corners[1];

                            }

                            GuidepostInScene.SetActive(true);

                            // The guidepost stays at the slot-one hero and only turns with LookAt.
                            GuidepostInScene.transform.position = posOnePlayer.transform.position;

                            GuidepostInScene.transform.LookAt(TargetDestination);

                        }

                    }

                }

            }

            else

            {

                // Portal-only mode: same timer and hiding rules, but the path always goes to the
                // portal.
                if (posOnePlayerAI._targetObject != null)

                {

                    if (GuidepostInScene != null)

                    {

                        WaitShowGuidePost = 0;

                        GuidepostInScene.SetActive(false);

                    }

                }

                else

                {

                    if (GuidepostInScene != null)

                    {

                        WaitShowGuidePost += Time.deltaTime;

                        if (WaitShowGuidePost >= 1)

                        {

                            NavMeshPath path = new NavMeshPath();

                            NavMesh.CalculatePath(PosOnePlayer.transform.position, goChuansongmen.transform.position, -1, path);

                            Vector3 TargetDestination = Vector3.zero;

                            TargetDestination = goChuansongmen.transform.position;

                            if (path.corners.Length > 2)

                            {

                                TargetDestination = path.corners[1];

                            }

                            GuidepostInScene.SetActive(true);

                            GuidepostInScene.transform.position = posOnePlayer.transform.position;

                            GuidepostInScene.transform.LookAt(TargetDestination);

                        }

                    }

                }

            }

        }

        else

        {

            if (GuidepostInScene != null)

            {

                WaitShowGuidePost = 0;

                GuidepostInScene.SetActive(false);

            }

        }
    }

    public bool IsResistAction(AI cAi, ActionBuffType actionBuffType)
    {
        // Returns false when the buff type appears in the AI's ResistControlData list and true
        // otherwise, including when the list is null or empty.
        bool isResist = true;
        if (cAi.ResistControlData != null)
        {
            for (int i = 0; i < cAi.ResistControlData.Count; i++)
            {
                ActionBuffType resistType = cAi.ResistControlData[i];
                if (resistType == actionBuffType)
                {
                    isResist = false;
                    break;
                }
            }
        }

        return isResist;
    }


    /// <summary>
    /// Sets the time-out, time-victory and role-death rules. The first level reads them from
    /// StarCondision; later levels restore the values SaveData stored on the SaveData object.
    /// </summary>
    private void GameFailInit()

    {

        StarCondision TempStarCondision = MonoSingleton<StarCondision>.instance;

        DataSingleton<StarDataManager>.instance.InitData();

        InitPlayer TempInitPlayer = MonoSingleton<InitPlayer>.instance;

        // The SaveData object must exist in the scene, because its SaveLevelData is read for
        // levels after the first.
        GameObject StarConditionObj = GameObject.Find("SaveData");

        SaveLevelData TempSaveLevelData = StarConditionObj.GetComponent<SaveLevelData>();

        if (TempInitPlayer.LevelNumber == 1)

        {

            string GetGameFailureMaxTimeValue = TempStarCondision.IsGameFailureMaxTime.ToString();

            // A configured time of 0 means no limit, so the countdown starts at float.MaxValue and
            // never reaches zero.
            if (string.IsNullOrEmpty(GetGameFailureMaxTimeValue) || float.Parse(GetGameFailureMaxTimeValue) == 0)

            {

                GameOverMaxTime = float.MaxValue;

            }

            else

            {

                GameOverMaxTime = float.Parse(GetGameFailureMaxTimeValue);

            }

            // The victory time follows the same rule: 0 means a time-based victory never happens.
            string GetGameVictoryTimeValue = TempStarCondision.GameVictoryTime.ToString();

            if (string.IsNullOrEmpty(GetGameVictoryTimeValue) || float.Parse(GetGameVictoryTimeValue) == 0)

            {

                GameSuccessTime = float.MaxValue;

            }

            else

            {

                GameSuccessTime = float.Parse(GetGameVictoryTimeValue);

            }

            string GetIsGameFailureRoleDieInformation = TempStarCondision.IsGameFailureRoleDieInformation;

            if (!string.IsNullOrEmpty(GetIsGameFailureRoleDieInformation))

            {

                // The rule text is "name,count" pairs split by ';'; for example
                // "Player1,0;Player2,1" gives two entries, Player1 with 0 and Player2 with 1.
                int TempRolePlayerNumber = GetIsGameFailureRoleDieInformation.Split(';').Length;

                KillPlayerModel[] TempKillPlayerModels = new KillPlayerModel[TempRolePlayerNumber];

                for (int i = 0; i < TempRolePlayerNumber; i++)

                {

                    KillPlayerModel tempModel = new KillPlayerModel();

                    tempModel.PlayerName = GetIsGameFailureRoleDieInformation.Split(';')[i].Split(',')[0];

                    tempModel.PlayerNumber = int.Parse(GetIsGameFailureRoleDieInformation.Split(';')[i].Split(',')[1]);

                    TempKillPlayerModels[i] = tempModel;

                }

                killPlayerModels = TempKillPlayerModels;

            }

        }

        else

        {

            GameOverMaxTime = TempSaveLevelData.GameOverMaxTime;

            killPlayerModels = TempSaveLevelData.killPlayerModels;

        }

    }



    /// <summary>

    /// 根据地区名字显示地区地图

    /// </summary>

    public void ControllerMap(string CurrentMapName)

    {

        // Switching needs at least two map areas and the Map objects; otherwise every map keeps
        // its current state.
        if (MapAreas != null && MapAreas.Length >= 2 && Maps != null)

        {

            for (int i = 0; i < Maps.Length; i++)

            {

                // Only the map whose name equals the area stays active; null entries are skipped.
                if (Maps[i] != null && Maps[i].name != CurrentMapName)

                {

                    Maps[i].SetActive(false);

                }

                else if (Maps[i] != null)

                {

                    Maps[i].SetActive(true);

                }

            }

        }

    }



    private void DestroyDropEffect(GameObject gos)

    {

        StartCoroutine("IEDestroyDropEffect");

    }



    /// <summary>
    /// Waits 1.3 s, then removes the object through Spawner.Destroy.
    /// </summary>
    private IEnumerator IEDestroyDropEffect(GameObject gos)

    {

        yield return new WaitForSeconds(1.3f);

        Spawner.Destroy(gos);

    }



    /// <summary>

    /// 生成金币

    /// </summary>

    private void DropCoins(DropObjectData dod)

    {

        // Coins are dropped only in the level, both activity and climb tower modes, and only when
        // the data carries a drop prefab.
        if (dod != null)

        {

            Vector3 DropPostion = dod.DropAI.GetRootGameObject().transform.position;

            Quaternion DropRotation = dod.DropAI.GetRootGameObject().transform.rotation;

            if (MonoSingleton<GameControl>.instance.gameType == GameType.Level || MonoSingleton<GameControl>.instance.gameType == GameType.Activity || MonoSingleton<GameControl>.instance.gameType == GameType.Activity1 || MonoSingleton<GameControl>.instance.gameType == GameType.Climb_Tower)

            {

                int CoinsHitNumber = dod.CoinsHitNumber;



                int CoinsDieNumber = dod.CoinsDieNumber;

                GameObject DropGo = dod.DropObject;

                if (!DropGo)

                {

                    return;

                }

                // The drop goes ahead only if the value text contains the localized string looked
                // up by LocalizationMgr, or an equipment id is set.
                if (!dod.CoinsValue.Contains(DataSingleton<LocalizationMgr>.instance.GetValue("金币"))&&string.IsNullOrEmpty(dod.EquipId))
                {

                    return;

                }

                // A target still alive drops CoinsHitNumber coins and a dead one CoinsDieNumber,
                // each after its own random 0 to 0.5 s delay.
                if (dod.DropAI.status.hp > 0)

                {

                    for (int j = 0; j < CoinsHitNumber; j++)

                    {

                        float waitTime = UnityEngine.Random.Range(0f, 0.5f);

                        StartCoroutine(WaitorCreateCoins(waitTime, dod));

                    }

                }

                else

                {

                    for (int j = 0; j < CoinsDieNumber; j++)

                    {

                        float waitTime = UnityEngine.Random.Range(0f, 0.5f);

                        StartCoroutine(WaitorCreateCoins(waitTime, dod));

                    }

                }

            }

        }

    }



    private IEnumerator WaitorCreateCoins(float waitTime, DropObjectData dod)

    {

        yield return new WaitForSeconds(waitTime);

        // The position is read again after the delay, so coins drop where the AI is at that
        // moment.
        Vector3 DropPostion = dod.DropAI.GetRootGameObject().transform.position;

        Quaternion DropRotation = dod.DropAI.GetRootGameObject().transform.rotation;

        GameObject DropGo = dod.DropObject;

        GameObject go = Instantiate(DropGo, DropPostion, DropRotation) as GameObject;

        // A prefab without ControllerDropCoins gets one added; one that has it gets its existing
        // controller set up. Both pass GameType.Level, so dropType keeps its default here.
        if (go.GetComponent<ControllerDropCoins>() == null)

        {

            DropPostion = AddControllerDropCoins(dod, DropPostion, go, GameType.Level);

        }

        else

        {

            DropPostion = GetControllerDropPostion(dod, DropPostion, go, GameType.Level);

        }

    }



    private Vector3 GetControllerDropPostion(DropObjectData dod, Vector3 DropPostion, GameObject go, GameType gameType, DropObjectType dropType = DropObjectType.GoldCoins)

    {

        ControllerDropCoins tempCoins = go.GetComponent<ControllerDropCoins>();

        tempCoins.dropObjectData = dod;

        // The landing point is a random NavMesh-checked spot near the drop position.
        tempCoins.TargetPostion = GetDropedPositon(DropPostion);

        tempCoins.TempTime = 0f;

        tempCoins.DestroyObject = true;

        tempCoins.CoinValues = dod.CoinsValue;



        if (gameType == GameType.Hide)

        {

            tempCoins.dropType = dropType;

        }

        // cont is set after every other field of the controller is filled.
        tempCoins.cont = true;



        return DropPostion;

    }



    private Vector3 AddControllerDropCoins(DropObjectData dod, Vector3 DropPostion, GameObject go, GameType gameType, DropObjectType dropType = DropObjectType.GoldCoins)

    {

        ControllerDropCoins tempCoins = go.AddComponent<ControllerDropCoins>();

        tempCoins.dropObjectData = dod;

        // Added controllers land 0.2 units higher than existing ones and also record the current
        // map area.
        tempCoins.TargetPostion = GetDropedPositon(DropPostion) + new Vector3(0, 0.2f, 0);

        tempCoins.TempTime = 0f;

        tempCoins.DestroyObject = true;

        tempCoins.CoinValues = dod.CoinsValue;



        if (gameType == GameType.Hide)

        {

            tempCoins.dropType = dropType;

        }

        tempCoins.cont = true;

        tempCoins.CurrentScenceName = LevelManager.instance.CurrentMapArea;

        return DropPostion;

    }



    /// <summary>
    /// Picks a random landing point 1.5 to 2.4 units from the given position on the XZ plane,
    /// checks it against the NavMesh, and returns it raised by 1.
    /// </summary>
    private Vector3 GetDropedPositon(Vector3 TargetPositon)

    {

        Vector3 DropPostion = Vector3.zero;

        // Range(15, 25) on ints gives 15 to 24, so the radius is 1.5 to 2.4.
        float RR = UnityEngine.Random.Range(15, 25) * 0.1f;

        // The integer Range gives whole degrees from 0 to 359.
        float RandomAngle = UnityEngine.Random.Range(0, 360);

        // Each quadrant branch reduces the angle to 0–90 and fixes the signs, which places the
        // point at the same spot as cos and sin of the full angle. For 120°, the angle becomes 60,
        // x gets −0.5·RR and z gets +0.866·RR.
        if (RandomAngle >= 0 && RandomAngle < 90)

        {

            DropPostion = new Vector3((float)(TargetPositon.x + RR * Math.Cos(RandomAngle * Math.PI / 180.0)), TargetPositon.y, (float)(TargetPositon.z + RR * Math.Sin(RandomAngle * Math.PI / 180.0)));

        }



        if (RandomAngle >= 90 && RandomAngle < 180)

        {

            // After reduction the angle is at most 90, so none of the later quadrant checks match
            // again.
            RandomAngle = 180 - RandomAngle;

            DropPostion = new Vector3((float)(TargetPositon.x - RR * Math.Cos(RandomAngle * Math.PI / 180.0)), TargetPositon.y, (float)(TargetPositon.z + RR * Math.Sin(RandomAngle * Math.PI / 180.0)));

        }

        if (RandomAngle >= 180 && RandomAngle < 270)

        {

            RandomAngle = RandomAngle - 180;

            DropPostion = new Vector3((float)(TargetPositon.x - RR * Math.Cos(RandomAngle * Math.PI / 180.0)), TargetPositon.y, (float)(TargetPositon.z - RR * Math.Sin(RandomAngle * Math.PI / 180.0)));



        }

        if (RandomAngle >= 270 && RandomAngle < 360)

        {

            RandomAngle = 360 - RandomAngle;

            DropPostion = new Vector3((float)(TargetPositon.x + RR * Math.Cos(RandomAngle * Math.PI / 180.0)), TargetPositon.y, (float)(TargetPositon.z - RR * Math.Sin(RandomAngle * Math.PI / 180.0)));



        }

        NavMeshHit hit;

        // If no NavMesh point lies within 2 units of the spot (area mask 1), a new spot is tried
        // around the spot just picked rather than the original position.
        if (!NavMesh.SamplePosition(DropPostion, out hit, 2, 1))

        {

            DropPostion = GetDropedPositon(DropPostion);

        }



        // The final point is raised by one unit.
        DropPostion += new Vector3(0, 1f, 0);

        return DropPostion;

    }



    /// <summary>

    /// 判断是否玩家都死亡，做出相死亡逻辑

    /// </summary>

    public bool IsAllMyPlayerDie()

    {

        // Reports that not all heroes are dead while a cutscene plays and in LightFight.
        if (CinemaDirector.Cutscene.isPlayingCg)

        {

            return false;

        }

        if (MonoSingleton<GameControl>.instance.gameType == GameType.LightFight)

        {

            return false;

        }

        bool playerAllDie = true;

        bool isShowPage = false;

        // PVP-style modes count any cached player AI that is alive and active; other modes count
        // only objects named Player1 to Player3.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP || MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss || MonoSingleton<GameControl>.instance.gameType == GameType.WorldBossUserRob || MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp)

        {

            isShowPage = true;

        }

        foreach (AI m_PlayerAi in PlayerAIs)

        {

            if (m_PlayerAi != null)

            {

                // The first living hero found ends the scan with false.
                if (!isShowPage)

                {

                    if (m_PlayerAi.GetRootGameObject().name == "Player1" || m_PlayerAi.GetRootGameObject().name == "Player2" || m_PlayerAi.GetRootGameObject().name == "Player3")

                    {

                        if (m_PlayerAi != null && m_PlayerAi.status != null)

                        {

                            if (m_PlayerAi.status.hp > 0)

                            {

                                playerAllDie = false;

                                return playerAllDie;

                            }

                        }

                    }

                }

                else if (m_PlayerAi != null && m_PlayerAi.status != null && m_PlayerAi.status.hp > 0 && (m_PlayerAi.GetRootGameObject().activeInHierarchy))
                {

                    playerAllDie = false;

                    return playerAllDie;

                }

            }

        }

        // When all are dead, the defeat broadcast and fail sound happen once, only in PVE outside
        // the survival activity and only when no reserve heroes remain.
        if (playerAllDie)

        {

            if (SendGameFailOnce && Tools.IsPVE() && MonoSingleton<GameControl>.instance.gameType != GameType.Activity1 && MonoSingleton<InitPlayer>.instance.RemainPlayerCount <= 0)

            {

                // Update may call this twice in one frame, so SendGameFailOnce keeps the broadcast
                // single.
                Messenger<string>.Broadcast("GameFailPlayerAIAnimation", Tools.GetGameFailInfor("1", "PlayerAllDie"));

                StartCoroutine(PlaySuccessOrFailSound("3"));

                SendGameFailOnce = false;

            }

        }

        // Returns true whenever no counted hero is alive, even in modes that ignore the result.
        return playerAllDie;

    }



    public List<AI> MainPlayerAIList()

    {

        List<AI> TempPlayerAIList = new List<AI>();

        foreach (AI m_PlayerAi in PlayerAIs)

        {

            if (m_PlayerAi != null)

            {

                // Only objects named Player1 to Player3 are included; other player-tagged objects
                // are left out.
                if (m_PlayerAi.GetRootGameObject().name == "Player1" || m_PlayerAi.GetRootGameObject().name == "Player2" || m_PlayerAi.GetRootGameObject().name == "Player3")

                {

                    TempPlayerAIList.Add(m_PlayerAi);

                }

            }

        }



        return TempPlayerAIList;

    }



    public List<AI> MainPlayerAIListByNames(string PlayerNames)

    {

        // Names are split on commas and matched exactly, so "Player1,Player3" returns those two; a
        // name listed twice adds its AI twice.
        string[] Names = PlayerNames.Split(',');

        List<AI> PlayerAIList = new List<AI>();

        foreach (AI m_PlayerAi in PlayerAIs)

        {

            if (m_PlayerAi != null)

            {

                for (int i = 0; i < Names.Length; i++)

                {

                    if (m_PlayerAi.GetRootGameObject().name == Names[i])

                    {

                        PlayerAIList.Add(m_PlayerAi);

                    }

                }

            }

        }

        return PlayerAIList;

    }



    void ReturnToMainScienceImme(bool result)

    {

        // On success with a GameSuccessShow present, only IsOpended is set, and the rest of the
        // flow is left to that component.
        if (result)

        {

            //完成奥林匹斯之光

            if (MonoSingleton<GameSuccessShow>.IsExist())

            {

                MonoSingleton<GameSuccessShow>.instance.IsOpended = true;

            }

            else

            {

                // Otherwise every fight stops, the result is sent (or, in the key modes,
                // settlement is only marked back), and the success or fail page is placed under
                // the UI camera.
                Messenger.Broadcast("StopAllFight");

                if (MonoSingleton<GameControl>.instance.gameType != GameType.Midas_Pve && MonoSingleton<GameControl>.instance.gameType != GameType.Midas_Pvp)

                {

                    SendServerData(true);

                }

                else

                {

                    LevelManager.instance.IsSettleDateBack = true;

                }

                GameObject goSucessTrip = MonoSingleton<ResourceManager>.instance.Load("UI/PageGameSuccess", typeof(GameObject)) as GameObject;

                GameObject goST = Instantiate(goSucessTrip, Vector3.zero, goSucessTrip.transform.rotation) as GameObject;

                MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/PageGameSuccess");

                goST.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;

                goST.transform.localPosition = new Vector3(0, 10000, 0);

                goST.transform.localScale = new Vector3(1, 1, 1);

            }

        }

        else

        {

            // Failure follows the same steps with the fail page.
            Messenger.Broadcast("StopAllFight");

            if (MonoSingleton<GameControl>.instance.gameType != GameType.Midas_Pve && MonoSingleton<GameControl>.instance.gameType != GameType.Midas_Pvp)

            {

                SendServerData(false);

            }

            else

            {

                LevelManager.instance.IsSettleDateBack = true;

            }

            GameObject goSucessTrip = MonoSingleton<ResourceManager>.instance.Load("UI/PageGameFail", typeof(GameObject)) as GameObject;

            GameObject goST = Instantiate(goSucessTrip, Vector3.zero, goSucessTrip.transform.rotation) as GameObject;

            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/PageGameFail");

            goST.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;

            goST.transform.localScale = new Vector3(1, 1, 1);

            goST.transform.localPosition = new Vector3(0, 10000, 0);

        }

    }



    /// <summary>

    /// 多人副本全部敌人死亡

    /// </summary>

    IEnumerator ActivityOver()

    {

        // The end animation plays first, then a one-second wait, then a wait until the begin
        // animation ends before the page appears.
        Messenger<bool>.Broadcast("GameOverPlayUIAnimation", true);

        float WaitTimes = 1f;

        yield return new WaitForSeconds(WaitTimes);

        while (isPlayingBeginAnimation)

        {

            yield return null;

        }

        Debuger.Log("Show ActivityOver");

        ShowActivityOverPage();

    }



    void ShowActivityOverPage()

    {

        Messenger.Broadcast("StopAllFight");

        // Sends the activity result as a victory; the hasSendData guard in SendServerData keeps it
        // to one request.
        SendServerData(true);

        GameObject goSucessTrip = MonoSingleton<ResourceManager>.instance.Load("UI/PageActivitySettlement", typeof(GameObject)) as GameObject;

        GameObject goST = Instantiate(goSucessTrip, Vector3.zero, goSucessTrip.transform.rotation) as GameObject;

        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/PageActivitySettlement");

        goST.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;

        goST.transform.localPosition = new Vector3(0, 10000, 0);

        goST.transform.localScale = new Vector3(1, 1, 1);

    }



    IEnumerator LightFightSettlement(bool result)

    {

        Messenger<bool>.Broadcast("GameOverPlayUIAnimation", result);

        // Plays the success or fail sound directly and, after two seconds, shows the statistics
        // page and sends the score and result "1" or "0".
        PlayGameSound(result ? "2" : "3");

        yield return new WaitForSeconds(2);

        Tools.CreateUIInFight("PageLightFightStatistics", false);



        Dictionary<string, object> valueDic = new Dictionary<string, object>();

        string resultVal = result ? "1" : "0";

        valueDic.Add("score", LightFightStatistics.instance.GeMyIntagral().ToString());

        valueDic.Add("isVict", resultVal);

        MonoSingleton<HttpRequestControl>.instance.SendRequest("12303", valueDic, true);

    }



    /// <summary>

    /// 驱逐异魔，确保所有怪死亡，显示AI死亡动画，返回主场景

    /// </summary>

    IEnumerator ReturnToMainScience(bool result)

    {

        // Failure skips the end animation here and always waits 2 s; success waits 2 s only when
        // no GameSuccessShow exists.
        IsGameSuccess = result;



        if (result)

        {

            Messenger<bool>.Broadcast("GameOverPlayUIAnimation", result);

        }

        float WaitTimes = 0f;

        if (!result || !MonoSingleton<GameSuccessShow>.IsExist())

        {

            WaitTimes = 2;

        }

        yield return new WaitForSeconds(WaitTimes);



        ReturnToMainScienceImme(result);

    }

    /// <summary>

    /// 查找当前可捕捉的硅能

    /// </summary>

    public GameObject FindTrapGo(string MonsterName)

    {

        GameObject TrapGo = null;

        // Returns the active object with that name, or null.
        if (GameObject.Find(MonsterName) != null)

        {

            TrapGo = GameObject.Find(MonsterName);

        }

        return TrapGo;

    }



    /// <summary>

    /// 获取当前场景存活怪物和玩家AI组件

    /// </summary>

    public void RefreshRoles()

    {



        // Rebuilds all caches from tags on each call; objects tagged Finish after death therefore
        // drop out.
        gos = GameObject.FindGameObjectsWithTag("Monster");

        Trap_Monster = GameObject.FindGameObjectsWithTag("Trap_Monster");

        goPs = GameObject.FindGameObjectsWithTag("Player");

        List<AI> TempMonsterAIhasTrap = new List<AI>();

        // In the two key modes the slot references are cleared first, so a slot with no hero
        // becomes null; other modes keep the previous reference if no hero now has that code.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp)

        {

            posOnePlayerAI = null;

            posTwoPlayerAI = null;

            posThreePlayerAI = null;

        }

        // Trap monsters whose hierarchy has no AI are skipped.
        for (int j = 0; j < Trap_Monster.Length; j++)

        {

            AI m_monsterhasTrap = Trap_Monster[j].GetComponentInChildren<AI>();

            if (m_monsterhasTrap)

            {

                TempMonsterAIhasTrap.Add(m_monsterhasTrap);

            }

        }

        Trap_MonsterAIs = TempMonsterAIhasTrap.ToArray();



        List<AI> TempPlayerAIList = new List<AI>();

        for (int i = 0; i < goPs.Length; i++)

        {

            AI PlayerAIs = goPs[i].GetComponentInChildren<AI>();

            if (PlayerAIs != null)

            {

                TempPlayerAIList.Add(PlayerAIs);

                // Slots are assigned from each AI's AnimationController position code; heroes
                // without one are cached but get no slot.
                AnimationController TempAc = PlayerAIs._aniCtrl;

                if (TempAc != null)

                {

                    if (TempAc != null && TempAc.PositionCode == 1)

                    {

                        posOnePlayer = goPs[i];

                        posOnePlayerAI = PlayerAIs;

                    }

                    else if (TempAc != null && TempAc.PositionCode == 2)

                    {

                        posTwoPlayerAI = PlayerAIs;

                    }

                    else if (TempAc != null && TempAc.PositionCode == 3)

                    {

                        posThreePlayerAI = PlayerAIs;

                    }

                }

            }

        }

        playerAIs = TempPlayerAIList.ToArray();

        List<AI> TempMonsterAIList = new List<AI>();

        // Monsters without an AI component are left out of the AI cache, while the Monster array
        // keeps every tagged object.
        foreach (GameObject monster in gos)

        {

            AI monsterAi = monster.GetComponentInChildren<AI>();

            if (monsterAi != null)

            {

                TempMonsterAIList.Add(monsterAi);

            }

        }

        _monsterAIList = TempMonsterAIList.ToArray();

        // Both frame counters record this refresh.
        freshFrame = Time.frameCount;

        lastRefreshFrame = Time.frameCount;

    }



    /// <summary>

    /// 获取目标Object

    /// </summary>

    public GameObject FindTarget(string name)

    {

        // Searches cached players then cached monsters by name, skipping destroyed or null
        // entries; both caches must have been filled by RefreshRoles.
        foreach (GameObject obj in LevelManager.instance.Players)

        {

            if (obj != null)

            {

                if (obj.name == name)

                {

                    return obj;

                }

            }

        }

        foreach (GameObject obj in LevelManager.instance.Monsters)

        {

            if (obj != null)

            {

                if (obj.name == name)

                {

                    return obj;

                }

            }

        }

        return null;

    }

    public GameObject[] FindTargets(string name, bool isPlayer)

    {



        List<GameObject> GameObjects = new List<GameObject>();

        // Collects every object with that exact name from one side only, players or monsters.
        if (isPlayer)

        {

            foreach (GameObject obj in LevelManager.instance.Players)

            {

                if (obj.name == name)
                {

                    GameObjects.Add(obj);

                }
            }

        }

        else

        {

            foreach (GameObject obj in LevelManager.instance.Monsters)

            {

                if (obj.name == name)

                {

                    GameObjects.Add(obj);

                }

            }

        }

        return GameObjects.ToArray();

    }

    /// <summary>

    /// 获取目标AI

    /// </summary>

    public AI[] FindTargetAIs(string name, bool isPlayer)

    {

        List<AI> AIs = new List<AI>();



        AI[] TempAIs;



        // Player lookups use the safe PlayerAIs getter; monster lookups use the raw cache.
        if (isPlayer)

        {

            TempAIs = PlayerAIs;

        }

        else

        {

            TempAIs = MonsterAIs;

        }

        foreach (AI ai in TempAIs)
        {

            if (ai.GetRootGameObject().name == name)
            {
                AIs.Add(ai);
            }
        }



        return AIs.ToArray();

    }



    public AI FindTargetAI(string name)

    {

        // Search order is monsters, then players, then trap monsters, the reverse of GetAiByName
        // for the first two.
        foreach (AI ai in MonoSingleton<LevelManager>.instance.MonsterAIs)

        {

            if (ai.GetRootGameObject().name == name)

            {

                return ai;

            }

        }

        foreach (AI ai in MonoSingleton<LevelManager>.instance.PlayerAIs)

        {

            if (ai.GetRootGameObject().name == name)

            {

                return ai;

            }

        }

        foreach (AI ai in Trap_MonsterAIs)

        {

            if (ai.GetRootGameObject().name == name)

            {

                return ai;

            }

        }

        return null;

    }



    public AI FindTargetAIByObject(GameObject targetObject)

    {

        // Compares root objects by reference, players first, and returns null for a null argument
        // or no match.
        if (targetObject == null)

        {

            return null;

        }

        for (int i = 0; i < PlayerAIs.Length; i++)

        {

            AI m_PlayerAi = PlayerAIs[i];

            if (m_PlayerAi != null && m_PlayerAi.GetRootGameObject() == targetObject)

            {

                return m_PlayerAi;

            }

        }

        for (int i = 0; i < MonsterAIs.Length; i++)

        {

            AI m_MonsterAi = MonsterAIs[i];

            if (m_MonsterAi != null && m_MonsterAi.GetRootGameObject() == targetObject)

            {

                return m_MonsterAi;

            }

        }

        return null;

    }

    public GameObject[] GetEnemyObjectsByTag(string _tag, bool isInverse = false)

    {

        GameObject[] enemyObjs = null;

        // The Player tags map to monsters as enemies, and the Monster tags to players; isInverse
        // returns the caller's own side instead. Any other tag except Trap gives null.
        if (_tag == "Player" || _tag == "Trap_Player")

        {

            if (isInverse)

            {

                enemyObjs = Players;

            }

            else

            {

                enemyObjs = Monsters;

            }

        }

        else if (_tag == "Monster" || _tag == "Trap_Monster")

        {

            if (!isInverse)

            {

                enemyObjs = Players;

            }

            else

            {

                enemyObjs = Monsters;

            }

        }

        else if(_tag == "Trap")
        {
            // Trap hits both sides: monsters first, then players. With 3 monsters and 2 players
            // the array has 5 entries, players at indexes 3 and 4.
            enemyObjs = new GameObject[Monsters.Length + Players.Length];
            for (int i = 0; i < Monsters.Length; i++)
            {
                enemyObjs[i] = Monsters[i];
            }
            for (int i = 0; i < Players.Length; i++)
            {
                enemyObjs[Monsters.Length+i] = Players[i];
            }
        }
        return enemyObjs;
    }

    /// <summary>

    /// 技能获取目标位置

    /// </summary>

    public Transform SkillGetTransform(AI CurrentAI, GameObject targetGo, int TargetType)

    {

        Transform finalTarget = null;

        // Type 1 is the caster itself; type 2 is the given target, or the skill target, or the
        // caster if neither is set; any other type returns null.
        if (TargetType == 1)

        {

            finalTarget = CurrentAI.GetRootGameObject().transform;//自己

        }

        else if (TargetType == 2)

        {

            if (targetGo == null)

            {

                if (CurrentAI._targetObjectForSkill != null)

                {

                    finalTarget = CurrentAI._targetObjectForSkill.transform;

                }

                else

                {

                    finalTarget = CurrentAI.GetRootGameObject().transform;

                }

            }

            else

            {

                finalTarget = targetGo.transform;

            }

        }

        return finalTarget;

    }

    public AI[] GetEnemyAIsByTag(string _tag, bool isInverse = false)

    {

        AI[] enemyabs = null;

        // Same side mapping as GetEnemyObjectsByTag, returning AI arrays.
        if (_tag == "Player" || _tag == "Trap_Player")

        {

            if (!isInverse)

            {

                enemyabs = MonsterAIs;

            }

            else

            {

                enemyabs = playerAIs;

            }

        }

        else if (_tag == "Monster" || _tag == "Trap_Monster")

        {

            if (!isInverse)

            {

                enemyabs = PlayerAIs;

            }

            else

            {

                enemyabs = MonsterAIs;

            }

        }

        else if (_tag == "Trap")
        {
            // Trap returns monster AIs followed by player AIs.
            enemyabs = new AI[MonsterAIs.Length + PlayerAIs.Length];
            for (int i = 0; i < MonsterAIs.Length; i++)
            {
                enemyabs[i] = MonsterAIs[i];
            }
            for (int i = 0; i < PlayerAIs.Length; i++)
            {
                enemyabs[MonsterAIs.Length + i] = PlayerAIs[i];
            }
        }
        return enemyabs;
    }

    /// <summary>

    /// 判断是否游戏因为条件而失败

    /// </summary>



    private bool IsGameFailByCondition()

    {

        bool GameFail = false;

        // No condition can fail the fight once it is over or while time is stopped, and the
        // countdowns pause in both cases.
        if (IsGameOvers)

        {

            return false;

        }

        if (MonoSingleton<TimeManager>.instance.IsStopTime())

        {

            return false;

        }

        // Both countdowns drop by one frame's time; the victory countdown is only checked in
        // Update's default branch.
        GameOverMaxTime -= Time.deltaTime;

        GameSuccessTime -= Time.deltaTime;

        // Reaching zero fails the fight with reason code "2".
        if (GameOverMaxTime <= 0)

        {

            GameFail = true;

            if (SendGameFailOnce)

            {

                SendGameFailOnce = false;

                Messenger<string>.Broadcast("GameFailPlayerAIAnimation", Tools.GetGameFailInfor("2", "TimeOut"));

            }

        }

        //设置玩家到达某地后游戏失败

        if (MonoSingleton<StarCondision>.instance.IsReachGameFail)

        {

            string visitor = MonoSingleton<StarCondision>.instance.IsReachGameFailVisitor;

            GameObject des = MonoSingleton<StarCondision>.instance.IsReachGameFailDestination;

            // Fails with code "3" when the named visitor comes within 2.5 units of the
            // destination.
            if (Tools.isReach(visitor, des, 2.5f))

            {

                GameFail = true;

                if (SendGameFailOnce)

                {

                    SendGameFailOnce = false;

                    Messenger<string>.Broadcast("GameFailPlayerAIAnimation", Tools.GetGameFailInfor("3", "TargetReach"));

                }



            }

        }

        //当玩家角色死亡数量超过某数量游戏失败

        bool ShowRolePlayerFail = false;

        if (killPlayerModels != null)

        {

            // The first entry with a count of zero ends the scan; it means the role-kill rule is
            // met and the game fails.
            for (int i = 0; i < killPlayerModels.Length; i++)

            {

                if (killPlayerModels[i] != null && killPlayerModels[i].PlayerNumber == 0)

                {

                    ShowRolePlayerFail = false;
                    break;

                }

                else

                {

                    ShowRolePlayerFail = true;

                }

            }

        }

        // A scan that stops on a zero count fails the fight with code "5" and plays the fail sound
        // once.
        if (killPlayerModels.Length > 0 && !ShowRolePlayerFail)

        {

            GameFail = true;

            if (SendGameFailOnce)

            {

                SendGameFailOnce = false;

                Messenger<string>.Broadcast("GameFailPlayerAIAnimation", Tools.GetGameFailInfor("5", "TargetKilled"));

                StartCoroutine(PlaySuccessOrFailSound("3"));

            }

        }

        return GameFail;

    }



    /// <summary>
    /// True when any hero in slots 1 to 3 has a target.
    /// </summary>
    private bool PlayerIsTarget()

    {

        bool isExist = false;

        for (int i = 0; i < playerAIs.Length; i++)

        {

            if (playerAIs[i]._targetObject != null)

            {

                if (playerAIs[i]._aniCtrl.PositionCode >= 1 && playerAIs[i]._aniCtrl.PositionCode <= 3)

                {

                    isExist = true;

                }

            }

        }

        return isExist;

    }





    /// <summary>
    /// Drops the global and slot-one targets once they are inactive, lack an AI, or have no status
    /// or no HP left.
    /// </summary>
    private void ClearTargetObject()

    {

        if (globalTargetObject != null)

        {

            if (!globalTargetObject.activeInHierarchy || !globalTargetObject.activeSelf)

            {

                globalTargetObject = null;

                // Returning here skips the slot-one target check for this frame; it runs again on
                // the next frame.
                return;
            }
            else
            {

                AI am = globalTargetObject.GetComponentInChildren<AI>();

                if (am != null)

                {

                    if (am.status == null || (am.status != null && am.status.hp <= 0))

                    {

                        globalTargetObject = null;
                    }
                }

                else

                {

                    globalTargetObject = null;

                }
            }
        }

        if (masterTargetObject != null)

        {

            if (!masterTargetObject.activeInHierarchy || !masterTargetObject.activeSelf)

            {

                masterTargetObject = null;

                return;
            }
            else
            {

                AI am = masterTargetObject.GetComponentInChildren<AI>();

                if (am != null)

                {

                    if (am.status == null || (am.status != null && am.status.hp <= 0))

                    {

                        masterTargetObject = null;

                    }


                }

                else

                {

                    masterTargetObject = null;

                }

            }

        }

    }



    /// <summary>
    /// Settles a victory at once, with no wait and no end animation.
    /// </summary>
    public void VictoryImme()

    {

        ReturnToMainScienceImme(true);

    }



    /// <summary>

    /// 战斗场景更新

    /// </summary>

    protected virtual void Update()

    {



        // Marker and target upkeep runs every frame, even after settlement; only the win and loss
        // checks below stop.
        InputReceiver();



        ClearTargetObject();

        // Passing the slot-one target every frame keeps the ring on it, or hides the ring once the
        // target is cleared.
        ShowBottomTarget(masterTargetObject);

        UpdateGuidepost();

        UpdateMasterTargetObject();

        UpdateGlobalTargetObject();

        // Once a result is decided, IsSettleData stays false and every later check is skipped.
        if (IsSettleData == false)

        {

            return;

        }

        if (MonoSingleton<GameControl>.instance.gameType == GameType.LightFight)

        {

            LightFightStatistics.instance.CheckHeroRelive();

        }

        //天魔乱舞

        if (MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp)

        {

            GodPvpRoundListener();

        }

        // The guild PVP mode is not settled here.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Guild_Pvp)

        {

            return;

        }

        // The || short-circuit means frames where all heroes are dead do not tick the condition
        // countdowns.
        if (IsAllMyPlayerDie() || IsGameFailByCondition())

        {

            // Modes with reserve heroes do not lose on a wipe while reserves remain, since the
            // next hero will be spawned.
            if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.Activity1 || MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp || Tools.IsAssistPve())

            {

                if (IsAllMyPlayerDie())

                {

                    if (MonoSingleton<InitPlayer>.instance.RemainPlayerCount > 0)

                    {

                        return;

                    }

                }

            }

            if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP || MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss || MonoSingleton<GameControl>.instance.gameType == GameType.WorldBossUserRob)

            {

                // Standard PVP-style modes wait while Tools.PvpNoPlayerAllDie reports that not all
                // heroes are dead.
                if (Tools.PvpNoPlayerAllDie(true))

                {

                    return;

                }

            }



            // Guild teaching and LightFight keep IsSettleData so the checks keep running; teaching
            // respawns its heroes instead of settling.
            if (MonoSingleton<GameControl>.instance.gameType != GameType.Teach_Guild && MonoSingleton<GameControl>.instance.gameType != GameType.LightFight)

            {

                IsSettleData = false;
            }

            controlEnabled_ = false;

            // The first failing frame turns updateEnabled_ off further down, so later frames
            // return here.
            if (!updateEnabled_)

            {
                return;
            }


            if (MonoSingleton<GameControl>.instance.gameType != GameType.Teach_Guild)

            {

                StartCoroutine(SetGameOver());

                ClearSaveData();

            }

            // Story-style modes show the fail page through ReturnToMainScience after its wait.
            if (MonoSingleton<GameControl>.instance.gameType == GameType.Level || MonoSingleton<GameControl>.instance.gameType == GameType.Hide || MonoSingleton<GameControl>.instance.gameType == GameType.Guard || MonoSingleton<GameControl>.instance.gameType == GameType.Run || MonoSingleton<GameControl>.instance.gameType == GameType.Activity)

            {

                StartCoroutine(ReturnToMainScience(false));

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.Activity1)

            {

                // The survival activity shows its page only when no reserve remains.
                if (MonoSingleton<InitPlayer>.instance.RemainPlayerCount == 0)

                {

                    StartCoroutine(ActivityOver());

                }

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.Climb_Tower)

            {

                MonoSingleton<PageClimbTowerOver>.instance.isWin = false;

                StartCoroutine(SetGameOver());

                StartCoroutine(ClimbTowerOver(false));
            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP)

            {

                // Standard PVP waits 2 s before reporting, friend PVP 3 s.
                StartCoroutine(PvpSendServerData(false, 2f));

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp)

            {

                StartCoroutine(PvpSendServerData(false, 3f));

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss)

            {

                StartCoroutine(ProtossSendServerData(false, 2f));

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp)

            {

                // Both key modes settle failure after 3.5 s, passing their own mode so
                // MidasSettement can choose whether to send.
                if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pve)

                {

                    StartCoroutine(MidasSettement(false, 3.5f, GameType.Midas_Pve));

                }


                if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp)

                {

                    StartCoroutine(MidasSettement(false, 3.5f, GameType.Midas_Pvp));

                }

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.Monster_Hunting)

            {

                StartCoroutine(MonsterHuntingSettement(false, 3.5f));


            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.WorldBoss)

            {
                
                StartCoroutine(WorldBossFightSettement(false, 3.5f));

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.WorldBossUserRob)

            {

                StartCoroutine(WorldBossUserRobSettement(false, 3.5f));

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.GuildBoss)

            {

                StartCoroutine(GuildBossSettement(false, 3.5f));

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp)

            {

                // The three-round PVP settles only after the third round (isGodPvpRealOver), and
                // isSendGodPvpRequest makes the request go once.
                if (MonoSingleton<InitPlayer>.instance.RemainPlayerCount == 0)

                {

                    if (isSendGodPvpRequest)

                    {

                        return;

                    }

                    else

                    {

                        if (isGodPvpRealOver)

                        {

                            isSendGodPvpRequest = true;

                            StartCoroutine("NewPvpOver", false);

                        }

                    }

                }

            }

            else if(MonoSingleton<GameControl>.instance.gameType == GameType.RobShip)

            {

                // Ship raid: the first wipe frame shows the fail page and reports the raid as
                // failed (success 0) with the ship id, heroes and cid.
                if (MonoSingleton<InitPlayer>.instance.RemainPlayerCount == 0)
                {

                    if (isSendGodPvpRequest)

                    {

                        return;

                    }

                    else

                    {
                        isSendGodPvpRequest = true;
                        StartCoroutine(RobFail());
                        Dictionary<string, object> dic = new Dictionary<string, object>();

                        dic.Add("shipId", MonoSingleton<GameControl>.instance.robShipId);
                        dic.Add("heros", Tools.ListToString(MonoSingleton<GameControl>.instance.godPvpPlayers));
                        dic.Add("success", 0);
                        dic.Add("cid", MonoSingleton<GameControl>.instance.robShipCid);
                        MonoSingleton<HttpRequestControl>.instance.SendRequest("2106", dic, true);

                    }
                }

            }
            else if (MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve)

            {

                // Both Lord modes settle failure once through isSendGodPvpRequest.
                if (isSendGodPvpRequest)

                {

                    return;

                }

                else

                {
                    isSendGodPvpRequest = true;
                    StartCoroutine(LordPVESettemont(false, 3.5f));
                }

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp)

            {

                if (isSendGodPvpRequest)

                {

                    return;

                }

                else

                {
                    isSendGodPvpRequest = true;
                    StartCoroutine(LordPVPSettement(false, 3.5f));
                }

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.LightFight)

            {

                StartCoroutine(SetGameOver());

                LightFightStatistics.instance.LastUpdateIntegral(false);

                StartCoroutine(LightFightSettlement(false));

            }

            // Every mode except guild teaching disables further settlement here.
            if (MonoSingleton<GameControl>.instance.gameType != GameType.Teach_Guild)

            {

                updateEnabled_ = false;

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild)

            {

                // Guild teaching counts down while the wipe lasts, then rebuilds the heroes,
                // refreshes the caches and restarts the countdown from the constant.
                WaitResetLiveTime -= Time.deltaTime;

                if (WaitResetLiveTime <= 0)

                {

                    ResetPlayerLiver();

                    RefreshRoles();

                    WaitResetLiveTime = DataSingleton<ConstantMgr>.instance.GetValue("Teach_gPlayerLive");

                }

            }

        }

        else

        {

            // In the key modes and three-round PVP, an emptied enemy side with reserves left
            // returns early so the next enemy can enter.
            if (IsAllMonsterDeadInPvp())

            {

                if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp)

                {

                    if (MonoSingleton<InitPlayer>.instance.RemainEnemyCount > 0)

                    {

                        return;

                    }

                }

            }



            // PVP victory needs every active monster AI dead; it then sends the result after 2 s,
            // marks the game over and plays the victory sound.
            if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP || MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp)

            {

                if (!updateEnabled_)
                {
                    return;
                }


                // Save data is cleared on every frame this branch runs, not only on victory.
                ClearSaveData();

                if (IsAllMonsterDeadInPvp())

                {

                    IsSettleData = false;

                    StartCoroutine(PvpSendServerData(true, 2f));

                    updateEnabled_ = false;

                    StartCoroutine(SetGameOver());

                    StartCoroutine(PlaySuccessOrFailSound("2"));

                }

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss)

            {

                if (!updateEnabled_)
                {
                    return;
                }


                ClearSaveData();

                if (IsAllMonsterDeadInPvp())

                {

                    StartCoroutine(ProtossSendServerData(true, 2f));

                    updateEnabled_ = false;

                    StartCoroutine(SetGameOver());

                    StartCoroutine(PlaySuccessOrFailSound("2"));

                }

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp)

            {

                if (!updateEnabled_)
                {
                    return;
                }

                ClearSaveData();

                if (IsAllMonsterDeadInPvp())

                {
                    updateEnabled_ = false;

                    StartCoroutine(SetGameOver());

                    StartCoroutine(LordPVPSettement(true, 3.5f));

                }

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp)

            {

                if (!updateEnabled_)
                {
                    return;
                }



                if (IsAllMonsterDeadInPvp())
                {
                    IsSettleData = false;

                    StartCoroutine(MidasSettement(true, 3.5f, GameType.Midas_Pvp));

                    StartCoroutine(PlaySuccessOrFailSound("2"));

                    updateEnabled_ = false;

                    StartCoroutine(SetGameOver());
                }

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.Monster_Hunting)

            {

                if (!updateEnabled_)
                {
                    return;
                }


                // Monster hunting, LightFight, climb tower, guild boss and Lord PVE win on
                // StarCondision.IsPass instead of an all-monsters-dead check.
                if (sc.IsPass)

                {

                    IsSettleData = false;

                    StartCoroutine(PlaySuccessOrFailSound("2"));

                    StartCoroutine(MonsterHuntingSettement(true, 3.5f));

                    updateEnabled_ = false;

                    StartCoroutine(SetGameOver());

                }

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.LightFight)

            {

                if (!updateEnabled_)

                {

                    return;

                }

                if (sc.IsPass)

                {

                    IsSettleData = false;

                    updateEnabled_ = false;

                    LightFightStatistics.instance.LastUpdateIntegral(true);

                    StartCoroutine(SetGameOver());

                    StartCoroutine(LightFightSettlement(true));

                }

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.WorldBoss)

            {



            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.WorldBossUserRob)

            {

                if (!updateEnabled_)
                {
                    return;
                }

                if (IsAllMonsterDeadInPvp())

                {

                    StartCoroutine(SetGameOver());

                    StartCoroutine(WorldBossUserRobSettement(true, 3.5f));

                    updateEnabled_ = false;

                }

            }
            else if (MonoSingleton<GameControl>.instance.gameType == GameType.Climb_Tower)

            {

                if (!updateEnabled_)

                {

                    return;

                }

                // The climb tower marks the win on its result page before the end sequence starts;
                // it does not turn updateEnabled_ off here, so IsSettleData alone stops the
                // checks.
                if (sc.IsPass)

                {
                    MonoSingleton<PageClimbTowerOver>.instance.isWin = true;

                    IsSettleData = false;

                    StartCoroutine(SetGameOver());

                    StartCoroutine(ClimbTowerOver(true));

                }

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.GuildBoss)

            {

                if (!updateEnabled_)
                {
                    return;
                }


                if (sc.IsPass)

                {

                    IsSettleData = false;

                    StartCoroutine(PlaySuccessOrFailSound("2"));

                    StartCoroutine(GuildBossSettement(true, 3.5f));

                    updateEnabled_ = false;

                    StartCoroutine(SetGameOver());

                }

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve)

            {

                if (!updateEnabled_)
                {
                    return;
                }
                if (sc.IsPass)

                {

                    IsSettleData = false;

                    StartCoroutine(SetGameOver());

                    StartCoroutine(LordPVESettemont(true, 3.5f));
                }

            }

            else if (MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp)

            {


                // Three-round PVP victory needs no enemy reserves and the final round flagged
                // over, then the request goes once.
                if (IsAllMonsterDeadInPvp() && MonoSingleton<InitPlayer>.instance.RemainEnemyCount == 0)

                {
                    if (isSendGodPvpRequest)

                    {

                        return;

                    }

                    else

                    {

                        if (isGodPvpRealOver)
                        {

                            isSendGodPvpRequest = true;

                            StartCoroutine(SetGameOver());
                            StartCoroutine("NewPvpOver", true);
                        }

                    }

                }


            }
            else if (MonoSingleton<GameControl>.instance.gameType == GameType.RobShip)

            {


                // Ship raid victory reports success 1 with the same fields as the failure request.
                if (IsAllMonsterDeadInPvp() && MonoSingleton<InitPlayer>.instance.RemainEnemyCount == 0)

                {
                    if (isSendGodPvpRequest)

                    {

                        return;

                    }

                    else

                    {


                        isSendGodPvpRequest = true;

                        StartCoroutine(SetGameOver());

                        Dictionary<string, object> dic = new Dictionary<string, object>();

                        dic.Add("shipId", MonoSingleton<GameControl>.instance.robShipId);
                        dic.Add("heros", Tools.ListToString(MonoSingleton<GameControl>.instance.godPvpPlayers));
                        dic.Add("success", 1);
                        dic.Add("cid", MonoSingleton<GameControl>.instance.robShipCid);
                        MonoSingleton<HttpRequestControl>.instance.SendRequest("2106", dic, true);

                    }

                }


            }

            else

            {

                // The remaining modes win by passing the stage or by the victory timer reaching
                // zero.
                if (sc.IsPass || GameSuccessTime <= 0)

                {

                    IsSettleData = false;

                    controlEnabled_ = false;

                    // IsSettleData is cleared before this check, so even when updating is already
                    // off the checks never run again.
                    if (!updateEnabled_)
                    {
                        return;
                    }

                    StartCoroutine(SetGameOver());

                    ClearSaveData();

                    // Living monsters in the search area are set to zero HP on victory.
                    KillAllMonster();

                    if (MonoSingleton<GameControl>.instance.gameType == GameType.Level || MonoSingleton<GameControl>.instance.gameType == GameType.Hide || MonoSingleton<GameControl>.instance.gameType == GameType.Guard || MonoSingleton<GameControl>.instance.gameType == GameType.Run || MonoSingleton<GameControl>.instance.gameType == GameType.Activity)

                    {

                        // The first win of mission 10101 skips the victory sound and result page
                        // here.
                        if (MonoSingleton<GameControl>.instance.missionId == "10101" && isFirstFight)

                        {

                        }

                        else

                        {

                            StartCoroutine(PlaySuccessOrFailSound("2"));

                            StartCoroutine(ReturnToMainScience(true));

                        }

                        

                    }

                    else if (MonoSingleton<GameControl>.instance.gameType == GameType.Activity1)

                    {

                        StartCoroutine(PlaySuccessOrFailSound("2"));

                        StartCoroutine(ActivityOver());

                    }

                    else if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pve)

                    {

                        StartCoroutine(PlaySuccessOrFailSound("2"));

                        StartCoroutine(MidasSettement(true, 3.5f, GameType.Midas_Pve));

                    }

                    else if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild)

                    {

                        StartCoroutine(SetGameOver());

                        StartCoroutine(PlaySuccessOrFailSound("2"));

                        StartCoroutine(GuildSuccesss());

                    }

                    // Further victory handling is turned off for all modes that reach this point.
                    updateEnabled_ = false;

                }

            }

        }

    }


    /// <summary>
    /// Plays the end animation, waits 3 s, then reports a cleared level and the whole seconds of
    /// climb time; a loss only marks settlement as back.
    /// </summary>
    IEnumerator ClimbTowerOver(bool re)
    {
        Messenger<bool>.Broadcast("GameOverPlayUIAnimation", re);
        yield return new WaitForSeconds(3f);
        if (re)
        {
            Dictionary<string, object> SendValue = new Dictionary<string, object>();
            SendValue.Add("level", MonoSingleton<GameControl>.instance.ClimbId);
            SendValue.Add("passTime", (int)MonoSingleton<ClimbFightUI>.instance.TempTime);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("2175", SendValue, true);
        }
        else
        {
            IsSettleDateBack = true;
            
        }
    }





    /// <summary>

    /// 监听天魔乱舞每一局状态

    /// </summary>

    void GodPvpRoundListener()

    {

        // The round number is WinRound + DefeatRound: 0 is round one, 1 round two, 2 round three.
        if (MonoSingleton<GameControl>.instance.WinRound + MonoSingleton<GameControl>.instance.DefeatRound == 0)

        {

            // Round one is lost when the dead count equals team 1's size and the wipe check
            // agrees; round two is prepared with InitGodPvpRound(2).
            if (LevelManager.instance.GodPvpPlayerDieNum == MonoSingleton<GameControl>.instance.godPvpPlayerTeam1.Count && IsAllMyPlayerDie())

            {

                ResetGodPvpRound();

                if (LevelManager.instance.IsGodPvpRoundStart)

                {

                    Debuger.Log("round1 : false");



                    // The die counts are zeroed before the round counter goes up, so the next
                    // round's check, which runs later in this same call, cannot fire with the old
                    // counts.
                    ResetGodPvpDieNum();

                    GodPvpRoundOver(false);

                    StartCoroutine(InitPlayer.instance.InitGodPvpRound(2));

                    MonoSingleton<GameControl>.instance.DefeatRound++;

                    LevelManager.instance.godPvpRoundResult.Add(false);

                    if (UI_Fight.IsExist())

                    {

                        UI_Fight.instance.AddGodPvpTopRound(false, 1);

                    }

                }

            }

            // Round one is won the same way on the enemy side, with every active monster dead.
            if (LevelManager.instance.GodPvpEnemyDieNum == MonoSingleton<GameControl>.instance.godPvpEnemyTeam1.Count && IsAllMonsterDeadInPvp())

            {

                ResetGodPvpRound();

                if (LevelManager.instance.IsGodPvpRoundStart)

                {

                    Debuger.Log("round1 : true");

                    ResetGodPvpDieNum();

                    GodPvpRoundOver(true);

                    StartCoroutine(InitPlayer.instance.InitGodPvpRound(2));

                    MonoSingleton<GameControl>.instance.WinRound++;

                    LevelManager.instance.godPvpRoundResult.Add(true);

                    UI_Fight.instance.AddGodPvpTopRound(true, 1);

                }

            }

        }

        // Round two repeats the rules with team 2 and prepares round three.
        if (MonoSingleton<GameControl>.instance.WinRound + MonoSingleton<GameControl>.instance.DefeatRound == 1)

        {

            if (LevelManager.instance.GodPvpPlayerDieNum == MonoSingleton<GameControl>.instance.godPvpPlayerTeam2.Count && IsAllMyPlayerDie())

            {

                ResetGodPvpRound();

                if (LevelManager.instance.IsGodPvpRoundStart)

                {

                    Debuger.Log("round2 : false");

                    ResetGodPvpDieNum();

                    GodPvpRoundOver(false);



                    StartCoroutine(InitPlayer.instance.InitGodPvpRound(3));

                    MonoSingleton<GameControl>.instance.DefeatRound++;

                    LevelManager.instance.godPvpRoundResult.Add(false);

                    UI_Fight.instance.AddGodPvpTopRound(false, 2);

                }

            }

            if (LevelManager.instance.GodPvpEnemyDieNum == MonoSingleton<GameControl>.instance.godPvpEnemyTeam2.Count && IsAllMonsterDeadInPvp())

            {

                ResetGodPvpRound();

                if (LevelManager.instance.IsGodPvpRoundStart)

                {

                    Debuger.Log("round2 : true");

                    ResetGodPvpDieNum();

                    GodPvpRoundOver(true);

                    StartCoroutine(InitPlayer.instance.InitGodPvpRound(3));

                    MonoSingleton<GameControl>.instance.WinRound++;

                    LevelManager.instance.godPvpRoundResult.Add(true);

                    UI_Fight.instance.AddGodPvpTopRound(true, 2);

                }

            }

        }

        if (MonoSingleton<GameControl>.instance.WinRound + MonoSingleton<GameControl>.instance.DefeatRound == 2)

        {

            // Round three ends on the death counts alone. The team's size is taken from the
            // remaining count so the wipe checks in Update see zero reserves, and isGodPvpRealOver
            // lets the final settlement begin.
            if (LevelManager.instance.GodPvpPlayerDieNum == MonoSingleton<GameControl>.instance.godPvpPlayerTeam3.Count)

            {

                Debuger.Log("round3 : false");

                ResetGodPvpDieNum();

                ResetGodPvpRound();

                MonoSingleton<GameControl>.instance.DefeatRound++;

                LevelManager.instance.godPvpRoundResult.Add(false);

                UI_Fight.instance.AddGodPvpTopRound(false, 3);

                InitPlayer.instance.RemainPlayerCount -= MonoSingleton<GameControl>.instance.godPvpPlayerTeam3.Count;

                UI_Fight.instance.SetGodPvpRoundLabel(3);

                isGodPvpRealOver = true;

            }

            if (LevelManager.instance.GodPvpEnemyDieNum == MonoSingleton<GameControl>.instance.godPvpEnemyTeam3.Count)

            {
                Debuger.Log("测试第三局");

                Debuger.Log("round3 : true");

                ResetGodPvpDieNum();

                ResetGodPvpRound();

                MonoSingleton<GameControl>.instance.WinRound++;

                LevelManager.instance.godPvpRoundResult.Add(true);

                UI_Fight.instance.AddGodPvpTopRound(true, 3);

                InitPlayer.instance.RemainEnemyCount -= MonoSingleton<GameControl>.instance.godPvpEnemyTeam3.Count;

                UI_Fight.instance.SetGodPvpRoundLabel(3);

                isGodPvpRealOver = true;

            }

        }

    }



    public void GodPvpTimeOverLose(int i)

    {

        // A round that runs out of time counts as lost: rounds 1 and 2 follow the loss path of
        // GodPvpRoundListener when the round has started.
        if (i == 1)

        {

            ResetGodPvpRound();

            if (LevelManager.instance.IsGodPvpRoundStart)

            {

                Debuger.Log("round1 : false");

                ResetGodPvpDieNum();

                GodPvpRoundOver(false);

                StartCoroutine(InitPlayer.instance.InitGodPvpRound(2));

                MonoSingleton<GameControl>.instance.DefeatRound++;

                LevelManager.instance.godPvpRoundResult.Add(false);

                if (UI_Fight.IsExist())

                {

                    UI_Fight.instance.AddGodPvpTopRound(false, 1);

                }

            }

        }

        if (i == 2)

        {

            ResetGodPvpRound();

            if (LevelManager.instance.IsGodPvpRoundStart)

            {

                Debuger.Log("round2 : false");

                ResetGodPvpDieNum();

                GodPvpRoundOver(false);



                StartCoroutine(InitPlayer.instance.InitGodPvpRound(3));

                MonoSingleton<GameControl>.instance.DefeatRound++;

                LevelManager.instance.godPvpRoundResult.Add(false);

                UI_Fight.instance.AddGodPvpTopRound(false, 2);

            }

        }

        // A third-round time-out also ends the match at once: game over, save data cleared and the
        // final request started.
        if (i == 3)

        {

            Debuger.Log("round3s : false");

            ResetGodPvpDieNum();

            ResetGodPvpRound();

            MonoSingleton<GameControl>.instance.DefeatRound++;

            LevelManager.instance.godPvpRoundResult.Add(false);

            UI_Fight.instance.AddGodPvpTopRound(false, 3);

            InitPlayer.instance.RemainPlayerCount -= MonoSingleton<GameControl>.instance.godPvpPlayerTeam3.Count;

            UI_Fight.instance.SetGodPvpRoundLabel(3);

            isGodPvpRealOver = true;

            StartCoroutine(SetGameOver());

            ClearSaveData();

            StartCoroutine("NewPvpOver");

        }

    }



    /// <summary>
    /// Broadcasts GodPvpRoundOverAnim with the round's result.
    /// </summary>
    private void GodPvpRoundOver(bool isWin)

    {

        Messenger<bool>.Broadcast("GodPvpRoundOverAnim", isWin);

    }



    private void ResetGodPvpDieNum()

    {

        LevelManager.instance.GodPvpPlayerDieNum = 0;

        LevelManager.instance.GodPvpEnemyDieNum = 0;

    }



    private void ResetGodPvpRound()

    {

        IsGodPvpRound1 = false;

        IsGodPvpRound2 = false;

        IsGodPvpRound3 = false;

    }



    /// <summary>

    /// 游戏指令系统

    /// </summary>

    void InputReceiver()

    {



    }



    /// <summary>

    /// 公会战通关

    /// </summary>

    IEnumerator GuildSuccesss()

    {

        // Guild teaching victory: animation, a 3 s wait, then settlement is marked as back.
        Messenger<bool>.Broadcast("GameOverPlayUIAnimation", true);

        yield return new WaitForSeconds(3f);

        IsSettleDateBack = true;
    }



    /// <summary>
    /// Ship raid loss: animation, a 3.5 s wait, then the fail page at local zero under the UI
    /// camera.
    /// </summary>
    IEnumerator RobFail()
    {
        Messenger<bool>.Broadcast("GameOverPlayUIAnimation", false);
        yield return new WaitForSeconds(3.5f);
        IsSettleDateBack = true;
        GameObject goSucessTrip = MonoSingleton<ResourceManager>.instance.Load("UI/PageGameFail", typeof(GameObject)) as GameObject;
        GameObject goST = Instantiate(goSucessTrip, Vector3.zero, goSucessTrip.transform.rotation) as GameObject;
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/PageGameFail");
        goST.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;
        goST.transform.localPosition = new Vector3(0, 0, 0);
        goST.transform.localScale = new Vector3(1, 1, 1);
    }


    /// <summary>

    /// 重置玩家角色

    /// </summary>

    void ResetPlayerLiver()

    {

        string Role1Id = string.Empty;

        string Role2Id = string.Empty;

        string Role3Id = string.Empty;

        GameObject role1Obj = null;

        GameObject role2Obj = null;

        GameObject role3Obj = null;

        // Destroys heroes named Player1 to Player3 at once, broadcasting GuildTeachDestroyPlayer
        // for each first; DestroyImmediate removes them before the new heroes are built.
        for (int i = 0; i < playerAIs.Length; i++)

        {

            if (playerAIs[i].GetRootGameObject().name == "Player1" || playerAIs[i].GetRootGameObject().name == "Player2" || playerAIs[i].GetRootGameObject().name == "Player3")

            {

                Messenger<GameObject>.Broadcast("GuildTeachDestroyPlayer", playerAIs[i].GetRootGameObject());

                UnityEngine.Object.DestroyImmediate(playerAIs[i].GetRootGameObject());

            }

        }

        // The Axis is put back to its Awake pose so heroes are placed relative to the start.
        Transform TempAxisGo = GameObject.Find("Axis").transform;

        TempAxisGo.position = AxisPosition;

        TempAxisGo.rotation = AxisRotation;

        // Role ids for formation positions 1 to 3 are packed in order, skipping empty positions,
        // so the first filled position becomes Role1Id.
        for (int i = 1; i <= 3; i++)

        {

            string TempRoleId = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id + string.Empty, PosType.pos);

            if (!string.IsNullOrEmpty(TempRoleId))

            {

                if (string.IsNullOrEmpty(Role1Id))

                {

                    Role1Id = TempRoleId;

                    continue;

                }

                if (string.IsNullOrEmpty(Role2Id))

                {

                    Role2Id = TempRoleId;

                    continue;

                }

                if (string.IsNullOrEmpty(Role3Id))

                {

                    Role3Id = TempRoleId;

                    continue;

                }

            }

        }

        // Created heroes get position codes 1, 2, 3 in creation order, while the saved slot codes
        // are always written as 1, 2 and 3.
        int currentIndex = 1;

        if (!string.IsNullOrEmpty(Role1Id))

        {

            role1Obj = HeroCreator.CreatePlayerHero(Role1Id);

            role1Obj.GetComponentInChildren<AnimationController>().PositionCode = currentIndex;

            MonoSingleton<SaveLevelData>.instance.FirstPositonCode = 1;

            currentIndex++;

        }

        if (!string.IsNullOrEmpty(Role2Id))

        {

            role2Obj = HeroCreator.CreatePlayerHero(Role2Id);

            role2Obj.GetComponentInChildren<AnimationController>().PositionCode = currentIndex;

            MonoSingleton<SaveLevelData>.instance.SecondPositonCode = 2;

            currentIndex++;

        }

        if (!string.IsNullOrEmpty(Role3Id))

        {

            role3Obj = HeroCreator.CreatePlayerHero(Role3Id);

            MonoSingleton<SaveLevelData>.instance.ThirdPositonCode = 3;

            role3Obj.GetComponentInChildren<AnimationController>().PositionCode = currentIndex;

            currentIndex++;

        }

        int TempPositionValue = 1;

        if (role1Obj)

        {

            role1Obj.name = "Player1";

            // Each hero is named for its slot, placed by InitPlayer from the saved slot code, and
            // given its second awake.
            MonoSingleton<InitPlayer>.instance.SetPosition(role1Obj, MonoSingleton<SaveLevelData>.instance.FirstPositonCode);

            TempPositionValue++;

            Tools.AddSecondAwake(role1Obj, true);

        }

        if (role2Obj)

        {

            role2Obj.name = "Player2";

            MonoSingleton<InitPlayer>.instance.SetPosition(role2Obj, MonoSingleton<SaveLevelData>.instance.SecondPositonCode);

            TempPositionValue++;

            Tools.AddSecondAwake(role2Obj, true);

        }

        if (role3Obj)

        {

            role3Obj.name = "Player3";

            MonoSingleton<InitPlayer>.instance.SetPosition(role3Obj, MonoSingleton<SaveLevelData>.instance.ThirdPositonCode);

            TempPositionValue++;

            Tools.AddSecondAwake(role3Obj, true);

        }

        // The orbit camera follows the first hero, then ChangePosition resets the NavMesh
        // avoidance priorities.
        OrbitGameObject theOrbit = FindObjectOfType<OrbitGameObject>();

        theOrbit.Target = role1Obj;

        MonoSingleton<ChangePosition>.instance.SetNavAvoidancePriority();

    }

    /// <summary>

    /// 判断是否有角色血量不高于75%

    /// </summary>

    public bool OnlyRoleHpLow(bool IsPlayer)

    {

        // True if any AI on the chosen side is at or below 75% HP; AIs with max HP 0 are skipped.
        // For example 750/1000 = 0.75 counts as low.
        bool HasHpLow = false;

        if (IsPlayer)

        {

            for (int i = 0; i < playerAIs.Length; i++)

            {

                if (playerAIs[i].status.maxhp > 0)

                {

                    if (playerAIs[i].status.hp / (playerAIs[i].status.maxhp * (1.0f)) <= 0.75f)

                    {

                        HasHpLow = true;

                    }
                }


            }

        }

        else

        {

            for (int i = 0; i < MonsterAIs.Length; i++)

            {

                if (MonsterAIs[i].status.maxhp > 0)

                {
                    if (MonsterAIs[i].status.hp / (MonsterAIs[i].status.maxhp * (1f)) <= 0.75f)

                    {

                        HasHpLow = true;

                    }
                }

            }

        }

        return HasHpLow;

    }



    /// <summary>

    /// 天魔乱舞发送服务器数据

    /// </summary>

    IEnumerator NewPvpOver()

    {

        bool isWin = false;

        // The match is won with at least two round wins.
        if (MonoSingleton<GameControl>.instance.WinRound >= 2)

        {

            isWin = true;

        }

        int winRound = MonoSingleton<GameControl>.instance.WinRound;

        // A round-win count of 0 is sent as 1.
        if (winRound == 0)

        {

            winRound = 1;

        }

        // The request goes out 3.5 s after the end animation starts.
        Messenger<bool>.Broadcast("GameOverPlayUIAnimation", isWin);

        yield return new WaitForSeconds(3.5f);

        Dictionary<string, object> SendValues = new Dictionary<string, object>();

        SendValues.Add("result", winRound);

        SendValues.Add("tuid", MonoSingleton<GameControl>.instance.pvpUserId);

        SendValues.Add("type", MonoSingleton<GameControl>.instance.GodPvpType.ToString());

        MonoSingleton<HttpRequestControl>.instance.SendRequest("2057", SendValues, true);

    }

    /// <summary>
    /// Broadcasts SetGameOver, then sets IsGameOvers on the next frame; a yielded float is not a
    /// WaitForSeconds, so it suspends for only one frame.
    /// </summary>
    IEnumerator SetGameOver()

    {
        Messenger.Broadcast("SetGameOver");

        yield return 2f;

        IsGameOvers = true;

    }



    /// <summary>

    /// 播放胜利或者失败语音

    /// </summary>

    IEnumerator PlaySuccessOrFailSound(string Types)

    {

        float Wtime = 0;

        // Success sound "2" waits 2 s; every other code plays at once.
        if (Types == "2")

        {

            Wtime = 2f;

        }

        yield return new WaitForSeconds(Wtime);

        Messenger<string>.Broadcast("PlayGameSound", Types);

    }



    /// <summary>

    /// 公会boss

    /// </summary>

    IEnumerator GuildBossSettement(bool Result, float WaiterTime)

    {

        // After the animation and wait, the guild boss damage from BindHurt is sent with the
        // dungeon id and the result page is shown.
        Messenger<bool>.Broadcast("GameOverPlayUIAnimation", Result);

        yield return new WaitForSeconds(WaiterTime);

        GameObject goSucessTrip = MonoSingleton<ResourceManager>.instance.Load("UI/PageGuildBossOver", typeof(GameObject)) as GameObject;

        Dictionary<string, object> requestData = new Dictionary<string, object>();

        requestData.Add("fb", DataSingleton<Guild_fbMgr>.instance.GetValue(Guild_fbKey.cid));

        requestData.Add("bossHurt", BindHurt());

        MonoSingleton<HttpRequestControl>.instance.SendRequest("7224", requestData, true);

        GameObject goST = Instantiate(goSucessTrip, Vector3.zero, goSucessTrip.transform.rotation) as GameObject;

        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/PageGuildBossOver");

        goST.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;

        goST.transform.localPosition = new Vector3(0, 10000, 0);

        goST.transform.localScale = new Vector3(1, 1, 1);

    }



    /// <summary>

    /// 怪物狩猎

    /// </summary>

    IEnumerator MonsterHuntingSettement(bool Result, float WaiterTime)

    {

        Messenger<bool>.Broadcast("GameOverPlayUIAnimation", Result);

        yield return new WaitForSeconds(WaiterTime);

        Dictionary<string, object> requestData = new Dictionary<string, object>();

        string Path = string.Empty;

        GameObject goSucessTrip;

        // A win reports each hero's state; a loss reports the boss's remaining HP rate. Both send
        // the same request code and show a page afterwards.
        if (Result)

        {

            List<Dictionary<string, string>> userRoles = new List<Dictionary<string, string>>();

            // Heroes are matched by name Player1 to Player3, and only while the crops list has an
            // entry for that slot.
            for (int i = 1; i <= 3; i++)

            {

                for (int j = 0; j < playerAIs.Length; j++)

                {

                    if (playerAIs[j].GetRootGameObject().name == "Player" + i && MonoSingleton<InitPlayer>.instance.cropsList.Count >= i)

                    {

                        // HP rate is HP over max HP with three decimals, capped at "1.000";
                        // 450/600 gives "0.750".
                        string CurrentHp = (playerAIs[j].status.hp / (playerAIs[j].status.maxhp * (1.0f))).ToString("0.000");

                        string CurrentMagicPower = Mathf.FloorToInt(playerAIs[j].status.skillPoint).ToString();

                        List<string> ColoumNames = new List<string>();

                        List<string> Values = new List<string>();

                        ColoumNames.Add(UserRolesKey.huntHpRate + "");

                        if (float.Parse(CurrentHp) >= 1)

                        {

                            CurrentHp = "1.000";

                        }

                        Values.Add(CurrentHp);

                        ColoumNames.Add(UserRolesKey.huntEp + "");

                        // Energy is the floored skill point, but a transformed hero reports "0".
                        if (playerAIs[j].IsChangeModel || playerAIs[j].IsChangeModelSecond)

                        {

                            CurrentMagicPower = "0";

                        }

                        Values.Add(CurrentMagicPower);

                        userRoles.Add(DataSingleton<UserRolesMgr>.instance.SetValueColoumName(UserRolesKey.huntPos, MonoSingleton<InitPlayer>.instance.cropsList[i - 1], ColoumNames, Values));

                    }

                }

            }

            requestData.Add("crops", userRoles);

            requestData.Add("result", "1");

            // Star count is 0 to 3, and winnerCrops is "1" only when the first star was earned.
            int star = 0;

            if (MonoSingleton<StarCondision>.instance.FirstStar)

            {

                star++;

            }

            if (MonoSingleton<StarCondision>.instance.SecondStar)

            {

                star++;

            }

            if (MonoSingleton<StarCondision>.instance.ThirdStar)

            {

                star++;

            }

            requestData.Add("star", star.ToString());

            requestData.Add("winnerCrops", MonoSingleton<StarCondision>.instance.FirstStar ? "1" : "0");

            requestData.Add("monsterId", MonoSingleton<GameControl>.instance.Hunt_MonsterId);

            Path = "UI/PageHuntingSuccess";

            goSucessTrip = MonoSingleton<ResourceManager>.instance.Load("UI/PageHuntingSuccess", typeof(GameObject)) as GameObject;

        }

        else

        {

            Dictionary<string, string> MonsterInfor = new Dictionary<string, string>();

            // Failure reads the first cached monster as the boss.
            string CurrentHp = (MonsterAIs[0].status.hp / (MonsterAIs[0].status.maxhp * (1.0f))).ToString("0.000");

            if (float.Parse(CurrentHp) >= 1)

            {

                CurrentHp = "1.000";

            }

            requestData.Add("bossHpRate", CurrentHp);

            requestData.Add("result", "2");

            requestData.Add("star", "0");

            requestData.Add("monsterId", MonoSingleton<GameControl>.instance.Hunt_MonsterId);

            Path = "UI/PageGameFail";

            goSucessTrip = MonoSingleton<ResourceManager>.instance.Load("UI/PageGameFail", typeof(GameObject)) as GameObject;

        }

        MonoSingleton<HttpRequestControl>.instance.SendRequest("7021", requestData, true);

        GameObject goST = Instantiate(goSucessTrip, Vector3.zero, goSucessTrip.transform.rotation) as GameObject;

        MonoSingleton<AssetBundleLoadMgr>.instance.Unload(Path);

        goST.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;

        goST.transform.localPosition = new Vector3(0, 10000, 0);

        goST.transform.localScale = new Vector3(1, 1, 1);

    }



    IEnumerator WorldBossFightSettement(bool Result, float WaiterTime)

    {

        Messenger<bool>.Broadcast("GameOverPlayUIAnimation", Result);

        yield return new WaitForSeconds(WaiterTime);

        // Marks settlement as back before sending the damage total.
        LevelManager.instance.IsSettleDateBack = true;

        int damage = int.Parse(GetWorldBossTotalDamage());

        Debuger.Log("worldboss damage : " + damage);

        Dictionary<string, object> requestData = new Dictionary<string, object>();

        requestData.Add("damage", damage);

        MonoSingleton<HttpRequestControl>.instance.SendRequest("11004", requestData, true);

    }



    /// <summary>
    /// Shows the world-boss settlement page at local zero under the UI camera.
    /// </summary>
    public void ShowWorldBossFightSettlement()

    {

        GameObject goSucessTrip = MonoSingleton<ResourceManager>.instance.Load("UI/PageWorldBossSettlement", typeof(GameObject)) as GameObject;

        GameObject goST = Instantiate(goSucessTrip, Vector3.zero, goSucessTrip.transform.rotation) as GameObject;

        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/PageWorldBossSettlement");

        goST.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;

        goST.transform.localPosition = new Vector3(0, 0, 0);

        goST.transform.localScale = new Vector3(1, 1, 1);

    }



    /// <summary>
    /// Shows the boss-raid settlement page under the PVP camera.
    /// </summary>
    public void ShowBossUserRobFightSettlement()

    {

        GameObject goSucessTrip = MonoSingleton<ResourceManager>.instance.Load("UI/PageBossRobSettlement", typeof(GameObject)) as GameObject;

        GameObject goST = Instantiate(goSucessTrip, Vector3.zero, goSucessTrip.transform.rotation) as GameObject;

        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/PageBossRobSettlement");

        goST.transform.parent = GameObject.Find("UI Root (2D)/PvpCamera").transform;

        goST.transform.localPosition = new Vector3(0, 0, 0);

        goST.transform.localScale = new Vector3(1, 1, 1);

    }



    /// <summary>
    /// Reports the boss-raid result after the wait: result 1 for a win, 0 for a loss, with the
    /// opponent id.
    /// </summary>
    IEnumerator WorldBossUserRobSettement(bool Result, float WaiterTime)

    {

        yield return new WaitForSeconds(WaiterTime);

        if (Result)

        {

            Dictionary<string, object> requestData = new Dictionary<string, object>();

            requestData.Add("tuid", MonoSingleton<GameControl>.instance.pvpUserId);

            requestData.Add("result", 1);

            MonoSingleton<HttpRequestControl>.instance.SendRequest("11012", requestData, true);

        }

        else

        {

            Dictionary<string, object> requestData = new Dictionary<string, object>();

            requestData.Add("tuid", MonoSingleton<GameControl>.instance.pvpUserId);

            requestData.Add("result", 0);

            MonoSingleton<HttpRequestControl>.instance.SendRequest("11012", requestData, true);

        }

    }



    /// <summary>

    /// PVP和联盟展示结果界面

    /// </summary>

    public void BringGodPvpResult(Dictionary<string, object> data)

    {

        GameObject ResultPage = GameObject.Find("PageGodPvpResult");

        PageGodPvpResult pgr = null;

        // Reuses a page named PageGodPvpResult if one exists; a new one is named so later calls
        // find it, and starts at local x 3000.
        if (!ResultPage)

        {

            GameObject pagePrefab = MonoSingleton<ResourceManager>.instance.Load("UI/PageGodPvpResult", typeof(GameObject)) as GameObject;

            ResultPage = Instantiate(pagePrefab) as GameObject;

            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/PageGodPvpResult");

            ResultPage.name = "PageGodPvpResult";

            ResultPage.transform.parent = GameObject.Find("UI Root (2D)/PvpCamera").transform;

            ResultPage.transform.localScale = Vector3.one;

            ResultPage.transform.localPosition = new Vector3(3000, 0, 0);

        }

        pgr = ResultPage.GetComponent<PageGodPvpResult>();

        pgr.Init(data);

        // The tween plays forward after Init so the page moves in with the new data.
        UIPlayTween t = ResultPage.GetComponent<UIPlayTween>();

        t.Play(true);

    }



    public IEnumerator BringRobSuccess(Dictionary<string, object> data)
    {
        Messenger<bool>.Broadcast("GameOverPlayUIAnimation", true);
        yield return new WaitForSeconds(3.5f);

        // Reuses or creates PageRobSuccess under the UI camera 3.5 s after the victory animation,
        // then fills it with the reply data.
        GameObject page = GameObject.Find("PageRobSuccess");
        PageRobSuccess pgpr = null;
        if (!page)
        {
            GameObject pagePrefab = MonoSingleton<ResourceManager>.instance.Load("UI/PageRobSuccess", typeof(GameObject)) as GameObject;
            page = Instantiate(pagePrefab) as GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/PageRobSuccess");
            page.name = "PageRobSuccess";
            page.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;
            page.transform.localScale = Vector3.one;
            page.transform.localPosition = new Vector3(0, 0, 0);
        }

        pgpr = page.GetComponent<PageRobSuccess>();

        pgpr.Init(data);
    }



    IEnumerator LordPVPSettement(bool Result, float WaitTimes)

    {

        Messenger<bool>.Broadcast("GameOverPlayUIAnimation", Result);

        yield return new WaitForSeconds(WaitTimes);

        GameObject UIGos = null;

        string Paths = string.Empty;

        if (Result)

        {

            Paths = "UI/PageLordPVPSuccess";

            UIGos = MonoSingleton<ResourceManager>.instance.Load("UI/PageLordPVPSuccess", typeof(GameObject)) as GameObject;

            Dictionary<string, object> SendValues = new Dictionary<string, object>();

            SendValues.Add("id", MonoSingleton<GameControl>.instance.LordID);

            string HeroIDData = string.Empty;

            // Heroes are joined as "id:fightValue" with commas, for example "h1:1200,h2:900", with
            // no comma after the last.
            for (int i = 0; i < MonoSingleton<GameControl>.instance.LordPlayerDatas.Count; ++i)

            {

                string CurrentHeroID = MonoSingleton<GameControl>.instance.LordPlayerDatas[i];

                if (i < MonoSingleton<GameControl>.instance.LordPlayerDatas.Count - 1)

                {

                    HeroIDData = HeroIDData + CurrentHeroID + ":" + DataSingleton<RoleMgr>.instance.GetFightVal(CurrentHeroID) + ",";

                }

                else

                {

                    HeroIDData = HeroIDData + CurrentHeroID + ":" + DataSingleton<RoleMgr>.instance.GetFightVal(CurrentHeroID);

                }

            }

            SendValues.Add("heros", HeroIDData);

            SendValues.Add("state", MonoSingleton<GameControl>.instance.Lord_State);

            SendValues.Add("position", MonoSingleton<GameControl>.instance.Lord_Position);

            MonoSingleton<HttpRequestControl>.instance.SendRequest("7309", SendValues, true);

        }

        else

        {

            Paths = "UI/PageGameFail";

            UIGos = MonoSingleton<ResourceManager>.instance.Load("UI/PageGameFail", typeof(GameObject)) as GameObject;

            // A Lord PVP loss sends no request and marks settlement as back; both outcomes show
            // their page under the PVP camera.
            IsSettleDateBack = true;

        }

        GameObject goST = Instantiate(UIGos, Vector3.zero, UIGos.transform.rotation) as GameObject;

        MonoSingleton<AssetBundleLoadMgr>.instance.Unload(Paths);

        goST.transform.parent = GameObject.Find("UI Root (2D)/PvpCamera").transform;

        goST.transform.localPosition = new Vector3(0, 10000, 0);

        goST.transform.localScale = new Vector3(1, 1, 1);

    }







    /// <summary>

    /// 秘宝系统PvE成功界面

    /// </summary>

    IEnumerator LordPVESettemont(bool Result, float WaitTimes)

    {

        Messenger<bool>.Broadcast("GameOverPlayUIAnimation", Result);

        yield return new WaitForSeconds(WaitTimes);

        // The settlement page is shown before the request is built.
        GameObject SetterUI = MonoSingleton<ResourceManager>.instance.Load("UI/PageLordPVESettlement", typeof(GameObject)) as GameObject;

        GameObject goST = Instantiate(SetterUI, Vector3.zero, SetterUI.transform.rotation) as GameObject;

        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/PageLordPVESettlement");

        goST.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;

        goST.transform.localPosition = new Vector3(0, 10000, 0);

        goST.transform.localScale = new Vector3(1, 1, 1);

        Dictionary<string, object> SendValues = new Dictionary<string, object>();

        SendValues.Add("id", MonoSingleton<GameControl>.instance.LordID);

        string HeroIDData = string.Empty;

        for (int i = 0; i < MonoSingleton<GameControl>.instance.LordPlayerDatas.Count; ++i)

        {

            string CurrentHeroID = MonoSingleton<GameControl>.instance.LordPlayerDatas[i];

            if (i < MonoSingleton<GameControl>.instance.LordPlayerDatas.Count - 1)

            {

                // Each entry is "id:fightValue:hpPercent", and the hero at list index i is matched
                // by the name Player(i+1).
                HeroIDData = HeroIDData + CurrentHeroID + ":" + DataSingleton<RoleMgr>.instance.GetFightVal(CurrentHeroID) + ":" + PlayerBloodPercent(i + 1) + ",";

            }

            else

            {

                HeroIDData = HeroIDData + CurrentHeroID + ":" + DataSingleton<RoleMgr>.instance.GetFightVal(CurrentHeroID) + ":" + PlayerBloodPercent(i + 1);

            }

        }

        SendValues.Add("heros", HeroIDData);

        // Crystal damage comes from GetCrystalHurt, which also stores it on GameControl.
        SendValues.Add("hp", GetCrystalHurt());

        SendValues.Add("state", MonoSingleton<GameControl>.instance.Lord_State);

        SendValues.Add("owner", MonoSingleton<GameControl>.instance.Lord_Owner);

        MonoSingleton<HttpRequestControl>.instance.SendRequest("7310", SendValues, true);

    }



    private float PlayerBloodPercent(int PlayerIndex)

    {

        float BloodPerent = 0f;

        int CurrentHp = 0;

        int MaxHp = 0;

        // Uses the last cached hero with the matching name; with HP or max HP at 0 the result is
        // 0. For example 300/400 gives 75.
        for (int i = 0; i < playerAIs.Length; i++)

        {

            if (playerAIs[i].GetRootGameObject().name == "Player" + PlayerIndex)

            {

                CurrentHp = playerAIs[i].status.hp;

                MaxHp = playerAIs[i].status.maxhp;

            }

        }

        if (CurrentHp != 0 && MaxHp != 0)

        {

            BloodPerent = (CurrentHp * 100f / MaxHp);

        }

        return BloodPerent;

    }

    /// <summary>

    /// 奥林匹斯结算界面

    /// </summary>

    IEnumerator MidasSettement(bool Result, float WaitorTime, GameType gametype)

    {

        Messenger<bool>.Broadcast("GameOverPlayUIAnimation", Result);

        yield return new WaitForSeconds(WaitorTime);

        string Path = string.Empty;

        GameObject goSucessTrip;

        // A win, or any loss in the PVE key mode, sends the result; a PVP key loss only marks
        // settlement back and shows the fail page.
        if (Result || gametype != GameType.Midas_Pvp)

        {

            string Re = string.Empty;

            if (Result)

            {

                Path = "UI/PageMidasSuccess";

                goSucessTrip = MonoSingleton<ResourceManager>.instance.Load("UI/PageMidasSuccess", typeof(GameObject)) as GameObject;

                Re = "1";

            }

            else

            {

                Path = "UI/PageGameFail";

                goSucessTrip = MonoSingleton<ResourceManager>.instance.Load("UI/PageGameFail", typeof(GameObject)) as GameObject;

                Re = "0";

            }


            HttpRequestControl TempHttpRequestControl1 = MonoSingleton<HttpRequestControl>.instance;

            Dictionary<string, object> sendVals = new Dictionary<string, object>();

            sendVals.Add("result", Re);

            TempHttpRequestControl1.SendRequest("7004", sendVals, true);

        }

        else

        {

            IsSettleDateBack = true;

            Path = "UI/PageGameFail";

            goSucessTrip = MonoSingleton<ResourceManager>.instance.Load("UI/PageGameFail", typeof(GameObject)) as GameObject;

        }

        GameObject goST = Instantiate(goSucessTrip, Vector3.zero, goSucessTrip.transform.rotation) as GameObject;

        MonoSingleton<AssetBundleLoadMgr>.instance.Unload(Path);

        goST.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;

        goST.transform.localPosition = new Vector3(0, 10000, 0);

        goST.transform.localScale = new Vector3(1, 1, 1);

    }



    /// <summary>

    /// 公会boss战斗血量

    /// </summary>

    public string BindHurt()

    {

        string GuildBossHurt = string.Empty;

        // Damage is the boss HP at fight start minus the current HP of monster_boss, never below
        // "0"; 10000 and 7500 give "2500". If no boss is cached, the current HP stays 0.
        int OldHp = MonoSingleton<InitPlayer>.instance.OldGuildBossHp;

        int CurrentHp = 0;

        for (int i = 0; i < MonoSingleton<LevelManager>.instance.MonsterAIs.Length; i++)

        {

            AI m_MonsterAi = MonoSingleton<LevelManager>.instance.MonsterAIs[i];

            if (m_MonsterAi.GetRootGameObject().name == "monster_boss")

            {

                CurrentHp = m_MonsterAi.status.hp;

            }

        }

        if ((OldHp - CurrentHp) <= 0)

        {

            GuildBossHurt = "0";

        }

        else

        {

            GuildBossHurt = (OldHp - CurrentHp).ToString();

        }

        return GuildBossHurt;

    }



    /// <summary>
    /// Returns the damage total as text; callers parse it back to an int.
    /// </summary>
    public string GetWorldBossTotalDamage()

    {

        return worldBossTotalDamage + string.Empty;

    }





    /// <summary>
    /// Same calculation as BindHurt for the object named build_main, with the number also kept in
    /// GameControl.CrystalHurt.
    /// </summary>
    public string GetCrystalHurt()

    {

        string hurt = "0";

        int OldHp = MonoSingleton<GameControl>.instance.CrystalCurrentBlood;

        int CurrentHp = 0;

        for (int i = 0; i < MonsterAIs.Length; i++)

        {

            AI m_MonsterAi = MonoSingleton<LevelManager>.instance.MonsterAIs[i];

            if (m_MonsterAi.GetRootGameObject().name == "build_main")

            {

                CurrentHp = m_MonsterAi.status.hp;

            }

        }

        if ((OldHp - CurrentHp) <= 0)

        {

            hurt = "0";

            MonoSingleton<GameControl>.instance.CrystalHurt = 0;

        }

        else

        {

            hurt = (OldHp - CurrentHp).ToString();

            MonoSingleton<GameControl>.instance.CrystalHurt = OldHp - CurrentHp;

        }

        return hurt;

    }



    /// <summary>

    /// 获取本地记录的星级数量

    /// </summary>

    int GetStarsNumber()

    {

        int starsNumber = 0;

        StarCondision tempStarCondition = MonoSingleton<StarCondision>.instance;

        if (tempStarCondition.FirstStar)

        {

            starsNumber++;

        }

        if (tempStarCondition.SecondStar)

        {

            starsNumber++;

        }

        if (tempStarCondition.ThirdStar)

        {

            starsNumber++;

        }

        return starsNumber;

    }



    //玩家PVP发送服务器数据命

    IEnumerator PvpSendServerData(bool PVPGameResult, float WaitTime)

    {

        // Plays the end animation, waits, then calls SendServerData, which handles PVP and friend
        // PVP.
        Messenger<bool>.Broadcast("GameOverPlayUIAnimation", PVPGameResult);

        yield return new WaitForSeconds(WaitTime);

        SendServerData(PVPGameResult);

    }



    /// <summary>
    /// Reports the result as "1" or "0", stores it on GameControl, and shows the protoss page under
    /// the PVP camera whatever the result.
    /// </summary>
    private IEnumerator ProtossSendServerData(bool ProtossResult, float WaitTime)

    {

        Messenger<bool>.Broadcast("GameOverPlayUIAnimation", ProtossResult);

        yield return new WaitForSeconds(WaitTime);

        GameObject goSucessTrip = MonoSingleton<ResourceManager>.instance.Load("UI/PageProtossSuccess", typeof(GameObject)) as GameObject;

        string Re = string.Empty;

        if (ProtossResult)

        {



            Re = "1";

        }

        else

        {

            Re = "0";

        }

        MonoSingleton<GameControl>.instance.ProtossWinOrFail = Re;

        HttpRequestControl TempHttpRequestControl1 = MonoSingleton<HttpRequestControl>.instance;

        Dictionary<string, object> sendVals = new Dictionary<string, object>();

        sendVals.Add("tuid", MonoSingleton<GameControl>.instance.pvpUserId);

        sendVals.Add("result", Re);

        sendVals.Add("type", MonoSingleton<GameControl>.instance.ProtossType);

        // Type "1" results also carry the log id.
        if (MonoSingleton<GameControl>.instance.ProtossType == "1")

        {

            sendVals.Add("logId", MonoSingleton<GameControl>.instance.logId);

        }

        TempHttpRequestControl1.SendRequest("7228", sendVals, true);

        GameObject goST = Instantiate(goSucessTrip, Vector3.zero, goSucessTrip.transform.rotation) as GameObject;

        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/PageProtossSuccess");

        goST.transform.parent = GameObject.Find("UI Root (2D)/PvpCamera").transform;

        goST.transform.localPosition = new Vector3(0, 10000, 0);

        goST.transform.localScale = new Vector3(1, 1, 1);

    }



    /// <summary>

    /// 判断玩家是否通关后发送服务器数据

    /// </summary>

    public void SendServerData(bool IsGameOver)

    {

        // resultType is reset on every call; only the first call goes on to send.
        resultType = 0;

        if (hasSendData)

        {

            return;

        }

        hasSendData = true;

        HttpRequestControl TempHttpRequestControl = MonoSingleton<HttpRequestControl>.instance;

        // The story-style and activity modes report the mission id and pass type: 1 with a result
        // object and star count on a win, 2 on a loss.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Level || MonoSingleton<GameControl>.instance.gameType == GameType.Hide || MonoSingleton<GameControl>.instance.gameType == GameType.Guard || MonoSingleton<GameControl>.instance.gameType == GameType.Run || MonoSingleton<GameControl>.instance.gameType == GameType.Activity || MonoSingleton<GameControl>.instance.gameType == GameType.Activity1)

        {

            GameControl TempGameControl = MonoSingleton<GameControl>.instance;

            InitPlayer TempInitPlayer = GameObject.FindObjectOfType<InitPlayer>();

            Dictionary<string, object> getAllObjects = new Dictionary<string, object>();
            int PassType = 1;

            resultType = 1;
            // Activity rewards are prepared before the result object is read.
            TempInitPlayer.InitActivity1Rewards(1);

            if (IsGameOver)

            {

                TempInitPlayer.GetAllObjects.Add("star", GetStarsNumber());



                getAllObjects.Add("result", TempInitPlayer.GetAllObjects);

            }
            else
            {

                resultType = 2;
                PassType = 2;
            }

            getAllObjects.Add("id", TempGameControl.missionId);

            getAllObjects.Add("type", PassType);

            // Scene types "2" and "3" add their pass counters, only on a win.
            if (DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.missionId, SceneTypeKey.type) == "2" && PassType == 1)
            {
                getAllObjects.Add("elitPassCount1", DataSingleton<ActivityFbMgr>.instance.elitPassCount1);
                getAllObjects.Add("elitPassCount2", DataSingleton<ActivityFbMgr>.instance.elitPassCount2);

            }

            if (DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.missionId, SceneTypeKey.type) == "3" && PassType == 1)
            {

                getAllObjects.Add("nightmarePassCount1", DataSingleton<ActivityFbMgr>.instance.nightMareCount4);

            }

            // The survival activity uses a different request code from the other story-style
            // modes.
            if (MonoSingleton<GameControl>.instance.gameType == GameType.Activity1)

            {

                TempHttpRequestControl.SendRequest("2036", getAllObjects, true);

            }

            else

            {

                TempHttpRequestControl.SendRequest("2009", getAllObjects, true);

            }

        }

        else if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP)

        {

            PvpOver(IsGameOver);

        }

        else if (MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp)

        {

            // Friend PVP reports nothing and loads the main GUI scene.
            MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");

        }

    }



    /// <summary>

    /// 刷新全局目标

    /// </summary>

    void UpdateGlobalTargetObject()

    {

        // The global target is dropped once no living hero in slots 1 to 3 remains, or when its AI
        // is marked unselectable.
        bool hasAlivePlayerAI = false;

        foreach (AI ai in PlayerAIs)

        {

            //人物死亡后不判断，因为死亡后回忆会变动位置

            if (!ai.IsDead() && ai._aniCtrl != null && ai._aniCtrl.PositionCode <= 3)

            {

                hasAlivePlayerAI = true;

                break;

            }

        }

        if (hasAlivePlayerAI == false)

        {

            globalTargetObject = null;

        }

        if (globalTargetObject != null)

        {

            AI targetAI = FindTargetAIByObject(globalTargetObject);

            if (targetAI != null && targetAI.IsNoChoose)

            {

                globalTargetObject = null;

            }

        }

    }



    /// <summary>

    /// 刷新主角目标

    /// </summary>

    void UpdateMasterTargetObject()

    {

        // The slot-one target is dropped once the slot-one hero is dead, or when its AI is marked
        // unselectable.
        bool hasAlivePlayerAI = false;

        foreach (AI ai in PlayerAIs)

        {

            if (!ai.IsDead() && ai._aniCtrl != null && ai._aniCtrl.PositionCode == 1)

            {

                hasAlivePlayerAI = true;

                break;

            }

        }

        if (hasAlivePlayerAI == false)

        {

            masterTargetObject = null;

        }

        if (masterTargetObject != null)

        {

            AI targetAI = FindTargetAIByObject(masterTargetObject);

            if (targetAI != null && targetAI.IsNoChoose)

            {

                masterTargetObject = null;

            }

        }

    }



    //PVP界面

    public void PvpOver(bool isWin)

    {

        // Sends the opponent id, the result and both sides' fight values from the PVP position
        // set.
        string win = isWin ? "1" : "0";

        Dictionary<string, object> requestParams = new Dictionary<string, object>();

        requestParams.Add("tuid", MonoSingleton<GameControl>.instance.pvpUserId);

        requestParams.Add("result", win.ToString());

        requestParams.Add("usword", DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.defpos));

        requestParams.Add("tsword", DataSingleton<RoleMgr>.instance.GetPvpFightVal(MonoSingleton<GameControl>.instance.pvpUserId));

        MonoSingleton<HttpRequestControl>.instance.SendRequest("2015", requestParams, true);

    }



    /// <summary>

    /// 杀死所有怪物场景

    /// </summary>

    void KillAllMonster()

    {

        // Sets living monsters inside the search area to zero HP without crediting the player;
        // destroyed or AI-less entries are skipped.
        for (int i = 0; i < Monsters.Length; i++)

        {

            AI TempMonster = Monsters[i].GetComponentInChildren<AI>();



            if (Monsters[i] != null && TempMonster != null && TempMonster.status != null && TempMonster.status.hp > 0 && !TempMonster.NoInSearchArea)

            {

                TempMonster.IsPlayerKill = false;

                TempMonster.status.hp = 0;

            }

        }

    }



    /// <summary>
    /// Clears the stored level data so a finished fight does not carry into the next stage.
    /// </summary>
    void ClearSaveData()

    {

        MonoSingleton<SaveLevelData>.instance.ClearSaveData();

    }



    /// <summary>

    /// 怪物全部死亡

    /// </summary>

    public bool IsAllMonsterDead()

    {

        // Monsters outside the search area are ignored, so they do not block the result.
        if (MonoSingleton<GameControl>.instance.gameType != GameType.Monster_Hunting && _monsterAIList == null)

        {

            return false;

        }

        // Any global target still set means the fight is not over.
        if (LevelManager.instance.globalTargetObject != null)

        {

            return false;

        }

        foreach (AI monster in _monsterAIList)

        {

            if (null != monster)

            {

                if (!monster.IsDead() && !monster.NoInSearchArea)

                {

                    return false;

                }

            }

        }

        return true;

    }



    /// <summary>
    /// Like IsAllMonsterDead, but monsters whose root is inactive are ignored instead of those
    /// outside the search area.
    /// </summary>
    public bool IsAllMonsterDeadInPvp()

    {

        if (MonoSingleton<GameControl>.instance.gameType != GameType.Monster_Hunting && _monsterAIList == null)

        {

            return false;

        }

        if (LevelManager.instance.globalTargetObject != null)

        {

            return false;

        }

        foreach (AI monster in _monsterAIList)

        {

            if (null != monster)

            {

                if (!monster.IsDead() && monster.GetRootGameObject().activeInHierarchy)

                {

                    return false;

                }

            }

        }

        return true;

    }



    public GameObject GetOnePositionGameObject()

    {

        GameObject TempPlayerGo = null;

        // Searches the scene directly instead of the caches; if several players have code 1 the
        // last one found is returned.
        GameObject[] TempPlayerGoList = GameObject.FindGameObjectsWithTag("Player");

        for (int i = 0; i < TempPlayerGoList.Length; i++)

        {

            if (TempPlayerGoList[i].GetComponentInChildren<AnimationController>().PositionCode == 1)

            {

                TempPlayerGo = TempPlayerGoList[i];

            }

        }

        return TempPlayerGo;

    }



    /// <summary>
    /// Reports whether the win and loss handling in Update is still enabled.
    /// </summary>
    public virtual bool IsUpdateEnabled()

    {

        return updateEnabled_;

    }



    public void SetUpdateEnabled(bool _enabled)

    {

        updateEnabled_ = _enabled;

    }



    public bool isControlEnabled()

    {

        return controlEnabled_;

    }



    public void SetControlEnabled(bool _enabled)

    {

        controlEnabled_ = _enabled;

    }





    /// <summary>

    /// 移除AI

    /// </summary>

    public void RemoveMonsterAI(AI ai)

    {

        // Removes a monster AI from the cache and rebuilds the Monster array from the remaining
        // AIs, so it now mirrors the AI list rather than the last tag search.
        if (ai != null && !ai.IsPlayer() && MonsterAIs.Length > 0)

        {

            for (int i = 0; i < _monsterAIList.Length; i++)

            {

                AI lvAi = _monsterAIList[i];

                if (ai == lvAi)

                {

                    // The new array skips index i; [A, B, C] with B removed becomes [A, C].
                    AI[] tempAis = new AI[_monsterAIList.Length - 1];

                    for (int j = 0; j < tempAis.Length; j++)

                    {

                        if (j < i)

                        {

                            tempAis[j] = _monsterAIList[j];

                        }

                        else

                        {

                            tempAis[j] = _monsterAIList[j + 1];

                        }

                    }

                    _monsterAIList = tempAis;

                    gos = new GameObject[_monsterAIList.Length];

                    for (int k = 0; k < _monsterAIList.Length; k++)

                    {

                        if (_monsterAIList[k] != null)

                        {

                            gos[k] = _monsterAIList[k].GetRootGameObject();

                        }

                    }

                    // The removed monster's root object is deactivated, which also takes it out of
                    // later tag searches.
                    ai.GetRootGameObject().SetActive(false);

                    return;

                }

            }

        }

    }





    /// <summary>
    /// Hides every icon slot, then fills one slot per current buff of a living AI, adding slots
    /// when there are more buffs than slots; unused slots stay hidden.
    /// </summary>
    public void SetBuffIcons(AI ai, Collection<AvatarBuffContext> BuffIcons)

    {

        for (int i = 0; i < BuffIcons.Count; i++)

        {

            BuffIcons.GetItem(i).IsShow = false;

        }

        if (ai == null || ai.IsDead() || ai.data.currentBuffList == null)

        {

            return;

        }

        for (int i = 0; i < ai.data.currentBuffList.Count; i++)

        {

            AvatarBuffContext abc = null;

            if (i < BuffIcons.Count)

            {

                abc = BuffIcons.GetItem(i);

            }

            else

            {

                abc = new AvatarBuffContext();

                BuffIcons.Add(abc);

            }

            ApplyAvatarBuffCtx(abc, ai.data.currentBuffList[i]);

        }

    }





    /// <summary>
    /// Shows one buff icon: the remaining time is rounded down and increased by one, so 3.4 s shows
    /// "4", and any time beyond 100 s either way shows "∞".
    /// </summary>
    void ApplyAvatarBuffCtx(AvatarBuffContext abc, EffectTargetBase effectTargetBase)

    {

        abc.IsShow = true;

        abc.effectTargetBase = effectTargetBase;

        int time = (int)effectTargetBase.GetRemainTime() + 1;

        if (Mathf.Abs(effectTargetBase.GetRemainTime()) > 100)

        {

            abc.BuffTime = "∞";

        }

        else

        {

            abc.BuffTime = time.ToString();

        }

        abc.IconName = effectTargetBase.GetBuffIcon();

    }

}
