/*
 * Press directions: Left, Right, Top, Bottom, numbered 0 to 3.
 */
using UnityEngine;

public enum PressDirection
{
    Left,
    Right,
    Top,
    Bottom
}
