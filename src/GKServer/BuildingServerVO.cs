namespace GKServer
{
    /// <summary>
    /// Reply to the build and upgrade requests (13036, 13037): what the player paid, the building
    /// as it now is and the builder's job (none when paid with gold at once); to a free finish
    /// (17561) likewise.
    /// </summary>
    public class BuildingServerVO : ItemServerVO
    {
        public BuildingVO building;
    }
}
