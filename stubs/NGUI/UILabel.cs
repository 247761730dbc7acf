// Stands in for NGUI's UILabel (the game's modified copy: rtlConvert, public mPrintedSize).
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }

    string mText = "";
    int mFontSize = 16;
    UIFont mFont;

    // The size text is measured at; the game's RTL wrapping sets it before UpdateNGUIText.
    public int mPrintedSize;

    public Color effectColor = Color.black;
    public Effect effectStyle = Effect.None;
    public int spacingX;
    public int maxLineCount;
    public bool supportEncoding = true;
    public NGUIText.SymbolStyle symbolStyle = NGUIText.SymbolStyle.Normal;
    // The game's addition: whether Arabic text is turned right-to-left when shown.
    public bool rtlConvert = true;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
    public UIFont bitmapFont { get { return mFont; } set { mFont = value; } }
    public int defaultFontSize { get { return mFont != null ? mFont.defaultSize : mFontSize; } }

    // Hands this label's font settings to NGUIText for measuring.
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = mPrintedSize;
        NGUIText.bitmapFont = mFont;
        NGUIText.fontScale = (mFont != null && mFont.dynamicFont == null && mFont.defaultSize > 0)
            ? (float)mPrintedSize / mFont.defaultSize : 1f;
        NGUIText.spacingX = spacingX;
    }
}
