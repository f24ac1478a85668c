// Stands in for NGUI's UIScrollView: a draggable list area that holds its scroll bar and the
// callback for the end of a drag. A finger dragging the list (NGUI's OnDrag, in pixels) moves the
// vertical scroll bar by the dragged share of the panel's height, towards the top (0) when it
// moves down; lifting the finger after a drag runs onDragFinished.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public UIProgressBar verticalScrollBar;
    public OnDragNotification onDragFinished;

    private bool m_Dragged;

    private void OnDrag(Vector2 delta)
    {
        m_Dragged = true;
        if (verticalScrollBar != null)
        {
            UIPanel panel = GetComponent<UIPanel>();
            verticalScrollBar.value += delta.y / (panel != null && panel.baseClipRegion.w > 0 ? panel.baseClipRegion.w : 100);
        }
    }

    private void OnPress(bool pressed)
    {
        if (!pressed && m_Dragged)
        {
            m_Dragged = false;
            if (onDragFinished != null)
            {
                onDragFinished();
            }
        }
    }
}
