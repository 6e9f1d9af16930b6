/*
 * Kinds of damage a target can be immune to: physical, magic, all, or either of the first two with
 * burst.
 */
using UnityEngine;

public enum ImmuneBuffType
{
    physic,
    magic,
    all,
    physicAndBurst,
    magicAndBurst,
}
