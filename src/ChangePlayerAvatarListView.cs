/*
 * A picker for the player's avatar. show() activates the panel, and initData builds the icon table
 * once and then highlights the avatar currently held by PlayerProxy. Clicking an icon moves the
 * highlight and starts the fade-out tween on the large portrait. When endSetPlayerAvatar runs, it
 * loads the chosen portrait and fades it back in. OK is enabled only while the chosen id differs
 * from the stored avatar, and pressing it reports that id upward with SendMessageUpwards.
 */
using UnityEngine;

public class ChangePlayerAvatarListView : MonoBehaviour
{
    public const int HERO_AVATAR_MAX = 8;

    public UITexture avatarTexture;
    public GameObject icos;
    public GameObject okButton;
    public GameObject indictor;

    private UITexture[] icoTextures;
    private GameObject[] icoSelects;
    /// <summary>
    /// Maps the id parsed from each icon's object name to its index in icoTextures and icoSelects.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> icoIds;
    private int currentId;
    public int avatar { get; set; }

    private bool isInitUI;

    public void initData()
    {
        initUI();
        setDatas();
    }

    void initUI()
    {
        // Without this guard, a second show() would call Dictionary.Add again with the same keys
        // and throw.
        if (isInitUI)
            return;
        isInitUI = true;
        icoTextures = icos.GetComponentsInChildren<UITexture>();
        int icoCount = icoTextures.Length;
        icoSelects = new GameObject[icoCount];
        icoIds = new System.Collections.Generic.Dictionary<int, int>(icoCount);
        for (int i = 0; i < icoCount; ++i)
        {
            // Icon object names must be integer text, or Convert.ToInt32 throws a FormatException.
            int key = System.Convert.ToInt32(icoTextures[i].gameObject.name);
            icoTextures[i].mainTexture = PlayerProxy.Instance.loadIcoTexture(key);
            // Every icon needs a child named "select". Find returns null otherwise, and reading
            // .gameObject then throws.
            icoSelects[i] = icoTextures[i].transform.Find("select").gameObject;
            icoSelects[i].SetActive(false);
            icoIds.Add(key, i);
        }
    }


    void setDatas()
    {
        avatar = PlayerProxy.Instance.Avatar;
        selectIco(PlayerProxy.Instance.Avatar);
    }

    public void show()
    {
        gameObject.SetActive(true);
        initData();
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    public bool isShow()
    {
        return gameObject.activeSelf;
    }

    public void onClickOK()
    {
        if (currentId != PlayerProxy.Instance.Avatar)
            SendMessageUpwards("clickChangePlayerAvatar", currentId);
    }

    public void onClickClose()
    {
        SendMessageUpwards("clickChangePlayerAvatarClose");
    }

    public void onClickIco(GameObject go)
    {
        selectIco(System.Convert.ToInt32(go.name));
    }

    void selectIco(int id)
    {
        // A currentId of 0 means nothing is highlighted yet. Any id not present in icoIds throws
        // KeyNotFoundException at the indexer.
        if (currentId != 0)
        {
            icoSelects[icoIds[currentId]].SetActive(false);
        }
        // Clicking the already chosen icon only restores its highlight and does not restart the
        // tween.
        if (currentId != id)
        {
            currentId = id;
            setPlayerAvatar();
        }
        icoSelects[icoIds[currentId]].SetActive(true);
    }

    public void setPlayerAvatar()
    {
        TweenAlpha tween = avatarTexture.GetComponent<TweenAlpha>();
        tween.PlayForward();
    }

    public void endSetPlayerAvatar()
    {
        // The portrait is blanked before the load so the old texture does not stay visible.
        avatarTexture.mainTexture = null;
        avatar = currentId;
        PlayerProxy.Instance.loadHeroAvatar(currentId, this, indictor, avatarTexture,
        ()=>
            {
                TweenAlpha tween = avatarTexture.GetComponent<TweenAlpha>();
                tween.PlayReverse();
            },"ChangePlayerAvatar", true);

        okButton.SetActive(currentId != PlayerProxy.Instance.Avatar);
    }
}
