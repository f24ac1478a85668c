// Stands in for NGUI's UITable: lays its active children out in rows of `columns` (0: one row),
// each column as wide and each row as tall as its largest child's widgets, plus padding.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public enum Direction
    {
        Down,
        Up
    }

    public int columns = 0;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;
    public bool sorted = false;
    public bool hideInactive = true;

    private void Start()
    {
        Reposition();
    }

    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        if (sorted)
        {
            // Ordinal order; NGUI sorts by string.Compare, whose culture-aware order can differ,
            // as for mixed case.
            list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        }
        int cols = columns > 0 ? columns : Math.Max(1, list.Count);
        int rows = (list.Count + cols - 1) / cols;
        Bounds[] bounds = new Bounds[list.Count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[Math.Max(1, rows)];
        for (int i = 0; i < list.Count; i++)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i], list[i]);
            Vector3 s = list[i].localScale;
            bounds[i] = b;
            colWidth[i % cols] = Math.Max(colWidth[i % cols], b.size.x * s.x);
            rowHeight[i / cols] = Math.Max(rowHeight[i / cols], b.size.y * s.y);
        }
        float top = 0f;
        for (int r = 0; r < rows; r++)
        {
            float left = 0f;
            for (int c = 0; c < cols && r * cols + c < list.Count; c++)
            {
                int i = r * cols + c;
                Transform t = list[i];
                Vector3 s = t.localScale;
                Vector3 pos = t.localPosition;
                pos.x = left + padding.x - bounds[i].min.x * s.x;
                pos.y = direction == Direction.Down
                    ? -(top + padding.y) - bounds[i].max.y * s.y
                    : top + padding.y - bounds[i].min.y * s.y;
                t.localPosition = pos;
                left += colWidth[c] + padding.x * 2f;
            }
            top += rowHeight[r] + padding.y * 2f;
        }
    }
}
