// Stand-in for EZData's NguiVisibilityBinding: shows or hides the widgets, colliders and renderers of its object and children.
using UnityEngine;

public class NguiVisibilityBinding : NguiPropertyBinding<bool>
{
    private bool _value = true;

    /// <summary>Shows the objects while the bound value is false (e.g. an input bar hidden while a channel is closed).</summary>
    public bool Invert;

    /// <summary>When set, shows the objects while the bound value (a state number) is this one, e.g. a store row's buy button at 2 (not bought).</summary>
    public string Is;

    private EZData.Property<string> _text;

    protected override void Bind()
    {
        base.Bind();
        var context = string.IsNullOrEmpty(Is) ? null : GetContext(Path);
        _text = context == null ? null : context.FindProperty<string>(Path, this);
        if (_text != null) _text.OnChange += OnChange;
    }

    protected override void Unbind()
    {
        base.Unbind();
        if (_text != null) _text.OnChange -= OnChange;
        _text = null;
    }

    /// <summary>True when this binding and every visibility binding above it (or beside it) show their objects.</summary>
    public bool ComponentVisible
    {
        get
        {
            for (var t = transform; t != null; t = t.parent)
                foreach (var binding in t.GetComponents<NguiVisibilityBinding>())
                    if (!binding._value) return false;
            return true;
        }
    }

    protected override void OnChange()
    {
        base.OnChange();
        _value = (_text != null ? _text.GetValue() == Is : Value) != Invert;
        Apply(transform, ComponentVisible);
    }

    private static void Apply(Transform t, bool visible)
    {
        foreach (var binding in t.GetComponents<NguiVisibilityBinding>())
            visible &= binding._value;
        foreach (var widget in t.GetComponents<UIWidget>()) widget.enabled = visible;
        foreach (var collider in t.GetComponents<Collider>()) collider.enabled = visible;
        foreach (var renderer in t.GetComponents<Renderer>()) renderer.enabled = visible;
        for (int i = 0; i < t.childCount; i++)
            Apply(t.GetChild(i), visible);
    }
}
