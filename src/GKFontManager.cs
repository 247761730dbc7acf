using UnityEngine;

public class GKFontManager : MonoBehaviour
{
    public Font    iosFont;
    public UIFont  insStaticFont;    // For Static Text
    public UIFont  insDynamicFont;   // For Dynamic Text  , Please Use This First
    public UIFont  insArabicFont;    // For Arabic Text   , If Text Contain Arabic Language , Please Use This

    private static UIFont _staticFont;      // static font
    private static UIFont _dynamicFont;     // dynamic font
    private static UIFont _arabicFont;      // arabic font

    public static UIFont staticFont
    {
        get
        {
            // Each getter runs the full Setup when its own field is null, so Setup can run more
            // than once.
            if (_staticFont == null) Setup();
            return _staticFont;
        }
    }

    public static UIFont dynamicFont
    {
        get
        {
            if (_dynamicFont == null) Setup();
            return _dynamicFont;
        }
    }

    public static UIFont arabicFont
    {
        get
        {
            if (_arabicFont == null) Setup();
            return _arabicFont;
        }
    }

    static void Setup()
    {
        // Throws NullReferenceException if this prefab or its GKFontManager component is missing.
        GameObject go = Resources.Load("Atlas/Fonts/FontManager") as GameObject;       // Get GameObject
        GKFontManager fontManager = go.GetComponent<GKFontManager>();                   // Get Script

        // Now , We Make The Dynamic  Font  , Update Bitmap Font Info
        fontManager.insDynamicFont.dynamicFont = Resources.Load("Atlas/Fonts/DroidSansFallback", typeof(Font)) as Font;
        fontManager.insDynamicFont.defaultSize = 24;

        // Get Shader
        Shader dynamicFontShader  = Shader.Find ("Unlit/Text");
		Shader staticFontShader   = Shader.Find("Unlit/Transparent Colored");
        fontManager.insStaticFont.material.shader  = staticFontShader;
        fontManager.insDynamicFont.material.shader = dynamicFontShader;
		// The Arabic bitmap font uses the same shader as the static font.
		fontManager.insArabicFont.material.shader = staticFontShader;

        // Save The Font , So , We Can Use This
        _staticFont = fontManager.insStaticFont;
        _dynamicFont = fontManager.insDynamicFont;
        _arabicFont = fontManager.insArabicFont;
    }

    public static bool mAutoChangeFont = true;
}
