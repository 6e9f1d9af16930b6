/*
 * Sizes a UIWidget from a Vector2 data property at Path. Awake caches the widget and seeds the
 * table, Bind subscribes OnChange, OnChange writes the size and Unbind detaches.
 */
using UnityEngine;
using System.Collections.Generic;

public class NguiWidgetSizeBinding : NguiBinding
{
	UIWidget widget;

	readonly Dictionary<System.Type, EZData.Property> _properties =
		new Dictionary<System.Type, EZData.Property>();


	public override void Awake()
	{
		base.Awake();

		// get cached components
		widget = GetComponent<UIWidget>();

		// Bind and OnChange both index by typeof(Vector2), so this entry must be added here first;
		// its null value marks that no property is bound.
		_properties.Add(typeof(Vector2), null);
	}

	protected override void OnChange()
	{
		base.OnChange();

		Vector2 vector = Vector2.zero;
		if (_properties[typeof(Vector2)] != null) {
			vector = ((EZData.Property<Vector2>)_properties[typeof(Vector2)]).GetValue();
		}
		// The int cast drops fractions, so 99.9 becomes 99.
		widget.height = (int)vector.y;
		widget.width = (int)vector.x;    
	}


	protected override void Unbind()
	{
		base.Unbind();

		foreach (var item in _properties) {
			if (item.Value != null) {
				item.Value.OnChange -= OnChange;
				_properties[item.Key] = null;
				break;
			}
		}        
	}

	protected override void Bind()
	{
		base.Bind();

		var context = GetContext(Path);
		if (context != null) {
			_properties[typeof(Vector2)] = context.FindProperty<Vector2>(Path, this);
		}

		foreach (var item in _properties) {
			if (item.Value != null) {
				item.Value.OnChange += OnChange;
			}
		}
	}   
}
