using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.Net;

/// <summary>
/// The players whose chat the player has blocked, read a page at a time.
/// </summary>
public class BlockListProxy : Proxy
{
    public new const string NAME = "BlockListProxy";
    public const int CMD_BLACK_LIST = 17081;

    public List<PlayerVO> blockList = new List<PlayerVO>();

    public BlockListProxy() : base(NAME, null)
    {
    }

    public static BlockListProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as BlockListProxy; }
    }

    /// <summary>
    /// Page 1 starts the list again; later pages add to it. The reply holds the players under
    /// "list".
    /// </summary>
    public void OnGetBlackList(int page, int type, int playerId)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param["page"] = page;
        param["type"] = type;
        param["player_id"] = playerId;
        GKNet.Instance.Send<BlackListReply>(NetAPI.GAME_SERVER, CMD_BLACK_LIST, param, receive => {
            if (page <= 1)
            {
                blockList.Clear();
            }
            if (receive.list != null)
            {
                blockList.AddRange(receive.list);
            }
            SendNotification(new DefaultNotication("update_block_list"));
        });
    }

    public class BlackListReply
    {
        public List<PlayerVO> list;
    }
}
