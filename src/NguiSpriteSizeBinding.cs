/*
 * Sizes a UISprite from a Vector2 data property found at Path: x sets width and y sets height, and
 * both are applied again on each property change until Unbind.
 */
using UnityEngine;
using System.Collections.Generic;

public class NguiSpriteSizeBinding : NguiBinding
{
	UISprite sprite;

	readonly Dictionary<System.Type, EZData.Property> _properties =
		new Dictionary<System.Type, EZData.Property>();


	public override void Awake()
	{
		base.Awake();

		// get cached components
		sprite = GetComponent<UISprite>();

		_properties.Add(typeof(Vector2), null);
	}

	protected override void OnChange()
	{
		base.OnChange();

		Vector2 vector = Vector2.zero;
		if (_properties[typeof(Vector2)] != null) {
			vector = ((EZData.Property<Vector2>)_properties[typeof(Vector2)]).GetValue();
		}
		// The cast truncates toward zero, so (12.7, -3.9) gives width 12 and height -3.
		sprite.height = (int)vector.y;
		sprite.width = (int)vector.x;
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
			// A missing context leaves the entry null, so nothing is subscribed, and any OnChange
			// call then sets the sprite to 0 by 0.
			_properties[typeof(Vector2)] = context.FindProperty<Vector2>(Path, this);
		}

		foreach (var item in _properties) {
			if (item.Value != null) {
				item.Value.OnChange += OnChange;
			}
		}
	}   
}
