/*
 * Field keys for a guild team win record: three ids and a record time.
 */
using UnityEngine;

public enum Guild_team_winKey
{
    id,
    wid,
    fid,
    gwid,
    recTime,
}
