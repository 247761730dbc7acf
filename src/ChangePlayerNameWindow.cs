/*
 * A window that renames either the player or the dragon, chosen by the first item id, using a
 * trimmed name from the input field. onClickUse spends an owned item and sends a price of 0.
 * onClickGetUse sends the gold price parsed from the goldNumber label. The name must pass
 * VerifyPlayerName, and the window hides only after a request has been sent.
 */
using SELSAVIO;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using UnityEngine;

/// <summary>
/// 使用道具 改变玩家昵称
/// </summary>
[ContentID("player_changename_content")]
[RegisterAttribute(typeof(ChangePlayerNameWindowMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class ChangePlayerNameWindow : GetAndUseItemWindow
{
    public UIInput input;
    public UILabel inputText;

    public override void initData(GetAndUseItemData itemData)
    {
        base.initData(itemData);
        inputText.text = I18n.T("input.name.notice");
    }

    public void onInputSubmit()
    {

    }

    /// <summary>
    /// ID_CHANGE_NAME renames the player and ID_CHANGE_DRAGON_NAME the dragon; any other id does nothing.
    /// </summary>
    public override void onClickUse()
    {
        // Only the first id in the item data is checked.
        int itemId = itemData.ids[0];
        string playerName = input.value.Trim();

        switch (itemId)
        {
            case ItemProxy.ID_CHANGE_NAME:
                if(PlayerProxy.Instance.CheckIsSilence())
                    return;
                if (PlayerProxy.Instance.VerifyPlayerName(playerName))
                {
                    // The second argument is 0 here because the owned item is consumed and no gold
                    // is paid.
                    NetProxy.Instance.OnChangePlayerName(playerName, 0);
                    QuickWindow.instance.Hide();
                    
                }
                break;
            case ItemProxy.ID_CHANGE_DRAGON_NAME:
                if (PlayerProxy.Instance.VerifyPlayerName(playerName))
                {
                    DragonProxy.Instance.ChangeDragonName(playerName);
                    QuickWindow.instance.Hide();
                    
                }
                break;
        }

    }

    /// <summary>
    /// Like onClickUse, a silenced player cannot rename; this path sends the displayed gold price.
    /// </summary>
    public override void onClickGetUse()
    {
        string playerName = input.value.Trim();
        int itemId = itemData.ids[0];
        // Here the name is checked before silence. In onClickUse, silence is checked first.
        if (PlayerProxy.Instance.VerifyPlayerName(playerName))
        {
            if (itemId == ItemProxy.ID_CHANGE_NAME)
            {
                if (PlayerProxy.Instance.CheckIsSilence())
                    return;
                // goldNumber must hold plain integer text, or Convert.ToInt32 throws a
                // FormatException.
                NetProxy.Instance.OnChangePlayerName(playerName, System.Convert.ToInt32(goldNumber.text));
            }
            if (itemId == ItemProxy.ID_CHANGE_DRAGON_NAME)
            {
                DragonProxy.Instance.ChangeDragonName(playerName);
            }
            // The window hides for any name that passes verification, even when the id matches
            // neither case.
            QuickWindow.instance.Hide();
            
        }
    }
}
