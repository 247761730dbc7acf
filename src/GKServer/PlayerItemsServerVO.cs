using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13206: the items the player owns, count by item id.
    /// </summary>
    public class PlayerItemsServerVO
    {
        public Dictionary<string, int> items;
    }
}
