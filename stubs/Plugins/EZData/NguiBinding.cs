// Stand-in for EZData's NguiBinding: the base of every binding component; binds its Path at Start and on context change.
using System;
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class NguiBinding : MonoBehaviour, IBinding
{
    public string Path;

    private bool _started;
    private bool _destroyed;

    public IList<string> ReferencedPaths { get { return new[] { Path }; } }

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        _started = true;
        Bind();
        OnChange();
    }

    protected virtual void OnDestroy()
    {
        _destroyed = true;
        Unbind();
    }

    public void OnContextChange()
    {
        // Before Start the binding is not bound yet; Start binds against the context of that time.
        if (!_started || _destroyed) return;
        Unbind();
        Bind();
        OnChange();
    }

    protected virtual void Bind()
    {
    }

    protected virtual void Unbind()
    {
    }

    protected virtual void OnChange()
    {
    }

    /// <summary>The nearest data context on this object or above it, one more up for each leading "../" of path.</summary>
    protected NguiDataContext GetContext(string path)
    {
        int skip = NguiDataContext.Depth(path);
        for (var t = transform; t != null; t = t.parent)
        {
            var context = t.GetComponent<NguiDataContext>();
            if (context != null && skip-- == 0)
                return context;
        }
        return null;
    }

    /// <summary>Puts the property at path, whatever its value type, into properties under that type.</summary>
    protected void FillTextProperties(Dictionary<Type, Property> properties, string path)
    {
        var context = GetContext(path);
        var property = context == null ? null : context.FindRawProperty(path, this);
        if (property != null)
            properties[property.ValueType] = property;
    }

    /// <summary>The text of the first bound value ("" when nothing is bound).</summary>
    protected string GetTextValue(Dictionary<Type, Property> properties)
    {
        foreach (var property in properties.Values)
            if (property != null)
                return property.ToString();
        return string.Empty;
    }
}
