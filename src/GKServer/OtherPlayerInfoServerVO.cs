namespace GKServer
{
    /// <summary>
    /// Reply to 13105: another player and what they wear.
    /// </summary>
    public class OtherPlayerInfoServerVO
    {
        public ServerResponseOtherPlayerInfo player;
        public OtherPlayerEquipInfo equip;
    }
}
