/*
 * Common state component. Awake disables it until it is entered, and assigning fsm copies the
 * FSM's AI, nav agent and animation references for subclasses to use. Init restarts the agent by
 * toggling it off and on.
 */
using UnityEngine;

public class AIStateBase : MonoBehaviour
{
	protected AI _ai;
	protected NavMeshAgent _navAgent;
	protected AnimationController _aniCtrl;

	[HideInInspector]
	private AIFSM _fsm;
	public AIFSM fsm {
		get
		{
			return _fsm;
		}
		set
		{
			_fsm = value;
			_ai = value._ai;
			_navAgent = value._navAgent;
			_aniCtrl = value._aniCtrl;
		}
	}

	protected float beginTime;
	public float BeginTime {
		get
		{
			return beginTime;
		}
	}

	[HideInInspector]
	public bool isStateFinish = false;

	public virtual void Init()
	{
		_navAgent.enabled = false;
		_navAgent.enabled = true;
	}

	void Awake()
	{
		this.enabled = false;
		BaseAwake();
	}

	protected virtual void BaseAwake() {}

	void OnDisable()
	{
	}

	protected virtual void Execute() {}
	protected virtual void Enter() {}
	protected virtual void Exit() {}

	public virtual bool GlobalExecute() {return false;}
}
