/*
 * Drives one AI unit's behaviour each frame. Update first checks level and life state, then lets
 * the first global state that fires take over; otherwise it picks a state through nextStates and
 * runs it. States are child AIStateBase components gathered by Init. GotoState exits the old state
 * and enters the new one, and each AIState can switch further through fsm. AS_Attack calls
 * AIAttack, which, like PVPAttack and GuildPvpAttack, steers the nav agent toward the target,
 * steps back when too close and fires skills. All three share nextSkill_ and the back-step timing
 * fields across calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIFSM : State
{
	/// <summary>
	/// Holds only the AIState children found by Init, and GotoState(Type) searches this list. Init
	/// appends without clearing it, so calling Init twice would list each state twice.
	/// </summary>
	public List<AIState> allStates = new List<AIState>();

	private AIState _currentState;
	public AIState currentState {
		get {
			return _currentState;
		}
		set {
			_currentState = value;
		}
	}

	/// <summary>
	/// Entry transitions, tried in array order while no state is current; the first pair whose
	/// conditions all hold wins.
	/// </summary>
	public StateConditionPair[] nextStates;
	/// <summary>
	/// Checked every frame before the current state runs. The first entry whose GlobalExecute
	/// returns true takes over, and null entries are skipped.
	/// </summary>
	public AIStateBase[] globalStates;

	/// <summary>
	/// Index into _ai._skillManager.skillList for the next attack. AIAttack keeps it between calls
	/// so the rotation continues, while PVPAttack overwrites it on every call.
	/// </summary>
	int nextSkill_ = 0;

	/// <summary>
	/// Back-step timing. beforeAttackTime is how long the retreat run lasts and
	/// beginBeforeAttackTime is when it started. A new back-step can start only once beforeAttackCd
	/// seconds have passed and only when the target is nearer than nearDistancePercent of the skill
	/// range. The -MaxValue start value makes the first cooldown check pass.
	/// </summary>
	float beforeAttackTime = 0.25f;
	float beginBeforeAttackTime = -float.MaxValue;
	float beforeAttackCd = 4f;
	float nearDistancePercent = 0.3f;
	/// <summary>
	/// Retreat point chosen by the back-step; the unit runs to it while the back-step window is
	/// open.
	/// </summary>
	Vector3 DestinePosition = Vector3.zero;

	protected static int dashCount = 0;
    public static int idleCount = 0;
	protected static int runCount = 0;

	/// <summary>
	/// Last skill index sent to the server by PVPAttack; -1 means nothing has been sent yet.
	/// </summary>
	protected int lastSkillIndex = -1;

	/// <summary>
	/// The order of the guards matters. The awake effect or a fight that has not started stops
	/// everything. A playing movie only clears the target markers for an Appear unit and then
	/// carries on. Fade-out, the born animation, death and the IsON switch all end the frame before
	/// any state runs. A unit that dies during its born animation still switches to die.
	/// </summary>
	void Update()
	{
		if (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
		{
			return;
		}
		if (MonoSingleton<LevelManager>.instance.FightStart == false)
		{
			return;
		}
        if (MonoSingleton<LevelManager>.instance.isPlayMovie)
        {
            if (_aniCtrl.PositionCode == PositionCodeType.Appear)
            {
                MonoSingleton<LevelManager>.instance.SetMoveTarget(null, false);
                MonoSingleton<LevelManager>.instance.ShowBottomTarget(null);
            }
        }
        if (_ai != null && _ai.IsFadeDie())
        {
            return;
        }
        if (_ai != null && _ai._aniCtrl.IsPlaying("born"))
        {
            if (_ai.IsDead())
            {
                _aniCtrl.Play("die", false, true);
            }
            return;
        }
        if (_ai != null && _ai.IsDead())
        {
            _aniCtrl.Play("die", false, true);
            return;
        }
        if (_ai != null && _ai.IsON == false)
        {
            this.Idle();
            return;
        }
		if (_ai._aniCtrl.IsPlaying("exit"))
		{
			return;
		}
		AIStateBase executeState = null;
		// When a global state fires, the current state is dropped without BaseExit unless the
		// firing state is AS_InterruptByBuff. The next frame then picks a new state through
		// nextStates.
		if (ExecuteGlobalState(out executeState))
		{
			if(executeState is AS_InterruptByBuff){}
			else
				currentState = null;
			return;
		}


		// With no current state the entry transitions choose one; if none matches, nothing runs
		// this frame.
		if (currentState == null)
		{
			IsGotoNextState();
		}
        // Uses Unity's object bool check, which is false for a null or destroyed state.
        if (currentState)
        {
            currentState.BaseExecute();
        }
	}

    /// <summary>
    /// Exits the old state before entering the new one. It sets fsm before BaseEnter so the state
    /// already has the AI, agent and animation references. Passing the current state again
    /// re-enters it and restarts its BeginTime. Passing null leaves the FSM with no state.
    /// </summary>
    public void GotoState(AIState state)
    {
        if (currentState != null)
        {
            currentState.BaseExit();
        }
        if (state == null)
        {
            currentState = null;
            return;
        }
        currentState = state;
        currentState.fsm = this;
        currentState.BaseEnter();
    }

	/// <summary>
	/// Compares the exact runtime type, so subclasses do not match, and enters the first match in
	/// allStates. Does nothing if no state matches.
	/// </summary>
	public void GotoState(System.Type type)
	{
		foreach (AIState state in allStates)
		{
			if (state.GetType() == type)
			{
				GotoState(state);
				break;
			}
		}
	}

    /// <summary>
    /// Leaves the FSM with no state, so the next Update chooses one again through nextStates.
    /// </summary>
    public void ClearCurrentState()
    {
        if (currentState != null)
        {
            currentState.BaseExit();
        }
        currentState = null;
    }

	/// <summary>
	/// States before the firing one are disabled. States after it keep their enabled flag, because
	/// the loop returns early.
	/// </summary>
	bool ExecuteGlobalState(out AIStateBase executeState)
	{
		foreach (AIStateBase state in globalStates)
		{
			if (state == null)
			{
				continue;
			}
            state.fsm = this;
			if (state.GlobalExecute())
			{
				state.enabled = true;
				executeState = state;
				return true;
			}
			else
			{
				state.enabled = false;
			}
		}
		executeState = null;
		return false;
	}

	/// <summary>
	/// Array order is priority. Returns false when no pair fires, leaving currentState unchanged.
	/// </summary>
	public bool IsGotoNextState()
	{
		foreach (StateConditionPair pair in nextStates)
		{
			if (pair.IsReachCondition(this))
			{
				GotoState(pair.state);
                return true;
			}
		}
        return false;
	}

	/// <summary>
	/// fsm must be assigned before each state's Init, because Init uses the references that the fsm
	/// setter copies. Any AS_Patrol child switches the AI on. Global states are initialised but not
	/// added to allStates.
	/// </summary>
	public override void Init()
	{
		base.Init();
		AIStateBase[] curStates = GetComponentsInChildren<AIStateBase>();
		foreach (AIStateBase state in curStates)
		{
            state.fsm = this;
			state.Init();
			if (state is AS_Patrol)
			{
				_ai.IsON = true;
			}
            if (state is AIState)
            {
                allStates.Add(state as AIState);
            }
		}
		InitAnimation();
	}

	/// <summary>
	/// Stops a running unit when the game is over or when the target equals its own position.
	/// Otherwise it needs an active, enabled agent, and it sets the speed to data.spe, dropping any
	/// addSpeed applied in InitAnimation.
	/// </summary>
	public void RunToPosition(Vector3 position)
	{
        
		if (MonoSingleton<LevelManager>.instance.IsGameOvers
			&& _aniCtrl.IsPlaying("run"))
		{
			Idle();
			return;
		}

		if(position == _ai.GetPosition() && _aniCtrl.IsPlaying("run"))
		{
			Idle();
			return;
		}

		if (_navAgent.gameObject.activeInHierarchy && _navAgent.enabled)
		{
			_navAgent.SetDestination(position);
			_navAgent.updatePosition = _navAgent.updateRotation = true;
			_aniCtrl.PlayRun();
			_navAgent.speed = _ai.data.spe;
		}
        
	}

    /// <summary>
    /// Works like RunToPosition but plays the dash animation at dashSpeed plus spe; for example,
    /// spe 3 and dashSpeed 5 give speed 8. Skipped entirely while the awake effect plays.
    /// </summary>
    public void DashToPosition(Vector3 position)
    {
        if (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
        {
            return;
        }
        if (_navAgent.gameObject.activeInHierarchy && _navAgent.enabled)
        {
            _navAgent.SetDestination(position);
            _navAgent.updatePosition = _navAgent.updateRotation = true;
            _aniCtrl.PlayDash();
            _navAgent.speed = _ai.data.dashSpeed + _ai.data.spe;
        }
    }

	/// <summary>
	/// Setting the destination to the unit's own position halts the agent without disabling it.
	/// </summary>
	public void Idle()
	{
		if (_navAgent.gameObject.activeInHierarchy && _navAgent.enabled)
		{
			_navAgent.SetDestination(_ai.GetPosition());

			_aniCtrl.PlayIdle();
		}
	}

	void InitAnimation()
	{
		_ai.StopNavMeshAgent();
		_navAgent.speed = _ai.data.spe + _ai.data.addSpeed;

		// The coroutine is started by name, so renaming WaitForBornAnim would break this call.
		StartCoroutine("WaitForBornAnim");
	}

	/// <summary>
	/// Polls once per frame until the born animation ends or the controller is gone, then plays
	/// idle.
	/// </summary>
	IEnumerator WaitForBornAnim()
	{
		while(_ai._aniCtrl && _ai._aniCtrl.IsPlaying("born"))
		{
			yield return null;
		}
		
		PlayDefaultAni();
	}

	void PlayDefaultAni()
	{
		_aniCtrl.PlayIdle();

	}

	/// <summary>
	/// Compares squared lengths to avoid a square root. With fDistance 3 the limit is 9, so an
	/// offset of (2,0,2), with squared length 8, counts as in range. Returns false when there is no
	/// target.
	/// </summary>
	public bool CheckTargetDistance(float fDistance)
	{
		if(_ai._targetObject != null)
		{
			Vector3 distanceV3 = _ai.GetRootGameObject().transform.position - _ai._targetObject.transform.position;
			if(distanceV3.sqrMagnitude <= fDistance * fDistance)
				return true;
		}
		
		return false;
	}

	public void PlayAppointAnimation(string animationName)
	{
		if(_aniCtrl.IsExist(animationName) && !_aniCtrl.IsPlaying(animationName))
		{
			_aniCtrl.Play(animationName, false, true);
		}
	}

	/// <summary>
	/// Spawns the effect at the root object, then moves it to the AI transform raised by the agent
	/// height times the animation model's y scale. Center uses half of that height, Top the full
	/// height, and any other value none. With height 2 and scale 1.5, Center is 1.5 up and Top is 3
	/// up. A DestroyDropEffect already on the spawned object is reused instead of adding a second
	/// one.
	/// </summary>
	public void CreateFollowEffect(GameObject effectGo
		, EffectBaseY effectBaseY
		, float effectHoldOnTime)
	{
		GameObject effectObj = Spawner.Spawn(effectGo, _ai.GetRootGameObject().transform.position, _ai.GetRootGameObject().transform.rotation);
		float effectY = 0;
		if(effectBaseY == EffectBaseY.Center)
		{
			effectY = _ai._navAgent.height * _ai._aniCtrl.transform.localScale.y / 2;
		}
		if(effectBaseY == EffectBaseY.Top)
		{
			effectY = _ai._navAgent.height * _ai._aniCtrl.transform.localScale.y;
		}
		effectObj.transform.position = _ai.transform.position + new Vector3(0, effectY, 0);
		effectObj.transform.localScale = Vector3.one * _ai.data.scale * 1;
		DestroyDropEffect ddeTmp = effectObj.GetComponent<DestroyDropEffect>();
		if(ddeTmp == null)
		{
			ddeTmp = effectObj.AddComponent<DestroyDropEffect>();
		}
		ddeTmp.TargetAI = _ai;
		ddeTmp.TempTime = effectHoldOnTime;
	}

	/// <summary>
	/// Same squared-distance test as the other overload, but against a fixed point, so no target is
	/// needed.
	/// </summary>
	public bool CheckTargetDistance(Vector3 targetPosition, float fDistance)
	{
		Vector3 distanceV3 = _ai.GetRootGameObject().transform.position - targetPosition;
		if(distanceV3.sqrMagnitude <= fDistance * fDistance)
			return true;
		return false;
	}

	/// <summary>
	/// Message handler that ignores broadcasts meant for other units. It also sets the chosen
	/// skill's isAuto flag.
	/// </summary>
	void SetNextSkill(AI sAI, int nextSkill)
	{
		if (sAI != null && sAI == _ai)
		{
			nextSkill_ = nextSkill;
			_ai._skillManager.skillList[nextSkill_].isAuto = true;
		}
	}
	/// <summary>
	/// Sets only the index; unlike the message handler, it leaves isAuto untouched.
	/// </summary>
	public void SetNextSkill(int nextSkill)
	{
		nextSkill_ = nextSkill;
	}

	/// <summary>
	/// Paired with the RemoveListener in OnDestroy, so a destroyed FSM stops receiving the
	/// broadcast.
	/// </summary>
	void Awake()
	{
		Messenger<AI, int>.AddListener("SummonGoContributionReleaseSkill", SetNextSkill);
	}

	void OnDestroy()
	{
		Messenger<AI, int>.RemoveListener("SummonGoContributionReleaseSkill", SetNextSkill);
	}

	/// <summary>
	/// Called each frame by AS_Attack. Does nothing without a target or while a skill is in use,
	/// and returns when the unit is both silenced and disarmed. Silence forces skill 0, and disarm
	/// moves off skill 0 to 1, so a unit that is only disarmed never uses skill 0 here.
	/// </summary>
	public void AIAttack()
	{
		if (_ai._targetObject != null)
		{
			if (_ai._skillManager.IsUsingSkill())
				return;

			// add silence
			if (_ai.IsSilence && _ai.IsDisarm)
			{
				return;
			}
			if (_ai.IsSilence)
			{
				nextSkill_ = 0;
			}
			if (_ai.IsDisarm && nextSkill_ == 0)
			{
				nextSkill_++;
			}
			// attack first
			if (_ai.CheckTargetDistance(_ai._skillManager.GetSkillRange(nextSkill_), _ai._targetObject))
			{
				// The target is in range of the selected skill: stop moving, then either step back
				// or try the skill.
				_ai.StopNavMeshAgent();

				if (_ai.data.atkBack)
				{
					// A back-step starts only for skill 0, at most once per beforeAttackCd (4 s),
					// and only when the target is nearer than 30% of that skill's range; for a
					// range of 5, that means under 1.5 units.
					if (Time.time - beginBeforeAttackTime > beforeAttackCd && nextSkill_ == 0)
					{
						float skillRange = _ai._skillManager.GetSkillRange(nextSkill_);
						float nearDistance = skillRange * nearDistancePercent;
						if (Vector3.SqrMagnitude(_ai.GetPosition() - _ai._targetObject.transform.position) < nearDistance * nearDistance)
						{
							// Aims 10 units straight away from the target and snaps that point to
							// the navmesh within 10 units. Without a navmesh hit, or with zero
							// agent speed, the unit stays put and the window is zero.
							Vector3 v = _ai._targetObject.transform.position - _ai.GetPosition();
							Vector3 targetPosition = _ai.GetPosition() - v.normalized * 10f;
							NavMeshHit hit;
							if (NavMesh.SamplePosition(targetPosition, out hit, 10f, 1))
							{
								DestinePosition = hit.position;
								if (_navAgent.speed > 0)
								{
									float distance = Vector3.Distance(_ai.GetPosition(), DestinePosition);
									if (distance < 2f)
									{
										distance = 0;
										DestinePosition = _ai.GetPosition();
									}
									// Run time is the distance divided by twice the current speed,
									// so 8 units at speed 4 give 1 s. Moves under 2 units are
									// dropped to zero.
									beforeAttackTime = distance / (_navAgent.speed * 2f);
								}
								else
								{
									DestinePosition = _ai.GetPosition();
									beforeAttackTime = 0;
								}
							}
							else
							{
								DestinePosition = _ai.GetPosition();
								beforeAttackTime = 0;
							}
							// The speed is reset after beforeAttackTime has already been computed
							// from the old speed.
							beginBeforeAttackTime = Time.time;
							_navAgent.speed = _ai.data.spe;
							_navAgent.updatePosition = true;
							_navAgent.updateRotation = true;
						}
					}
					// While the window is open, the unit keeps running to DestinePosition and uses
					// no skill on this call.
					if (Time.time - beginBeforeAttackTime < beforeAttackTime)
					{
						RunToPosition(DestinePosition);
						return;
					}
				}
					
				// An unusable or non-auto skill costs one call: the index moves on and the method
				// returns, so the next call tries the next skill.
				if (_ai._skillManager.IsUseable(nextSkill_) == false
					|| _ai._skillManager.IsAutoSkill(nextSkill_) == false)
				{
					nextSkill_++;
					if (nextSkill_ > _ai._skillManager.skillList.Length - 1)
					{
						nextSkill_ = 0;
					}
					else
					{
						// not normal attack
						for (int i = 0;i<_ai._skillManager.skillList.Length; i++)
						{
							// Entries whose skillIndex is 10 are stepped over, and running off the
							// end wraps to 0. With four skills where entries 2 and 3 are both 10,
							// a start at index 2 ends at 0.
							if (nextSkill_ > _ai._skillManager.skillList.Length - 1)
							{
								nextSkill_ = 0;
								break;
							}
							
							if (_ai._skillManager.skillList[nextSkill_].skillIndex == 10)
							{
								nextSkill_++;
							}
							else
							{
								break;
							}
							
						}
						if (nextSkill_ > _ai._skillManager.skillList.Length - 1)
						{
							nextSkill_ = 0;
						}
					}
					return;
				}
				
				// The skill fires only if the heal, invincible and shield checks all pass. If the
				// target is still being looked for after firing, the index is kept for the next
				// call.
				if (_ai._skillManager.IsCanAutoHeal(nextSkill_)
				    && _ai._skillManager.IsCanAutoInvincible(nextSkill_)
					&& _ai._skillManager.IsCanAutoShield(nextSkill_))
				{
					_ai.UseSkill(nextSkill_);
					if (_ai.targetIsFinding)
					{
						return;
					}
				}
				
				// next skill
				nextSkill_++;
				// The rotation advances after every attempt that gets this far, whether or not the
				// skill fired, using the same skip and wrap rule as above.
				if (nextSkill_ > _ai._skillManager.skillList.Length - 1)
				{
					nextSkill_ = 0;
				}
				else
				{
					// not normal attack
					for (int i = 0;i<_ai._skillManager.skillList.Length; i++)
					{
						if (nextSkill_ > _ai._skillManager.skillList.Length - 1)
						{
							nextSkill_ = 0;
							break;
						}

						if (_ai._skillManager.skillList[nextSkill_].skillIndex == 10)
						{
							nextSkill_++;
						}
						else
						{
							break;
						}
						
					}
					if (nextSkill_ > _ai._skillManager.skillList.Length - 1)
					{
						nextSkill_ = 0;
					}
				}
			}
			else
			{
				// Out of range and not being hit: dash when within dashRange, otherwise run toward
				// the target.
				if (_ai.IsHitState() == false)
                {
                    //Dash
                    if (Vector3.SqrMagnitude(_ai.GetPosition() - _ai._targetObject.transform.position)
                        <= _ai.data.dashRange * _ai.data.dashRange)
                    {
                        if (_ai._skillManager.IsUsingSkill() == false)
                        {
                            DashToPosition(_ai._targetObject.transform.position);
                        }
                    }
                    else
                    {
                        if (_ai._skillManager.IsUsingSkill() == false)
                        {
                            RunToPosition(_ai._targetObject.transform.position);
                        }
                    }
				}
			}
		}
	}
	/// <summary>
	/// Tries skills in the order 1, 2, 3, 0 and returns the first that is auto, usable and passes
	/// the heal, invincible and shield checks. For a player outside the listed PvP-style game
	/// types, candidate 2 is replaced by 0 while the awake effect or a movie plays. A winning entry
	/// whose skillIndex is 10 yields 0, and 0 is also the fallback.
	/// </summary>
	int GetPvpSkillIndex()
	{
		int[] checkIndexs = {1,2,3,0};
		for (int i = 0; i < checkIndexs.Length; i++)
		{
			int k = checkIndexs[i];
			if (_ai.IsPlayer() && MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect()				
			    && k == 2
			    && MonoSingleton<GameControl>.instance.gameType != GameType.PVP
			    && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss
			    && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp
			    && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp
			    && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob
			    )
			{
				k = 0;
			}

			if (_ai.IsPlayer() && k == 2
			    && MonoSingleton<LevelManager>.instance.isPlayMovie
			    && MonoSingleton<GameControl>.instance.gameType != GameType.PVP
			    && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss
			    && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp
			    && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp
			    && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob
			    )
			{
				k = 0;
			}
			
			if (_ai._skillManager.IsAutoSkill(k)
				&& _ai._skillManager.IsUseable(k)
				&& _ai._skillManager.IsCanAutoHeal(k)
				&& _ai._skillManager.IsCanAutoInvincible(k)
				&& _ai._skillManager.IsCanAutoShield(k))
			{
				if (_ai._skillManager.skillList[k].skillIndex == 10)
				{
					k = 0;
				}
				return k;
			}
		}
		return 0;
	}
	/// <summary>
	/// Unlike AIAttack, the skill is chosen afresh from the priority list on each call instead of
	/// rotating, and silence and disarm then adjust that choice.
	/// </summary>
	public void PVPAttack()
	{
		if (_ai._targetObject != null)
		{
			if (_ai._skillManager.IsUsingSkill())
				return;
			nextSkill_ = GetPvpSkillIndex();

			if (_ai.IsSilence && _ai.IsDisarm)
			{
				return;
			}
			if (_ai.IsSilence)
			{
				nextSkill_ = 0;
			}
			if (_ai.IsDisarm && nextSkill_ == 0)
			{
				nextSkill_++;
			}
			// lastSkillIndex changes only when the message is actually sent, so a change made
			// while sending is off is still reported once sending turns on.
			if (lastSkillIndex != nextSkill_)
			{
				if (GameCenter.instance != null && GameCenter.instance.needSendAction)
				{
					GameCenter.serverGameMng.Server_S2C_Move(_ai.GetRootGameObject().name, nextSkill_);
					lastSkillIndex = nextSkill_;
				}
			}
			// attack first
			if (_ai.CheckTargetDistance(_ai._skillManager.GetSkillRange(nextSkill_), _ai._targetObject))
			{
				_ai.StopNavMeshAgent();

				if (_ai.data.atkBack)
				{
					if (Time.time - beginBeforeAttackTime > beforeAttackCd && nextSkill_ == 0)
					{
						float skillRange = _ai._skillManager.GetSkillRange(nextSkill_);
						float nearDistance = skillRange * nearDistancePercent;
						if (Vector3.SqrMagnitude(_ai.GetPosition() - _ai._targetObject.transform.position) < nearDistance * nearDistance)
						{
							Vector3 v = _ai._targetObject.transform.position - _ai.GetPosition();
							Vector3 targetPosition = _ai.GetPosition() - v.normalized * 10f;
							NavMeshHit hit;
							if (NavMesh.SamplePosition(targetPosition, out hit, 10f, 1))
							{
								DestinePosition = hit.position;
								if (_navAgent.speed > 0)
								{
									float distance = Vector3.Distance(_ai.GetPosition(), DestinePosition);
									if (distance < 2f)
									{
										distance = 0;
										DestinePosition = _ai.GetPosition();
									}
									beforeAttackTime = distance / (_navAgent.speed * 2f);
								}
								else
								{
									DestinePosition = _ai.GetPosition();
									beforeAttackTime = 0;
								}
							}
							else
							{
								DestinePosition = _ai.GetPosition();
								beforeAttackTime = 0;
							}
							beginBeforeAttackTime = Time.time;
							_navAgent.speed = _ai.data.spe;
							_navAgent.updatePosition = true;
							_navAgent.updateRotation = true;
						}
					}
					if (Time.time - beginBeforeAttackTime < beforeAttackTime)
					{
						RunToPosition(DestinePosition);
						return;
					}
				}
				
				// attack
				if (!_ai.UseSkill(nextSkill_))
				{
					// If UseSkill fails while the run animation is playing, Idle stops the unit
					// from running in place.
					if (_aniCtrl.IsPlaying("run"))
					{
						Idle();
					}
				}
			}
			else
			{
				if (_ai.IsHitState() == false)
                {
                    //Dash
                    if (Vector3.SqrMagnitude(_ai.GetPosition() - _ai._targetObject.transform.position)
                        <= _ai.data.dashRange * _ai.data.dashRange)
                    {
                        if (_ai._skillManager.IsUsingSkill() == false)
                        {
                            DashToPosition(_ai._targetObject.transform.position);
                        }
                    }
                    else
                    {
                        if (_ai._skillManager.IsUsingSkill() == false)
                        {
                            RunToPosition(_ai._targetObject.transform.position);
                        }
                    }
				}
			}
		}
	}
	/// <summary>
	/// Uses the caller's skill index as given, with no silence or disarm adjustment. The range
	/// check, back-step and approach follow AIAttack.
	/// </summary>
	public void GuildPvpAttack(int _skillIndex)
	{
		if (_ai._targetObject != null)
		{
			if (_ai._skillManager.IsUsingSkill())
				return;
			
			nextSkill_ = _skillIndex;
			// attack first
			if (_ai.CheckTargetDistance(_ai._skillManager.GetSkillRange(nextSkill_), _ai._targetObject))
			{
				_ai.StopNavMeshAgent();

				if (_ai.data.atkBack)
				{
					if (Time.time - beginBeforeAttackTime > beforeAttackCd && nextSkill_ == 0)
					{
						float skillRange = _ai._skillManager.GetSkillRange(nextSkill_);
						float nearDistance = skillRange * nearDistancePercent;
						if (Vector3.SqrMagnitude(_ai.GetPosition() - _ai._targetObject.transform.position) < nearDistance * nearDistance)
						{
							Vector3 v = _ai._targetObject.transform.position - _ai.GetPosition();
							Vector3 targetPosition = _ai.GetPosition() - v.normalized * 10f;
							NavMeshHit hit;
							if (NavMesh.SamplePosition(targetPosition, out hit, 10f, 1))
							{
								DestinePosition = hit.position;
								if (_navAgent.speed > 0)
								{
									float distance = Vector3.Distance(_ai.GetPosition(), DestinePosition);
									if (distance < 2f)
									{
										distance = 0;
										DestinePosition = _ai.GetPosition();
									}
									beforeAttackTime = distance / (_navAgent.speed * 2f);
								}
								else
								{
									DestinePosition = _ai.GetPosition();
									beforeAttackTime = 0;
								}
							}
							else
							{
								DestinePosition = _ai.GetPosition();
								beforeAttackTime = 0;
							}
							beginBeforeAttackTime = Time.time;
							_navAgent.speed = _ai.data.spe;
							_navAgent.updatePosition = true;
							_navAgent.updateRotation = true;
						}
					}
					if (Time.time - beginBeforeAttackTime < beforeAttackTime)
					{
						RunToPosition(DestinePosition);
						return;
					}
				}
			}
			else
			{
				if (_ai.IsHitState() == false)
                {
                    //Dash
                    if (Vector3.SqrMagnitude(_ai.GetPosition() - _ai._targetObject.transform.position)
                        <= _ai.data.dashRange * _ai.data.dashRange)
                    {
                        if (_ai._skillManager.IsUsingSkill() == false)
                        {
                            DashToPosition(_ai._targetObject.transform.position);
                        }
                    }
                    else
                    {
                        if (_ai._skillManager.IsUsingSkill() == false)
                        {
                            RunToPosition(_ai._targetObject.transform.position);
                        }
                    }
				}
			}
		}
	}
}
