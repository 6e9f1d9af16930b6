/*
 * Walks the agent through points in order, pausing needWaitingTime seconds at each. Reach is
 * tested on squared distance against reachDistance. After the last point it loops to the first
 * when isCycle is set; otherwise the state finishes and, with needDestroy, the root object is
 * hidden after a delay.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 巡逻状态
/// </summary>
public class AS_Patrol : AIState
{
    public GameObject[] points;
    public bool isCycle = true;
    public bool needDestroy;
    public GameObject destroyEffect;
    public float needWaitingTime = 2f;//到达目的时，等待需要时间
    private int index;
    private bool isWaiting;
    private float waitingTime;
    private float reachDistance = 1.5f;

	protected override void Enter()
	{
        waitingTime = 0f;
        isWaiting = false;
	}

    protected override void Execute()
	{
        // Returning here once finished keeps index on the last point, so it is never read past the
        // end of points.
        if (isStateFinish)
            return;

        if (isWaiting)
        {
            if (waitingTime > needWaitingTime)
            {
                waitingTime = 0f;
                isWaiting = false;
            }
            else
            {
                waitingTime += Time.deltaTime;
                fsm.Idle();
            }

            return;
        }

        float tempDis = Vector3.SqrMagnitude(_ai.GetPosition() - points[index].transform.position);
        if (tempDis < reachDistance * reachDistance)
        {
            // index advances as soon as a point is reached, so after the wait the agent heads for
            // the next point.
            isWaiting = true;
            if (index < points.Length - 1)
            {
                index++;
            }
            else
            {
                if (isCycle)
                {
                    index = 0;
                }
                else
                {
                    if (needDestroy)
                    {
                        StartCoroutine("DelayDestroy");
                    }
                    isStateFinish = true;
                    fsm.Idle();
                    return;
                }
            }
        }
        fsm.RunToPosition(points[index].transform.position);
	}

    /// <summary>
    /// Waits needWaitingTime, spawns destroyEffect at the agent if one is set, deactivates the root
    /// and has LevelManager refresh its roles.
    /// </summary>
    IEnumerator DelayDestroy()
    {
        yield return new WaitForSeconds(needWaitingTime);
        
        if (destroyEffect)
        {
            GameObject go1 = Instantiate(destroyEffect, _ai.GetPosition(), _ai.GetRootGameObject().transform.rotation) as GameObject;
        }
        _ai.GetRootGameObject().SetActive(false);
        MonoSingleton<LevelManager>.instance.RefreshRoles();
    }

    protected override void Exit()
    {
    }
}
