/*
 * Pairs a target state with conditions that must all hold. The conditions are checked in order and
 * the check stops at the first failure. An empty conditions array never fires.
 */
using UnityEngine;
using System;

[Serializable]
public class StateConditionPair
{
	public string stateName;
	public AIState state;
	public StateCondition[] conditions;
	bool avaliable = true;

	public bool IsReachCondition(AIFSM fsm)
	{
		if (avaliable == false)
		{
			return false;
		}
		if (conditions.Length == 0)
		{
			return false;
		}
		foreach (StateCondition condition in conditions)
		{
			if (condition.IsReachCondition(fsm) == false)
			{
				return false;
			}
		}
		return true;
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
