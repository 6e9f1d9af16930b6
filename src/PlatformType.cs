/*
 * Target platforms: iPhone 0, Android 1.
 */
using UnityEngine;

public enum PlatformType
{
    iPhone,
    Android,
}
