/*
 * Holds the serialisable settings and runtime bookkeeping for two kinds of chat bubble entries,
 * which the owning component shows inline in the Inspector. TalkData covers plain and reach or
 * life-value triggered chat. SkillTalkData covers chat tied to a named skill release. Both share
 * the text array, WaitTime, the bubble timing fields TalkTimeSpan (2) and TalkHoldOn (1), and the
 * same set of counters, timers and object references. The HideInInspector fields are still public,
 * so Unity still serialises them. They are only hidden from editing.
 */
using UnityEngine;
/// <summary>
/// 剧情闲聊功能
/// </summary>
[System.Serializable]
public class TalkData
{
    public bool IsReach;
    [HideInInspector]
    public bool controllerTalkPoPo = false;
    [HideInInspector]
    public int IsRoleDie_ChangeNumber = 0;
    [HideInInspector]
    public GameObject ReachTarget = null;
    [HideInInspector]
    public GameObject BloadGo = null;

    public string[] TalkContents;
    public float WaitTime;

    [HideInInspector]
    public float TempTime = 0;
    [HideInInspector]
    public float TempTime1 = 0;
    [HideInInspector]
    public bool IsTempTime1 = false;
    [HideInInspector]
    public bool IsTempTime = true;
    [HideInInspector]
    public int CurrentTalkNumber = 0;
    [HideInInspector]
    public GameObject TalkPrefab = null;
    [HideInInspector]
    public GameObject TalkParent = null;
    [HideInInspector]
    public bool CreateTalk = false;
    [HideInInspector]
    public GameObject CurrentTalKGo = null;
    [HideInInspector]
    public AI _ai;
    [HideInInspector]
    public GameObject HPBarPivot;
    [HideInInspector]
    public float TempWaitorTime = 0;
    [HideInInspector]
    public string[] targetNames;
    /// <summary>
    /// The reach settings pair a player name or a target object with IsReachRadius, which defaults
    /// to 5.
    /// </summary>
    public string IsReach_PlayerName = string.Empty;
    public GameObject IsReach_Target;
    public float IsReachRadius = 5;

    [HideInInspector]
    public bool ControllerFindTarget = true;
    [HideInInspector]
    public GameObject[] players;

    /// <summary>
    /// The life-value settings name a role and a percentage, and take effect together with the
    /// IsLifeValue flag.
    /// </summary>
    public string IsLifeValue_RoleName = string.Empty;
    public bool IsLifeValue;
    public float IsLifeValue_Percentage;
    public float TalkTimeSpan = 2;
    public float TalkHoldOn = 1;

}

/// <summary>
/// 封杀技能中的剧情闲聊功能
/// </summary>
[System.Serializable]
public class SkillTalkData
{
    /// <summary>
    /// The skill-release settings: IsReleaseSkill enables the trigger, IsReleaseSkill_doOne limits
    /// it to one run, and IsReleaseSkill_skillName matches the skill by name.
    /// </summary>
    public bool IsReleaseSkill = false;//是否被释放技能操作
    public bool IsReleaseSkill_doOne = false;//仅仅执行一遍
    public string IsReleaseSkill_skillName = string.Empty;//技能名字
    /// <summary>
    /// Hidden from the Inspector and defaulting to 0, according to its comment this value is
    /// computed at run time rather than set by hand.
    /// </summary>
    [HideInInspector]
    public float IsReleaseSkill_TimeSpan = 0;//停止释放时间长度，后台计算


    [HideInInspector]
    public bool controllerTalkPoPo = false;
    [HideInInspector]
    public float TempTime = 0;
    [HideInInspector]
    public float TempTime1 = 0;
    [HideInInspector]
    public bool IsTempTime1 = false;
    [HideInInspector]
    public bool IsTempTime = true;
    [HideInInspector]
    public int CurrentTalkNumber = 0;
    [HideInInspector]
    public GameObject TalkPrefab = null;
    [HideInInspector]
    public GameObject TalkParent = null;
    [HideInInspector]
    public bool CreateTalk = false;
    [HideInInspector]
    public GameObject CurrentTalKGo = null;
    [HideInInspector]
    public AI _ai;
    [HideInInspector]
    public GameObject HPBarPivot;
    [HideInInspector]
    public float TempWaitorTime = 0;

    /// <summary>
    /// These fields mirror TalkData's text and timing fields, so both kinds of entry are set up the
    /// same way in the Inspector.
    /// </summary>
    public string[] TalkContents;
    public float WaitTime;

    public float TalkTimeSpan = 2;
    public float TalkHoldOn = 1;
}
