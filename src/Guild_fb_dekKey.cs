/*
 * Field keys for a guild dungeon member record: profile, boss damage, obtains and count.
 */
using UnityEngine;

public enum Guild_fb_dekKey
{
    id,
    uid,
    nickname,
    gid,
    fbid,
    head,
    exp,
    bossHurt,
    obtains,
    dekCount,
}
