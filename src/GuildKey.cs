/*
 * Field keys for a guild record: profile, member count, contribution, material, join limits,
 * creation time and blessing progress.
 */
using UnityEngine;

public enum GuildKey
{
    id,
    name,
    icon,
    manifesto,
    curMembers,
    contribution,
    material,
    limitType,
    requireLv,
    createTime,
    protoss,
	blessProgress,
}
