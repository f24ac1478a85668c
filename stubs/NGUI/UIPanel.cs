// Stands in for NGUI's UIPanel: holds its depth and clip region; moving the clip offset (as a
// scroll does) calls onClipMove. Nothing is drawn, so it has no draw calls.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;
    public List<UIDrawCall> drawCalls = new List<UIDrawCall>();

    private int mDepth = 0;
    private Vector4 mClipRange = Vector4.zero;
    private Vector2 mClipOffset = Vector2.zero;

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset.x != value.x || mClipOffset.y != value.y)
            {
                mClipOffset = value;
                if (onClipMove != null)
                {
                    onClipMove(this);
                }
            }
        }
    }

    // The clip region moved by the clip offset: (centre x, centre y, width, height).
    public Vector4 finalClipRegion
    {
        get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
    }
}
