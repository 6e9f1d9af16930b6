/*
 * Walks the AI in this object's children around the Targets waypoints whenever it has no
 * _targetObject and its hp is above 0. At each waypoint, once the path is complete and at most 0.1
 * units remain, the AI idles for WaitTime seconds before TargetCode moves on. After the last
 * waypoint the index equals Targets.Length and the AI is sent to Targets[0]. With IsLoop the index
 * resets and the route repeats. Without it the index stays put, so the AI returns to the first
 * point and stays there.
 */
using UnityEngine;
public class PatrolController : MonoBehaviour
{
    /// <summary>
    /// 路线经过的点
    /// </summary>
    public GameObject[] Targets;
    [HideInInspector]
    public int TargetCode;
    //是否开启巡逻
    [HideInInspector]
    public bool ControllerPatrol;
    /// <summary>
    /// 用于计时
    /// </summary>
    [HideInInspector]
    private float TempTime;
    /// <summary>
    /// 每个Tatget 的等待时间
    /// </summary>
    public float WaitTime = 3;

    private AI _ai;
    [HideInInspector]
    public bool ControllerRun = true;
    public bool IsLoop = true;
    private GameObject currentTarget;
    private void Start()
    {
        _ai = GetComponentInChildren<AI>();
        if (Targets != null)
        {
            for (int i = 0; i < Targets.Length; i++)
            {
            }
            ControllerPatrol = true;
        }
    }
    private void Update()
    {

        // ControllerPatrol is recomputed from the AI's target every frame, so setting it from
        // elsewhere lasts only until the next Update.
        if (_ai._targetObject)
        {
            ControllerPatrol = false;
        }
        else
        {
            ControllerPatrol = true;
        }

        if (ControllerPatrol && Targets != null && _ai != null && _ai.status.hp > 0)
        {
            if (_ai._targetObject == null)
            {
                if (TargetCode != Targets.Length)
                {
                    // A null waypoint keeps currentTarget, so the AI heads again for the previous
                    // point.
                    if (Targets[TargetCode] != null)
                    {
                        currentTarget = Targets[TargetCode];
                    }
                }
                else
                {
                    currentTarget = Targets[0];
                    if (IsLoop)
                    {
                        TargetCode = 0;
                    }
                }

                if (currentTarget != null)
                {
                    _ai._navAgent.SetDestination(currentTarget.transform.position);
                }
            }
            else if(currentTarget.tag == "Player")
            {
                ControllerPatrol = false;
            }

            if (_ai._navAgent.pathStatus == NavMeshPathStatus.PathComplete && _ai._navAgent.remainingDistance <= 0.1f)
            {
                _ai._aniCtrl.PlayIdle();
                _ai._aniCtrl._animation["idle"].wrapMode = WrapMode.Loop;
                // TempTime grows only while the AI stands at a waypoint and is reset after it
                // moves on. With WaitTime 3, the AI waits just over 3 seconds.
                TempTime += Time.deltaTime;
                if (TempTime <= WaitTime)
                {
                    return;
                }
                else
                {
                    // Example with three waypoints and IsLoop set: the AI visits indexes 0, 1 and
                    // 2. Index 3 then sends it to Targets[0] and resets the index to 0, so after
                    // that wait it goes on to index 1.
                    if (TargetCode < Targets.Length)
                    {
                        TargetCode++;
                    }
                    if (!IsLoop)
                    {
                        if (TargetCode == Targets.Length)
                        {
                            ControllerPatrol = false;
                        }
                    }
                    TempTime = 0;
                }
            }
            else
            {
                _ai._aniCtrl.PlayRun();
            }
        }
    }
}
