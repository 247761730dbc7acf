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
    /// 40101 renames the player and 40103 renames the dragon; any other id does nothing.
    /// </summary>
    public override void onClickUse()
    {
        int itemId = itemData.ids[0];
        string playerName = input.value.Trim();

        switch (itemId)
        {
            case 40101:
                // Only the player rename is blocked for a silenced player, not the dragon rename.
                if(PlayerProxy.Instance.CheckIsSilence())
                    return;
                if (PlayerProxy.Instance.VerifyPlayerName(playerName))
                {
                    // The second argument is the gold cost, zero because an owned item is used.
                    NetProxy.Instance.OnChangePlayerName(playerName, 0);
                    QuickWindow.instance.Hide();
                    
                }
                break;
            case 40103:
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
        if (PlayerProxy.Instance.VerifyPlayerName(playerName))
        {
            if (itemId == 40101)
            {
                if (PlayerProxy.Instance.CheckIsSilence())
                    return;
                // Throws if the gold label is not a plain integer, such as one with thousands
                // separators.
                NetProxy.Instance.OnChangePlayerName(playerName, System.Convert.ToInt32(goldNumber.text));
            }
            if (itemId == 40103)
            {
                DragonProxy.Instance.ChangeDragonName(playerName);
            }
            QuickWindow.instance.Hide();
            
        }
    }
}
