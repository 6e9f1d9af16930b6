/*
 * Field keys for a guild log entry: title, info and log time.
 */
using UnityEngine;

public enum GuildLogKey
{
    id,
    title,
    info,
    logTime,
}
