// Stand-in for EZData's Collection and Collection<T>: an observable list of contexts with a selection.
using System.Collections.Generic;
using UnityEngine;

namespace EZData
{
    public abstract class Collection
    {
        public event ItemInsertDelegate OnItemInsert;
        public event ItemRemoveDelegate OnItemRemove;
        public event ItemsClearDelegate OnItemsClear;
        public event SelectionChangeDelegate OnSelectionChange;

        protected readonly List<Context> _items = new List<Context>();
        private readonly bool _log;
        private int _selectedIndex = -1;
        private readonly Dependents _dependents = new Dependents();

        protected Collection(bool log)
        {
            _log = log;
        }

        public int ItemsCount { get { return _items.Count; } }

        public Context GetBaseItem(int index)
        {
            return index >= 0 && index < _items.Count ? _items[index] : null;
        }

        internal Context SelectedBaseItem { get { return GetBaseItem(_selectedIndex); } }

        public void AddItem(Context item)
        {
            _items.Add(item);
            Log("insert", _items.Count - 1);
            if (OnItemInsert != null) OnItemInsert(_items.Count - 1, item);
        }

        protected bool RemoveBaseItem(Context item)
        {
            int position = _items.IndexOf(item);
            if (position < 0) return false;
            _items.RemoveAt(position);
            Log("remove", position);
            if (OnItemRemove != null) OnItemRemove(position);
            if (position == _selectedIndex) SetSelection(-1);
            else if (position < _selectedIndex) _selectedIndex--;
            return true;
        }

        public void BaseClear()
        {
            _items.Clear();
            Log("clear", 0);
            if (OnItemsClear != null) OnItemsClear();
            SetSelection(-1);
        }

        /// <summary>Selects the item at index; an index outside the list (e.g. -1) clears the selection.</summary>
        public void SelectItem(int index)
        {
            SetSelection(index >= 0 && index < _items.Count ? index : -1);
        }

        private void SetSelection(int index)
        {
            if (index == _selectedIndex) return;
            _selectedIndex = index;
            if (OnSelectionChange != null) OnSelectionChange();
            _dependents.Notify();
        }

        internal void AddDependent(IBinding binding) { _dependents.Add(binding); }

        private void Log(string what, int position)
        {
            if (_log) Debug.Log(GetType().Name + " " + what + " at " + position + ", count " + _items.Count);
        }
    }

    public class Collection<T> : Collection where T : Context
    {
        public Collection(bool log = false) : base(log)
        {
        }

        public int Count { get { return _items.Count; } }

        public T GetItem(int index)
        {
            return (T)GetBaseItem(index);
        }

        public T this[int index]
        {
            get { return (T)_items[index]; }
        }

        public void Add(T item)
        {
            AddItem(item);
        }

        public bool Remove(T item)
        {
            return RemoveBaseItem(item);
        }

        public void Clear()
        {
            BaseClear();
        }
    }
}
