/*
 * Mission difficulties numbered 1 to 3; default(MissionType) is 0, which names none.
 */
using UnityEngine;

public enum MissionType
{
    Normal = 1,
    Elite = 2,
    Nightmare = 3,
}
