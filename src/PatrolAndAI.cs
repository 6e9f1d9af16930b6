using UnityEngine;
using System;

/// <summary>
/// AI 在巡逻是需要的东西
/// </summary>
[System.Serializable]
public class PatrolAndAI
{
    /// <summary>
    /// The AI this patrol data belongs to.
    /// </summary>
    public AI SelfAI ;
    /// <summary>
    /// Seconds to wait before moving on.
    /// </summary>
    public float WaitTime;
}
