/*
 * Horizontal facing, with Left at 0 and Right at 1.
 */
using UnityEngine;

public enum DirctionType
{
    Left,
    Right,
}
