/*
 * Makes targetAI run a loop of waypoints while the effect lasts. Start creates a helper GameObject
 * that serves as the target's _targetObject and nav destination. Each frame the coroutine sets the
 * fear-related flags and, unless the target is landified, locked or IsParasist, steers it to the
 * current waypoint. EndEffect restores the flags and the idle animation, and OnDestroy removes the
 * ResistAction listener and the helper object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 使目标恐惧
public class EffectFear : EffectTargetBase
{
	/// <summary>
	/// Must hold at least one point, because AutoMove and the gizmo index it directly.
	/// </summary>
	public Vector3[] targetPositions;	// 混乱状态下的寻径目标点
	int currentIndex;
	private GameObject targetPosObj;    // 目标物体
	protected override void Start()
	{
		base.Start();
		IsCanBePurify = true;
		targetPosObj = new GameObject("FearTargetPos");
		StartCoroutine("OnEffect");		// 控制目标的属性改变
	}

	private void Awake()
	{
		Messenger<AI>.AddListener("ResistAction", ResistAction);
	}

	private void ResistAction(AI _ai)
	{
		if (targetAI == _ai)
		{
			EndEffect();
			Destroy(this.gameObject);
		}
	}

	IEnumerator OnEffect()
	{
		while (IsNeedDestroy() == false)
		{
			UpdateEffect();
			yield return null;
		}

		EndEffect();
	}
	
    void UpdateEffect()
	{
        if (targetAI)
		{
			// IsNullTarget and IsFear stay false while the effect runs, and EndEffect sets them
			// back to true.
			targetAI.IsNullTarget = false;
			targetAI.IsFear = false;
			//恐惧释放者
			targetAI.ControllerFearAI = fromAI;
			if(targetAI.isLandification || targetAI.isLock)
			{
				// A landified or locked target does not move and has its animation stopped.
				if(targetAI._aniCtrl.IsPlaying(null))
				{
					targetAI._aniCtrl.Stop();
				}
			}
			else
			{
				if (targetAI.IsParasist) { return; }
				AutoMove();
			}
        }

    }

    protected override void EndEffect()
	{
        if (targetAI)
		{
			targetAI.IsNullTarget = true;
			targetAI.IsFear = true;
			targetAI._targetObject = null;
			targetAI.ControllerFearAI = null;
			if (!targetAI._aniCtrl.IsPlaying("idle"))
			{
				targetAI._aniCtrl.PlayIdle();
			}
		}
	}
	
	private void Update()
	{
		if (IsNeedDestroy())
		{
			EndEffect();	// 结束剩余的操作
			Destroy(this.gameObject);	         // 结束销毁自己
		}        
		SetEffectPosition();
	}

    protected override void OnDestroy()
    {
        Messenger<AI>.RemoveListener("ResistAction", ResistAction);
        base.OnDestroy();
		if(targetPosObj)
		{
			Destroy(targetPosObj);
		}
    }

	private void AutoMove() // 最简单的巡逻效果！让AI走到巡逻点
	{
		if (targetAI && targetPosObj)
		{
			Vector3 targetPosition = targetPositions[this.currentIndex];
			targetPosObj.transform.position = targetPosition;
			targetAI._targetObject = targetPosObj;
			targetAI._navAgent.speed = targetAI.data.spe;
			// Any exception from the nav agent is swallowed, so the run animation and the waypoint
			// check still happen.
			try
			{
				if (targetAI._navAgent != null && targetAI._navAgent.enabled)
				{
					targetAI._navAgent.SetDestination(targetPosition);
					targetAI._navAgent.updatePosition = true;
					targetAI._navAgent.updateRotation = true;
				}
			}
			catch
			{
			}
			if (!targetAI._aniCtrl.IsPlaying("run"))
			{
				targetAI._aniCtrl.PlayRun();
			}
			// A squared distance below 0.4, about 0.63 units, counts as arrival; the index then
			// wraps, so with 3 points it goes 0, 1, 2, 0.
			if (Vector3.SqrMagnitude(targetAI.GetRootGameObject().transform.position - targetPosition) < 0.4f)
			{

				currentIndex += 1;
				if (this.currentIndex > (targetPositions.Length - 1))
				{
					this.currentIndex = 0;
				}
			}
		}
	}
	
	void OnDrawGizmosSelected() {  // 编辑器模式下画出巡逻点和巡逻点的连线
		foreach (Vector3 child in targetPositions) {
			Gizmos.DrawCube(child,Vector3.one);
		}
		Gizmos.color = Color.gray;
		Gizmos.DrawCube(targetPositions[currentIndex],Vector3.one);
	}
}
