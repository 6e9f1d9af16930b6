/*
 * Field keys for a guild ranking reward record: one reward type field after the id.
 */
using UnityEngine;

// 公会祈福领奖
public enum GuildRankingRewardKey {
    id,
    type_guildRankingReward,
}
