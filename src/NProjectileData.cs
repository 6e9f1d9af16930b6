/*
 * Serializable projectile settings. It holds the animation name, maximum distance, a position, out
 * and in effects, radius, speeds, hit sound, ProjectileAngle entries, the projectile type and a
 * follow flag.
 */
using System;
using UnityEngine;

[Serializable]
public class NProjectileData
{
    public string aniName;
    public float MaxDistance;
    public Vector3 Pos;
    public GameObject MoveOutEffect;
    public GameObject MoveInEffect;
    public float BeginAndEndRadius;
    public float MoveSpeed;
    public float yVelocity;
    public AudioClip hitSound;
    public ProjectileAngle[] projectileAngle;
    public NewProjectileType nProjectileType;
    public bool IsFollow;
}
