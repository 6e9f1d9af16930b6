/*
 * Field keys for a personal protoss ranking entry: rank, base and loot protoss, sword, profile and
 * recharge.
 */
using UnityEngine;

public enum PersonProtossRankKey
{
    uid,
    rank,
    baseProtoss,
    lootProtoss,
    sword,
    exp,
    nickname,
    head,
    recharge,
}
