// Stands in for NGUI's UIRoot: the top of the UI, holding the height range the UI is laid out
// in; pixelSizeAdjustment is the scale from screen pixels to UI units.
using System;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int minimumHeight = 320;
    public int maximumHeight = 1536;

    public float pixelSizeAdjustment
    {
        get
        {
            int h = Screen.height;
            if (h <= 0)
            {
                return 1f;
            }
            return (float)Math.Clamp(h, minimumHeight, Math.Max(minimumHeight, maximumHeight)) / h;
        }
    }
}
