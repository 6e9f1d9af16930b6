/*
 * Serializable buff data with an AnimationFrame string and an IsMovePosition flag that defaults to
 * true.
 */
using UnityEngine;
using System;

[Serializable()]
public class IsTelesport : BuffDataProbBase
{
    public string AnimationFrame = string.Empty;
    public bool IsMovePosition = true;
}
