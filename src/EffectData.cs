using System;

/// <summary>
/// One effect entry of a CommonEffect list, filled in the Inspector.
/// </summary>
[Serializable]
public class EffectData
{
}
