// Stands in for NGUI's NGUIText: colour parsing, markup parsing and glyph measuring.
using UnityEngine;

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
    public enum SymbolStyle { None, Normal, Colored }

    public static UIFont bitmapFont;
    public static int fontSize = 16;
    public static float fontScale = 1f;
    public static float spacingX;

    // "RRGGBB" at offset, as NGUI's ParseColor24.
    public static Color ParseColor(string text, int offset = 0)
    {
        int r = System.Convert.ToInt32(text.Substring(offset, 2), 16);
        int g = System.Convert.ToInt32(text.Substring(offset + 2, 2), 16);
        int b = System.Convert.ToInt32(text.Substring(offset + 4, 2), 16);
        return new Color(r / 255f, g / 255f, b / 255f);
    }

    // A dynamic font would render the characters into its texture here; nothing is rendered.
    public static void Prepare(string text) { }

    // Width of a character: the bitmap glyph's advance, else the font size (a plain estimate).
    public static float GetGlyphWidth(int ch, int prev)
    {
        if (bitmapFont != null && bitmapFont.dynamicFont == null)
        {
            BMGlyph glyph = bitmapFont.bmFont.GetGlyph(ch);
            return glyph != null ? glyph.advance * fontScale : 0f;
        }
        return ch < ' ' || ch == '\u200b' ? 0f : fontSize * fontScale;
    }

    // Skips an NGUI markup tag ([b], [-], [ff0000], [url=...] ...) at index; true if one was there.
    public static bool ParseSymbol(string text, ref int index)
    {
        if (index >= text.Length || text[index] != '[') return false;
        int close = text.IndexOf(']', index);
        if (close < 0) return false;
        string tag = text.Substring(index + 1, close - index - 1);
        string name = tag.StartsWith("/") ? tag.Substring(1) : tag;
        bool known = tag == "-" || name == "b" || name == "i" || name == "u" || name == "s" || name == "c"
            || name == "sub" || name == "sup" || name == "url" || tag.StartsWith("url=")
            || ((tag.Length == 2 || tag.Length == 6 || tag.Length == 8) && IsHex(tag));
        if (known) index = close + 1;
        return known;
    }

    static bool IsHex(string s)
    {
        foreach (char c in s)
            if (!System.Uri.IsHexDigit(c)) return false;
        return true;
    }

    // The bitmap font's symbol whose sequence starts at offset, or null.
    public static BMSymbol GetSymbol(string text, int offset, int textLength)
    {
        if (bitmapFont == null) return null;
        foreach (BMSymbol sym in bitmapFont.bmFont.symbols)
            if (sym.length > 0 && offset + sym.length <= textLength && string.CompareOrdinal(text, offset, sym.sequence, 0, sym.length) == 0)
                return sym;
        return null;
    }
}
