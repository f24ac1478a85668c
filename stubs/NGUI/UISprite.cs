// Stands in for NGUI's UISprite: a widget that shows a named sprite of an atlas; it holds the
// atlas, sprite name and fill amount, and takes the sprite's own size on MakePixelPerfect.
using UnityEngine;

public class UISprite : UIWidget
{
    private UIAtlas mAtlas;
    private string mSpriteName = string.Empty;
    private float mFillAmount = 1f;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    public void MakePixelPerfect()
    {
        UISpriteData sd = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
        if (sd != null)
        {
            width = sd.width;
            height = sd.height;
        }
    }
}
