/*
 * Carries an EffectData list set in the inspector; Start does nothing.
 */
using UnityEngine;

public class CommonEffect : MonoBehaviour 
{
    public EffectData[] effectList;

    void Start()
    {
    }
}
