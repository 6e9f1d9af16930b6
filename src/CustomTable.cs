/*
 * Lays out the table's children in rows that wrap when the running width of a row would pass the
 * maxLimitWidth of the nearest PageChat parent, each row taking its own height. A first pass
 * measures every child's scaled bounds into a row-by-column grid, collects bounds per row and
 * column, and records where rows break. A second pass walks the grid in the same order to set
 * positions and consumes those breaks. A last pass shifts everything for a non-TopLeft pivot.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomTable : UITable
{
    public NguiChatWightBinding chatWight;

    protected override void RepositionVariableSize(List<Transform> children)
    {
        float xOffset = 0f;
        float yOffset = 0f;
        // Both dimensions are sized to the child count, which covers the extremes of every child
        // in one row or every child in its own row.
        int rows = children.Count;
        int columns = children.Count;
        Bounds[,] cellBounds = new Bounds[rows, columns];
        Bounds[] columnBounds = new Bounds[columns];
        Bounds[] rowBounds = new Bounds[rows];
        int column = 0;
        int row = 0;
        int lastColumn = -1;
        int lastRow = -1;
        List<int> rowBreaks = new List<int>();
        float rowWidth = 0f;

        for (int i = 0, count = children.Count; i < count; ++i)
        {
            Transform child = children[i];
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(child, !hideInactive);
            Vector3 localScale = child.localScale;
            bounds.min = Vector3.Scale(bounds.min, localScale);
            bounds.max = Vector3.Scale(bounds.max, localScale);
            cellBounds[row, column] = bounds;

            // After a row break lastColumn is already 0, so column 0's bounds are widened here
            // rather than replaced by the new row's first cell.
            if (lastColumn != column)
            {
                columnBounds[column] = bounds;
                lastColumn = column;
            }

            if (lastRow != row)
            {
                rowBounds[row] = bounds;
                lastRow = row;
            }

            columnBounds[column].Encapsulate(bounds);
            rowBounds[row].Encapsulate(bounds);

            if (column == 0)
            {
                rowWidth = bounds.extents.x * 2f;
            }

            // The width test looks one child ahead, adding the next child's width before it is
            // placed. Example with limit 300 and widths 100, 150, 120: 100+150=250 keeps the
            // second child on row 0, then 250+120=370 records a break at 2, so the third child
            // starts row 1 with rowWidth reset to 120.
            if (i != count - 1)
            {
                Transform nextChild = children[i + 1];
                Bounds nextBounds = NGUIMath.CalculateRelativeWidgetBounds(nextChild, !hideInactive);
                rowWidth += nextBounds.extents.x * 2f;
                column++;

                if (rowWidth > NGUITools.FindInParents<PageChat>(base.gameObject).maxLimitWidth)
                {
                    // The stored value is the column at which this row ends, which is also the
                    // number of cells in it.
                    rowBreaks.Add(column);
                    column = 0;
                    lastColumn = column;
                    row++;
                    rowWidth = 0f;
                }
            }
        }

        column = 0;
        row = 0;
        Vector2 pivotOffset = NGUIMath.GetPivotOffset(cellAlignment);

        for (int i = 0, count = children.Count; i < count; ++i)
        {
            Transform child = children[i];
            Bounds cell = cellBounds[row, column];
            Bounds rowBound = rowBounds[row];
            Vector3 localPosition = child.localPosition;
            localPosition.x = xOffset + cell.extents.x - cell.center.x;
            localPosition.x -= Mathf.Lerp(0f, (cell.max.x - cell.min.x) - cell.max.x + cell.min.x, pivotOffset.x) - padding.x;

            // For Down, y goes negative row by row, and the Lerp on pivotOffset.y places a cell
            // that is shorter than its row within the row's height according to cellAlignment.
            if (direction == Direction.Down)
            {
                localPosition.y = -yOffset - cell.extents.y - cell.center.y;
                localPosition.y += Mathf.Lerp((cell.max.y - cell.min.y) - rowBound.max.y + rowBound.min.y, 0f, pivotOffset.y) - padding.y;
            }
            else
            {
                localPosition.y = yOffset + cell.extents.y - cell.center.y;
                localPosition.y -= Mathf.Lerp(0f, (cell.max.y - cell.min.y) - rowBound.max.y + rowBound.min.y, pivotOffset.y) - padding.y;
            }

            xOffset += cell.size.x + padding.x * 2f;
            child.localPosition = localPosition;
            // When no breaks remain, nextBreak stays 0 and the check below never wraps, so every
            // remaining child stays on the last row.
            int nextBreak = 0;

            if (rowBreaks.Count > 0)
            {
                nextBreak = rowBreaks[0];
            }

            if (++column >= nextBreak && nextBreak > 0)
            {
                column = 0;
                row++;
                xOffset = 0f;
                yOffset += rowBound.size.y + padding.y * 2f;
                rowBreaks.RemoveAt(0);
            }
        }

        // Direct children are shifted so the table's pivot, taken from its overall bounds, sits at
        // the local origin. Children driven by SpringPosition have their target moved instead, so
        // the animation ends at the shifted spot.
        if (pivot != UIWidget.Pivot.TopLeft)
        {
            pivotOffset = NGUIMath.GetPivotOffset(pivot);
            float offsetX;
            float offsetY;

            Bounds tableBounds = NGUIMath.CalculateRelativeWidgetBounds(base.transform);
            offsetX = Mathf.Lerp(0f, tableBounds.size.x, pivotOffset.x);

            offsetY = Mathf.Lerp(-tableBounds.size.y, 0f, pivotOffset.y);
            Transform myTransform = base.transform;

            for (int j = 0; j < myTransform.childCount; ++j)
            {
                Transform child = myTransform.GetChild(j);
                SpringPosition springPosition = child.GetComponent<SpringPosition>();

                if (springPosition != null)
                {
                    springPosition.target.x -= offsetX;
                    springPosition.target.y -= offsetY;
                }
                else
                {
                    Vector3 localPosition = child.localPosition;
                    localPosition.x -= offsetX;
                    localPosition.y -= offsetY;
                    child.localPosition = localPosition;
                }
            }
        }
    }

    /// <summary>
    /// The context menu entry lets the layout be rerun from the component's inspector menu.
    /// </summary>
    [ContextMenu("Execute")]
    public virtual void Reposition()
    {
        base.Reposition();
    }
}
