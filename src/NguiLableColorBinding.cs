/*
 * Keeps a UILabel's color in step with a Color data property found at Path. Awake caches the
 * label, Bind subscribes OnChange, OnChange applies the value and Unbind detaches.
 */
using UnityEngine;
using System.Collections.Generic;

public class NguiLableColorBinding : NguiBinding
{
	UILabel lable;

	readonly Dictionary<System.Type, EZData.Property> _properties =
		new Dictionary<System.Type, EZData.Property>();


	public override void Awake()
	{
		base.Awake();

		// get cached components
		lable = GetComponent<UILabel>();

		_properties.Add(typeof(Color), null);
	}

	protected override void OnChange()
	{
		base.OnChange();

		// White is applied if OnChange runs while no property is bound.
		Color color = Color.white;
		if (_properties[typeof(Color)] != null) {
			color = ((EZData.Property<Color>)_properties[typeof(Color)]).GetValue();
		}
		lable.color = color;    
	}


	protected override void Unbind()
	{
		base.Unbind();

		foreach (var item in _properties) {
			if (item.Value != null) {
				item.Value.OnChange -= OnChange;
				_properties[item.Key] = null;
				// Leaving the loop right after the value is replaced stops the enumerator from
				// advancing over a changed dictionary, which .NET may reject with
				// InvalidOperationException.
				break;
			}
		}        
	}

	protected override void Bind()
	{
		base.Bind();

		var context = GetContext(Path);
		if (context != null) {
			_properties[typeof(Color)] = context.FindProperty<Color>(Path, this);
		}

		foreach (var item in _properties) {
			if (item.Value != null) {
				item.Value.OnChange += OnChange;
			}
		}
	}   
}
