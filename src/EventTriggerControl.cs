/*
 * Starts level events from EventTrigger entries. Unit deaths and skill plays arrive through
 * Messenger broadcasts, while reach and low-HP triggers are polled every frame. A trigger that
 * fires is marked unavailable before its events start, so each trigger runs only once. Its main
 * event starts first, then each extra entry in order.
 */
using UnityEngine;

public class EventTriggerControl : MonoBehaviour {

	public EventTrigger[] triggers;

	void Awake()
	{
		Messenger<GameObject>.AddListener("RoleDie", RoleDie);
		Messenger<AI, int>.AddListener("RolePlaySkillEvent", RolePlaySkillEvent);
	}

	void OnDestroy()
	{
		Messenger<GameObject>.RemoveListener("RoleDie", RoleDie);
		Messenger<AI, int>.RemoveListener("RolePlaySkillEvent", RolePlaySkillEvent);
	}

	void Update()
	{
		CheckPerFrame();
	}

	/// <summary>
	/// Matches on the caster's root object name and on the animation name of the skill that was
	/// played.
	/// </summary>
	void RolePlaySkillEvent(AI ai, int skillIndex)
	{
		foreach (EventTrigger trigger in triggers)
		{
			if (trigger.isAvaliable && trigger.isRolePlaySkill && trigger.IsBeTrigger_rolePlaySkill(ai.GetRootGameObject().name, ai._skillManager.skillList[skillIndex].aniName))
			{
				BeginEvent(trigger);
			}
		}
	}

	void RoleDie(GameObject target)
	{
		foreach (EventTrigger trigger in triggers)
		{
			if (trigger.isAvaliable)
			{
				if (trigger.isKillRoles && trigger.IsBeTrigger_isKillRoles(target.name))
				{
					BeginEvent(trigger);
				}
				if (trigger.isKillOneRole && trigger.IsBeTrigger_isKillOneRole(target))
				{
					BeginEvent(trigger);
				}
			}
		}
	}

	void CheckPerFrame()
	{
		foreach (EventTrigger trigger in triggers)
		{
			if (trigger.isAvaliable)
			{
				if (trigger.isReach && trigger.IsBeTrigger_isReach())
				{
					BeginEvent(trigger);
				}
				if (trigger.isHpLess && trigger.IsBeTrigger_isHpLess())
				{
					BeginEvent(trigger);
				}
			}
		}
	}

	void BeginEvent(EventTrigger trigger)
	{
		trigger.isAvaliable = false;
		BeginEventInner(trigger.eventBase, trigger.eventName);
		if (trigger.events != null)
		{
			for (int i = 0; i < trigger.events.Length; i++)
			{
				EventBaseItem item = trigger.events[i];
				BeginEventInner(item.otherEventBase, item.otherEventName);
			}
		}
	}

	/// <summary>
	/// A null or empty event name selects the parameterless BeginEvent.
	/// </summary>
	void BeginEventInner(EventBase eventBase, string eventName)
	{
		if (string.IsNullOrEmpty(eventName))
		{
			eventBase.BeginEvent();
		}
		else
		{
			eventBase.BeginEvent(eventName);
		}
	}
}
