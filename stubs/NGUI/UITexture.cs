// Stands in for NGUI's UITexture: a widget showing one texture.
using UnityEngine;

public class UITexture : UIWidget
{
    Texture mTexture;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

    public Shader shader { get; set; }

    // Sizes the widget to its texture, as NGUI does.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mTexture != null && mTexture.width > 0 && mTexture.height > 0)
        {
            width = mTexture.width;
            height = mTexture.height;
        }
    }
}
