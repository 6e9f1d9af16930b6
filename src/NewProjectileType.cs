/*
 * Projectile paths: sent out, sent in, or out and back in.
 */
using UnityEngine;

public enum NewProjectileType
{
    SendOut,
    SendIn,
    SendOutAndIn,
}
