/*
 * Death state that plays one death presentation, then turns off the character's collision and
 * navigation. OnEnable picks the first match in this order: a named trigger animation, a
 * landification effect, the hit's dead effect, a "die" clip, otherwise "die01".
 * EnableCollision(false) then runs as a coroutine: for a non-player hit without projectile data,
 * it first pushes the body away from the hitter. Afterwards it disables the CharacterController
 * and every NavMeshAgent under the root.
 */
using UnityEngine;

public class Die : State
{
    private HitData hitData;

    protected virtual void OnEnable()
    {
        hitData = _ai._hitData;

        _ai._aniCtrl.StopAllEffects();

		// When a trigger name is set but that clip does not exist, nothing is played and the later
		// branches are not tried.
		if (!string.IsNullOrEmpty(_ai.DeadTriggerAnimName))
		{
			if( _aniCtrl.IsExist(_ai.DeadTriggerAnimName) )
			{
				_aniCtrl.Play(_ai.DeadTriggerAnimName, true, true);
			}
		}
        else if (!string.IsNullOrEmpty(_ai.LandificationDieEffectName))
        {
            _ai._aniCtrl.SendEffectSignal(_ai.LandificationDieEffectName);
        }
        else if(hitData != null && !string.IsNullOrEmpty(hitData.deadEffectName))
        {
            _ai._aniCtrl.SendEffectSignal(hitData.deadEffectName);
        }
        else if (_aniCtrl.IsExist("die"))
        {
            _aniCtrl.Play("die", false, true);
        }
        else
        {
            _aniCtrl.Play("die01", false, true);
            
        }

        //밀려나는 효과가 끝난후에 collider 를 끄도록 처리
        StartCoroutine("EnableCollision" , false);
        
    }

    System.Collections.IEnumerator EnableCollision(bool bEnable)
    {
        if (_ai && _ai._hitData != null && _ai._hitData.projData == null && !bEnable && !_ai.IsPlayer() && !_ai.IsDeadWithoutAnimation() && _ai._hitterObject)
        {
            // The push starts at 30 and is eased toward -1 with SmoothDamp, not toward 0, so it
            // crosses zero and the loop ends within a short time.
            float hitAwaySpeed = 30f;
            Vector3 toHitterDir = (_ai._hitterObject.transform.position - _ai.GetRootGameObject().transform.position).normalized;
            float flyVec = 0;

            while (hitAwaySpeed > 0f)
            {
                if (_navAgent.enabled)
                {
                    _navAgent.updatePosition = true;
                    // The step points away from the hitter and is divided by mass, so a mass of 2
                    // moves half as far as a mass of 1.
                    _navAgent.Move(-hitAwaySpeed * toHitterDir / _ai.data.mass * Time.deltaTime);
                }

                hitAwaySpeed = Mathf.SmoothDamp(hitAwaySpeed, -1f, ref flyVec, 0.2f);

                yield return null;
            }
        }

        // Reached after the push loop finishes, or at once when the push conditions fail.
        CharacterController characterController = _ai.GetRootGameObject().GetComponent<CharacterController>();
        if (null != characterController)
        {
            characterController.enabled = bEnable;
        }

        if (null != _navAgent)
        {
            _navAgent.enabled = bEnable;
        }

        //죽을때 bottom collider 도 끈다.
        UnityEngine.NavMeshAgent[] navMeshAgents = _ai.GetRootGameObject().GetComponentsInChildren<UnityEngine.NavMeshAgent>();
        foreach (UnityEngine.NavMeshAgent nma in navMeshAgents)
        {
            nma.enabled = bEnable;
        }
    }

    System.Collections.IEnumerator HitFly()
    {
        yield return null;
    }
}
