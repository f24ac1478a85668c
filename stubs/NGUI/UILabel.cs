// Stands in for NGUI's UILabel: a text widget that holds its text, font size, effect and overflow
// settings, and works out the size the text would print at (estimated from the characters).
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8
    }

    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight
    }

    // NGUI colour and style codes such as [00ccff], [-], [b] take no room when printed.
    private static readonly Regex s_Codes = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuc]|/?sub|/?sup|url=[^\]]*|/url)\]");

    private string mText = string.Empty;
    private int mFontSize = 16;
    private Effect mEffectStyle = Effect.None;
    private Color mEffectColor = Color.black;
    private Overflow mOverflow = Overflow.ShrinkContent;
    private int mSpacingX = 0;
    private int mSpacingY = 0;
    private Vector2 mPrintedSize;

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? string.Empty;
            ProcessText();
        }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set
        {
            mFontSize = Mathf.Max(value, 1);
            ProcessText();
        }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set { mEffectStyle = value; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set
        {
            mOverflow = value;
            ProcessText();
        }
    }

    public int spacingX
    {
        get { return mSpacingX; }
        set
        {
            mSpacingX = value;
            ProcessText();
        }
    }

    public int spacingY
    {
        get { return mSpacingY; }
        set
        {
            mSpacingY = value;
            ProcessText();
        }
    }

    public override int width
    {
        get { return base.width; }
        set
        {
            base.width = value;
            if (mOverflow == Overflow.ResizeHeight)
            {
                ProcessText();
            }
        }
    }

    public Vector2 printedSize
    {
        get
        {
            ProcessText();
            return mPrintedSize;
        }
    }

    // Works out the printed size; a label that resizes itself takes that size.
    public void ProcessText()
    {
        float wrap = mOverflow == Overflow.ResizeFreely ? float.MaxValue : mWidth;
        float widest = 0f;
        int lines = 0;
        foreach (string line in s_Codes.Replace(mText, string.Empty).Split('\n'))
        {
            float x = 0f;
            lines++;
            foreach (char c in line)
            {
                float w = CharWidth(c);
                if (x > 0f && x + w > wrap)
                {
                    widest = Math.Max(widest, x - mSpacingX);
                    lines++;
                    x = 0f;
                }
                x += w + mSpacingX;
            }
            widest = Math.Max(widest, x > 0f ? x - mSpacingX : 0f);
        }
        mPrintedSize = new Vector2(widest, lines * mFontSize + (lines - 1) * mSpacingY);
        // ShrinkContent and ClampContent change nothing here, whereas NGUI shrinks the font to fit
        // or clips the text.
        if (mOverflow == Overflow.ResizeFreely)
        {
            mWidth = Math.Max(2, (int)Math.Ceiling(mPrintedSize.x));
            mHeight = Math.Max(2, (int)Math.Ceiling(mPrintedSize.y));
        }
        else if (mOverflow == Overflow.ResizeHeight)
        {
            mHeight = Math.Max(2, (int)Math.Ceiling(mPrintedSize.y));
        }
    }

    // Wide (CJK, full-width) characters take a whole em, others half of one.
    private float CharWidth(char c)
    {
        // NGUI measures each glyph from the font, but this stub guesses widths, so printedSize and
        // the auto sizes are only estimates: at fontSize 20, "ab" prints 20 wide and two CJK
        // characters print 40.
        return c >= 0x2E80 ? mFontSize : mFontSize * 0.5f;
    }
}
