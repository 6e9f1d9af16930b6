// Stand-in for EZData's Context: a view model whose properties, collections and commands are found by dotted path.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace EZData
{
    // A path is a dotted list of names, e.g. "CurEquipInfo.Name" or "Items.2.Icon". Each name is a
    // [Bindable] name, or X for a member XProperty, or a member name. Inner names may pass through
    // nested contexts, Property values holding a context, and collections (an item index or
    // "SelectedItem"). The last name is a Property, a Collection, or a command: a method without
    // parameters (OnClickXxx) or a delegate member.
    public class Context : IContext
    {
        public Delegate FindCommand(string path, IBinding binding)
        {
            object host;
            string leaf;
            if (!Walk(path, binding, out host, out leaf)) return null;
            var value = PathMembers.Get(host, leaf);
            if (value is Delegate) return (Delegate)value;
            var method = PathMembers.Method(host.GetType(), leaf);
            if (method == null) return null;
            if (method.ReturnType == typeof(void))
                return Delegate.CreateDelegate(typeof(Command), host, method);
            return new Command(() => method.Invoke(host, null));
        }

        public Property<T> FindProperty<T>(string path, IBinding binding)
        {
            var property = FindRawProperty(path, binding);
            return property == null ? null : property.As<T>();
        }

        public Property<int> FindEnumProperty(string path, IBinding binding)
        {
            return FindProperty<int>(path, binding);
        }

        public Collection FindCollection(string path, IBinding binding)
        {
            return Find(path, binding) as Collection;
        }

        internal Property FindRawProperty(string path, IBinding binding)
        {
            return Find(path, binding) as Property;
        }

        private object Find(string path, IBinding binding)
        {
            object host;
            string leaf;
            return Walk(path, binding, out host, out leaf) ? PathMembers.Get(host, leaf) : null;
        }

        /// <summary>Follows every name but the last; a binding is told when a value it passed through changes.</summary>
        private bool Walk(string path, IBinding binding, out object host, out string leaf)
        {
            host = this;
            leaf = null;
            if (string.IsNullOrEmpty(path)) return false;
            var names = path.Trim().Split('.');
            for (int i = 0; i < names.Length - 1 && host != null; i++)
            {
                var collection = host as Collection;
                int index;
                if (collection != null)
                {
                    if (names[i] == "SelectedItem")
                    {
                        collection.AddDependent(binding);
                        host = collection.SelectedBaseItem;
                    }
                    else
                        host = int.TryParse(names[i], out index) ? collection.GetBaseItem(index) : null;
                    continue;
                }
                var value = PathMembers.Get(host, names[i]);
                var property = value as Property;
                if (property != null)
                {
                    property.AddDependent(binding);
                    value = property.BoxedValue;
                }
                host = value;
            }
            leaf = names[names.Length - 1];
            return host != null;
        }
    }

    internal static class PathMembers
    {
        private class Members
        {
            public readonly Dictionary<string, MemberInfo> Bindable = new Dictionary<string, MemberInfo>();
            public readonly Dictionary<string, MemberInfo> Named = new Dictionary<string, MemberInfo>();
            public readonly Dictionary<string, MethodInfo> Methods = new Dictionary<string, MethodInfo>();
        }

        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, Members> Cache = new Dictionary<Type, Members>();

        public static object Get(object host, string name)
        {
            var members = Of(host.GetType());
            MemberInfo member;
            if (!members.Bindable.TryGetValue(name, out member)
                && !(members.Named.TryGetValue(name + "Property", out member) && typeof(Property).IsAssignableFrom(TypeOf(member)))
                && !members.Named.TryGetValue(name, out member))
                return null;
            var field = member as FieldInfo;
            return field != null ? field.GetValue(host) : ((PropertyInfo)member).GetValue(host, null);
        }

        public static MethodInfo Method(Type type, string name)
        {
            MethodInfo method;
            return Of(type).Methods.TryGetValue(name, out method) ? method : null;
        }

        private static Type TypeOf(MemberInfo member)
        {
            var field = member as FieldInfo;
            return field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;
        }

        private static Members Of(Type type)
        {
            lock (Cache)
            {
                Members members;
                if (Cache.TryGetValue(type, out members)) return members;
                members = new Members();
                // The most derived declaration of a name wins.
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (var member in t.GetMembers(Flags))
                    {
                        var property = member as PropertyInfo;
                        if (!(member is FieldInfo) && (property == null || !property.CanRead || property.GetIndexParameters().Length > 0))
                        {
                            var method = member as MethodInfo;
                            if (method != null && !method.IsGenericMethodDefinition && !method.IsSpecialName
                                && method.GetParameters().Length == 0 && !members.Methods.ContainsKey(method.Name))
                                members.Methods[method.Name] = method;
                            continue;
                        }
                        if (!members.Named.ContainsKey(member.Name)) members.Named[member.Name] = member;
                        foreach (BindableAttribute bindable in member.GetCustomAttributes(typeof(BindableAttribute), false))
                            if (!members.Bindable.ContainsKey(bindable.Name)) members.Bindable[bindable.Name] = member;
                    }
                }
                Cache[type] = members;
                return members;
            }
        }
    }
}
