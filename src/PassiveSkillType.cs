/*
 * What a passive skill does: nothing, a buff effect, or a buff on the target.
 */
using UnityEngine;

public enum PassiveSkillType
{
    NONE,
    BuffEffect,
    BuffToTarget,
}
