/*
 * Field keys for a guild battle forecast record: user, own and target guild ids, rank and record
 * time.
 */
using UnityEngine;

public enum GuildBattleForecastKey
{
    id,
    uid,
    ugid,
    tgid,
    trank,
    recTime,
}
