/*
 * Serializable record of a hero's id, name, ownership flag, death time, Pcode and position.
 */
using UnityEngine;

[System.Serializable]
public class NeedReliveHeroModel
{
    public string HeroId = string.Empty;
    public string HeroName = string.Empty;
    public bool IsSelfHero = false;
    public float DieTime;
    public int Pcode;
    public int pos;
}
