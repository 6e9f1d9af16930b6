/*
 * Control effects a target can be immune to, explicitly numbered 1 to 10, so 0 names no effect.
 */
using UnityEngine;

public enum ImmunityBuffType
{
    IsInjury = 1,
    IsParalysis = 2,
    IsFear = 3,
    IsRidicule = 4,
    IsSilence = 5,
    IsLiftOff = 6,
    IsLandification = 7,
    IsGather = 8,
    IsDisarm = 9,
    skillLock = 10,
}
