/*
 * Fits the loading-screen background and picks one of two logos according to the screen's aspect
 * ratio, then releases the textures when the screen is destroyed. Start runs the layout once.
 * OnDestroy drops texture references so Resources.UnloadUnusedAssets can free them.
 */
using UnityEngine;
using SELSAVIO.APP_VERSION;

public class LoadingBG : MonoBehaviour
{
    public UITexture bg;
    public GameObject logo;
    public GameObject logo1;
    public void Start()
    {
        this.AdjustPosition();
    }
    private void AdjustPosition()
    {
        float ratio = Screen.width * 1.0f / Screen.height;
        // Screens of 1.6 or wider, such as 1920x1080 (about 1.78), use logo and a background
        // anchored from -30 to 970. Narrower screens, such as 1024x768 (about 1.33), use logo1 and
        // anchors 0 to 1000. The Arabic branch below makes the same logo choice.
        if (ratio >= 1.6f)
        {
            if (!AppVersion.IS_ARABIC_VERSION)
            {
                logo.SetActive(true);
                logo1.SetActive(false);
            }
            bg.bottomAnchor.Set(0f, -30f);
            bg.topAnchor.Set(0f, 970f);
        }
        else
        {
            if (!AppVersion.IS_ARABIC_VERSION)
            {
                logo.SetActive(false);
                logo1.SetActive(true);
            }
            bg.bottomAnchor.Set(0f, 0f);
            bg.topAnchor.Set(0f, 1000f);
        }

        if (AppVersion.IS_ARABIC_VERSION)
        {
            if (ratio >= 1.6f)
            {
                logo.SetActive(true);
                logo1.SetActive(false);
            }
            else
            {
                logo.SetActive(false);
                logo1.SetActive(true);
            }
        }
        
        // Applies the anchor offsets set above immediately.
        bg.UpdateAnchors();
    }

    public void OnDestroy()
    {
        // Dropping these references is what allows the unload call below to free the textures.
        bg.mainTexture = null;
        if (AppVersion.IS_ARABIC_VERSION)
        {
            logo.GetComponent<UITexture>().mainTexture = null;
            logo1.GetComponent<UITexture>().mainTexture = null;
        }
        else
        {
            logo.GetComponent<UITexture>().mainTexture = null;
            logo1.GetComponent<UITexture>().mainTexture = null;
        }
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Shows only the top band of the loading texture: the offset of 0.6777 plus the scale of
    /// 0.3223 reaches exactly 1.0. It then restarts FlagFloat when that component is present.
    /// </summary>
    private void setLogoTexture(MeshRenderer logo)
    {
        logo.material.mainTexture = Resources.Load<Texture2D>("Textures/_loading/loading_view");
        logo.material.mainTextureOffset = new Vector2(0,0.6777f);
        logo.material.mainTextureScale = new Vector2(1,0.3223f);

        FlagFloat ff = logo.GetComponent<FlagFloat>();
        if (ff != null)
        {
            ff.isStop= false;
        }
    }
}
