using System.Collections.Generic;
using GKClient;

namespace GKServer
{
    /// <summary>
    /// Reply to 13047: the kingdoms of the world map and the world cells each covers.
    /// </summary>
    public class ServerListServerVO
    {
        public List<ServerVO> list;
    }
}
