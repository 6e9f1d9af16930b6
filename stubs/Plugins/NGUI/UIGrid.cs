// Stand-in for NGUI's UIWidgetContainer, UIGrid and UITable: layout of child items.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
    // The laid-out children in sibling order (active ones only when hideInactive).
    protected static List<Transform> ChildList(Transform parent, bool hideInactive)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform t = parent.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        return list;
    }
}

// Places children in fixed-size cells, row by row (Horizontal) or column by column (Vertical).
public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical, CellSnap }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;

    protected virtual void Start()
    {
        Reposition();
    }

    public List<Transform> GetChildList() { return ChildList(transform, hideInactive); }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    public int GetIndex(Transform trans)
    {
        return GetChildList().IndexOf(trans);
    }

    // Takes the child out of the layout and closes the gap it leaves (the object itself stays).
    public bool RemoveChild(Transform t)
    {
        List<Transform> list = GetChildList();
        if (!list.Remove(t)) return false;
        ResetPosition(list);
        return true;
    }

    public virtual void Reposition()
    {
        ResetPosition(GetChildList());
    }

    /// <summary>
    /// Items are always placed from the local origin, rightwards and downwards, and they jump
    /// straight to their cells. NGUI's UIGrid also shifts the whole grid to its pivot and can ease
    /// items into place with SpringPosition. This stub does neither.
    /// </summary>
    protected void ResetPosition(List<Transform> list)
    {
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            Vector3 pos = t.localPosition;
            if (arrangement == Arrangement.CellSnap)
            {
                if (cellWidth > 0f) pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
                if (cellHeight > 0f) pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
            }
            else if (arrangement == Arrangement.Horizontal)
                pos = new Vector3(cellWidth * x, -cellHeight * y, pos.z);
            else
                pos = new Vector3(cellWidth * y, -cellHeight * x, pos.z);
            t.localPosition = pos;
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

// Places children in rows and columns sized by their own widgets, with padding around each cell.
public class UITable : UIWidgetContainer
{
    public enum Direction { Down, Up }

    public int columns = 0;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public UIWidget.Pivot cellAlignment = UIWidget.Pivot.TopLeft;
    public bool hideInactive = true;

    protected virtual void Start()
    {
        Reposition();
    }

    public List<Transform> GetChildList() { return ChildList(transform, hideInactive); }

    public virtual void Reposition()
    {
        RepositionVariableSize(GetChildList());
    }

    // Columns (0 = one row) as wide as their widest cell, rows as tall as their tallest; each item
    // sits in its cell by cellAlignment, and the whole table is then shifted to its pivot.
    protected virtual void RepositionVariableSize(List<Transform> children)
    {
        int count = children.Count;
        if (count == 0) return;
        int cols = columns > 0 ? columns : count;
        int rows = (count + cols - 1) / cols;
        Bounds[] cells = new Bounds[count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[rows];
        for (int i = 0; i < count; ++i)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(children[i], !hideInactive);
            Vector3 s = children[i].localScale;
            b.min = Vector3.Scale(b.min, s);
            b.max = Vector3.Scale(b.max, s);
            cells[i] = b;
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], b.size.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], b.size.y);
        }

        Vector2 align = NGUIMath.GetPivotOffset(cellAlignment);
        float yOffset = 0f;
        for (int r = 0; r < rows; ++r)
        {
            float xOffset = 0f;
            for (int c = 0; c < cols && r * cols + c < count; ++c)
            {
                Transform t = children[r * cols + c];
                Bounds b = cells[r * cols + c];
                Vector3 pos = t.localPosition;
                pos.x = xOffset + padding.x + (colWidth[c] - b.size.x) * align.x - b.min.x;
                float spare = rowHeight[r] - b.size.y;
                if (direction == Direction.Down)
                    pos.y = -(yOffset + padding.y) - spare * (1f - align.y) - b.max.y;
                else
                    pos.y = yOffset + padding.y + spare * align.y - b.min.y;
                t.localPosition = pos;
                xOffset += colWidth[c] + padding.x * 2f;
            }
            yOffset += rowHeight[r] + padding.y * 2f;
        }

        if (pivot == UIWidget.Pivot.TopLeft) return;
        Vector2 po = NGUIMath.GetPivotOffset(pivot);
        Bounds table = NGUIMath.CalculateRelativeWidgetBounds(transform);
        float dx = Mathf.Lerp(0f, table.size.x, po.x);
        float dy = Mathf.Lerp(-table.size.y, 0f, po.y);
        foreach (Transform t in children)
        {
            SpringPosition sp = t.GetComponent<SpringPosition>();
            if (sp != null)
            {
                sp.target.x -= dx;
                sp.target.y -= dy;
            }
            else
            {
                Vector3 p = t.localPosition;
                p.x -= dx;
                p.y -= dy;
                t.localPosition = p;
            }
        }
    }
}
