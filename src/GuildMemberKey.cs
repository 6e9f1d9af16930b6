/*
 * Field keys for a guild member record: membership and job, profile, contribution, coins, blessing
 * and daily material counts, and protoss loot and safe timestamps.
 */
using UnityEngine;

public enum GuildMemberKey
{
    id,
    uid,
    gid,
    job,
    contribution,
    stateTime,
    nickname,
    head,
    logintime,
    exp,
    recharge,
    guildCoin,
    blessCount,
	dailyMaterial,
    protossLootCount,
    protossLootStamp,
    protossSafeStamp,
    title,
}
