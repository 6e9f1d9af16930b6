/*
 * Tethers a caster and a target for holdOnTime seconds. BeginEffect must run first: it records the
 * start time, caches both NavMeshAgents and AnimationControllers, gates the target, saves the
 * avoidance priorities and spawns the visuals. After that, Update calls Lock(true) on every frame,
 * freezing animations and agent movement on both AIs, until IsNeedDestroy reports the end. Then
 * Lock(false) restores them and destroys the visuals.
 */
using UnityEngine;

public class Ns_SkillLock : MonoBehaviour {
	
	//技能施放者
	public AI currentAi;
	//技能目标
	public AI targetAI;
	//持续时间
	public float holdOnTime;
	//锁定的特效
	public GameObject lockEffect;
	//绳子的特效
	public GameObject ropeEffect;
	
	
	protected float beginTime;
	protected AnimationController targetAnimCtrl;
	protected NavMeshAgent targetAgent;
	protected int targetAvoidancePriority;
	protected AnimationController curAnimCtrl;
	protected NavMeshAgent curAgent;
	protected int curAvoidancePriority;
	private GameObject lockAffect;
	//调用特效启动
	public void BeginEffect(){
		beginTime = Time.time;
		
		if(targetAI != null){
			targetAgent = targetAI.GetRootGameObject().GetComponent<NavMeshAgent>();
			targetAnimCtrl = targetAI.GetRootGameObject().GetComponentInChildren<AnimationController>();
		}
		
		if(currentAi != null){
			curAgent = currentAi.GetRootGameObject().GetComponent<NavMeshAgent>();
			curAnimCtrl = currentAi.GetRootGameObject().GetComponentInChildren<AnimationController>();
		}	
			
		
		
        // If the target is null, has no status or has no hp left, the gates, the visual and the
        // duration reduction are skipped, but SetPosition still runs.
        if (targetAI != null && targetAI.status != null && targetAI.status.hp > 0)
        {
            //减益命中免疫  add by 14-08-11
            if (!(LevelManager.instance.IsResistAction(targetAI, ActionBuffType.skillLock)))
                { enabled = false; Destroy(this); return; }

            if (targetAI.HasImmunityBuffType(ImmunityBuffType.skillLock))
                { enabled = false; Destroy(this); return; }
            if (LevelManager.instance.IsAwakingAI == targetAI &&
                LevelManager.instance.IsPlayAwakeEffect())
            {
                enabled = false; Destroy(this); return;
            }
			
			 if (targetAI.NoBuffForever)
	            { enabled = false; Destroy(this); return; }
			
            GameObject target = null;
            if (targetAI._targetObject != null) {
				target = targetAI._targetObject;
			}

            GameObject affect = null;
            if (lockEffect != null)
            {
                affect = Instantiate(lockEffect, targetAI.transform.position, targetAI.transform.rotation) as GameObject;
            }
            else
            {
                affect = new GameObject();
            }
 
			affect.transform.position = targetAI.transform.position;
			affect.transform.rotation = targetAI.transform.rotation;
			lockAffect = affect;
			
            // The field itself is reduced, so holdOnTime 4 with redControllTime 1 locks for 3
            // seconds, and a second call to BeginEffect would subtract again.
            holdOnTime = holdOnTime - targetAI.data.redControllTime;
			
			// The priorities are saved before the first Lock(true) overwrites them with 100, so
			// that release can restore them.
			if (targetAgent != null)
				targetAvoidancePriority = targetAgent.avoidancePriority;
			
			if (curAgent != null)
				curAvoidancePriority = curAgent.avoidancePriority;
        }
		
		SetPosition();
	}
	
	//state: true锁定 false解除
	private void Lock(bool state){
		if(targetAnimCtrl != null){
			foreach(AnimationState state1 in targetAnimCtrl.gameObject.animation){
				targetAnimCtrl._animation[state1.name].speed = (state == true ? 0 : 1);
			}
		}
		
		if(targetAgent != null){
			targetAgent.avoidancePriority = (state == true ? 100 : targetAvoidancePriority);
			// With updatePosition and updateRotation turned off, the agent no longer moves or
			// turns the transform while locked.
			targetAgent.updatePosition = !state;
			targetAgent.updateRotation = !state;
		}
		
		if(curAnimCtrl != null){
			foreach(AnimationState state1 in curAnimCtrl.gameObject.animation){
				curAnimCtrl._animation[state1.name].speed = (state == true ? 0 : 1);
			}
		}
		
		if(curAgent != null){
			curAgent.avoidancePriority = (state == true ? 100 : curAvoidancePriority);
			curAgent.updatePosition = !state;
			curAgent.updateRotation = !state;
		}	
			
		targetAI.IsNullTarget = !state;
		targetAI.isLock = state;	
		currentAi.IsNullTarget = !state;
		currentAi.isLock = state;
		
		// On release, the instantiated visuals are destroyed. Update destroys this script
		// when the tether ends.
		if(!state){
			if(lockAffect != null){
				Destroy(lockAffect);
			}
			
			// After SetPosition, lockEffect and ropeEffect hold the spawned instances, so these
			// calls destroy the clones rather than the assets first assigned.
			if(lockEffect != null){
				Destroy(lockEffect);
			}
			
			if(ropeEffect != null){
				Destroy(ropeEffect);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(IsNeedDestroy()){
			// Destroy takes effect only after the current frame's updates, so Lock(false) on the
			// next line still runs and restores both AIs.
			Destroy(this);
			Lock(false);
		}else{
			Lock(true);
		}
	}
	
	protected bool IsNeedDestroy(){
		if(targetAI == null || targetAI.IsFadeDie() || targetAI.IsDead()){
			return true;
		}
		
		if(currentAi == null || currentAi.IsFadeDie() || currentAi.IsDead()){
			return true;
		}
		
		// For beginTime 10 and holdOnTime 3, the lock ends on the first frame with Time.time above
		// 13.
		if(beginTime + holdOnTime < Time.time || targetAI == null){
			return true;
		}
		
		return false;
	}
	
	//设置特效位置
	private void SetPosition(){
		//连线特效
		if(ropeEffect != null){
			ropeEffect = Instantiate(ropeEffect) as GameObject;
			
			Transform curArmatureTran = currentAi.GetRootGameObject().transform;
			Transform armatureTan = targetAI.GetRootGameObject().transform;
			
			if(curArmatureTran && armatureTan){
				// The rope starts one unit up in the caster's local space and faces a point one
				// unit above the target's root. Its z scale equals the distance between the roots,
				// so a 5-unit gap gives a z scale of 5, while x and y are copied from this
				// component's own scale.
				ropeEffect.transform.position = curArmatureTran.TransformPoint(new Vector3(0, 1, 0));
				
				ropeEffect.transform.LookAt(armatureTan.position + Vector3.up);
				var distance = Vector3.Distance(armatureTan.position, curArmatureTran.position);
				ropeEffect.transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, distance);
			}
		}
		
		if(lockEffect != null){
			lockEffect = Instantiate(lockEffect) as GameObject;
			lockEffect.transform.localScale = Vector3.one;
			lockEffect.transform.localPosition = Vector3.zero;
		}
		
		
	}
}
