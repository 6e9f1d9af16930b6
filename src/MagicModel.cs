/*
 * Plain holder for a magic cast's effect and hit prefabs, its target object and the AI being hit.
 */
using UnityEngine;

[HideInInspector]
public class MagicModel
{
    public GameObject MagicEffect;
    public GameObject MagicHit;

    public GameObject TargetGo;
    public AI BeHitterAI;
}
