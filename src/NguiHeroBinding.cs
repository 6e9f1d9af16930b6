/*
 * Shows a 3D hero model, named by a bound string, under this UI object and keeps each model it has
 * shown in a name-keyed pool. A change to a different non-empty name hides the current model, then
 * reuses the pooled one or creates it through HeroCreator, and reparents and resets it here. An
 * empty value hides the model but keeps it pooled, and a repeat of the same name does nothing.
 * showWight switches the yinying child and DragModels dragging on or off; when it is off, a pose
 * or idle animation loops instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NguiHeroBinding : NguiBinding
{
    private string currentVal = string.Empty;
    private GameObject model;
    private readonly Dictionary<Type, EZData.Property> _properties = new Dictionary<Type, EZData.Property>();
    /// <summary>
    /// Pooled models stay children of this transform while inactive and are never removed from the
    /// pool.
    /// </summary>
    private Dictionary<string, GameObject> modelPoolDic = new Dictionary<string, GameObject>();

    private Animation _animation;
    private AnimationController _anCtr;

    public bool showWight = true;

    public float heroRidus = 1.0f;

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

        if (this.currentVal != currentVal && !string.IsNullOrEmpty(currentVal))
        {
            if (model != null)
            {
                model.SetActive(false);
                model = null;
            }

            //从池中取
            if (modelPoolDic.ContainsKey(currentVal))
            {
                model = modelPoolDic[currentVal];
                model.SetActive(true);
            }
            else
            {
                //英雄
                var panel = NGUITools.FindInParents<UIPanel>(gameObject);
                model = HeroCreator.CreateShowHeroByModelName(currentVal, 0, panel);

            }
                
            if (model != null)
            {
                // This setup runs for both pooled and new models, so changes to showWight or
                // heroRidus apply the next time a model is shown.
                model.transform.parent = transform;
                model.transform.localScale = Vector3.one;
                model.transform.localPosition = Vector3.zero;
                model.transform.localRotation = Quaternion.identity;
                model.GetComponent<CharacterController>().radius = heroRidus;

                Transform yinYin = model.transform.Find("yinying");
                if (yinYin)
                {
                    yinYin.gameObject.SetActive(showWight);
                }

                // Added on first use if the model lacks it; enabled only when showWight is true.
                DragModels drag = model.GetComponent<DragModels>();
                if (drag == null)
                {
                    drag = model.AddComponent<DragModels>();
                }
                drag.enabled = showWight;

                if (!showWight)
                {
                    _anCtr = model.transform.GetComponentInChildren<AnimationController>();
                    _animation = _anCtr.GetComponent<Animation>();
                    // pose_1 loops and pose_2 is set to play once; models without pose_1 fall back
                    // to a looping idle.
                    if (_animation["pose_1"] != null)
                    {
                        _animation["pose_1"].wrapMode = WrapMode.Loop;
                        _animation["pose_2"].wrapMode = WrapMode.Once;
                        _animation.Play("pose_1");
                    }
                    else if (_animation["idle"] != null)
                    {
                        _animation["idle"].wrapMode = WrapMode.Loop;
                        _animation.Play("idle");
                    }
                }

                 
                // Moves the model and all its children onto layer 10 when the root is on another
                // layer.
                if (model.layer != 10)
                {
                    NGUITools.SetLayer(model, 10);
                }
                if (!modelPoolDic.ContainsKey(currentVal))
                {
                    modelPoolDic.Add(currentVal, model);
                }
            }
        }
        else if (string.IsNullOrEmpty(currentVal))
        {
            if (model != null)
            {
                model.SetActive(false);
            }

            model = null;
        }

        // Stored last so the next call can tell a repeat from a new name.
        this.currentVal = currentVal;
    }


}
