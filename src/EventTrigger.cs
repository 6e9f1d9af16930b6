/*
 * Holds one trigger's inspector settings for several kinds of condition, each checked by its own
 * IsBeTrigger_ method that callers feed with game events. The methods keep state between calls: a
 * running kill count, the parsed list of reach names with its target array, and the cached AI of
 * the hp target.
 */
using System;
using UnityEngine;

[Serializable]
public class EventTrigger
{
    public string name;

    public EventBase eventBase;
    public string eventName;
    public EventBaseItem[] events;
    //- kill roles
    public string isKillRolesName = string.Empty;
    public bool isAvaliable = true;
    public bool isKillRoles;
    public int isKillRolesCount;
    public bool isKillOneRole;

    public GameObject isKillOneRolerTarget;
    //- reach a destination
    public bool isReach;
    public string isReachTargetNames;

    public GameObject isReachDestination;

    public float isReachRange;
    //- hp less
    public bool isHpLess;

    public GameObject isHpLessTarget;
    public string isHpLessTargetName;
    public float isHpLessPercent;
    //- role play skill
    public bool isRolePlaySkill;

    public GameObject isPlaySkillTarget;
    public string playSkillName;


    /// <summary>
    /// Counts matching kills over the trigger's lifetime; nothing here resets it.
    /// </summary>
    int _isKillRolesCount;
    GameObject[] _isReachTargets;
    string[] _isReachTargetNames;
    AI _isHpLessAi;

    //- rolePlaySkill
    public bool IsBeTrigger_rolePlaySkill(string targetName, string skillName)
    {
        // Compares by GameObject name, so any object named like isPlaySkillTarget matches;
        // isPlaySkillTarget must be assigned.
        return targetName == isPlaySkillTarget.name && skillName == playSkillName;
    }
    //- kill roles
    public bool IsBeTrigger_isKillRoles(string name)
    {
        // Only kills whose name equals isKillRolesName count. With isKillRolesCount 3 the third
        // match returns true, and later matches keep returning true because the counter keeps
        // rising.
        if (name == isKillRolesName)
        {
            _isKillRolesCount++;
            if (_isKillRolesCount >= isKillRolesCount)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsBeTrigger_isKillOneRole(GameObject target)
    {
        if (target == isKillOneRolerTarget)
        {
            return true;
        }
        return false;
    }

    //- reach a destination
    public bool IsBeTrigger_isReach()
    {
        // Parsed only once: "player" in any letter case expands to the three player names, so
        // "Player,Boss" becomes "Player1,Player2,Player3,Boss", is written back to
        // isReachTargetNames and is split into four names.
        if (_isReachTargetNames == null)
        {
            string[] tmp = isReachTargetNames.Split(',');
            for (int i = 0; i < tmp.Length; i++)
            {
                if (tmp[i].ToLower() == "player")
                {
                    tmp[i] = "Player1,Player2,Player3";
                }
            }

            string str = string.Empty;
            for (int i = 0; i < tmp.Length; i++)
            {
                if (i == tmp.Length - 1)
                {
                    str += tmp[i];
                }
                else
                {
                    str += tmp[i] + ",";
                }
            }
            isReachTargetNames = str;

            if (isReachTargetNames.ToLower() == "player")
            {
                _isReachTargetNames = new string[3] { "Player1", "Player2", "Player3" };
            }
            else
            {
                _isReachTargetNames = isReachTargetNames.Split(',');
            }
        }
        if (_isReachTargets == null && _isReachTargetNames.Length > 0)
            _isReachTargets = new GameObject[_isReachTargetNames.Length];
        if (_isReachTargets != null)
        {
            for (int i = 0; i < _isReachTargets.Length; i++)
            {
                // Targets are looked up again on every call, so objects spawned after the first
                // check are still found.
                _isReachTargets[i] = MonoSingleton<LevelManager>.instance.FindTarget(_isReachTargetNames[i]);
                if (_isReachTargets[i] != null)
                {
                    if (isReachDestination == null)
                    {
                        Debuger.LogError("no reach destination:" + eventName);
                    }
                    float sqrDis = Vector3.SqrMagnitude(_isReachTargets[i].transform.position - isReachDestination.transform.position);

                    // Squared distances avoid a square root: range 5 passes when sqrDis is below
                    // 25. The first target inside the range returns true.
                    if (sqrDis < isReachRange * isReachRange)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }
    //- hp less
    public bool IsBeTrigger_isHpLess()
    {
        // The name lookup runs only while no target object is assigned, and the AI is cached once
        // found.
        if (!string.IsNullOrEmpty(isHpLessTargetName) && isHpLessTarget == null)
        {
            isHpLessTarget = MonoSingleton<LevelManager>.instance.FindTarget(isHpLessTargetName);
        }
        if (_isHpLessAi == null && isHpLessTarget != null)
        {
            _isHpLessAi = MonoSingleton<LevelManager>.instance.FindTargetAIByObject(isHpLessTarget);
        }

        if (_isHpLessAi != null && _isHpLessAi.IsON)
        {
            // Fires at or below the fraction: hp 300 of MaxHp 1000 gives 0.3, which passes when
            // isHpLessPercent is 0.3. An AI whose IsON is false never fires.
            if (_isHpLessAi.status.hp / (float)_isHpLessAi.MaxHp <= isHpLessPercent)
            {
                return true;
            }
        }
        return false;
    }
}
