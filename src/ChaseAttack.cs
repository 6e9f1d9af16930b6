/*
 * Runs each frame to make an AI chase its target and attack it. While the target is outside the
 * next skill's range, the nav agent runs toward it. Once in range, the agent stops, uses the
 * chosen skill and rolls which skill comes next. When atkBack is set and skill 0 is next, a target
 * closer than 30% of that range makes the AI run 10 units straight away for half a second, at most
 * once every 4 seconds. OnEnable caches the nav acceleration that the chase branch restores.
 */
using UnityEngine;

public class ChaseAttack : State
{
  int[] skillUseRate_;
  int nextSkill_ = 0;
  private float accel;

  private float beforeAttackTime = 0.5f; //보이는 속략보다 조금 느려서 조금 앞당김
  /// <summary>
  /// Starting at float.MinValue makes the first cooldown check pass and the half-second window
  /// check fail, so no back-step runs at the start.
  /// </summary>
  private float beginBeforeAttackTime = float.MinValue;
  private float beforeAttackCd = 4f;
  private float nearDistancePercent = 0.3f;
  private Vector3 DestinePosition = Vector3.zero;
  
  void OnEnable()
  {
    _aniCtrl.PlayIdle();
    skillUseRate_ = _ai.data.skillUseRate;
    accel = _navAgent.acceleration;
  }

  void OnDisable()
  {
  }
  
  void Update()
  {
    if (!_ai.IsMovable())
      return;

    if (!_ai.IsON)
      return;
    
    // Proceeds only when both IsFear and IsNullTarget are true.
    if (!_ai.IsFear || !_ai.IsNullTarget)
      return;
    if (null == _ai._targetObject)
      return;
    if(_ai._skillManager.IsUsingSkill())
      return;

    if (_ai.CheckTargetDistance(_ai._skillManager.GetSkillRange(nextSkill_), _ai._targetObject))
    {
      //공격자세
      _ai.StopNavMeshAgent();
      if (!_ai._skillManager.IsUseable(nextSkill_))
      {
        nextSkill_ = 0;
      }
      if(_ai.data.atkBack)
      {
        if(Time.time - beginBeforeAttackTime > beforeAttackCd && nextSkill_ == 0)
        { // 지속궁은 하지 않는다. ㅠㅠ
          float skillRagne = _ai._skillManager.GetSkillRange(nextSkill_);
          float outRange = skillRagne * nearDistancePercent;
          if(Vector3.SqrMagnitude(_ai.GetPosition() - _ai._targetObject.transform.position) < outRange * outRange)
          {
            Vector3 distance = _ai._targetObject.transform.position - _ai.GetPosition();
            Vector3 destine = _ai.GetPosition() - distance.normalized * 10f;

            DestinePosition = destine;
            beginBeforeAttackTime = Time.time;
            _navAgent.speed = _ai.data.spe;
            _navAgent.updatePosition = true;
            _navAgent.updateRotation = true;
          }
        }
        if(Time.time - beginBeforeAttackTime < beforeAttackTime)
        {
          _navAgent.updatePosition = true;
          _navAgent.updateRotation = true;
          _navAgent.SetDestination(DestinePosition);
          _ai._aniCtrl.PlayRun();
          return ;
        }
      }

      _ai.UseSkill(nextSkill_);
      nextSkill_ = 0;
      if(!_ai.IsSilence && skillUseRate_.Length >= 2)
      {
        for (int i=0 ; i<_ai._skillManager.skillList.Length ; i++)
        {
          // Random.Range(1, 101) yields 1 to 100, so a rate of 30 passes 30% of the time. Every
          // skill is rolled and the last pass wins: with rates 0, 50, 20, skill 2 replaces skill 1
          // whenever both pass. skillUseRate_ needs at least as many entries as skillList.
          if (UnityEngine.Random.Range(1, 101) <= skillUseRate_[i])
          {
            nextSkill_ = i;
          }
        }
      }
    }
    else
    {
      //이동
      if (!_ai.IsHitState())
      {
        if (!_aniCtrl.IsPlaying("run"))
        {
          _aniCtrl.PlayRun();
        }
        
        _navAgent.speed = _ai.data.dashSpeed + _ai.data.addSpeed;
        _navAgent.acceleration = accel;
        _navAgent.SetDestination(_ai._targetObject.transform.position);
      }
    }
  }
}
