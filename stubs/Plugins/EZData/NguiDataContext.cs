// Stand-in for EZData's NguiDataContext: the component that holds the Context the bindings beneath it read.
using System;
using EZData;
using UnityEngine;

public class NguiDataContext : MonoBehaviour, IContext
{
    private Context _context;

    /// <summary>The context set on this object (null until SetContext).</summary>
    public Context Context { get { return _context; } }

    public void SetContext(Context context)
    {
        _context = context;
        // Every binding below re-resolves; each finds its own nearest data context.
        foreach (var binding in GetComponentsInChildren<NguiBinding>(true))
            binding.OnContextChange();
    }

    public Delegate FindCommand(string path, IBinding binding)
    {
        return _context == null ? null : _context.FindCommand(Local(path), binding);
    }

    public Property<T> FindProperty<T>(string path, IBinding binding)
    {
        return _context == null ? null : _context.FindProperty<T>(Local(path), binding);
    }

    public Property<int> FindEnumProperty(string path, IBinding binding)
    {
        return _context == null ? null : _context.FindEnumProperty(Local(path), binding);
    }

    public Collection FindCollection(string path, IBinding binding)
    {
        return _context == null ? null : _context.FindCollection(Local(path), binding);
    }

    internal Property FindRawProperty(string path, IBinding binding)
    {
        return _context == null ? null : _context.FindRawProperty(Local(path), binding);
    }

    /// <summary>A path may start with "../" once per data context to skip upward; this context sees the rest.</summary>
    internal static string Local(string path)
    {
        while (path != null && path.StartsWith("../", StringComparison.Ordinal))
            path = path.Substring(3);
        return path;
    }

    internal static int Depth(string path)
    {
        int depth = 0;
        while (path != null && path.StartsWith("../", StringComparison.Ordinal))
        {
            path = path.Substring(3);
            depth++;
        }
        return depth;
    }
}
