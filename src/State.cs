using UnityEngine;

/// <summary>
/// Base of the AI's state components (the Targeted FSM, Hit, Die and the older single states). A
/// state sits on a child of the AI's object; Init caches the AI with its nav agent and animation
/// controller, and the AI turns exactly one state on at a time through enabled.
/// </summary>
public class State : MonoBehaviour
{
	[HideInInspector]
	public AI _ai;
	[HideInInspector]
	public NavMeshAgent _navAgent;
	[HideInInspector]
	public AnimationController _aniCtrl;

	/// <summary>
	/// A state made for an AI (a child of the AI's object, like Hit and Die) waits switched off
	/// until the AI's SetState turns it on; states with an Awake of their own keep theirs.
	/// </summary>
	void Awake()
	{
		if (transform.parent != null && transform.parent.GetComponent<AI>() != null)
		{
			enabled = false;
		}
	}

	/// <summary>
	/// The AI is found on this object or above it; its agent and controller are read from the AI,
	/// or from the AI's root when the AI has not bound them yet.
	/// </summary>
	public virtual void Init()
	{
		if (_ai == null)
		{
			_ai = GetComponentInParent<AI>();
		}
		if (_ai == null)
		{
			return;
		}
		_navAgent = _ai._navAgent;
		_aniCtrl = _ai._aniCtrl;
		GameObject root = _ai.transform.parent != null ? _ai.GetRootGameObject() : _ai.gameObject;
		if (_navAgent == null)
		{
			_navAgent = root.GetComponent<NavMeshAgent>();
		}
		if (_aniCtrl == null)
		{
			_aniCtrl = root.GetComponentInChildren<AnimationController>();
		}
	}

	/// <summary>
	/// A state that nobody initialised (one placed by hand, like a trap's) binds itself here.
	/// </summary>
	protected virtual void Start()
	{
		if (_ai == null)
		{
			Init();
		}
	}
}
