// Stands in for NGUI's UIScrollView: a draggable list area that holds its scroll bar and the
// callback for the end of a drag (no finger drags it here).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public UIProgressBar verticalScrollBar;
    public OnDragNotification onDragFinished;
}
