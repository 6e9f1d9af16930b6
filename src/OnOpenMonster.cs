/*
 * Wakes a set of monsters when any of the named players comes near a named target. Start finds the
 * target by IsReach_TargetName and splits IsReach_PlayerName on commas into one slot per name.
 * Update fills the slots through LevelManager.FindTarget until every name is found. When a found
 * player is within TargetDistance of the target, each MonsterList entry that is also in
 * LevelManager.Monsters and has an AI gets IsON set.
 */
using UnityEngine;

public class OnOpenMonster : MonoBehaviour
{
    /// <summary>
    /// 玩家到到达指定位置，触发怪物开放
    /// </summary>
    [HideInInspector]
    public bool IsReach;
    /// <summary>
    /// 触发怪物开放
    /// </summary>
    private bool ControllerOpen;
    /// <summary>
    /// 触发条件中的玩家
    /// </summary>
    private GameObject[] players;
    /// <summary>
    /// 场景中需要开放的怪物
    /// </summary>
    public GameObject[] MonsterList;
    /// <summary>
    /// 触发条件中的目标地
    /// </summary>
     private GameObject ReachTarget;
    /// <summary>
    /// 场景中所有的怪物
    /// </summary>
    private GameObject[] AllMonsters;
    /// <summary>
    /// 判断触发的玩家的名字
    /// </summary>
    public string IsReach_PlayerName=string.Empty;
    /// <summary>
    /// 判断触发的目标的名字
    /// </summary>
    public string IsReach_TargetName = string.Empty;
    private string[] targetNames;
    private bool ControllerFindTarget = true;
    public float TargetDistance = 5; 
    private float TimeTemp;
    private void Start()
    {
        ReachTarget = GameObject.Find(IsReach_TargetName);
        ControllerFindTarget = true;
        targetNames = IsReach_PlayerName.Split(',');
        players = new GameObject[targetNames.Length];

    }
    private void Update()
    {
        // IsReach is re-armed every 0.1 s and a hit clears it. After a trigger the check waits for
        // the next re-arm; without a hit it runs every frame.
        TimeTemp += Time.deltaTime;
        if (TimeTemp >=0.1f)
        {
            IsReach = true;
            TimeTemp = 0;
        }
        AllMonsters = LevelManager.instance.Monsters;
        int i = 0;
        for (int g = 0; g < IsReach_PlayerName.Split(',').Length; g++)
        {
            i = i + 1;
        }
        if (i == 0)
            i = 1;

        if (ControllerFindTarget)
        {
            bool temp = true;
            for (int g = 0; g <players.Length; g++)
            {
                if (players[g] == null)
                {
                    // Only empty slots are looked up again, and ControllerFindTarget stays true
                    // until a pass finds none missing, so the lookups stop once all players exist.
                    players[g] = LevelManager.instance.FindTarget(targetNames[g]);
                    if (players[g] == null)
                    {
                        temp = false;
                    }
                }
            }
            if (temp)
            {
                ControllerFindTarget = false;
            }
        }

        if (IsReach)
        {
            // If no object named IsReach_TargetName was found in Start, ControllerOpen is never
            // set and no monster is opened.
            if (ReachTarget!=null)
            {
                bool temp = false;
                for (int g = 0; g < players.Length; g++)
                {
                    // A TargetDistance of 5 is compared as 25 in squared units.
                    if (players[g] != null && Vector3.SqrMagnitude(players[g].transform.position - ReachTarget.transform.position) <= TargetDistance * TargetDistance)
                    {
                        temp = true;
                        IsReach = false;
                    }
                }
                if (temp)
                {
                    ControllerOpen = true;
                }
            }
            if (ControllerOpen)
            {
                if (MonsterList != null && AllMonsters!=null)
                {
                    for (int j = 0; j < AllMonsters.Length; j++)
                    {
                        for (int h = 0; h < MonsterList.Length; h++)
                        {
                            // A listed monster is opened only if it is also in
                            // LevelManager.Monsters; entries missing from that array are skipped.
                            if (MonsterList[h] == AllMonsters[j] && MonsterList[h].GetComponentInChildren<AI>() != null)
                            {
                                MonsterList[h].GetComponentInChildren<AI>().IsON = true;
                            }
                        }
                    }
                }
                ControllerOpen = false;
            }
        }
    }
}
