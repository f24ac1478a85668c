// Stands in for NGUI's NGUIMath: the bounds of the widgets under an object, in its own local space
// or that of another (rotation is left out; the views do not rotate their widgets).
using System;
using UnityEngine;

public static class NGUIMath
{
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        return CalculateRelativeWidgetBounds(trans, trans);
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        if (relativeTo == null || content == null)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }
        bool found = false;
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        // Disabled widgets count here; NGUI leaves them out unless asked to consider inactive
        // ones.
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
        {
            Vector2 po = w.pivotOffset;
            float x0 = -po.x * w.width;
            float y0 = -po.y * w.height;
            Vector3[] corners =
            {
                new Vector3(x0, y0, 0f),
                new Vector3(x0 + w.width, y0 + w.height, 0f)
            };
            foreach (Vector3 corner in corners)
            {
                Vector3 p = FromWorld(relativeTo, ToWorld(w.transform, corner));
                if (!found)
                {
                    min = p;
                    max = p;
                    found = true;
                }
                else
                {
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
            }
        }
        if (!found)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }

    private static Vector3 ToWorld(Transform t, Vector3 p)
    {
        for (; t != null; t = t.parent)
        {
            Vector3 s = t.localScale;
            p = t.localPosition + new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
        }
        return p;
    }

    private static Vector3 FromWorld(Transform t, Vector3 p)
    {
        if (t == null)
        {
            return p;
        }
        p = FromWorld(t.parent, p);
        Vector3 s = t.localScale;
        Vector3 d = p - t.localPosition;
        return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
    }

    private static float Div(float a, float b)
    {
        return b == 0f ? 0f : a / b;
    }
}
