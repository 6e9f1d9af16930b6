/*
 * Field keys for a guild protoss log entry: user, record type, info and time.
 */
using UnityEngine;

public enum GuildProtossLogKey
{
    id,
    uid,
    rtype,
    info,
    logTime,
}
