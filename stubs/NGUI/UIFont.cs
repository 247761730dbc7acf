// Stands in for NGUI's UIFont: a bitmap font (glyphs, symbols) or a wrapper of a dynamic Font.
using UnityEngine;

public class UIFont : MonoBehaviour
{
    public Font dynamicFont;
    public int defaultSize = 16;
    public Material material = new Material(Shader.Find("Unlit/Transparent Colored"));
    public BMFont bmFont = new BMFont();

    public bool hasSymbols { get { return bmFont.symbols.Count > 0; } }
}
