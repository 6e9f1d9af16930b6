/*
 * Delegates and interfaces for data binding. They carry notifications for property, selection and
 * variable-context changes and for inserts, removals, clears and reorders in collections. They
 * also provide lookups by path string that a binding uses to find commands, properties and
 * collections in a context.
 */
using System;
using System.Collections.Generic;

namespace EZData
{
    public delegate void Command();

    public delegate void ItemInsertDelegate(int position, Context insertedItem);

    public delegate void ItemRemoveDelegate(int position);

    public delegate void ItemsClearDelegate();

    public delegate void ItemsReorderDelegate(int oldPosition, int newPosition);

    public delegate void NotifyPropertyChanged();

    public delegate void SelectionChangeDelegate();

    public delegate void VariableContextChangeDelegate();

    public interface IBinding
    {
        void OnContextChange();
        IList<string> ReferencedPaths { get; }
    }

    public interface IContext
    {
        Delegate FindCommand(string path, IBinding binding);
        Property<T> FindProperty<T>(string path, IBinding binding);
        /// <summary>
        /// Enum-valued properties are looked up as Property&lt;int&gt;, so the caller works with
        /// the underlying integer, not the enum type.
        /// </summary>
        Property<int> FindEnumProperty(string path, IBinding binding);
        Collection FindCollection(string path, IBinding binding);
    }
}
