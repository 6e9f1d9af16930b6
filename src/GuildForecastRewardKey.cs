/*
 * Field keys for a guild forecast reward record, a reward type field after the id.
 */
using UnityEngine;

public enum GuildForecastRewardKey
{
    id,
    type_guildForecastReward,
}
