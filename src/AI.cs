/*
 * Drives one combatant (hero, monster or building) in a fight: it sets up the character, takes
 * hits, works out damage, and runs the death sequence. Awake (or InitHero on config prefabs)
 * builds the monster definition, caches sibling components from the parent root and subscribes to
 * Messenger events. Start then fills in stats, the skill-point cap, HP, the state machine and the
 * HUD, and finally sets hasStart, which releases the IsDie coroutine that OnEnable started. Each
 * frame, Update regenerates skill points, adjusts the follow ring and speed, drops invalid targets
 * and refreshes the HP bar and protect HP. A hit flows SendHitMessage → HitRoutine → GotoHitState
 * on each victim → GetDamageValue → HitResult → ReduceHP → AfterReduceHP, sharing status
 * (CharacterStatus), data (AIData) and LevelManager's AI lists. Buffs go through AddGainValue and
 * RemoveGainValue, which rebuild the live data fields from the base snapshot in aIPropertyModel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Sits on a child of the character root: GetRootGameObject returns transform.parent, so every tag,
/// name and position check in this class is made on the parent object, not on this one.
/// </summary>
public class AI : MonoBehaviour {

	/// <summary>
	/// Seconds between passive skill-point gains in Update; each interval adds
	/// BeforeChangePowerPoint or AfterChangePowerPoint once.
	/// </summary>
	public float TimeSpanBackPowerPoint = 0.1f;
	/// <summary>
	/// Created in Awake for every instance, including config prefabs, and ticked first in Update
	/// even while IsON is false.
	/// </summary>
	public CommandMng commandMng;
    /// <summary>
    /// When true, Awake skips monster setup, component wiring and event subscription, so InitHero
    /// must be called before Start to do that wiring (without CreateMonster).
    /// </summary>
    public bool isConfigPrefab = false;

    /// <summary>
    /// Loaded in AddComponents from "AIModel/" + AIModelName; only its children are kept.
    /// </summary>
    private GameObject AIModelPrefab = null;

    public int AwakeHeroCareer = 0;

    /// <summary>
    /// When non-empty and no SkillManager is present yet, AddComponents builds the body from this
    /// model before looking up components.
    /// </summary>
    public string AIModelName;

    [HideInInspector]
    public float CheckRadius=8f;//监测半径
    
    
    /// <summary>
    /// While this tower's hp is above 0, UpdateHP keeps HasFrontTower true and hides this AI's HP
    /// bar. Every Find* search skips AIs with HasFrontTower, so they cannot be picked as targets.
    /// </summary>
    public AI FrontTowerAI;
    
    /// <summary>
    /// Set by UpdateHP from FrontTowerAI's hp, and by the StartOnFrontTower message when the
    /// broadcasting AI is FrontTowerAI.
    /// </summary>
    [HideInInspector]
    public bool HasFrontTower = false;
    
    /// <summary>
    /// Read from ConstantMgr in Awake/InitHero and added each TimeSpanBackPowerPoint while
    /// IsChangeModel is false.
    /// </summary>
    public float BeforeChangePowerPoint = 0;
    /// <summary>
    /// The same per-interval gain, used once IsChangeModel is true.
    /// </summary>
    public float AfterChangePowerPoint = 0;

    /// <summary>
    /// Live stats. UpdateGainValuesNew overwrites its fields from aIPropertyModel whenever a buff
    /// of that type changes, and damage code reads attacker and defender values from it.
    /// </summary>
    public AIData data;
  
    /// <summary>
    /// Base stat snapshot taken by InitPropertyModel in Start. Buff recomputation and the damage
    /// formula read its Const* values, so it must exist before any AddGainValue or hit.
    /// </summary>
    public AIPropertyModel aIPropertyModel;           
    
    //是否永久无buff
    public bool NoBuffForever = false;                          
    //不能被范围技能选中
    [HideInInspector]
    public bool NoBeTargeted = false;                           
    //角色模型的排序
    [HideInInspector]
    public int RoleSort=0;                                      

    [HideInInspector]
    public AnimationData[] aniData = null;	//动画列表	
    
    [HideInInspector]  
    public bool IsParasist = false;         //是否为寄生体 
    
    [HideInInspector]
    public bool IsNoChoose = false;
    
    /// <summary>
    /// SetState and IsIdleState only consult this when it is non-null.
    /// </summary>
    protected State idleState = null;  
    
    [HideInInspector]
    public List<ActionBuffType> ResistControlData;

    [HideInInspector]
    public SoundController _SoundController = null;

    /// <summary>
    /// Holds the AIFSM found under the "Targeted" child; Start enters it as the first state, and
    /// IsIdleState and isPlayerFollowState read its current sub-state.
    /// </summary>
    [HideInInspector]
    //索敌状态。
    public State targetedState = null;              
    /// <summary>
    /// Created by InitStates from data.hitScript; when null, GotoHitState plays "hit01" directly
    /// instead.
    /// </summary>
    [HideInInspector]
    protected State hitState = null;				
    /// <summary>
    /// Once this state is enabled, SetState refuses every further change, which locks the AI into
    /// death.
    /// </summary>
    [HideInInspector]
    //死亡状态管理者
    public State dieState = null;                   
    #region 指令系统


    //****************非边寄生系统中的变量
    [HideInInspector]
    public float CheckOffsetDistance;//额外值

    [HideInInspector]
    //显示碰撞检测范围和加载范围
    public bool IsShowCheckAreaEffect = false;

    [HideInInspector]
    public bool IsSummonObject = false;

    [HideInInspector]
    public AI SummonMasterAI = null;

    #endregion
    //当前技能的CD
    [HideInInspector]
    public float CurrentSkillCD = 0f;

    #region Boss血条保护值相关
    
    /// <summary>
    /// Start copies this into status.protectHp. Hits chip it down in HitResult, and UpdateProtectHp
    /// refills it.
    /// </summary>
    public float MaxProtectHp = 0f;
    /// <summary>
    /// Cap for status.skillPoint, set by InitMaxPoint; while it is 0 or less, AddSkillPoint ignores
    /// every gain and loss.
    /// </summary>
    public float MaxSkillPoint = 0f;
    
    /// <summary>
    /// Protect HP regained per second by UpdateProtectHp once 5 s have passed since it was emptied.
    /// </summary>
    public float ProtectHpRecoverSpeed;
    /// <summary>
    /// Time.time when protect HP last hit 0; UpdateProtectHp waits 5 s from here before any
    /// recovery.
    /// </summary>
    private float protectHpZeroTime;
	/// <summary>
	/// Set when protect HP breaks. The next recovery then refills it in one step, and only when
	/// IsNullTarget is true, instead of regenerating gradually.
	/// </summary>
	private bool protectHpNeedFull;

	#endregion

    #region 多阵营系统

    [HideInInspector]
    public GameObject FationAIGO;

    #endregion
    [HideInInspector]
    public bool IsSummonerMonster = false;//出生的瞬间处于详解状态
    
    [HideInInspector]
    public bool ReadingSkillState = false;//处于读条的状态
    
    [HideInInspector]
    public bool CAwakeSKillState = false;//处于觉醒大招的状态
    
    [HideInInspector]
    public Vector3 BornPosition = Vector3.zero;//出生点坐标
    
    #region 智能AI
    
    /// <summary>
    /// 记录通用技能行为的字符串
    /// </summary>
    [HideInInspector]
    public string CommonSerialData = null;
	[HideInInspector]
    public int CommonSkillOrder = 0;
    [HideInInspector]
    public GameObject damageTextPrefab = null;
    private GameObject hpBarPrefab = null;
    [HideInInspector]
    public GameObject talkPopo = null;
    [HideInInspector]
    public DamageText _damageText = null;
    [HideInInspector]
    public HPBar _hpBar = null;
    [HideInInspector]
    protected DamageText _scoreText = null;
	[HideInInspector]
    protected DamageText _coinText = null;
    [HideInInspector]
    public bool IsPlayBorn = false;
    [HideInInspector]
    //怪物掉落的物体
    public DropObjectType dropObjectType;
    [HideInInspector]
    //敌人被攻击的掉落数量
    public int CoinsHitNumber;
    [HideInInspector]
    //敌人死亡掉落数量
    public int CoinsDieNumber;
    [HideInInspector]
    //挑战关卡获得物质
    public int ClimbGoodsNumber;
    [HideInInspector]
    //掉落的物品
    public GameObject CoinsObject;
    //暗藏关卡掉落道具信息
    [HideInInspector]
    public List<DropDownObjectModel> HideLevel_DropObjects;
    [HideInInspector]
    //暗藏关卡掉落金币信息
    public DropGoldCoinInforModel HideLevel_DropCoinInfor; 
    //暗藏关卡掉落装备信息
    [HideInInspector]
    public List<DropEquipInforModel> HideLevel_DropEquipInfor;

    [HideInInspector]
    public List<int> LandificationBuffs;

    private GameObject curTargetObject = null;

    /// <summary>
    /// Every assignment goes through this setter. Clearing it resets targetIsFinding so the next
    /// UseSkill runs its special target search again, and setting a non-null value calls
    /// InitAllSkillCoolTime, even when the object is unchanged.
    /// </summary>
    public GameObject _targetObject
    {
        get { return curTargetObject; }
        set
        {
            curTargetObject = value;
            if (value == null)
            {
                targetIsFinding = false;
            }
            else if (_skillManager != null)
            {
                _skillManager.InitAllSkillCoolTime();
            }
        }
    }

    /// <summary>
    /// Target used by HitRoutine for non-projectile hits.
    /// </summary>
    [HideInInspector]
    public GameObject _targetObjectForSkill = null;
    [HideInInspector]
    public GameObject _hitterObject = null;	
    [HideInInspector]
    public SkillManager _skillManager = null;		
    /// <summary>
    /// Besides animation, PositionCode on this controller decides many branches; codes 1 to 3 are
    /// handled differently from all others throughout this class.
    /// </summary>
    [HideInInspector]
    public AnimationController _aniCtrl = null;	
    /// <summary>
    /// Last hit received, stored by GotoHitState; ChangeHitDataAI repoints its HitAI, and
    /// IsDeadWithoutAnimation reads its deadEffectName.
    /// </summary>
    [HideInInspector]
    public HitData _hitData = null;						
    [HideInInspector]
    public AudioSource _audioSource = null;
    [HideInInspector]
    public NavMeshAgent _navAgent = null;
    /// <summary>
    /// Found with GetComponent on this object, not on the root, in AddComponents.
    /// </summary>
    [HideInInspector]
    //人物血量
    public CharacterStatus status = null;

    /// <summary>
    /// Last state passed to SetState; UseSkill sends it "OnUseSkill" when a skill cannot fire yet.
    /// </summary>
    protected State _curState = null;				
    [HideInInspector]
    public bool _bUsedSkill = false;
    protected bool _isNoReward = false;
    //变形的随机生成值
    [HideInInspector]
    public int randomSeed = 0;

    [HideInInspector]	//免疫的控制buff
    public BuffType[] _immuneList;
    private float Times = 0f;

    /// <summary>
    /// Keyed by the renderer's index in GetComponentsInChildren order under the animation
    /// controller; renderers with one material are wrapped in a one-element array, so every value
    /// is an array.
    /// </summary>
    [HideInInspector]
    public Dictionary<int, Material[]> Materials;
    [HideInInspector]
    public Dictionary<int, Material[]> MeshMaterials;
    #endregion

    #region 控制受扰碰撞

    //麻痹对象
    [HideInInspector]
    public AI ControllerParalysisAI = null;

    //受害对象
    [HideInInspector]
    public AI RecordInjuryAI = null;

    //治疗对象
    [HideInInspector]
    public AI ControllerTherapyAI = null;

    //恐惧对象
    [HideInInspector]
    public AI ControllerFearAI = null;

    [HideInInspector]
    public AI ControllerRidiculeAI = null;
    [HideInInspector]
    public bool IsRidicule = false;
    /// <summary>
    /// Multiplier applied to final damage in GetDamageValue while IsRidicule is true.
    /// </summary>
    [HideInInspector]
    public float IsRidiculeMultiple;//嘲讽之后需要的伤害强度

    //受攻击类型 0物理 1魔法 2两者都受
    [HideInInspector]
    public int AttrackType = 0;

    //防御类型 0物理 1魔法 2两者mm都免 3两个都受
    [HideInInspector]
    public int DefenseType = 0;

    /// <summary>
    /// CheckNoDamage turns every hit into 0 damage with an immune hint while this is set.
    /// </summary>
    [HideInInspector]
    //免疫buff  
    public bool IsInvincible = false;

    [HideInInspector]
    public bool IsSilence = false;  //沉默

    [HideInInspector]
    public bool IsDisarm = false;   //缴械
    #endregion

    #region 怪物的血条

    /// <summary>
    /// Latches true the first time a monster's HP drops below max, after which UpdateHP no longer
    /// hides its bar at full HP.
    /// </summary>
    private bool IsMonsterSHowBlood = false;

    #endregion

    private GameObject[] AllMonsters;

    private GameObject[] AllPlayers;

    private AI[] PlayerAIs;
    private bool IsCriteControllerColor = false;
    /// <summary>
    /// Radius for IsInPlayerCircle, compared as a square; set from BigRingValue, SmaillRingValue or
    /// GatherRingValue.
    /// </summary>
    public float RingValue;

	//20150528 add
	[HideInInspector]
	public Vector3 StartPositon;

    /// <summary>
    /// Mirrors status.skillPoint every frame, even while IsON is false.
    /// </summary>
    public float CurrentMagicPower = 0f;

    /// <summary>
    /// Pool from which AfterReduceHP gives attackers a share proportional to the damage fraction
    /// they dealt.
    /// </summary>
    public float SelfTotalMagicPower;

    private bool IsShowBloodBar;
    private GameObject TxtBloodBar;

    [HideInInspector]
    public AI MasterAi;

    private bool isIgnoreMovie;
    public bool isLandification;
    public bool isLock;

    [HideInInspector]
    public string LandificationDieEffectName;
    [HideInInspector]
    public bool isSuicide;
    [HideInInspector]
    public bool isLiftOff;

    private StarCondision starCondision;

    /// <summary>
    /// True on the model that replaces a transformed character. Start then skips BornPosition,
    /// InitPropertyModel and the HP setup in InitHP, InitMaxPoint uses AfterMaxSkillConsume, and
    /// Update gains AfterChangePowerPoint.
    /// </summary>
    [System.NonSerialized]
    public bool IsChangeModel;
    [System.NonSerialized]
    public bool IsChangeModelSecond;

    public bool NoInSearchArea;
    /// <summary>
    /// Points waiting to flow into status.skillPoint; Update moves at most 100 per second of frame
    /// time.
    /// </summary>
    public float initSkillPoint;

    /// <summary>
    /// While set, the follow-speed boost keeps the current speed, and IsInPlayerCircle reports
    /// false for every position except 1.
    /// </summary>
    [HideInInspector]
    public bool isDoubleClickFloor;
    /// <summary>
    /// Copied in Start from the first skill whose skillIndex is 2.
    /// </summary>
    [HideInInspector]
    public float ChangeTime;
    [HideInInspector]
    public float MaxChangeTime;

    /// <summary>
    /// IsDie waits for this before polling hp, because status.hp can still be 0 until InitUI and
    /// InitHP fill it in Start.
    /// </summary>
    private bool hasStart;
    private SkinnedMeshRenderer[] skinnedMeshRenderers;
    /// <summary>
    /// Time.time of the last talent HP recovery; Update runs it at most once per second.
    /// </summary>
    private float talentHpRecoveryTime;

    /// <summary>
    /// Seconds spent without a target; once it reaches delayToSmallRing the ring may shrink.
    /// </summary>
    [HideInInspector]
    public float toSmallRingWaitTime;

    private bool IsHitDie;
    /// <summary>
    /// UpdateHP returns before writing hp when the new value equals this one, but its
    /// bar-visibility work above that check still runs.
    /// </summary>
    private int lastHp;
    private GameObject HUDRoot;

    [HideInInspector]
    public bool IsReachTarget;
    /// <summary>
    /// Latch meaning the HpLeast, Farthest or Random search already ran for the pending skill; it
    /// is cleared when the skill fires or the target is cleared.
    /// </summary>
    [HideInInspector]
    public bool targetIsFinding;
    [HideInInspector]
    public bool IsDeadNoPlayAnimation;

    /// <summary>
    /// Teach_Guild only: makes sure RecordGuildDieInfor runs once per death.
    /// </summary>
    public bool isDie;
    public int serverSkillIndex = -1;

    /// <summary>
    /// When false, OnDead hides the bar and returns without any kill counting.
    /// </summary>
    [HideInInspector]
    public bool IsPlayerKill = true;
    [HideInInspector]
    public int csn = -1;
    [HideInInspector]
    public int partyIndex = -1;
    [HideInInspector]
    public int characterId = -1;
    [HideInInspector]
    public string EquiptId = string.Empty;
    [HideInInspector]
    public string CoinsValue = string.Empty;
    [HideInInspector]
    public string climbGoodsType = string.Empty;
    [HideInInspector]
    public float ts = 0.6f;

    /// <summary>
    /// Default 100. InitHP scales it by the talent bonus, an hpBase buff recomputes it from
    /// ConstHpBase, and UpdateHP and IsHpLessThan use it as the ceiling.
    /// </summary>
    public int MaxHp = 100;

    /// <summary>
    /// When false, GotoTargetedState clears the target instead of setting it, and UpdateProtectHp
    /// delays a full refill until it turns true.
    /// </summary>
    [HideInInspector]
    public bool IsNullTarget = true;
    [HideInInspector]
    public bool IsFear = true;

    private bool RecordDie = true;

    [HideInInspector]
    public string MonsterName = string.Empty;
    [HideInInspector]
    public string FirstPMonsterName = string.Empty;
    [HideInInspector]
    public string SecondPMonsterName = string.Empty;
    [HideInInspector]
    public string ThirdPMonsterName = string.Empty;

    /// <summary>
    /// Wide ring used while fighting or after a ChangeRing(false); the small ring is used when
    /// gathered.
    /// </summary>
    [System.NonSerialized]
    public float BigRingValue = 16f;
    [System.NonSerialized]
    public float SmaillRingValue = 4f;
    [HideInInspector]
    public float GatherRingValue = 4f;

    /// <summary>
    /// When set on a non-player, IsDie waits for this animation to finish instead of playing "die",
    /// then clears the name.
    /// </summary>
    [HideInInspector]
    public string DeadTriggerAnimName = string.Empty;
    [HideInInspector]
    public bool IsShowMagicPower = true;

    /// <summary>
    /// Lets IsDie sink a dead non-player below ground for 1 s before hiding it.
    /// </summary>
    public bool isSinkWhenDie = true;

    [HideInInspector]
    public Dictionary<AI, int> threats = new Dictionary<AI, int>();

    /// <summary>
    /// AddGainValue for spe sets this false and RemoveGainValue for spe sets it true; while false,
    /// UpdateMyPlayer does not run isOutrangeChangeSpeed, which would overwrite data.spe.
    /// </summary>
    public bool isCanSpeedAdvance = true;

    /// <summary>
    /// One entry per added buff, matched to buff ids through Gid; GetGainValue switches particle
    /// emission on only for the entries behind the chosen strongest buff and debuff.
    /// </summary>
    [HideInInspector]
    public List<GainBuffEffectData> gbedList = new List<GainBuffEffectData>();
    /// <summary>
    /// Seconds without a target before the ring may shrink in UpdateMyPlayer.
    /// </summary>
    [HideInInspector]
    public float delayToSmallRing = 1f;
    /// <summary>
    /// In gather mode, allows one ring change per arming; UpdateMyPlayer clears it after using it.
    /// </summary>
    [HideInInspector]
    public bool ChangeRingValue = true;

    /// <summary>
    /// UpdateNavAgent keeps forcing idle at game over until it sees "die" playing, then stops
    /// forcing it.
    /// </summary>
    private bool IsPlayDie = true;

	/// <summary>
	/// Setup for config prefabs, whose Awake skipped it: caches components, subscribes to the same
	/// four messages as Awake and reads both power-point constants, but does not run CreateMonster.
	/// Call it before Start.
	/// </summary>
	public void InitHero() {
		AddComponents();   
        Messenger<AI, AI>.AddListener("ChangeModel", ChangeHitDataAI);
        Messenger<bool>.AddListener("ChangeRing", ChangeRing);
        Messenger<AI>.AddListener("RemoveHitTargetObject", RemoveHitTargetObject);
        Messenger<AI>.AddListener("StartOnFrontTower", StartOnFrontTower);

        BeforeChangePowerPoint = DataSingleton<ConstantMgr>.instance.GetValue("BeforeChangePowerPoint");
        AfterChangePowerPoint  = DataSingleton<ConstantMgr>.instance.GetValue("AfterChangePowerPoint");  
	}

    /// <summary>
    /// CreateMonster must come before AddComponents: it can rewrite data.monsterId, and
    /// SetLordMonster only acts while _skillManager is still null.
    /// </summary>
    private void Awake() {
        if (!isConfigPrefab)
        {
            CreateMonster();
            AddComponents();

            Messenger<AI, AI>.AddListener("ChangeModel", ChangeHitDataAI);
            Messenger<bool>.AddListener("ChangeRing", ChangeRing);
            Messenger<AI>.AddListener("RemoveHitTargetObject", RemoveHitTargetObject);
            Messenger<AI>.AddListener("StartOnFrontTower", StartOnFrontTower);

            BeforeChangePowerPoint = DataSingleton<ConstantMgr>.instance.GetValue("BeforeChangePowerPoint");
            AfterChangePowerPoint = DataSingleton<ConstantMgr>.instance.GetValue("AfterChangePowerPoint");
        }

        // Runs for config prefabs too, so Update can tick commandMng whichever setup path was
        // taken.
        commandMng = new CommandMng(this); 
    }

    /// <summary>
    /// Removes all four listeners added in Awake or InitHero, so a destroyed AI no longer receives
    /// the broadcasts.
    /// </summary>
    void OnDestroy() {        
        Messenger<AI, AI>.RemoveListener("ChangeModel", ChangeHitDataAI);
        Messenger<bool>.RemoveListener("ChangeRing", ChangeRing);
        Messenger<AI>.RemoveListener("RemoveHitTargetObject", RemoveHitTargetObject);
        Messenger<AI>.RemoveListener("StartOnFrontTower", StartOnFrontTower);
    }


    /// <summary>
    /// Only positions 1 to 3 react: true selects the gather radius, false the big radius.
    /// </summary>
    private void ChangeRing(bool re)
    {
        if (_aniCtrl.PositionCode >= 1 && _aniCtrl.PositionCode <= 3)
        {
            if (re)
            {
                RingValue = GatherRingValue;
            }
            else
            {
                RingValue = BigRingValue;
            }
        }
    }

    /// <summary>
    /// Reacts to the death broadcast that IsDie sends for non-players; only the AI whose
    /// FrontTowerAI is the sender changes HasFrontTower.
    /// </summary>
    private void StartOnFrontTower(AI ftAI)
    {
        //post 2级塔和1级塔是前后关系，上一级的塔FT（1级）pre（2级）开头
        //考虑以后继续升级，此处依旧预留前后开头操作 至少两个塔条件判断
        if (FrontTowerAI && ftAI == FrontTowerAI)
        {
            HasFrontTower = true;
        }
    }

    /// <summary>
    /// Drops the current target if the broadcast AI is the one found in the target's hierarchy; the
    /// setter then also clears targetIsFinding.
    /// </summary>
    private void RemoveHitTargetObject(AI TargetAI)
    {
        if (_targetObject != null && _targetObject.GetComponentInChildren<AI>() != null)
        {
            if (TargetAI == _targetObject.GetComponentInChildren<AI>())
            {
                _targetObject = null;
            }
        }
    }

    /// <summary>
    /// When a character swaps models, any stored last hit that names the old AI is repointed to the
    /// new one, so later reads of _hitData.HitAI reach a live AI.
    /// </summary>
    private void ChangeHitDataAI(AI newAi, AI OldAI) {
        if (_hitData != null && _hitData.HitAI == OldAI) {
            _hitData.HitAI = newAi;
        }
    }

    // Use this for initialization
    private void Start() {
        // Talent hooks run first. Then the order matters: property snapshot, skill cap, protect
        // HP, states, UI (which fills maxhp), HP by mode, and finally hasStart, which lets IsDie
        // start watching hp.
        data.talentState.TalentThreeOneBQFT(this);
        // Zeroed here, after TalentThreeOneBQFT and before TalentChangeModelAdd.
        initSkillPoint = 0f;
        data.talentState.TalentChangeModelAdd(this);

        // A saved GatherState of "1" starts in the small ring; anything else, including unset,
        // starts in the big ring.
        if (PlayerPrefs.GetString("GatherState") == "1") {
            RingValue = SmaillRingValue;
        } else {
            RingValue = BigRingValue;
        }

        // UpdateHP needs this when IsNoChoose is set, to find the HUD panels that follow this AI's
        // bar.
        HUDRoot = MonoSingleton<UI_Fight>.instance.hudRoot.gameObject;

		StartPositon = gameObject.transform.position;

        starCondision = MonoSingleton<StarCondision>.instance;

        // Only the original model records its spawn point, so a transformed model keeps the
        // position the first one saw.
        if (!IsChangeModel && !IsChangeModelSecond) {
            BornPosition = GetRootGameObject().transform.position;
        }

        // LightFight replaces the spawn point with the shared base axis for its side.
        if(MonoSingleton<GameControl>.instance.gameType == GameType.LightFight) {
            if(IsPlayer()) {
                BornPosition = MonoSingleton<AxisControl>.instance.baseAxis;
            } else {
                BornPosition = MonoSingleton<AxisControl>.instance.MonsterBaseAxis;
            }
        }

        // For Player1 to Player3 the last character of the name is parsed, so "Player2" broadcasts
        // 2; transformed models skip this broadcast.
        if (GetRootGameObject().name == "Player1" || GetRootGameObject().name == "Player2" || GetRootGameObject().name == "Player3") {
            if (!IsChangeModel) {
                Messenger<int>.Broadcast("InitAwakeBtnScale", int.Parse(GetRootGameObject().name.Substring(GetRootGameObject().name.Length - 1, 1)));
            }
        }

        // Climb_Tower monsters get their goods assigned before stats and UI are built.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Climb_Tower && !IsPlayer()) {
            Tools.DistributionGoodsByAI(this);
        }

        InitPropertyModel();

        InitMaxPoint();

        // Protect HP starts full on every Start, including after a model change.
        status.protectHp = MaxProtectHp;

        InitStates();        

        // InitUI sets status.maxhp and raises hp to max when it is 0 or above max; InitHP then
        // overwrites hp per game mode.
        InitUI();

        // Only the AIFSM-based targeted state is entered; any other kind is logged as an error and
        // no state is set.
        if (targetedState is AIFSM) {
            SetState(targetedState);
        }
        else {
            Debuger.LogError("旧的AI要废弃！");
        }
        if (!string.IsNullOrEmpty(data.heroID)) {
            Tools.SetAiSkillSerialData(this);
        }       
        // Runs after InitUI so the bar exists when InitHP ends in UpdateHP.
        InitHP();

        // Outside the listed PVP-style modes, bars of non-player characters start hidden;
        // GotoHitState and UpdateHP show them once damage lands.
        if (MonoSingleton<GameControl>.instance.gameType != GameType.PVP && MonoSingleton<GameControl>.instance.gameType != GameType.Midas_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss
            && MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.RobShip && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp
            && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pve && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.Teach_Guild && MonoSingleton<GameControl>.instance.gameType != GameType.LightFight && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob
            && !IsMyPlayer() && _hpBar) {
            _hpBar.gameObject.SetActive(false);
        }

        // The first skill with skillIndex 2 supplies the transform duration; if no skill has that
        // index, ChangeTime stays as it was.
        for (int i = 0; i < _skillManager.skillList.Length; i++) {
            if (_skillManager.skillList[i].skillIndex == 2) {
                ChangeTime = _skillManager.skillList[i].IsChangeModelDatas.Time;
                break;
            }
        }

        // Listeners see a fully built AI: states, UI and HP are in place by now.
        Messenger<AI>.Broadcast("InitAI", this);
        if (IsShowCheckAreaEffect) {
            ControllerShowCheckArea();
        }


        // In the listed PVP modes both sides update avatar info; elsewhere only players do.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp
            || MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss || MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.WorldBossUserRob) {
            MonoSingleton<UI_Fight>.instance.UpdateAvatarInfo(this);
        } else {
            if (IsPlayer()) {
                Debuger.Log("------------------------------------------------UpdateAvatarInfo -----------------------------------------------------------");
                MonoSingleton<UI_Fight>.instance.UpdateAvatarInfo(this);
            }
        }

        // From here IsDie stops waiting and begins polling hp.
        hasStart = true;

		// Runs after InitUI and state setup so that the renderer lists reflect the final
		// hierarchy.
		InitMaterials();

        //20150514 add
        Tools.LightFightCorrectHP(this);
    }

    /// <summary>
    /// Picks the skill-point cap. Teach heroes outside Teach_Guild read their pre-transform cap
    /// from TeachSceneMgr through float.Parse, so a non-numeric table value throws. Everyone else
    /// uses the Before/After constants, chosen by IsChangeModel.
    /// </summary>
    private void InitMaxPoint() {
        if (data.isTeachHero && MonoSingleton<GameControl>.instance.gameType != GameType.Teach_Guild) {
            if (!IsChangeModel) {//变身前
                MaxSkillPoint = float.Parse(DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(data.heroID, TeachSceneKey.maxConsume));
            } else {//变身后
                MaxSkillPoint = DataSingleton<ConstantMgr>.instance.GetValue("AfterMaxSkillConsume");
            }
        } else {
            if (IsChangeModel) {
                MaxSkillPoint = DataSingleton<ConstantMgr>.instance.GetValue("AfterMaxSkillConsume");
            } else {
                MaxSkillPoint = DataSingleton<ConstantMgr>.instance.GetValue("BeforeMaxSkillConsume");
            }
        }      
    }

    /// <summary>
    /// Only the first model sets HP; transformed models keep the values they were given. Example:
    /// MaxHp 1000 with a 0.1 talent bonus becomes 1100, status.maxhp follows, and hp is then set by
    /// game mode and side.
    /// </summary>
    private void InitHP() {
        if (!IsChangeModel && !IsChangeModelSecond) {
            MaxHp = (int)(MaxHp * (1 + data.talentState.TalentThreeOneHpAdd(this)));
            status.maxhp = MaxHp;
            if (IsPlayer()) {
                if (MonoSingleton<GameControl>.instance.gameType == GameType.Monster_Hunting) {
                    float bloodRate = 1f;
                    // A missing or unparsable hunt HP rate falls back to 1, so hp starts full; a
                    // rate of 0.5 with MaxHp 1100 gives 550.
                    if (!float.TryParse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(data.heroID, UserRolesKey.huntHpRate.ToString()), out bloodRate)) {
                        bloodRate = 1f;
                    }
                    status.hp = (int)(MaxHp * bloodRate);

                    float huntEp = 0f;
                    if (!float.TryParse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(data.heroID, UserRolesKey.huntEp.ToString()), out huntEp)) {
                        huntEp = 0f;
                    }
                    // Carried-over hunt energy goes through AddSkillPoint, which relies on
                    // InitMaxPoint having already set MaxSkillPoint.
                    AddSkillPoint(huntEp);

                } else if (MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve) {
                    string playerName = GetRootGameObject().name;
                    if (_aniCtrl.PositionCode >= 1 && _aniCtrl.PositionCode <= 3) {
                        // The slot comes from the last character of the root name, so "Player2"
                        // reads LordPlayerBlood[1].
                        int posIndex = int.Parse(playerName.Substring(playerName.Length - 1, 1));

                        // The stored value is multiplied by MaxHp and by 100: a value of 0.005
                        // with MaxHp 1100 gives 550.
                        status.hp = (int)(MaxHp * MonoSingleton<GameControl>.instance.LordPlayerBlood[posIndex - 1] * 100f);
                    } else {
                        status.hp = MaxHp;
                    }
                } else {
                    status.hp = MaxHp;
                }
            } else {//你以外的
                if (MonoSingleton<GameControl>.instance.gameType == GameType.Monster_Hunting) {
                    // Hunt bosses start at MaxHp times the configured rate, parsed with
                    // float.Parse, so a bad value throws.
                    status.hp = (int)(MaxHp * float.Parse(DataSingleton<UserHuntMgr>.instance.GetValue(UserHuntKey.bossHpRate.ToString())));
                } else if (MonoSingleton<GameControl>.instance.gameType == GameType.GuildBoss) {

                    // Guild boss max HP comes from the table row for the current cid, replacing
                    // the talent-scaled value.
                    MaxHp = int.Parse(DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(DataSingleton<Guild_fbMgr>.instance.GetValue(Guild_fbKey.cid), TypeGuildfbKey.target4.ToString()));

                    // Damage already dealt to the guild boss is subtracted: 50000 max with 12000
                    // recorded hurt starts the fight at 38000, and InitPlayer keeps that value as
                    // OldGuildBossHp.
                    int Hp = MaxHp - int.Parse(DataSingleton<Guild_fbMgr>.instance.GetValue(Guild_fbKey.bossTotalHurt));
                    status.hp = Hp;
                    MonoSingleton<InitPlayer>.instance.OldGuildBossHp = Hp;
                } else if (MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve) {
                    // In Lord_Pve only the object named build_main takes crystal HP from
                    // GameControl; other non-players keep the hp InitUI gave them.
                    if (GetRootGameObject().name == "build_main") {
                        status.hp = MonoSingleton<GameControl>.instance.CrystalCurrentBlood;
                        MaxHp = MonoSingleton<GameControl>.instance.CrystalMaxBlood;
                        status.maxhp = MaxHp;
                    }
                } else {
                    status.hp = MaxHp;
                }
            }
        }
        // Pushes hp through the clamp and bar update even when the model-change path skipped
        // everything above.
        UpdateHP(status.hp);
    }

    /// <summary>
    /// Captures base stats once, before any buff applies. ConstHpBase takes MaxHp as it is now,
    /// which is before InitHP applies the talent bonus.
    /// </summary>
    private void InitPropertyModel() {
        if (!IsChangeModel && !IsChangeModelSecond) {
            AIPropertyModel aIPropertyModel = new AIPropertyModel();
			aIPropertyModel.ConstSpe = data.spe;                                
			aIPropertyModel.ConstAttBase = data.attBase;                        
			aIPropertyModel.ConstDefBase = data.defBase;                        
			aIPropertyModel.ConstWisBase = data.wisBase;                        
			aIPropertyModel.ConstAttSpe = data.attSpe;                          
			aIPropertyModel.ConstatkDelay = data.atkDelay;                      
			aIPropertyModel.ConstCri = data.cri;                                
			aIPropertyModel.ConstDashSpeed = data.dashSpeed;                    
			aIPropertyModel.ConstEvaBase = data.evaBase;                        
			aIPropertyModel.ConstMagicStr = data.magicStr;                      
			aIPropertyModel.ConstBreakArm = data.breakArm;                      
			aIPropertyModel.ConstHarmReduce = data.harmReduce;                  
			aIPropertyModel.ConstSuckBlood = data.suckBlood;                    
			aIPropertyModel.ConstCureAdd = data.cureAdd;                        
			aIPropertyModel.ConstHpBase = MaxHp;                                
			aIPropertyModel.ConstDefCri = data.defCri;                          
			aIPropertyModel.ConstCriProp = data.criProp;                        
			aIPropertyModel.ConstDefcriProp = data.defcriProp;                  
			aIPropertyModel.ConstCriHurtAdd = data.criHurtAdd;                  
			aIPropertyModel.ConstPenetrate = data.penetrate;                    
			aIPropertyModel.ConstBreakArmProp = data.breakArmProp;              
			aIPropertyModel.ConstPenetrateProp = data.penetrateProp;            
			aIPropertyModel.ConstHit = data.hit;                                
			aIPropertyModel.ConstHitProp = data.hitProp;                        
			aIPropertyModel.ConstEvaBaseProp = data.evaBaseProp;                
			aIPropertyModel.ConstHarmReduceProp = data.harmReduceProp;          
			aIPropertyModel.ConstCureAddtion = data.cureAddtion;                
			aIPropertyModel.ConstAttSpeProp = data.attSpeProp;                  
			aIPropertyModel.ConstSuckBloodProp = data.suckBloodProp;           
			aIPropertyModel.ConstRedControllTime = data.redControllTime;      
			aIPropertyModel.ConstRedControllProp = data.redControllProp;      
			aIPropertyModel.ConstCureEffectAdd = data.cureEffectAdd;    
            // The snapshot is built in a local and published only after all fields are set.
            this.aIPropertyModel=aIPropertyModel;

        }
    }

    /// <summary>
    /// 初始化AI的材质球
    /// </summary>
    private void InitMaterials() {
        // Reads .material on each skinned mesh, which in Unity gives the renderer its own
        // instance, and clears the hit-flash value so no mesh starts tinted.
        foreach (SkinnedMeshRenderer smr in _aniCtrl.skinnedMeshes) {
            smr.renderer.material.SetFloat("_InjuryRatio", 0.0f);
        }

        // Rebuilt on every call, so the indexes match the current renderer order from
        // GetComponentsInChildren.
        Materials = new Dictionary<int, Material[]>();
        SkinnedMeshRenderer[] skinnedMeshRenderer = _aniCtrl.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < skinnedMeshRenderer.Length; i++) {
            if (skinnedMeshRenderer[i].materials.Length > 1) {
                Materials.Add(i, skinnedMeshRenderer[i].materials);
            } else {
                Material[] material = new Material[1];
                material[0] = skinnedMeshRenderer[i].material;
                Materials.Add(i, material);
            }
        }

        MeshMaterials = new Dictionary<int, Material[]>();
        MeshRenderer[] meshRenderer = _aniCtrl.gameObject.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < meshRenderer.Length; i++) {
            if (meshRenderer[i].materials.Length > 1) {
                MeshMaterials.Add(i, meshRenderer[i].materials);
            } else {
                Material[] material = new Material[1];
                material[0] = meshRenderer[i].material;
                MeshMaterials.Add(i, material);
            }
        }
    }

    /// <summary>
    /// Started by name so that it runs once per enable; IsDie then waits until Start has finished.
    /// </summary>
    private void OnEnable() {
        StartCoroutine("IsDie");
    }
    
    #region 数据统计

    /// <summary>
    /// Activity1 bookkeeping on death: counts a kill when this root's name matches the condition's
    /// monster, and records a point entry for non-players that have a monsterId.
    /// </summary>
    private void DieDataStatistic() {
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Activity1 && MonoSingleton<ActivityCondition>.IsExist()) {
            if (MonoSingleton<UI_Mission>.IsExist() && MonoSingleton<ActivityCondition>.instance.IsKillStatistic() && GetRootGameObject().name == MonoSingleton<ActivityCondition>.instance.conditionModel.monsterName) {
                MonoSingleton<UI_Mission>.instance.AddActivityLevelKill(1);
            }

            if (MonoSingleton<UI_Mission>.IsExist() && MonoSingleton<ActivityCondition>.instance.IsPointStatistic() && !IsPlayer() && !string.IsNullOrEmpty(data.monsterId)) {
                MonoSingleton<UI_Mission>.instance.AddPointStatisticData(data.monsterId);
            }
        }
    }

    #endregion

    #region 掉落物品
    /// <summary>
    /// Broadcasts a death drop only in Level, Activity, Activity1 and Climb_Tower, and only when
    /// CoinsDieNumber is above 0.
    /// </summary>
    private void DropObject() {
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Level || MonoSingleton<GameControl>.instance.gameType == GameType.Activity || MonoSingleton<GameControl>.instance.gameType == GameType.Activity1 || MonoSingleton<GameControl>.instance.gameType == GameType.Climb_Tower) {
            if (CoinsDieNumber > 0) {
                DropObjectData dropObjectData = new DropObjectData();
                dropObjectData.EquipId = EquiptId;
                dropObjectData.CoinsValue = CoinsValue;
                dropObjectData.CoinsDieNumber = CoinsDieNumber;
                dropObjectData.CoinsHitNumber = CoinsHitNumber;
                dropObjectData.DropAI = this;
                dropObjectData.DropObject = CoinsObject;
                Messenger<DropObjectData>.Broadcast("DropCoins", dropObjectData);

                ///20150324
                if (MonoSingleton<GameControl>.instance.gameType == GameType.Climb_Tower && !IsPlayer() && !string.IsNullOrEmpty(climbGoodsType)) {
                    // In Climb_Tower, non-players with a goods type record their reward before it
                    // is added to the tallies below.
                    Tools.RecordClimbReward(this);

                    if (MonoSingleton<LevelManager>.instance.ClimbRewardData.ContainsKey(climbGoodsType)) {
                        // Tallies are stored as strings: an existing "3" plus a ClimbGoodsNumber
                        // of 2 becomes "5"; int.Parse throws if a stored value is not numeric.
                        MonoSingleton<LevelManager>.instance.ClimbRewardData[climbGoodsType] = (int.Parse(MonoSingleton<LevelManager>.instance.ClimbRewardData[climbGoodsType]) + ClimbGoodsNumber).ToString();
                    } else {
                        MonoSingleton<LevelManager>.instance.ClimbRewardData.Add(climbGoodsType, ClimbGoodsNumber.ToString());
                    }

                    //临时存储一份，避免最后展示UI时显示异常
                    if (MonoSingleton<LevelManager>.instance.TempClimbRewardData.ContainsKey(climbGoodsType)) {
                        MonoSingleton<LevelManager>.instance.TempClimbRewardData[climbGoodsType] = (int.Parse(MonoSingleton<LevelManager>.instance.TempClimbRewardData[climbGoodsType]) + ClimbGoodsNumber).ToString();
                    } else {
                        MonoSingleton<LevelManager>.instance.TempClimbRewardData.Add(climbGoodsType, ClimbGoodsNumber.ToString());
                    }
                }

                ///200150330挑战关卡掉落物品显示可能会出现问题，在播放动画的时候就可以击杀，结果就
                ///一次显示两个会掉落物品
                if (MonoSingleton<GameControl>.instance.gameType == GameType.Climb_Tower && !IsPlayer()) {
                    // Counted only inside the CoinsDieNumber check, so monsters that drop nothing
                    // on death do not raise KillMonsterNumber.
                    MonoSingleton<LevelManager>.instance.CurrentClimbRewards.KillMonsterNumber++;
                }

            }
        }

        // Hide, Guard and Run levels use per-monster drop lists instead, sent on the same
        // "DropCoins" message whenever a list is set.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Hide || MonoSingleton<GameControl>.instance.gameType == GameType.Guard || MonoSingleton<GameControl>.instance.gameType == GameType.Run) {
            //暗藏关卡掉落物品
            if (HideLevel_DropObjects != null) {
                DropObjectData dropObjectData = new DropObjectData();
                dropObjectData.HideLevel_DropObjects = HideLevel_DropObjects;
                dropObjectData.HideLevel_DropCoinInfor = HideLevel_DropCoinInfor;
                dropObjectData.HideLevel_DropEquipInfor = HideLevel_DropEquipInfor;
                dropObjectData.DropAI = this;
                Messenger<DropObjectData>.Broadcast("DropCoins", dropObjectData);
            }
        }
    }
    #endregion

    /// <summary>
    /// 英雄死亡的条件处理
    /// </summary>
    private void HeroNoDeadCondition() {
        // Each of the three names is a comma-separated list of root names, such as
        // "Player1,Player3"; if this root appears in a list, the matching ...Re flag is cleared.
        if (!string.IsNullOrEmpty(MonoSingleton<StarCondision>.instance.FFixHeroName)) {
            string[] strName = MonoSingleton<StarCondision>.instance.FFixHeroName.Split(',');
            for (int i = 0; i < strName.Length; i++) {
                if (GetRootGameObject().name == strName[i]) {
                    MonoSingleton<StarCondision>.instance.FFixHeroNameRe = false;
                }
            }
        }

        if (!string.IsNullOrEmpty(MonoSingleton<StarCondision>.instance.SFixHeroName)) {
            string[] strName = MonoSingleton<StarCondision>.instance.SFixHeroName.Split(',');
            for (int i = 0; i < strName.Length; i++) {
                if (GetRootGameObject().name == strName[i]) {
                    MonoSingleton<StarCondision>.instance.SFixHeroNameRe = false;
                }
            }
        }

        if (!string.IsNullOrEmpty(MonoSingleton<StarCondision>.instance.TFixHeroName)) {
            string[] strName = MonoSingleton<StarCondision>.instance.TFixHeroName.Split(',');
            for (int i = 0; i < strName.Length; i++) {
                if (GetRootGameObject().name == strName[i]) {
                    MonoSingleton<StarCondision>.instance.TFixHeroNameRe = false;
                }
            }
        }
    }

    /// <summary>
    /// 双方切换头像按钮的状态
    /// </summary>
    private void ChangeSummonSkillUI() {
        // Players match summon entries by root name, except in LightFight, where the hero's pos
        // value 1 to 3 rebuilds the name as "Player" + pos.
        if (IsPlayer()) {
			for (int i = 0; i < MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData.Count; i++) {
                if (MonoSingleton<GameControl>.instance.gameType != GameType.LightFight) {
                    if (MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData[i].PlayerName == GetRootGameObject().name) {
                        string flexFightPos = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(data.heroID, UserRolesKey.defpos);
                        // A defpos of "4" or "5" skips the kill broadcast, but ChangeSummonSkillUI
                        // is still sent for that entry.
                        if (flexFightPos != "4" && flexFightPos != "5") {
                            Messenger<int, bool>.Broadcast("PVPKillSummonSkillRoles", MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData[i].PlayerIndex, true);
                        }
                        Messenger<bool, int>.Broadcast("ChangeSummonSkillUI", true, i);
                    }
                } else {
                    // LightFight path: a pos other than "1", "2" or "3" matches no entry, so
                    // nothing is broadcast.
                    string HomePathPos = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(data.heroID, UserRolesKey.pos);
                    if(HomePathPos == "1" || HomePathPos == "2" || HomePathPos == "3") {
                        if(MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData[i].PlayerName == "Player" + HomePathPos) {
                            string flexFightPos = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(data.heroID, UserRolesKey.defpos);
                            if (flexFightPos != "4" && flexFightPos != "5") {
                                Messenger<int, bool>.Broadcast("PVPKillSummonSkillRoles", MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData[i].PlayerIndex, true);
                            }
                            Messenger<bool, int>.Broadcast("ChangeSummonSkillUI", true, i);
                        }
                    }
                }
            }
        } else {
			// Enemies read defpos from PvpUserRolesMgr and pass false, so UI listeners can tell
			// the two sides apart.
			for (int i = 0; i < MonoSingleton<InitPlayer>.instance.MonsterSummonSkillData.Count; i++) {
				if (MonoSingleton<InitPlayer>.instance.MonsterSummonSkillData[i].PlayerName == GetRootGameObject().name) {
                    string flexFightPos = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(data.heroID, UserRolesKey.defpos);
                    if (flexFightPos != "4" && flexFightPos != "5") {
                        Messenger<int, bool>.Broadcast("PVPKillSummonSkillRoles", MonoSingleton<InitPlayer>.instance.MonsterSummonSkillData[i].PlayerIndex, false);
                    }
					Messenger<bool, int>.Broadcast("ChangeSummonSkillUI", false, i);
				}
			}
		}  
    }

    #region 神界切磋

    /// <summary>
    /// 神界切磋结果处理
    /// </summary>
    private void GodPvp() {
        // New_Pvp only: counts deaths per side while any round flag is set, and ends the round
        // when a side's count equals that round's team size.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp) {
            if (IsPlayer()) {
                if (_aniCtrl.PositionCode >= 1 && _aniCtrl.PositionCode <= 3) {
                    //进入第一轮
                    if (MonoSingleton<LevelManager>.instance.IsGodPvpRound1 || MonoSingleton<LevelManager>.instance.IsGodPvpRound2 ||
                        MonoSingleton<LevelManager>.instance.IsGodPvpRound3) {
                        // Players outside positions 1 to 3 are not counted.
                        MonoSingleton<LevelManager>.instance.GodPvpPlayerDieNum++;
                    }
                    Debuger.Log(" initPlayer.RemainPlayerCount :" + MonoSingleton<InitPlayer>.instance.RemainPlayerCount);
                    Debuger.Log(" LevelManager.instance.GodPvpPlayerDieNum : " + MonoSingleton<LevelManager>.instance.GodPvpPlayerDieNum);
                    // WinRound + DefeatRound tells which round is running: 0 compares against team
                    // 1 and 1 against team 2. With 3 players in team 1, the third death ends the
                    // first round.
                    if (MonoSingleton<GameControl>.instance.WinRound + MonoSingleton<GameControl>.instance.DefeatRound == 0 && MonoSingleton<LevelManager>.instance.GodPvpPlayerDieNum == MonoSingleton<GameControl>.instance.godPvpPlayerTeam1.Count) {
                        MonoSingleton<LevelManager>.instance.IsGodPvpRoundOver = true;
                        MonoSingleton<LevelManager>.instance.IsGodPvpRoundStart = true;
                    }
                    if (MonoSingleton<GameControl>.instance.WinRound + MonoSingleton<GameControl>.instance.DefeatRound == 1 && MonoSingleton<LevelManager>.instance.GodPvpPlayerDieNum == MonoSingleton<GameControl>.instance.godPvpPlayerTeam2.Count) {
                        MonoSingleton<LevelManager>.instance.IsGodPvpRoundOver = true;
                        MonoSingleton<LevelManager>.instance.IsGodPvpRoundStart = true;
                    }
                }
            } else {
                // On the enemy side only roots whose names start with "Enemy" are counted.
                if (GetRootGameObject().name.StartsWith("Enemy")) {
                    //进入第一轮
                    if (MonoSingleton<LevelManager>.instance.IsGodPvpRound1 || MonoSingleton<LevelManager>.instance.IsGodPvpRound2 ||
                        MonoSingleton<LevelManager>.instance.IsGodPvpRound3) {
                        MonoSingleton<LevelManager>.instance.GodPvpEnemyDieNum++;
                    }
                    if (MonoSingleton<GameControl>.instance.WinRound + MonoSingleton<GameControl>.instance.DefeatRound == 0 && MonoSingleton<LevelManager>.instance.GodPvpEnemyDieNum == MonoSingleton<GameControl>.instance.godPvpEnemyTeam1.Count) {
                        MonoSingleton<LevelManager>.instance.IsGodPvpRoundOver = true;
                        MonoSingleton<LevelManager>.instance.IsGodPvpRoundStart = true;
                    }
                    if (MonoSingleton<GameControl>.instance.WinRound + MonoSingleton<GameControl>.instance.DefeatRound == 1 && MonoSingleton<LevelManager>.instance.GodPvpEnemyDieNum == MonoSingleton<GameControl>.instance.godPvpEnemyTeam2.Count) {
                        MonoSingleton<LevelManager>.instance.IsGodPvpRoundOver = true;
                        MonoSingleton<LevelManager>.instance.IsGodPvpRoundStart = true;
                    }
                }
            }
        }
    }

    #endregion

    #region 活动关卡2（循环战）

    /// <summary>
    /// 活动关卡2（循环战）
    /// </summary>
    private void Activity1() {
        // Only in the Activity1 game whose ActivityId matches this constant, and only for players.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Activity1 && IsPlayer() && MonoSingleton<GameControl>.instance.ActivityId == "80200") {
            // The dead hero's root is renamed to the slot after DieHeroPos before
            // CreateActivityHero uses it: DieHeroPos 0 gives "Player1".
            GetRootGameObject().name = "Player" + (MonoSingleton<InitPlayer>.instance.DieHeroPos + 1);
            Debuger.Log("重生下一个 : " + GetRootGameObject().name);

            MonoSingleton<LevelManager>.instance.CreateActivityHero(GetRootGameObject());
        }
    }

    #endregion

    #region 神魔切磋

    /// <summary>
    /// 在第1和4个玩家死亡后生成新的角色
    /// </summary>
    private IEnumerator MidasCreatPlayer() {
        // Midas modes only: players at positions 1 to 3 and roots named "Enemy..." each ask
        // LevelManager for a replacement at their root.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp) {
            if (IsPlayer()) {
                if (_aniCtrl.PositionCode >= 1 && _aniCtrl.PositionCode <= 3) {

                    // Positions 2 and 3 wait 0.06 s and 0.09 s first, so the three creations come
                    // in order 1, 2, 3.
                    if (_aniCtrl.PositionCode == 2) {
                        yield return new WaitForSeconds(0.06f);
                    }
                    if (_aniCtrl.PositionCode == 3) {
                        yield return new WaitForSeconds(0.09f);
                    }

                    MonoSingleton<LevelManager>.instance.CreatePlayer(GetRootGameObject());
                }
            } else {
                if (GetRootGameObject().name.StartsWith("Enemy")) {
                    MonoSingleton<LevelManager>.instance.CreatePlayer(GetRootGameObject());
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// 隐藏该角色
    /// </summary>
    private void HideModel() {
        // Hides the character without destroying it: removes talk bubble components, disables
        // every renderer and deactivates particle objects under the root.
        ControllerTalkPoPo[] poPos = GetRootGameObject().GetComponentsInChildren<ControllerTalkPoPo>();
        if (poPos != null) {
            foreach (ControllerTalkPoPo poPo in poPos) {
                Destroy(poPo);
            }
        }

        Renderer[] re = GetRootGameObject().GetComponentsInChildren<Renderer>();
        for (int i = 0; i < re.Length; i++) {
            if (re[i] != null) {
                re[i].enabled = false;
            }
        }

        ParticleSystem[] p = NguiUtils.GetComponentsInChildrenAs<ParticleSystem>(GetRootGameObject());
        for (int i = 0; i < p.Length; i++) {
            if (p[i] != null) {
                p[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 禁用该角色一些脚本
    /// </summary>
    private void DisableComponent() {
        // Hides the HUD text and disables the skill manager, animation controller and this AI,
        // which stops their Update calls.
        _damageText.hudText.transform.parent.gameObject.SetActive(false);
        _skillManager.enabled = false;
        _aniCtrl.enabled = false;
        // IsDie keeps running after this, because disabling a MonoBehaviour does not stop its
        // coroutines.
        this.enabled = false;

        // The AI is removed from LevelManager's monster list only while the root is still active
        // in the hierarchy.
        if (transform.parent.gameObject.activeInHierarchy) {
            MonoSingleton<LevelManager>.instance.RemoveMonsterAI(this);
        }
    }

    /// <summary>
    /// Death sequence. It waits for Start and then for hp to reach 0, locks the die state, runs
    /// every one-shot death handler, waits for the death animation, sinks non-players, and finally
    /// hides and disables the character.
    /// </summary>
    private IEnumerator IsDie() {
        #region 死亡处理
        // Before Start finishes, hp may still be 0, which would otherwise count as a death.
        while (!hasStart) {
            yield return null;
        }
        // Polled every frame. Fake deaths hold hp at 1, so they never get past this loop.
        while (status.hp > 0)
        {
            yield return null;
        }

        // The Dead passive fires before the state switch so the skill manager still acts as a
        // living AI.
        if (_skillManager != null) {
            _skillManager.CheckPassiveTriggerSkill(PassiveTriggerType.Dead,0);
        }

        // After this, SetState ignores all other states.
        SetState(dieState);
        Messenger<GameObject>.Broadcast("RoleDie", GetRootGameObject());
        // Players only broadcast their death. Non-players either wait out DeadTriggerAnimName or
        // play "die", unless a landification death effect is set.
        if (IsPlayer()) {
            Messenger<AI>.Broadcast("PlayerDie", this);
        } else if (!string.IsNullOrEmpty(DeadTriggerAnimName)) {
            while (_aniCtrl.IsPlaying(DeadTriggerAnimName)) {
                yield return null;
            }
            DeadTriggerAnimName = string.Empty;
        } else if (string.IsNullOrEmpty(LandificationDieEffectName)) {
            _aniCtrl.Play("die", false, true);
        }

        // One-shot handlers run in this order on every death; each one checks game mode and side
        // itself and returns early when it does not apply.
        DieDataStatistic();
        DropObject();
        HeroNoDeadCondition();
        ChangeSummonSkillUI();
        OnDead();
        Activity1();
        // Both respawn routines are coroutines, so their delays do not hold up the rest of this
        // sequence.
        StartCoroutine(MidasCreatPlayer());
        StartCoroutine(AssistHeroBorn());
        GodPvp();

        // Suicides skip the wait; other deaths continue only after "die" stops playing, or at once
        // if it never played.
        if (!isSuicide) {
            while (_aniCtrl._animation.IsPlaying("die")) {
                yield return null;
            }
        }

        // Non-player deaths tell dependent towers that their front tower has fallen.
        if (!IsPlayer()) {
            Messenger<AI>.Broadcast("StartOnFrontTower", this);
        }

        //add 为了解决没有死亡动画的角色也被下沉掉的问题。
        if (IsDeadWithoutAnimation()) {
            // Deaths that use an effect instead of an animation stay visible for 3 s and are not
            // sunk.
            yield return new WaitForSeconds(3f);
        } else if (!IsPlayer() || _aniCtrl == null || _aniCtrl.PositionCode > 3) {            
            if (!isSuicide && isSinkWhenDie && string.IsNullOrEmpty(LandificationDieEffectName)) {                
                // After 1 s in place, the root moves down 1 unit per second for one more second,
                // so it ends about 1 unit lower.
                yield return new WaitForSeconds(1f);
                //保持1秒下沉直到不可见
                float beginTime = Time.time;
                while (Time.time - beginTime < 1) {
                    GetRootGameObject().transform.Translate(Vector3.down * 1 * Time.deltaTime);
                    yield return null;
                }
            }
		}
		#endregion
        // Runs on every path, even after the 3 s wait or the sink.
        HideModel();  
        DisableComponent();
    }

    #region 第二段 第三段 角色出生

    /// <summary>
    /// Assist PVE respawn for players at positions 1 to 3 while at least one reserve remains. It
    /// reads the length of the "die" clip first, so a missing "die" clip stops it here.
    /// </summary>
    private IEnumerator AssistHeroBorn() {
        float dieAnimationTime = _aniCtrl._animation["die"].length;
        if (Tools.IsAssistPve()) {
            // Waits for the death animation plus a stagger of 0, 0.06 or 0.09 s by position, so
            // the replacements appear in order 1, 2, 3.
            if (IsPlayer() && _aniCtrl.PositionCode >= 1 && _aniCtrl.PositionCode <= 3 && MonoSingleton<InitPlayer>.instance.RemainPlayerCount >= 1) {
                if (_aniCtrl.PositionCode == 1) {
                    yield return new WaitForSeconds(dieAnimationTime);
                }

                if (_aniCtrl.PositionCode == 2) {
                    yield return new WaitForSeconds(0.06f + dieAnimationTime);
                }

                if (_aniCtrl.PositionCode == 3) {
                    yield return new WaitForSeconds(0.09f + dieAnimationTime);
                }

                // The replacement is created where this root stands, and ChangePosition is told
                // which AI died.
                MonoSingleton<LevelManager>.instance.CreatePlayerPosition = GetRootGameObject();
                MonoSingleton<LevelManager>.instance.CreatePlayer(GetRootGameObject());
                MonoSingleton<ChangePosition>.instance.OnPlayerDead(this);
            }
		}
	}

    #endregion

    #region ControllerShowCheckArea

    /// <summary>
    /// Adds the area display once and clears IsShowCheckAreaEffect so that a later Start does not
    /// add a second one.
    /// </summary>
    private void ControllerShowCheckArea() {
        GetRootGameObject().AddComponent<ControllerShowCheckArea>();
        ControllerShowCheckArea controllerShowCheckArea = GetRootGameObject().GetComponent<ControllerShowCheckArea>();
        controllerShowCheckArea.CurrentAI = this;
        IsShowCheckAreaEffect = false;
    }

    #endregion

    #region 去除2D血条
    /// <summary>
    /// 去除2D血条
    /// </summary>

    private void OnDead() {
        // The bar is hidden on every death, even when the kill does not count.
        if (null != _hpBar) {
            NGUITools.SetActive(_hpBar.uiSlider.transform.parent.gameObject, false);
        }
        // Deaths that do not count skip all of the condition bookkeeping below.
        if (!IsPlayerKill) {
            return;
        }

        //杀死指定的怪物的处理条件
        if (starCondision.conditionTypeModels != null && starCondision.conditionTypeModels.Length > 0) {
            // Each kill condition whose monster name matches the root name raises the counter of
            // its task position; one death can raise several counters if several conditions match.
            ConditionTypeModel[] condis = starCondision.conditionTypeModels;
            for (int i = 0; i < condis.Length; i++) {
                if (condis[i].IsKillNumberMonster && condis[i].IsKillNumberMonsterName == GetRootGameObject().name) {
                    //第一威望位置完成的情况
                    if (condis[i].IsKillNumberMonsterTaskPosition == TaskPositionModel.FirstPositon) {
                        starCondision.FirstKillMonsterNumber++;
                    }

                    if (condis[i].IsKillNumberMonsterTaskPosition == TaskPositionModel.SecondPosition) {
                        starCondision.SecondKillMonsterNumber++;
                    }

                    if (condis[i].IsKillNumberMonsterTaskPosition == TaskPositionModel.ThirdPositon) {
                        starCondision.ThirdKillMonsterNumber++;
                    }
                }
            }
            // The array is written back after the loop.
            starCondision.conditionTypeModels = condis;
        }

        //游戏胜利条件需要击杀一定量的怪物
        if (!string.IsNullOrEmpty(starCondision.IsGameVictoryMonsterName) && GetRootGameObject().name == starCondision.IsGameVictoryMonsterName) {
            // Counts down the number of named monsters still needed for victory.
            starCondision.IsGameVictoryMonsterNumber--;
        }

        // Every kill entry with this root's name loses one from its remaining count.
        KillPlayerModel[] kills = MonoSingleton<LevelManager>.instance.killPlayerModels;
        if (kills != null) {
            for (int i = 0; i < kills.Length; i++) {
                if (kills[i].PlayerName == GetRootGameObject().name) {
                    kills[i].PlayerNumber--;
                }
            }
        }
        MonoSingleton<LevelManager>.instance.killPlayerModels = kills;

        //控制传送门消失的
        ControllerTransforDoor controllerTransforDoor = MonoSingleton<ControllerTransforDoor>.instance;
        // Portal counts go to the current map area if areas exist, otherwise to the single
        // portal's own list.
        MonsterModers[] moner = null;
        int moneIndex = 0;

        InScenceAreaList[] mapArea = MonoSingleton<LevelManager>.instance.MapAreas;
        if (mapArea != null && mapArea.Length > 0) {
            string scenceName = MonoSingleton<LevelManager>.instance.CurrentMapArea;
            // If several areas share the current scene name, the last one wins, because moneIndex
            // is overwritten each time.
            for (int i = 0; i < mapArea.Length; i++) {
                if (mapArea[i].ScenceName == scenceName) {
                    moner = mapArea[i].MonsterLists;
                    moneIndex = i;
                }
            }
            // Only entries with a non-empty name equal to the root name are incremented; the area
            // array is then written back to LevelManager.
            if (moner != null) {
                for (int i = 0; i < moner.Length; i++) {
                    if (!string.IsNullOrEmpty(moner[i].MonsterName) && moner[i].MonsterName == GetRootGameObject().name) {
                        moner[i].ChangeMonserNumber++;
                    }
                }
                mapArea[moneIndex].MonsterLists = moner;
                MonoSingleton<LevelManager>.instance.MapAreas = mapArea;
            }
        } else {
            // Fallback when no map areas are set up; without a portal list nothing is recorded.
            if (controllerTransforDoor != null && controllerTransforDoor.MonsterLists != null) {
                for (int i = 0; i < controllerTransforDoor.MonsterLists.Length; i++) {
                    if (!string.IsNullOrEmpty(controllerTransforDoor.MonsterLists[i].MonsterName) && controllerTransforDoor.MonsterLists[i].MonsterName == GetRootGameObject().name) {
                        controllerTransforDoor.MonsterLists[i].ChangeMonserNumber++;
                    }
                }
            }
        }
    }

    #endregion

    #region 10011 277 10015 373 446 10017 10025 529 10034 10047  污染值

    /// <summary>
    /// Registers one buff value under its type and id, attaches its effect object, then recomputes
    /// that stat from the base snapshot. An id must be unique within its type while active, since
    /// Dictionary.Add throws on a repeat.
    /// </summary>
    public void AddGainValue(NGainBuffType gainBuffType, GainValueStruction gainValueStruction, GameObject cgo) {
        if (gainBuffType == NGainBuffType.spe) {
            // Adding any speed buff turns off the out-of-range speed boost so it cannot overwrite
            // the buffed speed.
            isCanSpeedAdvance = false;
        }
        if (data.GainBuffValues.ContainsKey(gainBuffType)) {
            data.GainBuffValues[gainBuffType].Add(gainValueStruction.IDs, gainValueStruction.GainValue);
        } else {
            Dictionary<string, float> gainBuffValue = new Dictionary<string, float>();
            gainBuffValue.Add(gainValueStruction.IDs, gainValueStruction.GainValue);
            data.GainBuffValues.Add(gainBuffType, gainBuffValue);
        }

        ///20150303　add 增益减益特效处理  
        GainBuffEffectData gbed = new GainBuffEffectData();
        // The effect entry is matched to its buff by Gid when GetGainValue chooses which effects
        // emit and when RemoveGainValue drops it.
        gbed.gainBuffType = gainBuffType;
        gbed.Gid = gainValueStruction.IDs;
        gbed.EffectGo = cgo;
        gbedList.Add(gbed);

        // Recomputes only this type; other stats keep their current values.
        UpdateGainValuesNew(gainBuffType);
    }

    /// <summary>
    /// Undoes AddGainValue for one id: removes the value, drops an empty type entry, removes the
    /// matching effect entry and recomputes the stat.
    /// </summary>
    public void RemoveGainValue(NGainBuffType gainBuffType, GainValueStruction gainValueStruction) {
        if (gainBuffType == NGainBuffType.spe) {
            isCanSpeedAdvance = true;
        }

        // Unknown type or id is ignored here, but the stat is still recomputed below.
        if (data.GainBuffValues.ContainsKey(gainBuffType) && data.GainBuffValues[gainBuffType].ContainsKey(gainValueStruction.IDs)) {
            data.GainBuffValues[gainBuffType].Remove(gainValueStruction.IDs);
            // Removing the empty dictionary makes GetGainValue return the neutral value for this
            // type.
            if (data.GainBuffValues[gainBuffType].Count == 0) {
                data.GainBuffValues.Remove(gainBuffType);
            }
        }

        // Only the last effect entry with this Gid is removed; earlier entries with the same Gid
        // stay.
        int needRemoveIndex = -1;
        for (int i = 0; i < gbedList.Count; i++) {
            if (gbedList[i].Gid == gainValueStruction.IDs) {
                needRemoveIndex = i;
            }
        }

        if (needRemoveIndex != -1 && gbedList.Count > needRemoveIndex) {
            gbedList.RemoveAt(needRemoveIndex);
        }

        // With no values left, the stat returns to its snapshot value: Const times 1 or Const plus
        // 0.
        UpdateGainValuesNew(gainBuffType);
    }

    /// <summary>
    /// Rebuilds one stat from its snapshot and the combined buff value. Types that PropertyMgr
    /// marks as additive use Const + value; the others use Const * value. Example: ConstAttBase 200
    /// with multiplicative buffs 1.3 and 0.8 gives 200 × 1.04 = 208.
    /// </summary>
    private void UpdateGainValuesNew(NGainBuffType gainBuffType) {
        float value = GetGainValue(gainBuffType);
        if (gainBuffType == NGainBuffType.attBase) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)){          
                data.attBase = aIPropertyModel.ConstAttBase*value;
            }else {
                data.attBase = aIPropertyModel.ConstAttBase+value;
            }
        } else if (gainBuffType == NGainBuffType.attSpe) {          
            // Attack delay moves inversely with attack speed. A multiplicative value of 1.25 with
            // ConstatkDelay 1.0 gives delay 0.8; the additive form scales the delay by ConstAttSpe
            // / attSpe, so 1.0 + 0.25 also gives 0.8.
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)){
                data.attSpe = aIPropertyModel.ConstAttSpe * value;
                data.atkDelay = aIPropertyModel.ConstatkDelay*(1 / value);
            }else {
                data.attSpe = aIPropertyModel.ConstAttSpe+value;
                data.atkDelay = aIPropertyModel.ConstatkDelay*(aIPropertyModel.ConstAttSpe /data.attSpe);
            }

            // Speed-related stats refresh animation playback speed right away.
            if (_aniCtrl != null) {
                _aniCtrl.UpdateAnimationSpeed();
            }
        } else if (gainBuffType == NGainBuffType.breakArm) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)){      
                data.breakArm = aIPropertyModel.ConstBreakArm * value;
            }else {
                data.breakArm = aIPropertyModel.ConstBreakArm + value;
            }
        } else if (gainBuffType == NGainBuffType.cri) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)){      
                data.cri = aIPropertyModel.ConstCri * value;
            }else {
                data.cri = aIPropertyModel.ConstCri + value;
            }
        } else if (gainBuffType == NGainBuffType.cureAdd) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)){           
                data.cureAdd = aIPropertyModel.ConstCureAdd * value;
            }else {
                data.cureAdd = aIPropertyModel.ConstCureAdd + value;
            }
        } else if (gainBuffType == NGainBuffType.defBase) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)){           
                data.defBase = aIPropertyModel.ConstDefBase * value;
            }else {
                data.defBase = aIPropertyModel.ConstDefBase + value;
            }
        } else if (gainBuffType == NGainBuffType.wisBase) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)){             
                data.wisBase = aIPropertyModel.ConstWisBase * value;
            }else{
                data.wisBase = aIPropertyModel.ConstWisBase + value;
            }
        } else if (gainBuffType == NGainBuffType.evaBase) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)){             
                data.evaBase = aIPropertyModel.ConstEvaBase * value;
            }else {
                data.evaBase = aIPropertyModel.ConstEvaBase + value;
            }
        }else if (gainBuffType == NGainBuffType.harmReduce) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)){             
                data.harmReduce = aIPropertyModel.ConstHarmReduce * value;
            }else {
                data.harmReduce = aIPropertyModel.ConstHarmReduce + value;
            }
        }else if (gainBuffType == NGainBuffType.magicStr) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)){             
                data.magicStr = aIPropertyModel.ConstMagicStr * value;
            }else {
                data.magicStr = aIPropertyModel.ConstMagicStr + value;
            }
        }else if (gainBuffType == NGainBuffType.spe) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)){            
                data.spe = aIPropertyModel.ConstSpe * value;
            }else {
                data.spe = aIPropertyModel.ConstSpe + value;
            }

            if (_aniCtrl != null) {
                _aniCtrl.UpdateAnimationSpeed();
            }
        }else if (gainBuffType == NGainBuffType.suckBlood) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)){           
                data.suckBlood = aIPropertyModel.ConstSuckBlood * value;
            } else {
                data.suckBlood = aIPropertyModel.ConstSuckBlood + value;
            }
        }
        else if (gainBuffType == NGainBuffType.hpBase) {
            // hpBase changes MaxHp, starting from the pre-talent ConstHpBase, and does not touch
            // status.maxhp.
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                MaxHp = (int)(aIPropertyModel.ConstHpBase * value);
            } else {
                MaxHp = (int)(aIPropertyModel.ConstHpBase + value);
            }
        } else if (gainBuffType == NGainBuffType.defCri) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.defCri = aIPropertyModel.ConstDefCri * value;
            } else {
                data.defCri = aIPropertyModel.ConstDefCri + value;
            }
        } else if (gainBuffType == NGainBuffType.criProp) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.criProp = aIPropertyModel.ConstCriProp * value;
            } else {
                data.criProp = aIPropertyModel.ConstCriProp + value;
            }
        } else if (gainBuffType == NGainBuffType.defcriProp) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.defcriProp = aIPropertyModel.ConstDefcriProp * value;
            } else {
                data.defcriProp = aIPropertyModel.ConstDefcriProp + value;
            }
        } else if (gainBuffType == NGainBuffType.criHurtAdd) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.criHurtAdd = aIPropertyModel.ConstCriHurtAdd * value;
            } else {
                data.criHurtAdd = aIPropertyModel.ConstCriHurtAdd + value;
            }
        } else if (gainBuffType == NGainBuffType.penetrate) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.penetrate = aIPropertyModel.ConstPenetrate * value;
            } else {
                data.penetrate = aIPropertyModel.ConstPenetrate + value;
            }
        } else if (gainBuffType == NGainBuffType.breakArmProp) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.breakArmProp = aIPropertyModel.ConstBreakArmProp * value;
            } else {
                data.breakArmProp = aIPropertyModel.ConstBreakArmProp + value;
            }
        } else if (gainBuffType == NGainBuffType.penetrateProp) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.penetrateProp = aIPropertyModel.ConstPenetrateProp * value;
            } else {
                data.penetrateProp = aIPropertyModel.ConstPenetrateProp + value;
            }
        } else if (gainBuffType == NGainBuffType.hit) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.hit = aIPropertyModel.ConstHit * value;
            } else {
                data.hit = aIPropertyModel.ConstHit + value;
            }
        } else if (gainBuffType == NGainBuffType.hitProp) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.hitProp = aIPropertyModel.ConstHitProp * value;
            } else {
                data.hitProp = aIPropertyModel.ConstHitProp + value;
            }
        } else if (gainBuffType == NGainBuffType.evaBaseProp) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.evaBaseProp = aIPropertyModel.ConstEvaBaseProp * value;
            } else {
                data.evaBaseProp = aIPropertyModel.ConstEvaBaseProp + value;
            }
        } else if (gainBuffType == NGainBuffType.harmReduceProp) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.harmReduceProp = aIPropertyModel.ConstHarmReduceProp * value;
            } else {
                data.harmReduceProp = aIPropertyModel.ConstHarmReduceProp + value;
            }
        } else if (gainBuffType == NGainBuffType.cureAddtion) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.cureAddtion = aIPropertyModel.ConstCureAddtion * value;
            } else {
                data.cureAddtion = aIPropertyModel.ConstCureAddtion + value;
            }
        } else if (gainBuffType == NGainBuffType.attSpeProp) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.attSpeProp = aIPropertyModel.ConstAttSpeProp * value;
            } else {
                data.attSpeProp = aIPropertyModel.ConstAttSpeProp + value;
            }
            if (_aniCtrl != null) {
                _aniCtrl.UpdateAnimationSpeed();
            }
        } else if (gainBuffType == NGainBuffType.suckBloodProp) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.suckBloodProp = aIPropertyModel.ConstSuckBloodProp * value;
            } else {
                data.suckBloodProp = aIPropertyModel.ConstSuckBloodProp + value;
            }
        } else if (gainBuffType == NGainBuffType.redControllTime) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.redControllTime = aIPropertyModel.ConstRedControllTime * value;
            } else {
                data.redControllTime = aIPropertyModel.ConstRedControllTime + value;
            }
        } else if (gainBuffType == NGainBuffType.redControllProp) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.redControllProp = aIPropertyModel.ConstRedControllProp * value;
            } else {
                data.redControllProp = aIPropertyModel.ConstRedControllProp + value;
            }
        }else if (gainBuffType == NGainBuffType.cureEffectAdd) {
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                data.cureEffectAdd = aIPropertyModel.ConstCureEffectAdd*value;
            } else {
                data.cureEffectAdd = aIPropertyModel.ConstCureEffectAdd + value;
            }
        }
    }

    /// <summary>
    /// Combines all values of one buff type into one number: only the strongest debuff and the
    /// strongest buff count, so same-direction buffs do not stack. With no values it returns the
    /// neutral 1 (multiplicative) or 0 (additive).
    /// </summary>
    public float GetGainValue(NGainBuffType gainBuffType) {
        if (!data.GainBuffValues.ContainsKey(gainBuffType)) {
            if (DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)){
                return 0;
            }else {
                return 1;   
            }
        }

        Dictionary<string, float> arr = data.GainBuffValues[gainBuffType];
        if (arr.Count == 0) {
            if (DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)){
                return 0;
            }else {
                return 1;   
            }
        }

        // Sentinels mark "none found"; they are replaced by neutral values before the result is
        // built.
        float maxValve = float.MinValue;
        float minValve = float.MaxValue;
        string minKey = string.Empty;
        string maxKey = string.Empty;
        foreach (KeyValuePair<string, float> kv in arr) {
            // Multiplicative values at or below 1 are debuffs and the lowest wins; values above 1
            // are buffs and the highest wins. Example: {1.2, 1.5, 0.9, 0.7} keeps 1.5 and 0.7.
            if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)) {
                if (kv.Value <= 1 && kv.Value < minValve) {
                    minValve = kv.Value;
                    minKey = kv.Key;
                }

                if (kv.Value > 1 && kv.Value > maxValve) {
                    maxValve = kv.Value;
                    maxKey = kv.Key;
                }
            } else {
                // Additive values split at 0 instead: {10, 30, -5} keeps 30 and -5.
                if (kv.Value <= 0 && kv.Value < minValve) {
                    minValve = kv.Value;
                    minKey = kv.Key;
                }

                if (kv.Value > 0 && kv.Value > maxValve) {
                    maxValve = kv.Value;
                    maxKey = kv.Key;
                }
            }
        }

        // Effect entries whose Gid matches the chosen min or max key emit particles; every other
        // entry in the list is switched off.
        for (int i = 0; i < gbedList.Count; i++) {
            if ((!string.IsNullOrEmpty(minKey) && gbedList[i].Gid == minKey) || (!string.IsNullOrEmpty(maxKey) && gbedList[i].Gid == maxKey)) {
                if (gbedList[i].EffectGo) {
                    ParticleSystem[] p = gbedList[i].EffectGo.GetComponentsInChildren<ParticleSystem>();
                    for (int j = 0; j < p.Length; j++) {
                        p[j].enableEmission = true;
                    }
                }
            } else {
                if (gbedList[i].EffectGo) {
                    ParticleSystem[] p = gbedList[i].EffectGo.GetComponentsInChildren<ParticleSystem>();
                    for (int j = 0; j < p.Length; j++) {
                        p[j].enableEmission = false;
                    }
                }
            }
        }
        // A missing side becomes neutral: only a 1.5 buff gives 1.5 × 1.
        if (!DataSingleton<PropertyMgr>.instance.IsAdd(gainBuffType)){
            if (maxValve == float.MinValue) {
                maxValve = 1;
            }

            if (minValve == float.MaxValue) {
                minValve = 1;
            }

            // Multiplicative result: the example above gives 1.5 × 0.7 = 1.05.
            return maxValve * minValve;
        }else {
            if (maxValve == float.MinValue) {
                maxValve = 0;
            }

            if (minValve == float.MaxValue) {
                minValve = 0;
            }

            // Additive result: 30 + (-5) = 25.
            return maxValve + minValve;   
        }
    }

    #endregion

    #region 通过Data数据创建默认的AI组件的数值

    /// <summary>
    /// Resolves the final monsterId (boss override, then lord mode override) before loading its
    /// attributes; only a non-empty id loads attributes.
    /// </summary>
    private void CreateMonster() {
        SetBoss();
        SetLordMonster();

        if (!string.IsNullOrEmpty(data.monsterId)) {
            MonsterCreator.SetMonsterAttr(this, data.monsterId);
        }
    }

    /// <summary>
    /// 根据不圆的模式设置BOSS的定义
    /// </summary>
    private void SetBoss() {
        // Only a root named "monster_boss" is overridden: the id comes from the mode's own table,
        // and other modes keep data.monsterId.
        if (GetRootGameObject().name == "monster_boss") {
            string gameTypeBossMonsterId = string.Empty;
            switch (MonoSingleton<GameControl>.instance.gameType) {
                case GameType.Midas_Pve:
                    gameTypeBossMonsterId = DataSingleton<UserMidasMgr>.instance.GetValue(UserMidasKey.boss.ToString());
                    break;
                case GameType.Monster_Hunting:
                    gameTypeBossMonsterId = DataSingleton<UserHuntMgr>.instance.GetValue(UserHuntKey.bossId.ToString());
                    break;
                case GameType.WorldBoss:
                    gameTypeBossMonsterId = MonoSingleton<GameControl>.instance.WorldBoss_MonsterId;
                    break;
                case GameType.GuildBoss:
                    string cid = DataSingleton<Guild_fbMgr>.instance.GetValue(Guild_fbKey.cid);
                    gameTypeBossMonsterId = DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(cid, TypeGuildfbKey.bossId.ToString());
                    break;
                default:
                    gameTypeBossMonsterId = data.monsterId;
                    break;
            }

            // An empty result keeps the old id and logs an error.
            if (!string.IsNullOrEmpty(gameTypeBossMonsterId)) {
                data.monsterId = gameTypeBossMonsterId;
            } else {
                Debuger.LogError("Guild Boss does not has MonsterID");
            }
        }
    }

    /// <summary>
    /// 设置领主模式的怪物定义
    /// </summary>
    private void SetLordMonster() {
        // Lord_Pve replaces ids for buildings, and for player and non-player armies, using the
        // guild level.
        string playerName = GetRootGameObject().name;
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve) {
            int guildLevel = 0;
            string monsterName = string.Empty;
            // Buildings use the opponent guild level. The crystal's column name is
            // "crystalMonsterID" plus the contest type read from the table.
            if (playerName == "build_main" || playerName == "build_guard") {                   
                guildLevel = MonoSingleton<GameControl>.instance.Lord_GuildLevel;
                if (playerName == "build_main") {
                    string CrystalType = DataSingleton<CastellanContestMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.LordID, CastellanContestKey.type.ToString());
                    monsterName = DataSingleton<TypeGuildMgr>.instance._GetValueByPropertyName(guildLevel.ToString(), "crystalMonsterID" + CrystalType);
                }

                if (playerName == "build_guard") {
                    monsterName = DataSingleton<TypeGuildMgr>.instance._GetValueByPropertyName(guildLevel.ToString(), TypeGuildKey.towerMonsterID.ToString());
                }

                // An empty table value leaves the id unchanged.
                if (!string.IsNullOrEmpty(monsterName)) {
                    data.monsterId = monsterName;
                }
            } else {
                // Only before AddComponents has run, while _skillManager is still null; a guild
                // level of 0 is treated as 1.
                if (IsPlayer() && data.IsCreateHero && _skillManager == null) {
                    if (MonoSingleton<GameControl>.instance.Lord_MyGuildLevel != 0) {
                        guildLevel = MonoSingleton<GameControl>.instance.Lord_MyGuildLevel;
                    } else {
                        guildLevel = 1;
                    }

                    string monsterId = data.monsterId;
                    // The last digit of the current id picks a comma-separated entry: an id ending
                    // in 2 with "a,b,c" becomes "b". A digit of 0 or beyond the list length
                    // throws.
                    int playerIndex = int.Parse(monsterId.Substring(monsterId.Length - 1, 1));
                    monsterName = DataSingleton<TypeGuildMgr>.instance._GetValueByPropertyName(guildLevel.ToString(), TypeGuildKey.PArmyMonsterID.ToString());
                    data.monsterId = monsterName.Split(',')[playerIndex - 1];
                }

                // Enemy armies use the same last-digit indexing into the MArmyMonsterID list.
                if (!IsPlayer() && _skillManager == null) {
                    guildLevel = MonoSingleton<GameControl>.instance.Lord_GuildLevel;
                    if (guildLevel == 0) {
                        guildLevel = 1;
                    }

                    string monsterId = data.monsterId;
                    int GuardIndex = int.Parse(monsterId.Substring(monsterId.Length - 1, 1));
                    monsterName = DataSingleton<TypeGuildMgr>.instance._GetValueByPropertyName(guildLevel.ToString(), TypeGuildKey.MArmyMonsterID.ToString());
                    data.monsterId = monsterName.Split(',')[GuardIndex - 1];
                }
            }
        }

        // Teach_Guild replaces the id of build_main with a fixed id.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild && playerName == "build_main") {
            data.monsterId = "800000";
        }
    }

    #endregion

    #region 为UIController或者Ai添加需要的组件以及为AI的某些组件添加需要的信息

    /// <summary>
    /// Optionally builds the body from a model prefab, then caches the components it needs from the
    /// root hierarchy and calls their AwakeByAI hooks.
    /// </summary>
    public void AddComponents() {
        #region 为怪动态统一创建guardian模型

        if (!string.IsNullOrEmpty(AIModelName)) {
            // A SkillManager already in the hierarchy means the body exists, so no second copy is
            // built.
            if (_skillManager == null) {
                AIModelPrefab = MonoSingleton<ResourceManager>.instance.Load("AIModel/" + AIModelName, typeof(GameObject), false, false) as GameObject;
                GameObject modelAIInstance = Instantiate(AIModelPrefab) as GameObject;
                MonoSingleton<AssetBundleLoadMgr>.instance.Unload("AIModel/" + AIModelName);

                int aiModelChildCount = modelAIInstance.transform.childCount;
                // Iterates backwards because reparenting a child removes it from this transform
                // and shifts the indexes of the later children.
                for (int i = aiModelChildCount - 1; i >= 0; --i) {
                    Transform aiModelTransform = modelAIInstance.transform.GetChild(i).transform;

                    // Each child is moved to the root's origin; only the child holding the
                    // AnimationController also has its rotation reset.
                    aiModelTransform.parent = GetRootGameObject().transform;
                    aiModelTransform.localPosition = Vector3.zero;

                    if (aiModelTransform.GetComponent<AnimationController>() != null) {
                        aiModelTransform.localRotation = Quaternion.identity;
                    }
                }
                // The emptied instance shell is destroyed; its children now live under the root.
                Destroy(modelAIInstance);
            }
        }
        #endregion

        // Searches the root with GetComponentInChildren, so the first match anywhere in the
        // character is used.
        _skillManager = GetRootGameObject().GetComponentInChildren<SkillManager>();
        _aniCtrl = GetRootGameObject().GetComponentInChildren<AnimationController>();
        _audioSource = GetRootGameObject().GetComponentInChildren<AudioSource>();
        _SoundController = GetRootGameObject().GetComponentInChildren<SoundController>();
        if (_SoundController != null)
        {
            _SoundController.ai_ = this;
        }
        _navAgent = GetRootGameObject().GetComponent<NavMeshAgent>();
        status = GetComponent<CharacterStatus>();        

        // AwakeByAI receives this AI so the controllers can reach it before their own setup.
        if (_aniCtrl) {
            _aniCtrl.AwakeByAI(this);
        }

        if (_skillManager) {
            _skillManager.AwakeByAI(this);
        }

        // Teach_Guild non-players get a PositionCode outside 1 to 3, so every "positions 1 to 3"
        // branch skips them.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild && !IsPlayer()) {
            _aniCtrl.PositionCode = 20;
        }

        DealWithMagicPower();
    }

    /// <summary>
    /// In PVE, non-player ids containing either substring never drop magic power in AfterReduceHP.
    /// </summary>
    private void DealWithMagicPower() {
        if (Tools.IsPVE() && !IsPlayer()) {
            if (data.monsterId.Contains("xunluId") || data.monsterId.Contains("buxunluId")) {
                IsShowMagicPower = false;
            }
        }
    }

    #endregion

    #region InitStates 初始化状态机

    /// <summary>
    /// Builds the state objects from data script names, initialises each one that exists, and then
    /// applies data.scale to the root and its colliders.
    /// </summary>
    protected virtual void InitStates() {
        // A "Targeted" child already present is reused; otherwise it is instantiated from the
        // AI/Targeted_AI prefab and placed at the local origin with unit scale.
        if (data.targetedScript.Length > 0) {
            Transform tmpTransform = transform.Find("Targeted");
            if (tmpTransform == null) {
                GameObject prefab = MonoSingleton<ResourceManager>.instance.Load("AI/Targeted_AI", typeof(GameObject), false, false) as GameObject;
                GameObject tmpGameObject = Instantiate(prefab) as GameObject;
                MonoSingleton<AssetBundleLoadMgr>.instance.Unload("AI/Targeted_AI");
                tmpGameObject.name = "Targeted";
                tmpTransform = tmpGameObject.transform;
                tmpTransform.parent = transform;
                tmpTransform.localPosition = Vector3.zero;
                tmpTransform.localScale = Vector3.one;
                tmpTransform.localRotation = Quaternion.identity;
            }
            // targetedState is set only when the child has an AIFSM; otherwise it stays null.
            targetedState = tmpTransform.GetComponent<AIFSM>();
        }        

        // An empty script name leaves that state null, so GotoHitState falls back to the "hit01"
        // animation.
        if (data.hitScript.Length > 0) {
            hitState        = CreateState("Hit"     , data.hitScript);
        }

        if (data.dieScript.Length > 0) {
            dieState        = CreateState("Die"     , data.dieScript);
        }

        // Init runs on every state that exists, including ones reused from an earlier call.
        if (null != idleState) {
            idleState.Init();
        }
        if (null != targetedState) {
            targetedState.Init();
        }
        if (null != hitState) {
            hitState.Init();
        }
        if (null != dieState) {
            dieState.Init();
        }

        // A scale of 2 doubles the root's size, so the agent and controller sizes are divided by 2
        // to keep their world size as authored.
        if (data.scale != 1) {
            GetRootGameObject().transform.localScale = new Vector3(data.scale, data.scale, data.scale);
            // Radius 0.5 becomes 0.25 locally.
            _navAgent.radius = _navAgent.radius / data.scale;
            CharacterController characterController = GetRootGameObject().GetComponent<CharacterController>();

            // Requires a CharacterController on the root whenever the scale is not 1.
            characterController.radius /= data.scale;
            characterController.height /= data.scale;
            // The center keeps only its scaled height; x and z become 0.
            characterController.center = new Vector3(0, characterController.center.y / data.scale, 0);
        }
    }

    #endregion

    /// <summary>
    /// Hit flash: sets _InjuryRatio from 1 down to 0 at 10 per second of frame time, about 0.1 s,
    /// then writes 0 to every material that has the property.
    /// </summary>
    private IEnumerator OnHitColor() {
        float val = 1;
        // val only falls in frames where some material has _InjuryRatio.
        while (val > 0) {
            bool isNormalMat = false;
            foreach (SkinnedMeshRenderer smr in _aniCtrl.skinnedMeshes) {
                if (smr.renderer.material.HasProperty("_InjuryRatio")) {
                    isNormalMat = true;
                    smr.renderer.material.SetFloat("_InjuryRatio", val);
                }

                if (smr.renderer.materials.Length > 0) {
                    for (int i = 0; i < smr.renderer.materials.Length; i++) {
                        if (smr.renderer.materials[i].HasProperty("_InjuryRatio")) {
                            isNormalMat = true;
                            smr.renderer.materials[i].SetFloat("_InjuryRatio", val);
                        }
                    }
                }
            }
            if (isNormalMat) {
                val -= Time.deltaTime * 10;
            }
            yield return null;
        }
        // Final pass so the flash ends at exactly 0 whatever the last step was.
        foreach (SkinnedMeshRenderer smr in _aniCtrl.skinnedMeshes) {
            smr.renderer.material.SetFloat("_InjuryRatio", 0.0f);            
            if (smr.renderer.materials.Length > 0) {
                for (int i = 0; i < smr.renderer.materials.Length; i++) {
                    if (smr.renderer.materials[i].HasProperty("_InjuryRatio")) {
                        smr.renderer.materials[i].SetFloat("_InjuryRatio", 0.0f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the existing child state with this name when there is one; otherwise it creates a
    /// child GameObject and adds the component named by scriptName.
    /// </summary>
    public State CreateState(string stateName,string scriptName) {
        Transform tmpTransform = transform.Find(stateName);
        if (tmpTransform != null) {
            return tmpTransform.GetComponent<State>();
        }
        GameObject StateGameObject = new GameObject(stateName) {
            transform = {
				parent = transform
			}
        };

        // The string overload resolves the type by name; `as State` gives null if that component
        // is not a State.
        State returnValue = StateGameObject.AddComponent(scriptName) as State;
        return returnValue;
    }

    /// <summary>
    /// 是否为超级弹弹堂(真爱玩家的超级弹)
    /// </summary>
    /// <returns></returns>
    private bool IsSuperisePlayer() {
        // Only roots named exactly Player4 or Player5.
        if (GetRootGameObject().name == "Player4" || GetRootGameObject().name == "Player5") {
            return true;
        }
        return false;
    }

    #region HP UI
    /// <summary>
    /// Builds the HP bar and talk anchor above the model, sets the career icon, adds damage text,
    /// and then fixes maxhp and hp.
    /// </summary>
    private void InitUI() {
        float height = GetHeight();
        GameObject tmpPrefab;
        GameObject tmpGameObject;

        // Must run before the null check below, because it is what loads hpBarPrefab.
        string HpBarPath = GetHpBarPath();

        if (null != hpBarPrefab ) {
            tmpPrefab = MonoSingleton<ResourceManager>.instance.Load("UI/HPBarPivot", typeof(GameObject), false, false) as GameObject;
            tmpGameObject = Instantiate(tmpPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/HPBarPivot");
            tmpGameObject.transform.parent = _aniCtrl.transform;
            // The bar pivot sits 0.4 above the model height and the damage text 0.5 above it, so
            // they do not overlap.
            tmpGameObject.transform.localPosition = new Vector3(0, height + 0.4f, 0);
            tmpGameObject.transform.localRotation = Quaternion.identity;
            _hpBar = tmpGameObject.GetComponentInChildren<HPBar>();

            //说话气泡
            GameObject tc = new GameObject();
            // An empty anchor at the same height, kept in talkPopo for speech bubbles.
            tc.transform.parent = _aniCtrl.transform;
            tc.transform.localPosition = new Vector3(0, height + 0.4f, 0);
            tc.transform.localRotation = Quaternion.identity;
            tc.name = "TalkPoPoTransform";
            talkPopo = tc;

            if (hpBarPrefab.transform.FindChild("Slider/Sprite")) {
                UISprite spr = hpBarPrefab.transform.FindChild("Slider/Sprite").GetComponent<UISprite>();
                string career =  string.Empty;
                string rolesCid = string.Empty;
                // The role id comes from the player's own roles (or the teach scene for teach
                // heroes), or from PVP roles in the listed modes; in any other case it stays
                // empty.
                if (GetRootGameObject().tag == "Player") {
                    if (data.isTeachHero) {
                        rolesCid = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(data.heroID, TeachSceneKey.hcid);
                    } else {
                        rolesCid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(data.heroID, UserRolesKey.cid.ToString());
                    }
                } else if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP || MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss
                    || MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.RobShip || MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp
                    || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild || MonoSingleton<GameControl>.instance.gameType == GameType.LightFight || MonoSingleton<GameControl>.instance.gameType == GameType.WorldBossUserRob) {
                    rolesCid = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(data.heroID, (UserRolesKey.cid + string.Empty));
                }

                // An empty career becomes "0", so the sprite name is always "profession_0" plus a
                // career value, such as "profession_03".
                career = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(rolesCid, RoleKey.career.ToString());
                if (string.IsNullOrEmpty(career)) {                    
                    career = "0";
                }
                spr.spriteName = "profession_0" + career;
            }
            _hpBar.Init(hpBarPrefab, HpBarPath);
            // Boss bars start fully transparent.
            if (IsBoss()) {
                _hpBar.panel.alpha = 0f;
            }
            // Non-player sliders start hidden outside the listed PVP-style modes; GotoHitState
            // shows them on the first damaging hit.
            if (!IsPlayer() && MonoSingleton<GameControl>.instance.gameType != GameType.Midas_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.PVP && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss
                && MonoSingleton<GameControl>.instance.gameType != GameType.RobShip && MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp
                && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pve && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.Teach_Guild && MonoSingleton<GameControl>.instance.gameType != GameType.LightFight && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob) {
                NGUITools.SetActive(_hpBar.uiSlider.gameObject, false);
                Debug.Log("血条隐藏");
            }
        }

        // The text pivot is loaded every time, but only instantiated when a damage text prefab is
        // set.
        tmpPrefab = MonoSingleton<ResourceManager>.instance.Load("UI/TextPivot", typeof(GameObject), false, false) as GameObject;
        if (null != damageTextPrefab) {
            tmpGameObject = Instantiate(tmpPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/TextPivot");
            tmpGameObject.transform.parent = _aniCtrl.transform;
            // Same parent as the HP bar, 0.1 higher.
            tmpGameObject.transform.localPosition = new Vector3(0, height + 0.5f, 0);
            tmpGameObject.transform.localRotation = Quaternion.identity;
            _damageText = tmpGameObject.GetComponentInChildren<DamageText>();
            _damageText.Init(damageTextPrefab);
        }

        // hp 0 or above max is raised or lowered to max: 0 with max 1100 becomes 1100.
        status.maxhp = MaxHp;
        if (status.hp == 0 || status.hp > status.maxhp) {
            status.hp = status.maxhp;
        }
        UpdateHP(status.hp);
    }

    /// <summary>
    /// Chooses the HP bar prefab, stores it in hpBarPrefab and returns its path for HPBar.Init.
    /// </summary>
    private string GetHpBarPath() {
        string HpBarPath = string.Empty;
        // Players start with the friend bar.
        if (IsPlayer()) {
            HpBarPath = "UI/HPBar_Friend";
            hpBarPrefab = (MonoSingleton<ResourceManager>.instance.Load("UI/HPBar_Friend", typeof(GameObject), false, false) as GameObject);
            if (MonoSingleton<GameControl>.instance.gameType != GameType.Teach_Guild && MonoSingleton<GameControl>.instance.gameType != GameType.LightFight) {
                // Outside Teach_Guild and LightFight, only Player1 to Player3 and Player4/Player5
                // keep the friend bar; other player-tagged roots get the NPC bar.
                if (GetRootGameObject().name != "Player1" && GetRootGameObject().name != "Player2" && GetRootGameObject().name != "Player3" && !IsSuperisePlayer()) {
                    hpBarPrefab = MonoSingleton<ResourceManager>.instance.Load("UI/HPBar_Npc", typeof(GameObject), false, false) as GameObject;
                    HpBarPath = "UI/HPBar_Npc";
                }
            } else {
                // In Teach_Guild and LightFight, any player-tagged root other than Player1 to
                // Player3 gets the friendly NPC bar.
                if (GetRootGameObject().name != "Player1" && GetRootGameObject().name != "Player2" && GetRootGameObject().name != "Player3") {
                    hpBarPrefab = MonoSingleton<ResourceManager>.instance.Load("UI/HPBar_Friend_NPC", typeof(GameObject), false, false) as GameObject;
                    HpBarPath = "UI/HPBar_Friend_NPC";
                }
            }
        } else {
            // Enemies use the PVP bar in the listed modes and the plain enemy bar elsewhere.
            if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP || MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss 
                || MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.RobShip || MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp
                || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild || MonoSingleton<GameControl>.instance.gameType == GameType.LightFight || MonoSingleton<GameControl>.instance.gameType == GameType.WorldBossUserRob) {
                hpBarPrefab = MonoSingleton<ResourceManager>.instance.Load("UI/HPBar_Enemy_Pvp", typeof(GameObject), false, false) as GameObject;
                HpBarPath = "UI/HPBar_Enemy_Pvp";
            } else {
                hpBarPrefab = (MonoSingleton<ResourceManager>.instance.Load("UI/HPBar_Enemy", typeof(GameObject), false, false) as GameObject);
                HpBarPath = "UI/HPBar_Enemy";
            }
        }
        return HpBarPath;
    }
    #endregion

    //异常点
    private void ClearTargetObject() {
        // Runs every active frame and drops the target through the setter, which also clears
        // targetIsFinding.
        if (_targetObject != null) {
            // Inactive targets are dropped first.
            if (!_targetObject.activeInHierarchy || !_targetObject.activeSelf) {
                _targetObject = null;
                return;
            }
            // A target sharing this root's tag is on the same side and is dropped.
            if (_targetObject.tag == GetRootGameObject().tag) {
                _targetObject = null;
                return;
            }
            AI aiTar = _targetObject.GetComponentInChildren<AI>();
            AnimationController animationController = _targetObject.GetComponentInChildren<AnimationController>();
            // A target without an AnimationController is dropped, and the checks below still run.
            if (animationController == null) {
                _targetObject = null;
            }
            // A target with no AI, no status, no hp left, or in fake death is dropped.
            if (aiTar != null) {
                if (aiTar.status == null || (aiTar.status != null && aiTar.status.hp <= 0 || aiTar.IsFadeDie())) {
                    _targetObject = null;
                }
            } else {
                _targetObject = null;
            }
        }
    }

    #region 切换AIMOde 中的 HP和MagicPower 2015_5_07 add

    /// <summary>
    /// True only when the targeted AIFSM is currently in AS_SecondFollow.
    /// </summary>
    bool isPlayerFollowState() {
        if (targetedState is AIFSM) {
            AIFSM aifsm = targetedState as AIFSM;
            if (aifsm.currentState is AS_SecondFollow) {
                return true;
            } else {
                return false;
            }
        } else {
            Debuger.Log("targetedState 不为AIFSM");
            return false;
        }
    }

    /// <summary>
    /// 当角色因为大于此范围而进行加速－后推动（神界切磋打着过围号，会出现角色间距无限增大的问题）
    /// Pos1和Pos2和3 不同的基准点判定范围，因为我方需要回来的位置不一样。
    /// </summary>
    bool isSpeedAdvance = false;
    /// <summary>
    /// Speed before any boost, re-read from data.spe on every call.
    /// </summary>
    float tempSpeed = 0f;                     //临时的速度值
    /// <summary>
    /// Boosts a following party member when it is more than √2 units from its anchor, and resets
    /// the speed once it is back or stops following.
    /// </summary>
    private void isOutrangeChangeSpeed() {
        //获取起始点坐标
        //设定此范围点的坐标
        GameObject axis = GameObject.Find("Axis");
        // Position 1 uses the "Axis" object itself, 2 its DAxis child and 3 its FAxis child; all
        // three must exist in the scene.
        GameObject temp = axis;
        GameObject D = axis.transform.Find("DAxis").gameObject;
        GameObject F = axis.transform.Find("FAxis").gameObject;

        if (_aniCtrl.PositionCode == 2) {
            temp = D;
        } else if (_aniCtrl.PositionCode == 3) {
            temp = F;
        }

        tempSpeed = data.spe;
        // Squared distance above 2, that is more than about 1.41 units.
        bool dest = Vector3.SqrMagnitude(temp.transform.position - GetPosition()) > 2f ? true : false;

        // Applies once per excursion: following, out of range and not yet boosted. The speed rises
        // by half, unless isDoubleClickFloor keeps it unchanged.
        if (dest && !isSpeedAdvance && isPlayerFollowState()) {
            data.spe = isDoubleClickFloor == true ? tempSpeed : tempSpeed * 1.5f;
            isSpeedAdvance = true;
        } else if (!dest && isSpeedAdvance || !isPlayerFollowState()) {
            data.spe = 6f;
            isSpeedAdvance = false;
        }
    }

    #endregion

    #region 在游戏过程中实时的更新游戏对象的状态
    // Update is called once per frame
    //在循环中实时的更新血条和更改游戏对象的状态
    private float TempAddPowerPoint = 0f;
    /// <summary>
    /// Per-frame driver. The command tick and the magic-power mirror always run; everything after
    /// the IsON check stops during movies or while turned off.
    /// </summary>
    void Update() {

        commandMng.Tick();
        CurrentMagicPower = status.skillPoint;

        if (!IsON) {
            return;
        }

        // Gains points once per TimeSpanBackPowerPoint; the accumulator is reset to 0 and the
        // overshoot is dropped.
        TempAddPowerPoint = TempAddPowerPoint + Time.deltaTime;

        if (TempAddPowerPoint >= TimeSpanBackPowerPoint) {
            TempAddPowerPoint = 0f;
            
            // Transformed models gain AfterChangePowerPoint per interval instead.
            if (IsChangeModel) {
                AddSkillPoint(AfterChangePowerPoint);
            }else {
                AddSkillPoint(BeforeChangePowerPoint);
            }
        }

        // Adjusts the ring and follow speed before target cleanup and HP updates.
        UpdateMyPlayer();

        ClearTargetObject();

        // Talent HP recovery runs at most once per second of game time.
        if (Time.time - talentHpRecoveryTime > 1.0f) {
            data.talentState.TalentHpRecovery(this);
            talentHpRecoveryTime = Time.time;
        }

        // Called every frame so bar visibility and front-tower hiding stay current; the HP write
        // inside is skipped when hp is unchanged.
        UpdateHP(status.hp);

        UpdateProtectHp();

        // Moves at most 100 points per second: 50 pending points at 60 fps arrive at about 1.67
        // per frame over 30 frames.
        if (initSkillPoint > 0) {
            float value = Mathf.Min(initSkillPoint, Time.deltaTime * 100);
            initSkillPoint -= value;
            status.skillPoint = status.skillPoint + value;
        }

        // Runs last so that game-over handling sees this frame's animation state.
        UpdateNavAgent();
    }

    /// <summary>
    /// Only for player-tagged roots: chooses RingValue from target and gather state, then runs the
    /// speed check for positions 1 to 3.
    /// </summary>
    private void UpdateMyPlayer() {
        if (IsMyPlayer()) {
            // In gather mode, having a target arms the big ring once and resets the wait; without
            // a target the ring changes only after delayToSmallRing.
            if (MonoSingleton<LevelManager>.instance.IsGather) {
                // With a target, the ring switches to big only if ChangeRingValue is still armed.
                if (_targetObject != null) {
                    if (ChangeRingValue) {
                        RingValue = BigRingValue;
                        ChangeRingValue = false;
                    }
                    toSmallRingWaitTime = 0f;
                } else if (_targetObject == null) {
                    // The wait counts up in frame time until delayToSmallRing; while it runs, the
                    // ring is left as it is.
                    if (toSmallRingWaitTime < delayToSmallRing) {
                        toSmallRingWaitTime += Time.deltaTime;
                    } else {
                        // After the wait, reaching the gather point gives the small ring,
                        // otherwise the big ring, if the change is armed.
                        if (ChangeRingValue) {
                            if (IsReachTarget) {
                                RingValue = SmaillRingValue;
                            } else {
                                RingValue = BigRingValue;
                            }
                        }

                        // Not reaching the gather point cancels gathering for all players and
                        // clears IsGather.
                        if (!IsReachTarget) {
                            Messenger<bool>.Broadcast("GatherPlayers", false);

                            //add 这里需要添加，不然的话，转回的时候，始终切换成小圈状态了。
                            MonoSingleton<LevelManager>.instance.IsGather = false;
                        }
                        ChangeRingValue = false;
                    }
                }
            } else {
                // Outside gather mode: the big ring while a target exists, and the small ring once
                // delayToSmallRing has passed without one.
                if (_targetObject != null) {
                    RingValue = BigRingValue;
                    toSmallRingWaitTime = 0f;
                } else if (toSmallRingWaitTime < delayToSmallRing) {
                    toSmallRingWaitTime += Time.deltaTime;
                } else {
                    RingValue = SmaillRingValue;
                }
            }

            // Only positions 1 to 3 take part in the follow-speed adjustment, and only while no
            // speed buff is active.
            if (_aniCtrl.PositionCode == 1 || _aniCtrl.PositionCode == 2 || _aniCtrl.PositionCode == 3) {
                if (isCanSpeedAdvance) {
                    isOutrangeChangeSpeed();
                }
            }
        }
    }

    /// <summary>
    /// At game over, halts navigation and forces idle until a death animation is seen. A success
    /// screen with IsOpenNavmessh lets positions 1 to 3 keep moving.
    /// </summary>
    private void UpdateNavAgent() {
        // Teach heroes are skipped here; the Teach_Guild block below covers that mode.
        if (MonoSingleton<LevelManager>.instance.IsGameOvers && !data.isTeachHero) {
            if (!MonoSingleton<GameSuccessShow>.instance.IsOpenNavmessh) {
                // Idle is forced each frame until "die" is seen playing once, after which
                // IsPlayDie stays false and the death pose is kept.
                if (!_aniCtrl.IsPlaying("die") && IsPlayDie) {
                    _aniCtrl.PlayIdle();
                }

                if (_aniCtrl.IsPlaying("die")) {
                    IsPlayDie = false;
                }
                // The agent is disabled and stops moving and rotating the transform.
                _navAgent.enabled = false;
                _navAgent.updateRotation = _navAgent.updatePosition = false;
            } else {
                // With the success navmesh open, positions 1 to 3 keep the agent driving the
                // transform.
                if (_aniCtrl.PositionCode >= 1 && _aniCtrl.PositionCode <= 3) {
                    _navAgent.updateRotation = _navAgent.updatePosition = true;
                } else {
                    if (!_aniCtrl.IsPlaying("die") && IsPlayDie) {
                        _aniCtrl.PlayIdle();
                    }

                    if (_aniCtrl.IsPlaying("die")) {
                        IsPlayDie = false;
                    }

                    _navAgent.enabled = false;
                    _navAgent.updateRotation = _navAgent.updatePosition = false;
                }
            }
        }

        // In Teach_Guild every AI, teach heroes included, stops the same way at game over.
        if (MonoSingleton<LevelManager>.instance.IsGameOvers && MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild) {
            if (!_aniCtrl.IsPlaying("die") && IsPlayDie) {
                _aniCtrl.PlayIdle();
            }

            if (_aniCtrl.IsPlaying("die")) {
                IsPlayDie = false;
            }
            _navAgent.enabled = false;
            _navAgent.updateRotation = _navAgent.updatePosition = false;
        }     
    }

    #endregion

    #region 设置状态机的状态 有四种状态。

    /// <summary>
    /// Enables exactly one of the four states. It ignores null, a state that is already enabled,
    /// and every request once dieState is on.
    /// </summary>
    public void SetState(State state) {
        if (null == state) {
            return;
        }
        // An enabled state is not re-entered; GotoHitState disables hitState first so that a new
        // hit restarts it.
        if (state.enabled) {
            return;
        }
        // Death is final: no other state can replace it.
        if (dieState != null && dieState.enabled) {
            return;
        }
        // Each existing state is enabled only if it is the requested one, so at most one of them
        // runs.
        if (idleState != null) {
            idleState       .enabled = (state == idleState);
        }
        if (targetedState != null) {
            targetedState   .enabled = (state == targetedState);
        }
        if (hitState != null) {
            hitState        .enabled = (state == hitState);
        }
        if (dieState != null) {
            dieState        .enabled = (state == dieState);
        }

        // Kept so UseSkill can send "OnUseSkill" to the active state.
        _curState = state;
    }

    /// <summary>
    /// With an AIFSM, idle means no current sub-state or an AS_Idle one; otherwise the old idle
    /// state's enabled flag is used.
    /// </summary>
    public bool IsIdleState() {
        if (targetedState is AIFSM) {
            AIFSM aifsm = targetedState as AIFSM;
            // A null current sub-state also counts as idle.
            if (aifsm.currentState == null || (aifsm.currentState is AS_Idle)) {
                return true;
            }
            return false;
        }
        // Reached only when targetedState is not an AIFSM.
        Debuger.Log("旧的AI已经废弃！" + GetRootGameObject().name);
        if (idleState != null && idleState.enabled) {
            return true;                          
        } 
        return false;       
    }

    /// <summary>
    /// Both helpers are false when the state was never created.
    /// </summary>
    public bool IsTargetedState()     { return (null != targetedState)    && (targetedState.enabled); }
    public bool IsHitState()    { return (null != hitState)         && (hitState.enabled);      }

    #endregion

    #region GotoTargetedState 角色会向该敌方移动的状态。

    /// <summary>
    /// Sets the chase target and enters the targeted state. With IsNullTarget false the target is
    /// cleared instead, and the state is still entered.
    /// </summary>
    public void GotoTargetedState(GameObject targetObject) {
        // The setter runs here first, so by the checks below _targetObject already equals
        // targetObject.
        if (IsNullTarget) {
            _targetObject = targetObject;
        } else {
            _targetObject = null;
            targetIsFinding = false;
        }

        // A non-null target without an AI anywhere in its hierarchy returns without changing
        // state.
        if (null != targetObject && IsNullTarget) {
            AI tmpAi = targetObject.GetComponentInChildren<AI>();
            if (tmpAi == null) {
                return;
            }

            if (null == _targetObject && !IsPlayer()) {//添加If
                _aniCtrl.SendEffectSignal("caution");
            }
            // Players at positions 1 to 3 outside the listed PVP modes switch to LevelManager's
            // shared target when one is set, so the party focuses one enemy.
            _targetObject = targetObject;
            //添加if 使自己不能共享对象,其他类型的PVP面板。
            if (IsPlayer() && _aniCtrl.PositionCode <= 3) {
                //判断是哪个模式载入的进行目标共享，PVP类面板不共享
                if (MonoSingleton<GameControl>.instance.gameType != GameType.PVP && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss &&
                   MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp
                    && MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob) {
                    if (MonoSingleton<LevelManager>.instance.globalTargetObject != null) {
                        _targetObject = MonoSingleton<LevelManager>.instance.globalTargetObject;
                    }
                }
            }
        }//targetObject为null的情况
        // Also reached with a null target; the FSM then handles having no target.
        SetState(targetedState);    
    }

    #endregion

    #region 受击状态处理

    #region CreateHitEffect 产生受击的效果

    /// <summary>
    /// Spawns the hit effect at the root. Critical hits on non-players use the "FX/hit_critical"
    /// prefab instead of the hit's own effect.
    /// </summary>
    private void CreateHitEffect(HitData hData) {
        Vector3 EffectPositon = GetRootGameObject().transform.position;
        EffectPositon.y += _navAgent.height / 2f * transform.lossyScale.y;
        GameObject DelayToPoolGO;
        GameObject destoryGo = hData.HitEffect;
        //暴击受击效果
        if (hData.isCritical && !IsPlayer()) {
            // Loaded on each critical hit; it is unloaded right after spawning in the pooled
            // branch below.
            destoryGo = MonoSingleton<ResourceManager>.instance.Load("FX/hit_critical", typeof(GameObject), false, false) as GameObject;
        }

        // Effects that Tools.IsEffectFxMaker rejects go through Spawner and get a HitEffect
        // driver; the others are plain instantiated copies of hData.HitEffect.
        if (!Tools.IsEffectFxMaker(destoryGo.name)) {
            DelayToPoolGO = Spawner.Spawn(destoryGo, GetRootGameObject().transform.position, GetRootGameObject().transform.rotation);
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("FX/hit_critical");
            HitEffect syn = DelayToPoolGO.GetComponent<HitEffect>();
            if (null == syn) {
                syn = DelayToPoolGO.AddComponent<HitEffect>();
            }
            // The pooled effect follows this AI for 2 s at the hit's base height setting.
            syn.duringTime = 2;
            syn.targetAI = this;
            syn.EffectPositon = hData.HitEffectBaseY;

        } else {
            // This branch always instantiates hData.HitEffect, never the critical prefab.
            DelayToPoolGO = Instantiate(hData.HitEffect, GetRootGameObject().transform.position, GetRootGameObject().transform.rotation) as GameObject;
        }
    }

    #endregion
    /// <summary>
    /// Entry point for one incoming hit. It filters out hits on AIs that are inactive, dead or
    /// being born, computes damage, applies it and the hit effects, may retarget, and finally
    /// decides whether to play a hit reaction.
    /// </summary>
    public void GotoHitState(GameObject hitterObject, HitData hitData) {
        // No status or an inactive object or root ignores the hit entirely.
        if (status == null || !gameObject.activeInHierarchy || !GetRootGameObject().activeInHierarchy) {
            return;
        }

        // The BeAttack passive fires before the dead and born checks, so it also fires for hits
        // that are then ignored.
        if (_skillManager != null) {
            _skillManager.CheckPassiveTriggerSkill(PassiveTriggerType.BeAttack,0);
        }

        //第一种情况
        if (status && status.hp <= 0) {
            // Already dead: nothing more happens.
            return;
        }

        // Characters still playing "born" cannot be hit.
        if (_aniCtrl.IsPlaying("born")){
            return; 
        }

        // Damage is computed before anything else changes; immune and dodge results come back as 0
        // after showing their hint.
        int damageValue = GetDamageValue(hitData);
        PlayHitVoice(hitData, damageValue);

        // Extra damage is scheduled even when the main hit deals 0.
        if (hitData.isExraDamageData != null) {
            StartCoroutine(DelayIsExtraDamage(hitterObject, hitData));
        }

        // Zero damage stops here: no coins, hit record, effect or reaction.
        if (damageValue == 0) {
            return;
        }

        // Each damaging hit may drop coins, separately from the death drop.
        BroadcastDropCoins();

        // Stored before HitResult, which reads _hitData.HitAI to credit the attacker.
        _hitterObject = hitterObject;
        _hitData = hitData;
        // A non-boss monster's slider is shown on its first damaging hit; boss bars stay as InitUI
        // left them.
        if (null != _hpBar && !IsPlayer() && !IsBoss()) {
            NGUITools.SetActive(_hpBar.uiSlider.gameObject, true);
        }
        // Applies HP loss, skill points, protect HP and group aggro.
        HitResult(hitData, hitterObject, damageValue);

        // Without a custom effect, the controller gets a "hit" or "hit_critical" effect signal
        // depending on the critical flags.
        if (hitData.HitEffect != null) {
            CreateHitEffect(hitData);
        } else {
            if (!hitData.isMagicCritical && !hitData.isPhysicalCritical) {
                _aniCtrl.SendEffectSignal("hit");
          
            } else {
                _aniCtrl.SendEffectSignal("hit_critical");
            }
        }

        // An AI without a target retaliates: players target the hitter, others take the closest
        // enemy. Hits from trap-tagged objects never cause retargeting.
        if (null == _targetObject && !hitterObject.tag.Contains("Trap")) {
            if (IsPlayer()) {
                GotoTargetedState(hitterObject);
            } else {
                GameObject temp = FindClosestTarget(0f, string.Empty);
                GotoTargetedState(temp);
            }

        }

        // The AI currently awakening does not flinch while the awakening effect plays.
        if (MonoSingleton<LevelManager>.instance.IsAwakingAI == this && MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect()) {
            return;
        }

        #region hit_typ类型。使用技能的时候判断
        // Hits of type None never cause a reaction.
        if (hitData.hitType == BeHittedType.None) {
            return;
        }

        // When no skill is running, data.IsHit filters reactions: NormalAndKnockBack ignores all
        // of them, and Normal or KnockBack ignore only hits of that same type.
        if (!_skillManager.IsUsingSkill()) {
            if (data.IsHit == BeHittedType.NormalAndKnockBack) {
                return;
            }
            // A KnockBack hit on an AI whose IsHit is Normal still gets a reaction.
            if (data.IsHit == BeHittedType.Normal && hitData.hitType == BeHittedType.Normal) {
                return;
            } if (data.IsHit == BeHittedType.KnockBack && hitData.hitType == BeHittedType.KnockBack) {
                return;
            }
        } else {
            // During a skill, the skill's own ignore setting replaces data.IsHit, using the same
            // matching.
            if (_skillManager.IsHitIgnore() == BeHittedType.NormalAndKnockBack) {
                return;
            }

            if (_skillManager.IsHitIgnore() == BeHittedType.KnockBack && hitData.hitType == BeHittedType.KnockBack) {
                return;
            } else if (_skillManager.IsHitIgnore() == BeHittedType.Normal && hitData.hitType == BeHittedType.Normal) {
                return;
            }
        }
        #endregion

        //有些怪物没有受击动画，需要添加，又不想添加
        if (null == hitState) {
            // Without a hit state, the flinch animation plays directly after stopping the current
            // one.
            _aniCtrl.Stop();
            _aniCtrl.Play("hit01", false, true);
        } else {
            // Disabled first because SetState skips a state that is already enabled, so each hit
            // restarts the hit state.
            hitState.enabled = false;
            SetState(hitState);
        }
    }

    /// <summary>
    /// Applies a damaging hit: restarts the flash, gives the victim skill points, subtracts HP,
    /// runs HP passives, wears down protect HP and alerts the group. Nothing happens when
    /// hitterObject is null.
    /// </summary>
    private void HitResult(HitData hitData, GameObject hitterObject, int damageValue) {
        if (hitterObject != null) {
            // Stopping by name before starting makes each hit restart the flash from full.
            StopCoroutine("OnHitColor");
            StartCoroutine("OnHitColor");
            if (MaxSkillPoint > 0) {
                // Gain is proportional to the share of MaxHp lost: 300 damage of 1000 with
                // HarmSkillRatio 0.5 gives (int)(0.3 × 100 × 0.5) = 15 points.
                float damagePct = (float)damageValue / MaxHp;
                int addPoint = (int)(damagePct * 100 * data.HarmSkillRatio);
                AddSkillPoint(addPoint);
            }
            // HP is taken only when the hit names a live attacker AI; the attacker's root is
            // passed on for kill bookkeeping.
            if (hitData.HitAI && hitData.HitAI.gameObject.transform != null) {
                ReduceHP(damageValue, _hitData.HitAI.GetRootGameObject(), hitData.HitDamageType);
            }
            UpdateHP(status.hp);

            // HP passives receive the remaining fraction, such as 0.4 for 400 of 1000.
            if (_skillManager != null) {
                float curHpPct = (float)status.hp / status.maxhp;
                _skillManager.CheckPassiveTriggerSkill(PassiveTriggerType.HpUnder, curHpPct);
                _skillManager.TryPassiveSkill(PassiveSkillCondition.HpLessThan, curHpPct);
            }
            // Protect HP loses 2 per basic attack (skillIndex 0), 5 for a physical critical basic
            // attack and 3 per skill hit, and never drops below 0.
            if (status.protectHp > 0) {
                float protectHpReduceSp = 0f;
                if (hitData.skillIndex == 0) {
                    protectHpReduceSp = 2f;
                    if (hitData.isPhysicalCritical) {
                        protectHpReduceSp = 5f;
                    }
                } else {
                    protectHpReduceSp = 3f;
                }

                // Multi-hit attacks share the loss: a skill split into 3 hits removes 1 per hit.
                if (hitData.hitNumber > 1) {
                    protectHpReduceSp = protectHpReduceSp / hitData.hitNumber;
                }

                status.protectHp -= protectHpReduceSp;
                status.protectHp = Mathf.Max(0, status.protectHp);
                // Breaking protect HP records the time, schedules a full refill and paralyses the
                // boss for 2 s, using its own effect prefab or an empty object.
                if (status.protectHp <= 0) {
                    protectHpZeroTime = Time.time;
                    protectHpNeedFull = true;

                    GameObject effect;
                    if (data.bossParalysisEffect != null) {
                        effect = Instantiate(data.bossParalysisEffect) as GameObject;
                    } else {
                        effect = new GameObject();
                    }
                    effect.transform.position = GetRootGameObject().transform.position;
                    effect.transform.rotation = GetRootGameObject().transform.rotation;
                    effect.name = "ParalysisEffect";
                    EffectParalysis ep = effect.AddComponent<EffectParalysis>();
                    ep.needTime = 2;
                    ep.fromAI = null;
                    ep.targetAI = this;
                    ep.effectBaseY = EffectBaseY.Top;
                }
            }
            // Group aggro runs on every damaging hit from a known hitter.
            SetGroupTarget(hitterObject);
        }
    }

    /// <summary>
    /// Plays the hit's audio while SystemAudio is unset or "1"; the impact sound is skipped when
    /// the hit dealt no damage.
    /// </summary>
    private void PlayHitVoice(HitData hitData, int damage) {
        if (hitData.audioClip != null && _audioSource != null) {
            // audioClip also plays on zero-damage hits such as dodges.
            if (string.IsNullOrEmpty( PlayerPrefs.GetString("SystemAudio")) || (!string.IsNullOrEmpty( PlayerPrefs.GetString("SystemAudio")) && PlayerPrefs.GetString("SystemAudio") == "1"))
            AudioManager.PlaySFX(_audioSource, hitData.audioClip);
        }

        // Zero damage ends here, so hitSound plays only for damaging hits.
        if (damage == 0) {
            return;
        }

        if (null != hitData.hitSound) {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) || (!string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) && PlayerPrefs.GetString("SystemAudio") == "1"))
            AudioManager.PlaySFX(_audioSource, hitData.hitSound);
        }
    }

    /// <summary>
    /// Broadcasts a per-hit drop when CoinsHitNumber is above 0; listeners decide what to spawn.
    /// </summary>
    private void BroadcastDropCoins() {
        if (CoinsHitNumber > 0) {
            DropObjectData dropObjectData = new DropObjectData();
            dropObjectData.EquipId        = EquiptId;
            dropObjectData.CoinsValue     = CoinsValue;
            dropObjectData.CoinsDieNumber = CoinsDieNumber;
            dropObjectData.CoinsHitNumber = CoinsHitNumber;
            // The drop names the AI found under the root rather than `this` directly.
            dropObjectData.DropAI         = GetRootGameObject().GetComponentInChildren<AI>();
            dropObjectData.DropObject     = CoinsObject;
            Messenger<DropObjectData>.Broadcast("DropCoins", dropObjectData);
        }
    }

    /// <summary>
    /// Extra damage from a hit: shows its effect right away, then 0.1 s later applies bonus magic
    /// damage through the extra-hit path of GetDamageValue.
    /// </summary>
    private IEnumerator DelayIsExtraDamage(GameObject hitterObject, HitData hitData) {
        HitData exraHitData = hitData.Clone() as HitData;
        // The effect is pooled and follows this AI for 2 s.
        if (hitData.isExraDamageData.Effect != null) {
            GameObject effectDestory = Spawner.Spawn(hitData.isExraDamageData.Effect, GetRootGameObject().transform.position, GetRootGameObject().transform.rotation);

            HitEffect destoryEffect = effectDestory.GetComponent<HitEffect>();
            if (null == destoryEffect) {
                destoryEffect = effectDestory.AddComponent<HitEffect>();
            }
            destoryEffect.duringTime = 2;
            destoryEffect.targetAI = this;
            destoryEffect.EffectPositon = hitData.isExraDamageData.EffectBaseY;
        }

        // The damage lands 0.1 s after the main hit.
        yield return new WaitForSeconds(0.1f);

        // Stops if any piece is missing, including an empty attribute string.
        if (exraHitData == null || hitData == null || hitData.isExraDamageData == null || hitData.isExraDamageData.AttrValue == null) {
            yield break;
        }

        int attrDamage = 0;
        // AttrValue has the form "name|percent". With "X|0.5" and the attacker's X at 400, the
        // bonus is 200; any other shape adds nothing.
        string[] attrValue = hitData.isExraDamageData.AttrValue.Split('|');
        if (attrValue.Length == 2) {
            float percent = float.Parse(attrValue[1]);
            // Read from the attacker named in the cloned data.
            attrDamage = (int)(exraHitData.HitAI.data.GetAttrValue(attrValue[0]) * percent);
        }

        // The total is the configured magic damage plus the attribute bonus, replacing the
        // original hit's magicDamage on the clone.
        exraHitData.magicDamage = hitData.isExraDamageData.magicDamage + attrDamage;

        // Extra hits cannot crit, are not divided by hitNumber, show no immune or dodge hint, and
        // send no anti-injury or life-steal broadcasts.
        int damageValue = GetDamageValue(exraHitData, true);
        ReduceHP(damageValue, hitterObject, exraHitData.HitDamageType);
    }

    /*
     * 计算受伤的数值
    */
    #region 计算受伤的数值
    private bool CheckNoDamage(HitData hitData, bool isExtraHitData, SkillDamageTypes hitDamageType) {
        // After game over every hit deals nothing.
        if (MonoSingleton<LevelManager>.instance.IsGameOvers) {
            return true;
        }

        // Assist-type hits never deal damage.
        if (hitDamageType == SkillDamageTypes.IsAssist) {
            return true;
        }

        // 如果角色处于无敌状态，不扣除HP
        if (IsInvincible) {
            // Extra hits are blocked silently; normal hits show the immune hint in the victim's
            // colour scheme, P2M for monsters and M2P for players.
            if (!isExtraHitData) {
                if (!IsPlayer()) {
                    ShowReduceBlood(DataSingleton<LocalizationMgr>.instance.GetValue("hint_immune"), Color.white, Constant.colP2M_T, Constant.colP2M_B, 0.1f);
                } else {
                    ShowReduceBlood(DataSingleton<LocalizationMgr>.instance.GetValue("hint_immune"), Color.white, Constant.colM2P_T, Constant.colM2P_B, 0.1f);
                }
            }
            return true;
        }

        // 如果角色是闪避状态，不扣除HP
        bool IsDodge = hitData.IsDodge;
        // A hit flagged as dodged deals nothing and shows the dodge hint on normal hits.
        if (IsDodge) {
            if (!isExtraHitData) {
                if (!IsPlayer()) {
                    ShowReduceBlood(DataSingleton<LocalizationMgr>.instance.GetValue("hint_dodge"), Color.white, Constant.colP2M_T, Constant.colP2M_B, 0.1f);
                } else {
                    ShowReduceBlood(DataSingleton<LocalizationMgr>.instance.GetValue("hint_dodge"), Color.white, Constant.colM2P_T, Constant.colM2P_B, 0.1f);
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Final damage for one hit. It checks the no-damage cases, rolls crits, applies the
    /// attack-versus-defence formula for the damage type, then splits by hit count and applies
    /// taunt, protect-break, talent, hint and life-steal effects.
    /// </summary>
    private int GetDamageValue(HitData hitData, bool isExtraHitData = false) {        
        // The type decides the branch: physical and common-skill hits use attack and defence,
        // other magic hits use magic strength and wisdom.
        SkillDamageTypes hitDamageType = hitData.HitDamageType;
        if (CheckNoDamage(hitData, isExtraHitData, hitDamageType)) {
            return 0;
        }

        int damageValue = 0;
        bool isCritical = false;

        // Extra hits never crit.
        if (!isExtraHitData) {
            // Multi-segment hits roll their own crit per segment; single hits use the flag set by
            // the attacker.
            if (hitData.IsMutiSegment) {
                float atkCriValue = hitData.HitAI.data.cri;
                float defCriValue = data.defCri;
                float randomValue = 0f;
                float criTempValue = 0f;

                // Crit chance from rating: attacker cri 1000 against defCri 200 gives 800 / (5000
                // + 1000 + 3000) ≈ 0.089.
                randomValue = (atkCriValue - defCriValue) / (5 * atkCriValue + 5 * defCriValue + 3000);
                criTempValue = hitData.HitAI.data.criProp - data.defcriProp;

                // The percentage difference is added and the total capped by CriRateMax: 0.089 +
                // (0.1 − 0.05) ≈ 0.139, about a 14% chance.
                randomValue = Mathf.Min(randomValue + criTempValue, DataSingleton<ConstantMgr>.instance.GetValue("CriRateMax"));

                if (UnityEngine.Random.value <= randomValue) {
                    isCritical = true;
                } else {
                    isCritical = false;
                }
            } else {
                isCritical = hitData.isCritical;
            }
        }


        // Talent damage bonuses accumulate here and are added to the final multiplier.
        float myHarmAdd = 0f;
        if (hitData.HitAI != null) {
            myHarmAdd += hitData.HitAI.data.talentState.TalentExploseAdd(hitData.HitAI);
        }

        float AtkAdd = 0f;
        float DefDes = 0f;

        float HarmOut = 0f;
        float finalDefValue = 0f;

        float tempHarm = 0f;
        float tempBaseHarm = 0f;

        float targetHurtDef = 0f;
        float attBreak = hitData.HitAI != null ? hitData.HitAI.data.breakArm : 0f;
        // Damage reduction combines flat and proportional values through Tools.GetBaseHarmReduce.
        float targetHarmReduce = Tools.GetBaseHarmReduce(data.harmReduce, data.harmReduceProp);

        // Weight scales the attacker's base stat for skills; magicDamage is a flat amount added on
        // top.
        float Weight = hitData.magicWeight;
        float magicDamage = hitData.magicDamage;

        // Physical hits take this branch, and so do magic hits for which Tools.IsCommonSkill is
        // true.
        if (hitDamageType == SkillDamageTypes.IsPhsicalAttack || Tools.IsCommonSkill(hitData, isExtraHitData)) {
            if (hitDamageType == SkillDamageTypes.IsPhsicalAttack) {
                // DefenseType 1 or isPhysicImmune blocks physical hits with a hint.
                if (DefenseType == 1 || data.isPhysicImmune) //如果是物理不可伤害
                {
                    if (IsPlayer()) {
                        ShowReduceBlood(DataSingleton<LocalizationMgr>.instance.GetValue("hint_pImmune"), Color.white, Constant.colM2P_T, Constant.colM2P_B, 0.1f);
                    } else {
                        ShowReduceBlood(DataSingleton<LocalizationMgr>.instance.GetValue("hint_pImmune"), Color.white, Constant.colP2M_T, Constant.colP2M_B, 0.1f);
                    }
                    return 0;
                }
            }

            // A common-skill magic hit is blocked when DefenseType is 2 or isMagicImuune is set.
            if (hitDamageType == SkillDamageTypes.IsMagicAttack) {
                if (DefenseType == 2 || data.isMagicImuune) {
                    if (IsPlayer()) {
                        ShowReduceBlood(DataSingleton<LocalizationMgr>.instance.GetValue("hint_mImmune"), Color.white, Constant.colM2P_T, Constant.colM2P_B, 0.1f);
                    } else {
                        ShowReduceBlood(DataSingleton<LocalizationMgr>.instance.GetValue("hint_mImmune"), Color.white, Constant.colP2M_T, Constant.colP2M_B, 0.1f);
                    }
                    return 0;

                }
            }

            // The slay and physical talent bonuses apply only in this branch.
            if (hitData.HitAI != null) {
                myHarmAdd += hitData.HitAI.data.talentState.TalentSlay(hitData.HitAI, this);
                myHarmAdd += hitData.HitAI.data.talentState.TalentThreeOnePAtk();
            }

            // The buff ratio becomes an offset: an attBase gain of 1.2 gives AtkAdd 0.2, and 0.8
            // gives −0.2.
            AtkAdd = -(1f - hitData.HitAI.GetGainValue(NGainBuffType.attBase));
            // Magic hits here lower wisdom by the victim's wisBase gain; physical hits use
            // defBase.
            if (hitDamageType == SkillDamageTypes.IsMagicAttack) {
                DefDes = -(1 - GetGainValue(NGainBuffType.wisBase));
            } else {
                DefDes = -(1 - GetGainValue(NGainBuffType.defBase));
            }

            // Damage starts from the attacker's base attack snapshot, not its buffed data value.
            HarmOut = hitData.HitAI.aIPropertyModel.ConstAttBase;

            // Extra hits replace the base with their computed magicDamage.
            if (isExtraHitData) {
                HarmOut = hitData.magicDamage;
            }

            // A base of 500 with AtkAdd 0.2 gives 600.
            finalDefValue = HarmOut * (1f + AtkAdd);
            // Common skills use the buffed base alone; other skills use base × Weight +
            // magicDamage, so 500 × 1.5 + 100 = 850.
            if (Tools.IsCommonSkill(hitData, isExtraHitData)) {
                tempHarm = finalDefValue;
            } else {
                tempHarm = finalDefValue * Weight + magicDamage;
            }

            // Defence also comes from the victim's snapshot, with its own buff offset applied
            // below.
            targetHurtDef = aIPropertyModel.ConstDefBase;
            if (hitDamageType == SkillDamageTypes.IsMagicAttack) {
                targetHurtDef = aIPropertyModel.ConstWisBase;
                // Magic defence is reduced by the attacker's penetration values and floored at 0.
                tempBaseHarm = Mathf.Max(((targetHurtDef * (1f + DefDes)) - hitData.HitAI.data.penetrate) * (1 - hitData.HitAI.data.penetrateProp), 0f);
            } else {
                // Physical defence 300 with breakArm 50 and breakArmProp 0.1 gives (300 − 50) ×
                // 0.9 = 225.
                tempBaseHarm = Mathf.Max(((targetHurtDef * (1f + DefDes)) - hitData.HitAI.data.breakArm) * (1 - hitData.HitAI.data.breakArmProp), 0f);
            }

            // Diminishing formula h²/(h + 2d): h 850 and d 225 give 722500 / 1300 ≈ 555.8. With d
            // at 0 the damage equals h.
            float addHarm = tempHarm * tempHarm / (tempHarm + 2 * tempBaseHarm);
            // Multiplier 1 + (crit ? 0.5 + criHurtAdd : 0) − reduction + talent bonus: with no
            // crit and 0.1 reduction, 555.8 × 0.9 gives 500.
            float FinalHarm = addHarm * (1f + (isCritical ? 0.5f + hitData.HitAI.data.criHurtAdd : 0f) - targetHarmReduce + myHarmAdd);
            damageValue = (int)FinalHarm;
        } else if (hitData.HitDamageType == SkillDamageTypes.IsMagicAttack) {
            // Pure magic hits are also blocked by DefenseType 3.
            if (DefenseType == 2 || DefenseType == 3 || data.isMagicImuune) {
                if (IsPlayer()) {
                    ShowReduceBlood(DataSingleton<LocalizationMgr>.instance.GetValue("hint_mImmune"), Color.white, Constant.colM2P_T, Constant.colM2P_B, 0.1f);
                } else {
                    ShowReduceBlood(DataSingleton<LocalizationMgr>.instance.GetValue("hint_mImmune"), Color.white, Constant.colP2M_T, Constant.colP2M_B, 0.1f);
                }
                return 0;
            }

            if (hitData.HitAI != null) {
                myHarmAdd += hitData.HitAI.data.talentState.TalentThreeOneMAtk();
            }

            // Same formula as above, using magicStr, wisBase and penetration.
            AtkAdd = -(1f - hitData.HitAI.GetGainValue(NGainBuffType.magicStr));
            DefDes = -(1 - GetGainValue(NGainBuffType.wisBase));

            // Starts from the attacker's base magic strength snapshot.
            HarmOut = hitData.HitAI.aIPropertyModel.ConstMagicStr;
            if (isExtraHitData) {
                HarmOut = hitData.magicDamage;
            }

            finalDefValue = HarmOut * (1f + AtkAdd);
            if (Tools.IsCommonSkill(hitData, isExtraHitData)) {
                tempHarm = finalDefValue;
            } else {
                tempHarm = finalDefValue * Weight + magicDamage;
            }

            targetHurtDef = aIPropertyModel.ConstWisBase;

            // Magic defence after penetration, floored at 0.
            tempBaseHarm = Mathf.Max(((targetHurtDef * (1f + DefDes)) - hitData.HitAI.data.penetrate) * (1 - hitData.HitAI.data.penetrateProp), 0f);

            float addHarm = tempHarm * tempHarm / (tempHarm + 2 * tempBaseHarm);
            float FinalHarm = addHarm * (1f + (isCritical ? 0.5f + hitData.HitAI.data.criHurtAdd : 0f) - targetHarmReduce + myHarmAdd);
            damageValue = (int)FinalHarm;
        }

        // Normal hits split across segments with integer division: 500 over 3 hits gives 166 each.
        if (!isExtraHitData) {
            damageValue = damageValue / hitData.hitNumber;
        }

        // A multiplier below 0 would make damage negative; it is raised to 0.
        if (damageValue < 0) {
            damageValue = 0;
        }

        // Taunted victims take IsRidiculeMultiple times the damage.
        if (IsRidicule) {
            damageValue = (int)(damageValue * IsRidiculeMultiple);
        }

        // Bosses with protect HP at 0 take 20% more: 166 becomes 199.
        if (IsProtectWeek()) {
            damageValue = (int)(damageValue*1.2f);
        }
        #region 天赋分摊伤害
        // The talent may pass part of the damage to allies found through GetEnemyAIsByTag with
        // this tag, and returns what this AI keeps.
        damageValue = data.talentState.TalentThreeOneShareDamage(
            this,
            MonoSingleton<LevelManager>.instance.GetEnemyAIsByTag(GetRootGameObject().tag, true),
            damageValue, hitDamageType);

        //对手替自己承受伤害
        if (hitDamageType == SkillDamageTypes.IsPhsicalAttack) {
            // Physical hits can be partly taken by the attacker through TalentOppDamage.
            data.talentState.TalentOppDamage(this, hitData.HitAI, damageValue);
        }
        #endregion
        // The number is shown here only without a shield; the shield path in ReduceHP shows the
        // absorbed result instead.
        if (damageValue > 0 && data.effectShield == null) {
            if (isCritical) {
                string hintCritical = DataSingleton<LocalizationMgr>.instance.GetValue("hint_cri") + " " + damageValue;
                if (!IsPlayer()) {
                    ShowReduceBlood(hintCritical, Color.white, Constant.colCri_T, Constant.colCri_B, 0.1f);
                } else {
                    ShowReduceBlood(hintCritical, Color.white, Constant.colM2P_T, Constant.colM2P_B, 0.1f);
                }
            } else {
                string ReduceHPHint = damageValue + string.Empty;
                if (!IsPlayer()) {
                    ShowReduceBlood(ReduceHPHint, Color.white, Constant.colP2M_T, Constant.colP2M_B, 0.1f);
                } else {
                    ShowReduceBlood(ReduceHPHint, Color.white, Constant.colM2P_T, Constant.colM2P_B, 0.1f);
                }
            }

            // Life steal heals a living attacker: a rate of 0.1 on 500 damage restores 50 through
            // UpdateHP.
            if (hitData.HitAI != null && !hitData.HitAI.IsDead() && Tools.GetBaseSuckBlood(hitData.HitAI.data.suckBlood, hitData.HitAI.data.suckBloodProp) > 0) {
                float addBlood = Tools.GetBaseSuckBlood(hitData.HitAI.data.suckBlood, hitData.HitAI.data.suckBloodProp) * damageValue;
                hitData.HitAI.UpdateHP(hitData.HitAI.status.hp + (int)addBlood);
            }
        }
        // Normal hits always broadcast the final value, even 0, for anti-injury and skill life
        // steal.
        if (!isExtraHitData) {
            Messenger<int, AI>.Broadcast("ReduceHpAntiInjuryData", damageValue, this);
            Messenger<int, AI>.Broadcast("SkillSuckBlood", damageValue, hitData.HitAI);
        }
        return damageValue;
    }

    #endregion

    /// <summary>
    /// True at or above max, which also covers hp over max before UpdateHP clamps it.
    /// </summary>
    public bool IsFullHP() {
        return status.hp >= status.maxhp;
    }

    /// <summary>
    /// Ignored when no damage text was created.
    /// </summary>
    public void ShowReduceBlood(string text, Color color, Color colorF, Color ColorB, float StayDuration) {
        if (_damageText != null && _damageText.hudText != null) {
            _damageText.hudText.Add(text, color, colorF, ColorB, StayDuration);
        }
    }

    #region 如果被怪物攻击了，未与在战斗中的怪物将会加入目标战斗队列

    /// <summary>
    /// Spreads aggro from a real hitter. Traps are ignored, and allies in the same mobGroup join
    /// the fight before this AI targets the hitter itself.
    /// </summary>
    private void SetGroupTarget(GameObject hitterObject) {
        AI Aihitter = hitterObject.GetComponentInChildren<AI>();
        if (Aihitter == null) {
            return;
        }

        // Trap hitters never pull a group in.
        if (Aihitter.IsTrap()) {
            return;
        }

        // Non-player sides pull every living monster of the same mobGroup that is idle.
        if (!TeachGuildIsPlayer()) {
            //-----------------------如果被玩家攻击则将攻击者加入其奈的位置为目标队列-------------------------------------  
            for (int i = 0; i < MonoSingleton<LevelManager>.instance.MonsterAIs.Length; i++) {
                AI tempAi = MonoSingleton<LevelManager>.instance.MonsterAIs[i];
                // Dead monsters and those with no status are skipped; busy ones keep their current
                // state.
                if (tempAi != null && tempAi.status != null && !tempAi.IsDead() && data.mobGroup == tempAi.data.mobGroup) {
                    if (tempAi.IsIdleState()) {
                        tempAi.GotoTargetedState(hitterObject);
                    }
                }
            }

            // This AI then targets the hitter only if it has no target yet.
            if (_targetObject == null) {
                GotoTargetedState(hitterObject);
            }
        } else {
            // Player-tagged sides pull allies at positions 1 to 3 with the same mobGroup and no
            // target.
            for (int i = 0; i < MonoSingleton<LevelManager>.instance.PlayerAIs.Length; i++) {
                AI tempAi = MonoSingleton<LevelManager>.instance.PlayerAIs[i];
                if (data.mobGroup == tempAi.data.mobGroup && tempAi._targetObject == null && tempAi._aniCtrl.PositionCode >= 1 && tempAi._aniCtrl.PositionCode <= 3) {
                    tempAi.GotoTargetedState(hitterObject);
                }
            }

            if (_targetObject == null) {
                GotoTargetedState(hitterObject);
            }
        }
    }

    #endregion
    #region SendHitMessage 发送击中的消息  受大招技能后执行的方法
    /// <summary>
    /// Resolves who a finished attack hits, one frame after it was sent. Projectiles measure around
    /// the hit point; direct attacks use the skill target or a sector in front of the caster.
    /// </summary>
    private IEnumerator HitRoutine(HitData hitData, GameObject targetObject, bool IsProjectile = false) {
        // Yielding a plain value waits one frame before any damage is applied.
        yield return 1;

        float sqrMagnitude = 0f;
        float range = hitData.multiTargetRange;

        // Area hits also tell listeners to destroy decoration at the target.
        if (hitData.multiTargetType != MultiTargetType.None) {
            Messenger<GameObject>.Broadcast("DestroyDecoration", targetObject);
        }

        AI[] ais=null;

        if (IsProjectile) {
            if (hitData.multiTargetType == MultiTargetType.None) {
                if (targetObject) {
                    AI targetAI = targetObject.GetComponentInChildren<AI>();
                    // Single-target projectiles hit only an AI that LevelManager.FixedAI accepts.
                    if (targetAI != null && MonoSingleton<LevelManager>.instance.FixedAI(targetAI, 0, targetObject)) {
                        targetAI.GotoHitState(transform.parent.gameObject, hitData);
                    }
                }
            } else if (hitData.multiTargetType == MultiTargetType.Player) {
                // Player-area projectiles hit every enemy within range of the attacking AI named
                // in the hit data.
                ais = MonoSingleton<LevelManager>.instance.GetEnemyAIsByTag(GetRootGameObject().tag, false);
                foreach (AI ai in ais) {
                    //对玩家单位进行伤害,修改此语句 第三个参数自己的位置
                    if (hitData.HitAI.CheckTargetDistance(range, ai.GetRootGameObject()) && MonoSingleton<LevelManager>.instance.FixedAI(ai, 0, targetObject)) {
                        // The attacker passed on is this AI's root.
                        ai.GotoHitState(transform.parent.gameObject, hitData);
                    }
                }
            } else if (hitData.multiTargetType == MultiTargetType.Target && targetObject) {
                ais = MonoSingleton<LevelManager>.instance.GetEnemyAIsByTag(GetRootGameObject().tag, false);//产生伤害的AI
                if (ais != null) {
                    foreach (AI ai in ais) {
                        // Target-area projectiles measure 2D distance from the target object:
                        // range 3 hits enemies whose squared distance is 9 or less.
                        sqrMagnitude = Tools.Get2DSqrMagnitude(targetObject.transform.position, ai.GetPosition());
                        range = hitData.multiTargetRange * hitData.multiTargetRange;
                        if (sqrMagnitude <= range && MonoSingleton<LevelManager>.instance.FixedAI(ai, 0, targetObject)) {
                            ai.GotoHitState(transform.parent.gameObject, hitData);
                        }
                    }
                }
            }
        } else {
            //技能施放的AI
            if (hitData.multiTargetType == MultiTargetType.None) {
                // Direct single hits go only to the skill target, and only if it has an AI.
                if (_targetObjectForSkill != null && _targetObjectForSkill.GetComponentInChildren<AI>()) {             
                    _targetObjectForSkill.GetComponentInChildren<AI>().GotoHitState(transform.parent.gameObject, hitData);
                }
            } else if (hitData.multiTargetType == MultiTargetType.Player) {
                ais = MonoSingleton<LevelManager>.instance.GetEnemyAIsByTag(GetRootGameObject().tag, false);
                if (ais != null) {
                    foreach (AI ai in ais) {
                        // Player-area direct hits use a sector: range, included angle and offset
                        // angle around the caster's facing.
                        if (Tools.InSectorArea(range, hitData.IncludedAngle, hitData.OffsetAngle, GetRootGameObject(), ai.GetRootGameObject(), GetRootGameObject().transform.position, MultiTargetType.Player)) {
                            ai.GotoHitState(transform.parent.gameObject, hitData);
                        }
                    }
                }
            } else if (hitData.multiTargetType == MultiTargetType.Target && _targetObjectForSkill != null && _targetObjectForSkill.GetComponentInChildren<AI>()) {
                ais = MonoSingleton<LevelManager>.instance.GetEnemyAIsByTag(GetRootGameObject().tag, false);

                if (ais != null) {
                    foreach (AI ai in ais) {
                        // Target-area direct hits reach enemies within range of the skill target,
                        // measured from each enemy and widened by the target's agent radius.
                        if (ai.CheckTargetDistance(range, _targetObjectForSkill)) {
                            ai.GotoHitState(transform.parent.gameObject, hitData);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hit resolution is deferred one frame by HitRoutine.
    /// </summary>
    public void SendHitMessage(HitData hitData, GameObject targetObject, bool IsProjectile = false) {
        StartCoroutine(HitRoutine(hitData, targetObject, IsProjectile));
    }
    #endregion

    //检测攻击的范围
    public bool CheckTargetDistance(float distance, GameObject targetObject) {

        // An infinite range counts as in range even without a target.
        if (distance == float.PositiveInfinity) {
            return true;
        }

        // A missing target is never in range.
        if (null == targetObject) {
            return false;
        }

        NavMeshAgent tmpNavMeshAgent = targetObject.GetComponent<NavMeshAgent>();

        if (null != tmpNavMeshAgent) {
            // The target's agent radius is added: range 2 with radius 0.5 accepts squared
            // distances up to 6.25.
            distance += tmpNavMeshAgent.radius;
        }

        // Measured from this root's position to the target object's own position.
        float tmpSqrDistance = (GetPosition() - targetObject.transform.position).sqrMagnitude;
        bool isInRange = tmpSqrDistance <= distance * distance;
        return isInRange;
    }
    #endregion

    #region GetRootGameObject | GetPosition | IsDead | IsPlayer | IsTowerEnemy | IsMyPlayer |IsBoss等获取AI状态
    //获取父物体
    public GameObject GetRootGameObject() {
        // The AI lives on a child, so the parent is the character; an AI without a parent throws
        // here.
        return transform.parent.gameObject;
    }

    //获取AI的位置
    public Vector3 GetPosition() {
        return GetRootGameObject().transform.position;
    }

    //是否死亡
    public bool IsDead() {
        // Fake-dead characters are reported as alive even with hp at 1 or 0.
        if (data != null && data.isFadeDie) {
            return false;
        }
        // A missing status counts as alive.
        return null == status ?  false : status.hp <= 0;
    }

    //是否是玩家
    public bool IsPlayer()      { return GetRootGameObject().CompareTag("Player"); }
    /// <summary>
    /// Substring match, so any tag containing "Player" counts, unlike IsPlayer's exact match.
    /// </summary>
    public bool TeachGuildIsPlayer() { return GetRootGameObject().tag.Contains("Player"); }
    //是否是电脑
    public bool IsEnemy()       { return GetRootGameObject().CompareTag("Enemy"); }
    //是否是自己
    public bool IsMyPlayer()       { return GetRootGameObject().CompareTag("Player"); }
    //是否是炸弹
    public bool IsTrap()        { return GetRootGameObject().tag.Contains("Trap"); }
    //是否是BOss
    public bool IsBoss()        { return data.isBoss; }
    #endregion

    #region UpdateHP  DieDataStatistic   DropObject  HeroNoDeadCondition  ChangeSummonSkillUI  UpdateProtectHp  AddSkillPoint  OnDead  IsProtectWeek 各种状态的更新

    /// <summary>
    /// Refreshes HUD visibility and writes the clamped HP into status and the slider. Nothing
    /// happens after game over.
    /// </summary>
    public void UpdateHP(int newHp) {
        if (MonoSingleton<LevelManager>.instance.IsGameOvers) {
            return;
        }

        // Untargetable characters fade every HUD panel that follows their bar.
        if (IsNoChoose) {
            int cur = HUDRoot.transform.childCount;
            for (int i = 0; i < cur; i++) {
                UIFollowTarget temp = HUDRoot.transform.GetChild(i).GetComponent<UIFollowTarget>();
                if (temp != null) {
                    if (temp.target == _hpBar.gameObject.transform) {
                        UIPanel tempPanel = HUDRoot.transform.GetChild(i).GetComponent<UIPanel>();

                        if (tempPanel != null) {
                            tempPanel.alpha = 0f;
                        }
                    }
                }
            }
        }
        // Avatar info is refreshed for both sides in the listed PVP modes, otherwise only for
        // players.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP || MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss
            || MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp
            || MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.WorldBossUserRob) {
            MonoSingleton<UI_Fight>.instance.UpdateAvatarInfo(this);
        } else {
            if(IsPlayer()) {
                MonoSingleton<UI_Fight>.instance.UpdateAvatarInfo(this);
            }
        }

        // Outside the listed PVP-style modes, a monster's bar is hidden at full HP and shown from
        // its first loss; players always show theirs.
        if (MonoSingleton<GameControl>.instance.gameType != GameType.PVP && MonoSingleton<GameControl>.instance.gameType != GameType.Midas_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss
            && MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.RobShip && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp
            && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pve && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob) {

            if (!IsPlayer() && _hpBar != null && !IsMonsterSHowBlood) {
                if (status.maxhp == status.hp) {
                    _hpBar.gameObject.SetActive(false);
                } else {
                    // The latch stops this block from hiding the bar again after a heal to full.
                    IsMonsterSHowBlood = true;
                    _hpBar.gameObject.SetActive(true);
                }
            } else {
                if (IsPlayer() && _hpBar != null) {
                    _hpBar.gameObject.SetActive(true);
                }
            }
        }

        //是否还有前置塔 塔存在时 亮条隐藏
        if (FrontTowerAI!=null && FrontTowerAI.status.hp > 0) {
            // A living front tower keeps this bar hidden and the tower untargetable.
            HasFrontTower = true;
            _hpBar.gameObject.SetActive(false);
        } else if (FrontTowerAI!=null && FrontTowerAI.status.hp == 0) {
            // Exactly 0 on the front tower releases the bar and targeting.
            HasFrontTower = false;
            if (_hpBar) {
                _hpBar.gameObject.SetActive(true);
            }
        }

        // An unchanged value skips the write and slider update; the visibility work above has
        // already run.
        if (newHp == lastHp) {
            return;
        }

        status.hp = Mathf.Max(0, newHp);
        status.hp = Mathf.Min(MaxHp, newHp);
        // Remembered so repeated calls with the same value return early.
        lastHp = status.hp;
        if (status.hp < 0) {
            status.hp = 0;
        }

        // At 0 HP the bar and its parent are hidden.
        if (status.hp == 0 && _hpBar != null && _hpBar.gameObject.gameObject.activeInHierarchy) {
            NGUITools.SetActive(_hpBar.uiSlider.transform.parent.gameObject, false);
            if (_hpBar) {
                _hpBar.gameObject.SetActive(false);
            }
        } 

        if (null != _hpBar) {
            // The slider snaps to whole HP steps: 550 of 1100 shows 0.5.
            _hpBar.uiSlider.numberOfSteps = status.maxhp;
            _hpBar.uiSlider.value = (float)status.hp / status.maxhp;
        }
    }

    /// <summary>
    /// Recovers protect HP 5 s after its last break: instantly once the AI has no target if it
    /// broke, otherwise gradually.
    /// </summary>
    private void UpdateProtectHp() {
        // Only AIs with a gauge, below max, and at least 5 s after the last break.
        if (MaxProtectHp > 0f && status.protectHp < MaxProtectHp && Time.time - protectHpZeroTime > 5) {
            if (protectHpNeedFull) {
                // A broken gauge waits until IsNullTarget is true, then refills completely.
                if (IsNullTarget) {
                    status.protectHp = MaxProtectHp;
                    protectHpNeedFull = false;
                }
            } else {
                // Gradual recovery: a speed of 2 for 0.5 s of frame time adds 1, capped at max.
                status.protectHp += ProtectHpRecoverSpeed * Time.deltaTime;
                status.protectHp = Mathf.Min(status.protectHp, MaxProtectHp);
            }
        }
    }

    /// <summary>
    /// Adds or removes skill points within 0 to MaxSkillPoint; it does nothing while the cap is 0
    /// or less.
    /// </summary>
    public void AddSkillPoint(float point, bool isMagicDrop = false) {
        if (MaxSkillPoint > 0) {
            // The talent boosts positive gains that do not come from magic drops: 10 with a 0.2
            // talent becomes 12.
            if (point > 0 && !isMagicDrop && data.talentState.TalentThreeJTBF() > 0) {
                point = point * (1f + data.talentState.TalentThreeJTBF());
            }
            // Negative values drain points and stop at 0.
            status.skillPoint = status.skillPoint + point;
            if (status.skillPoint > MaxSkillPoint) {
                status.skillPoint = MaxSkillPoint;
            } else if (status.skillPoint < 0f) {
                status.skillPoint = 0f;
            }
        }
    }

    /// <summary>
    /// True for bosses whose protect HP is exhausted; GetDamageValue then adds 20%.
    /// </summary>
    private bool IsProtectWeek() {
        if (!status) {
            Debuger.Log("status is null");
        }

        // Non-bosses are never weakened.
        if (!IsBoss()) {
            return false;
        }

        // A boss with MaxProtectHp 0 starts at 0 and so always takes the bonus.
        if (status.protectHp <= 0f && MaxHp > 0) { 
            return true;
        }

        return false;
    }

    #endregion

    #region OnTargetDead 攻击对象死亡  UseSkill 开始使用技能

    /// <summary>
    /// Clears through the setter, so targetIsFinding is reset too.
    /// </summary>
    private void OnTargetDead() {
        _targetObject = null;
    }

    /// <summary>
    /// Tries to cast one skill: checks readiness, finds a target by the skill's rule, moves toward
    /// it, and fires once in range or when the skill needs no range. Returns true only when the
    /// skill was started.
    /// </summary>
    public virtual bool UseSkill(int skillIndex) {
        // Casting stops at game over, on death or fake death, or when the skill manager says the
        // skill cannot be used.
        if (MonoSingleton<LevelManager>.instance.IsGameOvers) {
            return false;
        }

        //说明角色死亡 无法使用技能
        if (IsDead()) {
            return false;
        }

        if (IsFadeDie()) {
            return false;
        }

        if (!_skillManager.IsUseable(skillIndex)) {
            return false;
        }

        // 如果正在使用此技能不能再次施放
        if (_skillManager.GetUsingSkillIndex() == skillIndex) {
            // The same skill cannot be recast while it is running.
            return false;
        }

        // 平A动作中可以释放其他技能，只有释放中不能再次施放技能
        if (_skillManager.IsUsingSkill() && _skillManager.GetUsingSkillIndex() != 0) {
            // Another skill may interrupt a basic attack (index 0), but not another skill.
            return false;
        }

        // These flags let healing, purify, shield, transform and summon skills fire without a
        // target in range.
        float SkillRange = _skillManager.GetSkillRange(skillIndex);
        bool Purify = _skillManager.GetIsAddBlood(skillIndex);
        bool isPurify = _skillManager.GetIsPurify(skillIndex);
        bool IsShield = _skillManager.GetIsShield(skillIndex);  //是否需要盾牌
        bool IsChengeModel = _skillManager.GetIsChangeModel(skillIndex);    

        bool isSummonGameObject = _skillManager.GetIsSummonGameObject(skillIndex);
        // Holds the skill's targeting rule, used below.
        SkillData skillData = Tools.GetSkillDataByIndex(skillIndex, this);

        //如果是怪物激发表
        if (SkillRange >= float.PositiveInfinity && _skillManager.CanUseSkill()) {
            // Infinite-range skills with no targeting rule fire at once without a target.
            if (skillData.skillFindTargetType == SkillFindTargetType.None) {
                Messenger<AI, int>.Broadcast("RolePlaySkillEvent", this, skillIndex);
                _skillManager.UseSkill(skillIndex, false);
                targetIsFinding = false;
                return true;
            } else if (skillData.skillFindTargetType == SkillFindTargetType.HpLeast) {
                // Each special search runs once per pending cast; targetIsFinding keeps the chosen
                // target until the skill fires or the target is cleared.
                if (!targetIsFinding) {
                    _targetObject = FindHpLeast(skillData, skillIndex);
                    targetIsFinding = true;
                }
            } else if (skillData.skillFindTargetType == SkillFindTargetType.Farthest) {
                if (!targetIsFinding) {
                    _targetObject = FindFarthestTarget(skillData, skillIndex);
                    targetIsFinding = true;
                }
            } else if (skillData.skillFindTargetType == SkillFindTargetType.Random) {
                if (!targetIsFinding) {
                    _targetObject = FindRandomOne(skillData, skillIndex);
                    targetIsFinding = true;
                }
            }
        }

        // Other skills fall back to the closest enemy when no target exists; heal and purify
        // skills do not.
        if (null == _targetObject && !Purify && !isPurify) {
            _targetObject = FindClosestTarget();
        }

        // The targeting rule is applied again for finite-range skills; the latch stops it
        // repeating for infinite-range ones.
        if (skillData.skillFindTargetType == SkillFindTargetType.HpLeast) {
            if (!targetIsFinding) {
                _targetObject = FindHpLeast(skillData,skillIndex);
                targetIsFinding = true;
            }
        } else if (skillData.skillFindTargetType == SkillFindTargetType.Farthest ) {
            if (!targetIsFinding) {
                _targetObject = FindFarthestTarget(skillData, skillIndex);
                targetIsFinding = true;
            } 
        } else if (skillData.skillFindTargetType == SkillFindTargetType.Random) {
            if (!targetIsFinding) {
                _targetObject = FindRandomOne(skillData, skillIndex);
                targetIsFinding = true;
            } 
        }

        // Moving toward the target happens whether or not the skill fires this call.
        GotoTargetedState(_targetObject);

        // In range, or a skill type that needs no range.
        if (CheckTargetDistance(SkillRange, _targetObject) || Purify || isPurify || IsShield || IsChengeModel || isSummonGameObject) {       
            // Firing clears the latch so the next cast searches again.
            if (_skillManager.CanUseSkill()) {                
                Messenger<AI, int>.Broadcast("RolePlaySkillEvent", this, skillIndex);                
                _skillManager.UseSkill(skillIndex, false);
                targetIsFinding = false;        
                return true;
            }
        }
        // Otherwise the active state is told which skill is waiting; a state with no handler
        // ignores the message.
        if (_curState != null){ 
            _curState.SendMessage("OnUseSkill", skillIndex, SendMessageOptions.DontRequireReceiver);
        }        
        return false;
    }
    #endregion

    #region Find...
    /**
	 * 寻找血量最低者
	 */
    public GameObject FindHpLeast(SkillData data, int skillIndex) {
        //<<将关卡的状态交给LevelManager>>
        if (!MonoSingleton<LevelManager>.instance.FightStart) {
            // Nothing is targeted before the fight starts.
            return null;
        }
        AI[] aiList;
        // Player-tagged sides search monsters, and everyone else searches players.
        if (TeachGuildIsPlayer()) {
            aiList = MonoSingleton<LevelManager>.instance.MonsterAIs;
        }else {
            aiList = MonoSingleton<LevelManager>.instance.PlayerAIs;
        }
        if (aiList == null) {
            return null;
        }

        float skillRange = _skillManager.GetSkillRange(skillIndex);
        // Search radius is the skill range plus the find range, compared squared: 5 + 3 gives 64.
        float sqrRange = (skillRange + data.findRange) * (skillRange + data.findRange);
        // Starts from the current target, which is returned unchanged when no candidate is in
        // range.
        GameObject target = _targetObject;
        int minHp = int.MaxValue;

        foreach (AI ai in aiList) {
            // Dead, fake-dead, unsearchable and tower-protected AIs are skipped here and in the
            // other searches.
            if (null == ai || ai.IsDead() || ai.NoInSearchArea || ai.IsFadeDie() || ai.HasFrontTower) {
                continue;
            }
            int hp = ai.status.hp;
            float sqrDistance = (GetPosition() - ai.GetPosition()).sqrMagnitude;
            // Uses <=, so with equal HP the later entry in the list wins.
            if (sqrDistance <= sqrRange && hp <= minHp) {
                target = ai.GetRootGameObject();
                minHp = hp;
            }
        }
        return target;
    }

    /// <summary>
    /// Picks uniformly among AIs in the search radius; returns null when none qualify rather than
    /// keeping the current target.
    /// </summary>
    public GameObject FindRandomOne(SkillData data, int skillIndex) {
        //<<将关卡的状态交给LevelManager>>
        if (!MonoSingleton<LevelManager>.instance.FightStart) {
            return null;
        }

        AI[] aiList;
        if (TeachGuildIsPlayer()) {
            aiList = MonoSingleton<LevelManager>.instance.MonsterAIs;
        } else {
            aiList = MonoSingleton<LevelManager>.instance.PlayerAIs;
        }

        if (aiList == null) {
            return null;
        }
        List<GameObject> objs = new List<GameObject>();

        float skillRange = _skillManager.GetSkillRange(skillIndex);
        float sqrRange = (skillRange + data.findRange) * (skillRange + data.findRange);
        for (int i = 0; i < aiList.Length; i++) {
            AI ai = aiList[i];
            if (null == ai || ai.IsDead() || ai.NoInSearchArea || ai.IsFadeDie() || ai.HasFrontTower) {
                continue;
            }
            float sqrDistance = (GetPosition() - ai.GetPosition()).sqrMagnitude;
            if (sqrDistance <= sqrRange) {
                objs.Add(ai.GetRootGameObject());
            }
        }
        if (objs.Count < 1) {
            return null;
        }
        // A fresh System.Random is created on each call.
        var seed = new System.Random();
        int randomIndex = seed.Next(0, objs.Count);
        return objs[randomIndex];
    }

    public GameObject FindFarthestTarget(SkillData data, int skillIndex) {
        //<<将关卡的状态交给LevelManager>>
        if (!MonoSingleton<LevelManager>.instance.FightStart) {
            return null;
        }
        AI[] aiList;
        if (TeachGuildIsPlayer()) {
            aiList = MonoSingleton<LevelManager>.instance.MonsterAIs;
        }else {
            aiList = MonoSingleton<LevelManager>.instance.PlayerAIs;
        }
        if (aiList == null) {
            return null;
        }

        float skillRange = _skillManager.GetSkillRange(skillIndex);
        //get findRange
        float sqrRange = (skillRange + data.findRange) * (skillRange + data.findRange);

        // Keeps the current target if no candidate is in range.
        GameObject target = _targetObject;
        float maxSqrDistance = float.MinValue;

        foreach (AI ai in aiList) {
            if (null == ai || ai.IsDead() || ai.NoInSearchArea || ai.IsFadeDie() || ai.HasFrontTower) {
                continue;
            }
            float sqrDistance = (GetPosition() - ai.GetPosition()).sqrMagnitude;
            // Uses >=, so with equal distance the later entry wins.
            if (sqrDistance <= sqrRange && sqrDistance >= maxSqrDistance) {
                target = ai.GetRootGameObject();
                maxSqrDistance = sqrDistance;
            }
        }
        return target;
    }

    //获取指定对象名的AI
    private AI[] getObjectAIListByName(AI[] tempAIList,string objectName)
    {
        // Narrows the list to living AIs whose root has the given name; if none match or the name
        // is empty, the full list is returned.
        AI[] aiList = tempAIList;
        if (!string.IsNullOrEmpty(objectName))
        {
            List<AI> objectNameList = new List<AI>();
            for (int i = 0; i < tempAIList.Length; i++)
            {
                AI ai = tempAIList[i];
                if (null != ai && !ai.IsDead() && ai.GetRootGameObject().name == objectName)
                {
                    objectNameList.Add(ai);
                }
            }
            if (objectNameList.Count >= 1)
            {
                aiList = objectNameList.ToArray();
            }
        }
        return aiList;
    }
    /**
	 * 寻找最近目标
	 * @param sight 视野，距离的平方，视野必须大于0，否则返回null
	 * @param attackName 攻击名
	 */
    public GameObject FindClosestTarget(float sight = 0f, string attackName = "")
    {
        //<<将关卡的状态交给LevelManager>>
        if (!MonoSingleton<LevelManager>.instance.FightStart)
        {
            // Returns the closest living, targetable enemy within sight, or the current target if
            // none qualifies. A sight of 0 means no limit, and any other value is a distance that
            // gets squared.
            return null;
        }
        AI[] aiList;
        if (TeachGuildIsPlayer())
        {
            // A non-empty attackName prefers enemies with that root name, falling back to all of
            // them when none are alive.
            aiList = getObjectAIListByName(MonoSingleton<LevelManager>.instance.MonsterAIs, attackName);
        }
        else
        {
            aiList = getObjectAIListByName(MonoSingleton<LevelManager>.instance.PlayerAIs, attackName);
        }
        if (aiList == null)
        {
            return null;
        }
        // Use max value.
        float sqrSight = float.PositiveInfinity;
        // sight 5 limits the search to squared distances of 25 or less.
        if (sight != 0)
        {
            sqrSight = sight * sight;
        }

        // Keeps the current target when nothing qualifies.
        GameObject target = _targetObject;
        float minSqrDistance = float.MaxValue;

        for (int i = 0; i < aiList.Length; i++)
        {
            AI ai = aiList[i];
            if (null == ai || ai.IsDead() || ai.NoInSearchArea || ai.IsFadeDie() || ai.HasFrontTower)
            {
                continue;
            }
            float sqrDistance = (GetPosition() - ai.GetPosition()).sqrMagnitude;
            // Uses <=, so with equal distance the later entry wins.
            if (sqrDistance <= sqrSight && sqrDistance <= minSqrDistance)
            {
                target = ai.GetRootGameObject();
                minSqrDistance = sqrDistance;
            }
        }

        return target;
    }
    #endregion

    /// <summary>
    /// 神界切磋
    /// </summary>
    /// <param name="_hp"></param>
    public void UpdateGuildPvpAI(int _hp, float _x, float _y, float _z, string _targetName) {
        // Only guild PVP clients apply the synced hp, position and target name directly, with no
        // clamp or bar update.
        if (GameCenter.instance.isGuildPvpClient) {
            status.hp = _hp;
            GetRootGameObject().transform.position = new Vector3(_x, _y, _z);
            AI targetAI = MonoSingleton<LevelManager>.instance.GetAiByName(_targetName);
            if (targetAI != null) {
                _targetObject = targetAI.GetRootGameObject();
            }
        }
    }

    /// <summary>
    /// 是否可移动
    /// </summary>
    /// <returns></returns>
    public bool IsMovable() {
        // Any living or fake-dead AI counts as movable.
        return !IsDead();
    }

    /// <summary>
    /// 获得AI的身高
    /// </summary>
    /// <returns></returns>
    public float GetHeight() {
        // Prefers the configured height, then the root's agent height, else 0; InitUI places the
        // HUD above this value.
        if (data.height > 0) {
            return data.height;
        }
        NavMeshAgent navMeshAgent = GetRootGameObject().GetComponent<NavMeshAgent>();

        if (null != navMeshAgent) {
            return navMeshAgent.height;
        }

        return 0;
    }

    #region Other Common Method
    /// <summary>
    /// 停止导航
    /// </summary>
    public void StopNavMeshAgent() {
        // Only an enabled agent on an active object is stopped.
        if (null != _navAgent && _navAgent.enabled && _navAgent.gameObject.activeInHierarchy) {
            _navAgent.Stop();
            _navAgent.ResetPath();
            // Moves the agent by the gap between the object and the agent's simulated next
            // position, so the agent snaps back to where the object stands.
            Vector3 offset = GetPosition() - _navAgent.nextPosition;
            if (!offset.Equals(Vector3.zero)) {
                _navAgent.Move(offset);
            }
        }
    }

    #endregion

    #region IsInPlayerCircle 是否处于某个位置区域
    /// <summary>
    /// Position 1 is always treated as inside the ring.
    /// </summary>
    private bool IsPositionOne() {
        return _aniCtrl.PositionCode == 1;
    }

    /// <summary>
    /// True when within RingValue of the position-1 player, measured squared from this transform.
    /// Position 1 is always inside, and double-click movement is always outside.
    /// </summary>
    public bool IsInPlayerCircle() {
        //20150604 add deal with "神界切磋打着斜线跑"
        if (IsPositionOne()) {
            return true;
        }

        if (isDoubleClickFloor) {
            return false;
        }

        // Without a position-1 player, every other AI is outside.
        GameObject playerOne = MonoSingleton<LevelManager>.instance.PosOnePlayer;
        
        if (playerOne != null) {
            // With RingValue 4, the AI is inside when the squared distance is under 16.
            float leng = Vector3.SqrMagnitude(this.transform.position - playerOne.transform.position);          
            if (leng < RingValue * RingValue) {
                return true;
            }
        }

        return false;
    }
    #endregion

    /// <summary>
    /// True if the configured immunity list contains this buff type, but only while protect HP is
    /// above 0.
    /// </summary>
    public bool HasImmunityBuffType(ImmunityBuffType buffType) {
        // A broken gauge, or one that was never filled, removes all immunities.
        if (status && status.protectHp <= 0) {
            return false;
        }
        for (int i = 0; i < data.immunityBuffType.Length; i++) {
            if (data.immunityBuffType[i] == buffType) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses MaxHp, not status.maxhp: 300 of 1000 is under 0.5.
    /// </summary>
    public bool IsHpLessThan(float percent) {
        return ((float)status.hp) / MaxHp < percent;
    }

    /// <summary>
    /// Decides whether IsDie skips sinking and waits 3 s instead.
    /// </summary>
    public bool IsDeadWithoutAnimation() {
        // A landification death effect always means the normal path.
        if (!string.IsNullOrEmpty(LandificationDieEffectName)) {
            return false;
        }

        // A dead-effect name on the last hit means no animation.
        if (_hitData != null && !string.IsNullOrEmpty(_hitData.deadEffectName)) {
            return true;
        }

        if (IsDeadNoPlayAnimation) {
            return true;
        }
        return false;
    }

    #region ReduceHpAfterShield    ReduceHP更改状态值  AfterReduceHP受伤后的状态更改  HurtDataStatistic  DelayAddMagicPowerPoint  GuildWaitResurrection  FadeDie死亡  ReBorn等状态更改以及事件处理
    /// <summary>
    /// Subtracts damage directly without consulting data.effectShield, then runs the shared
    /// post-damage handling.
    /// </summary>
    public void ReduceHpAfterShield(int damage, GameObject hitter = null, SkillDamageTypes skillDamageType = SkillDamageTypes.IsPhsicalAttack) {
        // Game over, traps and fake death ignore damage, as do players during the awakening
        // effect.
        if (MonoSingleton<LevelManager>.instance.IsGameOvers || IsTrap() || IsFadeDie()) {
            return;
        }

        if (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect() && IsPlayer()) {
            return;
        }

        // Negative damage is ignored rather than treated as healing.
        if (damage < 0) {
            return;
        }

        // Captured before subtracting so AfterReduceHP can react only to the hit that causes the
        // failure.
        bool IsGameFailBeforeReduce = MonoSingleton<LevelManager>.instance.IsAllMyPlayerDie() || Tools.IsGameFail();
        int OldHp = status.hp;

        // In WorldBoss mode only player-tagged AIs lose HP; the boss itself keeps its HP but the
        // damage is still recorded.
        if (MonoSingleton<GameControl>.instance.gameType != GameType.WorldBoss || IsMyPlayer()) {
            status.hp -= damage;
        }

        //触发天赋
        if (data.effectShield == null) {
            // The shield talent fires when HP crosses 20% of max: 1000 max going from 250 to 150
            // triggers it, and 150 to 100 does not.
            float oldHpPoint = OldHp * 1f / status.maxhp;
            float newHpPoint = status.hp * 1f / status.maxhp;
            if (oldHpPoint > 0.2f && newHpPoint <= 0.2f) {
                data.talentState.TalentShield(this);
            }
        }

        // Shares kill, reward and failure handling with ReduceHP.
        AfterReduceHP(damage, OldHp, IsGameFailBeforeReduce, hitter, skillDamageType);
    }

    /// <summary>
    /// 更改状态值
    /// </summary>
    /// <param name="damage"></param>
    /// <param name="hitter"></param>
    public void ReduceHP(int damage, GameObject hitter = null, SkillDamageTypes skillDamageType = SkillDamageTypes.IsPhsicalAttack) {
        // Same guards as ReduceHpAfterShield.
        if (MonoSingleton<LevelManager>.instance.IsGameOvers || IsTrap() || IsFadeDie()) {
            return;
        }

        if (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect() && IsPlayer()) {
            return;
        }

        if (damage < 0) {
            return;
        }

        // Checked before HP changes, so failure handling below reacts only to a hit that changes
        // the result.
        bool IsGameFailBeforeReduce = MonoSingleton<LevelManager>.instance.IsAllMyPlayerDie() || Tools.IsGameFail();

        int realDamage = 0;
        int OldHp = status.hp;
        // With a shield, only the part it lets through is subtracted and shown.
        if (data.effectShield != null) {
            // The shield decides how much of the damage for this type gets through.
            realDamage = data.effectShield.GetDamage(damage, skillDamageType);
            string hintReduceBlood = realDamage + string.Empty;
            if (!IsPlayer()) {
                ShowReduceBlood(hintReduceBlood, Color.white, Constant.colP2M_T, Constant.colP2M_B, 0.1f);
            } else {
                ShowReduceBlood(hintReduceBlood, Color.white, Constant.colM2P_T, Constant.colM2P_B, 0.1f);
            }

            // World boss HP is not reduced here; only players lose HP in that mode.
            if (MonoSingleton<GameControl>.instance.gameType != GameType.WorldBoss || IsMyPlayer()) {
                status.hp -= realDamage;
            }
        } else {
            realDamage = damage;
            int oldHpValue = status.hp;

            if (MonoSingleton<GameControl>.instance.gameType != GameType.WorldBoss || IsMyPlayer()) {
                status.hp -= damage;
            }

            //触发天赋
            float oldHpPoint = oldHpValue * 1f / status.maxhp;
            // Without a shield, the 20% talent threshold is checked the same way as in
            // ReduceHpAfterShield.
            float newHpPoint = status.hp * 1f / status.maxhp;
            if (oldHpPoint > 0.2f && newHpPoint <= 0.2f) {
                data.talentState.TalentShield(this);
            }
        }

        // The damage that actually reached HP is passed on.
        AfterReduceHP(realDamage, OldHp, IsGameFailBeforeReduce, hitter, skillDamageType);
    }

    /// <summary>
    /// Post-damage handling: statistics, teaching floor, fake-death and passive rescues, kill
    /// bookkeeping and magic drops, skill points for the attacker, and boss-kill failure.
    /// </summary>
    public void AfterReduceHP(int RealDamage , int OldHp, bool IsGameFailBeforeReduce, GameObject hitter = null, SkillDamageTypes skillDamageType = SkillDamageTypes.IsPhsicalAttack) {        
        string tempHeroId = data.heroID;

        // World boss totals and Activity1 damage goals count the damage here.
        HurtDataStatistic(RealDamage);

        int tempstatus = status.hp;

        status.hp = Mathf.Max(0, tempstatus);
        status.hp = Mathf.Min(MaxHp, tempstatus);
        
        // Player HP in the teaching level, or in a first fight before that mission is won, never
        // drops below 20% of MaxHp: 1000 keeps at least 200.
        if (IsPlayer()) {
            //这个是教学关的规则
            UserMissionInfo info = DataSingleton<UserMgr>.instance.GetMissionInfo("10105");
            if (Tools.IsTeach() || (MonoSingleton<LevelManager>.instance.isFirstFight && info.hasWin == false)) {
                // hp at 200 or below is set back to 200.
                if (status.hp <= MaxHp * 0.2) {
                    status.hp = (int)(MaxHp * 0.2);
                }
            }
        }


        if (status.hp <= 0) {
            //假死天赋
            if (!data.usedTalentZHSL) {
                // The fake-death talent saves the character once; FadeDie sets usedTalentZHSL so
                // it cannot repeat.
                float zhslValue = data.talentState.TalentThreeOneZHSL(this);
                if (zhslValue > 0) {
                    FadeDie();
                    return;
                }
            }

            // A Dead-condition passive can also cancel the death.
            if (_skillManager.TryPassiveSkill(PassiveSkillCondition.Dead, 0f, this)) {
                return;
            }
        }

        // A third talent hook runs on any hit that leaves HP at 0.
        if (status.hp <= 0) {
            //玩偶凶灵天赋
            data.talentState.TalentThreeOneWSXJ(this);
         }

        // Unsearchable characters skip kill rewards and attacker points.
        if (NoInSearchArea) {
            return;
        }

        // A killing blow is detected by damage reaching the old HP, even when the floor above kept
        // the character alive.
        if (RealDamage >= OldHp) {
            // Teach_Guild counts deaths of positions 1 to 3 that are not teach heroes.
            if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild) {
                if (_aniCtrl.PositionCode >= 1 && _aniCtrl.PositionCode <= 3 && !data.isTeachHero) {
                    MonoSingleton<UI_Fight>.instance.TGPlayerDieNumber++;
                }

                // The die record is written once per death.
                if (!isDie) {
                    Tools.RecordGuildDieInfor(hitter, this);
                }

                isDie = true;
                if (data.isTeachHero) {
                    // Slot 1 or 2 revives here after the configured wait; higher slots are
                    // broadcast for another listener to handle.
                    int index = Tools.DealWithGuildResurrection(tempHeroId);

                    if (index != 0 && index > 0 && index <= 2) {
                        StartCoroutine(GuildWaitResurrection(DataSingleton<ConstantMgr>.instance.GetValue("TeachGuildReResurrectionTime"), index));
                    }

                    if (index > 2) {
                        Messenger<float, int>.Broadcast("TeachGuildReResurrectionMonster", DataSingleton<ConstantMgr>.instance.GetValue("TeachGuildReResurrectionTime"), index);
                    }
                }
            } else if(MonoSingleton<GameControl>.instance.gameType == GameType.LightFight) {
                // LightFight records each killing blow.
                Tools.RecordLightDieInfor(hitter, this);
            }

            // Monster kills by a player-tagged hitter drop magic power unless DealWithMagicPower
            // turned it off.
            if (GetRootGameObject().tag == "Monster" && hitter && hitter.tag == "Player" && IsShowMagicPower) {
                MagicModel mm = new MagicModel();

                mm.MagicEffect = MonoSingleton<InitPlayer>.instance.MagicPowerEffect;
                mm.MagicHit = MonoSingleton<InitPlayer>.instance.MagicPowerHit;

                // A summon's kill credits its master; otherwise only hitters at positions 1 to 3
                // are credited, and any other case leaves TargetGo unset.
                if (hitter.GetComponentInChildren<AI>() && hitter.GetComponentInChildren<AI>().IsSummonObject && hitter.GetComponentInChildren<AI>().SummonMasterAI) {
                    mm.TargetGo = hitter.GetComponentInChildren<AI>().SummonMasterAI.GetRootGameObject();
                } else if (hitter.GetComponentInChildren<AI>() && hitter.GetComponentInChildren<AI>()._aniCtrl.PositionCode >= 1 && hitter.GetComponentInChildren<AI>()._aniCtrl.PositionCode <= 3) {
                    mm.TargetGo = hitter;
                }

                mm.BeHitterAI = this;

                Messenger<MagicModel>.Broadcast("MaigcDrop", mm);
            }
        }

        // The attacker gets points for the share of MaxHp it removed, capped at 1.
        if (hitter && hitter.GetComponentInChildren<AI>()) {
            float damagePct = (float)RealDamage / MaxHp;
            if (damagePct >= 1) {
                damagePct = 1;
            }
            // 200 damage of 1000 with SelfTotalMagicPower 100 and a constant of 0.4 gives
            // (int)(0.2 × 100 × 0.6) = 12 points.
            int addSkillPoint = (int)(damagePct * SelfTotalMagicPower * (1 - DataSingleton<ConstantMgr>.instance.GetValue("KillGOGetMagicPower")));
            StartCoroutine(DelayAddMagicPowerPoint(hitter.GetComponentInChildren<AI>(), addSkillPoint));
        }
																		 
        // Failure is announced only on the hit that causes it.
        if (!IsGameFailBeforeReduce) {
            if (MonoSingleton<LevelManager>.instance.IsAllMyPlayerDie() || Tools.IsGameFail()) {
                // Only a boss hitter triggers the boss-kill failure message, and SendGameFailOnce
                // is cleared just before it.
                if (hitter && hitter.GetComponentInChildren<AI>() && hitter.GetComponentInChildren<AI>().IsBoss()) {
                    MonoSingleton<LevelManager>.instance.SendGameFailOnce = false;
                    Messenger<string>.Broadcast("GameFailPlayerAIAnimation", Tools.GetGameFailInfor("4", "BossKill"));
                }
            }
        }
    }

    private void HurtDataStatistic(int RealDamage) {
        //世界BOSS 每次受到的伤害
        if (MonoSingleton<GameControl>.instance.gameType == GameType.WorldBoss) {
            // Every hit adds to the world boss total, including hits that did not lower the boss's
            // HP.
            MonoSingleton<LevelManager>.instance.worldBossTotalDamage = MonoSingleton<LevelManager>.instance.worldBossTotalDamage + RealDamage;
        }

        // Activity1 damage goals count damage on the named monster.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Activity1 && MonoSingleton<ActivityCondition>.IsExist()) {
            if (MonoSingleton<UI_Mission>.IsExist() && MonoSingleton<ActivityCondition>.instance.IsDamageStatistic() && GetRootGameObject().name == MonoSingleton<ActivityCondition>.instance.conditionModel.monsterName) {
                MonoSingleton<UI_Mission>.instance.AddActivityLevelHurt(RealDamage);
            }
        }
    }

    /// <summary>
    /// Delivers the attacker's points 1.5 s after the hit.
    /// </summary>
    IEnumerator DelayAddMagicPowerPoint(AI hitAI, float addSkillPoint) {
        yield return new WaitForSeconds(1.5f);
        // The attacker may have been destroyed during the wait; Unity's null check then skips the
        // gain.
        if (hitAI) {
            hitAI.AddSkillPoint(addSkillPoint);
        }
    }


    /// <summary>
    /// Revives a teach-guild slot after the wait, if it is still pending and the game has not
    /// ended.
    /// </summary>
    IEnumerator GuildWaitResurrection(float waitTime ,int UserIndex) {
        yield return new WaitForSeconds(waitTime);
        // Removing the index first makes sure the same slot is revived only once.
        if (MonoSingleton<LevelManager>.instance.NeedResurrectionData.Contains(UserIndex) && !MonoSingleton<LevelManager>.instance.IsGameOvers) {
            MonoSingleton<LevelManager>.instance.NeedResurrectionData.Remove(UserIndex);
            Tools.GuildDoResurrection(UserIndex);
        }
    }

    /// <summary>
    /// Talent fake death: hp stays at 1 so IsDie never triggers. The death animation plays, buffs
    /// are stripped, and ReBorn restores the character after 3 s.
    /// </summary>
    private void FadeDie() {
        status.hp = 1;
        // While set, IsDead reports false, damage is ignored and the Find* searches skip this AI.
        data.isFadeDie = true;
        // The talent is spent, so AfterReduceHP will not use it again.
        data.usedTalentZHSL = true;
        _aniCtrl.Play("die", false, true);
        NoBuffForever = true;
        Messenger<AI>.Broadcast("RemoveAllEffect", this);
        // Started by name, which lets it be stopped by name.
        StartCoroutine("ReBorn");
    }

    /// <summary>
    /// Waits at least 3 s of game time, and longer while time is stopped, then restores HP from the
    /// talent ratio.
    /// </summary>
    public IEnumerator ReBorn() {
        float beginTime = Time.time;
        // The wait keeps going while TimeManager reports time as stopped, even after the 3 s have
        // passed.
        while (Time.time - beginTime < 3 || MonoSingleton<TimeManager>.instance.IsStopTime()) {
            yield return null;
        }
        float rebornRatio = data.talentState.TalentThreeOneZHSL(this);
        // A 0.3 ratio with MaxHp 1000 revives at 300 HP.
        status.hp = (int)(MaxHp * rebornRatio);
        data.isFadeDie = false;

        GameObject effectPrefab = MonoSingleton<ResourceManager>.instance.Load("FX/e_dragon_relive", typeof(GameObject), false, false) as GameObject;
        GameObject effect = Instantiate(effectPrefab) as GameObject;
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("FX/e_dragon_relive");
        effect.transform.position = GetPosition();
        _aniCtrl.PlayIdle();
        NoBuffForever = false;
    }

    /// <summary>
    /// Skill-driven fake death with a given revive ratio and wait; unlike FadeDie, it does not
    /// spend the talent.
    /// </summary>
    public void FadeDieForSkill(float rebornHp, float waitTime) {
        status.hp = 1;
        data.isFadeDie = true;
        _aniCtrl.Play("die", false, true);
        NoBuffForever = true;
        Messenger<AI>.Broadcast("RemoveAllEffect", this);

        // The revive ratio and wait are passed to SkillReborn.
        StartCoroutine(SkillReborn(rebornHp, waitTime));
    }

    /// <summary>
    /// Same wait rule as ReBorn, using the skill's own wait time.
    /// </summary>
    private IEnumerator SkillReborn(float rebornHp, float waitTime) {      
        float beginTime = Time.time;
        while (Time.time - beginTime < waitTime || MonoSingleton<TimeManager>.instance.IsStopTime()) {
            yield return null;
        }
        // rebornHp is a fraction of MaxHp: 0.5 gives half HP.
        status.hp = (int)(MaxHp * rebornHp);
        data.isFadeDie = false;
        _aniCtrl.PlayIdle();
        NoBuffForever = false;
    }

    /// <summary>
    /// Scales MaxHp and the live combat stats by one ratio; status and the aIPropertyModel snapshot
    /// are not changed.
    /// </summary>
    public void ChangePropertyByRatio(float ratio) {
        AI attacker = this;
        // 1000 with ratio 1.5 becomes 1500. A later buff change on any of these stats recomputes
        // it from the snapshot and drops this scaling for that stat.
        int AttackerMaxHp = (int)(attacker.MaxHp * ratio);
        AIData attackerAiData = attacker.data;

        attacker.MaxHp = AttackerMaxHp;
        attackerAiData.attBase *= ratio;
        attackerAiData.magicStr *= ratio;
        attackerAiData.defBase *= ratio;
        attackerAiData.wisBase *= ratio;
        attackerAiData.cri *= ratio;
        attackerAiData.breakArm *= ratio;
        attackerAiData.attSpe *= ratio;
        attackerAiData.evaBase *= ratio;
        attackerAiData.harmReduce *= ratio;
        attackerAiData.suckBlood *= ratio;
        attackerAiData.cureAdd *= ratio;
    }

    /// <summary>
    /// Read by IsDead, damage guards and the target searches.
    /// </summary>
    public bool IsFadeDie() {
        if (data != null && data.isFadeDie) {
            return true;
        }

        return false;
    }

    /*
	 * 其他方法
	 */
    #region 其他方法
    void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(GetPosition(), 1f);
        if (!string.IsNullOrEmpty(data.monsterId))
            Tools.DrawGizmosString(data.monsterId, transform.position);
    }
    #endregion

    /// <summary>
    /// 跑到
    /// </summary>
    /// <param name="_position">位置</param>
    public void RunTo(Vector3 _position) {
        // Turns the agent's position and rotation updates back on, which UpdateNavAgent and
        // game-over handling may have turned off.
        _navAgent.SetDestination(_position);
        _navAgent.updatePosition = _navAgent.updateRotation = true;
    }

    Vector3 LastPosition = Vector3.zero;
    /// <summary>
    /// The manual on/off switch behind IsON.
    /// </summary>
    bool _inOn = true;
    /// <summary>
    /// When true, IsON stays true while LevelManager plays a movie.
    /// </summary>
    public bool IsIgnoreMovie {
        get { return isIgnoreMovie; }
        set { isIgnoreMovie = value; }
    }
    /// <summary>
    /// Update's gate: false when switched off, or during a LevelManager movie unless movies are
    /// ignored; with no LevelManager, only the manual switch counts.
    /// </summary>
    public bool IsON {
        get { return 
                _inOn && ( isIgnoreMovie || 
                         !(MonoSingleton<LevelManager>.IsExist() && MonoSingleton<LevelManager>.instance.isPlayMovie)
                         )
                     ; 
        }

        set { _inOn = value; }
    }
    #endregion
}
