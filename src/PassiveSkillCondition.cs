/*
 * When a passive skill applies: no condition, HP below a threshold, or on death.
 */
using UnityEngine;

public enum PassiveSkillCondition
{
    NONE,
    HpLessThan,
    Dead,
}
