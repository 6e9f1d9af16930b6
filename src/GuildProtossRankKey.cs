/*
 * Field keys for a guild protoss ranking entry: rank, guild profile, contribution and protoss.
 */
using UnityEngine;

public enum GuildProtossRankKey
{
    id,
    rank,
    name,
    icon,
    manifesto,
    contribution,
    protoss,
}
