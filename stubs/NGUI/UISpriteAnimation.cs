// Stands in for NGUI's UISpriteAnimation: while enabled, steps its sprite through the atlas
// sprites whose names start with namePrefix, framesPerSecond a second.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    /// <summary>
    /// Read only in Start here, so a later change keeps the old frames, unlike NGUI, whose
    /// namePrefix setter rebuilds the sprite list.
    /// </summary>
    public string namePrefix = string.Empty;
    public bool loop = true;

    private UISprite mSprite;
    private List<string> mNames = new List<string>();
    private float mDelta;
    private int mIndex;

    private void Start()
    {
        mSprite = GetComponent<UISprite>();
        mNames.Clear();
        if (mSprite != null && mSprite.atlas != null)
        {
            foreach (UISpriteData sd in mSprite.atlas.spriteList)
            {
                if (sd != null && sd.name != null && sd.name.StartsWith(namePrefix ?? string.Empty, StringComparison.Ordinal))
                {
                    mNames.Add(sd.name);
                }
            }
            mNames.Sort(string.CompareOrdinal);
        }
    }

    private void Update()
    {
        if (mSprite == null || mNames.Count < 2 || framesPerSecond <= 0)
        {
            return;
        }
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (mDelta >= rate)
        {
            mDelta -= rate;
            if (++mIndex >= mNames.Count)
            {
                if (!loop)
                {
                    enabled = false;
                    return;
                }
                mIndex = 0;
            }
            mSprite.spriteName = mNames[mIndex];
        }
    }
}
