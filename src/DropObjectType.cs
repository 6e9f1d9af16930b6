/*
 * Kinds of dropped object: GoldCoins at 0, Equipment at 1.
 */
using UnityEngine;

public enum DropObjectType
{
    GoldCoins,
    Equipment,
}
