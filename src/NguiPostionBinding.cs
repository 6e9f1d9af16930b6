/*
 * Moves this object's transform to a Vector3 data property found at Path, and applies it again on
 * each property change until Unbind detaches the handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class NguiPostionBinding : NguiBinding
{
	readonly Dictionary<System.Type, EZData.Property> _properties =
		new Dictionary<System.Type, EZData.Property>();


	public override void Awake()
	{
		base.Awake();


		_properties.Add(typeof(Vector3), null);
	}

	protected override void OnChange()
	{
		base.OnChange();

		// Zero is used when no property was found, which places the object at its parent's origin.
		Vector3 vector = Vector3.zero;
		if (_properties[typeof(Vector3)] != null) {
			vector = ((EZData.Property<Vector3>)_properties[typeof(Vector3)]).GetValue();
		}
		this.transform.localPosition = vector;    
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
			// The result is stored even if it is null; the loop below subscribes only non-null
			// entries, and OnChange then falls back to zero.
			_properties[typeof(Vector3)] = context.FindProperty<Vector3>(Path, this);
		}

		foreach (var item in _properties) {
			if (item.Value != null) {
				item.Value.OnChange += OnChange;
			}
		}
	}   
}
