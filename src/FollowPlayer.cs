/*
 * Moves and fights for one party member on the navigation mesh. The member whose animation
 * controller has position code 1 is the lead: it turns mouse clicks into a floor point or a
 * monster target and broadcasts them through Messenger, so every member runs the same click
 * handlers. Those handlers set moveStateType, DestinePosition and the target through SetTarget and
 * SetMoveDestination. Update checks game over, the hit animation, activity, time scale and
 * movability; when the AI's IsFear flag is set it calls OnUpdateMove, which dispatches to
 * MoveToArea, MoveToTarget or OnAutoFightUpdate. Non-lead members copy the lead's target or walk
 * back toward the lead. Units with atkBack step away from close targets before attacking, timed by
 * beginBeforeAttackTime and the ResetAttack coroutine.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// _ai, _navAgent, _aniCtrl and Init are not declared here, so they are inherited from State.
/// </summary>
public class FollowPlayer : State
{
    /// <summary>
    /// Skill index used by MoveToTarget. -1 means no skill is chosen yet and is turned into 0
    /// before the range check. SetTarget sets it to 0, and it goes back to -1 after a skill fires
    /// or when MoveToNextPoint retargets.
    /// </summary>
    int _nextSkill;
    private enum MoveStateType
    {
        toArea,
        toTarget,
        stop,
        toDoor,
        autoFight
    }

    /// <summary>
    /// Cleared in OnEnable and in Update whenever the left mouse button is not held.
    /// </summary>
    bool _inputLocked = false;
    bool _tutorialLocked = false;

    /// <summary>
    /// Fraction of the current skill range that counts as too close. With a range of 10, a target
    /// nearer than 3 units triggers the backward step.
    /// </summary>
    float nearDistancePercent = 0.3f;

    bool FirstGameObject = false;

    /// <summary>
    /// Target shown by the TripRing marker. SetTarget assigns it, and Update drops it once the
    /// target's AI reaches hp 0 or below.
    /// </summary>
    public GameObject TagetGo = null;//目标锁定

    bool NormalFace = true;
    bool IsDeath = true;

    bool isPlayDie = true;
    bool EndGame = true;


    /// <summary>
    /// Drives the lead's screen fade in Update; TempTimeChangeScence holds the elapsed seconds and
    /// becomes the sprite alpha.
    /// </summary>
    bool ControllerChangeScence = false;
    float TempTimeChangeScence = 0;

    /// <summary>
    /// While this is true, Update calls GoreachChuansong on every pass that gets that far.
    /// </summary>
    bool OneDoChangeScence = true;

    /// <summary>
    /// The backward step lasts beforeAttackTime seconds after beginBeforeAttackTime, and a new one
    /// may start only beforeAttackCd seconds after the last. Starting at float.MinValue makes
    /// Time.time minus it huge, so the cooldown test passes at once and IsBackToAttack starts
    /// false.
    /// </summary>
    float beforeAttackTime = 0.5f;                                              // 在移动的过程中进行攻击
    float beginBeforeAttackTime = float.MinValue;
    float beforeAttackCd = 1f;


    /// <summary>
    /// Updated each frame in Update while RecordCurrrentPosition is set and this object's root name
    /// equals ParalysisPlayerName.
    /// </summary>
    [HideInInspector]
    public Vector3 CurrentPositon = Vector3.zero;

    // 记录当前坐标
    [HideInInspector]
    public bool RecordCurrrentPosition = false;

    // 定身状态
    public bool IsParalysis;
    /// <summary>
    /// When this is non-empty and equals the root object's name, the click handlers and
    /// OnUpdateMove pin the agent where it stands and stop it from driving the transform.
    /// </summary>
    public string ParalysisPlayerName;

    //恐惧状态
    public bool IsFear = false;

    /// <summary>
    /// Set to false by SetMoveDestination and back to true when MoveToArea reaches its destination.
    /// </summary>
    public bool IsclickPlane = true;

    public bool IsCheckControllerMove = false;

    /// <summary>
    /// Chooses which branch OnUpdateMove and OnAutoFightUpdate run. MoveToArea does nothing unless
    /// this is toArea.
    /// </summary>
    MoveStateType moveStateType = MoveStateType.stop;

    /// <summary>
    /// Point that MoveToArea walks to. It is set to a random spot near the lead after a click, to a
    /// point behind the unit for the backward step, or to the target's position in MoveToTarget.
    /// OnDrawGizmos draws it.
    /// </summary>
    Vector3 DestinePosition = Vector3.zero;

    bool aa = true;

    /// <summary>
    /// Lead AI used as the centre by RandomPosition. Start falls back to LevelManager's
    /// position-one AI, and GetTargetPosition refreshes it from _ai.MasterAi.
    /// </summary>
    AI MasterAi;

    /// <summary>
    /// Set on a mouse press or a world hit in OnClickFloor. SetMoveDestination picks a new
    /// DestinePosition only while this is true, then clears it.
    /// </summary>
    bool ClickPlane = false;

    GameObject ChangeBlackGo;
    GameObject TripRing;

    bool isReachedChuangsongmen;
    /// <summary>
    /// Portal object found by name in Start. Auto-fight walks here on levels 1 and 2 once every
    /// monster is dead.
    /// </summary>
    GameObject goChuansongmen;
    InitPlayer initPlayer;

    GameObject Team;

    /// <summary>
    /// Subscribes both click messages before Init runs. OnDestroy removes the same two listeners.
    /// The agent stays disabled until Start turns it back on.
    /// </summary>
    void Awake()
    {
        Messenger<GameObject>.AddListener("OnClickFloorEventByTarget", OnClickFloorEventByTarget);
        Messenger<Vector3>.AddListener("OnClickFloorEventByPosition", OnClickFloorEventByPositionF);

        Init();
        controlAutoFight = UnityEngine.Object.FindObjectOfType<ControlAutoFight>();
        changePosition = UnityEngine.Object.FindObjectOfType<ChangePosition>();
        _navAgent.enabled = false;
    }

    void OnDestroy()
    {
        Messenger<GameObject>.RemoveListener("OnClickFloorEventByTarget", OnClickFloorEventByTarget);
        Messenger<Vector3>.RemoveListener("OnClickFloorEventByPosition", OnClickFloorEventByPositionF);
    }

    /// <summary>
    /// Finds scene objects by name and type. InitAxis and the LevelManager lookup dereference their
    /// results, so the scene must contain objects named Axis (with its six children) and
    /// LevelManager.
    /// </summary>
    void Start()
    {
        _navAgent.enabled = true;
        CTD = GameObject.FindObjectOfType<ControllerTransforDoor>();
        goChuansongmen = GameObject.Find("chuansong_001");
        initPlayer = UnityEngine.Object.FindObjectOfType<InitPlayer>();
        InitAxis();
        ChangeBlackGo = GameObject.Find("Sprite (blood01)");
        TripRing = GameObject.Find("EnemyTarget");
        LevelManager manager2 = GameObject.Find("LevelManager").GetComponent<LevelManager>();

        SetIdleAnimation();
        // Stopping, clearing the path and aiming at its own position leaves the agent idle in
        // place until a command arrives.
        _navAgent.Stop();
        _navAgent.ResetPath();
        _navAgent.SetDestination(_ai.GetRootGameObject().transform.position);
        _ai._aniCtrl = _ai.GetRootGameObject().GetComponentInChildren<AnimationController>();
        // This fallback runs only when Awake and Init left MasterAi unset.
        if (MasterAi == null)
        {
            MasterAi = LevelManager.instance.PosOnePlayerAI;
        }
    }

    /// <summary>
    /// Refreshes MasterAi before the random pick, so the spot is placed around the current lead.
    /// </summary>
    Vector3 GetTargetPosition()
    {
        MasterAi = _ai.MasterAi;
        Vector3 Target = Vector3.zero;
        Target = RandomPosition();
        return Target;
    }
    /// <summary>
    /// Picks a random point on the navmesh near the lead. Random.Range with int arguments excludes
    /// the maximum, so the angle is a whole degree from 0 to 359. With SmaillRingValue 3, the
    /// radius is Range(10, 30) / 10, which gives 1.0 to 2.9 units.
    /// </summary>
    Vector3 RandomPosition()
    {
        Vector3 Target = Vector3.zero;
        Vector3 MoldPosition = MasterAi.GetRootGameObject().transform.position;
        float Angle = UnityEngine.Random.Range(0, 360);
        float RandomCircle = UnityEngine.Random.Range(10, (int)(_ai.SmaillRingValue * 10)) / 10.0f;
        // Each branch folds the angle into 0..90 and applies signs by quadrant, which gives x = cx
        // + r·cos(a) and z = cz + r·sin(a). For 120°, the angle folds to 60°: x − r·cos60 = cx −
        // 0.5r and z + r·sin60. A folded angle stays below 180, so no later branch fires again for
        // the same point.
        if (Angle >= 0 && Angle < 90)
            Target = new Vector3(MoldPosition.x + (RandomCircle * (float)Math.Cos(Angle * Math.PI / 180.0)), MoldPosition.y, MoldPosition.z + (RandomCircle * (float)Math.Sin(Angle * Math.PI / 180.0)));
        if (Angle >= 90 && Angle < 180)
        {
            Angle = 180 - Angle;
            Target = new Vector3(MoldPosition.x - (float)(RandomCircle * (float)Math.Cos(Angle * Math.PI / 180.0)), MoldPosition.y, MoldPosition.z + (float)(RandomCircle * (float)Math.Sin(Angle * Math.PI / 180.0)));
        }
        if (Angle >= 180 && Angle < 270)
        {
            Angle = Angle - 180;
            Target = new Vector3(MoldPosition.x - (float)(RandomCircle * (float)Math.Cos(Angle * Math.PI / 180.0)), MoldPosition.y, MoldPosition.z - (float)(RandomCircle * (float)Math.Sin(Angle * Math.PI / 180.0)));
        }
        if (Angle >= 270 && Angle < 360)
        {
            Angle = 360 - Angle;
            Target = new Vector3(MoldPosition.x + (float)(RandomCircle * (float)Math.Cos(Angle * Math.PI / 180.0)), MoldPosition.y, MoldPosition.z - (float)(RandomCircle * (float)Math.Sin(Angle * Math.PI / 180.0)));
        }

        NavMeshHit hit;
        // SamplePosition with a 0.1 radius on area mask 1 rejects points off the walkable mesh;
        // such a point is pulled back along the line from the lead to the last walkable spot.
        if (!NavMesh.SamplePosition(Target, out hit, 0.1f, 1))
        {
            NavMesh.Raycast(MoldPosition, Target, out hit, 1);
            Target = hit.position;
        }
        return Target;
    }
    /// <summary>
    /// Caches the six child objects of Axis. Transform.Find returns null for a missing child, and
    /// the .gameObject access on it then throws.
    /// </summary>
    void InitAxis()
    {
        Axis = GameObject.Find("Axis");
        AAxis = Axis.transform.Find("AAxis").gameObject;
        BAxis = Axis.transform.Find("BAxis").gameObject;
        CAxis = Axis.transform.Find("CAxis").gameObject;
        DAxis = Axis.transform.Find("DAxis").gameObject;
        EAxis = Axis.transform.Find("EAxis").gameObject;
        FAxis = Axis.transform.Find("FAxis").gameObject;
    }

    /// <summary>
    /// Runs on every enable. The agent stops driving position and rotation, skill rates are copied
    /// from data, and the skill choice and both input locks are reset.
    /// </summary>
    void OnEnable()
    {
        _navAgent.updatePosition = false;
        _navAgent.updateRotation = false;
        skillUseRate_ = _ai.data.skillUseRate;
        _nextSkill = -1;
        _inputLocked = false;
        _tutorialLocked = false;
    }


    /// <summary>
    /// Hands this dead AI to ChangePosition.
    /// </summary>
    void DealWithRoleAndSkillIcon()
    {
        changePosition.OnPlayerDead(_ai);
    }
    /// <summary>
    /// Accepts codes 1 to 3 and returns null for anything else or when no match is found. If
    /// several Player-tagged objects share the code, the last one found wins. Every Player-tagged
    /// object needs an AnimationController in its children.
    /// </summary>
    AnimationController GetAnimationControllerByPositionCode(int PCode)
    {
        if (PCode > 3 || PCode <= 0)
        {
            return null;
        }
        AnimationController controller = null;
        GameObject[] playerObjs = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < playerObjs.Length; i++)
        {
            if (playerObjs[i].GetComponentInChildren<AnimationController>().PositionCode == PCode)
            {
                controller = playerObjs[i].GetComponentInChildren<AnimationController>();
            }
        }
        return controller;
    }
    /// <summary>
    /// The isPlayDie latch makes the death handling run only once. ChangePosition is told only
    /// while some teammate still has hp above 0.
    /// </summary>
    public void ControllPlayerState()
    {
        if (_ai.status.hp <= 0)
        {
            if (isPlayDie)
            {
                if (!IsAllMyPlayerDie())
                {
                    DealWithRoleAndSkillIcon();
                }
                isPlayDie = false;
            }
        }
    }

    // 如果主角对应的所有AI均死亡
    public bool IsAllMyPlayerDie()
    {
        bool result = true;
        GameObject[] TempPlayers = LevelManager.instance.Players;
        for (int i = 0; i < TempPlayers.Length; i++)
        {
            AI ai = TempPlayers[i].GetComponentInChildren<AI>();
            if (ai != null && ai.status != null)
            {
                if (ai.status.hp > 0)
                {
                    result = false;
                }
            }
        }

        return result;
    }


    private bool IsGameOver()
    {
        bool isDied = false;
        if (LevelManager.instance.IsGameOvers == true)
        {
            isDied = true;
        }

        return isDied;
    }

    /// <summary>
    /// In debug builds, pressing K on the lead sets its hp to 0. The early returns come in order:
    /// game over, hit animation, inactive AI, paused time, immovable AI.
    /// </summary>
    void Update()
    {
        if (Debug.isDebugBuild && IsPositionOne() && Input.GetKeyDown("k"))
        {
            _ai.status.hp = 0;
        }
        if (IsGameOver())
        {
            return;
        }

        if (_aniCtrl.IsPlaying("hit"))
        {
            return;
        }

        // Only the lead fades. Alpha equals the seconds elapsed; for example, after 0.25 s the
        // sprite is at 25% alpha. Once past one second the timer holds at 1.
        if (ControllerChangeScence && _ai._aniCtrl.PositionCode == 1)
        {
            if (ChangeBlackGo != null)
            {
                UISprite sprite = ChangeBlackGo.GetComponent<UISprite>();
                TempTimeChangeScence += Time.deltaTime;
                if (TempTimeChangeScence <= 1)
                {
                    sprite.color = new Color(1, 1, 1, 0) + new Color(0, 0, 0, TempTimeChangeScence);
                }
                else
                {
                    TempTimeChangeScence = 1;
                    ControllerChangeScence = true;
                }
            }
        }

        // The ring sits 0.1 above the target. With no target it is moved to a fixed parking spot.
        // The target must have an AI with status in its children.
        if (TagetGo != null)
        {
            TripRing.transform.position = TagetGo.transform.position + new Vector3(0, 0.1f, 0);
            if (TagetGo.GetComponentInChildren<AI>().status.hp <= 0)
            {
                TagetGo = null;
            }
        }
        else
        {
            TripRing.transform.position = new Vector3(-16f, -0.9f, 26.7f);
        }



        if (RecordCurrrentPosition && _ai.GetRootGameObject().name == ParalysisPlayerName)
        {
            CurrentPositon = _ai.GetRootGameObject().transform.position;
        }

        // An inactive AI idles and clears both of LevelManager's markers.
        if (!_ai.IsON)
        {
            SetIdleAnimation();
            LevelManager.instance.SetMonsterTarget(null);
            LevelManager.instance.SetMoveTarget(null);
            return;
        }


        if (Time.timeScale <= 0)
        {
            return;
        }



        if (!_ai.IsMovable())
        {
            SetIdleAnimation();
            return;
        }

        // 控制角色与鼠标行为
        bool unlockInput = Input.GetMouseButtonDown(0);
        bool inputDown = Input.GetMouseButton(0);
        if (_inputLocked && !inputDown)
        {
            _inputLocked = false;
        }

        if (unlockInput || inputDown)
        {
            if (unlockInput == true)
                ClickPlane = true;
            OnClickFloor();
            if (!_ai.IsFear)
            {

                return;
            }
            OnUpdateMove();
        }
        else
        {
            if (!_ai.IsFear)
            {
                return;
            }
            OnUpdateMove();
        }

        // 跳转结束的处理，每局只需要一次
        if (OneDoChangeScence)
        {
            GoreachChuansong();
        }

        if (!_ai.IsFear || !_ai.IsNullTarget)
        {
            return;
        }

        if (_ai.IsDisarm && _ai.IsSilence)
        {
            return;
        }

        // 继续未完成的技能
        if (_ai.IsDisarm && nextSkill_ == 0)
        {
            SetNextSkill();
        }
        // Fires the queued skill once no skill is running and the target is within that skill's
        // range. It falls back to skill 0 when the queued one is not usable, then rolls the next
        // skill unless the AI is silenced.
        if (!_ai._skillManager.IsUsingSkill() && _ai.CheckTargetDistance(_ai._skillManager.GetSkillRange(nextSkill_), _ai._targetObject))
        {
            _ai.StopNavMeshAgent();

            if (!_ai._skillManager.IsUseable(nextSkill_))
            {
                nextSkill_ = 0;
            }

            if (_ai.data.atkBack)
            {
                // 判断现在是否可以进行攻击前的移动                                                     //这是为了实现怪物的远程走位
                if (Time.time - beginBeforeAttackTime > beforeAttackCd && nextSkill_ == 0)
                {
                    // 判断距离是否可以进行攻击前的移动
                    float range = _ai._skillManager.GetSkillRange(nextSkill_);
                    float nearRange = range * nearDistancePercent;
                    if (Vector3.SqrMagnitude(_ai.GetPosition() - _ai._targetObject.transform.position) < nearRange * nearRange)
                    {
                        // 设置移动的位置
                        Vector3 delta = _ai._targetObject.transform.position - _ai.GetPosition();
                        Vector3 destination = _ai.GetPosition() - delta.normalized * 10;
                        DestinePosition = destination;
                        beginBeforeAttackTime = Time.time;

                        _navAgent.speed = _ai.data.spe;
                        _navAgent.updatePosition = true;
                        _navAgent.updateRotation = true;
                    }
                }

                // During the 0.5 s window the unit keeps running to DestinePosition and the skill
                // waits.
                if (Time.time - beginBeforeAttackTime < beforeAttackTime)
                {
                    _navAgent.updatePosition = true;
                    _navAgent.updateRotation = true;
                    _navAgent.SetDestination(DestinePosition);
                    _ai._aniCtrl.PlayRun();
                    return;
                }
            }

            _ai.UseSkill(nextSkill_);
            nextSkill_ = 0;
            if (!_ai.IsSilence)
            {
                SetNextSkill();
            }
        }
    }

    /// <summary>
    /// Percent chances per skill index, taken from data in OnEnable. The array must be at least as
    /// long as skillList.
    /// </summary>
    int[] skillUseRate_;					// 怪物释放技能的概率
    int nextSkill_;
    /// <summary>
    /// Rolls 1 to 100 for each skill, and the last index that passes wins. With rates [100, 30],
    /// index 0 always passes, so the result is 1 about 30% of the time and 0 otherwise. When no
    /// roll passes, or fewer than two rates exist, nextSkill_ keeps its value.
    /// </summary>
    void SetNextSkill()
    {
        // 从技能使用概率中选择一个可用的技能
        if (skillUseRate_.Length >= 2)
        {
            for (int i = 0; i < _ai._skillManager.skillList.Length; i++)
            {
                if (UnityEngine.Random.Range(1, 101) <= skillUseRate_[i])
                {
                    nextSkill_ = i;
                }
            }
        }
    }
    // 正常跳转
    public void GoreachChuansong()
    {
        if (!IsPositionOne())
        {
            return;
        }

        if (goChuansongmen == null)
        {
            return;
        }
        if (CTD == null)
        {
            return;
        }
        GameObject GOObject = null;
        GOObject = OnePositionGO();
    }


    // 如果所有怪物死亡
    public bool IsAllMonsterDie()
    {
        // 在这里要获取怪物的情况.
        AI[] monsterAIs = LevelManager.instance.MonsterAIs;
        bool IsMonstereDie = true;
        foreach (AI ai in monsterAIs)
        {
            if (ai != null && ai.status != null)
            {
                if (ai.status.hp > 0)
                {
                    IsMonstereDie = false;
                    break;
                }
            }
        }
        return IsMonstereDie;
    }

    /// <summary>
    /// Uses the agent's path length left, with a 0.5 unit tolerance.
    /// </summary>
    bool IsReachedToDestination()
    {
        return _navAgent.remainingDistance <= 0.5f;
    }

    /// <summary>
    /// Compares squared lengths to avoid a square root. For example, distance 3 against range 4
    /// gives 9 ≤ 16, which is true. With no target the result is false.
    /// </summary>
    bool CheckTargetDistance(float fDistance)
    {
        if (_ai._targetObject != null)
        {
            return (_ai.GetRootGameObject().transform.position - _ai._targetObject.transform.position).sqrMagnitude <= fDistance * fDistance;
        }
        return false;
    }



    // 调整空闲动作
    public void SetIdleAnimation()
    {
        string animationName;

        if (_aniCtrl.IsExist("wait"))
        {
            animationName = "wait";
        }
        else
        {
            animationName = "idle";
        }

        // 等待动作
        if (!_aniCtrl.IsPlaying(animationName) && !_ai._skillManager.IsUsingSkill())
        {

            _aniCtrl.Play(animationName, false, true);
            _aniCtrl._animation[animationName].wrapMode = WrapMode.Loop;

        }
    }




    /// <summary>
    /// Stores the index that MoveToTarget will fire next.
    /// </summary>
    void OnUseSkill(int skillIndex)
    {
        _nextSkill = skillIndex;
    }

    GameObject DestineGo;


    /// <summary>
    /// A given target overrides the position. The nearest point on area mask 1 within 10000 units
    /// is sampled, and if none is found the method returns without changes. For the lead, a plain
    /// position outside auto-fight also sets the move marker and clears the monster marker.
    /// DestinePosition changes only when ClickPlane is set, and then it becomes a random spot
    /// around the lead.
    /// </summary>
    void SetMoveDestination(Vector3 targetPosition, GameObject target = null)
    {
        if (target != null)
        {
            targetPosition = target.transform.position;
        }

        NavMeshHit hit;
        if (!NavMesh.SamplePosition(targetPosition, out hit, 10000f, 1))
        {
            return;
        }
        if (IsPositionOne() && target == null && !controlAutoFight.IsAutoToFight)
        {
            LevelManager.instance.SetMoveTarget(hit.position);
            LevelManager.instance.SetMonsterTarget(null);
        }
        IsclickPlane = false;
        IsCheckControllerMove = true;
        if (ClickPlane)
        {
            DestinePosition = GetMoveTargetPosition(hit.position);
            ClickPlane = false;
        }
    }
    /// <summary>
    /// The result comes from GetTargetPosition, a random spot around the lead.
    /// </summary>
    Vector3 GetMoveTargetPosition(Vector3 destination)
    {
        Vector3 target = Vector3.zero;
        target = GetTargetPosition();
        return target;
    }
    /// <summary>
    /// Returns the heading from v1 to v2 on the XZ plane in degrees, from −180 to 180. For example,
    /// a point one unit along +z gives 90.
    /// </summary>
    double GetAngle(Vector3 v1, Vector3 v2)
    {
        double angle = Math.Atan2(v2.z - v1.z, v2.x - v1.x);//弧度
        return angle * 180 / Math.PI;//角度
    }
    GameObject OnePositionGO()
    {
        return LevelManager.instance.PosOnePlayer;
    }

    /// <summary>
    /// Sets the marker target and the AI target together and queues skill 0. LevelManager's markers
    /// are updated whichever member calls this: a target shows the monster marker and clears the
    /// move marker, while null clears only the monster marker.
    /// </summary>
    public void SetTarget(GameObject target)
    {
        TagetGo = target;
        _ai._targetObject = target;
        _nextSkill = 0;

        if (target != null)
        {
            LevelManager.instance.SetMoveTarget(null);
            LevelManager.instance.SetMonsterTarget(target);
        }
        else
        {
            LevelManager.instance.SetMonsterTarget(null);
        }
    }

    /// <summary>
    /// Sets the tutorial lock, and stops the agent when locking.
    /// </summary>
    void LockUserInput(bool bLock)
    {
        _tutorialLocked = bLock;
        if (bLock)
        {
            _ai.StopNavMeshAgent();
        }
    }

    /// <summary>
    /// Does nothing while a skill runs. With every monster dead it resumes the current destination;
    /// otherwise it chases the closest target, or idles when none is found.
    /// </summary>
    void MoveToNextPoint()
    {
        if (_ai._skillManager.IsUsingSkill())
        {
            return;
        }
        if (LevelManager.instance.IsAllMonsterDead())
        {
            _navAgent.updatePosition = true;
            _navAgent.updateRotation = true;
            _navAgent.speed = _ai.data.spe;
            _ai._targetObject = null;
            _nextSkill = -1;
            _navAgent.Resume();
            LevelManager.instance.SetMoveTarget(_navAgent.destination);
            LevelManager.instance.SetMonsterTarget(null);

            _ai._aniCtrl.PlayRun();
            return;
        }
        _navAgent.updatePosition = true;
        _navAgent.updateRotation = true;
        _navAgent.speed = _ai.data.spe;
        _ai._targetObject = null;
        _nextSkill = -1;

        GameObject targetObject = _ai.FindClosestTarget();
        if (targetObject == null)
        {
            SetIdleAnimation();
            return;
        }

        _navAgent.SetDestination(targetObject.transform.position);
        _navAgent.Resume();
        LevelManager.instance.SetMoveTarget(_navAgent.destination);
        LevelManager.instance.SetMonsterTarget(null);

        _ai._aniCtrl.PlayRun();
    }
    /// <summary>
    /// Frame of the last handled position click. OnClickFloor calls the handler directly and then
    /// broadcasts the same message, which this component also listens to. The frame check lets the
    /// handler run only once per frame.
    /// </summary>
    int lastOnClickFloorEventByPositionFrame = -1;
    void OnClickFloorEventByPositionF(Vector3 clickPosition)
    {
        if (lastOnClickFloorEventByPositionFrame == Time.frameCount)
        {
            return;
        }
        lastOnClickFloorEventByPositionFrame = Time.frameCount;
        _navAgent.speed = _ai.data.spe;


        // The lead cancels auto-fight and any running skill, clears its target and heads for the
        // clicked area. Another member moves only when it is not in the backward step and the
        // click lies outside its ring. For example, with RingValue 2, a click 3 units away gives 9
        // > 4, so it moves.
        if (IsPositionOne())
        {
            controlAutoFight.DisableAutoToFight();
            _ai._skillManager.CancelSkill();
            SetTarget(null);
            moveStateType = MoveStateType.toArea;
            AxisControl.instance.SetSide();
            SetMoveDestination(clickPosition);

        }
        else if (!IsBackToAttack())
        {
            float dis = Vector3.SqrMagnitude(clickPosition - _ai.GetPosition());
            if (dis > _ai.RingValue * _ai.RingValue)
            {
                SetMoveDestination(clickPosition);
            }
        }
        if (IsPositionOne())
        {
            moveStateType = MoveStateType.toArea;
        }
        // A paralysed member is pinned at its current position after the click is handled.
        if (!string.IsNullOrEmpty(ParalysisPlayerName) && _ai.GetRootGameObject().name == ParalysisPlayerName)
        {
            _navAgent.SetDestination(_ai.GetRootGameObject().transform.position);
            _navAgent.updatePosition = false;
            _navAgent.updateRotation = false;
        }
    }

    int lastOnClickFloorEventByTargetFrame = -1;
    /// <summary>
    /// Uses the same once-per-frame guard and paralysis pin as the position handler.
    /// </summary>
    void OnClickFloorEventByTarget(GameObject target)
    {
        if (lastOnClickFloorEventByTargetFrame == Time.frameCount)
        {
            return;
        }
        lastOnClickFloorEventByTargetFrame = Time.frameCount;
        _navAgent.speed = _ai.data.spe;
        OnClickTargetObject(target);
        if (!string.IsNullOrEmpty(ParalysisPlayerName) && _ai.GetRootGameObject().name == ParalysisPlayerName)
        {
            _navAgent.SetDestination(_ai.GetRootGameObject().transform.position);
            _navAgent.updatePosition = false;
            _navAgent.updateRotation = false;
        }
    }


    GameObject Axis;
    GameObject AAxis;
    GameObject BAxis;
    GameObject CAxis;
    GameObject DAxis;
    GameObject EAxis;
    GameObject FAxis;

    /// <summary>
    /// Only the lead reads the mouse. The world ray is cast first, and any hit on the UI camera's
    /// ray cancels the click. A living Monster becomes the target; any other collider gives a floor
    /// point. Each result is handled locally and then broadcast so the other members follow.
    /// </summary>
    void OnClickFloor()
    {
        if (!IsPositionOne())
        {
            return;
        }
        // Game Entity && Monster Click
        var mainCameraRay = CameraManager.instance.mainCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(mainCameraRay, out hit, float.PositiveInfinity))
        {
            var uiCameraRay = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit uiCameraHit;
            if (Physics.Raycast(uiCameraRay, out uiCameraHit, float.PositiveInfinity))
            {
                return;
            }
            ClickPlane = true;
            GameObject gameObject = hit.collider.gameObject;
            if (gameObject.CompareTag("Monster"))
            {
                AI ai = gameObject.GetComponentInChildren<AI>();
                if (!ai.IsDead())
                {
                    OnClickFloorEventByTarget(gameObject);
                    Messenger<GameObject>.Broadcast("OnClickFloorEventByTarget", gameObject);
                }
            }
            else
            {
                OnClickFloorEventByPositionF(hit.point);
                Messenger<Vector3>.Broadcast("OnClickFloorEventByPosition", hit.point);
            }
        }
    }

    /// <summary>
    /// A null target is ignored. Otherwise the target is set and the chase starts toward it.
    /// </summary>
    public void OnClickTargetObject(GameObject target)
    {
        if (target == null)
        {
            return;
        }
        SetTarget(target);
        moveStateType = MoveStateType.toTarget;
        SetMoveDestination(target.transform.position, target);
    }
    bool IsPositionOne()
    {
        int code = _ai._aniCtrl.PositionCode;
        if (code == 1)
            return true;

        return false;

    }

    /// <summary>
    /// A paralysed member is pinned and nothing else runs. A non-lead member outside the player
    /// circle cancels any skill, then takes the lead's target or walks to the lead.
    /// </summary>
    void OnUpdateMove()
    {
        if (!string.IsNullOrEmpty(ParalysisPlayerName) && _ai.GetRootGameObject().name == ParalysisPlayerName)
        {
            _navAgent.SetDestination(_ai.GetRootGameObject().transform.position);
            _navAgent.updatePosition = false;
            _navAgent.updateRotation = false;
            return;
        }
        int code = _ai._aniCtrl.PositionCode;
        bool isInCircle = _ai.IsInPlayerCircle();
        GameObject OneGO = OnePositionGO();
        if (!IsPositionOne() && !isInCircle)
        {
            if (_ai._skillManager.IsUsingSkill())
            {
                _ai._skillManager.CancelSkill();
            }
            AI ai = LevelManager.instance.PosOnePlayerAI;
            // 如果第一个站位的玩家有目标
            if (ai != null && ai._targetObject != null)
            {
                moveStateType = MoveStateType.toTarget;
                if (_navAgent != null)
                    SetTarget(ai._targetObject);
                MoveToTarget();
            }
            else
            {
                moveStateType = MoveStateType.toArea;
                SetTarget(null);
                SetMoveDestination(OnePositionGO().transform.position, OnePositionGO());
                MoveToArea();
            }

            return;
        }
        // When no skill is running, auto-fight takes over. Otherwise the lead follows its state,
        // and in-circle members pick toArea while stepping back, toTarget when they have or borrow
        // the lead's target, and stop when they have neither.
        if (!_ai._skillManager.IsUsingSkill())
        {
            if (controlAutoFight.IsAutoToFight)
            {
                OnAutoFightUpdate();
                return;
            }
            if (code == 1)
            {
                if (moveStateType == MoveStateType.toArea)
                {
                    MoveToArea();
                }
                else if (moveStateType == MoveStateType.stop || moveStateType == MoveStateType.toTarget)
                {
                    if (_ai._targetObject != null)
                    {
                        MoveToTarget();
                        SetMoveDestination(Vector3.zero, _ai._targetObject);
                    }
                    else
                    {
                        moveStateType = MoveStateType.stop;
                        _ai.StopNavMeshAgent();
                        SetIdleAnimation();
                    }
                }
            }
            else
            {
                if (isInCircle)
                {
                    if (moveStateType == MoveStateType.toArea)
                    {
                        MoveToArea();
                    }
                    else
                    {
                        // An in-circle member without a target borrows the lead's current target.
                        if (_ai._targetObject == null)
                        {
                            GameObject target = LevelManager.instance.PosOnePlayerAI._targetObject;
                            if (target != null)
                            {
                                _ai._targetObject = target;
                            }
                        }
                        if (IsBackToAttack())
                        {
                            moveStateType = MoveStateType.toArea;
                        }
                        else if (_ai._targetObject != null)
                        {
                            moveStateType = MoveStateType.toTarget;
                        }
                        else
                        {
                            moveStateType = MoveStateType.stop;
                        }
                        if (moveStateType == MoveStateType.toTarget)
                        {
                            MoveToTarget();
                        }
                        else if (moveStateType == MoveStateType.stop)
                        {
                            _ai.StopNavMeshAgent();
                            _navAgent.updatePosition = false;
                            _navAgent.updateRotation = false;
                            SetIdleAnimation();
                        }
                    }
                }
            }
        }
        else
        {
            // While a skill runs, the lead with a target stays in toTarget, so the chase resumes
            // when the skill ends.
            if (IsPositionOne() && _ai._targetObject != null)
            {
                moveStateType = MoveStateType.toTarget;
            }
        }
    }

    ControllerTransforDoor CTD;

    ControlAutoFight controlAutoFight;
    ChangePosition changePosition;


    /// <summary>
    /// Once every monster is dead, levels 1 and 2 walk to the portal when it exists. Higher levels
    /// move to the lead and idle within 0.1 units of it, falling through to MoveToArea when farther
    /// away. Otherwise the lead picks the closest target within 10000 units and other members copy
    /// the lead's target, then the state is chosen as in OnUpdateMove.
    /// </summary>
    void OnAutoFightUpdate()
    {
        if (controlAutoFight.IsAutoToFight)
        {
            if (IsAllMonsterDie())
            {
                if (initPlayer.LevelNumber <= 2)
                {
                    if (goChuansongmen != null)
                    {
                        SetMoveDestination(goChuansongmen.transform.position, goChuansongmen);
                        moveStateType = MoveStateType.toArea;
                        MoveToArea();
                        return;
                    }
                }
                else
                {
                    SetMoveDestination(OnePositionGO().transform.position, OnePositionGO()); //这是为了使得后边两个角色无法移动到第一个角色的身后（但是相对的[距离]不变）
                    if (_navAgent.remainingDistance <= 0.1f)
                    {
                        SetIdleAnimation();
                        return;
                    }
                }

                // 自动战斗的时候，当场景角色都死亡后回归第一站位
                moveStateType = MoveStateType.toArea;
                MoveToArea();
                return;
            }
            if (IsPositionOne())
            {
                GameObject Target = controlAutoFight.GetClosestTargets(10000f, _ai);
                SetTarget(Target);
            }
            else
            {
                AI ai = OnePositionGO().GetComponentInChildren<AI>();
                SetTarget(ai._targetObject);
            }
            if (IsBackToAttack())
            {
                moveStateType = MoveStateType.toArea;
            }
            else if (_ai._targetObject != null)
            {
                SetMoveDestination(_ai._targetObject.transform.position, _ai._targetObject);
                moveStateType = MoveStateType.toTarget;
            }
            else
            {
                SetMoveDestination(OnePositionGO().transform.position, OnePositionGO());
                moveStateType = MoveStateType.toArea;
            }
            if (moveStateType == MoveStateType.toTarget)
            {
                MoveToTarget();
            }
            else if (moveStateType == MoveStateType.toArea)
            {
                MoveToArea();
            }
        }
    }

    int GetPositionCode()
    {
        return _ai._aniCtrl.PositionCode;
    }

    /// <summary>
    /// Lets the agent drive the transform, sets the destination and resumes movement.
    /// </summary>
    public void MoveToPosition(Vector3 destination)
    {
        _navAgent.updatePosition = true;
        _navAgent.updateRotation = true;
        // 开启控制
        _navAgent.SetDestination(destination);
        _navAgent.Resume();
    }
    /// <summary>
    /// Arrival needs the remaining path to be at most 0.5 units and the straight-line distance
    /// squared to be at most 0.25. On arrival the agent stops and idles, the lead clears both
    /// markers, and the state becomes stop. Until then, a destination with no path is requested
    /// again every frame.
    /// </summary>
    void MoveToArea()
    {
        if (moveStateType != MoveStateType.toArea)
        {
            return;
        }
        MoveToPosition(DestinePosition);
        if (IsReachedToDestination() && Vector3.SqrMagnitude(_navAgent.transform.position - _navAgent.destination) <= .5f * .5f)
        {
            IsclickPlane = true;
            _ai.StopNavMeshAgent();
            _navAgent.updatePosition = false;
            _navAgent.updateRotation = false;
            SetIdleAnimation();
            if (IsPositionOne())
            {
                LevelManager.instance.SetMoveTarget(null);
                LevelManager.instance.SetMonsterTarget(null);
            }
            moveStateType = MoveStateType.stop;
        }
        else
        {
            _navAgent.speed = _ai.data.spe;
            if (_navAgent != null && !_navAgent.hasPath)
            {
                _navAgent.SetDestination(_navAgent.destination);
            }
            _navAgent.updatePosition = true;
            _navAgent.updateRotation = true;
            _ai._aniCtrl.PlayRun();
        }
    }

    /// <summary>
    /// In skill range, atkBack units that are non-lead or in auto-fight step back when the target
    /// is nearer than 30% of that range. Otherwise the unit freezes and fires the skill. Out of
    /// range, it dashes when within dashRange and runs when farther. For example, with skill range
    /// 2 and dashRange 6, a target 4 units away gets a dash.
    /// </summary>
    void MoveToTarget()
    {
        if (_ai._targetObject == null)
        {
            return;
        }
        if (_nextSkill == -1)
        {
            _nextSkill = 0;
        }
        if (CheckTargetDistance(_ai._skillManager.GetSkillRange(_nextSkill)))
        {
            if (_ai.data.atkBack && Time.time - beginBeforeAttackTime > beforeAttackCd)
            {
                if (!IsPositionOne() || controlAutoFight.IsAutoToFight)
                {
                    // 设置移动的目标位置
                    float range = _ai._skillManager.GetSkillRange(_nextSkill);
                    float nearRange = range * nearDistancePercent;
                    if (Vector3.SqrMagnitude(_ai.GetPosition() - _ai._targetObject.transform.position) < nearRange * nearRange)
                    {
                        Vector3 delta = _ai._targetObject.transform.position - _ai.GetPosition();
                        Vector3 destination = _ai.GetPosition() - delta.normalized * 10;
                        DestinePosition = destination;
                        moveStateType = MoveStateType.toArea;
                        beginBeforeAttackTime = Time.time;
                        // Stopping the coroutine before starting it again leaves only one pending
                        // ResetAttack, so repeated steps do not stack timers.
                        base.StopCoroutine("ResetAttack");
                        base.StartCoroutine("ResetAttack");

                        _navAgent.speed = _ai.data.spe;
                        _navAgent.updatePosition = true;
                        _navAgent.updateRotation = true;

                        return;
                    }
                }
            }
            DestinePosition = _ai._targetObject.transform.position;
            _navAgent.updatePosition = false;
            _navAgent.updateRotation = false;
            _ai.StopNavMeshAgent();
            _ai.UseSkill(_nextSkill);
            _nextSkill = -1;
        }
        else
        {
            DestinePosition = _ai._targetObject.transform.position;
            if (CheckTargetDistance(_ai.data.dashRange))
            {
                _aniCtrl.Play("dash", false, true);
                _navAgent.updatePosition = true;
                _navAgent.updateRotation = true;
                _navAgent.speed = _ai.data.dashSpeed;
                _navAgent.SetDestination(_ai._targetObject.transform.position);
            }
            else
            {
                _ai._aniCtrl.PlayRun();
                _navAgent.updatePosition = true;
                _navAgent.updateRotation = true;
                _navAgent.speed = _ai.data.spe;
                _navAgent.SetDestination(_ai._targetObject.transform.position);
            }
        }
    }

    /// <summary>
    /// After the step window ends, the unit goes back to chasing its target, or stands where it
    /// ended up when it has none.
    /// </summary>
    IEnumerator ResetAttack()
    {
        yield return new WaitForSeconds(beforeAttackTime);
        if (_ai._targetObject != null)
        {
            moveStateType = MoveStateType.toTarget;
            SetMoveDestination(Vector3.zero, _ai._targetObject);
        }
        else
        {
            moveStateType = MoveStateType.toArea;
            SetMoveDestination(_ai.GetPosition());       //这个地方，需要站到被打退的位置
        }
    }
    /// <summary>
    /// True only for atkBack units and only for 0.5 s after a step begins. For example, with a
    /// start at 10.0, it is true at 10.3 and false at 10.6.
    /// </summary>
    bool IsBackToAttack()
    {
        return Time.time - beginBeforeAttackTime < beforeAttackTime && _ai.data.atkBack;
    }

    /// <summary>
    /// Draws a red sphere at non-lead destinations, only in scenes whose name contains Level1.
    /// </summary>
    void OnDrawGizmos()
    {
        if (!Application.loadedLevelName.Contains("Level1"))
        {
            return;
        }

        if (!IsPositionOne())
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(DestinePosition, 0.2f);
        }
    }
}
