/*
 * Plays or stops every particle system under this object according to a bound value. Any non-empty
 * value restarts them all from a cleared state. An empty value stops them and hides their
 * renderers, and also clears live particles when clearWhenStop is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NguiEffectBinding : NguiBinding
{
    private string currentVal = string.Empty;
    private ParticleSystem[] effects;
    public bool clearWhenStop = false;

    private readonly Dictionary<Type, EZData.Property> _properties = new Dictionary<Type, EZData.Property>();

    public override void Awake()
    {
        base.Awake();

        // Collected once; playOnAwake is turned off so nothing plays until a bound value arrives.
        effects = GetComponentsInChildren<ParticleSystem>();
        foreach (var i in effects)
        {
            i.playOnAwake = false;
        }
    }


    protected override void Unbind()
    {
        base.Unbind();
        foreach (var property in _properties)
        {
            property.Value.OnChange -= OnChange;
        }
        _properties.Clear();
    }

    protected override void Bind()
    {
        base.Bind();
        FillTextProperties(_properties, Path);

        foreach (var property in _properties)
        {
            property.Value.OnChange += OnChange;
        }
    }


    protected override void OnChange()
    {
        base.OnChange();
        string currentVal = GetTextValue(_properties) + string.Empty;

        if (!string.IsNullOrEmpty(currentVal))
        {
            PlayEffects(true);
        }
        else
        {
            PlayEffects(false);
        }
    }


    void PlayEffects(bool isPlay)
    {
        for (int i = 0; i < effects.Length; i++)
        {
            PlayEffect(isPlay, effects[i]);
        }
    }

    void PlayEffect(bool isPlay, ParticleSystem effect)
    {
        if (isPlay)
        {
            effect.renderer.enabled = true;
            // Clearing before Play makes a replay start fresh instead of adding to particles still
            // alive.
            effect.Clear();
            effect.Play();
        }
        else
        {
            effect.Stop();
            effect.renderer.enabled = false;
            if (clearWhenStop)
            {
                effect.Clear();
            }
        }
    }
}
