using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13204: the peddler's goods in the city, each as the server sends it (item id,
    /// count, price).
    /// </summary>
    public class PeddlerItemsServerVO
    {
        public List<Dictionary<string, object>> list;
    }
}
