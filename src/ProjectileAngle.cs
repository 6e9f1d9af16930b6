/*
 * Serializable entry pairing an angle with a wait time.
 */
using System;

[Serializable]
public class ProjectileAngle
{
    public float Angle;
    public float waitTime;
}
