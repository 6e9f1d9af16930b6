/*
 * Serializable pair of an AI reference and an IsChangeIcon flag.
 */
using UnityEngine;

[System.Serializable]
public class AISilenceModel
{
    public AI CurrentAi;
    public bool IsChangeIcon;
}
