/*
 * Evaluates one configured transition test against an FSM's AI, using value as the threshold for
 * the chosen type. Distances are compared squared to skip the square root, HP as a fraction of
 * MaxHp, and time against the current state's BeginTime. Any case that does not match returns
 * false.
 */
using UnityEngine;
using System;

[Serializable]
public class StateCondition
{
	public AIConditionType type; 
	public float value;
	public GameObject valueObj;

	public bool IsReachCondition(AIFSM fsm)
	{
		AI _ai = fsm._ai;
		switch(type)
		{
		case AIConditionType.IsDistanceGreaterThan:
			if(_ai != null 
			   && _ai._targetObject != null 
			   && Vector3.SqrMagnitude(_ai._targetObject.transform.position - _ai.GetPosition()) > value * value)
			{
				return true;
			}
			break;
		case AIConditionType.IsDistanceLessThan:
			if(_ai != null 
			   && _ai._targetObject != null 
			   && Vector3.SqrMagnitude(_ai._targetObject.transform.position - _ai.GetPosition()) < value * value)
			{
				return true;
			}
			break;
				
		// value is a ratio, not hit points: hp 250 of MaxHp 1000 gives 0.25, which passes
		// IsHpLessThan with value 0.3.
		case AIConditionType.IsHpGreaterThan:
			if(_ai != null && _ai.status.hp / (float)_ai.MaxHp > value)
			{
				return true;
			}
			break;
		case AIConditionType.IsHpLessThan:
			if(_ai != null && _ai.status.hp / (float)_ai.MaxHp < value)
			{
				return true;
			}
			break;
				
		case AIConditionType.IsTimeGreaterThan:
			if(fsm.currentState != null && Time.time - fsm.currentState.BeginTime > value)
			{
				return true;
			}
			break;
		// Uses valueObj as the destination, so that field must be set for this type; value is the
		// arrival radius.
		case AIConditionType.IsReachDestination:
			if(_ai != null && Vector3.SqrMagnitude(_ai.GetPosition() - valueObj.transform.position)< value * value)
			{
				return true;
			}
			break;
		case AIConditionType.IsStateFinish:
			if(fsm.currentState != null && fsm.currentState.isStateFinish)
			{
				return true;
			}
			break;
		// IsEnemy holds for any non-player AI, and IsFriend for a player one.
		case AIConditionType.IsEnemy:
			if (fsm._ai)
			{
				if (!fsm._ai.IsPlayer())
				{
					return true;
				}
			}
			break;
		case AIConditionType.IsFriend:
			if (fsm._ai)
			{
				if (fsm._ai.IsPlayer())
				{
					return true;
				}
			}
			break;

		case AIConditionType.IsNoTarget:
			if (fsm._ai && fsm._ai._targetObject == null)
			{
				return true;
			}
			break;
		}
		return false;
	}
}
