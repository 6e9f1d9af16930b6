/*
 * Field keys for a guild battle ranking entry: guild id, name, icon, protoss, contribution, rank
 * and time.
 */
using UnityEngine;

public enum Guild_battle_rankKey
{
    id,
    gid,
    gname,
    gicon,
    gprotoss,
    gcontribution,
    rank,
    recTime,
}
