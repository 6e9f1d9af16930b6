// Stand-in for EZData's NguiListBinding: keeps one copy of the item template per collection item under its UIGrid/UITable.
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class NguiListBinding : NguiBinding
{
    internal Collection BoundCollection;

    private GameObject _template;
    private readonly List<GameObject> _items = new List<GameObject>();

    public override void Start()
    {
        FindTemplate();
        base.Start();
    }

    private void FindTemplate()
    {
        if (_template != null) return;
        var holder = GetComponent<NguiListItemTemplate>();
        _template = holder != null ? holder.Template : null;
        if (_template == null && transform.childCount > 0)
            _template = transform.GetChild(0).gameObject;
        // A template inside the list stays as an inactive last child.
        if (_template != null && _template.transform.parent == transform)
            _template.SetActive(false);
    }

    protected override void Bind()
    {
        base.Bind();
        var context = GetContext(Path);
        BoundCollection = context == null ? null : context.FindCollection(Path, this);
        if (BoundCollection == null) return;
        BoundCollection.OnItemInsert += OnItemInsert;
        BoundCollection.OnItemRemove += OnItemRemove;
        BoundCollection.OnItemsClear += OnItemsClear;
    }

    protected override void Unbind()
    {
        base.Unbind();
        if (BoundCollection == null) return;
        BoundCollection.OnItemInsert -= OnItemInsert;
        BoundCollection.OnItemRemove -= OnItemRemove;
        BoundCollection.OnItemsClear -= OnItemsClear;
        BoundCollection = null;
    }

    /// <summary>Rebuilds every item from the collection bound now.</summary>
    protected override void OnChange()
    {
        base.OnChange();
        RemoveAll();
        if (BoundCollection != null)
            for (int i = 0; i < BoundCollection.ItemsCount; i++)
                Insert(i, BoundCollection.GetBaseItem(i));
        Reposition();
    }

    private void OnItemInsert(int position, Context item)
    {
        Insert(position, item);
        Reposition();
    }

    private void OnItemRemove(int position)
    {
        if (position < 0 || position >= _items.Count) return;
        Discard(_items[position]);
        _items.RemoveAt(position);
        Renumber(position);
        Reposition();
    }

    private void OnItemsClear()
    {
        RemoveAll();
        Reposition();
    }

    private void Insert(int position, Context item)
    {
        FindTemplate();
        if (_template == null) return;
        var go = Object.Instantiate(_template) as GameObject;
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        var itemContext = go.GetComponent<NguiItemDataContext>();
        if (itemContext == null) itemContext = go.AddComponent<NguiItemDataContext>();
        _items.Insert(position, go);
        Renumber(position);
        itemContext.SetContext(item);
    }

    /// <summary>Names and numbers items from position on, and re-attaches them so child order follows the list.</summary>
    private void Renumber(int position)
    {
        for (int i = position; i < _items.Count; i++)
        {
            var go = _items[i];
            go.name = i.ToString("D3");
            go.GetComponent<NguiItemDataContext>().Index = i;
            go.transform.parent = null;
            go.transform.parent = transform;
        }
        if (_template != null && _template.transform.parent == transform)
        {
            _template.transform.parent = null;
            _template.transform.parent = transform;
        }
    }

    private void RemoveAll()
    {
        foreach (var go in _items) Discard(go);
        _items.Clear();
    }

    private static void Discard(GameObject go)
    {
        // Out of the container at once, so the repositioning below no longer counts it.
        go.SetActive(false);
        go.transform.parent = null;
        Object.Destroy(go);
    }

    private void Reposition()
    {
        var grid = GetComponent<UIGrid>();
        if (grid != null) grid.Reposition();
        var table = GetComponent<UITable>();
        if (table != null) table.Reposition();
    }
}
