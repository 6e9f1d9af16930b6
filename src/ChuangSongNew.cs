/*
 * Teleports the party once when its event fires. After WaitTime it moves the "Axis" object and the
 * level's transport door onto two marker objects, then places every living player at a named
 * marker chosen by its position code. Summoned units with a code above 3 are instead dropped at a
 * random NavMesh point on a circle around their master. BeginEvent starts the move only while
 * DoOne is false, and the coroutine sets DoOne at its end.
 */
using UnityEngine;
using System.Collections;
using System;



public class ChuangSongNew : EventBase
{
    public GameObject RolePosition;
    public GameObject DoorPosition;
    public float WaitTime;
    public bool DoOne;
    /// <summary>
    /// Circle radius for GetPosition. The loop copies it from each summon's SummonTimeController
    /// right before the call, so GetPosition uses the current summon's value.
    /// </summary>
    private float SummonGoRadius;

    public override void BeginEvent()
    {
        base.BeginEvent();
        // A call made before the fight starts, after game over or during time stop is dropped, not
        // queued.
        if (!LevelManager.instance.FightStart)
        {
            return;
        }
        if (LevelManager.instance.IsGameOvers)
        {
            return;
        }
        if (TimeManager.instance.IsStopTime())
        {//时停状态下不执行任何动作
            return;
        }
        if (!DoOne)
        {
            StopCoroutine("BeginMovePosition");
            StartCoroutine(BeginMovePosition());
        }
    }

    #region 开始移动
    IEnumerator BeginMovePosition()
    {
        yield return new WaitForSeconds(WaitTime);
        GameObject Axis = GameObject.Find("Axis");
        Axis.transform.position = RolePosition.transform.position;
        Axis.transform.rotation = RolePosition.transform.rotation;
        LevelManager.instance.TransportDoor.transform.position = DoorPosition.transform.position;
        GameObject[] Players = LevelManager.instance.Players;

        for (int i = 0; i < Players.Length; i++)
        {
            if (Players[i] != null && Players[i].GetComponentInChildren<AI>() != null)
            {
                GameObject MyPlayer = Players[i];
                AI MyAi = MyPlayer.GetComponentInChildren<AI>();
                if (MyAi.status.hp > 0)
                {
                    // The agent is switched off while the transform is set directly and switched
                    // on again afterwards, so it takes up the new position instead of holding the
                    // old one.
                    MyPlayer.GetComponent<NavMeshAgent>().enabled = false;
                    //初始化出生位置
                    int PositonCodes = MyPlayer.GetComponentInChildren<AnimationController>().PositionCode;
                    // Codes 1, 2 and 3 map to the BAxis, DAxis and FAxis markers. Any other code
                    // leaves the position unchanged here.
                    switch (PositonCodes)
                    {
                        case 1:
                            MyPlayer.transform.position = GameObject.Find("BAxis").transform.position;
                            MyPlayer.transform.rotation = GameObject.Find("BAxis").transform.rotation;
                            break;
                        case 2:
                            MyPlayer.transform.position = GameObject.Find("DAxis").transform.position;
                            MyPlayer.transform.rotation = GameObject.Find("DAxis").transform.rotation;
                            break;
                        case 3:
                            MyPlayer.transform.position = GameObject.Find("FAxis").transform.position;
                            MyPlayer.transform.rotation = GameObject.Find("FAxis").transform.rotation;
                            break;
                    }
                    // The master's root position is read at this moment, so if the master comes
                    // earlier in Players it has already been moved in this loop.
                    if (PositonCodes > 3 && MyPlayer.GetComponent<SummonTimeController>() != null)
                    {//召唤兽参与传送需要发生位置改变
                        SummonTimeController stc = MyPlayer.GetComponent<SummonTimeController>();
                        SummonGoRadius = stc.SummonGoRadius;
                        MyPlayer.transform.position = GetPosition(stc.MasterAI.GetRootGameObject().transform.position);
                    }
                    MyPlayer.GetComponent<NavMeshAgent>().enabled = true;
                }
            }
        }
        // From here on BeginEvent no longer starts the move.
        DoOne = true;
    }
    #endregion

    #region 返回召唤兽出生位置
    /// <summary>
    /// Returns a random point on a circle of radius SummonGoRadius around currentPosition in the XZ
    /// plane, keeping its y. Random.Range with int arguments gives a whole angle from 0 to 359.
    /// Each quadrant folds the angle into 0–89 and flips the signs of cos and sin, which gives the
    /// same point as the full angle. For example, 150 becomes 30, giving x − r·cos30 and z +
    /// r·sin30, which equals x + r·cos150 and z + r·sin150.
    /// </summary>
    Vector3 GetPosition(Vector3 currentPosition, int tries = 10)
    {
        Vector3 point = Vector3.zero;
        float angle = UnityEngine.Random.Range(0, 360);
        if (angle >= 0 && angle < 90)
        {
            point = new Vector3(currentPosition.x + SummonGoRadius * (float)Math.Cos(angle * System.Math.PI / 180f), currentPosition.y, currentPosition.z + SummonGoRadius * (float)System.Math.Sin(angle * System.Math.PI / 180f));
        }
        // After a branch folds the angle it is below 90, so none of the later quadrant checks
        // match again.
        if (angle >= 90 && angle < 180)
        {
            angle = 180 - angle;
            point = new Vector3(currentPosition.x - SummonGoRadius * (float)System.Math.Cos(angle * System.Math.PI / 180f), currentPosition.y, currentPosition.z + SummonGoRadius * (float)System.Math.Sin(angle * System.Math.PI / 180f));
        }
        if (angle >= 180 && angle < 270)
        {
            angle -= 180;
            point = new Vector3(currentPosition.x - SummonGoRadius * (float)System.Math.Cos(angle * System.Math.PI / 180f), currentPosition.y, currentPosition.z - SummonGoRadius * (float)System.Math.Sin(angle * System.Math.PI / 180f));
        }
        if (angle >= 270 && angle < 360)
        {
            angle = 360 - angle;
            point = new Vector3(currentPosition.x + SummonGoRadius * (float)System.Math.Cos(angle * System.Math.PI / 180f), currentPosition.y, currentPosition.z - SummonGoRadius * (float)System.Math.Sin(angle * System.Math.PI / 180f));
        }
        NavMeshHit hit;
        // The point must have NavMesh within 2 units on area mask 1. Otherwise it tries again by
        // recursion, at most 10 times; with no point of the circle on the mesh the last one is kept.
        if (!NavMesh.SamplePosition(point, out hit, 2f, 1) && tries > 0)
        {
            point = GetPosition(currentPosition, tries - 1);
        }
        return point;
    }
    #endregion

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
