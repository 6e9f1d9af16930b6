/*
 * Field keys for a guild dungeon record: boss total damage, resets, status, timing and reward
 * records.
 */
using UnityEngine;

public enum Guild_fbKey
{
    id,
    cid,
    gid,
    bossTotalHurt,
    resetCount,
    status,
    startTime,
    waitTime,
    rewardRecord,
    rewardTime,
    lastRewardRecord,//上次总奖励记录
}
