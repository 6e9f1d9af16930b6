/*
 * Field keys for a guild protoss reward record: ranking reward and rank name.
 */
using UnityEngine;

public enum GuildProtossRewardKey
{
    id,
    protossRankingReward,
    rankName,
}
