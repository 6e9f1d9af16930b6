/*
 * Whether music loops: Loop 0, NoLoop 1.
 */
using UnityEngine;

public enum MusicPlayType
{
    Loop,
    NoLoop,
}
