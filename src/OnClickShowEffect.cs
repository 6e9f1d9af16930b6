/*
 * On click, restarts every particle system under target, or under this object when target is
 * unset, then moves target to this object's world position.
 */
using UnityEngine;

public class OnClickShowEffect : MonoBehaviour {
    private ParticleSystem[] effects;

    public Transform target;

    void Start()
    {
        // Systems are gathered once, so any added later are not played.
        effects = target ? target.GetComponentsInChildren<ParticleSystem>() : GetComponentsInChildren<ParticleSystem>();
    }

    void OnClick()
    {
        PlayEffects(true);
    }

    void PlayEffects(bool isPlay)
    {
        for (int i = 0; i < effects.Length; i++)
        {
            PlayEffect(isPlay, effects[i]);
        }

        if (target)
        {
            target.position = transform.position;
        }
    }

    void PlayEffect(bool isPlay, ParticleSystem effect)
    {
        if (isPlay)
        {
            effect.renderer.enabled = true;
            effect.Clear();
            effect.Play();
        }
        else
        {
            effect.Stop();
            effect.renderer.enabled = false;
        }
    }
}
