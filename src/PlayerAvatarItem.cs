/*
 * A list row with a portrait texture. initUI finds the "ico" texture once, initData stores the
 * avatar id and loads it into that texture, and the two buttons send the id upward as a string.
 */
using GKClient;
using UnityEngine;
/// <summary>
/// List row showing a portrait; initData loads the avatar it is given.
/// </summary>
public class PlayerAvatarItem : ViewListItem
{
    /// <summary>
    /// Type returns this string, which names the row's kind.
    /// </summary>
    public static string TypeName = "PlayerAvatarItem";
    public UITexture _ico;

    private int id;

    public override string Type
    {
        get { return TypeName; }
    }

    public int avatar { get; set; }
    public override void initUI()
    {
        // The child lookup runs only when no texture was assigned in the inspector.
        if (_ico == null)
        {
            var ico = transform.Find("ico");
            if (ico != null)
            {
                _ico = (UITexture)ico.GetComponent(typeof(UITexture));
            }
            if (ico == null || _ico == null)
            {
                Debug.LogError("-----Can't find child 'ico' in ResQuickGetItem!");
            }
        }
        transform.Reset();
    }

    public void initData(PlayerAvatarVO playerAvatar)
    {

        avatar = playerAvatar.avatar;
        id = playerAvatar.avatar;

        // This call passes no load indicator and no completion callback.
        PlayerProxy.Instance.loadHeroAvatar(avatar, this, null, _ico, null, "hero_avatar", true);

    }

    public void onItemUse()
    {
        // id is the row's avatar.
        SendMessageUpwards("clickItemUse", id.ToString());
    }

    public void onItemGetUse()
    {
        SendMessageUpwards("clickItemGetUse", id.ToString());
    }
}
