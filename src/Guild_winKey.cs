/*
 * Field keys for a guild win record: two guild ids, a type and a record time.
 */
using UnityEngine;

public enum Guild_winKey
{
    id,
    wgid,
    fgid,
    ftype,
    recTime,
}
