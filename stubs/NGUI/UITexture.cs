// Stands in for NGUI's UITexture: a widget that holds the texture it would show.
using UnityEngine;

public class UITexture : UIWidget
{
    private Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}
