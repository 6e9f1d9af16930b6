// Stand-in for Unity's script attributes (inspector and editor markers; RequireComponent is read by AddComponent).
using System;

namespace UnityEngine
{
    public sealed class HideInInspectorAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponentAttribute : Attribute
    {
        public readonly Type m_Type0;
        public RequireComponentAttribute(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditModeAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenuAttribute : Attribute
    {
        /// <summary>
        /// The item name is dropped here, unlike Unity, which keeps it in menuItem.
        /// </summary>
        public ContextMenuAttribute(string itemName) { }
    }
}
