/*
 * Shows a monster model, named by a bound string, under this UI object and pools every model it
 * creates by name. A different non-empty name hides the current model, then reuses the pooled one
 * or builds it through MonsterCreator, and reparents and resets it here. An empty value hides the
 * model but keeps it pooled, and an unchanged name does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NguiMonsterBinding : NguiBinding
{
    private string currentVal = string.Empty;
    private GameObject model;
    private readonly Dictionary<Type, EZData.Property> _properties = new Dictionary<Type, EZData.Property>();
    private Dictionary<string, GameObject> modelPoolDic = new Dictionary<string, GameObject>();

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
        

         
        if (this.currentVal != currentVal && !string.IsNullOrEmpty(currentVal) )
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
                //怪物
                var panel = NGUITools.FindInParents<UIPanel>(gameObject);
                model = MonsterCreator.CreateShowModel(currentVal, panel);

                // DragModels is added only when a model is created, so pooled models keep the
                // component they already have.
                if (model != null && model.GetComponent<DragModels>() == null)
                {
                    model.AddComponent<DragModels>();
                }
            }
                
            if (model != null)
            {
                model.transform.parent = transform;
                model.transform.localScale = Vector3.one;
                model.transform.localPosition = Vector3.zero;
                model.transform.localRotation = Quaternion.identity;
                // Sets layer 10 on the model and its children when the root is on another layer.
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
            // The pooled object remains, so showing the same name again after an empty value
            // reuses it.
            model = null;
        }

        this.currentVal = currentVal;
    }


}
