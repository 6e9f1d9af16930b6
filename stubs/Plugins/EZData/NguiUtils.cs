// Stand-in for EZData's NguiUtils: hierarchy look-ups used by pages.
using System.Collections.Generic;
using UnityEngine;

public static class NguiUtils
{
    /// <summary>The first object named name in root's hierarchy (root included, inactive ones too), or null.</summary>
    public static GameObject GetGameObjectByName(GameObject root, string name)
    {
        if (root == null) return null;
        if (root.name == name) return root;
        var t = root.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            var found = GetGameObjectByName(t.GetChild(i).gameObject, name);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>Every component in root's hierarchy (inactive ones too) that is a T; T may be an interface.</summary>
    public static T[] GetComponentsInChildrenAs<T>(GameObject root) where T : class
    {
        var result = new List<T>();
        if (root == null) return result.ToArray();
        foreach (var component in root.GetComponentsInChildren<Component>(true))
        {
            var match = component as T;
            if (match != null) result.Add(match);
        }
        return result.ToArray();
    }
}
