/*
 * Runs one character's skills from setup to effect. AwakeByAI wires the shared AI parts and Start
 * fills skillList from data tables and sets cooldowns. UseSkill then picks and plays an animation,
 * rolls dodge and critical, and sets _skillIndex. Animation signals arrive in OnSignal, and
 * SkillProcess builds the skill's HitData. StartReleaseSkill then sends a direct hit or creates
 * projectiles, and ReleaseSkill configures effect components on the character. _skillIndex (-1
 * when idle) and _aniState are the state most methods read; Update clears them through CancelSkill
 * once the animation ends, and also runs the delayed skill movement and the teleport position
 * reset.
 */
using System; 
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillManager : MonoBehaviour
{
    /// <summary>
    /// Skill slots. Slot 0 is the normal attack everywhere in this class, for example in dodge and
    /// critical rolls, CanUseSkill and the cooldown in SkillProcess. AwakeByAI can reorder this
    /// array, so positions are fixed only after it runs.
    /// </summary>
    public SkillData[] skillList;
    /// <summary>
    /// Allocated by AwakeByAI with one entry per skill slot.
    /// </summary>
    public float[] criticalStack;
    public AI _ai;
    private Animation _animation;
    private AnimationState _aniState;
    private AnimationController _aniCtrl;
    private NavMeshAgent _navAgent;
    private ProjectileManager _projMgr;
    private NewProjectileManager _newProjMgr;
    /// <summary>
    /// Array position in skillList of the skill now playing, or -1 when none. UseSkill sets it,
    /// ResetSkill clears it, and the IsUsing queries, GetUsingSkill and IsHitIgnore read it.
    /// </summary>
    private int _skillIndex;
    private string ProjectileAniName = string.Empty;
    /// <summary>
    /// Unit direction used by UpdateAttackMoving. SetMoveSkill(true) sets it and
    /// SetMoveSkill(false) zeroes it.
    /// </summary>
    private Vector3 _movingAngle;
    private bool _isMoving;
    /// <summary>
    /// UseSkill and ResetSkill set this false. Update cancels a skill whose animation has stopped
    /// only while this is false.
    /// </summary>
    private bool _isAfterDelay;
    /// <summary>
    /// True while UpdateSkillProcess runs, so OnSignal does not start a second copy for a multi-hit
    /// skill.
    /// </summary>
    private bool _isSkillProcessing;
    /// <summary>
    /// True when the running skill came from slot 0 or was started with normal = true. CancelSkill
    /// passes it on when it chains to the next animation.
    /// </summary>
    private bool _isNormalSkill;
    private int _hitCount;
    private HitData _hitData;
    private SoundController _soundController;
    /// <summary>
    /// Only InitAllSkillCoolTime reads this flag, so any later call to that method returns at once.
    /// </summary>
    protected bool haveInitSkillCoolTime = false;//瞒tip重覆技能初始化cd造成冬技能
    private List<SkillTimeData> _timeTable = new List<SkillTimeData>();
    [HideInInspector]
    public string TelesportAnName = string.Empty;
    /// <summary>
    /// Maps each attribute to the bonus ImplementGainAttrByLessHp last added, so that bonus can be
    /// subtracted before a new one is computed, or removed entirely by RemoveLastAddAttrValue.
    /// </summary>
    protected Dictionary<HeroAllAttrs, float> lastAddAttrValue = new Dictionary<HeroAllAttrs, float>();//上次技能增加的属性值
    /// <summary>
    /// Holds the AI's own NoBuffForever value from before a teleport, while the AI flag is forced
    /// to true. WaitorBeiCi writes it back.
    /// </summary>
    private bool NoBuffForever = false;
    /// <summary>
    /// Holds the AI's NoInSearchArea value from before a teleport. WaitorBeiCi writes it back.
    /// </summary>
    private bool NoInSearchArea = false;
    /// <summary>
    /// Holds the AI's IsNoChoose value from before a teleport. Update writes it back once WTime
    /// runs out.
    /// </summary>
    private bool IsNoChoose = false;
    //重置技能位置
    private float WTime = 0;
    /// <summary>
    /// Transform of the AI's hp bar. HUD panels that follow it are hidden during a teleport and
    /// shown again afterwards.
    /// </summary>
    private Transform selfTransform = null;
    /// <summary>
    /// Set from the teleport data. When true, MoveSelfPosition moves the character next to its
    /// target once, then clears the flag.
    /// </summary>
    private bool IsMovePosition = false;
    /// <summary>
    /// CharacterController radius saved before ImplementTelesport shrinks it to 0.001.
    /// MoveSelfPosition restores it.
    /// </summary>
    private float orientNavmeshRadius = 0f;
    /// <summary>
    /// NavMeshAgent radius saved and restored the same way as orientNavmeshRadius.
    /// </summary>
    private float orientNavmeshRadius1 = 0f;
    /// <summary>
    /// Start sets this to the skill slot whose animation is "s_attack9", if there is one.
    /// </summary>
    private SkillData AwakeSecondSkillData = null;

    /// <summary>
    /// Set by UseSkill when the skill moves the character. Update waits ChongciTime seconds, sends
    /// the NavMeshAgent to the computed destination, then clears this flag.
    /// </summary>
    private bool Chongci = false;
    /// <summary>
    /// Seconds until the skill movement starts, equal to moveStartFrame divided by
    /// AnimationController.FramesPerSecond.
    /// </summary>
    private float ChongciTime = 0f;

    //觉醒
    [HideInInspector]
    public bool CanAwakeSecond = true;
    /// <summary>
    /// Start sets this to the array position of the "s_attack9" skill; it stays -1 when there is
    /// none.
    /// </summary>
    private int SecondAwakeSkillIndex = -1;
    private float WaitAwakeSecondTime = 5f;

    /// <summary>
    /// Static, so every SkillManager instance shares this one dictionary.
    /// </summary>
    public static Dictionary<string, int> useSkillCount = new Dictionary<string, int>();

	/// <summary>
	/// Every SkillManager subscribes to the same message. AddWalkSpeedBuff checks that the model
	/// names this manager's AI before doing anything. OnDestroy removes the listener.
	/// </summary>
	private void Awake()
	{
		Messenger<ChestSkillModel>.AddListener("AddWalkSpeedBuff", AddWalkSpeedBuff);
	}
    /// <summary>
    /// Puts each skill on its starting cooldown from now. For example, startCoolTime 3 at Time.time
    /// 10 gives coolFinishTime 13, and IsUseable allows the skill only while coolFinishTime &lt;
    /// Time.time. The flag makes this happen once per component.
    /// </summary>
    public void InitAllSkillCoolTime()
    {
        if (haveInitSkillCoolTime)
            return;

        for (int i = 0; i < this.skillList.Length; i++)
        {
            SkillData skillData = this.skillList[i];
            skillData.coolFinishTime = Time.time + skillData.startCoolTime;
        }

        haveInitSkillCoolTime = true;
    }

    /// <summary>
    /// Must run before Start, because Start and everything it calls use _ai, _aniCtrl and
    /// skillList. Clears all per-skill state, copies the animation, agent and projectile
    /// references, and reads each skill's first hit frame from the animation signals.
    /// </summary>
    public void AwakeByAI( AI ai )
    {
        _skillIndex = -1;
        _ai = ai;
        _animation = _ai._aniCtrl._animation;
        _aniCtrl = _ai._aniCtrl;
        _navAgent = _ai._navAgent;
        _projMgr = gameObject.GetComponent<ProjectileManager>();
        _newProjMgr = gameObject.GetComponent<NewProjectileManager>();

        _movingAngle = Vector3.zero;
        _isMoving = false;
        _isAfterDelay = false;
        _isSkillProcessing = false;
        _isNormalSkill = false;

        // One slot per skill, so it has to be rebuilt whenever skillList changes length.
        criticalStack = new float[ skillList.Length ];
        _hitCount = 0;

        // Sorting happens only if at least one skill has an explicit skillIndex. An array where
        // every entry is -1 keeps the order set in the inspector.
        bool bHaveIndex = false;
        for( int i = 0; i < skillList.Length; ++i )
        {
            if( !bHaveIndex && skillList[ i ].skillIndex != -1 )
            {
                bHaveIndex = true;
            }

            // Computed before sorting, but stored on the SkillData itself, so the value moves with
            // the skill when the array is reordered.
            skillList[ i ].firstHitFrame = _aniCtrl.GetFirstSignalFrame( skillList[ i ].aniName, SignalType.Skill );
        }

        if( bHaveIndex )
        {
            // Orders slots by ascending skillIndex, with -1 entries last (see CompareSkillIndex).
            // After this, array positions used by UseSkill, UI buttons and InitPlayerSkill follow
            // the skillIndex values.
            Array.Sort( skillList, CompareSkillIndex );
        }
    }
   
    /// <summary>
    /// Order matters here. InitSkillAttrs writes table values and levels into the skills before
    /// InitCoolTime reads startCoolTime and maxSkill. The loop does not break, so if several slots
    /// use "s_attack9", the last one is kept.
    /// </summary>
    void Start()
    {
        InitSkillBtn();
        InitSkillAttrs();
        InitCoolTime();
        for (int i = 0; i < skillList.Length; i++)
        {
            if (skillList[i].aniName == "s_attack9")
            {
                SecondAwakeSkillIndex = i;
                AwakeSecondSkillData = skillList[i];
            }
        }
    }

    /// <summary>
    /// The player slot number comes from the root object name with "Player" removed; "Player2"
    /// gives 2. Names that do not parse to an integer skip the UI update. Only skill slot 1's
    /// button is set here; UpdateSkill refreshes buttons every frame after that.
    /// </summary>
    private void InitSkillBtn()
    {
        if (_ai.IsPlayer() && _ai)
        {       
            int count = 0;
            if (int.TryParse(_ai.GetRootGameObject().name.Replace("Player", string.Empty), out count))
            {
                MonoSingleton<UI_Fight>.instance.UpdateSkillBtn(count, 1, _ai, GetSkillData(1), false);
            }
        }
    }
    /// <summary>
    /// Returns the first slot whose animation name matches, or null when none does.
    /// </summary>
    SkillData GetSkillDataByAnName(string anName)
    {
        SkillData skillData = null;
        for (int i = 0; i < skillList.Length; i++)
        {
            if (skillList[i].aniName == anName)
            {
                skillData = skillList[i];
                break;
            }
        }
        return skillData;
    }
    /// <summary>
    /// Player and monster setup run first, so the passive trigger and passive data below are built
    /// from skill data as those two steps left it.
    /// </summary>
    private void InitSkillAttrs()
    {
        InitPlayerSkill();//初始化普通技能
        InitMonsterSkill();
        InitPassiveTriggerSkillData();//初始化被动触发技能
        InitPassiveSkillData();//初始化被动技能
    }
    /// <summary>
    /// Does nothing for characters without a hero ID. skillLevels comes from a different source
    /// depending on mode: teaching hero, Guild_Pvp, LightFight, or the user's roles. Its entries
    /// are used as follows: [0] for table column skill1, [1] for skill2, and [2]..[5] for columns
    /// skill3..skill6.
    /// </summary>
    private void InitPlayerSkill()
    {
        string heroId = _ai.data.heroID;
        if (!string.IsNullOrEmpty(heroId))
        {
            // In the teaching guild mode, the hero ID is first mapped through TeachSceneMgr; every
            // later table lookup then uses the mapped ID.
            if (_ai.data.isTeachHero && MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild)
            {
                heroId = DataSingleton<TeachSceneMgr>.instance.GetIdByHcid(heroId);
            }
            string hcid = Tools.GetHcid(_ai);
            bool IsChangeModel = _ai.GetRootGameObject().GetComponent<ChangeBackModel>() != null;
            string skill1 = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hcid, RoleKey.skill1 + string.Empty);
            string skill2 = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hcid, RoleKey.skill2 + string.Empty);
            int[] skillLevels = null;
            if (_ai.data.isTeachHero)
            {
                skillLevels = DataSingleton<TeachSceneMgr>.instance.GetSkillLevel(heroId);
            }
            else if (MonoSingleton<GameControl>.instance.gameType == GameType.Guild_Pvp)
            {
                skillLevels = DataSingleton<GuildPvpMgr>.instance.GetSkillLevels(_ai);
            }
            else if (MonoSingleton<GameControl>.instance.gameType == GameType.LightFight)
            {
                skillLevels = DataSingleton<UserRolesMgr>.instance.GetSkillLevels01(heroId);
                Debug.Log("技能数组:" + skillLevels.Length);
            }
            else
            {
                skillLevels = DataSingleton<UserRolesMgr>.instance.GetSkillLevels(heroId, !_ai.IsPlayer());
            }
            List<string> bufferSkillIds = new List<string>();
            List<int> bufferSkillLevels = new List<int>();
            // Career 0 means no second awakening, and skills are set from the hero table. Any
            // other career takes its two skills from the awakening table in AwakeHeroCareerSkill.
            if (_ai.AwakeHeroCareer == 0)
            {
                List<SkillLevelModel> models = GetSkillLevelModelList(hcid, skillLevels);

                //1 设置技能
                for (int i = 0; i < models.Count; i++)
                {
                    if (models[i].IsSkill && !string.IsNullOrEmpty(models[i].AnName))
                    {
                        int skillCount = 0;
                        for (int j = 0; j < skillList.Length; j++)
                        {
                            if (models[i].AnName == skillList[j].aniName)
                            {
                                 DataSingleton<SkillDataMgr>.instance.SetSkillValue(heroId, skillList[j], models[i].SkillId, models[i].SkillLevel, true);
                                skillCount++;
                            }
                        }
                        if (skillCount == 0)
                        {
                            Debuger.LogError("英雄名：" + _ai.GetRootGameObject().name + ";skillID=" + models[i].SkillId
                                + ";Hero表字段=" + models[i].OldeSkillName
                                + ";动画名称=" + models[i].AnName + "；技能预制没有配置此动画名称的技能！");
                        }
                        if (skillCount >= 2)
                        {
                            Debuger.LogError("英雄名：" + _ai.GetRootGameObject().name + ";skillID=" + models[i].SkillId
                                + ";Hero表字段=" + models[i].OldeSkillName
                                + ";动画名称=" + models[i].AnName + "；技能预制多配置此动画名称的技能！");
                        }
                    }
                }
                //2.设置光环
                for (int i = 0; i < models.Count; i++)
                {
                    if (!models[i].IsSkill && string.IsNullOrEmpty(models[i].AnName) && !string.IsNullOrEmpty(models[i].SkillId))
                    {
                        string skillType = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(models[i].SkillId, HaloKey.skillType);
                        string IsSelfPerperty = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(models[i].SkillId, HaloKey.IsSelfPerperty);
                        if (skillType == "0" || ((skillType == "1" && IsSelfPerperty != "0")))
                        {
                            bufferSkillIds.Add(models[i].SkillId);
                            bufferSkillLevels.Add(models[i].SkillLevel);
                        }
                    }
                }

                //设置主角的技能2及技能3
                if (skillList[0].sProb == 1f)
                {
                    skillList[0].sProb = 0f;
                }
                // In normal form, slot 1 gets table skill1 at level skillLevels[0] and slot 2 gets
                // the transformation values. In changed form (ChangeBackModel present), slot 1
                // gets skill2 at skillLevels[1], and every slot whose skillIndex is 3 gets skill1
                // at skillLevels[0].
                if (!IsChangeModel)
                {
                    DataSingleton<SkillDataMgr>.instance.SetSkillValue(heroId, skillList[1], skill1, skillLevels[0], true);
                    #region 获取变身技能cd时间并设置 数值策划
                    if (_ai.data.isTeachHero)
                    {
                        skillList[2].maxSkillConsume = float.Parse(DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(heroId, TeachSceneKey.maxConsume.ToString()));
                    }
                    else 
                    {
                        skillList[2].maxSkillConsume = DataSingleton<ConstantMgr>.instance.GetValue("ChangeModelMaxSkillConsume");
                        // Hold time is the base constant plus the talent bonus. For example, 10 +
                        // 2 gives a 12-second transformation.
                        skillList[2].IsChangeModelDatas.Time = DataSingleton<ConstantMgr>.instance.GetValue("ChangeModelHoldTime") + _ai.data.talentState.GetTalentValue(TalentType.AddChangeModelTime);
                        if (_ai.data.talentState.GetTalentValue(TalentType.AddChangeModelTime) > 0)
                        {
                            float baseTime = DataSingleton<ConstantMgr>.instance.GetValue("ChangeModelHoldTime");
                            Debuger.Log("baseChangeModeTime=" + baseTime + ";AddChangeModelTime=" + _ai.data.talentState.GetTalentValue(TalentType.AddChangeModelTime));
                        }
                    }
                    #endregion
                }                    
                else
                {
                    DataSingleton<SkillDataMgr>.instance.SetSkillValue(heroId, skillList[1], skill2, skillLevels[1], true);
                    for (int i = 0; i < skillList.Length; i++)
                    {
                        if (skillList[i].skillIndex == 3)
                        {
                            DataSingleton<SkillDataMgr>.instance.SetSkillValue(heroId, skillList[i], skill1, skillLevels[0], true);
                        }
                    }
                }
            }
            else
            {
                AwakeHeroCareerSkill();
            }           

            //设置光环技能
            for (int i = 0; i < bufferSkillLevels.Count; i++)
            {
                if (bufferSkillLevels[i] > 0)
                {
                    DataSingleton<HaloMgr>.instance.SetHaloToSkill(hcid, skillList, bufferSkillIds[i], !IsChangeModel, bufferSkillLevels[i]);
                }
            }

            //教学赛变身技能cd时间修改
            if (_ai.data.isTeachHero)
            {
                if (!_ai.IsChangeModel)
                {
                    int skill2Cd = int.Parse(DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(heroId, TeachSceneKey.skillCd1));
                    int awakeCd = int.Parse(DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(heroId, TeachSceneKey.awakeCd));
                    skillList[1].coolTime = skill2Cd;
                    skillList[2].IsChangeModelDatas.Time = awakeCd;
                }
                else
                {
                    int skill2Cd = int.Parse(DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(heroId, TeachSceneKey.skillCd2));
                    skillList[1].coolTime = skill2Cd;
                }
            }

			// Talent cooldown and skill bonuses run last, so they act on the final table and
			// teaching values.
			_ai.data.talentState.TalentSkillCd(this);
			_ai.data.talentState.TalentGreenSkillAdd(this);
        }
    }
    /// <summary>
    /// Reads columns in the order skill3, skill4, skill5, skill6, skill0. At i == 7 the index is
    /// reset to 0 and column skill0 is read; the increment then gives 1, which fails i &gt;= 3 and
    /// ends the loop. Columns 3..6 take levels skillLevels[2]..[5], and column 0 is fixed at level
    /// 1.
    /// </summary>
    private List<SkillLevelModel> GetSkillLevelModelList(string hcid, int[] skillLevels)
    {
        List<SkillLevelModel> models = new List<SkillLevelModel>();
        for (int i = 3; i <= 7 && i >= 3; i++)//判断是否全部配置中有配置技能3-7
        {
            if (i == 7)
                i = 0;
            string skillIDi = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hcid, "skill" + i);
            if (!string.IsNullOrEmpty(skillIDi))
            {
                SkillLevelModel model = new SkillLevelModel();
                model.OldeSkillName = "skill" + i;
                model.SkillId = skillIDi;
                string mbaseName = string.Empty;
                // The last two digits of the ID choose the kind: 10 or below is an active skill
                // looked up in SkillDataMgr, anything higher is a passive effect looked up in
                // HaloMgr. An ID ending "07" is a skill and one ending "12" is an effect. IDs
                // shorter than two characters, or with non-digit endings, throw.
                if (int.Parse(skillIDi.Substring(skillIDi.Length - 2, 2)) <= 10) //技能
                {
                    model.AnName = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillIDi, SkillDataKey.aniName);
                    model.IsSkill = true;
                    mbaseName = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillIDi, SkillDataKey.name);
                }
                else //光环
                {
                    model.IsSkill = false;
                    model.AnName = string.Empty;
                    mbaseName = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillIDi, HaloKey.name);
                }
                switch (i)
                {
                    case 3:
                        model.SkillLevel = skillLevels[2];
                        break;
                    case 4:
                        model.SkillLevel = skillLevels[3];
                        break;
                    case 5:
                        model.SkillLevel = skillLevels[4];
                        break;
                    case 6:
                        model.SkillLevel = skillLevels[5];
                        break;
                    case 0:
                        model.SkillLevel = 1;
                        break;
                }
                // Keeps every model in changed form. In normal form it drops the model whose
                // animation is "s_attack2".
                if ((!_ai.IsChangeModel && model.AnName != "s_attack2") || _ai.IsChangeModel)
                    models.Add(model);
            }
        }
        return models;
    }
    /// <summary>
    /// 觉醒技能
    /// </summary>
    private void AwakeHeroCareerSkill()
    {
        if (_ai.IsPlayer())
        {
            List<int> TalentSecondAwakeDic = DataSingleton<UserMgr>.instance.GetTalentState(false, string.Empty).TalentSecondAwakeDic;
            int SecondLevel = TalentSecondAwakeDic[_ai.AwakeHeroCareer - 1];
            string skill1 = DataSingleton<TalentAwakeSecondMgr>.instance.GetAwakeValue(_ai.AwakeHeroCareer.ToString(), TalentAwakeSecondKey.skill1);
            string skill2 = DataSingleton<TalentAwakeSecondMgr>.instance.GetAwakeValue(_ai.AwakeHeroCareer.ToString(), TalentAwakeSecondKey.skill2);
            
            DataSingleton<SkillDataMgr>.instance.SetSummonSkillValue(skillList[1], skill2, SecondLevel, false);
            DataSingleton<SkillDataMgr>.instance.SetSummonSkillValue(skillList[2], skill1, SecondLevel, false);
        }
        else if (!string.IsNullOrEmpty(MonoSingleton<GameControl>.instance.pvpUserId))
        {
            List<int> TalentSecondAwakeDic = DataSingleton<UserMgr>.instance.GetTalentState(true,MonoSingleton<GameControl>.instance.pvpUserId).TalentSecondAwakeDic;
            int SecondLevel = TalentSecondAwakeDic[_ai.AwakeHeroCareer - 1];

            string skill1 = DataSingleton<TalentAwakeSecondMgr>.instance.GetAwakeValue(_ai.AwakeHeroCareer.ToString(), TalentAwakeSecondKey.skill1);
            string skill2 = DataSingleton<TalentAwakeSecondMgr>.instance.GetAwakeValue(_ai.AwakeHeroCareer.ToString(), TalentAwakeSecondKey.skill2);

            DataSingleton<SkillDataMgr>.instance.SetSummonSkillValue(skillList[1], skill2, SecondLevel, false);
            DataSingleton<SkillDataMgr>.instance.SetSummonSkillValue(skillList[2], skill1, SecondLevel, false);            
        }
    }
    /// <summary>
    /// Only monster IDs shaped "key&amp;n" are handled. For example "a&amp;2" reads column "a" of
    /// the current mission (or climb) row. It splits that value on ',' (or on '&amp;' in
    /// Climb_Tower) and takes element n - 1, here the second. That monster's summoner value has the
    /// form "monsterId&amp;count".
    /// </summary>
    private void InitMonsterSkill()
    {
        if (!string.IsNullOrEmpty(_ai.data.monsterId))
        {
            if (!_ai.data.monsterId.Contains("&"))
                return;
            if (_ai.data.monsterId.Split('&').Length <= 1) return;
            string _monsterId = string.Empty;
            if (MonoSingleton<GameControl>.instance.gameType != GameType.Climb_Tower)
            {
                _monsterId = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.missionId, _ai.data.monsterId.Split('&')[0].ToString()).Split(',')[int.Parse(_ai.data.monsterId.Split('&')[1].ToString()) - 1];
            }
            else
            {
                _monsterId = DataSingleton<climbTowerMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.ClimbId, _ai.data.monsterId.Split('&')[0].ToString()).Split('&')[int.Parse(_ai.data.monsterId.Split('&')[1].ToString()) - 1];
            }
            string SummonID = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(_monsterId, MonsterKey.summonerid.ToString());
            // Only skills whose summon probability is at least 1 receive the summon. The model,
            // monster ID and count all come from the summoner value.
            if (!string.IsNullOrEmpty(SummonID) && skillList != null && skillList.Length > 0)
            {
                for (int i = 0; i < skillList.Length; i++)
                {
                    if (skillList[i].IsSummonGameObjectDatas.Probability >= 1f)
                    {
                        GameObject SummonResource = MonoSingleton<ResourceManager>.instance.Load("Roles/Summon/" + DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(SummonID.Split('&')[0], MonsterKey.model.ToString()), typeof(GameObject), false, false) as GameObject;
                        skillList[i].IsSummonGameObjectDatas.Go = SummonResource;
                        skillList[i].IsSummonGameObjectDatas.monsterId = SummonID.Split('&')[0];
                        skillList[i].IsSummonGameObjectDatas.AIModelName = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(SummonID.Split('&')[0], MonsterKey.model.ToString());
                        skillList[i].IsSummonGameObjectDatas.Number = int.Parse(SummonID.Split('&')[1]);
                    }
                }
            }
        }
    }
    //初始化被动触发技能；类型或条件决定触发；类型有：比如有记忆、血量改变、死亡时、自己死亡时
    private void InitPassiveTriggerSkillData()
    {
        for (int i = 0, c = skillList.Length; i < c; i++)
        {
            // Null slots and slots without a skill ID are skipped, as are IDs whose trigger type
            // is empty or "0".
            string id = skillList[i] != null ? skillList[i].skillID : string.Empty;
            if (!string.IsNullOrEmpty(id))
            {
                string typeStr = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(id, SkillDataSoulKey.passiveTriggerType);
                if (string.IsNullOrEmpty(typeStr) || typeStr == "0")
                    continue;
                string conditionStr = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(id, SkillDataSoulKey.passiveTriggerCondition);
                string probabilityStr = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(id, SkillDataSoulKey.passiveTriggerProbability);
                skillList[i].passiveTriggerData = new PassiveTriggerData(typeStr, conditionStr, probabilityStr);
            }
        }
    }
    /// <summary>
    /// Every slot whose trigger data matches fires, not only the first. On a Dead trigger the skill
    /// is not cast; its animation name is stored on the AI instead. The AI is given the slot's
    /// skillIndex field, not its array position.
    /// </summary>
    public void CheckPassiveTriggerSkill(PassiveTriggerType type,float val = 0f)
    {
        for (int i = 0, c = skillList.Length; i < c; i++)
        {
            if (skillList[i] != null && skillList[i].passiveTriggerData != null && skillList[i].passiveTriggerData.isTrigger(type, val))
            {
					if(type != PassiveTriggerType.Dead)
						_ai.UseSkill(skillList[i].skillIndex);
					else
					{
						_ai.DeadTriggerAnimName = skillList[i].aniName;//记录死亡触发动作
						Debug.Log("死亡时播一个非死亡动作!");
					}
            }
        }
    }
    //初始化被动技能 用于技能号为9
    protected void InitPassiveSkillData()
    {
        for (int i = 0, c = skillList.Length; i < c; i++)
        {
            if (skillList[i] != null && skillList[i].isPassiveSkill)
            {
                // One IsPassiveSkillData per passive slot, built from that slot and this AI.
                // TryPassiveSkill reads it later.
                IsPassiveSkillData data = new IsPassiveSkillData();
                data.InitData(skillList[i], _ai);
                skillList[i].passiveSkillData = data;
            }
        }
    }
    //尝试触发被动技能（主体机制：遍历被动技能容器，先判断被动技能需要满足的条件，再触发被动技能）
    public bool TryPassiveSkill(params object[] args)
    {
        // The first passive skill whose condition accepts the arguments decides the result; the
        // ones after it are not tried. Returns false when none matches.
        for (int i = 0, c = skillList.Length; i < c; i++)
        {
            if (skillList[i] != null && skillList[i].isPassiveSkill)
            {
                IsPassiveSkillData passiveData = skillList[i].passiveSkillData;
                if (passiveData != null && passiveData.IsTruePassiveSkill(args))
                {
                    return passiveData.TryPassiveSkill(args);
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Does nothing to cooldowns until the fight has started. Each skill first waits its
    /// startCoolTime. A non-zero CurrentSkillCD carries a saved absolute ready time into the
    /// skillIndex 3 slot of a changed form. A zero CurrentSkillCD makes every skill ready at once.
    /// </summary>
    private void InitCoolTime()
    {
        for (int i = 0; i < skillList.Length; i++)
        {
            SkillData tempSkillData = skillList[i];
            if (MonoSingleton<LevelManager>.instance.FightStart == true)//战斗安全判断
            {
                tempSkillData.coolFinishTime = Time.time + tempSkillData.startCoolTime;
                if (_ai.CurrentSkillCD != 0 && _ai.IsChangeModel && tempSkillData.skillIndex == 3)
                {
                    tempSkillData.coolFinishTime = _ai.CurrentSkillCD;
                }
                else if (_ai.CurrentSkillCD == 0)
                {
                    tempSkillData.coolFinishTime = Time.time;
                }
            }
            // In changed form, having any max-point skill fills the skill points to their maximum.
            if (_ai.IsChangeModel && tempSkillData.maxSkill == true)
            {
                 _ai.status.skillPoint = _ai.MaxSkillPoint;//满怒技能增加怒气判断
            }
        }
    }
    /// <summary>
    /// Sorts ascending by skillIndex and puts -1 last. For example x = 2, y = -1 returns -1, so x
    /// comes first; x = 1, y = 3 returns -2.
    /// </summary>
    private static int CompareSkillIndex( SkillData x, SkillData y )
    {
        if( x.skillIndex == y.skillIndex )
        {
            return 0;
        }
        else if( y.skillIndex == -1 )
        {
            return -1;
        }
        else if( x.skillIndex == -1 )
        {
            return 1;
        }
        else
        {
            return x.skillIndex - y.skillIndex;
        }
    }
	void OnDestroy()
	{
		Messenger<ChestSkillModel>.RemoveListener("AddWalkSpeedBuff", AddWalkSpeedBuff);
	}
	/// <summary>
	/// A running normal attack does not block a new skill, but any other running slot does, and so
	/// does a fading death.
	/// </summary>
	public bool CanUseSkill()
	{
		if( IsUsingSpecialSkill() )
		{
			return false;
		}

		if( _ai.IsFadeDie() )
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Only the normal attack (slot 0) with a target can be dodged. Chance = eva*2 / (hit*15 +
	/// 5*eva + 1115) + (target evaProp - own hitProp), capped at MaxDodgeRate. With eva 100, hit 50
	/// and props 0.05 and 0.02: 200/2365 ≈ 0.085, plus 0.03 gives ≈ 0.115. The result is written
	/// into the skill's shared hitData for every slot.
	/// </summary>
	private bool IsSkillDodge( SkillData skillData,int skillIndex )
	{
		bool IsDodge = false;
		if( skillIndex == 0 && _ai._targetObjectForSkill != null)
		{
			AI targetAI = _ai._targetObjectForSkill.GetComponentInChildren<AI>();
			if (targetAI)
			{
				float PhysDodgeProb = targetAI.data.evaBase + targetAI.data.talentState.TalentWind(targetAI);
				
				PhysDodgeProb = targetAI.data.evaBase * 2 / ( _ai.data.hit * 15f + 5f * ( targetAI.data.evaBase) + 1115f);
				float value = targetAI.data.evaBaseProp - _ai.data.hitProp;
				PhysDodgeProb = Mathf.Min( PhysDodgeProb + value, DataSingleton<ConstantMgr>.instance.GetValue( "MaxDodgeRate" ) );
				
				IsDodge = UnityEngine.Random.value < PhysDodgeProb;
			}	
		}
		skillData.hitData.HitDamageType = skillData.hitDamageType;
		skillData.hitData.IsDodge = IsDodge;
		return IsDodge;
	}
	
	/// <summary>
	/// Chance = (cri - defCri) / (5*cri + 5*defCri + 3000) + (criProp - defcriProp), capped at
	/// CriRateMax, plus the talent bonus. With cri 600, defCri 200 and props 0.1 and 0.05: 400/7000
	/// ≈ 0.057 + 0.05 ≈ 0.107. Without a target, only the talent bonus counts.
	/// </summary>
	private bool IsSkillCri(SkillData skillData)
	{
		//--------------寒冰暴击几率
		float PhysCriProb = _ai.data.cri;
		float value = 0;
		if( _ai._targetObjectForSkill != null )
		{
			AI targetAI = _ai._targetObjectForSkill.GetComponentInChildren<AI>();
			if (targetAI)
			{
				
				float genuinePhyCriChance = 0f;
				value = (PhysCriProb - ( targetAI.data.defCri )) / (PhysCriProb *  5f + targetAI.data.defCri * 5f + 3000);
				genuinePhyCriChance = _ai.data.criProp - targetAI.data.defcriProp;
				value = Mathf.Min( value + genuinePhyCriChance, DataSingleton<ConstantMgr>.instance.GetValue( "CriRateMax" ) );
				
			}
			
		}
		value = value + _ai.data.talentState.TalentCriAdd(_ai);
		//--------------寒冰暴击几率
		if (UnityEngine.Random.value <= value)
		{
			// A successful roll counts only on the first step of a normal attack series
			// (CommonSkillOrder 0). Every other case returns false.
			if (_ai.CommonSkillOrder == 0)
			{
				return true;
			}
			
		}
		else 
		{
			return false;
		}
		return false;
	}
	/// <summary>
	/// Starts a skill and returns false when blocked or when the target is inactive. The order is:
	/// capture the target, stop earlier coroutines, roll dodge then critical, choose the animation,
	/// run awake and teleport effects, play, then reset the per-skill state. Cooldown starts here
	/// for slots above 0; slot 0's cooldown is set on the first hit in SkillProcess.
	/// </summary>
	public bool UseSkill( int skillIndex,bool normal = false )
	{
		if (!CanUseSkill() ) {
			return false;
		}
		if( _ai._targetObject != null )//释放技能目标非可视
		{
			if(_ai._targetObject.activeSelf == false || _ai._targetObject.activeInHierarchy == false)
			{
				return false;
			}
		}
		if (_aniCtrl.PositionCode <= 3) {
			Messenger<AI>.Broadcast ("UseSkillSuccess", _ai);
		}
		// 客户端主角使用技能时， 广播给从机显示效果
		if (GameCenter.instance != null && GameCenter.instance.needSendAction) {
			GameCenter.serverGameMng.Server_S2C_UseSkill (_ai.GetRootGameObject ().name, skillIndex);
		}
		// Later hits and effects use the target as it was at cast time, even if the AI switches
		// targets in the meantime.
		_ai._targetObjectForSkill = _ai._targetObject;
		//--------------隔离技能内的动作不能重叠播放
		StopAllCoroutines();
		_aniState = null;
		//--------------隔离技能内的动作不能重叠播放end
		SkillData skillData = Tools.GetSkillDataByIndex (skillIndex, _ai);
		bool IsDodge = IsSkillDodge(skillData,skillIndex);
		// A dodged attack never also rolls a critical.
		bool bCri = IsDodge == true ? false : IsSkillCri(skillData);
		skillData.hitData.isPhysicalCritical = skillData.hitData.isMagicCritical= bCri;
		
		string aniName = string.Empty;
		string signalParam = string.Empty;
		aniName = skillList[skillIndex].aniName;
		signalParam = _aniCtrl.FindSignalParamByAniName (aniName);
		
		
		// Chooses the normal-attack animation. A critical plays "c_attack" when that clip exists.
		// Otherwise, with several clips, CommonSerialData picks by CommonSkillOrder:
		// "attack1,attack2,attack3" at order 1 gives "attack2". Without series data a random clip
		// is used. ResetSkill moves the order on.
		if (skillIndex == 0) 
		{
			if( bCri )
			{
				if( _aniCtrl._animation["c_attack"] != null )
				{
					aniName = "c_attack";
					signalParam = _aniCtrl.FindSignalParamByAniName (aniName);
				}
				
			}else
			if (_aniCtrl.normalAttackAnimations.Count > 1)
			{
				if (!string.IsNullOrEmpty(_ai.CommonSerialData) )
				{
					aniName =  _ai.CommonSerialData.Split(',')[_ai.CommonSkillOrder];
				}
				else
				{
					aniName = _aniCtrl.normalAttackAnimations [UnityEngine.Random.Range (0, _aniCtrl.normalAttackAnimations.Count)];
				}
				
				signalParam = _aniCtrl.FindSignalParamByAniName (aniName);
			}
			
			// Marks the hit as multi-segment when the skill signal for the chosen animation lists
			// two or more frames, for example "5,12".
			for (int i = 0; i < _aniCtrl.signalDataList.Length; i++) 
			{
				if (_aniCtrl.signalDataList[i].signalType == SignalType.Skill && _aniCtrl.signalDataList[i].aniName == aniName) 
				{
					string strSignal = _aniCtrl.signalDataList[i].signalFrames;
					if( strSignal.Split(',').Length>= 2 )
					{
						skillData.hitData.IsMutiSegment = true;
					}else
					{
						skillData.hitData.IsMutiSegment = false;
					}
				}
			}
			
		}
		// Both run before the new animation starts. Teleport can hide the character and set WTime,
		// which Update counts down.
		ImplementAwakeUpEffect(aniName);
		ImplementTelesport(skillIndex);
		skillData.hitData.aniName = aniName;
		skillData.hitData.projName = signalParam;
		
		
		_aniCtrl.Play( aniName, true, false );
		_aniState = _animation[aniName];
		
		_skillIndex = skillIndex;
		//--------------动作时间轴start
		
		
		_movingAngle = Vector3.zero;
		_isMoving = false;
		_isAfterDelay = false;
		_isSkillProcessing = false;
		// Marks a normal attack so CancelSkill keeps chained follow-ups in normal mode.
		_isNormalSkill = skillIndex == 0 || normal;
		_hitCount = 0;
		

		
		
		if(	!_ai.data.atkNotLookTarget ) 
		{	
			LookTarget();
		}
		// Example: coolTime 8 cast at Time.time 20 gives coolFinishTime 28.
		if (skillIndex != 0 && skillList[skillIndex].coolTime > 0) 
		{
			skillData.coolFinishTime = skillData.coolTime + UnityEngine.Time.time;
		} 
		// Schedules skill movement for Update. ChongciTime is set only when there is a skill
		// target; otherwise the value from an earlier skill remains, but Update also waits for a
		// target before moving.
		if (skillList[skillIndex].moveSpeed != 0) 
		{
			Chongci = true; 
			
			if (IsUsingSkill() && _ai != null && _ai._targetObjectForSkill != null) 
			{		
				ChongciTime = System.Convert.ToSingle( Tools.GetSkillDataByIndex(skillIndex,_ai).moveStartFrame) / AnimationController.FramesPerSecond;
			}
		} 
		else
		{
			if(Tools.GetSkillDataByIndex(skillIndex,_ai).AutoSetMoveSpeed == true )
			{
				Chongci = true; 

				if (IsUsingSkill() && _ai != null && _ai._targetObjectForSkill != null) 
				{		
					ChongciTime = System.Convert.ToSingle( Tools.GetSkillDataByIndex(skillIndex,_ai).moveStartFrame) / AnimationController.FramesPerSecond;
				}
			}
		}
		if(_ai.ReadingSkillState == true)
			_ai.ReadingSkillState = false;
		if(_ai.CAwakeSKillState == true)
			_ai.CAwakeSKillState = false;
		//--------------动作时间轴end
		
		if( _aniCtrl.IsPlaying("dash") )
		{
			_aniCtrl.SendEffectSignal("dash_atk");
		}
		// The second awakening skill used in changed form applies its effects at once through
		// ReleaseSkill, instead of waiting for an animation signal.
		if(aniName == "s_attack9" && _ai.IsChangeModel == true)
		{
			HitData tempHitData = skillList[_skillIndex].hitData;			
			Messenger<int>.Broadcast("SuperHeroUIEffect",_ai.data.heroCareer);//第二次觉醒;
			ReleaseSkill(tempHitData, skillIndex,null,false,true);			
		}
		
		return true;
	}
	/// <summary>
	/// Runs once the teleport wait ends. It restores the saved collider and agent radii. It can
	/// move the character to target position minus target forward times (target agent radius +
	/// 1.2): a target at (10,0,0) facing +x with radius 0.5 gives (8.3,0,0). It shows the hidden
	/// HUD panels again, and WaitorBeiCi restores the remaining flags 0.3 s later.
	/// </summary>
	private System.Collections.IEnumerator MoveSelfPosition( float Wtime )
	{
		yield return new WaitForSeconds(Wtime);
		Wtime = 0;

		// Uses the skill target while a teleport animation name is set and that target is alive.
		// Otherwise it falls back to the closest target, and restores the radii only if one is
		// found.
		if (!string.IsNullOrEmpty (TelesportAnName) && _ai._targetObjectForSkill != null && _ai._targetObjectForSkill.GetComponentInChildren<AI> () != null && _ai._targetObjectForSkill.GetComponentInChildren<AI> ().status.hp > 0) {
				Vector3 VAB = _ai._targetObjectForSkill.transform.forward;
				_ai.GetRootGameObject ().GetComponent<CharacterController> ().radius = orientNavmeshRadius;
				_ai.GetRootGameObject ().GetComponent<NavMeshAgent> ().radius = orientNavmeshRadius1;
				if (IsMovePosition) {
					float radius = _ai._targetObjectForSkill.GetComponent<NavMeshAgent> ().radius + 1.2f;
					_ai.GetRootGameObject ().transform.position = _ai._targetObjectForSkill.transform.position - new Vector3 (VAB.normalized.x * radius, 0, VAB.normalized.z * radius);
					_ai.GetRootGameObject ().transform.LookAt (_ai._targetObjectForSkill.transform);
					IsMovePosition = false;
				}
				string HudRootPath = string.Empty;
				// PvP-type modes keep the fight HUD under a different camera, so the hierarchy
				// path depends on the game type. The same list appears in ImplementTelesport.
				if (MonoSingleton<GameControl>.instance.gameType != GameType.PVP
				    && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss
				    && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp
				    && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp
				    && MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp
				    && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob)
				    HudRootPath = "UI Root (2D)/Camera/UI_fight/HUDRoot";
				else
				    HudRootPath = "UI Root (2D)/PvpCamera/UI_fight/HUDRoot";
				
				GameObject HUDRoot = GameObject.Find (HudRootPath);
				
				StartCoroutine (WaitorBeiCi ());
				
				
				int ctn = HUDRoot.transform.childCount;
				for (int i = 0; i < ctn; i++) {
					UIFollowTarget uif = HUDRoot.transform.GetChild (i).GetComponent<UIFollowTarget> ();
					if (uif != null && uif.target != null) {
						// Only panels following this character's hp bar or speech bubble are shown
						// again; other characters' HUD is left alone.
						if (uif.target == selfTransform || uif.target == _ai.talkPopo.transform) {
							UIPanel panel = HUDRoot.transform.GetChild (i).GetComponent<UIPanel> ();
							if (panel != null) {
								panel.alpha = 1;
							}
						}
					}
				}
		}
		else 
		{
			GameObject CurrentTargetGo = _ai.FindClosestTarget(0,string.Empty);
			if( CurrentTargetGo != null )
			{
				Vector3 VAB = CurrentTargetGo.transform.forward;
				_ai.GetRootGameObject().GetComponent<CharacterController>().radius = orientNavmeshRadius;
				_ai.GetRootGameObject().GetComponent<NavMeshAgent>().radius = orientNavmeshRadius1;		
				if (IsMovePosition)
				{
					float radius = CurrentTargetGo.GetComponent<NavMeshAgent>().radius + 1.2f;
					_ai.GetRootGameObject().transform.position = CurrentTargetGo.transform.position - new Vector3(VAB.normalized.x * radius,0 ,VAB.normalized.z * radius);
					_ai.GetRootGameObject().transform.LookAt(CurrentTargetGo.transform);
					IsMovePosition = false;
				}					
			}
			string HudRootPath = string.Empty;
			if (MonoSingleton<GameControl>.instance.gameType != GameType.PVP 
			    && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss
			    && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp
			    && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp
			    && MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp
			    && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob)
				HudRootPath = "UI Root (2D)/Camera/UI_fight/HUDRoot";
			else
				HudRootPath = "UI Root (2D)/PvpCamera/UI_fight/HUDRoot";

			GameObject HUDRoot = GameObject.Find(HudRootPath);

			StartCoroutine(WaitorBeiCi());
			
			
			int ctn = HUDRoot.transform.childCount;
			for (int i =0;i< ctn;i++)
			{
				UIFollowTarget uif = HUDRoot.transform.GetChild(i).GetComponent<UIFollowTarget>();
				if (uif != null && uif.target != null)
				{
					if(uif.target == selfTransform || uif.target == _ai.talkPopo.transform)
					{
						UIPanel panel = HUDRoot.transform.GetChild(i).GetComponent<UIPanel>();
						if (panel != null)
						{
							panel.alpha = 1;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The 0.3 s delay keeps the character unbuffable and outside target search for a short while
	/// after it reappears.
	/// </summary>
	private System.Collections.IEnumerator WaitorBeiCi()
	{
		yield return new WaitForSeconds(0.3f);
		_ai.NoBuffForever = NoBuffForever;
		_ai.NoInSearchArea = NoInSearchArea;
	}
	
	/// <summary>
	/// Finds the first hit frame of the skill's animation; when several signal entries match, the
	/// last one wins. It waits that long plus one frame, then releases the effects only if the
	/// frame is above 0 and the animation is still playing. For normal attacks any of the listed
	/// attack clips counts as still playing.
	/// </summary>
	private System.Collections.IEnumerator ControllerReleaseSkill(int skillIndex)
	{
		int currentFrame = 0;
		AnimationController ac = _ai._aniCtrl;
		if (ac.signalDataList.Length > 0) 
		{
			for (int i = 0; i < ac.signalDataList.Length; i++) 
			{
				if (IsSameAniName(ac.signalDataList[i].aniName,skillList [skillIndex].aniName) && 
				    ac.signalDataList [i].signalType == SignalType.Skill && 
				    !string.IsNullOrEmpty(ac.signalDataList[i].signalFrames)) 
				{
					currentFrame = System.Convert.ToInt32(ac.signalDataList [i].signalFrames.ToString().Split(',')[0] );
				}
			}
		}
		yield return new WaitForSeconds(currentFrame / AnimationController.FramesPerSecond);
		yield return null;
		bool isPlayingSkillAni = false;
		if (IsNormalAttackAniName(skillList [skillIndex].aniName)) 
		{
			if (ac.animation.IsPlaying("attack") || 
			    ac.animation.IsPlaying("c_attack") || 
			    ac.animation.IsPlaying("attack1") || 
			    ac.animation.IsPlaying("attack2") || 
			    ac.animation.IsPlaying("attack3") || 
			    ac.animation.IsPlaying("attack4")) 
			{
				isPlayingSkillAni = true;
			} 
			else 
			{
				isPlayingSkillAni = false;
			}	
		} 
		else 
		{
			isPlayingSkillAni = ac.animation.IsPlaying (skillList [skillIndex].aniName);
		}
		if (currentFrame > 0 && isPlayingSkillAni == true) 
		{
			ReleaseSkill (skillList [skillIndex].hitData, skillIndex,null,false,true);
		}
	}
	/// <summary>
	/// Two names count as the same when they are equal or both are normal attacks. "attack2" and
	/// "c_attack" match; "s_attack2" and "attack2" do not.
	/// </summary>
	private bool IsSameAniName(string aniName1,string aniName2)
	{
		if (aniName1 == aniName2)  
		{
			return true;
		}
		if (IsNormalAttackAniName(aniName1) && IsNormalAttackAniName(aniName2)) 
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// True for names beginning with "attack" and for "c_attack". "s_attack2" gives IndexOf 2 and
	/// is therefore not a normal attack.
	/// </summary>
	private bool IsNormalAttackAniName(string aniName)
	{
		if (aniName.IndexOf("attack") == 0 || aniName == "c_attack") 
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Waits one frame, then stops if the AI is dead or the level is already decided. It then rolls
	/// the transformation chance again, after the roll in ImplementChangeModel, so with Probability
	/// 0.5 it starts in about a quarter of releases. It reuses or adds the Ns_ChangeModel
	/// component, copies the settings, and calls BeginEffect last.
	/// </summary>
	private System.Collections.IEnumerator CHangeModelBegin(int skillIndex,GameObject target = null)
	{
		yield return null;
		if(_ai.IsDead() == true)//add no hurt dead
		{
			yield break;
		}
		//-----------变身技能start
		if (MonoSingleton<LevelManager>.instance.IsGameOvers == true)//胜负已分判断
		{
			yield break;
		}
		SkillData tempSD = Tools.GetSkillDataByIndex(skillIndex,_ai);
		IsChangeModelData isChangeModelDatas = tempSD.IsChangeModelDatas;
		if( UnityEngine.Random.value < isChangeModelDatas.Probability )
		{
			Ns_ChangeModel Cm = this._ai.GetRootGameObject().GetComponent<Ns_ChangeModel>();
			if (Cm == null)
			{
				Cm = this._ai.GetRootGameObject().AddComponent<Ns_ChangeModel>();
			}
			if (tempSD.multiTargetType == MultiTargetType.Player && tempSD.multiTargetType == 0)
			{
				Cm.TargetType = 1;
			}else
			{
				Cm.TargetType = 2;
			}
			Cm.targetGo = target;
			Cm.aiData = _ai.data;
			Cm.BeginEffects = isChangeModelDatas.BeginEffect;
			Cm.BeginEffectBaseY = isChangeModelDatas.BeginEffectBaseY;
			Cm.EndEffect = isChangeModelDatas.EndEffect;
			Cm.EndEffectBaseY = isChangeModelDatas.EndEffectBaseY;
			Cm.CurrentAI = this._ai;
			Cm.skillPoint_ = this._ai.status.skillPoint;
			Cm.SkillRange = tempSD.multiTargetRange;
			Cm.ChangerModeTime = isChangeModelDatas.Time;
			Cm.awakeModel = isChangeModelDatas.awakeModel;
			Cm.awakeModelFromPrefab = isChangeModelDatas.awakeModelFromPrefab;
			// When the awake model is not a prefab, the model name comes from the hero's skin
			// table.
			if (!isChangeModelDatas.awakeModelFromPrefab)
			{
				string hcid = Tools.GetHcid(_ai);
				Cm.awakeModelName = DataSingleton<HeroSkinMgr>.instance.GetHeroAwakeSkinModel(hcid, false, false);
			}

			Cm.MaxHp = this._ai.MaxHp;
			Cm.BeginEffectIsFollow = isChangeModelDatas.BeginEffectIsFollow;
			Cm.EndEffectIsFollow = isChangeModelDatas.EndEffectIsFollow;
			Cm.ChangeModelSkillName = isChangeModelDatas.SkillName;
			Cm.CurrentGo = this._ai.GetRootGameObject();

			Cm.BeginEffect();
		}
		//-----------变身技能end
	}
	/// <summary>
	/// Only for characters tagged "Player", outside the listed PvP modes, in positions 1 to 3, and
	/// while no awake effect is playing. "s_attack2" triggers it before the first transformation
	/// and "s_attack9" before the second. The awake scene plays when the "SystemAwake" preference
	/// is missing or "1", and GuardAwakeEffect is added only once.
	/// </summary>
	protected void ImplementAwakeUpEffect(string aniName)
	{
		if (_ai.GetRootGameObject ().tag == "Player" && MonoSingleton<GameControl>.instance.gameType != GameType.PVP
		    && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp
		    && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss
		    && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp
		    && MonoSingleton<GameControl>.instance.gameType != GameType.Guild_Pvp
		    && MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp
		    && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob) 
		{
			if ((aniName == "s_attack2" && !_ai.IsChangeModel) || (aniName == "s_attack9" && !_ai.IsChangeModelSecond)) 
			{
				if (_ai._aniCtrl.PositionCode >= 1 && _ai._aniCtrl.PositionCode <= 3 && MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect () == false) 
				{
					if ( (_ai.GetRootGameObject ().name == "Player1" || 
					      _ai.GetRootGameObject ().name == "Player2" || 
					      _ai.GetRootGameObject ().name == "Player3")) {
						// The button number is the last character of "Player1".."Player3".
						Messenger<int,bool>.Broadcast ("ChangeModelUIBtn", 
						                               int.Parse (_ai.GetRootGameObject().name.Substring(_ai.GetRootGameObject().name.Length - 1, 1)),true);
					}
					//强制观看觉醒界面
					if (!PlayerPrefs.HasKey ("SystemAwake") || 
					    (PlayerPrefs.HasKey ("SystemAwake") && PlayerPrefs.GetString ("SystemAwake") == "1")) 
					{	
						Messenger<AI,bool>.Broadcast("AwakeUpEffect",_ai,true);
						MonoSingleton<LevelManager>.instance.IsAwakingAI = _ai;
						MonoSingleton<LevelManager>.instance.IsPlayAwakeEffects = true;
						if (_ai.GetRootGameObject().GetComponent<GuardAwakeEffect>() == null)
						{
							GuardAwakeEffect gae = _ai.GetRootGameObject().AddComponent<GuardAwakeEffect>();
							gae.GuardAI = _ai;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Needs two rolls: the skill's sProb, then the teleport probability. On success the
	/// character's collider and agent radii are shrunk to 0.001 and the originals saved. Its three
	/// AI flags are saved and forced true, the HUD panels are hidden, and WTime is set. For
	/// example, AnimationFrame "20" at 30 fps gives about 0.67 s before Update calls
	/// MoveSelfPosition.
	/// </summary>
	protected void ImplementTelesport(int skillIndex)
	{
		bool canSkill = UnityEngine.Random.value <= Tools.GetSkillDataByIndex(skillIndex, _ai).sProb;
		if (canSkill)
		{
			IsTelesport isTelesportDatas = Tools.GetSkillDataByIndex(skillIndex, _ai).IsTelesportDatas;
			if (isTelesportDatas.Probability > UnityEngine.Random.value)
			{
				orientNavmeshRadius = _ai.GetRootGameObject().GetComponent<CharacterController>().radius;
				orientNavmeshRadius1 = _ai.GetRootGameObject().GetComponent<NavMeshAgent>().radius;
				_ai.GetRootGameObject().GetComponent<CharacterController>().radius = 0.001f;
				_ai.GetRootGameObject().GetComponent<NavMeshAgent>().radius = 0.001f;
				TelesportAnName = Tools.GetSkillDataByIndex(skillIndex, _ai).aniName;
				IsMovePosition = isTelesportDatas.IsMovePosition;
				Tools.MoveFightTargetInSelf(_ai);
				// float.Parse throws if AnimationFrame is empty or not a number.
				WTime = float.Parse(isTelesportDatas.AnimationFrame) / AnimationController.FramesPerSecond;
					Messenger<AI>.Broadcast("RemoveAllEffect",_ai);
					Messenger<AI>.Broadcast("RemoveHitTargetObject",_ai);
					NoBuffForever = _ai.NoBuffForever;
					NoInSearchArea = _ai.NoInSearchArea;
					IsNoChoose = _ai.IsNoChoose;
					_ai.NoBuffForever = true;
					_ai.NoInSearchArea = true;
					_ai.IsNoChoose = true;

					selfTransform = _ai._hpBar.gameObject.transform;

					string HudRootPath = string.Empty;

					if (MonoSingleton<GameControl>.instance.gameType != GameType.PVP
					    && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss
					    && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp
					    && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp
					    && MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp
					    && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob)
						HudRootPath = "UI Root (2D)/Camera/UI_fight/HUDRoot";
					else
						HudRootPath = "UI Root (2D)/PvpCamera/UI_fight/HUDRoot";
					GameObject HUDRoot = GameObject.Find(HudRootPath);
					
					int ctn = HUDRoot.transform.childCount;
					for (int i =0;i< ctn;i++)
					{
						UIFollowTarget uif = HUDRoot.transform.GetChild(i).GetComponent<UIFollowTarget>();
						if (uif != null && uif.target != null)
						{
							if(uif.target == selfTransform || uif.target == _ai.talkPopo.transform)
							{
								UIPanel panel = HUDRoot.transform.GetChild(i).GetComponent<UIPanel>();
								if (panel != null)
								{
									panel.alpha = 0;
								}
							}
						}
					}
			}
		}
	}
	
	/// <summary>
	/// Each buff group rolls on its own. Every group that passes reuses the single Ns_GainBuff
	/// component on the root, overwriting its settings before StartFunction. targetGo changes only
	/// when a target is passed, so a null target keeps the previous one.
	/// </summary>
	public void ImplementGainBuff(SkillData tempAiData,AI targetAI,bool buffAvabliable,GameObject rootGo, GameObject target)
	{
		if (tempAiData.IsGainBuffs != null) 
		{
			for (int i = 0; i < tempAiData.IsGainBuffs.Count; ++i) 
			{ 
				GainBuffDataGroup gainBuffDataGroup = tempAiData.IsGainBuffs[i];
				if ( gainBuffDataGroup.Probability > UnityEngine.Random.value && buffAvabliable)
				{
					Ns_GainBuff Gb = rootGo.GetComponent<Ns_GainBuff>();
					if (Gb == null)
					{
						Gb = rootGo.AddComponent<Ns_GainBuff>();
					}
					Gb.gainBuffDataGroup = gainBuffDataGroup;
					Gb.TargetType = tempAiData.multiTargetType;
					if (target != null) 
					{
						Gb.targetGo = target;
					}
					Gb.Range = tempAiData.multiTargetRange;
					Gb.IncludedAngle = tempAiData.IncludedAngle;
					Gb.OffsetAngle = tempAiData.OffsetAngle;
					Gb.CurrentAI = this._ai;
					Gb.TargetAI = targetAI;
					Gb.StartFunction();
				}
			}
		}
	}
	
	/// <summary>
	/// One roll against the heal probability, and only when buffAvabliable. The heal amount is
	/// FixedTreatValue truncated to an int, and the component is set to add health.
	/// </summary>
	public void ImplementAddBlood(HitData hitData,SkillData tempAiData,AI targetAI,bool buffAvabliable,GameObject rootGo, GameObject target)
	{
		IsAddBloodData IsAddBloodDatas = tempAiData.IsAddBloodDatas;
		if( IsAddBloodDatas.Probability > UnityEngine.Random.value && buffAvabliable )
		{
			AddBlood aB = rootGo.GetComponent<AddBlood>();
			if (aB == null)
			{
				aB = rootGo.AddComponent<AddBlood>();
			}	
			aB.CurrentAi = this._ai;
			aB.TargetType = (int)tempAiData.multiTargetType;
			aB.EffectWaitTime = IsAddBloodDatas.EffectTime;
			aB.IsAddOrReduce = true;
			aB.FirstEffect = IsAddBloodDatas.Effect;
			aB.IncludedAngle = tempAiData.IncludedAngle;
			aB.OffsetAngle = tempAiData.OffsetAngle;
			aB.TarTransform = null;
			aB.effectBaseY = IsAddBloodDatas.EffectBaseY;
			aB.bloodValue = (int)(IsAddBloodDatas.FixedTreatValue);
			aB.TargetAINumbers = 0;
			aB.targetGo = target;
			aB.AddBloodRange = tempAiData.multiTargetRange;
			aB.Times = IsAddBloodDatas.Time;
			aB.Interval = IsAddBloodDatas.Interval;
			aB.magicWeight = tempAiData.magicWeight;
			aB.TargetAI = targetAI;
			aB.hitData = hitData;
			aB.IsOnlyToSelf = IsAddBloodDatas.IsOnlyToSelf;			
			aB.BeginEffect();
		}
	}
	
	/// <summary>
	/// Uses the same AddBlood component as ImplementAddBlood, set to reduce health. When both pass
	/// in one ReleaseSkill, this call's settings are the last written. Damage = Value + an
	/// attribute share from AttrValue "attribute|ratio": attribute 200 and ratio 0.5 give 100, so
	/// Value 50 makes 150. Any other format adds nothing.
	/// </summary>
	public void ImplementInjury(HitData hitData, SkillData tempAiData,AI targetAI ,bool buffAvabliable,GameObject rootGo, GameObject target)
	{
		IsInjuryData IsInjuryDatas = tempAiData.IsInjuryDatas;
		if( IsInjuryDatas.Probability > UnityEngine.Random.value && buffAvabliable )
		{
			AddBlood Inlood = rootGo.GetComponent<AddBlood>();
			if (Inlood == null)
			{
				Inlood = rootGo.AddComponent<AddBlood>();
			}
			Inlood.targetGo = target;
			Inlood.CurrentAi = this._ai;
			Inlood.TargetType = (int)tempAiData.multiTargetType;
			Inlood.IsAddOrReduce = false;
			Inlood.FirstEffect = IsInjuryDatas.Effect;			
			Inlood.CorrectTarget = true;
			Inlood.ReachTargetAINumbers = 0;
			Inlood.IncludedAngle = tempAiData.IncludedAngle;
			Inlood.OffsetAngle = tempAiData.OffsetAngle;
			Inlood.effectBaseY = IsInjuryDatas.EffectBaseY;
			Inlood.TarTransform = null;
			Inlood.TargetAINumbers = 0;
			string[] Dblood = IsInjuryDatas.AttrValue.Split('|');
			float Y = 0;
			if (Dblood.Length == 2)
			{
				float FloatDblood = float.Parse(Dblood[1]);
				Y = _ai.data.GetAttrValue(Dblood[0]) * FloatDblood;
			}
			Inlood.bloodValue = (int)(IsInjuryDatas.Value) + (int)Y;
			Inlood.AddBloodRange = tempAiData.multiTargetRange;
			Inlood.Times = IsInjuryDatas.Time;
			Inlood.Interval = IsInjuryDatas.Interval;
			Inlood.EffectWaitTime = IsInjuryDatas.EffectTime;
			Inlood.magicWeight = tempAiData.magicWeight;
			Inlood.TargetAI = targetAI;
			Inlood.hitDamageType = tempAiData.hitDamageType;
			Inlood.hitData = hitData;
			Inlood.BeginEffect();
		}
	}
	
	/// <summary>
	/// Sets the drain percentage and duration on the component; the drain is credited to this AI.
	/// </summary>
	public void ImplementSuckBlood(SkillData tempAiData,bool buffAvabliable,GameObject rootGo)
	{
		IsSuckBloodData IsSuckBloodDatas = tempAiData.IsSuckBloodData;
		if( IsSuckBloodDatas.Probability > UnityEngine.Random.value && buffAvabliable )
		{
			SuckBloodController td = rootGo.GetComponent<SuckBloodController>();
			if (td == null)
			{
				td = rootGo.AddComponent<SuckBloodController>();
			}
			td.suckBloodPercentage = IsSuckBloodDatas.suckBooldPercentage;
			td.targetAI = _ai;
			td.remainTime = IsSuckBloodDatas.Time;
		}
	}
	
	public void ImplementPurify(SkillData tempAiData,bool buffAvabliable,GameObject rootGo)
	{
		BuffDataProbBase IsPurifyDatas = tempAiData.IsPurifyDatas;
		if (IsPurifyDatas.Probability > UnityEngine.Random.value && buffAvabliable)
		{
			Ns_Purify Pu = rootGo.GetComponent<Ns_Purify>();
			if (Pu == null)
			{
				Pu = rootGo.AddComponent<Ns_Purify>();
			}
			Pu.StartPurify = true;
			Pu.DoInjuryAI = this._ai;
			Pu.BeginFunction();
		}
	}
	/// <summary>
	/// The immune kind maps to DefenseType 1 (physical), 2 (magic) or 3 (all). Any other kind
	/// leaves the component's earlier DefenseType in place.
	/// </summary>
	public void ImplementImmune(SkillData tempAiData,bool buffAvabliable,GameObject rootGo, GameObject target)
	{
		IsImmuneData IsImmuneDatas = tempAiData.IsImmuneDatas;
		if( IsImmuneDatas.Probability > UnityEngine.Random.value && buffAvabliable )
		{
			Ns_Defense Ddee = rootGo.GetComponent<Ns_Defense>();
			if (Ddee == null)
			{
				Ddee = rootGo.AddComponent<Ns_Defense>();
			}
			Ddee.TargetType = (int)tempAiData.multiTargetType;
			Ddee.targetGo = target;
			Ddee.DefenseRange = tempAiData.multiTargetRange;
			Ddee.effectBaseY = IsImmuneDatas.EffectBaseY;
			Ddee.IncludedAngle = tempAiData.IncludedAngle;
			Ddee.OffsetAngle = tempAiData.OffsetAngle;
			Ddee.ControllerTarget = true;
			Ddee.CurrentAI = this._ai;
			Ddee.StartController = true;
			Ddee.Temps = 0;
			if (IsImmuneDatas.immuneBuffType == (int)ImmuneBuffType.physic)//伤害免疫
			{
				Ddee.DefenseType = 1;
			}else if (IsImmuneDatas.immuneBuffType == ImmuneBuffType.magic)//魔法免疫
			{
				Ddee.DefenseType = 2;
			}else if( IsImmuneDatas.immuneBuffType == ImmuneBuffType.all ) //全免疫
			{
				Ddee.DefenseType = 3;
			}		
			Ddee.DefenseEffect = IsImmuneDatas.Effect;
			Ddee.DefenseTime = IsImmuneDatas.Time;
			Ddee.EffectWaitTime = IsImmuneDatas.EffectTime;
			Ddee.IsOnlyToSelf = IsImmuneDatas.IsOnlyToSelf;			
			Ddee.BeginEffect();
		}
	}
	
	public void ImplementParalysis(SkillData tempAiData,AI targetAI,bool buffAvabliable,GameObject rootGo, GameObject target)
	{
        BuffDataBase IsParalysisDatas = tempAiData.IsParalysisDatas;
		if( IsParalysisDatas.Probability > UnityEngine.Random.value && buffAvabliable )
		{
			Ns_Paralysis Pl = rootGo.GetComponent<Ns_Paralysis>();
			if (Pl == null)
			{
				Pl = rootGo.AddComponent<Ns_Paralysis>();
			}
			Pl.ContinusTime = 0;
			Pl.ControllerParalysisAI = this._ai;
			Pl.EffectGo = IsParalysisDatas.Effect;
			Pl.IncludedAngle = tempAiData.IncludedAngle;
			Pl.OffsetAngle = tempAiData.OffsetAngle;
			Pl.TargetType = (int)tempAiData.multiTargetType;
			Pl.CurrentAI = this._ai;
			Pl.TargetAI = targetAI;
			Pl.targetGo = target;
			Pl.ParalysisRange = tempAiData.multiTargetRange;
			Pl.ParalysisTime = IsParalysisDatas.Time;
			Pl.effectBaseY = IsParalysisDatas.EffectBaseY;
			Pl.EffectWaitTime = IsParalysisDatas.EffectTime;
			Pl.ParalysisNumber = 0;
			Pl.IsControllerTarget = true;
			Pl.ControllerTarget = true;
			Pl.BeginEffect();
		}
	}
	
	public void ImplementFear(SkillData tempAiData,AI targetAI,bool buffAvabliable,GameObject rootGo, GameObject target)
	{
        BuffDataBase IsFearDatas = tempAiData.IsFearDatas;
        if (IsFearDatas.Probability > UnityEngine.Random.value && buffAvabliable)
		{
			Ns_Fear Fe = rootGo.GetComponent<Ns_Fear>();
			if (Fe == null)
			{
				Fe = rootGo.AddComponent<Ns_Fear>();
			}
			Fe.TargetType = (int)tempAiData.multiTargetType;
			Fe.targetGo = target;
			Fe.FearRange = tempAiData.multiTargetRange;
			Fe.FearTime = IsFearDatas.Time;
			Fe.effectBaseY = IsFearDatas.EffectBaseY;
			Fe.IncludedAngle = tempAiData.IncludedAngle;
			Fe.OffsetAngle = tempAiData.OffsetAngle;
			Fe.ContinusTime = 0;
			Fe.ControllerPosition = true;
			Fe.FearEffect = IsFearDatas.Effect;
			Fe.ControllerFearAI = this._ai;
			Fe.FearNumber = 0;
			// The fear animation target is set only when this AI has a current target object and a
			// target AI was resolved.
			if(_ai._targetObject != null && targetAI != null)
			{
				Fe.TargetAnimationAI = targetAI;
			}
			Fe.IsControllerTarget = true;
			Fe.ControllerTarget = true;
			Fe.TargetAI = targetAI;
			Fe.BeginEffect();
		}
	}
	
	/// <summary>
	/// Deals MaxHp * damagePercent, truncated: 5000 * 0.1 gives 500. With a live target AI, damage
	/// applies when IsResistAction returns true for it. With no AI but a target position, it uses
	/// the AI that Tools.FindClosestTargetAI returns within 1.5 of that position. Hp is clamped to
	/// 0, and the number appears 0.2 s later.
	/// </summary>
	public void ImplementPercentDamage(SkillData tempAiData,AI targetAI,bool buffAvabliable,GameObject rootGo, GameObject target)
	{
		IsPercentDamageData IsPercentageDamageData = tempAiData.IsPercentageDamageData;
		if (IsPercentageDamageData.Probability > UnityEngine.Random.value && buffAvabliable)
		{
			if( targetAI != null && !targetAI.IsDead() )
			{
				if( MonoSingleton<LevelManager>.instance.IsResistAction(targetAI, ActionBuffType.PercentageDamage) ) 
				{
					int pbd = (int)(targetAI.MaxHp * IsPercentageDamageData.damagePercent);	

					targetAI.ReduceHP(pbd, rootGo, tempAiData.hitDamageType);
					if( targetAI.status.hp < 0 )
					{
						targetAI.status.hp = 0;
					}
					string Bd = pbd.ToString();
					StartCoroutine(ShowPercentDamage(Bd,targetAI));
				}
			}
			else if (targetAI == null && target != null) //范围性目标百分比伤害
			{
				AI tAI = Tools.FindClosestTargetAI(target.transform.position, this._ai.IsPlayer(), 1.5f);
				if (tAI != null && MonoSingleton<LevelManager>.instance.IsResistAction(tAI, ActionBuffType.PercentageDamage)) 
				{
					int pbd = (int)(tAI.MaxHp * IsPercentageDamageData.damagePercent);
					
					tAI.ReduceHP(pbd, rootGo, tempAiData.hitDamageType);
					if( tAI.status.hp < 0 )
					{
						tAI.status.hp = 0;
					}
					string Bd = pbd.ToString();
					StartCoroutine(ShowPercentDamage(Bd,tAI));
				}
			}
		}
	}	
	
	public void ImplementRidicule(SkillData tempAiData,AI targetAI,bool buffAvabliable,GameObject rootGo, GameObject target)
	{
		IsRidiculeData IsRidiculeDatas = tempAiData.IsRidiculeDatas;
		if (IsRidiculeDatas.Probability > UnityEngine.Random.value && buffAvabliable)
		{
			Ns_Ridicule Rl = rootGo.GetComponent<Ns_Ridicule>();
			if (Rl == null)
			{
				Rl = rootGo.AddComponent<Ns_Ridicule>();
			}	
			Rl.TargetType = (int)tempAiData.multiTargetType; 
			Rl.targetGo = target;
			Rl.RidiculeEffect = IsRidiculeDatas.Effect;
			Rl.IncludedAngle = tempAiData.IncludedAngle;
			Rl.OffsetAngle = tempAiData.OffsetAngle;
			Rl.IsRidicule = true;
			Rl.SetAIs = true;
			Rl.rangeAI = null;
			Rl.SelfAI = this._ai;
			Rl.IsRidiculeMultiple = IsRidiculeDatas.Multiple;
			Rl.effectBaseY = IsRidiculeDatas.EffectBaseY;
			Rl.RidiculeRange = tempAiData.multiTargetRange;
			Rl.Temps = 0;
			Rl.RidiculeTime = IsRidiculeDatas.Time;
			Rl.ControllerTarget = true;
			Rl.TargetAI = targetAI;
			Rl.BeginEffect();
		}
	}
	
	public void ImplementSlience(SkillData tempAiData,AI targetAI,bool buffAvabliable,GameObject rootGo, GameObject target)
	{
        BuffDataBase IsSilenceDatas = tempAiData.IsSilenceDatas;
        if (IsSilenceDatas.Probability > UnityEngine.Random.value && buffAvabliable)
		{
			Ns_Silence Sn = rootGo.GetComponent<Ns_Silence>();
			if (Sn == null)
			{
				Sn = rootGo.AddComponent<Ns_Silence>();
			}	
			Sn.TargetType = (int)tempAiData.multiTargetType; 
			Sn.targetGo = target;
			Sn.SilenceEffect = IsSilenceDatas.Effect;
			Sn.IncludedAngle = tempAiData.IncludedAngle;
			Sn.OffsetAngle = tempAiData.OffsetAngle;
			Sn.effectBaseY = IsSilenceDatas.EffectBaseY;
			Sn.SilenceRange = tempAiData.multiTargetRange;
			Sn.IncludedAngle = tempAiData.IncludedAngle;
			Sn.OffsetAngle = tempAiData.OffsetAngle;
			Sn.SilenceTime = IsSilenceDatas.Time;
			Sn.CurrrentAI = this._ai;
			Sn.TargetAI = targetAI;
			Sn.BeginEffect();
		}
	}
	
	public void ImplementDisarm(SkillData tempAiData, AI targetAI, bool buffAvabliable, GameObject rootGo, GameObject target)
	{
        BuffDataBase IsDisarmData = tempAiData.IsDisarmData;
        if (IsDisarmData.Probability > UnityEngine.Random.value && buffAvabliable)
		{
			DisarmController dc = rootGo.GetComponent<DisarmController>();
			if (dc == null)
			{
				dc = rootGo.AddComponent<DisarmController>();
			}
			dc.TargetType = tempAiData.multiTargetType;
			dc.targetGo = target;
			dc.disarmEffect = IsDisarmData.Effect;
			dc.effectBaseY = IsDisarmData.EffectBaseY;
			dc.disarmRange = tempAiData.multiTargetRange;
			dc.IncludedAngle = tempAiData.IncludedAngle;
			dc.OffsetAngle = tempAiData.OffsetAngle;
			dc.disarmTime = IsDisarmData.Time;
			dc.IncludedAngle = tempAiData.IncludedAngle;
			dc.OffsetAngle = tempAiData.OffsetAngle;
			dc.CurrrentAI = this._ai;
			dc.TargetAI = targetAI;
			dc.BeginEffect();
		}
	}
	
	public void ImplementLandification(SkillData tempAiData,AI targetAI,bool buffAvabliable,GameObject rootGo, GameObject target)
	{
		IsLandificationData IsLandificationDatas = tempAiData.IsLandificationDatas;
		if (IsLandificationDatas.Probability > UnityEngine.Random.value && buffAvabliable)
		{
			Ns_Landification Ln = rootGo.GetComponent<Ns_Landification>();
			if (Ln == null)
			{
				Ln = rootGo.AddComponent<Ns_Landification>() ;
			}		
			Ln.TargetType = (int)tempAiData.multiTargetType; 
			Ln.targetGo = target;
			Ln.CurrentAi = this._ai; 
			Ln.IncludedAngle = tempAiData.IncludedAngle;
			Ln.OffsetAngle = tempAiData.OffsetAngle;
			Ln.multiTargetRange = tempAiData.multiTargetRange;
			Ln.LandificationEffect = IsLandificationDatas.Effect;
			Ln.LandificationEffectBaseY = IsLandificationDatas.EffectBaseY;
			Ln.LandificationDieEffectName = IsLandificationDatas.DieEffectName;
			Ln.HoldOnTime = IsLandificationDatas.Time;
			Ln.ChangeMaterial = IsLandificationDatas.LandificationMaterial;
			Ln.TargetAI = targetAI;
			Ln.BeginEffect();
		}
	}
	
	public void ImplementLock(SkillData tempAiData,AI targetAI,bool buffAvabliable, GameObject rootGo)
	{
		IsLockData IsLockData = tempAiData.isLockData;
		if (IsLockData.Probability > UnityEngine.Random.value && buffAvabliable )
		{
			Ns_SkillLock Ln = rootGo.GetComponent<Ns_SkillLock>();
			if (Ln == null)
			{
				Ln = rootGo.AddComponent<Ns_SkillLock>();
			}
			Ln.holdOnTime = IsLockData.Time;
			Ln.lockEffect = IsLockData.Effect;
			Ln.currentAi = this._ai;
			Ln.targetAI = targetAI;
			Ln.ropeEffect = IsLockData.ropeEffect;
			Ln.BeginEffect();
		}
	}
	/// <summary>
	/// Only starts the coroutine; the transformation itself begins a frame later in
	/// CHangeModelBegin.
	/// </summary>
	protected void ImplementChangeModel(SkillData tempAiData,bool buffAvabliable,int skillIndex, GameObject target)
	{
		if (tempAiData.IsChangeModelDatas.Probability > UnityEngine.Random.value && buffAvabliable)
		{
			StartCoroutine(CHangeModelBegin(skillIndex,target));
		}
	}
	
	/// <summary>
	/// When the data asks for destruction, the skill's owner and index are broadcast before the new
	/// summons are configured. The summon object, monster ID and model come from InitMonsterSkill
	/// for monsters, or from the skill data.
	/// </summary>
	public void ImplementSummonGameObject(SkillData tempAiData,bool buffAvabliable,GameObject rootGo,int skillIndex)
	{
		IsSummonGameObjectData IsSummonGameObjectDatas = tempAiData.IsSummonGameObjectDatas;
		if (IsSummonGameObjectDatas.Probability > UnityEngine.Random.value && buffAvabliable )
		{
			SummonGameObject SgGo = rootGo.GetComponent<SummonGameObject>();
			if (SgGo == null)
			{
				SgGo = rootGo.AddComponent<SummonGameObject>();
			}	
			SgGo.SummonGoCreateEffect = IsSummonGameObjectDatas.CreateEffect;
			SgGo.SummonGoDestroyEffect = IsSummonGameObjectDatas.DieEffect;
			SgGo.CenterDistance = IsSummonGameObjectDatas.CenterDistance;
			SgGo.SummonGoTime = IsSummonGameObjectDatas.Time;
			
			AIAndSkillIndex aiAndSkillIndex = new AIAndSkillIndex();
			aiAndSkillIndex.CurrentAI = _ai;
			aiAndSkillIndex.skillIndex = skillIndex;
			
			if (IsSummonGameObjectDatas.IsDestroy)
			{
				Messenger<AIAndSkillIndex>.Broadcast("DestroySummonGameObject",aiAndSkillIndex);	
			}
			SgGo.SummonGoNumber = IsSummonGameObjectDatas.Number;
			SgGo.SummonGoRadius = IsSummonGameObjectDatas.Radius;
			SgGo.SummonGo = IsSummonGameObjectDatas.Go;
			SgGo.CurrentAi = this._ai;
			SgGo.CSkillIndex = skillIndex;
			//新增随机属性
			SgGo.PropPercent = IsSummonGameObjectDatas.PropPercent;
			SgGo.monsterId = IsSummonGameObjectDatas.monsterId;
			SgGo.AIModelName = IsSummonGameObjectDatas.AIModelName;
			SgGo.BeginEffect();
		}
	}
	
	public void ImplementAntiInjury(SkillData tempAiData,bool buffAvabliable,GameObject rootGo, GameObject target)
	{
		IsAntiInjury IsAntiInjuryDatas = tempAiData.IsAntiInjuryDatas;
		// Passes when the roll is at most the probability, so Probability 1 passes every time.
		if (UnityEngine.Random.value <= IsAntiInjuryDatas.Probability && buffAvabliable)
		{
			Ns_AntiInjury AiJi = rootGo.GetComponent<Ns_AntiInjury>();
			if (AiJi == null)
			{
				AiJi = rootGo.AddComponent<Ns_AntiInjury>();
			}	
			AiJi.CurrentAi = this._ai;
			AiJi.SkillRange = tempAiData.multiTargetRange;
			AiJi.Times = IsAntiInjuryDatas.Time;
			AiJi.SkillEffect = IsAntiInjuryDatas.Effect;
			AiJi.effectBaseY = IsAntiInjuryDatas.EffectBaseY;
			AiJi.EffectName = IsAntiInjuryDatas.effectName;
			AiJi.InjuryPercentage = IsAntiInjuryDatas.InjuryPercentage;
			AiJi.HittedEffect = IsAntiInjuryDatas.BeHitterEffect;
			AiJi.damageTypes = tempAiData.hitDamageType;
			AiJi.maxDamage = IsAntiInjuryDatas.MaxDamage;
			AiJi.BeginEffect();
		}
	}
	public void ImplementInjury2Hp(SkillData tempAiData,bool buffAvabliable,GameObject rootGo)
	{
		IsInjury2Hp IsInjury2HpDatas = tempAiData.IsInjury2Hp;
		if (UnityEngine.Random.value <= IsInjury2HpDatas.Probability && buffAvabliable)
		{
			Ns_Injury2Hp Ij2Hp = rootGo.GetComponent<Ns_Injury2Hp>();
			if (Ij2Hp == null)
			{
				Ij2Hp = rootGo.AddComponent<Ns_Injury2Hp>();
			}	
			Ij2Hp.CurrentAi = this._ai;
			Ij2Hp.SkillRange = tempAiData.multiTargetRange;
			Ij2Hp.Times = IsInjury2HpDatas.Time;
			Ij2Hp.SkillEffect = IsInjury2HpDatas.Effect;
			Ij2Hp.effectBaseY = IsInjury2HpDatas.EffectBaseY;
			Ij2Hp.Injury2HpPercentage = IsInjury2HpDatas.Injury2HpPercentage;
			Ij2Hp.target = IsInjury2HpDatas.targetType;
			Ij2Hp.BeginEffect();
		}
	}
	/// <summary>
	/// Does not check buffAvabliable, so neither the sProb roll nor the hit check passed in by
	/// ReleaseSkill affects it; only its own probability does. The burn target is the target AI's
	/// root when known, otherwise the given object.
	/// </summary>
	public void ImplementBurningInjury(HitData hitData,SkillData tempAiData,AI targetAI,bool buffAvabliable,GameObject rootGo, GameObject target)
	{
		IsBurningInjury IsBurningInjuryDatas = tempAiData.IsBurningInjuryDatas;
		if (UnityEngine.Random.value <= IsBurningInjuryDatas.Probability )
		{
			Ns_Burning BningI = rootGo.GetComponent<Ns_Burning>();
			if (BningI == null)
			{
				BningI = rootGo.AddComponent<Ns_Burning>();
			}	
			BningI.CurrentAI = this._ai;
			if (targetAI != null)
			{
				BningI.targetGo = targetAI.GetRootGameObject();
			}else
			{
				BningI.targetGo = target;
			}
			BningI.IsSelf = IsBurningInjuryDatas.IsSelf;
			BningI.SkillEffect = IsBurningInjuryDatas.Effect;
			BningI.EffectName = IsBurningInjuryDatas.effectName;
			BningI.effectBaseY = IsBurningInjuryDatas.EffectBaseY;
			BningI.BurningValue = IsBurningInjuryDatas.BurningValue;
			BningI.SkillRange = IsBurningInjuryDatas.Range;
			BningI.TimeInterval = IsBurningInjuryDatas.TimeInterval;
			BningI.Times = IsBurningInjuryDatas.Time;
			BningI.damageTypes = tempAiData.hitDamageType;
			BningI.magicWeight = tempAiData.magicWeight;
			BningI.hitData = hitData;
			BningI.BeginEffect();
		}
	}
	
	public void ImplementResist(SkillData tempAiData,bool buffAvabliable,GameObject rootGo, GameObject target)
	{
		ControllerActionModel IsResistControl = tempAiData.IsResistControl;
		if (UnityEngine.Random.value <= IsResistControl.Probability && buffAvabliable)
		{
			ResistActionControl Rc = rootGo.GetComponent<ResistActionControl>();
			if (Rc == null)
			{
				Rc = rootGo.AddComponent<ResistActionControl>();
			}	
			Rc.CurrentAi = this._ai;
			Rc.Times = IsResistControl.Time;
			Rc.FirstEffect = IsResistControl.Effect;
			Rc.effectBaseY = IsResistControl.EffectBaseY;
			Rc.ActionBuffs = IsResistControl.ActionBuffs;
			Rc.IncludedAngle = tempAiData.IncludedAngle;
			Rc.OffsetAngle = tempAiData.OffsetAngle;
			Rc.SkillRange = tempAiData.multiTargetRange;
			Rc.targetGo = target;
			Rc.TargetType = (int)tempAiData.multiTargetType;
			Rc.BeginEffect();
		}
	}
	public void ImplementChainLightning(HitData hitData,SkillData tempAiData,AI targetAI,bool buffAvabliable,GameObject rootGo)
	{
		IsChainLightningData IsChainLightningDatas = tempAiData.IsChainLightningDatas;
		if (IsChainLightningDatas.Probability > UnityEngine.Random.value && buffAvabliable)
		{
			FireChainLightning flg = rootGo.GetComponent<FireChainLightning>();
			if (flg == null)
			{
				flg = rootGo.AddComponent<FireChainLightning>();
			}
			flg.targetAI = targetAI;
			flg.currentAI = this._ai;
			flg.chainData = new ChainData();
			// The chain gets hitData.Clone() rather than the skill's shared HitData, and starts
			// with an empty list of hit targets.
			flg.chainData.hitData = hitData.Clone() as HitData;
			flg.chainData.hitTargets = new List<GameObject>();
			flg.chainData.leftCount = IsChainLightningDatas.Count;
			flg.BehitedSound = IsChainLightningDatas.BehitedSound;
			flg.chainData.range = IsChainLightningDatas.Range;
			flg.HasChainLightEffect = IsChainLightningDatas.HasChainLightEffect;
			flg.HitEffect = IsChainLightningDatas.HitEffect;
			flg.Pos = IsChainLightningDatas.Pos;
			flg.BeginEffect();
		}
	}
	public void ImplementShield(SkillData tempAiData,bool buffAvabliable,GameObject rootGo, GameObject target)
	{
		IsShieldData IsShieldDatas = tempAiData.IsShieldDatas;
		if (UnityEngine.Random.value <= IsShieldDatas.Probability && buffAvabliable)
		{
			Ns_Shield shieldData = rootGo.GetComponent<Ns_Shield>();
			if (shieldData == null)
			{
				shieldData = rootGo.AddComponent<Ns_Shield>();
			}	
			shieldData.CurrentAI = this._ai;
			shieldData.isShieldData = IsShieldDatas;
			shieldData.TargetType = (int)tempAiData.multiTargetType;
			shieldData.Range = tempAiData.multiTargetRange;
			shieldData.targetGo = target;
			shieldData.BeginEffect();
		}
	}
	/// <summary>
	/// Ignores buffAvabliable. targetGo is set only for projectile hits that carry a target.
	/// </summary>
	public void ImplementGatherMonster(SkillData tempAiData,AI targetAI,bool buffAvabliable,GameObject rootGo, GameObject target,bool IsProjectile)
	{
		IsGatherMonserData IsGatherMonserDatas = tempAiData.IsGatherMonserDatas;
		if (IsGatherMonserDatas.Probability > UnityEngine.Random.value)
		{
			GatherMonser Gmodel = rootGo.GetComponent<GatherMonser>();
			if (Gmodel == null)
			{
				Gmodel = rootGo.AddComponent<GatherMonser>();
			}	
			Gmodel.multiTargetType = tempAiData.multiTargetType;
			if (target != null && IsProjectile)
			{
				Gmodel.targetGo = target;
			}
			Gmodel.GatherMonsterTime = IsGatherMonserDatas.Time;
			Gmodel.GatherMonserSpeed = IsGatherMonserDatas.Speed;
			Gmodel.GatherMonserRadius = IsGatherMonserDatas.Radius;
			Gmodel.IncludedAngle = tempAiData.IncludedAngle;
			Gmodel.OffsetAngle = tempAiData.OffsetAngle;
			Gmodel.GatherDistance = tempAiData.multiTargetRange;
			Gmodel.CurrentAi = this._ai;
			Gmodel.TargetAI = targetAI;
			Gmodel.BeginEffect();
		}
	}
	
	/// <summary>
	/// No probability roll. It happens whenever the data says suicide and the AI is alive. An
	/// effect is spawned where the AI stands and kept for 3 s, the death is flagged as not caused
	/// by a player, and KillSelf zeroes hp a frame later.
	/// </summary>
	public void ImplementSuicide(SkillData tempAiData,bool buffAvabliable, GameObject rootGo)
	{
		IsSuicideData IsSuicideDatas = tempAiData.IsSuicideDatas;
		if (IsSuicideDatas.IsSuicide && _ai.status.hp > 0)
		{
            if (IsSuicideDatas.Effect != null)
            {
                GameObject effectGO = Instantiate(IsSuicideDatas.Effect) as GameObject;
                effectGO.transform.position = this._ai.GetPosition();
                HitEffect he = effectGO.AddComponent<HitEffect>();
                he.duringTime = 3f;
            }
			this._ai.isSuicide = true;
			this._ai.IsPlayerKill = false;
			StartCoroutine(KillSelf(_ai));
		}
	}
	
	public void ImplementLiftOff(SkillData tempAiData,AI targetAI,bool buffAvabliable,GameObject rootGo, GameObject target)
	{
		if (tempAiData.IsLiftOff && _ai.status.hp > 0)
		{
			Ns_LiftOff Lt = rootGo.GetComponent<Ns_LiftOff>();
			if (Lt == null)
			{
				Lt = rootGo.AddComponent<Ns_LiftOff>();
			}	
			// Maps the target type to 1 for Player, 2 for Target, and 0 for anything else.
			if (tempAiData.multiTargetType == MultiTargetType.Player)
			{
				Lt.TargetType = 1;
			}else if (tempAiData.multiTargetType == MultiTargetType.Target)
			{
				Lt.TargetType = 2;
			}else
			{
				Lt.TargetType = 0;
			}
			Lt.targetGo = target;
			Lt.TargetAI = targetAI;
			Lt.CurrentAi = this._ai;
			Lt.effectPrefab = tempAiData.IsLiftOffEffect;
			Lt.effectBaseY = tempAiData.IsLiftOffEffectEffectBaseY;
			Lt.liftOffHeight = tempAiData.IsLiftOffHeight;
			Lt.liftRange = tempAiData.multiTargetRange;
			Lt.BeginEffect();
		}
	}
	
	/// <summary>
	/// Three independent parts. A contribution broadcast needs its roll, buffAvabliable and
	/// FixedAI. Extra damage data is attached to hitData or cleared, so every release replaces the
	/// previous choice. Camera shake also needs Tools.CanShake and an active camera manager.
	/// </summary>
	protected void ImplementOther(HitData hitData,SkillData tempAiData,bool buffAvabliable, GameObject target)
	{
		IsContributionSkill IsContributionSkills = tempAiData.IsContributionSkills;
		if (UnityEngine.Random.value <= IsContributionSkills.Probability && buffAvabliable && MonoSingleton<LevelManager>.instance.FixedAI(_ai,1,target))
		{	            
            Messenger<AI, int>.Broadcast("SummonGoContributionSkill", _ai, IsContributionSkills.SummonReSkillIndex);
		}

		IsExtraDamageData data = tempAiData.IsExtraDamageDatas;
        if (UnityEngine.Random.value < data.Probability && buffAvabliable)
        {
            hitData.isExraDamageData = data;
        }
        else
        {
            hitData.isExraDamageData = null;
        }

		if( tempAiData.IsShake && Tools.CanShake(_ai) && MonoSingleton<CameraManager>.instance.gameObject.activeInHierarchy )
		{
			MonoSingleton<CameraManager>.instance.ShakeCamera( iTween.Hash("time", tempAiData.IsShakeTime, "delay", 0, 
			                                                               "amount", new Vector3(0, tempAiData.IsShakeHigh, 0),   "islocal", true));
		}
	}

    protected void ImplementReborn(SkillData tempAiData)
    {
        IsRebornData data = tempAiData.isRebornData;
        _ai.FadeDieForSkill(data.recoverHpPercent, data.Time);
    }
    /// <summary>
    /// Removes the previous bonus first, then adds nothing while hp is above the threshold. Count =
    /// ceil((threshold - hp fraction) / doubleInterval). For example, threshold 0.5, hp 0.25 and
    /// interval 0.1 give count 3. A percent value of 0.05 on base 100 then adds 15; a flat value of
    /// 4 adds 12. The bonus is measured from aIPropertyModel and recorded for the next call.
    /// </summary>
    protected void ImplementGainAttrByLessHp(SkillData tempAiData)
    {
        IsGainAttrByLessHp data = tempAiData.isGainAttrByLessHp;
        //如果剩余血量比 血量变化点 低，开始计算属性加成
        float curHpPercent = _ai.status.hp/(float)_ai.status.maxhp;
        float temp = data.hpLessThanValue - curHpPercent;
        float attrData = _ai.data.GetAttrValue(data.attrType);
        if (lastAddAttrValue.ContainsKey(data.attrType))
        {
            float lastAttrData = lastAddAttrValue[data.attrType];
            _ai.data.SetAttrValue(data.attrType, attrData - lastAttrData);
            lastAddAttrValue.Remove(data.attrType);
        }
        if (temp <= 0)
            return;
         attrData = _ai.data.GetAttrValue(data.attrType);
         int count = Mathf.CeilToInt(temp / data.doubleInterval);
        float curAttrValue = _ai.aIPropertyModel.GetAttrValue(data.attrType);
        float attrValue = data.isPercentValue
            ? curAttrValue + curAttrValue * data.attrValue * count : curAttrValue + data.attrValue * count;
        float addAttrValue = attrValue - curAttrValue;
        _ai.data.SetAttrValue(data.attrType, attrData + addAttrValue);
        lastAddAttrValue[data.attrType] = addAttrValue;
    }
    /// <summary>
    /// Takes every recorded bonus off the AI's attributes and empties the record.
    /// </summary>
    private void RemoveLastAddAttrValue()
    {
        foreach (HeroAllAttrs attrType in lastAddAttrValue.Keys)
        {
            float addAttrValue = lastAddAttrValue[attrType];
            float curAttrData = _ai.data.GetAttrValue(attrType);
            _ai.data.SetAttrValue(attrType, curAttrData - addAttrValue);
        }
        lastAddAttrValue.Clear();
    }
    /// <summary>
    /// args[0] is the effect name, matched without regard to case, and args[1] is the SkillData.
    /// Effects run with buffAvabliable true and on this character's own root; names with no case
    /// are only logged.
    /// </summary>
    public void ImplementPassiveSkillBuff(params object[] args)
    {
        string typeStr = (string)args[0];
        SkillData skillData = (SkillData)args[1];

        switch (typeStr.ToLower())
        {
            case "isinjury2hp":
                ImplementInjury2Hp(skillData,true, _ai.GetRootGameObject());
                break;
            case "isreborndata":
                ImplementReborn(skillData);
                break;
            case "isgainbuffs":
                ImplementGainBuff(skillData,_ai,true, _ai.GetRootGameObject(),null);
                break;
            case "issuckblooddata":
                ImplementSuckBlood(skillData,true, _ai.GetRootGameObject());
                break;
            case "ispurifydatas":
                ImplementPurify(skillData,true, _ai.GetRootGameObject());
                break;
            case "isgainattrbylesshp":
                ImplementGainAttrByLessHp(skillData);
                break;
            case "islandificationdatas":
                ImplementLandification(skillData,null, true, _ai.GetRootGameObject(), null);
                break;
            default:
                Debug.LogError("未实现功能:"+typeStr);
                break;
        }
    }
	/// <summary>
	/// Applies every effect the skill data defines. It returns early when the index is past the
	/// array, the AI is missing, or the AI is dead. One sProb roll gates the effects as a group.
	/// FixedAI adds a second gate to percent damage, summon, anti-injury, injury-to-hp, burning and
	/// resist. Heal and injury share AddBlood, so the call order decides which settings remain.
	/// Chain lightning runs only when the NoChainLightning argument is true.
	/// </summary>
	public void ReleaseSkill(HitData hitData, int skillIndex,GameObject target=null,bool IsProjectile = false,bool NoChainLightning = true)
    {
        if( skillIndex >= skillList.Length ) {
			return;
		}
		if( _ai == null ) {
			return;
		}
		if(_ai.IsDead() == true )//add no dead skill
		{
			return;
		}
		
		//客户端处理自己的技能时，服务器需要发送出去
		if (GameCenter.instance != null && GameCenter.instance.needSendAction) {
			GameCenter.serverGameMng.Server_S2C_UseSkill(_ai.GetRootGameObject().name, skillIndex);
		}
		
		// For projectile hits, the SerialIndex stored at hit time selects the skill data, so each
		// step of a series uses its own values.
		SkillData tempAiData = IsProjectile == false ? Tools.GetSkillDataByIndex (skillIndex, _ai) : 
            Tools.GetSkillDataByIndex (skillIndex, _ai,hitData.SerialIndex);//Add Serial
		AI targetAI = null;
		// Projectile hits take the target AI from the struck object; direct hits take it from the
		// target captured in UseSkill.
		if (IsProjectile) 
		{
			if (target != null)
			{
				targetAI = target.GetComponentInChildren<AI> ();
			}
		} 
		else 
		{
			if (_ai._targetObjectForSkill != null) 
			{
				targetAI = _ai._targetObjectForSkill.GetComponentInChildren<AI> ();
			}
		}
		//是否进入效果概率判断
		bool buffAvabliable = UnityEngine.Random.value <= tempAiData.sProb ? true : false;
		bool IsHit = MonoSingleton<LevelManager>.instance.FixedAI(_ai,1,target);
		GameObject rootGo = _ai.GetRootGameObject();
		//增益效果
		ImplementGainBuff(tempAiData,targetAI,buffAvabliable,rootGo,target);
		//治疗
		ImplementAddBlood(hitData,tempAiData,targetAI,buffAvabliable,rootGo,target);
		//伤害
		ImplementInjury(hitData,tempAiData,targetAI,buffAvabliable,rootGo,target);
		//吸血
		ImplementSuckBlood(tempAiData,buffAvabliable,rootGo);
		//净化
		ImplementPurify(tempAiData,buffAvabliable,rootGo);
		//免疫
		ImplementImmune(tempAiData,buffAvabliable,rootGo,target);
		//麻痹
		ImplementParalysis(tempAiData,targetAI,buffAvabliable,rootGo,target);
		//恐惧
		ImplementFear(tempAiData,targetAI,buffAvabliable,rootGo,target);
		//百分比伤害
		ImplementPercentDamage(tempAiData,targetAI,buffAvabliable && IsHit,rootGo,target);
		//嘲讽
		ImplementRidicule(tempAiData,targetAI,buffAvabliable,rootGo,target );
		//沉默
		ImplementSlience(tempAiData,targetAI,buffAvabliable,rootGo,target);
		//缴械
		ImplementDisarm(tempAiData,targetAI,buffAvabliable,rootGo,target);
		//石化
		ImplementLandification(tempAiData,targetAI,buffAvabliable,rootGo,target);
		//变身
		ImplementChangeModel(tempAiData,buffAvabliable,skillIndex,target);
		//召唤物
		ImplementSummonGameObject(tempAiData,buffAvabliable && IsHit,rootGo,skillIndex);
		//反伤
		ImplementAntiInjury(tempAiData,buffAvabliable && IsHit,rootGo,target);
		//伤害兑换为生命值
		ImplementInjury2Hp(tempAiData,buffAvabliable && IsHit,rootGo);
		//燃烧伤害效果
		ImplementBurningInjury(hitData,tempAiData,targetAI,buffAvabliable && IsHit,rootGo,target);
		//抵抗控制
		ImplementResist(tempAiData,buffAvabliable && IsHit,rootGo,target);
		//添加护盾
		ImplementShield(tempAiData,buffAvabliable,rootGo,target);
		//召集野怪
		ImplementGatherMonster(tempAiData,targetAI,buffAvabliable, rootGo, target,IsProjectile);
		//自爆
		ImplementSuicide(tempAiData,buffAvabliable, rootGo);
		//吸起怪物
		ImplementLiftOff(tempAiData,targetAI,buffAvabliable,rootGo,target);
		//锁魂
		ImplementLock(tempAiData,targetAI,buffAvabliable,rootGo);
		//其他
		ImplementOther(hitData,tempAiData,buffAvabliable,target);
		//添加链闪
		if(NoChainLightning)
		{
			ImplementChainLightning(hitData,tempAiData,targetAI,buffAvabliable,rootGo);
		}
	}
	
	/// <summary>
	/// Yielding a plain value waits one frame in Unity, so hp drops to 0 on the next frame, not
	/// after a second.
	/// </summary>
	private System.Collections.IEnumerator KillSelf( AI SelfAI )
	{
		
		yield return 1f;
		SelfAI.status.hp = 0;
	}
	
	/// <summary>
	/// Uses different colour pairs for damage on player and non-player targets, 0.2 s after the
	/// hit.
	/// </summary>
	private System.Collections.IEnumerator ShowPercentDamage(string DamageValue,AI targetAI)
	{
		yield return new WaitForSeconds(0.2f);
		if (targetAI != null)
		{
			if ( targetAI.IsPlayer() == false ) {
				targetAI._damageText.hudText.Add( DamageValue,
				                                 Color.white, Constant.colP2M_T, Constant.colP2M_B, 0.1f);
			} else {
				targetAI._damageText.hudText.Add( DamageValue,
				                                 Color.white, Constant.colM2P_T, Constant.colM2P_B, 0.1f);
			}
		}		
	}
	//加速field boots
	private void AddWalkSpeedBuff( ChestSkillModel CSM )
	{
		GameObject rootGo = _ai.GetRootGameObject();
		if(_ai == CSM.SkillAI && CSM.SkillAI.status && CSM.SkillAI.status.hp > 0)
		{
			GainBuffDataGroup tempG = new GainBuffDataGroup();
			tempG.Probability = 1;
			tempG.toEnemy = false;//己方
			tempG.effect=CSM.WalkEffect;
			tempG.effectBaseY = CSM.WalkEffectBaseY;
			tempG.value = CSM.WalkSpeedMutiple;
			tempG.time = CSM.WalkSpeedTime; 
			tempG.gainBuffType = NGainBuffType.spe ;
			
			Ns_GainBuff Nb = rootGo.GetComponent<Ns_GainBuff>();
			if (Nb == null)
			{
				Nb = rootGo.AddComponent<Ns_GainBuff>();
			}
			Nb.gainBuffDataGroup = tempG;
			Nb.TargetType =MultiTargetType.None;
			Nb.targetGo = rootGo;
			Nb.TargetAI = CSM.SkillAI;
			Nb.Range = CSM.WalkSpeedRange;
			Nb.CurrentAI = CSM.SkillAI;
			Nb.StartFunction();
		}
	}
	/// <summary>
	/// Like ImplementShield, but with no target type, range or target object set.
	/// </summary>
	public void ApplyShield(IsShieldData isShieldData, bool buffAvabliable) {
		if (UnityEngine.Random.value <= isShieldData.Probability && buffAvabliable) {
			Ns_Shield shieldData = _ai.GetRootGameObject().GetComponent<Ns_Shield>();
			if (shieldData == null) {
				shieldData = _ai.GetRootGameObject().AddComponent<Ns_Shield>();
			}
			
			shieldData.CurrentAI = this._ai;
			shieldData.isShieldData = isShieldData;
			shieldData.BeginEffect();
		}
	}
	/// <summary>
	/// Valid codes are 1 to 3; anything else returns null. If several players share a code, the
	/// last one in LevelManager.Players is returned.
	/// </summary>
	private AI GetAiByPositionCode(int PCode)
	{
		if( PCode > 3 || PCode <= 0 )
		{
			return null;
		}
		GameObject[] Players = MonoSingleton<LevelManager>.instance.Players;
		AI SendAi = null;
		AnimationController AC = null;
		for( int i = 0; i < Players.Length; ++i ) {
			AC = Players[i].GetComponentInChildren<AnimationController>();
			if( AC != null && AC.PositionCode  == PCode )
			{
				SendAi = Players[i].GetComponentInChildren<AI>();
			}
		}
		return SendAi;
	}
	
	/// <summary>
	/// Same movement as the Chongci block in Update, done as a coroutine: it waits moveStartFrame,
	/// then sends the agent along the facing direction for the move window.
	/// </summary>
	IEnumerator SkillMoveRoutine() 
	{
		if (IsUsingSkill() && _ai != null && _ai._targetObjectForSkill != null) {		
			int skillIndex = _skillIndex;
			
			//--------------技能移动在动作动画时间轴start
			float startTime = System.Convert.ToSingle( skillList[skillIndex].moveStartFrame ) / AnimationController.FramesPerSecond;
			yield return new WaitForSeconds( startTime );
			float time = ( System.Convert.ToSingle( skillList[skillIndex].moveEndFrame ) - System.Convert.ToSingle( skillList[skillIndex].moveStartFrame ) ) / AnimationController.FramesPerSecond;
			if(skillList[skillIndex].AutoSetMoveSpeed == true )
			{
				float Dis = Vector3.Distance(_ai.GetPosition(),_ai._targetObjectForSkill.transform.position) - 2.5f;//2.5
				if( Dis > 0 )
				{
					skillList[skillIndex].moveSpeed = Dis / time;
				}
				else 
				{
					skillList[skillIndex].moveSpeed = 0;
				}
			}
			Vector3 dest = _ai.GetPosition() + _ai.GetRootGameObject().transform.forward * time * skillList[skillIndex].moveSpeed;		
			_navAgent.updatePosition = true;
			_navAgent.updateRotation = false;
			// Agent speed must be positive, so a negative moveSpeed, which moves the destination
			// backwards, is turned into its absolute value.
			_navAgent.speed = skillList[skillIndex].moveSpeed > 0 ? skillList[skillIndex].moveSpeed : -skillList[skillIndex].moveSpeed;
			if(_navAgent.enabled == true && _navAgent.gameObject.activeInHierarchy == true )//add
			{
				try{
					_navAgent.SetDestination( dest );
				}catch (System.Exception e)
				{
					Debuger.Log(e.Message);
				}
			}
		}
	}
	
	public bool IsUsingSkill()
	{
		return !(-1 == _skillIndex);
	}
	
	public bool IsUsingSpecialSkill()
	{
		return _skillIndex != -1 && 0 != _skillIndex;
	}
	
	public bool IsUsingNormalSkill()
	{
		return IsUsingSkill() && _isNormalSkill;
	}
	
	public bool IsUsingActiveSkill()
	{
		return IsUsingSkill() && ! _isNormalSkill;
	}
	
	public int GetUsingSkillIndex()
	{
		return _skillIndex;
	}
	
	/// <summary>
	/// Returns 0 when idle or when the cast range is unlimited. Target-type skills report their
	/// cast range; other skills report the larger of cast range and effect radius, so range 3 with
	/// radius 5 gives 5.
	/// </summary>
	public float GetUsingSkillRange()
	{
		if( _skillIndex == -1 )//not Exist
		{
			return 0;
		}
		float range = GetSkillRange( _skillIndex );
		if( range == float.PositiveInfinity )
		{
			return 0;
		}
		if( skillList[ _skillIndex ].multiTargetType == MultiTargetType.Target )
		{
			return range;
		}
		
		return Mathf.Max(range, skillList[ _skillIndex ].multiTargetRange );
	}
	
	public SkillData GetUsingSkill()
	{
		if( _skillIndex == -1 )
		{
			return null;
		}
		return skillList[ _skillIndex ];
	}
	
	/// <summary>
	/// A cast range of 0 or below means unlimited, reported as PositiveInfinity. An index past the
	/// array returns 0.
	/// </summary>
	public float GetSkillRange( int skillIndex )
	{
		if( skillIndex >= skillList.Length )
		{
			return 0;
		}
		
		float range = Tools.GetSkillDataByIndex (skillIndex, _ai).range;
		if( range > 0 )
		{
			return range;
		}		
		return float.PositiveInfinity;
	}
	
	/// <summary>
	/// Effect radius with the same rule: 0 or below counts as unlimited. The index is not
	/// range-checked.
	/// </summary>
	public float GetskillDamageRange( int skillIndex )
	{
		float range = skillList[ skillIndex ].multiTargetRange;
		if( range > 0 )
		{
			return range;
		}
		
		return float.PositiveInfinity;
	}
	
	/// <summary>
	/// True only for a guaranteed heal (Probability at least 1). The following GetIs methods use
	/// the same rule for their effects, and an index past the array gives false.
	/// </summary>
	public bool GetIsAddBlood( int skillIndex )
	{
		if( skillList.Length - 1 < skillIndex )
		{
			return false;
		}
		return skillList[skillIndex].IsAddBloodDatas.Probability >= 1;
	}
	
	public bool GetIsPurify( int skillIndex )
	{
		if( skillList.Length - 1 < skillIndex )
		{
			return false;
		}
		return skillList[skillIndex].IsPurifyDatas.Probability >= 1;
	}
	
	public bool GetIsChangeModel( int skillIndex )
	{
		if( skillList.Length - 1 < skillIndex )
		{
			return false;
		}
		return skillList[skillIndex].IsChangeModelDatas.Probability >= 1;
	}
	
	public bool GetIsShield( int skillIndex )
	{
		if (skillList.Length - 1 < skillIndex) {
			return false;
		}
		return skillList[skillIndex].IsShieldDatas.Probability >= 1;
	}
	
	public bool GetIsSummonGameObject( int skillIndex )
	{
		if( skillList.Length - 1 < skillIndex )
		{
			return false;
		}
		return skillList[skillIndex].IsSummonGameObjectDatas.Probability >= 1;
	}
	
	/// <summary>
	/// Hit damage type 0 maps to 1; every other type maps to 2.
	/// </summary>
	public int GetAttrackType(int skillIndex)
	{
		if(skillList[skillIndex].hitDamageType == 0 )
		{
			return 1;
		}
		return 2;
	}
	
	/// <summary>
	/// Skills that are not guaranteed heals return true. A heal is centred on this character for
	/// Player or type-0 targeting, or when there is no target; otherwise on the target. It is
	/// usable when any AI on this character's side is below full hp within the effect radius.
	/// Squared distances are compared: with radius 6, 30 &lt; 36 passes.
	/// </summary>
	public bool IsCanHeal( int skillIndex )
	{
		if( skillList[skillIndex].IsAddBloodDatas.Probability >= 1 )
		{
			Transform _transform;
			if( skillList[skillIndex].multiTargetType == MultiTargetType.Player || 
			   skillList[skillIndex].multiTargetType == 0 )
			{
				_transform = _ai.GetRootGameObject().transform;
			}
			else if( _ai._targetObject == null )
			{
				_transform = _ai.GetRootGameObject().transform;
			}else
			{
				_transform = _ai._targetObject.transform;
			}
			AI[] list;
			if( _ai.GetRootGameObject().tag == "Player" )
			{
				list = MonoSingleton<LevelManager>.instance.PlayerAIs;
			}
			else 
			{
				list = MonoSingleton<LevelManager>.instance.MonsterAIs;
			}
			foreach (AI ai in list) 
			{
				if( ai.IsHpLessThan(1f) && 
				   (ai.GetPosition() - _transform.position).sqrMagnitude < skillList[skillIndex].multiTargetRange
				   * skillList[skillIndex].multiTargetRange )
				{
					return true;
				}
			}
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Same test as IsCanHeal, but the normal attack passes straight away and only allies under 75%
	/// hp count.
	/// </summary>
	public bool IsCanAutoHeal( int skillIndex )
	{
		if( skillIndex == 0 )
		{
			return true;
		}
		if( skillList[skillIndex].IsAddBloodDatas.Probability >= 1 )
		{
			Transform _transform;
			if( skillList[skillIndex].multiTargetType == MultiTargetType.Player || 
			   skillList[skillIndex].multiTargetType == 0 )
			{
				_transform = _ai.GetRootGameObject().transform;
			}
			else if( _ai._targetObject == null )
			{
				_transform = _ai.GetRootGameObject().transform;
			}else
			{
				_transform = _ai._targetObject.transform;
			}
			AI[] list;
			if( _ai.GetRootGameObject().tag == "Player" )
			{
				list = MonoSingleton<LevelManager>.instance.PlayerAIs;
			}
			else 
			{
				list = MonoSingleton<LevelManager>.instance.MonsterAIs;
			}
			foreach (AI ai in list) 
			{
				if( ai.IsHpLessThan( 0.75f ) &&
				   (ai.GetPosition() - _transform.position).sqrMagnitude < skillList[skillIndex].multiTargetRange * 
				   skillList[skillIndex].multiTargetRange )
				{
					return true;
				}
			}
			return false;
		}
		return true;
	}
	
	public bool IsCanAutoInvincible( int skillIndex )
	{
		return true;
	}
	
	/// <summary>
	/// Guaranteed shields applied to self need the character below MaxHp. Other guaranteed shields
	/// need any AI in the list GetEnemyAIsByTag returns for this tag to be below MaxHp. The normal
	/// attack and non-shield skills return true.
	/// </summary>
	public bool IsCanAutoShield( int skillIndex )
	{
		if( skillIndex == 0 )
		{
			return true;
		}
		
		if( skillList[skillIndex].IsShieldDatas.Probability >= 1 )
		{
			if( skillList[skillIndex].IsShieldDatas.IsOnlyToSelf )
			{
				if( _ai.status.hp < _ai.MaxHp )
				{
					return true;
				}
			}else
			{
				AI[] targets = MonoSingleton<LevelManager>.instance.GetEnemyAIsByTag(_ai.GetRootGameObject().tag, false);
				AI targetAi = null;
				for (int tempCount = 0; tempCount < targets.Length; tempCount++)
				{
					targetAi = targets[tempCount];
					if (targetAi.status.hp < targetAi.MaxHp)
					{
						return true;
					}
				}
				
			}
			
			return false;
		}
		return true;
	}
	
	public bool IsSkillExist( int skillIndex )
	{
		return skillIndex >= 0 && skillList.Length > skillIndex;
	}
	
	public bool IsAfterDelay()
	{
		return _isAfterDelay;
	}
	
	/// <summary>
	/// Does nothing while the AI is dead or the skill's animation is still playing. When the skill
	/// names a next animation in range of the current target, that skill starts with the same
	/// normal flag; otherwise the skill is reset. cancelEffect also stops the animation effects.
	/// </summary>
	public void CancelSkill( bool cancelEffect = true )
	{
		if( _ai.IsDead() == true )
		{
			return;
		}
		if (_aniState != null && _aniCtrl.IsPlaying (_aniState.name)) {
			return;
		}
		int nNextIndex = -1;
		if( IsUsingSkill() && skillList[ _skillIndex ].nextAni != null )
		{
			nNextIndex = GetSkillIndexFromAniName( skillList[ _skillIndex ].nextAni );
		}
		
		if (nNextIndex != -1 && _ai.CheckTargetDistance(GetSkillRange(nNextIndex), _ai._targetObject)) {
			UseSkill( nNextIndex, _isNormalSkill );
		} 
		else 
		{
			ResetSkill();
		}
		
		if( cancelEffect )
		{
			_aniCtrl.StopAllEffects();
		}
	}
	
	/// <summary>
	/// Ending a normal attack with series data moves to the next step and wraps round: with three
	/// entries, order 2 becomes 0. It then clears all skill state, stops movement, and hands
	/// rotation back to the agent, which LookTarget had turned off.
	/// </summary>
	public void ResetSkill()
	{
		if (_skillIndex == 0 && !string.IsNullOrEmpty(_ai.CommonSerialData))//大于2次普通攻击,到-1
		{
			_ai.CommonSkillOrder = _ai.CommonSkillOrder + 1;
			if (_ai.CommonSkillOrder > _ai.CommonSerialData.Split(',').Length - 1)
			{
				_ai.CommonSkillOrder = 0;
			}
		}
		_skillIndex = -1;
		_aniState = null;
		
		_isAfterDelay = false;
		_isSkillProcessing = false;
		_hitCount = 0;
		
		SetMoveSkill( false );
		if( (null != _navAgent) && _navAgent.enabled )
		{
			_ai.StopNavMeshAgent();
			_navAgent.updateRotation = true;
		}
	}
	
	/// <summary>
	/// Looks up the AI from the parent if it is not yet set. It restarts UpdateHeal, which only
	/// waits a frame, and returns false for a dead AI.
	/// </summary>
	public bool UseHeal()
	{
		if( null == _ai )
		{
			_ai = gameObject.transform.parent.gameObject.GetComponentInChildren<AI>();
		}
		if(_ai.IsDead() == true )
		{
			return false;
		}
		StopCoroutine( "UpdateHeal" );
		StartCoroutine( "UpdateHeal" );
		return true;
	}
	
	IEnumerator UpdateHeal()
	{
		yield return 0;
	}
	
	public BeHittedType IsHitIgnore()
	{
		if( _skillIndex != -1 && skillList.Length > _skillIndex )
		{
			return skillList[_skillIndex].ignoreHit;
		}
		return BeHittedType.None;
	}
	
	/// <summary>
	/// Turns the parent toward the current target; a zero offset is skipped because it has no
	/// direction. The agent is stopped and its rotation turned off so it cannot turn the character
	/// back during the skill.
	/// </summary>
	private void LookTarget()
	{
		if( null == _ai )
		{
			_ai = gameObject.transform.parent.gameObject.GetComponentInChildren<AI>();
		}
		if (null == _ai._targetObject)
		{
			return;
		}
		
		
		Vector3 diff = _ai._targetObject.transform.position - _ai.GetRootGameObject().transform.position;
		if( diff != Vector3.zero )
		{
			gameObject.transform.parent.rotation = Quaternion.LookRotation( diff.normalized );
		}
		if( (null != _navAgent) && _navAgent.enabled )
		{
			_ai.StopNavMeshAgent();
			_navAgent.updateRotation = false;
		}
	}
	
	/// <summary>
	/// Order: pending skill movement first, even when the AI is off or dead; then early exits; then
	/// the teleport countdown, the per-frame skill update and the animation check. With no
	/// animation state, idle plays if nothing else is playing. A skill whose animation has ended is
	/// cancelled unless it is in its after-delay.
	/// </summary>
	private void Update()
	{
		if(Chongci == true)
		{
			if (IsUsingSkill() && _ai != null && _ai._targetObjectForSkill != null) {		
				int skillIndex = _skillIndex;
				// The countdown pauses while an awake effect is playing.
				if (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect()==false)
				{
					ChongciTime = ChongciTime - Time.deltaTime;
					
					if(ChongciTime <= 0)
					{
						
						//--------------技能移动在动作动画时间轴start
						float time = (System.Convert.ToSingle( skillList[skillIndex].moveEndFrame ) - System.Convert.ToSingle( skillList[skillIndex].moveStartFrame ) ) / AnimationController.FramesPerSecond;
						// Auto speed covers the gap to the target minus 2.5 within the move
						// window. For example, distance 8.5 and frames 10 to 40 at 30 fps give a 1
						// s window and speed 6. The destination is the position plus forward *
						// window * speed, so a gap of 2.5 or less means no movement.
						if(skillList[skillIndex].AutoSetMoveSpeed == true )
						{
							float Dis = Vector3.Distance(_ai.GetPosition(),_ai._targetObjectForSkill.transform.position) - 2.5f;
							if( Dis > 0 )
							{
								skillList[skillIndex].moveSpeed = Dis / time;
							}
							else 
							{
								skillList[skillIndex].moveSpeed = 0;
							}
						}
						Vector3 dest = _ai.GetPosition() + _ai.GetRootGameObject().transform.forward * time * skillList[skillIndex].moveSpeed;		
						_navAgent.updatePosition = true;
						_navAgent.updateRotation = false;
						_navAgent.speed = skillList[skillIndex].moveSpeed > 0 ? skillList[skillIndex].moveSpeed : -skillList[skillIndex].moveSpeed;
						if(_navAgent.enabled == true && _navAgent.gameObject.activeInHierarchy == true )
						{
							try{
								_navAgent.SetDestination( dest );
							}catch (System.Exception e)
							{
								Debuger.Log(e.Message);
							}
						}
						Chongci = false;
					}
				}
			}
		}
		if( !_ai.IsON ) {
			return;
		}
		
		if( _ai.IsDead() == true )
		{
			return;
		}
		
		
		// An attack speed of 0 is replaced with 1 before anything reads it in this frame.
		if( _ai.data.attSpe == 0 )
		{
			_ai.data.attSpe = 1;
		}
		
		//重置技能位置update
		if( _ai.IsNoChoose == true )
		{
			// Once WTime is used up, IsNoChoose returns to its saved value and the position reset
			// starts. If the saved value was still true, this repeats on later frames.
			if (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect()==false)
			{
				WTime -= Time.deltaTime;	
			}	
			if (WTime <= 0)
			{
				_ai.IsNoChoose = IsNoChoose;
					StartCoroutine(MoveSelfPosition(0));
			}
		}
		UpdateSkill();
		
		if( null == _aniState ) 
		{
			if (_ai._aniCtrl.IsPlaying(null) == false) 
			{
				_ai._aniCtrl.PlayIdle();
			}
			return;
		}
		
		if( _aniCtrl.IsPlaying( _aniState.name ) == false && !IsAfterDelay() )
		{
			CancelSkill( false );
		}
		else 
		{
			UpdateAttackMoving();
		}
	}
	
	/// <summary>
	/// While time is stopped, every non-max-point skill's ready time moves forward by the frame
	/// time, so its cooldown stays frozen. Players named "Player0".."Player3" get their two skill
	/// buttons refreshed every frame. In changed form this uses the last slot with skillIndex 3 and
	/// slot 1.
	/// </summary>
	private void UpdateSkill()
	{
		if( MonoSingleton<TimeManager>.instance.IsStopTime() )
		{
			for( int i = 0; i < skillList.Length; ++i )
			{
				if( ! skillList[ i ].maxSkill )
				{	
					skillList[ i ].coolFinishTime += Time.deltaTime;
				}
			}
		}
		if (_ai.IsPlayer())
		{
			int count = 0;
			if (int.TryParse(_ai.GetRootGameObject().name.Replace("Player", string.Empty), out count))
			{
				if (count <= 3 && count >= 0)
				{
					if (!_ai.IsChangeModel)
					{
						MonoSingleton<UI_Fight>.instance.UpdateSkillBtn(count, 1, _ai, GetSkillData(1), false);
						MonoSingleton<UI_Fight>.instance.UpdateSkillBtn(count, 2, _ai, GetSkillData(2), true);
					}
					else
					{
						int index = -1;
						for (int i = 0; i < skillList.Length; i++)
						{
							if (skillList[i].skillIndex == 3)
							{
								index = i;
							}
						}
						if (index != -1)
						{
							MonoSingleton<UI_Fight>.instance.UpdateSkillBtn(count, index, _ai, GetSkillData(index), false);
						}
						MonoSingleton<UI_Fight>.instance.UpdateSkillBtn(count, 1, _ai, GetSkillData(1), true);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Moves the character along _movingAngle at the skill's speed while SetMoveSkill has turned
	/// movement on. A step is skipped when the agent is within 0.01 of a navmesh edge and the
	/// direction points into it, that is, when the edge normal's dot product with the direction is
	/// negative.
	/// </summary>
	private void UpdateAttackMoving()
	{
		if( !_isMoving ) {
			return;
		}
		if( _skillIndex == -1 ) {
			return;
		}
		
		float speed = skillList[ _skillIndex ].moveSpeed;
		
		if( null == _navAgent ) {
			_navAgent = gameObject.transform.parent.gameObject.GetComponent<NavMeshAgent>();
		}
		
		if( _navAgent.enabled ) {
			_ai.StopNavMeshAgent();
			_navAgent.updatePosition = true;
			
			NavMeshHit hit;
			if( _navAgent.FindClosestEdge(out hit) ) {
				if( hit.distance < 0.01f && Vector3.Dot(hit.normal, _movingAngle) < 0f ) {
					return;
				}
			}
			
			_navAgent.Move( _movingAngle * speed * Time.deltaTime );
			gameObject.transform.parent.rotation = Quaternion.LookRotation( _movingAngle );
		}
	}
	
	public bool IsAutoSkill( int skillIndex )
	{
		if( skillList.Length > skillIndex && Tools.GetSkillDataByIndex (skillIndex, _ai).isAuto )
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Silence blocks every slot except the normal attack, and disarm blocks only the normal
	/// attack. In changed form, max-point skills need full points. "s_attack9" also needs
	/// Tools.NoReleasedSecondAwakeSkill to allow it. Max-point skills then need points at least
	/// equal to their cost, and others need coolFinishTime &lt; Time.time: ready time 12.0 at time
	/// 12.0 is not ready.
	/// </summary>
	public bool IsUseable( int skillIndex )
	{
		if (!_ai.IsNullTarget)
			return false;
		if (_ai.IsParasist)
			return false;
		if (_ai.IsSilence && skillIndex != 0)
			return false;//silence, but not normal attack
		if (_ai.IsDisarm && skillIndex == 0)
			return false;
		if (!_ai.IsFear)
			return false;
		
		if( !IsSkillExist( skillIndex ) ) {
			return false;
		}
		SkillData asd = Tools.GetSkillDataByIndex (skillIndex, _ai);
		if (_ai.IsChangeModel && asd.maxSkill == true)
		{
			if (_ai.status.skillPoint < _ai.MaxSkillPoint)//满怒技能增加怒气判断
			{
				return false;
			}
		}
		if (asd.aniName == "s_attack9")
		{
			if (!Tools.NoReleasedSecondAwakeSkill(_ai.GetRootGameObject().name, _ai.IsPlayer()) && _ai.IsPlayer())
			{
				return false;
			}
			if (!Tools.NoReleasedSecondAwakeSkill(_ai.GetRootGameObject().name, !_ai.IsPlayer()) && !_ai.IsPlayer())
			{
				return false;
			}
		}
		if( asd.maxSkill )
		{
			if( asd.maxSkillConsume <= _ai.status.skillPoint ) {
				return true;
			}
		}
		else if( asd.coolFinishTime < Time.time )
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Ignored when no skill is running. A skill with one hit is processed at once. Multi-hit
	/// skills go through UpdateSkillProcess, and a new run is not started while one is active. That
	/// coroutine is started by name, so StopAllCoroutines in UseSkill also stops it.
	/// </summary>
	public void OnSignal( string signalParam, AnimationHitType animationHitType )
	{
		if( !IsUsingSkill() )
		{
			
		}
		else 
		{
			SkillData skillData = Tools.GetSkillDataByIndex(_skillIndex, _ai);
			if(skillData.maxHitCount == 1 )
			{
				SkillProcess(animationHitType);
			}
			else if( ! _isSkillProcessing )
			{
				StartCoroutine( "UpdateSkillProcess" );
			}
		}
	}
	/// <summary>
	/// Waits one frame, then processes the hit as a first hit while holding the processing flag.
	/// </summary>
	IEnumerator UpdateSkillProcess()
	{
		yield return 1;
		_isSkillProcessing = true;
		if( IsUsingSkill() )
		{
			SkillProcess(AnimationHitType.firstHit);
		}
		_isSkillProcessing = false;
	}
	
	private IEnumerator DelayAddMagicPower(float MagicPower)
	{
		yield return new WaitForSeconds(1.5f);
		_ai.AddSkillPoint( MagicPower, false );
	}
	/// <summary>
	/// count is the number of hit frames in the skill's animation signal, from the last matching
	/// entry, defaulting to 1. Points gained per release are divided by count so a multi-hit skill
	/// gains the same total. On the first hit, max-point skills pay their cost. The normal attack
	/// sets its cooldown to atkDelay / base attack speed: 1.2 / 1.5 gives 0.8 s. It also gains the
	/// hero's per-attack points, split by count with integer division, so 10 over 3 hits gives 3
	/// per hit.
	/// </summary>
	public void SkillProcess(AnimationHitType animationHitType)
	{
		SkillData skillData = Tools.GetSkillDataByIndex (_skillIndex, _ai);
		
		int count = 1;
		for (int i = 0; i < _aniCtrl.signalDataList.Length; i++) 
		{
			if(skillData.aniName == _aniCtrl.signalDataList[i].aniName && _aniCtrl.signalDataList[i].signalType == SignalType.Skill && !string.IsNullOrEmpty(_aniCtrl.signalDataList[i].signalFrames))
			{
				count = _aniCtrl.signalDataList[i].signalFrames.Split(',').Length;
			}
		}
		//加怒气判定
		if (animationHitType == AnimationHitType.firstHit)
		{
			if (skillData.maxSkill)
			{
				_ai.AddSkillPoint(-skillData.maxSkillConsume, false);
			}
			if( _skillIndex == 0 ) {
				skillData.coolTime = _ai.data.atkDelay / Tools.GetBaseAttSpe(_ai.data.attSpe, _ai.data.attSpeProp);
				skillData.coolFinishTime = Time.time + skillData.coolTime;
			
				if (!string.IsNullOrEmpty(_ai.data.heroID)) {
					string cid = _ai.IsPlayer() ? DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(_ai.data.heroID, UserRolesKey.cid) : 
						DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName (_ai.data.heroID, UserRolesKey.cid);
					if(!string.IsNullOrEmpty(cid))
					{
							string hid =  cid.Substring(2,3);
							string skillPoint = DataSingleton<HeroStarMgr>.instance._GetValueByPropertyName(hid, HeroStarKey.CommonAttackGetPower);
							if(!string.IsNullOrEmpty(skillPoint))
							{
								_ai.AddSkillPoint(int.Parse(skillPoint) / count, false);
							}
					}
				}
			} 
		}
		//技能不在消耗可变为普通攻击的条件
		if (!skillData.maxSkill && !_ai.IsChangeModel && skillData.skillIndex == 1)
		{
			// Stores the absolute ready time of skillIndex 1 in normal form, or skillIndex 3 in
			// changed form, on the AI. InitCoolTime reads it after a form change.
			_ai.CurrentSkillCD = Time.time + skillData.coolTime;
		}
		if (!skillData.maxSkill && _ai.IsChangeModel && skillData.skillIndex == 3)
		{
			_ai.CurrentSkillCD = Time.time + skillData.coolTime;
		}
		HitData hitData = skillData.hitData;
		hitData.magicDamage = skillData.magicDamage;
		hitData.magicWeight = skillData.magicWeight;
		hitData.IncludedAngle = skillData.IncludedAngle;
		hitData.OffsetAngle = skillData.OffsetAngle;
		if (skillData.hitSound != null )
		{
			hitData.audioClip = skillData.hitSound;
		}
		hitData.HitAI = this._ai;
		if (UnityEngine.Random.value < skillData.IsPercentageDamageData.Probability) 
		{
			hitData.PercentageDamage = skillData.IsPercentageDamageData.damagePercent;
		}
		else 
		{
			hitData.PercentageDamage = 0;
		}
		// In changed form, slot 1's point gain arrives 1.5 s late through DelayAddMagicPower.
		if (_ai.IsChangeModel && skillData.skillIndex == 1) //变身后获取怒气延时1.5s
		{
			StartCoroutine(DelayAddMagicPower(skillData.ReleaseSkillGetPower / count));
		}
		else
		{
			_ai.AddSkillPoint(skillData.ReleaseSkillGetPower / count, false);
		}
		//-----------------------------multihit
		if (skillData.skillTypes != 0 && skillData.isHitMultiTime >= 1 ) {
			for( int i = 0 ; i < _projMgr.projectileDataList.Length; i ++ ) {
				if( _projMgr.projectileDataList[i].aniName == skillData.hitData.aniName 
				   && _projMgr.projectileDataList[i].time > 0
				   && _projMgr.projectileDataList[i].hitDelay > 0
				   && !_projMgr.projectileDataList[i].FixedPointHitOne)
				{
					count *= (int)( _projMgr.projectileDataList[i].time / _projMgr.projectileDataList[i].hitDelay ) ;
				}
			}
		}
		// These fields are written into the skill's shared HitData object, so each hit overwrites
		// what the previous hit left there.
		hitData.hitNumber = count;
		hitData.multiTargetType = skillData.multiTargetType;
		hitData.skillIndex = _skillIndex;
		hitData.SkillIndexs = skillList[_skillIndex].skillIndex;
		hitData.multiTargetRange = skillData.multiTargetRange;
		hitData.skillTypes = skillData.skillTypes;
		hitData.hitSound = skillData.hitSound;
		hitData.hitInterval = skillData.isHitMultiTime;
		hitData.SerialIndex = _ai.CommonSkillOrder;//new
		//---------------------------------
		StartReleaseSkill(skillData, hitData, animationHitType);
	}
	/// <summary>
	/// Direct hits (skillTypes 0) release effects by multiHitBuffType: everyTime on each hit,
	/// lastTime only on the last hit, and type 0 only when animationHitType also has value 0.
	/// Effects run before the range check, so a target beyond range + 2 for single-target skills
	/// still receives them; it only gets the dodge text instead of the hit message. Projectile and
	/// FixedPoint go to ProjectileManager, and NewProjectile to NewProjectileManager keyed by
	/// animation name.
	/// </summary>
	private void StartReleaseSkill(SkillData skillData, HitData hitData, AnimationHitType animationHitType)
	{
		GameObject _target = _ai._targetObjectForSkill;
		
        if (hitData.skillTypes == 0)
        {
			hitData.projData = null;
            if (skillData.multiHitBuffType == MultiHitBuffType.everyTime)
            {
				ReleaseSkill(hitData, hitData.skillIndex,null,false,true);
            }else if (skillData.multiHitBuffType == 0 && animationHitType == 0)
			{
				ReleaseSkill(hitData, hitData.skillIndex,null,false,true);
			}else if (skillData.multiHitBuffType == MultiHitBuffType.lastTime && animationHitType == AnimationHitType.lastHit)
			{
				ReleaseSkill(hitData, hitData.skillIndex,null,false,true);
			}
			if( !_ai.CheckTargetDistance( GetSkillRange( _skillIndex ) + 2f, _ai._targetObjectForSkill )
			   && skillData.multiTargetType == 0 ) {
				if (_target)
				{
					AI targetAI = _target.GetComponentInChildren<AI>();
					if (targetAI && !targetAI.IsDead())
					{
						if ( targetAI.IsPlayer() == false ) 
						{
							targetAI._damageText.hudText.Add( DataSingleton<LocalizationMgr>.instance.GetValue("hint_dodge"),
							                                 Color.white, Constant.colP2M_T, Constant.colP2M_B, 0.1f);
						} else 
						{
							targetAI._damageText.hudText.Add( DataSingleton<LocalizationMgr>.instance.GetValue("hint_dodge"),
							                                 Color.white, Constant.colM2P_T, Constant.colM2P_B, 0.1f);
						}
					}
				}
				return;
			}
			_ai.SendHitMessage(hitData, _target, false);
		}
		else if( hitData.skillTypes == SkillTypes.Projectile || hitData.skillTypes == SkillTypes.FixedPoint) 
        {
			hitData.projData = GetProjectileData( _skillIndex );
			if (hitData.skillTypes == SkillTypes.Projectile)
			{
				_projMgr.Create( skillData.hitData.projName, hitData, _ai.GetRootGameObject(), _target, false, 0);
			}
			if (hitData.skillTypes == SkillTypes.FixedPoint)
			{
				_projMgr.Create( skillData.hitData.projName, hitData, _ai.GetRootGameObject(), _target, true, 0);
			}
		}
		else if( hitData.skillTypes == SkillTypes.NewProjectile ) 
		{
			hitData.projData = null;
			_newProjMgr.Create( skillData.hitData.aniName, hitData, _ai.GetRootGameObject(), _target );
		}
	}
	
	/// <summary>
	/// Turning on aims at the current target object, or along the parent's forward when there is
	/// none. Turning off also stops the agent.
	/// </summary>
	private void SetMoveSkill( bool bEnable )
	{
		if( bEnable ) 
		{
			_isMoving = true;
			if( null == _ai._targetObject ) {
				_movingAngle = gameObject.transform.parent.forward;
			} else {
				_movingAngle = 
					(_ai._targetObject.transform.position - gameObject.transform.parent.position).normalized;
			}
		} 
		else
		{
			_isMoving = false;
			_ai.StopNavMeshAgent();
			_movingAngle = Vector3.zero;
		}
	}
	/// <summary>
	/// Array position of the first slot with that animation, or -1 when none matches.
	/// </summary>
	public int GetSkillIndexFromAniName( string aniName )
	{
		int i = 0;
		foreach( SkillData skillData in skillList ) 
		{
				if (skillData.aniName == aniName)
				{
					return i;
				}
			
			i ++;
		}
		return -1;
	}
	
	/// <summary>
	/// Looked up by the animation actually chosen in UseSkill, such as "c_attack", not by the
	/// slot's default animation.
	/// </summary>
	public ProjectileData GetProjectileData( int skillIndex ) {
		return _projMgr.FindData( skillList[ skillIndex ].hitData.aniName );
	}
	
	/// <summary>
	/// Returns null for slot 0, so UI callers get no data for the normal attack. Other indexes are
	/// not range-checked.
	/// </summary>
	public SkillData GetSkillData( int skillIndex ) {
		SkillData temp = null;
		if (skillIndex != 0)
		{
			temp = skillList[ skillIndex ];
		}
		
	    return temp;
	}
	
	public SkillData GetSkillData( string aniName ) {
		foreach( SkillData skillData in skillList ) {
			if( skillData.aniName == aniName ) {
				return skillData;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Applies the skill's effects with chain lightning on, then sends the hit message for the
	/// target.
	/// </summary>
	public void SkillHit( HitData hitData, GameObject target,bool IsProjectile = false ) {
		ReleaseSkill( hitData, hitData.skillIndex ,target,IsProjectile,true);
		_ai.SendHitMessage( hitData, target ,IsProjectile);
	}
	/// <summary>
	/// Calls ReleaseSkill as a projectile hit, whatever IsProjectile is, and with chain lightning
	/// off. It then puts the struck AI straight into its hit state instead of sending a hit
	/// message.
	/// </summary>
	public void SkillHitNoChainLightning( HitData hitData, GameObject target,bool IsProjectile = false ) {
		ReleaseSkill( hitData, hitData.skillIndex ,target,true,false);
		if (target != null && target.GetComponentInChildren<AI>() != null)
		{
			target.GetComponentInChildren<AI>().GotoHitState( _ai.GetRootGameObject(), hitData );
		}
	}
}
