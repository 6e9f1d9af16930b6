/*
 * Serializable set of level conditions. Each condition is an enabling bool followed by its
 * parameters, a task name string and a TaskPositionModel. Every condition has its own bool, so
 * several can be switched on together. The class only stores these settings; nothing here
 * evaluates them.
 */
using System;
using UnityEngine;

[Serializable]
public class ConditionTypeModel
{
    /// <summary>
    /// 存活指定武将
    /// </summary>
    public bool IsLiveHero;
    public int IsLiveHeroNumber;
    public string IsLiveHeroTaskName;
    public TaskPositionModel IsLiveHeroTaskPosition;

    /// <summary>
    /// 击杀怪物数量
    /// </summary>
    public bool IsKillNumberMonster;
    public string IsKillNumberMonsterName;
    public int IsKillNumberMonsterNumber;
    /// <summary>
    /// Time limit stored alongside the kill count for this condition.
    /// </summary>
    public float IsKillNumberMonsterMaxTime;
    public string IsKillNumberMonsterTaskName;
    public TaskPositionModel IsKillNumberMonsterTaskPosition;

    /// <summary>
    /// 限定时间通过
    /// </summary>
    public bool IsLimitedPass;
    public float IsLimitedPassMaxTime;
    public string IsLimitedPassTaskName;
    public TaskPositionModel IsLimitedPassTaskPosition;

    /// <summary>
    /// 指定武将到达目的地
    /// </summary>
    public bool IsReachTarget;
    /// <summary>
    /// Time limit for the visitor to reach the destination; the visitor and destination are both
    /// given as strings here.
    /// </summary>
    public float IsReachTargetMaxTime;
    public string IsReachTargetVisitor;
    public string IsReachTargetDestination;
    public string IsReachTargetTaskName;
    public TaskPositionModel IsReachTargetTaskPosition;

    /// <summary>
    /// 指定npc足够多存活时 
    /// </summary>
    public bool IsNPCLive;
    public string IsNPCLiveNPCName;
    public string IsNPCLiveTaskName;
    public TaskPositionModel IsNPCLiveTaskPosition;

    /// <summary>
    /// 指定武将血量低于x值或者不低于x值
    /// </summary>
    public bool IsHeroBlood;
    public float IsHeroBloodValue;
    public string IsHeroBloodTargets;
    public string IsHeroBloodValueTaskName;
    public TaskPositionModel IsHeroBloodValuePosition;

    /// <summary>
    /// 捡取指定物品若干个
    /// </summary>
    public bool IsPickUpGood;
    public int IsPickUpGoodNumber;
    public string IsPickUpGoodTaskName;
    public TaskPositionModel IsPickUpGoodPositon;

    /// <summary>
    /// 打开指定宝箱指定个数
    /// </summary>
    public bool IsPickUpChest;
    public int IsPickUpChestNumber;
    public string IsPickUpChestTaskName;
    public TaskPositionModel IsPickUpChestPosition;

    /// <summary>
    /// 指定武将1未到达传送领域，不会传送
    /// </summary>
    public bool IsNotReachTarget;
    /// <summary>
    /// Unlike IsReachTargetVisitor, this visitor is a GameObject reference, so it is assigned as a
    /// scene or prefab object rather than by name.
    /// </summary>
    public GameObject IsNotReachTargetVisitor;
    public string IsNotReachTargetDestination;
    /// <summary>
    /// This condition and IsFirstGroup name their string field ...TargetName where the other
    /// conditions use ...TaskName.
    /// </summary>
    public string IsNotReachTargetTargetName;
    public TaskPositionModel IsNotReachTargetPosition;

    /// <summary>
    /// 首组怪物时，NPC离开且关卡重置，
    /// </summary>
    public bool IsFirstGroup;
    public string IsFirstGroupTargetName;
    public TaskPositionModel IsFirstGroupTargetPosition;
}
