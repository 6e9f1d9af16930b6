using UnityEngine;

/// <summary>
/// Hit reaction state, added by name through AIData.hitScript. The AI enables it on every hit that
/// is not ignored: the unit stops, plays its hit clip (knock-back hits also push it away from the
/// hitter), and when the clip ends it goes back to the targeted state.
/// </summary>
public class Hit : State
{
	private string hitAniName;
	private float pushSpeed;
	private Vector3 pushDir;

	protected virtual void OnEnable()
	{
		if (_ai == null)
		{
			Init();
		}
		if (_ai == null || _aniCtrl == null)
		{
			return;
		}
		// A unit casting a skill keeps casting; Update hands it back to the targeted state.
		if (_ai._skillManager != null && _ai._skillManager.IsUsingSkill())
		{
			return;
		}
		_ai.StopNavMeshAgent();
		hitAniName = _aniCtrl.IsExist("hit") ? "hit" : "hit01";
		_aniCtrl.Play(hitAniName, true, true);

		pushSpeed = 0f;
		HitData hitData = _ai._hitData;
		if (hitData != null && hitData.hitType == BeHittedType.KnockBack && _ai._hitterObject != null)
		{
			Vector3 away = _ai.GetPosition() - _ai._hitterObject.transform.position;
			away.y = 0f;
			pushDir = away.normalized;
			// Same push as Die's: speed 30 scaled down by mass.
			pushSpeed = 30f / Mathf.Max(_ai.data.mass, 1f);
		}
	}

	void Update()
	{
		if (_ai == null || _aniCtrl == null)
		{
			return;
		}
		if (pushSpeed > 0f && _navAgent != null && _navAgent.enabled)
		{
			_navAgent.updatePosition = true;
			_navAgent.Move(pushDir * pushSpeed * Time.deltaTime);
			pushSpeed = Mathf.Max(0f, pushSpeed - 60f * Time.deltaTime);
		}
		if (_ai.IsDead())
		{
			return;
		}
		if (_ai._skillManager != null && _ai._skillManager.IsUsingSkill())
		{
			_ai.SetState(_ai.targetedState);
			return;
		}
		if (!_aniCtrl.IsPlaying(hitAniName))
		{
			_ai.SetState(_ai.targetedState);
		}
	}
}
