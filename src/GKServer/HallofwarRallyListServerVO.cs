using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 16050: the alliance's rallies, each as the server sends it.
    /// </summary>
    public class HallofwarRallyListServerVO
    {
        public List<Dictionary<string, object>> list;
    }
}
