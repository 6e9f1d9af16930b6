/*
 * Copies an int data property found at Path into the ID of the attached RedPointControl's
 * redPointData, updating it whenever the property changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class RedPointControlBinding : NguiBinding
{
	RedPointControl control; 

	readonly Dictionary<System.Type, EZData.Property> _properties =
		new Dictionary<System.Type, EZData.Property>();


	public override void Awake()
	{
		base.Awake();

		// get cached components
		control = GetComponent<RedPointControl>();

		_properties.Add(typeof(int), null);
	}

	protected override void OnChange()
	{
		base.OnChange();

		// ID falls back to 0 while no property is bound.
		int iD = 0;
		if (_properties[typeof(int)] != null) {
			iD = ((EZData.Property<int>)_properties[typeof(int)]).GetValue();
		}
		control.redPointData.ID = iD;    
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
			// Assigning through the indexer replaces the null placed in Awake; Unbind resets it to
			// null, so a later Bind starts from an empty entry.
			_properties[typeof(int)] = context.FindProperty<int>(Path, this);
		}

		foreach (var item in _properties) {
			if (item.Value != null) {
				item.Value.OnChange += OnChange;
			}
		}
	}
}
