using System.Collections.Generic;
using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// The kingdoms of the world map and where each lies, to tell which kingdom a world cell is in.
/// </summary>
public class ServerProxy : Proxy
{
    public new const string NAME = "ServerProxy";

    /// <summary>
    /// Every kingdom, as the server list gives them.
    /// </summary>
    public List<ServerVO> servers = new List<ServerVO>();

    public ServerProxy() : base(NAME, null)
    {
    }

    public static ServerProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as ServerProxy; }
    }

    /// <summary>
    /// The kingdom the player looks at; null before the list has it.
    /// </summary>
    public ServerVO GetCurrentServerVO()
    {
        return servers.Find(s => s.kid == GKGameVO.kid);
    }

    /// <summary>
    /// The id of the kingdom the world cell lies in; 0 for a cell outside every kingdom.
    /// </summary>
    public int GetKingDomByWorldCoord(int x, int y)
    {
        ServerVO server = servers.Find(s => s.Contains(x, y));
        return server == null ? 0 : server.kid;
    }

    public int GetKingDomByWorldCoord(MapCoord coord)
    {
        return GetKingDomByWorldCoord(coord.x, coord.y);
    }

    public bool HaveKingDomByWorldCoord(int x, int y)
    {
        return GetKingDomByWorldCoord(x, y) != 0;
    }
}
