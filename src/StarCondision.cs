/*
 * Tracks the three star objectives of a level and the level's pass flag, and keeps the mission
 * panel's labels, colours and icons in step with them. Awake copies each configured condition's
 * task name from the scene table. Start then finds which of ten condition types sits at each of
 * the three positions, reads its settings through GetPassMonsterName, and seeds the panel either
 * from the configuration or from SaveLevelData before running one evaluation. From then on Update,
 * once the fight has started, calls UpdateCondision every frame; that method advances the fight
 * clock TempHeroNumberTime and re-evaluates each position's star. Kill and pickup counters are
 * public fields that this class reads and restores but never increases.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
/// <summary>
/// 星星条件类
/// </summary>


public class StarCondision : MonoSingleton<StarCondision>
{
    /// <summary>
    /// The level's condition set. Each model can switch on several condition types, each tied to
    /// one of the three task positions. Every lookup in this class scans the whole array, so when
    /// two models claim the same type and position the later one wins. Start swaps the array for
    /// one built-in model in hunting mode, and for the saved models when restoring a save.
    /// </summary>
    public ConditionTypeModel[] conditionTypeModels;
	//终点条件
    public bool IsGameVictory;
    public string IsGameVictoryMonsterName;
    /// <summary>
    /// With IsGameVictory set, the pass rule at the end of UpdateCondision marks IsPass once this
    /// count is zero or below. This class only reads it, so it has to be lowered from outside.
    /// </summary>
    public int IsGameVictoryMonsterNumber;
    /// <summary>
    /// Pickup pass rule: with this set, IsPass is marked once IsPickUpGameVictoryGoodsNumber is
    /// zero or below, checked on every evaluation.
    /// </summary>
    public bool IsPickUpGameVictory;
    public int IsPickUpGameVictoryGoodsNumber;
    /// <summary>
    /// Goods picked up so far. Every position that uses condition type 7 compares it with
    /// MaxPickedUpGoodsNumber. Start seeds it from SaveLevelData when restoring; otherwise it keeps
    /// its current value, 0 unless set from outside.
    /// </summary>
    [HideInInspector]
    public int PickedUpGoodsNumber;
    /// <summary>
    /// Target for condition type 7, parsed in Start from the position's PickUpGoodNumber. One field
    /// serves all three positions, so if two positions used type 7, the target parsed later would
    /// apply to both.
    /// </summary>
    private int MaxPickedUpGoodsNumber;
    /// <summary>
    /// Chests picked up so far. Condition type 8 compares it with MaxPickedUpChestNumber, and Start
    /// restores it from SaveLevelData when not on a fresh start.
    /// </summary>
    [HideInInspector]
    public int PickedUpChestNumber;
    private int MaxPickedUpChestNumber;
    //通关时间
    public float GameVictoryTime;
	//失败条件
    public float IsGameFailureMaxTime;
    public string IsGameFailureRoleDieInformation;
    /// <summary>
    /// Reach pass rule: each evaluation asks Tools.isReach whether the object named by
    /// IsReachGameVictoryVisitor is within 2.5 units of IsReachGameVictoryDestination, and if so it
    /// marks IsPass.
    /// </summary>
    public bool IsReachGameVictory;
    public string IsReachGameVictoryVisitor;
    public GameObject IsReachGameVictoryDestination;
    public bool IsReachGameFail;
    public string IsReachGameFailVisitor;
    public GameObject IsReachGameFailDestination;
    [HideInInspector]
    public float CurrentTime;
    [HideInInspector]
    public int Chour;
    [HideInInspector]
    public int CMinute;
    [HideInInspector]
    public int CScond;
    [HideInInspector]
    public float temp;
    [HideInInspector]
    private float temp01;
    [HideInInspector]
    public int CurrentScond;
    /// <summary>
    /// Time limit in seconds for condition type 3. A star of that type is on while PassInt &gt;=
    /// TempHeroNumberTime. For example, with 180 it holds at 179.6 s of counted time and drops at
    /// 180.1 s.
    /// </summary>
    [HideInInspector]
    public float PassInt;
    private UILabel ShowTimeUl;
    /// <summary>
    /// Counted fight time in seconds. Only UpdateCondision adds to it, and only when the game is
    /// not over and time is not stopped, so paused spans are left out. All time limits and clock
    /// labels read it.
    /// </summary>
    private float TempHeroNumberTime;

    /// <summary>
    /// Results of the three star objectives. Types 1, 3, 5, 6, 7, 8 and 9 recompute them on every
    /// evaluation. Types 2 and 4 only ever set them true, so once earned they stay earned; type 10
    /// settles them once in Start.
    /// </summary>
    [HideInInspector]
    public bool FirstStar;
    [HideInInspector]
    public bool SecondStar;
    [HideInInspector]
    public bool ThirdStar;

    /// <summary>
    /// Condition type chosen for each position, 1 to 9, matching the cases in UpdateCondision. It
    /// stays 0 when the position has no condition. It also stays 0 for type 10, because Start's
    /// case for 10 settles the star itself without setting this field, so UpdateCondision skips
    /// that position.
    /// </summary>
    [HideInInspector]
    public int FirstStarConditionType;
    [HideInInspector]
    public int SecondStarConditionType;
    [HideInInspector]
    public int ThirdStarConditionType;
    /// <summary>
    /// Live-hero count that the type 1 objective must keep. Start takes it from GetLiveHeroNumber,
    /// and Update takes it once more after a little counted fight time. After that it is fixed, so
    /// the objective holds while no hero counted at that moment falls.
    /// </summary>
    private int ControllerHeroN;

    /// <summary>
    /// Kill counters read by condition type 2: one overall and one per position. Start restores
    /// them from SaveLevelData when not on a fresh start; nothing in this class adds to them.
    /// </summary>
    [HideInInspector]
    public int KillMonsterNumber;
    [HideInInspector]
    public int FirstKillMonsterNumber;
    [HideInInspector]
    public int SecondKillMonsterNumber;
    [HideInInspector]
    public int ThirdKillMonsterNumber;
    [HideInInspector]
    public int WriteMonsterNumber;
    /// <summary>
    /// Kill target per position for condition type 2, parsed in Start from the position's
    /// MonsterNumber with int.Parse.
    /// </summary>
    [HideInInspector]
    public int FirstWriteMonsterNumber;
    [HideInInspector]
    public int SecondWriteMonsterNumber;
    [HideInInspector]
    public int ThirdWriteMonsterNumber;
    private int HeroTotal;
    private int CurrentHeroNumber;
    [HideInInspector]
    public int PassMonsterNumber;

    [HideInInspector]
    public string PassMonsterName = string.Empty;
    [HideInInspector]
    public int PassXLSMonsterNumber;
    /// <summary>
    /// Level pass flag. The pass rules at the end of UpdateCondision only ever set it true; nothing
    /// in this class sets it back to false.
    /// </summary>
    [HideInInspector]
    public bool IsPass;

    /// <summary>
    /// Latched reach results for condition type 4, one per position. UpdateCondision sets them true
    /// when a listed object reaches its destination in time and never clears them; Start can also
    /// restore them from SaveLevelData.
    /// </summary>
    [HideInInspector]
    public bool IsReachTargetF;
    [HideInInspector]
    public bool IsReachTargetS;
    [HideInInspector]
    public bool IsReachTargetT;

    /// <summary>
    /// Condition type 9 flags, one per position. Each starts true and drops to false for good on
    /// the first evaluation that finds the watched object within range of its destination. The star
    /// follows the flag.
    /// </summary>
    [HideInInspector]
    public bool NIsReachTargetF = true;
    [HideInInspector]
    public bool NIsReachTargetS = true;
    [HideInInspector]
    public bool NIsReachTargetT = true;
    [HideInInspector]
    public float KillMonsterTime;
    /// <summary>
    /// Kill time limit per position for condition type 2. A value of -1 marks an untimed objective,
    /// where reaching the kill target alone earns the star.
    /// </summary>
    [HideInInspector]
    public float FKillMonsterTime;
    [HideInInspector]
    public float SKillMonsterTime;
    [HideInInspector]
    public float TKillMonsterTime;
    /// <summary>
    /// Per-position switch for the type 2 label: true shows the running clock as mm:ss, false shows
    /// kills against the target.
    /// </summary>
    private bool KillMonsterIsContollerTime;
    private bool FKillMonsterIsContollerTime;
    private bool SKillMonsterIsContollerTime;
    private bool TKillMonsterIsContollerTime;
    [HideInInspector]
    public float ReachTargetTime;
    /// <summary>
    /// Hero count taken in Start from GetStartHeroNumber.
    /// </summary>
    private int BookHeroNumber;
    private string PassTime = string.Empty;
    /// <summary>
    /// One-shot guard for Update's second sample of ControllerHeroN: it is true until that sample
    /// is taken and false for the rest of the run.
    /// </summary>
    private bool HeroNumberController = true;

    /// <summary>
    /// Comma-separated names of the objects that may reach the destination, for condition type 4,
    /// per position. Start expands any entry spelled player, in any case, into the three player
    /// names before use.
    /// </summary>
    private string PReachF = string.Empty;
    private string PReachS = string.Empty;
    private string PReachT = string.Empty;

    /// <summary>
    /// Objects resolved from the name lists, index for index with the split list. Entries whose
    /// name cannot be resolved stay null. UpdateCondision rebuilds these arrays on every evaluation
    /// through LevelManager.FindTarget.
    /// </summary>
    private GameObject[] PReachGoF;
    private GameObject[] PReachGoS;
    private GameObject[] PReachGoT;
    /// <summary>
    /// Destination name for type 4. Each type 4 case in Start overwrites it and resolves it at once
    /// into that position's ReachTargetGo field, so each position's destination is fixed before the
    /// next case reuses the field.
    /// </summary>
    private string ReachTargetName = string.Empty;
    private GameObject ReachTargetGoF;
    private GameObject ReachTargetGoS;
    private GameObject ReachTargetGoT;

    /// <summary>
    /// Name lists for condition type 9 per position, read from the configuration in Start.
    /// </summary>
    private string NPReachF = string.Empty;
    private string NPReachS = string.Empty;
    private string NPReachT = string.Empty;

    /// <summary>
    /// The watched object for condition type 9 per position. GetVisitor takes it straight from the
    /// model's IsNotReachTargetVisitor reference, and it is null when no model matches.
    /// </summary>
    private GameObject NPReachGoF;
    private GameObject NPReachGoS;
    private GameObject NPReachGoT;
    /// <summary>
    /// Destination objects for condition type 9, found by name in Start. When either this or the
    /// watched object is null the range check cannot fire, so the star stays on.
    /// </summary>
    private GameObject NReachTargetGoF;
    private GameObject NReachTargetGoS;
    private GameObject NReachTargetGoT;


    private string FixHeroName = string.Empty;
    /// <summary>
    /// NPC name for condition type 5 at the first position, read from the HeroName column in Start.
    /// </summary>
    [HideInInspector]
    public string FFixHeroName = string.Empty;
    /// <summary>
    /// Source of the type 5 star for the first position; the star mirrors it on every evaluation.
    /// It starts true and nothing in this class sets it false, so the star stays on unless it is
    /// changed from outside.
    /// </summary>
    [HideInInspector]
    public bool FFixHeroNameRe = true;
    private GameObject FFixHeroGameObject;
    private AI FFixHeroAI;

    [HideInInspector]
    public string SFixHeroName = string.Empty;
    [HideInInspector]
    public bool SFixHeroNameRe = true;
    private GameObject SFixHeroGameObject;
    private AI SFixHeroAI;

    [HideInInspector]
    public string TFixHeroName = string.Empty;
    [HideInInspector]
    public bool TFixHeroNameRe = true;
    private GameObject TFixHeroGameObject;
    private AI TFixHeroAI;

    /// <summary>
    /// Hero health threshold for condition type 6 as a fraction of max HP, e.g. 0.3 for 30 percent.
    /// One field serves every position, so the value Start parses last applies to all type 6
    /// objectives.
    /// </summary>
    private float HeroBloodValue;
    private float FHeroBloodValue;
    private float SHeroBloodValue;
    private float THeroBloodValue;
    /// <summary>
    /// Lowest hero health percent found by the last IsGetHeroBloodValueTaskStar call. It is 0 if a
    /// checked hero is dead and 100 if no hero was checked; the type 6 labels display it.
    /// </summary>
    [HideInInspector]
    public int CurrentHeroBloodLowValue;
    [HideInInspector]
    public int CurrentFHeroBloodLowValue;
    [HideInInspector]
    public int CurrentSHeroBloodLowValue;
    [HideInInspector]
    public int CurrentTHeroBloodLowValue;

    /// <summary>
    /// LevelManager instance cached in Start; the methods below still fetch
    /// MonoSingleton&lt;LevelManager&gt;.instance directly each time.
    /// </summary>
    LevelManager lm;

    private string txtAllContents = string.Empty;
    /// <summary>
    /// Copies of the three task names as the panel holds them at the end of Start.
    /// </summary>
    [HideInInspector]
    public string missionText1;
    [HideInInspector]
    public string missionText2;
    [HideInInspector]
    public string missionText3;

    /// <summary>
    /// MaxTime of condition type 4 for each position, read at the top of Start, before either array
    /// swap. An empty string means no type 4 objective at that position; a value of 0 or below is
    /// treated as no time limit.
    /// </summary>
    private string TFirstMaxTime;
    private string TSecondMaxTime;
    private string TThirdMaxTime;

    private float refreshTime;

    protected override void OnRelease()
    {
        base.OnRelease();
    }
    void SetStarCondision()
    {
    }
    /// <summary>
    /// Initialises StarDataManager and fills the task names of the configured conditions before
    /// this object's Start runs. That way the names are in place when Start reads them back through
    /// GetPassMonsterName as TaskName2.
    /// </summary>
    void Awake()
    {
        DataSingleton<StarDataManager>.instance.InitData();
        UpdateTaskName();
    }
    /// <summary>
    /// Copies the mission's three task names onto the condition models. For every enabled condition
    /// type in every model, the name that matches that condition's task position is written into
    /// its task-name field. A condition whose position is none of the three keeps its existing
    /// name.
    /// </summary>
    void UpdateTaskName()
    {
        // Scene-table lookups keyed by the current mission id from GameControl, one per task slot,
        // each reading its column by the SceneTypeKey name.
        SceneTypeMgr stm = DataSingleton<SceneTypeMgr>.instance;
        string guanqia = MonoSingleton<GameControl>.instance.missionId;
        string taskName1 = stm._GetValueByPropertyName(guanqia, SceneTypeKey.taskName1.ToString());
        string taskName2 = stm._GetValueByPropertyName(guanqia, SceneTypeKey.taskName2.ToString());
        string taskName3 = stm._GetValueByPropertyName(guanqia, SceneTypeKey.taskName3.ToString());

        // With no models from the inspector there is nothing to fill, and the three names read
        // above are dropped.
        if (conditionTypeModels != null && conditionTypeModels.Length > 0)
        {
            for (int i = 0; i < conditionTypeModels.Length; i++)
            {
                // Reads go through ctm but writes go through conditionTypeModels[i]. This keeps
                // each write on the array element whether ConditionTypeModel is a class or a
                // struct.
                ConditionTypeModel ctm = conditionTypeModels[i];
                if (ctm.IsLiveHero)
                {
                    // Each of the three position tests is independent, so a single model whose
                    // types sit at different positions gets a different name for each type.
                    if (ctm.IsLiveHeroTaskPosition == TaskPositionModel.FirstPositon)
                    {
                        conditionTypeModels[i].IsLiveHeroTaskName = taskName1;
                    }
                    if (ctm.IsLiveHeroTaskPosition == TaskPositionModel.SecondPosition)
                    {
                        conditionTypeModels[i].IsLiveHeroTaskName = taskName2;
                    }
                    if (ctm.IsLiveHeroTaskPosition == TaskPositionModel.ThirdPositon)
                    {
                        conditionTypeModels[i].IsLiveHeroTaskName = taskName3;
                    }
                }
                if (ctm.IsKillNumberMonster)
                {
                    if (ctm.IsKillNumberMonsterTaskPosition == TaskPositionModel.FirstPositon)
                    {
                        conditionTypeModels[i].IsKillNumberMonsterTaskName = taskName1;
                    }
                    if (ctm.IsKillNumberMonsterTaskPosition == TaskPositionModel.SecondPosition)
                    {
                        conditionTypeModels[i].IsKillNumberMonsterTaskName = taskName2;
                    }
                    if (ctm.IsKillNumberMonsterTaskPosition == TaskPositionModel.ThirdPositon)
                    {
                        conditionTypeModels[i].IsKillNumberMonsterTaskName = taskName3;
                    }
                }
                if (ctm.IsLimitedPass)
                {
                    if (ctm.IsLimitedPassTaskPosition == TaskPositionModel.FirstPositon)
                    {
                        conditionTypeModels[i].IsLimitedPassTaskName = taskName1;
                    }
                    if (ctm.IsLimitedPassTaskPosition == TaskPositionModel.SecondPosition)
                    {
                        conditionTypeModels[i].IsLimitedPassTaskName = taskName2;
                    }
                    if (ctm.IsLimitedPassTaskPosition == TaskPositionModel.ThirdPositon)
                    {
                        conditionTypeModels[i].IsLimitedPassTaskName = taskName3;
                    }
                }
                if (ctm.IsReachTarget)
                {
                    if (ctm.IsReachTargetTaskPosition == TaskPositionModel.FirstPositon)
                    {
                        conditionTypeModels[i].IsReachTargetTaskName = taskName1;
                    }
                    if (ctm.IsReachTargetTaskPosition == TaskPositionModel.SecondPosition)
                    {
                        conditionTypeModels[i].IsReachTargetTaskName = taskName2;
                    }
                    if (ctm.IsReachTargetTaskPosition == TaskPositionModel.ThirdPositon)
                    {
                        conditionTypeModels[i].IsReachTargetTaskName = taskName3;
                    }
                }
                if (ctm.IsNPCLive)
                {
                    if (ctm.IsNPCLiveTaskPosition == TaskPositionModel.FirstPositon)
                    {
                        conditionTypeModels[i].IsNPCLiveTaskName = taskName1;
                    }
                    if (ctm.IsNPCLiveTaskPosition == TaskPositionModel.SecondPosition)
                    {
                        conditionTypeModels[i].IsNPCLiveTaskName = taskName2;
                    }
                    if (ctm.IsNPCLiveTaskPosition == TaskPositionModel.ThirdPositon)
                    {
                        conditionTypeModels[i].IsNPCLiveTaskName = taskName3;
                    }
                }
                if (ctm.IsHeroBlood)
                {
                    if (ctm.IsHeroBloodValuePosition == TaskPositionModel.FirstPositon)
                    {
                        conditionTypeModels[i].IsHeroBloodValueTaskName = taskName1;
                    }
                    if (ctm.IsHeroBloodValuePosition == TaskPositionModel.SecondPosition)
                    {
                        conditionTypeModels[i].IsHeroBloodValueTaskName = taskName2;
                    }
                    if (ctm.IsHeroBloodValuePosition == TaskPositionModel.ThirdPositon)
                    {
                        conditionTypeModels[i].IsHeroBloodValueTaskName = taskName3;
                    }
                }
                if (ctm.IsPickUpGood)
                {
                    if (ctm.IsPickUpGoodPositon == TaskPositionModel.FirstPositon)
                    {
                        conditionTypeModels[i].IsPickUpGoodTaskName = taskName1;
                    }
                    if (ctm.IsPickUpGoodPositon == TaskPositionModel.SecondPosition)
                    {
                        conditionTypeModels[i].IsPickUpGoodTaskName = taskName2;
                    }
                    if (ctm.IsPickUpGoodPositon == TaskPositionModel.ThirdPositon)
                    {
                        conditionTypeModels[i].IsPickUpGoodTaskName = taskName3;
                    }
                }
                if (ctm.IsPickUpChest)
                {
                    if (ctm.IsPickUpChestPosition == TaskPositionModel.FirstPositon)
                    {
                        conditionTypeModels[i].IsPickUpChestTaskName = taskName1;
                    }
                    if (ctm.IsPickUpChestPosition == TaskPositionModel.SecondPosition)
                    {
                        conditionTypeModels[i].IsPickUpChestTaskName = taskName2;
                    }
                    if (ctm.IsPickUpChestPosition == TaskPositionModel.ThirdPositon)
                    {
                        conditionTypeModels[i].IsPickUpChestTaskName = taskName3;
                    }
                }
                // The type 9 name is stored in IsNotReachTargetTargetName, which is the field
                // GetPassMonsterName returns as TaskName2 for type 9.
                if (ctm.IsNotReachTarget)
                {
                    if (ctm.IsNotReachTargetPosition == TaskPositionModel.FirstPositon)
                    {
                        conditionTypeModels[i].IsNotReachTargetTargetName = taskName1;
                    }
                    if (ctm.IsNotReachTargetPosition == TaskPositionModel.SecondPosition)
                    {
                        conditionTypeModels[i].IsNotReachTargetTargetName = taskName2;
                    }
                    if (ctm.IsNotReachTargetPosition == TaskPositionModel.ThirdPositon)
                    {
                        conditionTypeModels[i].IsNotReachTargetTargetName = taskName3;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mission panel state taken from UI_Mission; every label, colour and icon change in this class
    /// is written here.
    /// </summary>
    MissionContext contents;
    InitPlayer initPlayer;
    /// <summary>
    /// Builds the star setup. It has to run before UpdateCondision's first evaluation, because that
    /// method reads contents, the recorded condition types and the per-type settings prepared here.
    /// Each position goes through the same steps: find its type, read its settings, write the
    /// initial panel text and, except for type 10, record the type.
    /// </summary>
    void Start()
    {
        contents = MonoSingleton<UI_Mission>.instance.Context;
        initPlayer = MonoSingleton<InitPlayer>.instance;
        // Read before the hunting block below replaces conditionTypeModels, so these limits come
        // from the models present at this point.
        TFirstMaxTime = GetPassMonsterName("1", "4", StarPropertyName.MaxTime);
        TSecondMaxTime = GetPassMonsterName("2", "4", StarPropertyName.MaxTime);
        TThirdMaxTime = GetPassMonsterName("3", "4", StarPropertyName.MaxTime);
        // Hunting mode discards the configured conditions and builds one model with three
        // objectives: type 10 at the first position, type 6 hero health at the second and type 3
        // time limit at the third.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Monster_Hunting)
        {

            conditionTypeModels = new ConditionTypeModel[1];
            string huntTaskNames = DataSingleton<LocalizationMgr>.instance.GetValue("HuntTaskName");
            ConditionTypeModel huntConditionTypeModel = new ConditionTypeModel();
            huntConditionTypeModel.IsFirstGroup = true;
            // The localized HuntTaskName value is split on '&', and parts 0, 1 and 2 name the
            // three objectives. A value with fewer than three parts throws
            // IndexOutOfRangeException at these indexings.
            huntConditionTypeModel.IsFirstGroupTargetName = huntTaskNames.Split('&')[0];
            huntConditionTypeModel.IsFirstGroupTargetPosition = TaskPositionModel.FirstPositon;
            huntConditionTypeModel.IsHeroBlood = true;
            // The constant is a percentage scaled to a fraction, so 30 becomes 0.3. That is the
            // form IsGetHeroBloodValueTaskStar compares against hp divided by max HP.
            huntConditionTypeModel.IsHeroBloodValue = DataSingleton<ConstantMgr>.instance.GetValue("HuntingHeroBlood") * 0.01f;
            huntConditionTypeModel.IsHeroBloodValueTaskName = huntTaskNames.Split('&')[1];
            // The health objective names the three player slots. GetPassMonsterName returns this
            // list as HeroName for type 6, and the health check passes it on to LevelManager.
            huntConditionTypeModel.IsHeroBloodTargets = "Player1,Player2,Player3";
            huntConditionTypeModel.IsHeroBloodValuePosition = TaskPositionModel.SecondPosition;
            huntConditionTypeModel.IsLimitedPass = true;
            huntConditionTypeModel.IsLimitedPassMaxTime = DataSingleton<ConstantMgr>.instance.GetValue("HuntingLimitedTime");
            huntConditionTypeModel.IsLimitedPassTaskName = huntTaskNames.Split('&')[2];
            huntConditionTypeModel.IsLimitedPassTaskPosition = TaskPositionModel.ThirdPositon;
            conditionTypeModels[0] = huntConditionTypeModel;
        }
        lm = MonoSingleton<LevelManager>.instance;
        SaveLevelData SLD = MonoSingleton<SaveLevelData>.instance;
        // Counts the heroes placed for this level; see GetStartHeroNumber.
        BookHeroNumber = GetStartHeroNumber();
        // Each call yields "" or "1" to "10" for the condition type at that position.
        string first = GetConditionType("l1", "1");//获取任务类型
        string second = GetConditionType("l1", "2");
        string third = GetConditionType("l1", "3");
        // An empty result means no objective at this position, and the matching StarConditionType
        // field stays 0.
        if (!string.IsNullOrEmpty(first))
        {
            switch (first)
            {
                // Type 1: the required live count is sampled here. Update takes one more sample
                // once fight time has started counting.
                case "1":
                    contents.lbl1_2 = GetPassMonsterName("1", "1", StarPropertyName.TaskName2);//业务逻辑
                    FirstStarConditionType = 1;
                    ControllerHeroN = GetLiveHeroNumber();
                    contents.MissionIcon1 = "mission_01";
                    break;
                case "2":
                    contents.MissionIcon1 = "mission_02";
                    FirstWriteMonsterNumber = int.Parse(GetPassMonsterName("1", "2", StarPropertyName.MonsterNumber));//业务引用
                    // A kill objective is timed only when its MaxTime is present and not 0.
                    // Otherwise the else branch marks it untimed with -1 and the label counts
                    // kills instead.
                    if (!string.IsNullOrEmpty(GetPassMonsterName("1", "2", StarPropertyName.MaxTime)) && float.Parse(GetPassMonsterName("1", "2", StarPropertyName.MaxTime)) != 0)
                    {
                        //计时
                        FKillMonsterIsContollerTime = true;
                        contents.lbl1_2 = GetPassMonsterName("1", "2", StarPropertyName.TaskName2);//业务逻辑
                        if (initPlayer.LevelNumber == 1)
                        {
                            // A fresh start shows the limit as mm:ss; a MaxTime of 90 shows 01:30.
                            contents.lbl1_3 = GetTimeString(GetPassMonsterName("1", "2", StarPropertyName.MaxTime));
                        }
                        else
                        {
                            // Otherwise the saved kill time is shown. It is formatted with the
                            // invariant culture, so the decimal point is '.', then cut at '.' to
                            // whole seconds because GetTimeString parses an integer. So 75.6
                            // becomes 75 and shows 01:15.
                            contents.lbl1_3 = GetTimeString(SLD.KillMonsterTime.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.')[0]);
                        }
                        FKillMonsterTime = int.Parse(GetPassMonsterName("1", "2", StarPropertyName.MaxTime));//业务引用
                    }
                    else
                    {
                        // -1 is the untimed marker that UpdateCondision tests, where reaching the
                        // kill count alone earns the star.
                        FKillMonsterTime = -1f;
                        FKillMonsterIsContollerTime = false;
                        contents.lbl1_2 = GetPassMonsterName("1", "2", StarPropertyName.TaskName2);//业务逻辑
                        if (initPlayer.LevelNumber == 1)
                        {
                            contents.lbl1_3 = "0/" + GetPassMonsterName("1", "2", StarPropertyName.MonsterNumber);
                        }
                        else
                        {
                            // Restored progress: saved overall kills against this position's
                            // target, e.g. 4/10.
                            contents.lbl1_3 = SLD.KillMonsterNumber + "/" + GetPassMonsterName("1", "2", StarPropertyName.MonsterNumber);
                        }
                    }

                    FirstStarConditionType = 2;
                    break;
                case "3":
                    contents.MissionIcon1 = "mission_01";
                    contents.lbl1_2 = GetPassMonsterName("1", "3", StarPropertyName.TaskName2);//业务逻辑
                    if (initPlayer.LevelNumber == 1)
                    {
                        // Type 3 limit comes from the configuration on a fresh start and from
                        // SaveLevelData otherwise. GetPassTimeFromExcel takes the limit from
                        // whichever position holds type 3, not necessarily this one.
                        PassInt = float.Parse(GetPassTimeFromExcel());//业务引用
                    }
                    else
                    {
                        PassInt = SLD.CurrentPassTime;
                    }
                    // The label shows the configured limit even when PassInt came from the save;
                    // with no type 3 setting found it reads 00:00.
                    contents.lbl1_3 = GetTimeString(float.Parse(GetPassTimeFromExcel()).ToString());
                    FirstStarConditionType = 3;
                    break;
                case "4":
                    contents.MissionIcon1 = "mission_02";
                    contents.lbl1_2 = GetPassMonsterName("1", "4", StarPropertyName.TaskName2);//业务逻辑
                    PReachF = GetPassMonsterName("1", "4", StarPropertyName.TargetName);//业务引用
                    ReachTargetName = GetPassMonsterName("1", "4", StarPropertyName.ReachObject);//业务引用


                    // Each entry equal to player, ignoring case, is handed to Tools.displace with
                    // the three player names as the replacement, so one word in the configuration
                    // covers every player slot. The loop bound re-splits the list on each pass.
                    for (int i = 0; i < PReachF.Split(',').Length; i++)
                    {
                        if (PReachF.Split(',')[i].ToLower() == "player")
                        {
                            PReachF = Tools.displace(PReachF, PReachF.Split(',')[i], "Player1,Player2,Player3");
                        }
                    }


                    // One slot per name. A name GameObject.Find cannot resolve leaves null, and
                    // the distance checks in UpdateCondision skip null slots.
                    PReachGoF = new GameObject[PReachF.Split(',').Length];
                    for (int i = 0; i < PReachF.Split(',').Length; i++)
                    {
                        if (GameObject.Find(PReachF.Split(',')[i]) != null)
                        {
                            PReachGoF[i] = GameObject.Find(PReachF.Split(',')[i]);//查找目标列表
                        }
                    }
                    // Destination for this position; if it is null, the reach check in
                    // UpdateCondision cannot succeed.
                    ReachTargetGoF = GameObject.Find(ReachTargetName);//查找目的地物体

                    // ReachTargetTime takes the position's limit on a fresh start. Otherwise it
                    // takes the saved value, cut at '.' to whole seconds.
                    if (initPlayer.LevelNumber == 1)
                    {
                        if (!string.IsNullOrEmpty(TFirstMaxTime))
                        {
                            ReachTargetTime = float.Parse(TFirstMaxTime);
                        }
                    }
                    else
                    {
                        ReachTargetTime = float.Parse(SLD.ReachTargetTime.ToString().Split('.')[0].ToString());//历史保存
                    }
                    // Both tests leave the progress label empty when there is no usable limit.
                    // UpdateCondision relies on that: an empty label is how it recognises an
                    // untimed reach objective, which any arrival completes.
                    if (string.IsNullOrEmpty(TFirstMaxTime))
                    {
                        contents.lbl1_3 = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(TFirstMaxTime) && float.Parse(TFirstMaxTime) <= 0)
                    {
                        contents.lbl1_3 = string.Empty;
                    }
                    FirstStarConditionType = 4;
                    break;
                case "5":
                    contents.MissionIcon1 = "mission_01";
                    contents.lbl1_2 = GetPassMonsterName("1", "5", StarPropertyName.TaskName2);//业务逻辑
                    // Name of the NPC for the type 5 objective; the star itself follows
                    // FFixHeroNameRe.
                    FFixHeroName = GetPassMonsterName("1", "5", StarPropertyName.HeroName);//业务引用
                    if (initPlayer.LevelNumber == 1)
                    {
                        contents.lbl1_3 = "0/1";
                    }
                    else
                    {
                        if (SLD.FirstStar)
                        {
                            contents.lbl1_3 = "0/1";
                        }
                        else
                        {
                            contents.lbl1_3 = "1/1";
                        }
                    }

                    FirstStarConditionType = 5;
                    break;
                case "6":
                    contents.MissionIcon1 = "mission_01";
                    contents.lbl1_2 = GetPassMonsterName("1", "6", StarPropertyName.TaskName2);//业务逻辑
                    // Health threshold as a fraction. The initial label shows it in percent, cut
                    // at the decimal point, so 0.3 gives (100/30).
                    HeroBloodValue = float.Parse(GetPassMonsterName("1", "6", StarPropertyName.HeroBloodValue));//业务引用
                    if (initPlayer.LevelNumber == 1)
                    {
                        contents.lbl1_3 = "(100/" + (HeroBloodValue * 100).ToString().Split('.')[0] + ")";
                    }
                    else
                    {
                        // When restoring, the label shows the saved lowest health percent against
                        // the threshold cast to int, e.g. 62/30.
                        contents.lbl1_3 = SLD.CurrentHeroBloodLowValue + "/" + ((int)(HeroBloodValue * 100)).ToString();
                    }
                    FirstStarConditionType = 6;
                    break;
                case "7":
                    contents.MissionIcon1 = "mission_02";
                    contents.lbl1_2 = GetPassMonsterName("1", "7", StarPropertyName.TaskName2);//业务逻辑
                    // Goods target parsed from PickUpGoodNumber. The label starts from the current
                    // or saved count, e.g. 0/3.
                    MaxPickedUpGoodsNumber = int.Parse(GetPassMonsterName("1", "7", StarPropertyName.PickUpGoodNumber));//业务引用
                    if (initPlayer.LevelNumber == 1)
                    {
                        contents.lbl1_3 = PickedUpGoodsNumber + "/" + MaxPickedUpGoodsNumber;
                    }
                    else
                    {
                        // When restoring, the saved count replaces the current one, so
                        // UpdateCondision continues counting from it.
                        PickedUpGoodsNumber = SLD.PickedUpGoodsNumber;
                        contents.lbl1_3 = SLD.PickedUpGoodsNumber + "/" + MaxPickedUpGoodsNumber;
                    }
                    contents.lbl1_2Color = Color.white;
                    contents.lbl1_3Color = Color.white;
                    FirstStarConditionType = 7;
                    break;
                case "8":
                    contents.MissionIcon1 = "mission_02";
                    contents.lbl1_2 = GetPassMonsterName("1", "8", StarPropertyName.TaskName2);//业务逻辑
                    // Chest target: GetPassMonsterName maps PickUpGoodNumber to the chest count
                    // for type 8.
                    MaxPickedUpChestNumber = int.Parse(GetPassMonsterName("1", "8", StarPropertyName.PickUpGoodNumber));//业务引用
                    if (initPlayer.LevelNumber == 1)
                    {
                        contents.lbl1_3 = PickedUpChestNumber + "/" + MaxPickedUpChestNumber;
                    }
                    else
                    {
                        PickedUpChestNumber = SLD.PickedUpChestNumber;
                        contents.lbl1_3 = PickedUpChestNumber + "/" + MaxPickedUpChestNumber;
                    }
                    contents.lbl1_2Color = Color.white;
                    contents.lbl1_3Color = Color.white;
                    FirstStarConditionType = 8;
                    break;
                case "9":
                    contents.MissionIcon1 = "mission_01";
                    contents.lbl1_2 = GetPassMonsterName("1", "9", StarPropertyName.TaskName2);//业务逻辑
                    NPReachF = GetPassMonsterName("1", "9", StarPropertyName.TargetName);//业务引用
                    // The watched object comes straight from the model's object reference through
                    // GetVisitor rather than from a name lookup.
                    NPReachGoF = GetVisitor("1", "9");
                    NReachTargetGoF = GameObject.Find(GetPassMonsterName("1", "9", StarPropertyName.ReachObject));//查找目的地物体
                    // A type 9 objective starts met, with empty progress text and green labels,
                    // until the watched object reaches the destination.
                    contents.lbl1_3 = string.Empty;
                    contents.lbl1_2Color = Color.green;
                    contents.lbl1_3Color = Color.green;
                    FirstStarConditionType = 9;
                    break;
                case "10":
                    {
                        contents.MissionIcon1 = "mission_01";
                        contents.lbl1_2 = GetPassMonsterName("1", "10", StarPropertyName.TaskName2);//业务逻辑

                        // Hunting boss health rate from the user hunt data, parsed with
                        // float.Parse, so a non-numeric value throws FormatException.
                        float bossHpRate = float.Parse(DataSingleton<UserHuntMgr>.instance.GetValue(UserHuntKey.bossHpRate.ToString()));
                        // Exact comparison: only a stored rate of exactly 1 earns the star. This
                        // case sets the star and panel once and leaves FirstStarConditionType at
                        // 0, so UpdateCondision never revisits it.
                        if (bossHpRate == 1)
                        {
                            contents.lbl1_3 = "1/1";
                            contents.lbl1_2Color = Color.green;
                            contents.lbl1_3Color = Color.green;
                            FirstStar = true;
                        }
                        else
                        {
                            contents.lbl1_3 = "0/1";
                            contents.lbl1_2Color = Color.white;
                            contents.lbl1_3Color = Color.white;
                            FirstStar = false;
                        }
                    }
                    break;
            }
        }

        // The second position follows the same steps with the lbl2 fields and S-prefixed state.
        // Its type 6 branch, when not on a fresh start, writes the label only when the saved
        // FirstStar flag is set.
        if (!string.IsNullOrEmpty(second))
        {
            switch (second)
            {
                case "1":
                    contents.MissionIcon2 = "mission_01";
                    contents.lbl2_2 = GetPassMonsterName("2", "1", StarPropertyName.TaskName2);//业务逻辑
                    SecondStarConditionType = 1;
                    ControllerHeroN = GetLiveHeroNumber();
                    break;
                case "2":
                    contents.MissionIcon2 = "mission_02";
                    SecondWriteMonsterNumber = int.Parse(GetPassMonsterName("2", "2", StarPropertyName.MonsterNumber));//业务引用
                    if (!string.IsNullOrEmpty(GetPassMonsterName("2", "2", StarPropertyName.MaxTime)) && float.Parse(GetPassMonsterName("2", "2", StarPropertyName.MaxTime)) != 0)
                    {
                        SKillMonsterIsContollerTime = true;
                        contents.lbl2_2 = GetPassMonsterName("2", "2", StarPropertyName.TaskName2);//业务逻辑
                        if (initPlayer.LevelNumber == 1)
                        {
                            contents.lbl2_3 = GetTimeString(GetPassMonsterName("2", "2", StarPropertyName.MaxTime));
                        }
                        else
                        {
                            contents.lbl2_3 = GetTimeString(SLD.KillMonsterTime.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.')[0]);
                        }
                        SKillMonsterTime = int.Parse(GetPassMonsterName("2", "2", StarPropertyName.MaxTime));//业务引用
                    }
                    else
                    {
                        SKillMonsterTime = -1f;
                        SKillMonsterIsContollerTime = false;
                        contents.lbl2_2 = GetPassMonsterName("2", "2", StarPropertyName.TaskName2);//业务逻辑
                        if (initPlayer.LevelNumber == 1)
                        {
                            contents.lbl2_3 = "0/" + GetPassMonsterName("2", "2", StarPropertyName.MonsterNumber);
                        }
                        else
                        {
                            contents.lbl2_3 = SLD.KillMonsterNumber + "/" + GetPassMonsterName("2", "2", StarPropertyName.MonsterNumber);
                        }
                    }
                    SecondStarConditionType = 2;
                    break;
                case "3":
                    contents.MissionIcon2 = "mission_01";
                    contents.lbl2_2 = GetPassMonsterName("2", "3", StarPropertyName.TaskName2);//业务逻辑
                    if (initPlayer.LevelNumber == 1)
                    {
                        PassInt = float.Parse(GetPassTimeFromExcel());//业务引用
                    }
                    else
                    {
                        PassInt = SLD.CurrentPassTime;
                    }
                    contents.lbl2_3 = GetTimeString(float.Parse(GetPassTimeFromExcel()).ToString());
                    SecondStarConditionType = 3;
                    break;
                case "4":
                    contents.MissionIcon2 = "mission_02";
                    contents.lbl2_2 = GetPassMonsterName("2", "4", StarPropertyName.TaskName2);//业务逻辑
                    PReachS = GetPassMonsterName("2", "4", StarPropertyName.TargetName);//业务引用
                    ReachTargetName = GetPassMonsterName("2", "4", StarPropertyName.ReachObject);//业务引用


                    for (int i = 0; i < PReachS.Split(',').Length; i++)
                    {
                        if (PReachS.Split(',')[i].ToLower() == "player")
                        {
                            PReachS = Tools.displace(PReachS, PReachS.Split(',')[i], "Player1,Player2,Player3");
                        }
                    }

                    PReachGoS = new GameObject[PReachS.Split(',').Length];
                    for (int i = 0; i < PReachS.Split(',').Length; i++)
                    {
                        if (GameObject.Find(PReachS.Split(',')[i]) != null)
                        {
                            PReachGoS[i] = GameObject.Find(PReachS.Split(',')[i]);//查找目标列表
                        }
                    }
                    ReachTargetGoS = GameObject.Find(ReachTargetName);//查找目的地物体



                    if (initPlayer.LevelNumber == 1)
                    {
                        if (!string.IsNullOrEmpty(TSecondMaxTime))
                        {
                            ReachTargetTime = float.Parse(TSecondMaxTime);
                        }
                    }
                    else
                    {
                        ReachTargetTime = float.Parse(SLD.ReachTargetTime.ToString().Split('.')[0].ToString());//历史保存
                    }

                    if (string.IsNullOrEmpty(TSecondMaxTime))
                    {
                        contents.lbl2_3 = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(TSecondMaxTime) && float.Parse(TSecondMaxTime) <= 0)
                    {
                        contents.lbl2_3 = string.Empty;
                    }
                    SecondStarConditionType = 4;
                    break;
                case "5":
                    contents.MissionIcon2 = "mission_01";
                    contents.lbl2_2 = GetPassMonsterName("2", "5", StarPropertyName.TaskName2);//业务逻辑
                    SFixHeroName = GetPassMonsterName("2", "5", StarPropertyName.HeroName);//业务引用
                    if (initPlayer.LevelNumber == 1)
                    {
                        contents.lbl2_3 = "0/1";
                    }
                    else
                    {
                        if (SLD.FirstStar)
                        {
                            contents.lbl2_3 = "0/1";
                        }
                        else
                        {
                            contents.lbl2_3 = "1/1";
                        }
                    }
                    SecondStarConditionType = 5;
                    break;
                case "6":
                    contents.MissionIcon2 = "mission_01";
                    contents.lbl2_2 = GetPassMonsterName("2", "6", StarPropertyName.TaskName2);//业务逻辑
                    // HeroBloodValue is shared, so this overwrites any threshold that a type 6
                    // objective at the first position parsed above.
                    HeroBloodValue = float.Parse(GetPassMonsterName("2", "6", StarPropertyName.HeroBloodValue));//业务引用
                    if (initPlayer.LevelNumber == 1)
                    {
                        contents.lbl2_3 = "(100/" + (HeroBloodValue * 100).ToString().Split('.')[0] + ")";
                    }
                    else
                    {
                        if (SLD.FirstStar)
                        {
                            contents.lbl2_3 = SLD.CurrentHeroBloodLowValue + "/" + ((int)(HeroBloodValue * 100)).ToString();
                        }
                    }
                    SecondStarConditionType = 6;
                    break;
                case "7":
                    contents.MissionIcon2 = "mission_02";
                    contents.lbl2_2 = GetPassMonsterName("2", "7", StarPropertyName.TaskName2);//业务逻辑
                    MaxPickedUpGoodsNumber = int.Parse(GetPassMonsterName("2", "7", StarPropertyName.PickUpGoodNumber));//业务引用
                    if (initPlayer.LevelNumber == 1)
                    {
                        contents.lbl2_3 = PickedUpGoodsNumber + "/" + MaxPickedUpGoodsNumber;
                    }
                    else
                    {
                        PickedUpGoodsNumber = SLD.PickedUpGoodsNumber;
                        contents.lbl2_3 = SLD.PickedUpGoodsNumber + "/" + MaxPickedUpGoodsNumber;
                    }
                    contents.lbl2_2Color = Color.white;
                    contents.lbl2_3Color = Color.white;
                    SecondStarConditionType = 7;
                    break;
                case "8":
                    contents.MissionIcon2 = "mission_02";
                    contents.lbl2_2 = GetPassMonsterName("2", "8", StarPropertyName.TaskName2);//业务逻辑
                    MaxPickedUpChestNumber = int.Parse(GetPassMonsterName("2", "8", StarPropertyName.PickUpGoodNumber));//业务引用
                    if (initPlayer.LevelNumber == 1)
                    {
                        contents.lbl2_3 = PickedUpChestNumber + "/" + MaxPickedUpChestNumber;
                    }
                    else
                    {
                        PickedUpChestNumber = SLD.PickedUpChestNumber;
                        contents.lbl2_3 = PickedUpChestNumber + "/" + MaxPickedUpChestNumber;
                    }
                    contents.lbl2_2Color = Color.white;
                    contents.lbl2_3Color = Color.white;
                    SecondStarConditionType = 8;
                    break;
                case "9":
                    contents.MissionIcon2 = "mission_02";
                    contents.lbl2_2 = GetPassMonsterName("2", "9", StarPropertyName.TaskName2);//业务逻辑
                    NPReachS = GetPassMonsterName("2", "9", StarPropertyName.TargetName);//业务引用
                    NPReachGoS = GetVisitor("2", "9");
                    NReachTargetGoS = GameObject.Find(GetPassMonsterName("2", "9", StarPropertyName.ReachObject));//查找目的地物体
                    contents.lbl2_3 = string.Empty;
                    contents.lbl2_2Color = Color.green;
                    contents.lbl2_3Color = Color.green;
                    SecondStarConditionType = 9;
                    break;
                case "10":
                    {
                        contents.MissionIcon1 = "mission_01";
                        contents.lbl2_2 = GetPassMonsterName("2", "10", StarPropertyName.TaskName2);//业务逻辑

                        float bossHpRate = float.Parse(DataSingleton<UserHuntMgr>.instance.GetValue(UserHuntKey.bossHpRate.ToString()));
                        if (bossHpRate == 1)
                        {
                            contents.lbl2_3 = "0/1";
                            contents.lbl2_2Color = Color.green;
                            contents.lbl2_3Color = Color.green;
                            SecondStar = true;
                        }
                        else
                        {
                            contents.lbl2_3 = "1/1";
                            contents.lbl2_2Color = Color.white;
                            contents.lbl2_3Color = Color.white;
                            SecondStar = false;
                        }
                    }
                    break;
            }
        }

        // The third position follows the same steps with the lbl3 fields and T-prefixed state.
        if (!string.IsNullOrEmpty(third))
        {
            switch (third)
            {
                case "1":
                    contents.MissionIcon3 = "mission_01";
                    contents.lbl3_2 = GetPassMonsterName("3", "1", StarPropertyName.TaskName2);//业务逻辑
                    ThirdStarConditionType = 1;
                    ControllerHeroN = GetLiveHeroNumber();
                    break;
                case "2":
                    contents.MissionIcon3 = "mission_02";
                    ThirdWriteMonsterNumber = int.Parse(GetPassMonsterName("3", "2", StarPropertyName.MonsterNumber));//业务引用
                    if (!string.IsNullOrEmpty(GetPassMonsterName("3", "2", StarPropertyName.MaxTime)) && float.Parse(GetPassMonsterName("3", "2", StarPropertyName.MaxTime)) != 0)
                    {
                        TKillMonsterIsContollerTime = true;
                        contents.lbl3_2 = GetPassMonsterName("3", "2", StarPropertyName.TaskName2);//业务逻辑
                        if (initPlayer.LevelNumber == 1)
                        {
                            contents.lbl3_3 = GetTimeString(GetPassMonsterName("3", "2", StarPropertyName.MaxTime));
                        }
                        else
                        {
                            contents.lbl3_3 = GetTimeString(SLD.KillMonsterTime.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.')[0]);
                        }
                        TKillMonsterTime = int.Parse(GetPassMonsterName("3", "2", StarPropertyName.MaxTime));//业务引用
                    }
                    else
                    {
                        TKillMonsterTime = -1f;
                        TKillMonsterIsContollerTime = false;
                        contents.lbl3_2 = GetPassMonsterName("3", "2", StarPropertyName.TaskName2);//业务逻辑
                        if (initPlayer.LevelNumber == 1)
                        {
                            contents.lbl3_3 = "0/" + GetPassMonsterName("3", "2", StarPropertyName.MonsterNumber);
                        }
                        else
                        {
                            contents.lbl3_3 = SLD.KillMonsterNumber + "/" + GetPassMonsterName("3", "2", StarPropertyName.MonsterNumber);
                        }
                    }
                    ThirdStarConditionType = 2;
                    break;
                case "3":
                    contents.MissionIcon3 = "mission_02";
                    contents.lbl3_2 = GetPassMonsterName("3", "3", StarPropertyName.TaskName2);//业务逻辑
                    if (initPlayer.LevelNumber == 1)
                    {
                        PassInt = float.Parse(GetPassTimeFromExcel());//业务引用
                    }
                    else
                    {
                        PassInt = SLD.CurrentPassTime;
                    }
                    contents.lbl3_3 = GetTimeString(float.Parse(GetPassTimeFromExcel()).ToString());
                    ThirdStarConditionType = 3;
                    break;
                case "4":
                    contents.MissionIcon3 = "mission_02";
                    contents.lbl3_2 = GetPassMonsterName("3", "4", StarPropertyName.TaskName2);//业务逻辑
                    PReachT = GetPassMonsterName("3", "4", StarPropertyName.TargetName);//业务引用
                    ReachTargetName = GetPassMonsterName("3", "4", StarPropertyName.ReachObject);//业务引用


                    for (int i = 0; i < PReachT.Split(',').Length; i++)
                    {
                        if (PReachT.Split(',')[i].ToLower() == "player")
                        {
                            PReachT = Tools.displace(PReachT, PReachT.Split(',')[i], "Player1,Player2,Player3");
                        }
                    }



                    PReachGoT = new GameObject[PReachT.Split(',').Length];
                    for (int i = 0; i < PReachT.Split(',').Length; i++)
                    {
                        if (GameObject.Find(PReachT.Split(',')[i]) != null)
                        {
                            PReachGoT[i] = GameObject.Find(PReachT.Split(',')[i]);//查找目标列表
                        }
                    }
                    ReachTargetGoT = GameObject.Find(ReachTargetName);//查找目的地物体



                    if (initPlayer.LevelNumber == 1)
                    {
                        if (!string.IsNullOrEmpty(TThirdMaxTime))
                        {
                            ReachTargetTime = float.Parse(TThirdMaxTime);
                        }
                    }
                    else
                    {
                        ReachTargetTime = float.Parse(SLD.ReachTargetTime.ToString().Split('.')[0].ToString());//历史保存
                    }
                    if (string.IsNullOrEmpty(TThirdMaxTime))
                    {
                        contents.lbl3_3 = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(TThirdMaxTime) && float.Parse(TThirdMaxTime) <= 0)
                    {
                        contents.lbl3_3 = string.Empty;
                    }
                    ThirdStarConditionType = 4;
                    break;
                case "5":
                    contents.MissionIcon3 = "mission_01";
                    contents.lbl3_2 = GetPassMonsterName("3", "5", StarPropertyName.TaskName2);//业务逻辑
                    TFixHeroName = GetPassMonsterName("3", "5", StarPropertyName.HeroName);//业务引用
                    if (initPlayer.LevelNumber == 1)
                    {
                        contents.lbl3_3 = "0/1";
                    }
                    else
                    {
                        if (SLD.FirstStar)
                        {
                            contents.lbl3_3 = "0/1";
                        }
                        else
                        {
                            contents.lbl3_3 = "1/1";
                        }
                    }
                    ThirdStarConditionType = 5;
                    break;
                case "6":
                    contents.MissionIcon3 = "mission_01";
                    // Here the type is recorded before the settings are read. Nothing between the
                    // two reads ThirdStarConditionType, so the order has no effect.
                    ThirdStarConditionType = 6;
                    contents.lbl3_2 = GetPassMonsterName("3", "6", StarPropertyName.TaskName2);//业务逻辑
                    HeroBloodValue = float.Parse(GetPassMonsterName("3", "6", StarPropertyName.HeroBloodValue));//业务引用
                    if (initPlayer.LevelNumber == 1)
                    {
                        contents.lbl3_3 = "(100/" + (HeroBloodValue * 100).ToString().Split('.')[0] + ")";
                    }
                    else
                    {
                        if (SLD.FirstStar)
                        {
                            contents.lbl3_3 = SLD.CurrentHeroBloodLowValue + "/" + ((int)(HeroBloodValue * 100)).ToString();
                        }
                    }
                    break;
                case "7":
                    contents.MissionIcon3 = "mission_02";
                    contents.lbl3_2 = GetPassMonsterName("3", "7", StarPropertyName.TaskName2);//业务逻辑
                    MaxPickedUpGoodsNumber = int.Parse(GetPassMonsterName("3", "7", StarPropertyName.PickUpGoodNumber));//业务引用
                    if (initPlayer.LevelNumber == 1)
                    {
                        contents.lbl3_3 = PickedUpGoodsNumber + "/" + MaxPickedUpGoodsNumber;
                    }
                    else
                    {
                        PickedUpGoodsNumber = SLD.PickedUpGoodsNumber;
                        contents.lbl3_3 = SLD.PickedUpGoodsNumber + "/" + MaxPickedUpGoodsNumber;
                    }
                    ThirdStarConditionType = 7;
                    break;
                case "8":
                    contents.MissionIcon3 = "mission_02";
                    contents.lbl3_2 = GetPassMonsterName("3", "8", StarPropertyName.TaskName2);//业务逻辑
                    MaxPickedUpChestNumber = int.Parse(GetPassMonsterName("3", "8", StarPropertyName.PickUpGoodNumber));//业务引用
                    if (initPlayer.LevelNumber == 1)
                    {
                        contents.lbl3_3 = PickedUpChestNumber + "/" + MaxPickedUpChestNumber;
                    }
                    else
                    {
                        PickedUpChestNumber = SLD.PickedUpChestNumber;
                        contents.lbl3_3 = PickedUpChestNumber + "/" + MaxPickedUpChestNumber;
                    }
                    contents.lbl3_2Color = Color.white;
                    contents.lbl3_3Color = Color.white;
                    ThirdStarConditionType = 8;
                    break;
                case "9":
                    contents.MissionIcon3 = "mission_02";
                    contents.lbl3_2 = GetPassMonsterName("3", "9", StarPropertyName.TaskName2);//业务逻辑
                    NPReachT = GetPassMonsterName("3", "9", StarPropertyName.TargetName);//业务引用
                    NPReachGoT = GetVisitor("3", "9");
                    NReachTargetGoT = GameObject.Find(GetPassMonsterName("3", "9", StarPropertyName.ReachObject));//查找目的地物体
                    contents.lbl3_3 = string.Empty;
                    contents.lbl3_2Color = Color.green;
                    contents.lbl3_3Color = Color.green;
                    ThirdStarConditionType = 9;
                    break;
                case "10":
                    {
                        contents.MissionIcon1 = "mission_01";
                        contents.lbl3_2 = GetPassMonsterName("3", "10", StarPropertyName.TaskName2);//业务逻辑

                        float bossHpRate = float.Parse(DataSingleton<UserHuntMgr>.instance.GetValue(UserHuntKey.bossHpRate.ToString()));
                        if (bossHpRate == 1)
                        {
                            contents.lbl3_3 = "1/1";
                            contents.lbl3_2Color = Color.green;
                            contents.lbl3_3Color = Color.green;
                            ThirdStar = true;
                        }
                        else
                        {
                            contents.lbl3_3 = "0/1";
                            contents.lbl3_2Color = Color.white;
                            contents.lbl3_3Color = Color.white;
                            ThirdStar = false;
                        }
                    }
                    break;

            }
        }
        PassXLSMonsterNumber = !string.IsNullOrEmpty(GetPassMonsterName("4", "6", StarPropertyName.MonsterNumber)) ? int.Parse(GetPassMonsterName("4", "6", StarPropertyName.MonsterNumber)) : 0;//业务引用
        // LevelNumber 1 starts from the configuration; any other value restores state from
        // SaveLevelData.
        if (initPlayer.LevelNumber == 1)
        {
            // Formatted limit from the configuration; 120 gives 02:00.
            PassTime = GetTimeString(GetPassTimeFromExcel());
        }
        else
        {
            // The saved models replace the array only after the switches above used the current
            // ones. From here on, GetPassMonsterName reads the saved models, and through it so do
            // the health-target and kill-name lookups.
            conditionTypeModels = SLD.conditionTypeModel;

            PassTime = GetTimeString(SLD.CurrentPassTime.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.')[0]);
            KillMonsterTime = SLD.KillMonsterTime;
            // These assignments run after the switches, so they override any star that a type 10
            // case set above.
            FirstStar = SLD.FirstStar;
            SecondStar = SLD.SecondStar;
            ThirdStar = SLD.ThirdStar;
            KillMonsterNumber = SLD.KillMonsterNumber;
            FirstKillMonsterNumber = SLD.FirstKillMonsterNumber;
            SecondKillMonsterNumber = SLD.SecondKillMonsterNumber;
            ThirdKillMonsterNumber = SLD.ThirdKillMonsterNumber;
            PassMonsterNumber = SLD.PassMonsterNumber;
            IsReachTargetF = SLD.IsReachTargetF;
            IsReachTargetS = SLD.IsReachTargetS;
            IsReachTargetT = SLD.IsReachTargetT;
        }
        missionText1 = contents.lbl1_2;
        missionText2 = contents.lbl2_2;
        missionText3 = contents.lbl3_2;
        // Runs one evaluation straight away so the panel shows current progress before Update
        // begins, since Update waits for LevelManager.FightStart. Unless the game is over or time
        // is stopped, this call also adds one frame's deltaTime to TempHeroNumberTime.
        UpdateCondision();

    }

    /// <summary>
    /// 得到Xls配表总时间
    /// </summary>
    /// <returns></returns>
    private string GetPassTimeFromExcel()
    {
        // Returns the type 3 limit as text. It checks positions 1, 2 and 3 in order and keeps the
        // last non-empty value, returning "0" when no type 3 objective exists. Example: nothing at
        // 1, 120 at 2 and nothing at 3 gives "120".
        string maxTime = "0";
        if (!string.IsNullOrEmpty(GetPassMonsterName("1", "3", StarPropertyName.MaxTime)))
        {
            maxTime = GetPassMonsterName("1", "3", StarPropertyName.MaxTime);
        }
        if (!string.IsNullOrEmpty(GetPassMonsterName("2", "3", StarPropertyName.MaxTime)))
        {
            maxTime = GetPassMonsterName("2", "3", StarPropertyName.MaxTime);
        }
        if (!string.IsNullOrEmpty(GetPassMonsterName("3", "3", StarPropertyName.MaxTime)))
        {
            maxTime = GetPassMonsterName("3", "3", StarPropertyName.MaxTime);
        }
        return maxTime;
    }

    /// <summary>
    /// Returns the object that a type 9 objective watches at the given position, taken from the
    /// model's IsNotReachTargetVisitor. Any other condition type, or no model at that position,
    /// gives null. With several matching models the last one wins.
    /// </summary>
    public GameObject GetVisitor(string Position, string ConditionType)
    {
        GameObject go = null;

        int ConditionType1 = int.Parse(ConditionType);
        int position = int.Parse(Position);
        // Positions arrive as 1-based strings; subtracting one gives the enum value, so "1"
        // selects value 0.
        TaskPositionModel tpm = (TaskPositionModel)(position - 1);
        for (int i = 0; i < conditionTypeModels.Length; i++)
        {
            ConditionTypeModel ctm = conditionTypeModels[i];
            if (ConditionType1 == 9 && ctm.IsNotReachTarget)
            {
                if (tpm == ctm.IsNotReachTargetPosition)
                {
                    go = ctm.IsNotReachTargetVisitor;
                }
            }
        }
        return go;
    }


    /// <summary>
    /// 根据模板里的下标获取数据
    /// </summary>
    /// <param name="Position">任务ID(1,2,3)</param>
    /// <param name="ConditionType">条件类型(1到10)</param>
    /// <param name="ColomnName">属性名称</param>
    /// <returns></returns>
    public string GetPassMonsterName(string Position, string ConditionType, StarPropertyName ColomnName)
    {
        // Looks up one setting of one condition type at one task position. Every model is scanned;
        // a model whose type is enabled and whose position matches supplies the named field, and
        // the last such model wins. A property the type does not carry, a type outside 1 to 10, or
        // no matching model all yield the empty string, which callers treat as absent.
        string propertyValue = string.Empty;
        // Both arguments go through int.Parse, so a non-numeric string throws FormatException.
        int ConditionType1 = int.Parse(ConditionType);
        int position = int.Parse(Position);
        TaskPositionModel tpm = (TaskPositionModel)(position - 1);
        // A null or empty array yields the empty string for every request.
        if (conditionTypeModels != null && conditionTypeModels.Length > 0)
        {
            for (int i = 0; i < conditionTypeModels.Length; i++)
            {
                ConditionTypeModel ctm = conditionTypeModels[i];
                switch (ConditionType1)
                {
                    case 1:
                        if (ctm.IsLiveHero)
                        {
                            //判断当前做为第几个任务
                            if (tpm == ctm.IsLiveHeroTaskPosition)
                            {
                                if (ColomnName == StarPropertyName.LiveHeroNumber)
                                {
                                    propertyValue = ctm.IsLiveHeroNumber.ToString();
                                }
                                if (ColomnName == StarPropertyName.TaskName2)
                                {
                                    propertyValue = ctm.IsLiveHeroTaskName;
                                }
                            }
                        }
                        break;
                    case 2:
                        if (ctm.IsKillNumberMonster)
                        {
                            //判断当前做为第几个任务
                            if (tpm == ctm.IsKillNumberMonsterTaskPosition)
                            {
                                if (ColomnName == StarPropertyName.MonsterName)
                                {
                                    propertyValue = ctm.IsKillNumberMonsterName;
                                }
                                // Counts and limits come back as text through ToString, and
                                // callers parse them again with int.Parse or float.Parse.
                                if (ColomnName == StarPropertyName.MonsterNumber)
                                {
                                    propertyValue = ctm.IsKillNumberMonsterNumber.ToString();
                                }
                                if (ColomnName == StarPropertyName.MaxTime)
                                {
                                    propertyValue = ctm.IsKillNumberMonsterMaxTime.ToString();
                                }
                                if (ColomnName == StarPropertyName.TaskName2)
                                {
                                    propertyValue = ctm.IsKillNumberMonsterTaskName;
                                }
                            }
                        }
                        break;
                    case 3:
                        if (ctm.IsLimitedPass)
                        {
                            //判断当前做为第几个任务
                            if (tpm == ctm.IsLimitedPassTaskPosition)
                            {
                                if (ColomnName == StarPropertyName.MaxTime)
                                {
                                    propertyValue = ctm.IsLimitedPassMaxTime.ToString();
                                }
                                if (ColomnName == StarPropertyName.TaskName2)
                                {
                                    propertyValue = ctm.IsLimitedPassTaskName;
                                }
                            }
                        }
                        break;
                    case 4:
                        if (ctm.IsReachTarget)
                        {
                            //判断当前做为第几个任务
                            if (tpm == ctm.IsReachTargetTaskPosition)
                            {
                                if (ColomnName == StarPropertyName.MaxTime)
                                {
                                    propertyValue = ctm.IsReachTargetMaxTime.ToString();
                                }
                                if (ColomnName == StarPropertyName.TargetName)
                                {
                                    // For type 4, TargetName is the comma-separated visitor name
                                    // list and ReachObject is the destination's name.
                                    propertyValue = ctm.IsReachTargetVisitor;
                                }
                                if (ColomnName == StarPropertyName.ReachObject)
                                {
                                    propertyValue = ctm.IsReachTargetDestination;
                                }
                                if (ColomnName == StarPropertyName.TaskName2)
                                {
                                    propertyValue = ctm.IsReachTargetTaskName;
                                }
                            }
                        }
                        break;
                    case 5:
                        if (ctm.IsNPCLive)
                        {
                            //判断当前做为第几个任务
                            if (tpm == ctm.IsNPCLiveTaskPosition)
                            {
                                if (ColomnName == StarPropertyName.HeroName)
                                {
                                    propertyValue = ctm.IsNPCLiveNPCName;

                                }
                                if (ColomnName == StarPropertyName.TaskName2)
                                {
                                    propertyValue = ctm.IsNPCLiveTaskName;
                                }
                            }
                        }
                        break;
                    case 6:
                        if (ctm.IsHeroBlood)
                        {
                            //判断当前做为第几个任务
                            if (tpm == ctm.IsHeroBloodValuePosition)
                            {
                                if (ColomnName == StarPropertyName.HeroBloodValue)
                                {
                                    propertyValue = ctm.IsHeroBloodValue.ToString();
                                }
                                if (ColomnName == StarPropertyName.TaskName2)
                                {
                                    propertyValue = ctm.IsHeroBloodValueTaskName;
                                }
                                // For type 6, HeroName returns the list of target names, which
                                // IsGetHeroBloodValueTaskStar passes to LevelManager.
                                if (ColomnName == StarPropertyName.HeroName)
                                {
                                    propertyValue = ctm.IsHeroBloodTargets;
                                }
                            }
                        }
                        break;
                    case 7:
                        if (ctm.IsPickUpGood)
                        {
                            //判断当前做为第几个任务
                            if (tpm == ctm.IsPickUpGoodPositon)
                            {
                                if (ColomnName == StarPropertyName.PickUpGoodNumber)
                                {
                                    propertyValue = ctm.IsPickUpGoodNumber.ToString();
                                }
                                if (ColomnName == StarPropertyName.TaskName2)
                                {
                                    propertyValue = ctm.IsPickUpGoodTaskName;
                                }
                            }
                        }
                        break;
                    case 8:
                        if (ctm.IsPickUpChest)
                        {
                            //判断当前做为第几个任务
                            if (tpm == ctm.IsPickUpChestPosition)
                            {
                                // Type 8 reuses the PickUpGoodNumber column for the chest count.
                                if (ColomnName == StarPropertyName.PickUpGoodNumber)
                                {
                                    propertyValue = ctm.IsPickUpChestNumber.ToString();
                                }
                                if (ColomnName == StarPropertyName.TaskName2)
                                {
                                    propertyValue = ctm.IsPickUpChestTaskName;
                                }
                            }
                        }
                        break;
                    case 9:
                        {
                            if (ctm.IsNotReachTarget)
                            {
                                //判断当前做为第几个任务
                                if (tpm == ctm.IsNotReachTargetPosition)
                                {
                                    if (ColomnName == StarPropertyName.ReachObject)
                                    {
                                        propertyValue = ctm.IsNotReachTargetDestination;
                                    }
                                    if (ColomnName == StarPropertyName.TaskName2)
                                    {
                                        propertyValue = ctm.IsNotReachTargetTargetName;
                                    }
                                }
                            }
                        }
                        break;
                    // Type 10 carries only a task name; every other property request for it yields
                    // the empty string.
                    case 10:
                        {
                            if (ctm.IsFirstGroup)
                            {
                                //判断当前做为第几个任务
                                if (tpm == ctm.IsFirstGroupTargetPosition)
                                {
                                    if (ColomnName == StarPropertyName.TaskName2)
                                    {
                                        propertyValue = ctm.IsFirstGroupTargetName;
                                    }
                                }
                            }
                        }
                        break;

                }
            }
        }
        return propertyValue;
    }

    /// <summary>
    /// Returns, as text, the number of the condition type set at the given position. The position
    /// string is mapped to the enum the same way as in GetPassMonsterName, and a non-numeric
    /// position throws FormatException.
    /// </summary>
    public string GetConditionType(string LevelNumber, string Position)
    {
        string conditionType = string.Empty;
        TaskPositionModel tpm = (TaskPositionModel)(int.Parse(Position) - 1);
        if (conditionTypeModels != null && conditionTypeModels.Length > 0)
        {
            // The type checks run in order 1 to 10 and each one overwrites conditionType. If one model claims
            // the same position for several types, the highest type number wins. Across models,
            // the last one in the array wins. If no position matches, the result is the empty
            // string, and Start then sets up nothing for that star.
            for (int i = 0; i < conditionTypeModels.Length; i++)
            {
                ConditionTypeModel ctm = conditionTypeModels[i];
                if (ctm.IsLiveHero)
                {
                    if (ctm.IsLiveHeroTaskPosition == tpm)
                    {
                        conditionType = "1";
                    }
                }
                if (ctm.IsKillNumberMonster)
                {
                    if (ctm.IsKillNumberMonsterTaskPosition == tpm)
                    {
                        conditionType = "2";
                    }
                }
                if (ctm.IsLimitedPass)
                {
                    if (ctm.IsLimitedPassTaskPosition == tpm)
                    {
                        conditionType = "3";
                    }
                }
                if (ctm.IsReachTarget)
                {
                    if (ctm.IsReachTargetTaskPosition == tpm)
                    {
                        conditionType = "4";
                    }
                }
                if (ctm.IsNPCLive)
                {
                    if (ctm.IsNPCLiveTaskPosition == tpm)
                    {
                        conditionType = "5";
                    }
                }
                if (ctm.IsHeroBlood)
                {
                    if (ctm.IsHeroBloodValuePosition == tpm)
                    {
                        conditionType = "6";
                    }
                }
                if (ctm.IsPickUpGood)
                {
                    if (ctm.IsPickUpGoodPositon == tpm)
                    {
                        conditionType = "7";
                    }
                }
                if (ctm.IsPickUpChest)
                {
                    if (ctm.IsPickUpChestPosition == tpm)
                    {
                        conditionType = "8";
                    }
                }
                if (ctm.IsNotReachTarget)
                {
                    if (ctm.IsNotReachTargetPosition == tpm)
                    {
                        conditionType = "9";
                    }
                }
                if (ctm.IsFirstGroup)
                {
                    if (ctm.IsFirstGroupTargetPosition == tpm)
                    {
                        conditionType = "10";
                    }
                }
            }
        }
        return conditionType;
    }



    /// <summary>
    /// Returns true when the health objective has failed, meaning some target hero is dead or at or
    /// below HeroBloodValue of its max HP. Along the way it stores the lowest health percent in
    /// CurrentHeroBloodLowValue. Example with threshold 0.3: heroes at 800/1000 and 250/1000 give
    /// 80 and 25, the low value ends at 25, and 0.25 &lt;= 0.3 makes the result true.
    /// </summary>
    private bool IsGetHeroBloodValueTaskStar(int CPosition)
    {
        bool IsHeroBoolValueTaskStar = false;
        List<AI> aiList = null;
        // Target names come from the position's type 6 setting; when none is set, every main
        // player AI is checked.
        string TheroName = GetPassMonsterName(CPosition.ToString(), "6", StarPropertyName.HeroName);
        if (string.IsNullOrEmpty(TheroName))
        {
            aiList = MonoSingleton<LevelManager>.instance.MainPlayerAIList();
        }
        else
        {
            aiList = MonoSingleton<LevelManager>.instance.MainPlayerAIListByNames(TheroName);
        }
        // Reset on each call so the label does not keep a lower value from an earlier frame. An
        // empty list leaves it at 100 and returns false, which counts as met.
        CurrentHeroBloodLowValue = 100;
        foreach (AI ai in aiList)
        {
            // A dead hero fails the objective and pins the low value at 0. Later living heroes
            // cannot raise it, because the comparison below only lowers it.
            if (ai.status.hp <= 0)
            {
                IsHeroBoolValueTaskStar = true;
                CurrentHeroBloodLowValue = 0;
            }
            else
            {
                // Health as a fraction of max HP, e.g. 450/600 = 0.75. The multiplication by 1f
                // makes the division floating-point.
                float HeroBloodValuePercent = ai.status.hp / (ai.MaxHp * 1f);
                // The percent is truncated toward zero, so 0.759 gives 75, and it is kept only if
                // it is not above the current minimum.
                if (CurrentHeroBloodLowValue >= (int)(HeroBloodValuePercent * 100))
                {
                    CurrentHeroBloodLowValue = ((int)(HeroBloodValuePercent * 100));
                }


                // At or below the threshold counts as failed, so exactly 0.3 against 0.3 fails.
                if (HeroBloodValuePercent <= HeroBloodValue)
                {
                    IsHeroBoolValueTaskStar = true;
                }
            }
        }
        return IsHeroBoolValueTaskStar;
    }

    /// <summary>
    /// Turns a whole number of seconds into mm:ss. Input goes through int.Parse, so callers cut
    /// fractions first, and a string such as 90.5 throws FormatException. Minutes are taken after
    /// removing whole hours and only minutes and seconds are joined, so 3725 seconds gives 02:05.
    /// </summary>
    string GetTimeString(string MaxTime)
    {
        string reStr = string.Empty;
        string hour = int.Parse(MaxTime) / 3600 < 10 ? "0" + int.Parse(MaxTime) / 3600 : int.Parse(MaxTime) / 3600 + string.Empty;
        // Each part is padded to two digits; 65 gives minute 01 and second 05.
        string minute = (int.Parse(MaxTime) % 3600) / 60 < 10 ? "0" + ((int.Parse(MaxTime) % 3600) / 60).ToString() : ((int.Parse(MaxTime) % 3600) / 60).ToString();
        string second = (int.Parse(MaxTime) % 3600) % 60 < 10 ? "0" + (int.Parse(MaxTime) % 3600) % 60 : ((int.Parse(MaxTime) % 3600) % 60).ToString();

        reStr = minute + ":" + second;
        return reStr;
    }

    /// <summary>
    /// Waits until LevelManager reports FightStart, then evaluates every frame. Before that, this
    /// method leaves the stars, labels and fight clock untouched.
    /// </summary>
    void Update()
    {
        //第一次判断
        if (!MonoSingleton<LevelManager>.instance.FightStart)
        {
            return;
        }

        // Takes one more sample of the live-hero count once more than 0.03 s of fight time has
        // been counted. HeroNumberController then blocks further samples, so ControllerHeroN stays
        // fixed afterwards.
        if (TempHeroNumberTime > 0.03f && HeroNumberController)
        {
            ControllerHeroN = GetLiveHeroNumber();
            HeroNumberController = false;
        }



        //反复判断
        UpdateCondision();
    }


    /// <summary>
    /// Runs one evaluation. It advances the fight clock, then works through the first, second and
    /// third positions by their condition type, updating each star and its panel label, colour and
    /// icon, and finally applies the pass rules. The positions share only the clock, the counters
    /// and HeroBloodValue.
    /// </summary>
    void UpdateCondision()
    {
        // Once the game is over, this method changes nothing: stars, labels, the clock and IsPass
        // keep their last values.
        if (MonoSingleton<LevelManager>.instance.IsGameOvers)
        {
            return;
        }
        // While time is stopped the whole evaluation is skipped, so stopped time does not count
        // toward any time limit.
        if (MonoSingleton<TimeManager>.instance.IsStopTime())
        {
            return;
        }
        // The clock advances before the checks, so they compare against time that includes this
        // frame.
        TempHeroNumberTime += Time.deltaTime;

        /*
        1,存活英雄
        2,击杀怪物
        3,总通关时间限制
        4,英雄或NPC到达指定地点
        5,NPC全部活着
        6,英雄总血量限制
        7,拾取指定道具
        8,拾取宝箱
        9,NPC不到指定地点
        */
        #region 通关条件
        if (FirstStarConditionType != 0)
        {
            switch (FirstStarConditionType)
            {
                case 1:
                    {
                        // Type 1: the star holds while the live count is at least the sampled
                        // requirement. Example: with 3 sampled and one hero falling, the label
                        // reads 2/3 and there is no star; it returns if the count gets back to 3.
                        if (GetLiveHeroNumber() >= ControllerHeroN)
                        {
                            FirstStar = true;
                        }
                        else
                        {
                            FirstStar = false;
                        }
                        contents.lbl1_3 = GetLiveHeroNumber() + "/" + ControllerHeroN;
                        if (FirstStar)
                        {
                            contents.lbl1_2Color = Color.green;
                            contents.MissionIcon1 = "mission_01";
                            contents.lbl1_3Color = Color.green;
                        }
                        else
                        {
                            contents.lbl1_2Color = Color.white;
                            contents.MissionIcon1 = "mission_02";
                            contents.lbl1_3Color = Color.white;
                        }
                    }
                    break;
                case 2:
                    {
                        if (FKillMonsterIsContollerTime)
                        {
                            contents.lbl1_3 = GetTimeString(((int)(TempHeroNumberTime)).ToString());
                        }
                        else if (KillMonsterNumber < FirstWriteMonsterNumber)
                        {
                            contents.lbl1_3 = FirstKillMonsterNumber + "/" + FirstWriteMonsterNumber;
                        }
                        else
                        {
                            contents.lbl1_3 = FirstWriteMonsterNumber + "/" + FirstWriteMonsterNumber;
                        }
                        // The star is earned when kills reach the target within the limit, or at
                        // any time when the objective is untimed (-1). Neither branch sets it
                        // false, so an earned star stays. Example: target 10, limit 120; a tenth
                        // kill at 95 s earns it, but at 130 s it does not, and since counted time
                        // only grows it can no longer be earned.
                        if (FirstKillMonsterNumber >= FirstWriteMonsterNumber)
                        {
                            if (TempHeroNumberTime <= FKillMonsterTime)
                            {
                                FirstStar = true;
                            }
                            if (FKillMonsterTime == -1f)
                            {
                                FirstStar = true;
                            }
                        }
                        if (FirstStar)
                        {
                            contents.lbl1_2Color = Color.green;
                            contents.MissionIcon1 = "mission_01";
                            contents.lbl1_3Color = Color.green;
                        }
                        else
                        {
                            contents.lbl1_2Color = Color.white;
                            contents.MissionIcon1 = "mission_02";
                            contents.lbl1_3Color = Color.white;
                        }
                    }
                    break;
                case 3:
                    {
                        // Type 3: the star holds while counted time has not passed the limit.
                        // Because the clock only grows, it drops for good once the limit is
                        // passed.
                        if (PassInt >= TempHeroNumberTime)
                        {
                            FirstStar = true;
                        }
                        else
                        {
                            FirstStar = false;
                        }
                        contents.lbl1_3 = GetTimeString(((int)(TempHeroNumberTime)).ToString());

                        // The green colour also needs at least one live hero. With every hero down
                        // the labels turn white even while the star flag is still true.
                        if (GetLiveHeroNumber() > 0 && PassInt >= TempHeroNumberTime)
                        {
                            contents.lbl1_2Color = Color.green;
                            contents.MissionIcon1 = "mission_01";
                            contents.lbl1_3Color = Color.green;
                        }
                        else
                        {
                            contents.lbl1_2Color = Color.white;
                            contents.MissionIcon1 = "mission_02";
                            contents.lbl1_3Color = Color.white;
                        }
                    }
                    break;
                case 4:
                    {
                        // Type 4: when there is no usable limit the label is cleared again on each
                        // evaluation, because the branches below write text into it.
                        if (string.IsNullOrEmpty(TFirstMaxTime))
                        {
                            contents.lbl1_3 = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(TFirstMaxTime) && float.Parse(TFirstMaxTime) <= 0)
                        {
                            contents.lbl1_3 = string.Empty;
                        }
                        // Rebuilt on each evaluation from LevelManager.FindTarget, so objects that
                        // appear or are replaced after Start are picked up; names it cannot
                        // resolve stay null.
                        PReachGoF = new GameObject[PReachF.Split(',').Length];

                        for (int i = 0; i < PReachF.Split(',').Length; i++)
                        {
                            if (MonoSingleton<LevelManager>.instance.FindTarget(PReachF.Split(',')[i]) != null)
                            {
                                PReachGoF[i] = MonoSingleton<LevelManager>.instance.FindTarget(PReachF.Split(',')[i]);
                            }
                        }


                        for (int i = 0; i < PReachF.Split(',').Length; i++)
                        {
                            if (PReachGoF != null && ReachTargetGoF != null && PReachGoF[i] != null)
                            {
                                // Arrival means any listed object within 2.5 units of the
                                // destination. With a positive limit it counts only before the
                                // limit runs out. With an untimed objective, recognised by the
                                // empty label, any arrival counts.
                                if (Vector3.Distance(PReachGoF[i].transform.position, ReachTargetGoF.transform.position) <= 2.5f)
                                {
                                    if (!string.IsNullOrEmpty(TFirstMaxTime))
                                    {
                                        if (float.Parse(TFirstMaxTime) > 0 && TempHeroNumberTime < float.Parse(TFirstMaxTime))
                                        {
                                            IsReachTargetF = true;
                                        }
                                    }
                                    if (string.IsNullOrEmpty(contents.lbl1_3))
                                    {
                                        IsReachTargetF = true;
                                    }
                                }
                            }
                        }
                        // IsReachTargetF latches, and a restored save can also set it, so the star
                        // stays on after the object leaves.
                        if (IsReachTargetF)
                        {
                            FirstStar = true;
                        }
                        if (FirstStar)
                        {
                            contents.lbl1_2Color = Color.green;
                            contents.MissionIcon1 = "mission_01";
                            contents.lbl1_3Color = Color.green;
                            // An empty label here means the objective is untimed, and it gets 1/1
                            // or 0/1; otherwise the running clock is shown as mm:ss.
                            if (string.IsNullOrEmpty(contents.lbl1_3))
                            {
                                contents.lbl1_3 = "1/1";
                            }
                            else
                            {
                                contents.lbl1_3 = GetTimeString(((int)(TempHeroNumberTime)).ToString());
                            }
                        }
                        else
                        {
                            contents.lbl1_2Color = Color.white;
                            contents.MissionIcon1 = "mission_02";
                            contents.lbl1_3Color = Color.white;
                            if (string.IsNullOrEmpty(contents.lbl1_3))
                            {
                                contents.lbl1_3 = "0/1";
                            }
                            else
                            {
                                contents.lbl1_3 = GetTimeString(((int)(TempHeroNumberTime)).ToString());
                            }
                        }
                    }
                    break;
                case 5:
                    {
                        // Type 5: the star follows FFixHeroNameRe on every evaluation, with 1/1 or
                        // 0/1 as the label.
                        if (FFixHeroNameRe)
                        {
                            contents.lbl1_3 = "1/1";
                            FirstStar = true;
                        }
                        else
                        {
                            contents.lbl1_3 = "0/1";
                            FirstStar = false;
                        }
                        if (FirstStar)
                        {
                            contents.lbl1_2Color = Color.green;
                            contents.MissionIcon1 = "mission_01";
                            contents.lbl1_3Color = Color.green;
                        }
                        else
                        {
                            contents.lbl1_2Color = Color.white;
                            contents.MissionIcon1 = "mission_02";
                            contents.lbl1_3Color = Color.white;
                        }
                    }
                    break;
                case 6:
                    {
                        // Type 6: the star holds while no target hero is dead or at or below the
                        // threshold. It is recomputed on each evaluation, so healing above the
                        // threshold brings it back.
                        if (!IsGetHeroBloodValueTaskStar(1))
                        {
                            FirstStar = true;
                            contents.lbl1_2Color = Color.green;
                            contents.MissionIcon1 = "mission_01";
                            contents.lbl1_3Color = Color.green;
                        }
                        else
                        {
                            FirstStar = false;
                            contents.lbl1_2Color = Color.white;
                            contents.MissionIcon1 = "mission_02";
                            contents.lbl1_3Color = Color.white;
                        }
                        // The label shows the lowest percent over the threshold percent, with the
                        // threshold cut at the decimal point, e.g. 25/30.
                        contents.lbl1_3 = CurrentHeroBloodLowValue + "/" + (HeroBloodValue * 100).ToString().Split('.')[0];//（80/100）
                    }
                    break;
                case 7:
                    {
                        // Types 7 and 8 compare the shared pickup counters with their targets on
                        // each evaluation; a target of 0 is met from the start.
                        if (PickedUpGoodsNumber >= MaxPickedUpGoodsNumber)
                        {
                            FirstStar = true;
                            contents.lbl1_2Color = Color.green;
                            contents.MissionIcon1 = "mission_01";
                            contents.lbl1_3Color = Color.green;
                        }
                        else
                        {
                            FirstStar = false;
                            contents.lbl1_2Color = Color.white;
                            contents.MissionIcon1 = "mission_02";
                            contents.lbl1_3Color = Color.white;
                        }
                        contents.lbl1_3 = PickedUpGoodsNumber + "/" + MaxPickedUpGoodsNumber;
                    }
                    break;
                case 8:
                    {
                        if (PickedUpChestNumber >= MaxPickedUpChestNumber)
                        {
                            FirstStar = true;
                            contents.lbl1_2Color = Color.green;
                            contents.MissionIcon1 = "mission_01";
                            contents.lbl1_3Color = Color.green;
                        }
                        else
                        {
                            FirstStar = false;
                            contents.lbl1_2Color = Color.white;
                            contents.MissionIcon1 = "mission_02";
                            contents.lbl1_3Color = Color.white;
                        }
                        contents.lbl1_3 = PickedUpChestNumber + "/" + MaxPickedUpChestNumber;
                    }
                    break;
                case 9:
                    {
                        // Type 9: the flag drops for good on the first evaluation that finds the
                        // watched object within 2.5 units of the destination. If either object is
                        // null the check is skipped and the star stays on.
                        if (NPReachGoF != null && NReachTargetGoF != null)
                        {
                            if (NPReachGoF != null && NReachTargetGoF != null && NPReachGoF != null && Vector3.Distance(NPReachGoF.transform.position, NReachTargetGoF.transform.position) <= 2.5f)
                            {
                                NIsReachTargetF = false;
                            }
                        }

                        if (!NIsReachTargetF)
                        {
                            FirstStar = false;
                        }
                        else
                        {
                            FirstStar = true;
                        }
                        if (FirstStar)
                        {
                            contents.lbl1_2Color = Color.green;
                            contents.MissionIcon1 = "mission_01";
                            contents.lbl1_3Color = Color.green;
                            contents.lbl1_3 = "1/1";
                        }
                        else
                        {
                            contents.lbl1_2Color = Color.white;
                            contents.MissionIcon1 = "mission_02";
                            contents.lbl1_3Color = Color.white;
                            contents.lbl1_3 = "0/1";
                        }
                    }
                    break;
            }
        }
        // The second position applies the same rules with the lbl2 fields and S-prefixed state.
        if (SecondStarConditionType != 0)
        {
            switch (SecondStarConditionType)
            {
                case 1:
                    if (GetLiveHeroNumber() >= ControllerHeroN)
                    {
                        SecondStar = true;
                    }
                    else
                    {
                        SecondStar = false;
                    }
                    contents.lbl2_3 = GetLiveHeroNumber() + "/" + ControllerHeroN;
                    if (SecondStar)
                    {
                        contents.lbl2_2Color = Color.green;
                        contents.MissionIcon2 = "mission_01";
                        contents.lbl2_3Color = Color.green;
                    }
                    else
                    {
                        contents.lbl2_2Color = Color.white;
                        contents.MissionIcon2 = "mission_02";
                        contents.lbl2_3Color = Color.white;
                    }
                    break;
                case 2:
                    {
                        // When the objective is untimed and the kills have reached the target, the
                        // label shows target/target, so 12 kills against 10 shows 10/10.
                        if (SKillMonsterIsContollerTime)
                        {
                            contents.lbl2_3 = GetTimeString(((int)(TempHeroNumberTime)).ToString());
                        }
                        else if (SecondKillMonsterNumber < SecondWriteMonsterNumber)
                        {
                            contents.lbl2_3 = SecondKillMonsterNumber + "/" + SecondWriteMonsterNumber;
                        }
                        else
                        {
                            contents.lbl2_3 = SecondWriteMonsterNumber + "/" + SecondWriteMonsterNumber;
                        }
                        if (SecondKillMonsterNumber >= SecondWriteMonsterNumber)
                        {
                            if (TempHeroNumberTime <= SKillMonsterTime)
                            {
                                SecondStar = true;
                            }
                            if (SKillMonsterTime == -1f)
                            {
                                SecondStar = true;
                            }
                        }
                        if (SecondStar)
                        {
                            contents.lbl2_2Color = Color.green;
                            contents.MissionIcon2 = "mission_01";
                            contents.lbl2_3Color = Color.green;
                        }
                        else
                        {
                            contents.lbl2_2Color = Color.white;
                            contents.MissionIcon2 = "mission_02";
                            contents.lbl2_3Color = Color.white;
                        }
                    }
                    break;
                case 3:
                    if (PassInt >= TempHeroNumberTime)
                    {
                        SecondStar = true;
                    }
                    else
                    {
                        SecondStar = false;
                    }
                    contents.lbl2_3 = GetTimeString(((int)(TempHeroNumberTime)).ToString());
                    if (GetLiveHeroNumber() > 0 && PassInt >= TempHeroNumberTime)
                    {
                        contents.lbl2_2Color = Color.green;
                        contents.MissionIcon2 = "mission_01";
                        contents.lbl2_3Color = Color.green;
                    }
                    else
                    {
                        contents.lbl2_2Color = Color.white;
                        contents.MissionIcon2 = "mission_02";
                        contents.lbl2_3Color = Color.white;
                    }
                    break;
                case 4:
                    {
                        if (string.IsNullOrEmpty(TSecondMaxTime))
                        {
                            contents.lbl2_3 = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(TSecondMaxTime) && float.Parse(TSecondMaxTime) <= 0)
                        {
                            contents.lbl2_3 = string.Empty;
                        }
                        PReachGoS = new GameObject[PReachS.Split(',').Length];

                        for (int i = 0; i < PReachS.Split(',').Length; i++)
                        {
                            if (MonoSingleton<LevelManager>.instance.FindTarget(PReachS.Split(',')[i]) != null)
                            {
                                PReachGoS[i] = MonoSingleton<LevelManager>.instance.FindTarget(PReachS.Split(',')[i]);
                            }
                        }
                        for (int i = 0; i < PReachS.Split(',').Length; i++)
                        {
                            // Here the limit need not be positive. A limit of 0 or below clears
                            // the label above, so the empty-label test admits the arrival instead.
                            if (PReachGoS != null && ReachTargetGoS != null && PReachGoS[i] != null && Vector3.Distance(PReachGoS[i].transform.position, ReachTargetGoS.transform.position) <= 2.5f)
                            {
                                if (!string.IsNullOrEmpty(TSecondMaxTime) && TempHeroNumberTime < float.Parse(TSecondMaxTime))
                                {
                                    IsReachTargetS = true;
                                }
                                if (string.IsNullOrEmpty(contents.lbl2_3))
                                {
                                    IsReachTargetS = true;
                                }
                            }
                        }

                        if (IsReachTargetS)
                        {
                            SecondStar = true;
                        }
                        if (SecondStar)
                        {
                            contents.lbl2_2Color = Color.green;
                            contents.MissionIcon2 = "mission_01";
                            contents.lbl2_3Color = Color.green;
                            if (string.IsNullOrEmpty(contents.lbl2_3))
                            {
                                contents.lbl2_3 = "1/1";
                            }
                            else
                            {
                                contents.lbl2_3 = GetTimeString(((int)(TempHeroNumberTime)).ToString());
                            }
                        }
                        else
                        {
                            contents.lbl2_2Color = Color.white;
                            contents.MissionIcon2 = "mission_02";
                            contents.lbl2_3Color = Color.white;
                            if (string.IsNullOrEmpty(contents.lbl2_3))
                            {
                                contents.lbl2_3 = "0/1";
                            }
                            else
                            {
                                contents.lbl2_3 = GetTimeString(((int)(TempHeroNumberTime)).ToString());
                            }
                        }
                    }
                    break;
                case 5:
                    {
                        if (SFixHeroNameRe)
                        {
                            contents.lbl2_3 = "1/1";
                            SecondStar = true;
                        }
                        else
                        {
                            contents.lbl2_3 = "0/1";
                            SecondStar = false;
                        }
                        if (SecondStar)
                        {
                            contents.lbl2_2Color = Color.green;
                            contents.MissionIcon2 = "mission_01";
                            contents.lbl2_3Color = Color.green;
                        }
                        else
                        {
                            contents.lbl2_2Color = Color.white;
                            contents.MissionIcon2 = "mission_02";
                            contents.lbl2_3Color = Color.white;
                        }
                    }
                    break;
                case 6:
                    {
                        if (!IsGetHeroBloodValueTaskStar(2))
                        {
                            SecondStar = true;
                            contents.lbl2_2Color = Color.green;
                            contents.MissionIcon2 = "mission_01";
                            contents.lbl2_3Color = Color.green;
                        }
                        else
                        {
                            SecondStar = false;
                            contents.lbl2_2Color = Color.white;
                            contents.MissionIcon2 = "mission_02";
                            contents.lbl2_3Color = Color.white;
                        }
                        contents.lbl2_3 = CurrentHeroBloodLowValue + "/" + (HeroBloodValue * 100).ToString().Split('.')[0];//（80/100）
                    }
                    break;
                case 7:
                    {
                        if (PickedUpGoodsNumber >= MaxPickedUpGoodsNumber)
                        {
                            SecondStar = true;
                            contents.lbl2_2Color = Color.green;
                            contents.MissionIcon2 = "mission_01";
                            contents.lbl2_3Color = Color.green;
                        }
                        else
                        {
                            SecondStar = false;
                            contents.lbl2_2Color = Color.white;
                            contents.MissionIcon2 = "mission_02";
                            contents.lbl2_3Color = Color.white;
                        }
                        contents.lbl2_3 = PickedUpGoodsNumber + "/" + MaxPickedUpGoodsNumber;
                    }
                    break;
                case 8:
                    {
                        if (PickedUpChestNumber >= MaxPickedUpChestNumber)
                        {
                            SecondStar = true;
                            contents.MissionIcon2 = "mission_01";
                            contents.lbl2_2Color = Color.green;
                            contents.lbl2_3Color = Color.green;
                        }
                        else
                        {
                            SecondStar = false;
                            contents.lbl2_2Color = Color.white;
                            contents.MissionIcon2 = "mission_02";
                            contents.lbl2_3Color = Color.white;
                        }
                        contents.lbl2_3 = PickedUpChestNumber + "/" + MaxPickedUpChestNumber;
                    }
                    break;
                case 9:
                    {
                        if (NPReachGoS != null && NReachTargetGoS != null)
                        {
                            if (NPReachGoS != null && NReachTargetGoS != null && NPReachGoS != null && Vector3.Distance(NPReachGoS.transform.position, NReachTargetGoS.transform.position) <= 2.5f)
                            {
                                NIsReachTargetS = false;
                            }
                        }

                        if (!NIsReachTargetS)
                        {
                            SecondStar = false;
                        }
                        else
                        {
                            SecondStar = true;
                        }
                        if (SecondStar)
                        {
                            contents.lbl2_2Color = Color.green;
                            contents.MissionIcon2 = "mission_01";
                            contents.lbl2_3Color = Color.green;
                            contents.lbl2_3 = "1/1";
                        }
                        else
                        {
                            contents.lbl2_2Color = Color.white;
                            contents.MissionIcon2 = "mission_02";
                            contents.lbl2_3Color = Color.white;
                            contents.lbl2_3 = "0/1";
                        }
                    }
                    break;

            }
        }
        // The third position applies the same rules with the lbl3 fields and T-prefixed state.
        if (ThirdStarConditionType != 0)
        {
            switch (ThirdStarConditionType)
            {
                case 1:
                    if (GetLiveHeroNumber() >= ControllerHeroN)
                    {
                        ThirdStar = true;
                    }
                    else
                    {
                        ThirdStar = false;
                    }
                    contents.lbl3_3 = GetLiveHeroNumber() + "/" + ControllerHeroN;
                    if (ThirdStar)
                    {
                        contents.lbl3_2Color = Color.green;
                        contents.MissionIcon3 = "mission_01";
                        contents.lbl3_3Color = Color.green;
                    }
                    else
                    {
                        contents.lbl3_2Color = Color.white;
                        contents.MissionIcon3 = "mission_02";
                        contents.lbl3_3Color = Color.white;
                    }
                    break;
                case 2:
                    {
                        if (TKillMonsterIsContollerTime)
                        {
                            contents.lbl3_3 = GetTimeString(((int)(TempHeroNumberTime)).ToString());
                        }
                        else if (ThirdKillMonsterNumber < ThirdWriteMonsterNumber)
                        {
                            contents.lbl3_3 = ThirdKillMonsterNumber + "/" + ThirdWriteMonsterNumber;
                        }
                        else
                        {
                            contents.lbl3_3 = ThirdWriteMonsterNumber + "/" + ThirdWriteMonsterNumber;

                        }
                        if (ThirdKillMonsterNumber >= ThirdWriteMonsterNumber)
                        {
                            if (TempHeroNumberTime <= TKillMonsterTime)
                            {
                                ThirdStar = true;
                            }
                            if (TKillMonsterTime == -1)
                            {
                                ThirdStar = true;
                            }
                        }

                        if (ThirdStar)
                        {
                            contents.lbl3_2Color = Color.green;
                            contents.MissionIcon3 = "mission_01";
                            contents.lbl3_3Color = Color.green;
                        }
                        else
                        {
                            contents.lbl3_2Color = Color.white;
                            contents.MissionIcon3 = "mission_02";
                            contents.lbl3_3Color = Color.white;
                        }
                    }
                    break;
                case 3:
                    if (PassInt >= TempHeroNumberTime)
                    {
                        ThirdStar = true;
                    }
                    else
                    {
                        ThirdStar = false;
                    }
                    contents.lbl3_3 = GetTimeString(((int)(TempHeroNumberTime)).ToString());
                    if (GetLiveHeroNumber() > 0 && PassInt >= TempHeroNumberTime)
                    {
                        contents.lbl3_2Color = Color.green;
                        contents.MissionIcon3 = "mission_01";
                        contents.lbl3_3Color = Color.green;
                    }
                    else
                    {
                        contents.lbl3_2Color = Color.white;
                        contents.MissionIcon3 = "mission_02";
                        contents.lbl3_3Color = Color.white;
                    }
                    break;
                case 4:
                    {
                        if (string.IsNullOrEmpty(TThirdMaxTime))
                        {
                            contents.lbl3_3 = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(TThirdMaxTime) && float.Parse(TThirdMaxTime) <= 0)
                        {
                            contents.lbl3_3 = string.Empty;
                        }
                        PReachGoT = new GameObject[PReachT.Split(',').Length];

                        for (int i = 0; i < PReachT.Split(',').Length; i++)
                        {
                            if (MonoSingleton<LevelManager>.instance.FindTarget(PReachT.Split(',')[i]) != null)
                            {
                                PReachGoT[i] = MonoSingleton<LevelManager>.instance.FindTarget(PReachT.Split(',')[i]);
                            }
                        }
                        for (int i = 0; i < PReachT.Split(',').Length; i++)
                        {
                            if (PReachGoT != null && ReachTargetGoT != null && PReachGoT[i] != null && Vector3.Distance(PReachGoT[i].transform.position, ReachTargetGoT.transform.position) <= 2.5f)
                            {
                                if (!string.IsNullOrEmpty(TThirdMaxTime) && TempHeroNumberTime < float.Parse(TThirdMaxTime))
                                {
                                    IsReachTargetT = true;
                                }
                                if (string.IsNullOrEmpty(contents.lbl3_3))
                                {
                                    IsReachTargetT = true;
                                }
                            }
                        }

                        if (IsReachTargetT)
                        {
                            ThirdStar = true;
                        }
                        if (ThirdStar)
                        {
                            contents.lbl3_2Color = Color.green;
                            contents.MissionIcon3 = "mission_01";
                            contents.lbl3_3Color = Color.green;
                            if (string.IsNullOrEmpty(contents.lbl3_3))
                            {
                                contents.lbl3_3 = "1/1";
                            }
                            else
                            {
                                contents.lbl3_3 = GetTimeString(((int)(TempHeroNumberTime)).ToString());
                            }
                        }
                        else
                        {
                            contents.lbl3_2Color = Color.white;
                            contents.MissionIcon3 = "mission_02";
                            contents.lbl3_3Color = Color.white;
                            if (string.IsNullOrEmpty(contents.lbl3_3))
                            {
                                contents.lbl3_3 = "0/1";
                            }
                            else
                            {
                                contents.lbl3_3 = GetTimeString(((int)(TempHeroNumberTime)).ToString());
                            }
                        }
                    }
                    break;
                case 5:
                    {
                        if (TFixHeroNameRe)
                        {
                            contents.lbl3_3 = "1/1";
                            ThirdStar = true;
                        }
                        else
                        {
                            contents.lbl3_3 = "0/1";
                            ThirdStar = false;
                        }
                        if (ThirdStar)
                        {
                            contents.lbl3_2Color = Color.green;
                            contents.MissionIcon3 = "mission_01";
                            contents.lbl3_3Color = Color.green;
                        }
                        else
                        {
                            contents.lbl3_2Color = Color.white;
                            contents.MissionIcon3 = "mission_02";
                            contents.lbl3_3Color = Color.white;
                        }
                    }
                    break;
                case 6:
                    {

                        if (!IsGetHeroBloodValueTaskStar(3))
                        {
                            ThirdStar = true;
                            contents.lbl3_2Color = Color.green;
                            contents.MissionIcon3 = "mission_01";
                            contents.lbl3_3Color = Color.green;
                        }
                        else
                        {
                            ThirdStar = false;
                            contents.lbl3_2Color = Color.white;
                            contents.MissionIcon3 = "mission_02";
                            contents.lbl3_3Color = Color.white;
                        }
                        contents.lbl3_3 = CurrentHeroBloodLowValue + "/" + (HeroBloodValue * 100).ToString().Split('.')[0];//（80/100）
                    }
                    break;
                case 7:
                    {
                        if (PickedUpGoodsNumber >= MaxPickedUpGoodsNumber)
                        {
                            ThirdStar = true;
                            contents.lbl3_2Color = Color.green;
                            contents.MissionIcon3 = "mission_01";
                            contents.lbl3_3Color = Color.green;
                        }
                        else
                        {
                            ThirdStar = false;
                            contents.lbl3_2Color = Color.white;
                            contents.MissionIcon3 = "mission_02";
                            contents.lbl3_3Color = Color.white;
                        }
                        contents.lbl3_3 = PickedUpGoodsNumber + "/" + MaxPickedUpGoodsNumber;
                    }
                    break;
                case 8:
                    {
                        if (PickedUpChestNumber >= MaxPickedUpChestNumber)
                        {
                            ThirdStar = true;
                            contents.lbl3_2Color = Color.green;
                            contents.MissionIcon3 = "mission_01";
                            contents.lbl3_3Color = Color.green;
                        }
                        else
                        {
                            ThirdStar = false;
                            contents.lbl3_2Color = Color.white;
                            contents.MissionIcon3 = "mission_02";
                            contents.lbl3_3Color = Color.white;
                        }
                        contents.lbl3_3 = PickedUpChestNumber + "/" + MaxPickedUpChestNumber;
                    }
                    break;
                case 9:
                    {
                        if (NPReachGoT != null && NReachTargetGoT != null)
                        {
                            // For the third position the type 9 range is 10 units instead of 2.5.
                            if (NPReachGoT != null && NReachTargetGoT != null && NPReachGoT != null && Vector3.Distance(NPReachGoT.transform.position, NReachTargetGoT.transform.position) <= 10)
                            {
                                NIsReachTargetT = false;
                            }
                        }

                        if (!NIsReachTargetT)
                        {
                            ThirdStar = false;
                        }
                        else
                        {
                            ThirdStar = true;
                        }
                        if (ThirdStar)
                        {
                            contents.lbl3_2Color = Color.green;
                            contents.MissionIcon3 = "mission_01";
                            contents.lbl3_3Color = Color.green;
                            contents.lbl3_3 = "1/1";
                        }
                        else
                        {
                            contents.lbl3_2Color = Color.white;
                            contents.MissionIcon3 = "mission_02";
                            contents.lbl3_3Color = Color.white;
                            contents.lbl3_3 = "0/1";
                        }
                    }
                    break;
            }
        }
        #endregion
        #region 出关
        // Pass rules: each one can only set IsPass, so whichever fires first leaves the flag set
        // from then on.
        if (IsGameVictory)
        {
            if (IsGameVictoryMonsterNumber <= 0)
            {
                IsPass = true;
            }
        }
        if (IsPickUpGameVictory)
        {
            if (IsPickUpGameVictoryGoodsNumber <= 0)
            {
                IsPass = true;
            }
        }
        if (IsReachGameVictory)
        {
            // Uses the same 2.5-unit range as the reach objectives. The visitor is given by name
            // and the destination as an object.
            if (Tools.isReach(IsReachGameVictoryVisitor, IsReachGameVictoryDestination, 2.5f))
            {
                IsPass = true;
            }
        }
        #endregion
    }

    /// <summary>
    /// 获取总存活英雄数量
    /// </summary>
    /// <returns></returns>
    private int GetLiveHeroNumber()
    {
        // Counts living heroes in player slots 1 to 3. Outside hunting mode a hero must also pass
        // Tools.IsMainFightHero; in hunting mode any living AI in those slots counts. Null entries
        // and AIs with hp of 0 or less are skipped.
        int heroNumber = 0;
        foreach (AI playerAI in MonoSingleton<LevelManager>.instance.PlayerAIs)
        {
            if (playerAI != null && playerAI.status.hp > 0)
            {
                if (MonoSingleton<GameControl>.instance.gameType != GameType.Monster_Hunting)
                {
                    if (playerAI._aniCtrl.PositionCode == 1 || playerAI._aniCtrl.PositionCode == 2 || playerAI._aniCtrl.PositionCode == 3)
                    {
                        if (Tools.IsMainFightHero(playerAI))
                        {
                            heroNumber++;
                        }
                    }
                }
                else
                {
                    if (playerAI._aniCtrl.PositionCode == 1 || playerAI._aniCtrl.PositionCode == 2 || playerAI._aniCtrl.PositionCode == 3)
                    {
                        heroNumber++;
                    }
                }
            }
        }
        return heroNumber;
    }

    /// <summary>
    /// 得到当前杀怪怪物名
    /// </summary>
    /// <param name="Positions"></param>
    /// <returns></returns>
    public string GetKillPMonsterName(string Positions)
    {
        // Name of the monster that the type 2 objective at the given position, "1" to "3", asks
        // for; empty when that position has no kill objective.
        string monsterName = string.Empty;
        monsterName = GetPassMonsterName(Positions, "2", StarPropertyName.MonsterName);
        return monsterName;
    }
    private bool ISFirstData()
    {
        // Loads the hero text asset from Resources and reports whether its text contains the fixed
        // marker string. A missing asset gives null here, and reading its text on the next line
        // then throws NullReferenceException.
        TextAsset heroAsset = (TextAsset)Resources.Load("hero", typeof(TextAsset));
        if (heroAsset.text.ToString().Contains("XXXX"))
        {
            return true;
        }
        return false;
    }
    private int GetStartHeroNumber()
    {
        // Adds the heroes HeroDataManager reports in position to one for each of role slots 1, 2
        // and 3 that holds a role id. Example: 2 heroes in position and ids in slots 1 and 3 give
        // 4.
        int heroNum = 0;
        heroNum = DataSingleton<HeroDataManager>.instance.GetInPositionHeroCount();

        UserRolesMgr urm = DataSingleton<UserRolesMgr>.instance;
        if (!string.IsNullOrEmpty(urm.GetValueByPos(1, UserRolesKey.id.ToString(), PosType.pos)))
        {
            heroNum++;
        }
        if (!string.IsNullOrEmpty(urm.GetValueByPos(2, UserRolesKey.id.ToString(), PosType.pos)))
        {
            heroNum++;
        }
        if (!string.IsNullOrEmpty(urm.GetValueByPos(3, UserRolesKey.id.ToString(), PosType.pos)))
        {
            heroNum++;
        }
        return heroNum;
    }
    private string GetTxtAllData()
    {
        // Reads hero.txt in full from a folder chosen by platform: the persistent data folder on
        // Android, and the project's Resources folder in the Windows player and editor. On any
        // other platform the folder stays empty and the path becomes /hero.txt.
        string txtAllData = string.Empty;
        string path = string.Empty;
        // The try block covers only the choice of folder; an error while opening or reading the
        // file reaches the caller.
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                path = Application.persistentDataPath;
            }
            if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                path = Application.dataPath + "/Resources";
            }
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                path = Application.dataPath + "/Resources";
            }
        }
        catch (System.Exception e)
        {
            Debuger.Log("读取出问题:" + e.Message);
        }
        StreamReader sr = File.OpenText(path + "/hero.txt");
        txtAllData = sr.ReadToEnd();
        sr.Close();
        return txtAllData;
    }
}
