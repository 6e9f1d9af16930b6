/*
 * Plain serializable data holders edited in the Inspector and passed around by other systems. They
 * group stage thresholds for activity reporting, an activity condition, a background-music state
 * entry, a building-destruction trigger, camera parameters, the state captured when a character
 * changes model, and the tunables for chest drop outcomes. None of them has behaviour; field
 * defaults are only their initial values when an instance is created or first serialized.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DamageStage
{
    public int stageId;
    public float damagePercent;
}

[System.Serializable]
public class KillStage
{
    public int stageId;
    public int killNum;
}


[System.Serializable]
public class ActivityConditionTypeModel
{
    public string monsterName;//现在用不到只是在移除活动条件的时候检测用的
    public string monsterId;
    public string MonsterIdsData;//只是记录
    public ActivityConditionType type;//任务类型
    public float Max_Degree = 0;//完成任务所需要的杀敌值或者对战胜利值

    /// <summary>
    /// The arrays are null until assigned or serialized, so readers should allow for null as well
    /// as empty.
    /// </summary>
    public DamageStage[] damageStage;//击杀boss阶段汇报
    public KillStage[] killStage;//杀敌阶段汇报
}


[System.Serializable]
public class BgMusicData
{
    public string StateName;
    public AudioClip MusicFile;
    public float WaitTime;                  //开始持续时间
    public bool IsGradient;                 //是否需要渐变处理
    public MusicPlayType musicPlayType;
    public float DurationTime;              //渐变持续时间
    /// <summary>
    /// NextState holds a state name as a string, presumably matched against another entry's
    /// StateName; nothing here checks that such an entry exists.
    /// </summary>
    public string NextState;
}

[System.Serializable]
public class BuildDestroyData
{
    public float LifeValue = 0;
    public string AnimationName = string.Empty;
    /// <summary>
    /// Hidden from the Inspector so that it is driven from code. It starts false for each new
    /// instance.
    /// </summary>
    [HideInInspector]
    public bool IsPlay = false;
}

[Serializable]
public class CameraParamModel
{  
    public Vector3 CTargetOffset;//镜头的目标物
    public Vector3 CCenterOffset;//镜头的位移
    public float CFieldOfView;//镜头的视场宽度
    public float CCameraLength;//镜头与目标物的距离
    public float Times;//持续时间
}

[Serializable]
public class ChangeModelData
{
    public float IDs = 0;
    public string TableModelName;
    public float HoldOnTime = 0;
    public string PlayerName;//变身的主角名字
    public string ChangeModelName;//变身的名字
    /// <summary>
    /// The hp values are ints here, while other stats in this codebase are floats, so any
    /// fractional hp is lost when stored.
    /// </summary>
    public int CurrentHp = 0;//变身时的当前生命值
    public int MaxHp = 0;//变身前的总生命值
    public GameObject EndChangeModelEffect;//变身结束的特效
}

[System.Serializable]
public class CheskDropModel
{
    //加速走路
    public float AddWalkSpeedTime = 0;
    public float AddWalkSpeedRate = 0;
    public float AddWalkSpeedMutiple = 0;
    public GameObject AddWalkEffect;
    public EffectBaseY AddWalkEffectBaseY;
    public float AddWalkEffectRange;
    //减速走路
    public float ReduceWalkSpeedTime = 0;
    public float ReduceWalkSpeedRate = 0;
    public float ReduceSpeedMutiple = 0;
    public GameObject ReduceWalkEffect;
    public EffectBaseY ReduceWalkEffectBaseY;
    public float ReduceSpeedRange;
    //生命值
    public float AddLifeValueMutiple;
    public float AddLifeValueRate = 0;
    public GameObject AddLifeValueEffect;
    //生成怪物
    public float CreateMonsterRate = 0;
    public GameObject MonsterGo;
    public GameObject CreateMonsterEffect;
}
