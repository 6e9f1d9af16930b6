/*
 * Drives the in-mission HUD. Awake builds a MissionContext, binds it to View and fills it by
 * GameControl's game type; for Activity1 levels it also reads the ActivityCondition singleton to
 * choose a statistic mode (damage, kill, point or survival) and seed the activity readout. The
 * AddActivityLevelHurt, AddActivityLevelKill, AddPointStatisticData and AddSurvivalTime methods
 * then take progress and update CurDegree, ActivityCompletionPercent and the next-target text.
 * They depend on fields Awake sets (Max_Degree, Max_Reward, the stage arrays, monsterMaxHp), so
 * they must run after Awake. Update refreshes the Fps text about once per second.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;

public class UI_Mission : MonoSingleton<UI_Mission>
{
    private UIPanel panel;
    private ControlAutoFight controlAutoFight;
    public NguiRootContext View;
    public MissionContext Context;
    public GameObject rewardPos;
    public RewardControl rewardControl;
    public UI_BackMenu ui_backMenu;
    public ActivityCondition activityCondition;
    /// <summary>
    /// Filled only in damage mode. AddActivityLevelHurt indexes it by Cur_Stage, and its length
    /// becomes Max_Stage.
    /// </summary>
    private DamageStage[] damageStage;
    private KillStage[] killStage;
    /// <summary>
    /// Base HP of the target monster. It turns damage percentages into absolute damage thresholds.
    /// </summary>
    private int monsterMaxHp;
    [HideInInspector]
    public List<int> PointStates = new List<int>();

    /// <summary>
    /// The progress value at which completion reaches 1. In damage mode it is rescaled by
    /// monsterMaxHp; for example, 2 × 10000 gives 20000. In survival mode it is the total time from
    /// which the remaining time is computed.
    /// </summary>
    public float Max_Degree;
    public int Max_Reward;
    /// <summary>
    /// Ratio of CurDegree to Max_Degree, capped at 1 by every progress method.
    /// </summary>
    public float ActivityCompletionPercent;

    /// <summary>
    /// Running point total in point mode. CurDegree is overwritten from this total rather than
    /// added to.
    /// </summary>
    private int CurrentPoint;
    private int time;
    /// <summary>
    /// Context must be created and handed to View before anything writes to it. Every later step in
    /// this method and in the progress methods assumes Context and activityCtx are non-null.
    /// </summary>
    void Awake()
    {
        Context = new MissionContext();
        View.SetContext(Context);
        panel = GetComponent<UIPanel>();
        controlAutoFight = FindObjectOfType<ControlAutoFight>();

        Context.TaskInformation = true;
        Debuger.Log("GameControl.instance.gameType : " + GameControl.instance.gameType);
        // Activity setup runs only when the ActivityCondition singleton exists. Otherwise
        // activityCondition stays as assigned in the Inspector, and the activity readout keeps its
        // defaults.
        if (GameControl.instance.gameType == GameType.Activity1 && MonoSingleton<ActivityCondition>.IsExist())
        {
            activityCondition = MonoSingleton<ActivityCondition>.instance;
            Debuger.Log("赋值");
            Context.activityCtx.IsActivityLevel = true;
            Context.activityCtx.CurDegree = "0";
            // Read before the mode branches because the damage branch rescales it in place.
            Max_Degree = activityCondition.GetMaxDegree();
            Max_Reward = activityCondition.GetMaxRewards();
            Context.activityCtx.Base_Reward = activityCondition.GetBaseRewards();
            // The icon id is the text before the first '&' in the first ';'-separated entry of the
            // rewards1 field for this activity.
            string s1 = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(GameControl.instance.ActivityId, ActivityFbKey.rewards1);
            string s2 = s1.Split(';')[0];
            string num = s2.Split('&')[0];
            Context.activityCtx.ActivityRewardIcon = Tools.GetIconByDataId(num);
            // The four mode checks are separate ifs, not else-ifs. If more than one returns true,
            // the later branch overwrites the titles, NextTargetDegree and Max_Stage set by the
            // earlier one.
            if (activityCondition.IsDamageStatistic())
            {
                Context.activityCtx.CurTargetTitle = DataSingleton<LocalizationMgr>.instance.GetValue("当前伤害");
                Context.activityCtx.NextTargetTitle = DataSingleton<LocalizationMgr>.instance.GetValue("奖励");
                damageStage = activityCondition.GetAllDamageStageData();

                // monsterId has the form key&index. The key names a SceneTypeMgr column for this
                // mission whose value is a comma-separated list of monster ids, and the index is
                // 1-based, so key&2 selects the second id in the list.
                string s = activityCondition.conditionModel.monsterId;
                string allmonsterid = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(GameControl.instance.missionId, s.Split('&')[0].ToString());
                string onemonsterid = allmonsterid.Split(',')[int.Parse(s.Split('&')[1].ToString()) - 1];
                monsterMaxHp = Tools.ConvertDataToInt(DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(onemonsterid, MonsterKey.hpBase));
                // Converts the configured multiple into absolute damage; for example, a Max_Degree
                // of 1.5 and an HP of 8000 give 12000.
                Max_Degree = Max_Degree * monsterMaxHp;
                if (damageStage.Length > 0)
                {
                    // The first threshold is a fraction of max HP; for example, 0.25 × 8000 prints
                    // "2000". With no stages, the base reward is shown instead.
                    Context.activityCtx.NextTargetDegree = (damageStage[0].damagePercent * monsterMaxHp) + "";
                }
                else
                {
                    Context.activityCtx.NextTargetDegree = activityCondition.GetBaseRewards() + "";
                }
                Context.activityCtx.Max_Stage = damageStage.Length;
                Debuger.Log("Monster Hp : " + monsterMaxHp);

            }
            if (activityCondition.IsKillStatistic())
            {
                Context.activityCtx.CurTargetTitle = DataSingleton<LocalizationMgr>.instance.GetValue("当前击杀");
                Context.activityCtx.NextTargetTitle = DataSingleton<LocalizationMgr>.instance.GetValue("奖励");
                killStage = activityCondition.GetAllKillStageData();
                if (killStage.Length > 0)
                {
                    Context.activityCtx.NextTargetDegree = killStage[0].killNum + "";
                }
                else
                {
                    Context.activityCtx.NextTargetDegree = activityCondition.GetBaseRewards() + "";
                }
                Context.activityCtx.Max_Stage = killStage.Length;
            }
            if (activityCondition.IsPointStatistic())
            {

                Context.activityCtx.CurTargetTitle = DataSingleton<LocalizationMgr>.instance.GetValue("当前积分");
                Context.activityCtx.NextTargetTitle = DataSingleton<LocalizationMgr>.instance.GetValue("奖励");
                // Point mode leaves Max_Stage at its default because AddPointStatisticData never
                // tracks stages.
                Context.activityCtx.CurDegree = "0";
                Context.activityCtx.NextTargetDegree = activityCondition.GetBaseRewards() + "";
            }
            if (activityCondition.IsSurvival())
            {
                Context.activityCtx.CurTargetTitle = DataSingleton<LocalizationMgr>.instance.GetValue("当前存活时间");
                Context.activityCtx.NextTargetTitle = DataSingleton<LocalizationMgr>.instance.GetValue("奖励");
                // Survival mode sets Max_Stage to 0, which disables the stage logic wherever that
                // logic is used.
                killStage = activityCondition.GetAllKillStageData();
                Context.activityCtx.NextTargetDegree = activityCondition.GetBaseRewards() + "";
                Context.activityCtx.Max_Stage = 0;

            }
        }
        // Activity and tower modes hide the task information. The level-like modes below decide
        // from the mission's isStar column instead.
        if (GameControl.instance.gameType == GameType.Activity || GameControl.instance.gameType == GameType.Activity1 || GameControl.instance.gameType == GameType.Climb_Tower)
        {
            Context.TaskInformation = false;
        }
        else if (GameControl.instance.gameType == GameType.Run ||
                   GameControl.instance.gameType == GameType.Level || GameControl.instance.gameType == GameType.Hide)
        {
            string a = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(GameControl.instance.missionId.ToString(), SceneTypeKey.checkpoint.ToString());
            string s = GameControl.instance.missionId;
            string result = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(s, SceneTypeKey.isStar.ToString());

            // Only the exact string "1" in the isStar column shows task information; any other
            // value hides it.
            if (result == "1")
            {
                Context.TaskInformation = true;
            }
            else
            {
                Context.TaskInformation = false;
            }
        }
        else if (GameControl.instance.gameType == GameType.Midas_Pve ||
            GameControl.instance.gameType == GameType.Midas_Pvp ||
            GameControl.instance.gameType == GameType.New_Pvp||
            GameControl.instance.gameType == GameType.GuildBoss
           || GameControl.instance.gameType == GameType.Lord_Pve
            || GameControl.instance.gameType == GameType.Lord_Pvp || Tools.IsTeach() || GameControl.instance.gameType == GameType.RobShip
            || GameControl.instance.gameType == GameType.Teach_Guild || GameControl.instance.gameType == GameType.LightFight
            || GameControl.instance.gameType == GameType.WorldBoss)
        {
            Context.TaskInformation = false;
        }
        else if (GameControl.instance.gameType == GameType.Monster_Hunting)
        {
            Context.TaskInformation = true;

        }
        // Because || and && short-circuit, info.hasWin is read only when Tools.IsTeach() is false,
        // the type is not Teach_Guild, and Tools.IsInTeachForceMission() returns true.
        UserMissionInfo info = DataSingleton<UserMgr>.instance.GetMissionInfo(GameControl.instance.missionId);
        if (Tools.IsTeach() || GameControl.instance.gameType == GameType.Teach_Guild || (Tools.IsInTeachForceMission() && !(info.hasWin)) ||
            GameControl.instance.gameType == GameType.New_Pvp || GameControl.instance.gameType == GameType.RobShip || GameControl.instance.gameType == GameType.LightFight)
        {
            Context.IsShowPause = false;
        }
        else
        {
            Context.IsShowPause = true;
        }
    }

    /// <summary>
    /// Disabling the panel alone could leave it drawn, so alpha is also set: 0 when hidden, 1 when
    /// shown.
    /// </summary>
    public void Hide(bool isHide)
    {
        this.panel.enabled = !isHide;
        if (isHide)
        {
            this.panel.alpha = 0;
        }
        else
        {
            this.panel.alpha = 1;
        }
    }
    #region Lifetime

    protected override void OnRelease()
    {
        base.OnRelease();
    }
    #endregion

    #region Control
    public void OnClickAutoFight()
    {
    }

    /// <summary>
    /// Ignored after game over or before the fight starts. Climb_Tower broadcasts
    /// "ClimbShowRewards" instead of opening the back menu.
    /// </summary>
    public void OnClickBackMenu()
    {
        if (MonoSingleton<LevelManager>.instance.IsGameOvers)
        {
            return;
        }
        if (!MonoSingleton<LevelManager>.instance.FightStart)
        {
            return;
        }
        if (GameControl.instance.gameType == GameType.Climb_Tower)
        {
            Messenger.Broadcast("ClimbShowRewards");
            return;
        }
        ui_backMenu.Bring(true);
    }
    #endregion

    #region Drop Reward
    public void PushDropData(DropObjectData dod)
    {
        rewardControl.PushDropData(dod);
    }
    #endregion

    #region Activity Level Hurt

    /// <summary>
    /// Adds damage to CurDegree and recomputes the reward and stage text. For example, with
    /// Max_Degree 20000, Max_Reward 50 and Base_Reward 100, a total of 8000 gives temp 0.4 and a
    /// reward of 120, unless a stage check below replaces that text with the next threshold.
    /// </summary>
    public void AddActivityLevelHurt(int damage)
    {
        Context.activityCtx.CurDegree = (int.Parse(Context.activityCtx.CurDegree) + damage) + "";
        float temp = float.Parse(Context.activityCtx.CurDegree) / Max_Degree;
        ActivityCompletionPercent = temp;
        // Exactly reaching Max_Degree gives temp 1, which takes the else branch rather than this
        // one.
        if (temp > 1)
        {
            ActivityCompletionPercent = 1;
            Context.activityCtx.NextTargetDegree = (Context.activityCtx.Base_Reward + Max_Reward) + "";
        }
        else
        {
            // The cast truncates, so 0.399 × 50 = 19.95 yields 19.
            int addReward = (int)(temp * Max_Reward);
            Context.activityCtx.NextTargetDegree = (Context.activityCtx.Base_Reward + addReward) + "";
            if (Context.activityCtx.Max_Stage > 0)
            {
                if (Context.activityCtx.Cur_Stage < Context.activityCtx.Max_Stage)
                {
                    // Can pass several stages in one call. With thresholds 2500 and 5000 and a
                    // total of 6000, Cur_Stage advances twice; the loop breaks at the first
                    // threshold not yet met.
                    for (int i = 0; i < damageStage.Length; i++)
                    {
                        if (Context.activityCtx.Cur_Stage < Context.activityCtx.Max_Stage)
                        {
                            int c_stage = (int)(monsterMaxHp * damageStage[Context.activityCtx.Cur_Stage].damagePercent);
                            if (int.Parse(Context.activityCtx.CurDegree) >= c_stage)
                            {
                                Context.activityCtx.Cur_Stage++;
                                if (Context.activityCtx.Cur_Stage < Context.activityCtx.Max_Stage)
                                {
                                    Context.activityCtx.NextTargetDegree = (monsterMaxHp * damageStage[Context.activityCtx.Cur_Stage].damagePercent) + "";
                                }
                                else
                                {
                                    Context.activityCtx.NextTargetDegree = DataSingleton<LocalizationMgr>.instance.GetValue("最高级别");
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                }
                else
                {
                    Context.activityCtx.NextTargetDegree = DataSingleton<LocalizationMgr>.instance.GetValue("最高级别");
                }
            }
        }
    }
    #endregion

    #region Point 模式 涉及杀死怪物 加分
    /// <summary>
    /// Splits MonsterIdsData into id|points entries and adds the points of every entry whose id
    /// equals the killed monster's id, so an id listed twice scores twice. If nothing matches, no
    /// state changes.
    /// </summary>
    public void AddPointStatisticData(string MonsterIds)
    {
        string AllMonsterIds = activityCondition.conditionModel.MonsterIdsData; //Monter1|34,Monter2|50
        int count = 0;
        for (int i = 0; i < AllMonsterIds.Split(',').Length; i++)
        {
            string Monsterid = AllMonsterIds.Split(',')[i].Split('|')[0];    //Monter1
            // Each entry must contain '|' followed by an integer. Otherwise the index access or
            // int.Parse throws.
            int point = int.Parse(AllMonsterIds.Split(',')[i].Split('|')[1]);  //分
            if (MonsterIds == Monsterid)  //判断杀死的怪物Id 和 设置的怪物Id
            {
                count += 1;
                PointStates.Add(i);
                CurrentPoint += point;
            }
        }
        if (count > 0)  //杀死了对应的怪物 计算分数
        {
            Context.activityCtx.CurDegree = CurrentPoint + "";
            float temp = float.Parse(Context.activityCtx.CurDegree) / Max_Degree;
            ActivityCompletionPercent = temp;
            if (temp > 1)
            {
                ActivityCompletionPercent = 1;
                Context.activityCtx.NextTargetDegree = (Context.activityCtx.Base_Reward + Max_Reward) + "";
            }
            else
            {
                int addReward = (int)(temp * Max_Reward);
                Context.activityCtx.NextTargetDegree = (Context.activityCtx.Base_Reward + addReward) + "";
            }
        }
    }
    #endregion

    #region Activity Level Kill
    /// <summary>
    /// Same reward logic as AddActivityLevelHurt, but advances at most one stage per call. For
    /// example, with thresholds 3 and 5, going from 0 to 5 kills in one call reaches only stage 1;
    /// the next call moves to stage 2.
    /// </summary>
    public void AddActivityLevelKill(int num)
    {
        Context.activityCtx.CurDegree = (int.Parse(Context.activityCtx.CurDegree) + num) + "";
        float temp = float.Parse(Context.activityCtx.CurDegree) / Max_Degree;
        ActivityCompletionPercent = temp;
        if (temp > 1)
        {
            ActivityCompletionPercent = 1;
            Context.activityCtx.NextTargetDegree = (Context.activityCtx.Base_Reward + Max_Reward) + "";
        }
        else
        {
            int addReward = (int)(temp * Max_Reward);
            Context.activityCtx.NextTargetDegree = (Context.activityCtx.Base_Reward + addReward) + "";
            if (Context.activityCtx.Max_Stage > 0)
            {
                if (Context.activityCtx.Cur_Stage < Context.activityCtx.Max_Stage)
                {
                    int c_stage = killStage[Context.activityCtx.Cur_Stage].killNum;
                    if (int.Parse(Context.activityCtx.CurDegree) >= c_stage)
                    {
                        Context.activityCtx.Cur_Stage++;
                        Debuger.Log("Context.activityCtx.Cur_Stage : " + Context.activityCtx.Cur_Stage + " max : " + Context.activityCtx.Max_Stage);
                        if (Context.activityCtx.Cur_Stage < Context.activityCtx.Max_Stage)
                        {
                            Context.activityCtx.NextTargetDegree =killStage[Context.activityCtx.Cur_Stage].killNum + "";
                        }
                        else
                        {
                            Context.activityCtx.NextTargetDegree = DataSingleton<LocalizationMgr>.instance.GetValue("最高级别");
                        }
                    }
                }
                else
                {
                    Context.activityCtx.NextTargetDegree = DataSingleton<LocalizationMgr>.instance.GetValue("最高级别");
                }
            }
        }
    }
    #endregion

    #region 怪物活动 生存活动
    /// <summary>
    /// CurDegree shows remaining time: Max_Degree minus recordTime, truncated and clamped at 0. For
    /// example, 60 − 12.7 gives 47, so temp is about 0.783 and the reward is Base_Reward plus 78%
    /// of Max_Reward.
    /// </summary>
    public void AddSurvivalTime(float recordTime)
    {
        time = (int)(Max_Degree - recordTime);
        if (time < 0)
        {
            time = 0;
        }
        Context.activityCtx.CurDegree = time + "";
        float temp = float.Parse(Context.activityCtx.CurDegree) / Max_Degree;
        ActivityCompletionPercent = temp;
        if (temp > 1)
        {
            ActivityCompletionPercent = 1;
            Context.activityCtx.NextTargetDegree = (Context.activityCtx.Base_Reward + Max_Reward) + "";
        }
        else
        {
            int addReward = (int)(temp * Max_Reward);
            Context.activityCtx.NextTargetDegree = (Context.activityCtx.Base_Reward + addReward) + "";
        }
    }
    #endregion

    float fpsTime;
    int fpsCtn;
    float passTime = 0;
    /// <summary>
    /// Counts frames and sums unscaled delta time so the figure ignores Time.timeScale. Once more
    /// than one second has built up, it publishes frames divided by elapsed time, rounded by
    /// Convert.ToInt32; for example, 58 frames over 1.02 s gives 57. The frame that publishes is
    /// not counted itself.
    /// </summary>
    void Update()
    {
        if (passTime > 1.0f)
        {
            int fps = System.Convert.ToInt32(fpsCtn / passTime);
            passTime = 0;
            fpsCtn = 0;
            Context.Fps = fps + "";

        }
        else
        {
            fpsCtn++;
            passTime += Time.unscaledDeltaTime;
        }

    }
}
