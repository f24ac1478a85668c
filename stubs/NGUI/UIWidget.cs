// Stands in for NGUI's UIWidget: the base of labels, sprites and textures, holding the size,
// depth, colour, alpha and pivot that the game's scripts set and read.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }

    protected Color mColor = Color.white;
    protected Pivot mPivot = Pivot.Center;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth = 0;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    public virtual int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(value, 2); }
    }

    public virtual int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(value, 2); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    // Where the pivot sits inside the widget: (0,0) bottom-left, (1,1) top-right.
    internal Vector2 pivotOffset
    {
        get
        {
            int i = (int)mPivot;
            float x = (i % 3) * 0.5f;
            float y = 1f - (i / 3) * 0.5f;
            return new Vector2(x, y);
        }
    }
}
