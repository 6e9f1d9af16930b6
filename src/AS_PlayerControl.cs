/*
 * Global state that runs every tick for each player character and decides which family of states
 * it belongs to. It halts everything when the character is dead, the fight has not started or the
 * level is over, and it lets the position-one character turn mouse presses into targets or walk
 * orders. In auto fight it walks that character to the transport door or picks its targets. It
 * then keeps the position-one character in an AS_MasterBase state and every other character in an
 * AS_SecondBase state. Attack is the combat routine both families share, and Messenger events
 * queue skills, react to deaths and redirect movement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AS_PlayerControl : AIStateBase
{
    /// <summary>
    /// Singleton axis object that ExtensionUpdate and the door walk keep at this character's
    /// position and rotation.
    /// </summary>
    GameObject Axis;
    /// <summary>
    /// Walk destination that AS_MasterGoto reads every tick. It is set by floor clicks, the
    /// transport door and ReachNewMap, and Attack reuses it as the backstep point.
    /// </summary>
    public Vector3 targetPosition;
    private ControlAutoFight controlAutoFight;
    private bool isPlayDie = false;
    private ChangePosition changePosition;
    /// <summary>
    /// Realtime stamps: _preClickMonster is used for the 0.5 s monster double tap, and
    /// _preClickFloor marks the start of a floor press for the 0.2 s hold.
    /// </summary>
    float _preClickMonster = 0;
    float _preClickFloor = 0;
    public bool isDoubleClickFloor = false;
    /// <summary>
    /// Queued skill index; -1 means none is queued, in which case Attack uses skill 0.
    /// </summary>
    public int nextSkillIndex = -1;

    public bool isMoveBack = false;
    /// <summary>
    /// Backstep tuning: isMoveBack lasts beforeAttackTime (0.5 s), a new backstep may start only
    /// beforeAttackCd (4 s) after the last one, and only when the target is closer than
    /// nearDistancePercent (30%) of the skill range. Starting at float.MinValue lets the first
    /// cooldown check pass.
    /// </summary>
    float beforeAttackTime = 0.5f;
    float beginBeforeAttackTime = float.MinValue;
    float beforeAttackCd = 4;
    float nearDistancePercent = 0.3f;
    /// <summary>
    /// Each listener added here has a matching removal in OnDestroy; keep them paired so a
    /// destroyed instance is never called back.
    /// </summary>
    protected override void BaseAwake()
    {
        base.BaseAwake();
        Axis = AxisControl.instance.gameObject;
        Messenger<AI, int>.AddListener("ClickSkillBtn", ClickSkillBtn);
        Messenger<AI, int>.AddListener("ClickSkillCorrectIndex", ClickSkillCorrectIndex);
        Messenger.AddListener("StopPlayerNavmeshAgent", ReachNewMap);
        Messenger<AI>.AddListener("PlayerDie", PlayerDie);
        Messenger<GameObject>.AddListener("RoleDie", RoleDie);
        Messenger.AddListener("ClickSkillToTransferDoor", ClickSkillToTransferDoor);
        Messenger<AI>.AddListener("UseSkillSuccess", UseSkillSuccess);
        Messenger<AI, AI>.AddListener("ChangeModel", OnChangeModel);
        Messenger.AddListener("FollowOnePlayer", FollowOnePlayer);
        Messenger.AddListener("ClearnextSkillIndex", ClearnextSkillIndex);
    }

    void OnDestroy()
    {
        Messenger<AI, int>.RemoveListener("ClickSkillBtn", ClickSkillBtn);
        Messenger<AI, int>.RemoveListener("ClickSkillCorrectIndex", ClickSkillCorrectIndex);
        Messenger.RemoveListener("StopPlayerNavmeshAgent", ReachNewMap);
        Messenger<AI>.RemoveListener("PlayerDie", PlayerDie);
        Messenger.RemoveListener("ClearnextSkillIndex", ClearnextSkillIndex);
        Messenger<GameObject>.RemoveListener("RoleDie", RoleDie);
        Messenger.RemoveListener("ClickSkillToTransferDoor", ClickSkillToTransferDoor);
        Messenger<AI>.RemoveListener("UseSkillSuccess", UseSkillSuccess);
        Messenger<AI, AI>.RemoveListener("ChangeModel", OnChangeModel);
        Messenger.RemoveListener("FollowOnePlayer", FollowOnePlayer);
    }
    // 初始化
    public override void Init()
    {
        base.Init();
    }

    void ClearnextSkillIndex()
    {
        nextSkillIndex = -1;
    }

    protected override void Enter()
    {

    }

    /// <summary>
    /// The checks run in a fixed order and each early return skips everything after it: death,
    /// fight start, level end, mouse input, then target upkeep and state enforcement.
    /// </summary>
    public override bool GlobalExecute()
    {
        if (isPlayDie)
        {
            // Clearing the current state before Idle means no state runs while the character is
            // dead; this guard and the next return true.
            fsm.ClearCurrentState();
            fsm.Idle();
            return true;
        }

        if (!LevelManager.instance.FightStart)
        {
            fsm.ClearCurrentState();
            fsm.Idle();
            return true;
        }

        // Singletons are fetched lazily, after the fight-start guard; Attack and PlayerDie use
        // these cached references.
        if (controlAutoFight == null)
        {
            controlAutoFight = ControlAutoFight.instance;
        }

        if (changePosition == null)
        {
            changePosition = ChangePosition.instance;
        }


        // At level end the nav agent stops moving and rotating and the character idles until the
        // success panel opens, after which movement is re-enabled; the rest of the tick is skipped
        // either way.
        if (LevelManager.instance.IsGameOvers&&!LevelManager.instance.isPlayMovie)
        {
            ///通关后强行归位
            if (!GameSuccessShow.instance.IsOpended)
            {
                _aniCtrl.PlayIdle();
                _ai._navAgent.updateRotation = _ai._navAgent.updatePosition = false;
            }
            else
            {
                _ai._navAgent.updateRotation = _ai._navAgent.updatePosition = true;
            }
            return false;
        }
        //检测获取点击的地面数据
        if (_aniCtrl.PositionCode == 1)
        {
            bool mouseButtonDown = Input.GetMouseButtonDown(0);
            bool mouseButton = Input.GetMouseButton(0);
            if (mouseButtonDown || mouseButton)
            {
                // A press that is consumed ends the tick, so no retargeting or state enforcement
                // runs on that frame.
                if (OnClickFloor())
                {
                    return false;
                }
            }
            else
            {
                _preClickFloor = Time.realtimeSinceStartup;
            }
        }
        
        if(GameControl.instance.gameType == GameType.LightFight)
        {
            // A squared distance of 16 is 4 units: a target that far away is swapped for the
            // closest one found.
            if (_ai._targetObject != null && Vector3.SqrMagnitude(_ai.GetRootGameObject().transform.position - _ai._targetObject.transform.position) >= 16)
            {
                GameObject findObj = _ai.FindClosestTarget(0, string.Empty);

                if (_ai._targetObject != findObj)
                {
                    _ai._targetObject = findObj;
                }
            }
        }

        if (IsPositionOne())
        {
            if (controlAutoFight.IsAutoToFight)
            {
                // An active walk order takes priority over auto fight until AS_MasterGoto finishes
                // on its own.
                if (fsm.currentState is AS_MasterGoto)
                {
                    return false;
                }

                // Once the level is clear and there is nothing to fight, the character walks to
                // the door and stops within about 1.41 units (squared 2), with the axis object
                // following; returning true ends the tick.
                if (LevelManager.instance.TransportDoor != null && LevelManager.instance.IsAllMonsterDead() && !_ai._skillManager.IsUsingSkill() && _ai._targetObject == null)
                {
                    fsm.ClearCurrentState();
                    if (Vector3.SqrMagnitude(_ai.GetPosition() - LevelManager.instance.TransportDoor.transform.position) > 2)
                    {
                        fsm.RunToPosition(LevelManager.instance.TransportDoor.transform.position);
                        Axis.transform.position = _ai.GetPosition();
                        Axis.transform.rotation = _ai.GetRootGameObject().transform.rotation;
                        AxisControl.instance.SetSide();
                    }
                    else
                    {
                        fsm.Idle();
                    }
                    return true;
                }

                if (_ai._targetObject == null )
                {
                    // A monster the player clicked is preferred over a fresh search.
                    if (LevelManager.instance.masterTargetObject != null)
                    {
                        _ai._targetObject = LevelManager.instance.masterTargetObject;
                    }
                    else
                    {
                        //搜索附近怪物
                        _ai._targetObject = _ai.FindClosestTarget(0, string.Empty);
                    }
                    fsm.ClearCurrentState();
                    fsm.GotoState(typeof(AS_MasterAttack));
                    return false;
                }

                // The same 4-unit retarget as in LightFight, limited to this mode.
                if(GameControl.instance.gameType == GameType.Teach_Guild && _ai._aniCtrl.PositionCode == 1 && Vector3.SqrMagnitude(_ai.GetRootGameObject().transform.position - _ai._targetObject.transform.position) >= 16)
                {
                    GameObject findObj = _ai.FindClosestTarget(0, string.Empty);
                    if (_ai._targetObject != findObj)
                    {
                        _ai._targetObject = findObj;
                    }
                }
            }
            else
            {
                if (fsm.currentState is AS_MasterGoto)
                {
                    return false;
                }

                if (_ai._targetObject == null )
                {
                    // In manual play the double-tapped global target is preferred, and the search
                    // is called with 12 instead of 0.
                    if (LevelManager.instance.globalTargetObject != null)
                    {
                        _ai._targetObject = LevelManager.instance.globalTargetObject;
                    }
                    else
                    {
                        //搜索附近怪物
                        _ai._targetObject = _ai.FindClosestTarget(12, string.Empty);
                    }
                    
                    fsm.ClearCurrentState();
                    fsm.GotoState(typeof(AS_MasterAttack));
                    return false;
                }
            }
        }

        if (!IsPositionOne())
        {
            // Non-leaders that are outside the AS_SecondBase family restart in
            // AS_SecondPlayerIdle.
            if (!(fsm.currentState is AS_SecondBase)||fsm.currentState==null)
            {
                fsm.ClearCurrentState();
                fsm.GotoState(typeof(AS_SecondPlayerIdle));
            }
        }
        else
        {
            // The leader goes to AS_MasterAttack only when it has no state or one outside
            // AS_MasterBase, so Goto and Attack are left running.
            if (fsm.currentState == null)
            {
                fsm.ClearCurrentState();
                fsm.GotoState(typeof(AS_MasterAttack));
            }
            else if (!(fsm.currentState is AS_MasterBase))
            {
                fsm.ClearCurrentState();
                fsm.GotoState(typeof(AS_MasterAttack));
            }
        }
        return false;
    }

    public void ExtensionUpdate()
    {
        Axis.transform.position = _ai.GetPosition();
        Axis.transform.rotation = _ai.GetRootGameObject().transform.rotation;
    }

    //点击地面回调
    private bool OnClickFloor()
    {
        Ray ray = CameraManager.instance.mainCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            if (LevelManager.instance.IsPlayAwakeEffect())
            {
                return false;
            }

            RaycastHit uiHit;
            if (Physics.Raycast(UICamera.currentCamera.ScreenPointToRay(Input.mousePosition), out uiHit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("GUI")))
            {
                return false;
            }
            //怪物
            {
                GameObject clickObject = hit.collider.gameObject;
                // A monster that fails the checks below is not targeted; control falls through to
                // the walk order at the end, without the floor branch's resets.
                if (clickObject.CompareTag("Monster"))
                {
                    AI aiScript = LevelManager.instance.FindTargetAIByObject(clickObject);
                    if (aiScript && !aiScript.IsDead() && !aiScript.IsNoChoose && !aiScript.HasFrontTower)
                    {
                        _ai._targetObject = clickObject;
                        LevelManager.instance.masterTargetObject = clickObject;
                        LevelManager.instance.ShowBottomTarget(clickObject);
                        // A fresh press clears the global target. A second press within 0.5 s of
                        // the previous one makes the monster the global target and sends each
                        // living teammate with position code 2 or 3 into AS_SecondAttack. For
                        // presses at 5.0 and 5.3 the gap is 0.3, so it counts as a double tap;
                        // resetting the stamp to 0 makes a third press start a new pair.
                        if (Input.GetMouseButtonDown(0))
                        {
                            LevelManager.instance.globalTargetObject = null;
                            if (Time.realtimeSinceStartup - _preClickMonster < 0.5f)
                            {
                                LevelManager.instance.globalTargetObject = clickObject;
                                //双击点击怪物
                                for (int i = 0; i < LevelManager.instance.PlayerAIs.Length; i++)
                                {
                                    AI ai = LevelManager.instance.PlayerAIs[i];
                                    if (ai._aniCtrl.PositionCode != 1 && ai._aniCtrl.PositionCode < 4 && !ai.IsDead())
                                    {
                                        ai.isDoubleClickFloor = false;
                                        ai._targetObject = clickObject;
                                        LevelManager.instance.HideGather();
                                        if (ai.targetedState is AIFSM)
                                        {
                                            AIFSM brainFsm = ai.targetedState as AIFSM;
                                            brainFsm.GotoState(typeof(AS_SecondAttack));
                                        }
                                    }
                                }
                                _preClickMonster = 0;
                            }
                            else
                            {
                                _preClickMonster = Time.realtimeSinceStartup;
                            }
                        }
                        // Targeting a monster turns the gather ring off, while a floor press turns
                        // it on.
                        if (LevelManager.instance.IsGather)
                        {
                            Messenger<bool>.Broadcast("ChangeRing", false);
                        }
                        if (!(fsm.currentState is AS_MasterAttack))
                        {
                            fsm.GotoState(typeof(AS_MasterAttack));
                        }
                        return true;
                    }
                }
                else
                {
                    if (LevelManager.instance.IsGather)
                    {
                        Messenger<bool>.Broadcast("ChangeRing", true);
                    }

                    if (Input.GetMouseButton(0))
                    {
                        isDoubleClickFloor = false;
                        // A press held for 0.2 s or longer flags eligible teammates with
                        // isDoubleClickFloor, and sets the leader's own flag if at least one was
                        // flagged; a shorter hold ends gathering.
                        if ((Time.realtimeSinceStartup - _preClickFloor) >= 0.2f)
                        {
                            int count = 0;
                            for (int i = 0; i < LevelManager.instance.PlayerAIs.Length; i++)
                            {
                                AI ai = LevelManager.instance.PlayerAIs[i];
                                if (ai._aniCtrl.PositionCode != 1 && ai._aniCtrl.PositionCode < 4 && !ai.IsDead())
                                {
                                    if (GameControl.instance.gameType != GameType.Activity1 || //试橙狩猎活动允许存活多个队员
                                        (GameControl.instance.gameType == GameType.Activity1 && !ActivityCondition.instance.IsSurvival()))//防止其他状态出现拉近的问题
                                    {
                                        //按住
                                        count++;
                                        ai.isDoubleClickFloor = true;
                                    }
                                }
                            }
                            if (count != 0)
                            {
                                isDoubleClickFloor = true;
                            }
                        }
                        else
                        {
                            LevelManager.instance.IsGather = false;
                        }
                    }
                    else
                    {
                        _preClickFloor = Time.realtimeSinceStartup;
                    }

                    // Characters in positions 1 to 3 lose their pending reading and awake skill
                    // states, and the ClearnextSkillIndex broadcast clears the queued skill on
                    // every listening instance.
                    for (int i = 0; i < LevelManager.instance.PlayerAIs.Length; i++)
                    {
                        AI ai = LevelManager.instance.PlayerAIs[i];
                        if (ai._aniCtrl.PositionCode >= 1 && ai._aniCtrl.PositionCode <= 3)
                        {
                            ai.ReadingSkillState = false;
                            ai.CAwakeSKillState = false;
                        }
                    }
                    
                    Messenger.Broadcast("ClearnextSkillIndex");
                    _ai.IsReachTarget = true;
                    // A floor order drops both the global target and the clicked target.
                    LevelManager.instance.globalTargetObject = null;
                    LevelManager.instance.masterTargetObject = null;
                }

                targetPosition = hit.point;
                NavMeshHit navHit;
                // The hit point is snapped to the nearest navmesh point within 10000 units using
                // area mask 1; if there is no such point, the press is consumed without moving.
                if (!NavMesh.SamplePosition(targetPosition, out navHit, 10000, 1))
                {
                    return true;
                }
                targetPosition = navHit.position;

                // Only a held press moves the move marker and stores the point for the axis
                // object.
                if (isDoubleClickFloor)
                {
                    AxisControl.instance.doubleClickFloorPos = targetPosition;
                    LevelManager.instance.SetMoveTarget(targetPosition, true);
                }
                fsm.GotoState(typeof(AS_MasterGoto));
            }
        }
        return true;
    }

    /// <summary>
    /// Queues the index for the named character only, without changing its state.
    /// </summary>
    void ClickSkillCorrectIndex(AI ai, int skillIndex)
    {
        if (_ai == ai)
        {
            nextSkillIndex = skillIndex;
        }
    }

    /// <summary>
    /// Broadcast to every instance. Each instance fills an empty target with the clicked
    /// character's closest-target search; the clicked character then queues the skill and enters
    /// the attack state that matches its position.
    /// </summary>
    void ClickSkillBtn(AI ai, int skillIndex)
    {
        if (_ai == null)
        {
            return;
        }

        if (_ai._targetObject == null)
        {
            _ai._targetObject = ai.FindClosestTarget(0, string.Empty);
        }

        if (_ai == ai)
        {
            nextSkillIndex = skillIndex;

            if (_aniCtrl.PositionCode == 1)
            {
                {
                    if (!(fsm.currentState is AS_MasterAttack))
                    {
                        fsm.GotoState(typeof(AS_MasterAttack));
                    }
                }
            }
            else
            {
                if (!(fsm.currentState is AS_SecondAttack))
                {
                    fsm.GotoState(typeof(AS_SecondAttack));
                }
            }
        }
        else if (_ai._targetObject == null)
        {
            if (_aniCtrl.PositionCode == 1)
            {
                {
                    if (!(fsm.currentState is AS_MasterAttack))
                    {
                        fsm.GotoState(typeof(AS_MasterAttack));
                    }
                }
            }
            else
            {
                if (!(fsm.currentState is AS_SecondAttack))
                {
                    fsm.GotoState(typeof(AS_SecondAttack));
                }
            }
        }
    }

    public bool HasTargetObject()
    {
        return LevelManager.instance.globalTargetObject != null;
    }

    public void SetTargetObject()
    {
        _ai._targetObject = LevelManager.instance.globalTargetObject;
    }

    /// <summary>
    /// Callers must make sure _targetObject is non-null, as AS_MasterAttack and AS_SecondAttack do.
    /// In auto mode PVPAttack runs first and the method still continues.
    /// </summary>
    public void Attack()
    {
        if (controlAutoFight.autoFightState == AutoFightState.auto)
        {
            fsm.PVPAttack();
        }
        // A backstep in progress keeps running to its point until ResetAttack clears the flag.
        if (isMoveBack)
        {
            fsm.RunToPosition(targetPosition);
            return;
        }
        int useSkillIndex = nextSkillIndex;
        // On a changed model, skill 1 falls back to skill 0 when skillPoint is below that skill's
        // maxSkillConsume.
        if (useSkillIndex == 1 && _ai.IsChangeModel)
        {
            if (_ai.status.skillPoint < _ai._skillManager.skillList[useSkillIndex].maxSkillConsume)
            {
                useSkillIndex = 0;
            }
        }
        if (useSkillIndex == -1)
        {
            useSkillIndex = 0;
        }

        ///自身衰退移动
        if (_ai.CheckTargetDistance(_ai._skillManager.GetSkillRange(useSkillIndex), _ai._targetObject))
        {
            // Backstep example: a skill range of 5 gives a nearRange of 1.5 (squared 2.25); a
            // target 1.2 away (squared 1.44) is too close, so the character runs to a point 10
            // units directly away from it. Only non-leaders, or a leader in auto fight, with
            // atkBack set do this, and at most once every 4 s.
            if (_ai.data.atkBack && (!IsPositionOne() || controlAutoFight.IsAutoToFight))
            {
                if (Time.time - beginBeforeAttackTime > beforeAttackCd)
                {
                    float skillRange = _ai._skillManager.GetSkillRange(useSkillIndex);
                    float nearRange = skillRange * nearDistancePercent;
                    if (Vector3.SqrMagnitude(_ai.GetPosition() - _ai._targetObject.transform.position) < nearRange * nearRange)
                    {
                        Vector3 dir = _ai._targetObject.transform.position - _ai.GetPosition();
                        Vector3 beforePosition = _ai.GetPosition() - dir.normalized * 10;
                        targetPosition = beforePosition;
                        beginBeforeAttackTime = Time.time;
                        isMoveBack = true;
                        // Restarting ResetAttack clears isMoveBack 0.5 s after the most recent
                        // backstep.
                        StopCoroutine("ResetAttack");
                        StartCoroutine("ResetAttack");

                        if (!_ai._skillManager.IsUsingSkill())
                        {
                            fsm.RunToPosition(targetPosition);
                        }
                        return;
                    }
                }
            }


            // Idle stops movement before the cast; a successful cast clears the reading states and
            // the queued skill.
            fsm.Idle();
            if (_ai.UseSkill(useSkillIndex))
            {
                _ai.ReadingSkillState = false;
                _ai.CAwakeSKillState = false;
                nextSkillIndex = -1;
            }
        }
        else if(fsm.CheckTargetDistance(_ai.data.dashRange))
        {
            ///冲刺移动
            if (!_ai._skillManager.IsUsingSkill())
            {
                // Out of skill range but within dashRange the character dashes, and farther away
                // it runs; neither order is given while a skill plays.
                fsm.DashToPosition(_ai._targetObject.transform.position);
            }
        }
        else
        {
            if (!_ai._skillManager.IsUsingSkill())
            {
                fsm.RunToPosition(_ai._targetObject.transform.position);
            }
        }
    }

    IEnumerator ResetAttack()
    {
        yield return new WaitForSeconds(beforeAttackTime);
        isMoveBack = false;
    }

    private bool IsPositionOne()
    {
        return _aniCtrl.PositionCode == 1;
    }

    /// <summary>
    /// On StopPlayerNavmeshAgent the character drops its state, idles and takes its current
    /// position as targetPosition.
    /// </summary>
    void ReachNewMap()
    {
        if(_ai == null)
        {
            return;
        }

        fsm.ClearCurrentState();
        targetPosition = _ai.GetPosition();
        fsm.Idle();
    }

    /// <summary>
    /// True when no living character has a position code of 3 or lower; an empty PlayerAIs array
    /// also gives true.
    /// </summary>
    bool IsAllMyPlayerDie()
    {
        bool isAllDie = true;
        foreach (AI ai in LevelManager.instance.PlayerAIs)
        {
            if (!ai.IsDead() && ai._aniCtrl.PositionCode <= 3)
            {
                isAllDie = false;
            }
        }
        return isAllDie;
    }
    /// <summary>
    /// Only the dying character reacts. isPlayDie makes GlobalExecute idle it every tick, and when
    /// hp is 0 or below ChangePosition handles it as long as a teammate with code 3 or lower is
    /// still alive.
    /// </summary>
    void PlayerDie(AI ai)
    {
        if (_ai == ai)
        {
            isPlayDie = true;
            if (_ai.status.hp <= 0)
            {
                if (!IsAllMyPlayerDie())
                {
                    changePosition.OnPlayerDead(_ai);
                }
            }
        }
    }

    /// <summary>
    /// When this character dealt the killing blow (the dead role's _hitterObject is its root) and
    /// is active, FindNewGlobalTarget restarts.
    /// </summary>
    void RoleDie(GameObject target)
    {
        AI ai = LevelManager.instance.FindTargetAIByObject(target);
        if (ai)
        {
            GameObject giveGold = ai._hitterObject;
            if (_ai && giveGold == _ai.GetRootGameObject() && _ai.GetRootGameObject().activeInHierarchy)
            {
                StopCoroutine("FindNewGlobalTarget");
                StartCoroutine("FindNewGlobalTarget");
            }
        }

    }

    /// <summary>
    /// For up to 0.2 s of game time it copies the global target into this character each frame, and
    /// stops as soon as a global target exists.
    /// </summary>
    IEnumerator FindNewGlobalTarget()
    {
        float beginTime = Time.time;
        while (Time.time - beginTime < 0.2f)
        {
            if (LevelManager.instance.globalTargetObject == null)
            {
                GameObject target = _ai.FindClosestTarget(12, string.Empty);
                SetTargetObject();
            }
            else
            {
                SetTargetObject();
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Coroutines cannot start on an inactive object, so the active check comes first; stopping
    /// before starting keeps only one SkillGoto running.
    /// </summary>
    void ClickSkillToTransferDoor()
    {
        if (gameObject.activeInHierarchy)
        {
            StopCoroutine("SkillGoto");
            StartCoroutine("SkillGoto");
        }
    }

    /// <summary>
    /// Sends the leader toward the transport door through targetPosition and AS_MasterGoto, waits
    /// while every monster is dead, and attacks the closest target once any monster appears.
    /// </summary>
    IEnumerator SkillGoto()
    {
        if (LevelManager.instance.TransportDoor == null)
        {
            yield break;
        }
        if (_ai == null)
        {
            yield break;
        }
        this.targetPosition = LevelManager.instance.TransportDoor.transform.position;
        if (this.IsPositionOne() && LevelManager.instance.TransportDoor && !(fsm.currentState is AS_MasterGoto))
        {
            fsm.GotoState(typeof(AS_MasterGoto));
        }

        while (LevelManager.instance.IsAllMonsterDead())
        {
            yield return null;
        }
        _ai._targetObject = _ai.FindClosestTarget(0f, string.Empty);
        fsm.GotoState(typeof(AS_MasterAttack));
    }

    void UseSkillSuccess(AI ai)
    {
        if (ai == _ai)
        {
            nextSkillIndex = -1;
        }
    }

    /// <summary>
    /// If this character becomes the new model while walking as leader, the walk order is dropped
    /// in favour of AS_MasterAttack.
    /// </summary>
    void OnChangeModel(AI newAI, AI oldAI)
    {
        if (newAI == _ai && gameObject.activeInHierarchy && IsPositionOne() && fsm.currentState != null && fsm.currentState is AS_MasterGoto)
        {
            fsm.GotoState(typeof(AS_MasterAttack));
        }
    }

    /// <summary>
    /// Non-leaders switch to AS_SecondFollow, while the leader ignores the event.
    /// </summary>
    void FollowOnePlayer()
    {
        if (IsPositionOne())
        {
            return;
        }
        fsm.GotoState(typeof(AS_SecondFollow));
    }
}
