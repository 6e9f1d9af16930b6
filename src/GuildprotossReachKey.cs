/*
 * Field keys for a guild protoss reach record, one reward type field after the id.
 */
using UnityEngine;

// 公会祈福领奖
public enum GuildprotossReachKey {
    id,
    type_guildProtossReach,
}
