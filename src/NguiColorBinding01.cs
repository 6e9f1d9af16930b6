/*
 * Applies a ColorList from the data context to the UILabel on the same object, setting its
 * gradient top, gradient bottom and effect colour together. Awake caches the label and registers
 * the ColorList key with no property yet. Bind looks up a ColorList property at Path and
 * subscribes OnChange, and Unbind unsubscribes it and clears the entry. On every change OnChange
 * reads the value and passes it to SetColor. When nothing is bound, a new ColorList is used, so
 * all three colours become white.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using EZData;


    /// <summary>
    /// Label双键颜色属性对象
    /// </summary>
    public class ColorList
    {
        /// <summary>
        /// 渐变顶端颜色
        /// </summary>
        public Color gradientTop = Color.white;
        /// <summary>
        /// 渐变底部颜色
        /// </summary>
        public Color gradientBottom = Color.white;
        /// <summary>
        /// 效果边框颜色
        /// </summary>
        public Color effectColor = Color.white;
    }

    public class NguiColorBinding01 : NguiBinding
    {
        /// <summary>
        /// Holds the single ColorList entry, keyed by type: null until Bind finds a property, and
        /// null again after Unbind.
        /// </summary>
        readonly Dictionary<Type, Property> _properties = new Dictionary<Type, Property>();
        private UILabel lable;

        public override void Awake()
        {
            base.Awake();
            lable = gameObject.GetComponent<UILabel>();
            _properties.Add(typeof(ColorList), null);
        }

        protected override void OnChange()
        {
            base.OnChange();
            var value = new ColorList();
            if (_properties[typeof(ColorList)] != null)
            {
                // A bound property can still return null here; SetColor then leaves the label
                // unchanged, whereas the unbound case above applies white.
                value = ((Property<ColorList>)_properties[typeof(ColorList)]).GetValue();
            }
            SetColor(ref lable,value);
        }

        private void SetColor(ref UILabel uiLable,ColorList color)
        {
            // A null list skips all three assignments, so the label keeps whatever colours it
            // already has.
            if (color == null)
            {
                return;
            }
            uiLable.gradientTop = color.gradientTop;
            uiLable.gradientBottom = color.gradientBottom;
            uiLable.effectColor = color.effectColor;
        }

        protected override void Unbind()
        {
            base.Unbind();
            foreach (var item in _properties)
            {
                if (item.Value != null)
                {
                    item.Value.OnChange -= OnChange;
                    _properties[item.Key] = null;
                    // Stops straight after writing to the dictionary it is enumerating; ColorList
                    // is its only key.
                    break;
                }
            }
        }

        protected override void Bind()
        {
            base.Bind();
            NguiDataContext con = GetContext(Path);
            if (con != null)
                _properties[typeof(ColorList)] = con.FindProperty<ColorList>(Path, this);

            foreach (var item in _properties)
            {
                if (item.Value != null)
                    item.Value.OnChange += OnChange;
            }
        }
    }
