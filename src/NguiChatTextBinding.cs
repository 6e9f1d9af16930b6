/*
 * Binds a chat text to EZData properties and rebuilds the enclosing chat layout when the text
 * changes. Bind fills _properties from Path and subscribes OnChange to each property. Unbind
 * removes those subscriptions and empties the map. OnChange repositions the parent CustomTable and
 * notifies its chatWight only when the text is non-empty.
 */
using System;
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class NguiChatTextBinding : NguiBinding
{
    private CustomTable table;

    private readonly Dictionary<Type, Property> _properties = new Dictionary<Type, Property>();

    public override void Start()
    {
        // The table is looked up before base.Start, so it is in place if binding there raises
        // OnChange.
        table = transform.GetComponentInParent<CustomTable>();
        base.Start();
    }

    protected override void Unbind()
    {
        base.Unbind();

        foreach (var property in _properties)
        {
            property.Value.OnChange -= OnChange;
        }

        // Cleared after unsubscribing so the next Bind starts from an empty map.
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
        // Appending string.Empty turns a null value into "", so the emptiness check covers both.
        var value = GetTextValue(_properties) + string.Empty;
        if (table != null && !string.IsNullOrEmpty(value))
        {
            table.Reposition();
            table.chatWight.Change();
        }
    }
}
