namespace GKClient
{
    /// <summary>
    /// The building job of a worker: the building type (b_type, a BuildingConstants value) and
    /// the city slot it is built in.
    /// </summary>
    public class BuildingWorker
    {
        public int b_type;
        public int slot;
    }
}
