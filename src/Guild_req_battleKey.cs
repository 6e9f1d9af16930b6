/*
 * Field keys for a guild battle request: slot index, member profile, sword, crops and record time.
 */
using UnityEngine;

public enum Guild_req_battleKey
{
    id,
    gid,
    idx,
    uid,
    sword,
    exp,
    head,
    nickname,
    recharge,
    crops,
    recTime,
}
