// Stands in for NGUI's UIProgressBar and its UISlider and UIScrollBar: a value from 0 to 1,
// snapped to numberOfSteps when set, that runs onChange when it changes. A click on a two-step
// slider (a switch) moves it to its other end, as a tap there does in NGUI. A slider dragged
// sideways (NGUI's OnDrag, in pixels) moves by the dragged share of its widget's width.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    protected float mValue = 1f;

    public float value
    {
        get
        {
            if (numberOfSteps > 1)
            {
                return (float)Math.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            }
            return mValue;
        }
        set
        {
            float before = this.value;
            mValue = Math.Clamp(value, 0f, 1f);
            if (before != this.value)
            {
                // NGUI sets UIProgressBar.current while onChange runs; this stub sets none.
                EventDelegate.Execute(onChange);
            }
        }
    }
}

public class UISlider : UIProgressBar
{
    private void OnClick()
    {
        if (numberOfSteps == 2)
        {
            value = value < 0.5f ? 1f : 0f;
        }
    }

    private void OnDrag(Vector2 delta)
    {
        UIWidget widget = GetComponent<UIWidget>();
        value = mValue + delta.x / (widget != null ? widget.width : 100);
    }
}

public class UIScrollBar : UIProgressBar
{
}
