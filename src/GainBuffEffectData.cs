/*
 * Serializable pairing of a gain buff type with its effect prefab.
 */
using UnityEngine;

[System.Serializable]
public class GainBuffEffectData
{
    public NGainBuffType gainBuffType;
    public string Gid = string.Empty;
    public GameObject EffectGo;
    public string effectName;
}
