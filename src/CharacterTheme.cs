/*
 * Character themes; None is set to -1 so that default(CharacterTheme) is Crystal (0), not None.
 */
using UnityEngine;

public enum CharacterTheme
{
    None = -1,
    Crystal = 0,
    Nature = 1,
    Water = 2,
    Darkness = 3,
    Fire = 4,
    Star = 5,
    Hero = 6,
}
