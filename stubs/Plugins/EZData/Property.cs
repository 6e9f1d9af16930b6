// Stand-in for EZData's Property and Property<T>: an observable value that bindings follow.
using System;
using System.Collections.Generic;

namespace EZData
{
    public abstract class Property
    {
        public event NotifyPropertyChanged OnChange;

        private readonly Dependents _dependents = new Dependents();
        private Dictionary<Type, Property> _views;

        internal abstract object BoxedValue { get; }
        internal abstract Type ValueType { get; }

        /// <summary>Raises OnChange even when the value was set again unchanged.</summary>
        public void OnValueChanged()
        {
            if (OnChange != null)
                OnChange();
            // Bindings whose path passes through this value re-resolve it; destroyed ones are dropped.
            _dependents.Notify();
        }

        internal void AddDependent(IBinding binding) { _dependents.Add(binding); }

        /// <summary>This value seen as a Property<T> (same object when the types match, else a converted read-only mirror).</summary>
        internal Property<T> As<T>()
        {
            var self = this as Property<T>;
            if (self != null) return self;
            if (!ValueConvert.CanConvert(ValueType, typeof(T))) return null;
            if (_views == null) _views = new Dictionary<Type, Property>();
            Property view;
            if (!_views.TryGetValue(typeof(T), out view))
            {
                var mirror = new Property<T>();
                mirror.SetRaw(ValueConvert.To<T>(BoxedValue));
                OnChange += () => { mirror.SetRaw(ValueConvert.To<T>(BoxedValue)); mirror.OnValueChanged(); };
                _views[typeof(T)] = view = mirror;
            }
            return (Property<T>)view;
        }
    }

    public class Property<T> : Property
    {
        private T _value;

        public T GetValue()
        {
            return _value;
        }

        public void SetValue(T value)
        {
            if (EqualityComparer<T>.Default.Equals(_value, value)) return;
            _value = value;
            OnValueChanged();
        }

        /// <summary>forceNotify raises OnChange even when the value is unchanged.</summary>
        public void SetValue(T value, bool forceNotify)
        {
            if (forceNotify) { _value = value; OnValueChanged(); }
            else SetValue(value);
        }

        internal void SetRaw(T value)
        {
            _value = value;
        }

        internal override object BoxedValue { get { return _value; } }
        internal override Type ValueType { get { return typeof(T); } }

        public override string ToString()
        {
            return ValueConvert.To<string>(_value);
        }
    }

    /// <summary>The conversions a binding may ask for when the bound value has another type (text, flags, numbers, enums).</summary>
    internal static class ValueConvert
    {
        public static bool CanConvert(Type from, Type to)
        {
            if (to.IsAssignableFrom(from) || to == typeof(string) || to == typeof(bool)) return true;
            return IsNumber(to) && (IsNumber(from) || from.IsEnum || from == typeof(bool) || from == typeof(string));
        }

        public static T To<T>(object value)
        {
            var to = typeof(T);
            if (value is T) return (T)value;
            if (to == typeof(string))
                return (T)(object)(value == null ? string.Empty : value.ToString());
            if (to == typeof(bool))
            {
                bool b;
                if (value == null) b = false;
                else if (value is string) b = (string)value != string.Empty && !bool.FalseString.Equals((string)value, StringComparison.OrdinalIgnoreCase) && (string)value != "0";
                else if (IsNumber(value.GetType()) || value.GetType().IsEnum) b = Convert.ToDouble(value) != 0;
                else b = true;
                return (T)(object)b;
            }
            if (IsNumber(to) && value != null)
            {
                double d;
                if (value is string) { if (!double.TryParse((string)value, out d)) d = 0; }
                else d = Convert.ToDouble(value);
                return (T)Convert.ChangeType(d, to);
            }
            return default(T);
        }

        private static bool IsNumber(Type t)
        {
            return t == typeof(int) || t == typeof(float) || t == typeof(double) || t == typeof(long)
                || t == typeof(short) || t == typeof(byte) || t == typeof(uint) || t == typeof(decimal);
        }
    }

    // The bindings whose path passes through a value: they re-resolve it when it changes; destroyed ones are dropped.
    internal sealed class Dependents
    {
        private List<IBinding> _list;

        public void Add(IBinding binding)
        {
            if (binding == null) return;
            if (_list == null) _list = new List<IBinding>();
            if (!_list.Contains(binding)) _list.Add(binding);
        }

        public void Notify()
        {
            if (_list == null) return;
            _list.RemoveAll(b => b is UnityEngine.Object && (UnityEngine.Object)b == null);
            foreach (var binding in _list.ToArray())
                binding.OnContextChange();
        }
    }
}
