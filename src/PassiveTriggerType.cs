/*
 * Events that trigger a passive: none, being attacked, HP under a threshold, a kill, or death.
 */
using UnityEngine;

public enum PassiveTriggerType
{
    none,
    BeAttack,
    HpUnder,
    KillEnemy,
    Dead,
}
