/*
 * Keeps a UIGrid's cell size in step with a Vector2 data property. Bind finds the property at Path
 * and subscribes OnChange, OnChange copies x to cellWidth and y to cellHeight, and Unbind
 * unsubscribes.
 */
using UnityEngine;
using System.Collections.Generic;

public class NguiGridCellSizeBinding : NguiBinding
{
	UIGrid grid;


	readonly Dictionary<System.Type, EZData.Property> _properties =
		new Dictionary<System.Type, EZData.Property>();


	public override void Awake()
	{
		base.Awake();

		// get cached components
		grid = GetComponent<UIGrid>();

		// The Vector2 key must exist before OnChange reads it, because the indexer throws on a
		// missing key; a null value means no property is bound.
		_properties.Add(typeof(Vector2), null);
	}

	protected override void OnChange()
	{
		base.OnChange();

		Vector2 vector = Vector2.zero;
		if (_properties[typeof(Vector2)] != null) {
			vector = ((EZData.Property<Vector2>)_properties[typeof(Vector2)]).GetValue();
		}
		grid.cellHeight = vector.y;
		grid.cellWidth = vector.x;
		// Lays the grid out again only after both sizes are set, so one change moves the children
		// once.
		grid.Reposition ();    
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
