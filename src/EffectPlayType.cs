/*
 * Declares two enums: the vertical anchor where an effect is based (bottom, center, top), and
 * which characters an effect plays on, from all to players, mobs or both.
 */
using UnityEngine;

public enum EffectBaseY
{
    Bottom, Center, Top
}

public enum EffectPlayType
{
    All,
    Player,
    Mob,
    PlayerAndMob,
}
