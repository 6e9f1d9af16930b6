/*
 * Wanders the agent between random NavMesh points. Two seconds after Enter it picks a point near
 * its own position when randomMove is set, or near desPoint otherwise. Execute runs every fifth
 * frame: a new pick becomes one run command, and arriving or stalling returns the agent to idle,
 * which triggers the next pick.
 */
using UnityEngine;
using System.Collections;
using System;

public class AS_RandomMove : AIState
{

    public Vector3 desPoint = Vector3.zero;
    public int maxDistance;
    public bool randomMove = false;

    protected Vector3 realPos = Vector3.zero;
    protected bool randomOne = false;

    protected int randomTimes = 0;
    protected Vector3 lastPosition = Vector3.zero;

    protected override void Enter()
    {
        base.Enter();
        StartCoroutine(WaitInit());
    }

    IEnumerator WaitInit()
    {
        yield return new WaitForSeconds(2f);
        StartRandom();
    }
    void StartRandom()
    {
        randomOne = false;
        if (randomMove)
        {
            RandomPosition(_ai.GetRootGameObject().transform.position);
        }
        else
        {
            RandomPosition(desPoint);
        }
    }

    void RandomPosition(Vector3 point)
    {
        // Next excludes its upper bound, so with point.x 10 and maxDistance 5 tempX falls in 5 to
        // 14; coordinates are truncated to ints first.
        System.Random ranDom = new System.Random();
        int tempX = ranDom.Next((int)point.x - maxDistance, (int)point.x + maxDistance);
        int tempZ = ranDom.Next((int)point.z - maxDistance, (int)point.z + maxDistance);

        Vector3 samplePos = new Vector3(tempX, point.y, tempZ);
        NavMeshHit hit;

        // Area mask 255 covers the first eight NavMesh areas; if no point is found the raw sample
        // is used anyway.
        if (NavMesh.SamplePosition(samplePos, out hit, maxDistance, 255))
        {
            randomOne = true;
            realPos = hit.position; 
        }
        else
        {
            randomOne = true;
            realPos = samplePos;
            Debug.LogError("未采样到位置:" + samplePos);
        }
    }

    protected override void Execute()
    {
        base.Execute();

        if (Time.frameCount % 5 != 0)
            return;

        if (randomOne)
        {
            randomOne = false;
            fsm.RunToPosition(realPos);
        }
        else
        {
            if (_ai._aniCtrl.IsPlaying("idle"))
            {
                StartRandom();
            }
            if (_ai._aniCtrl.IsPlaying("run"))
            {
                var d = _ai.GetPosition() - realPos;
                if (d.sqrMagnitude < 0.1f || HaveRunError(_ai))
                {
                    _ai._navAgent.updatePosition = _ai._navAgent.updateRotation = true;
                    fsm.Idle();
                }
            }
        }
        lastPosition = _ai.GetPosition();
    }
    /// <summary>
    /// A stall is a run clip with non-zero speed while the position matches the one saved five
    /// frames earlier.
    /// </summary>
    bool HaveRunError(AI ai)
    {
        var aniCtrl = ai._aniCtrl;
        if (aniCtrl._animation["run"].speed != 0 && lastPosition == _ai.GetPosition())
        {
            return true;
        }
        return false;
    }
    protected override void Exit()
    {
        base.Exit();
    }
}
