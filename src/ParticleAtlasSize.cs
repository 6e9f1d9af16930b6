/*
 * Particle atlas sizes; member values are 0 to 2, not the numbers in their names (size_1024 is 1).
 */
using UnityEngine;

public enum ParticleAtlasSize
{
    size_512,
    size_1024,
    size_2048,
}
