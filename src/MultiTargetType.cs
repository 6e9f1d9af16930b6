/*
 * What several targets are taken relative to: none, the player, or the target.
 */
using UnityEngine;

public enum MultiTargetType
{
    None,
    Player,
    Target,
}
