/*
 * Field keys for a guild user record: guild and user ids, profile, sword and crops.
 */
using UnityEngine;

public enum GuildUserDataKey
{
    id,
    gid,
    uid,
    exp,
    recharge,
    head,
    nickname,
    sword,
    crops,
}
