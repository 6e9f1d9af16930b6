// Stand-in for EZData's BindableAttribute and ModelAliasAttribute.
using System;

namespace EZData
{
    /// <summary>Gives a field or property the name a binding path uses for it.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class BindableAttribute : Attribute
    {
        public readonly string Name;

        public BindableAttribute(string name)
        {
            Name = name;
        }
    }

    /// <summary>Names a context class for the binding editor; it has no effect at run time.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ModelAliasAttribute : Attribute
    {
        public ModelAliasAttribute(string alias) { }
    }
}
