/*
 * Starts cutscenes when scene conditions are met. Each frame MovieTriggerControl asks a
 * MovieCondition whether a named target reached a point or enough targets died. On success it
 * passes the condition's animationName to the MovieCameraControl on the same object.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MovieCondition
{
    [HideInInspector]
    public bool isFinished;
    public string animationName;//触发后的影片名称
    public bool IsTargetPlayer = false;
    public bool isDead;
    public string deadTargetName;
    public int deadDeadCtn = 0;
    private GameObject[] deadTargetObjects;
    public bool isReach;
    public string[] reachTargetNames;
    public GameObject reachPoint;
    public float reachRange;
    private GameObject[] reach_targetObjects;
    public bool IsReached()
    {
        if (isReach)
        {
            if (reach_targetObjects == null)
            {
                reach_targetObjects = new GameObject[reachTargetNames.Length];
            }
            for (int i = 0; i < reach_targetObjects.Length; i++)
            {
                GameObject target = reach_targetObjects[i];
                if (target == null)
                {
                    target = MonoSingleton<LevelManager>.instance.FindTarget(reachTargetNames[i]);
                }
                if (target != null)
                {
                    // Compares squared distances: with reachRange 3 a target counts when its
                    // squared distance is under 9. Any one named target inside the range is
                    // enough.
                    if ((target.transform.position - reachPoint.transform.position).sqrMagnitude < reachRange * reachRange)
                    {
                        return true;
                    }
                }
            }
        }
        // The death count is an alternative to reaching the point and is tested only when no reach
        // test passed.
        if (isDead)
        {
            AI[] targets = MonoSingleton<LevelManager>.instance.FindTargetAIs(deadTargetName, IsTargetPlayer);
            int ctn = 0;
            for (int i = 0; i < targets.Length; i++)
            {
                if (targets[i].IsDead())
                {
                    ctn++;
                    // The count is tested after incrementing, so deadDeadCtn 0 or 1 both fire on
                    // the first dead AI found.
                    if (ctn >= deadDeadCtn)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
}
public class MovieTriggerControl : MonoBehaviour
{
    public List<MovieCondition> movieTriggerConditons;
    private MovieCameraControl movieCameraControl;

    // Use this for initialization
    void Start()
    {
        movieCameraControl = GetComponent<MovieCameraControl>();
    }

    // Update is called once per frame
    void Update()
    {
        foreach (MovieCondition mcelmt in movieTriggerConditons)
        {
            // Conditions are handled in list order. The loop stops at the first unfinished one
            // whether or not it fired, so later conditions are checked only after the earlier ones
            // have triggered.
            if (!mcelmt.isFinished)
            {
                if (mcelmt.IsReached())
                {
                    movieCameraControl.PlayMovie(mcelmt.animationName);
                    mcelmt.isFinished = true;
                    break;
                }
                else
                {
                    break;
                }
            }
        }
    }
}
