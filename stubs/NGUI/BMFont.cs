// Stands in for NGUI's BMFont: a bitmap font's glyphs by character code, and its symbols.
using System.Collections.Generic;

public class BMFont
{
    public Dictionary<int, BMGlyph> glyphs = new Dictionary<int, BMGlyph>();
    public List<BMSymbol> symbols = new List<BMSymbol>();

    public BMGlyph GetGlyph(int index)
    {
        BMGlyph glyph;
        return glyphs.TryGetValue(index, out glyph) ? glyph : null;
    }
}

// Stands in for NGUI's BMGlyph: one character of a bitmap font.
public class BMGlyph
{
    public int advance;
}

// Stands in for NGUI's BMSymbol: a character sequence drawn as one sprite (emoticons).
public class BMSymbol
{
    public string sequence = "";
    public int advance;

    public int length { get { return sequence.Length; } }
}
