namespace GKClient
{
    /// <summary>
    /// A rally of the alliance's hall of war: its job and march, the object it targets
    /// (d_objtype, d_obj_id), and whether the player's own slot in it is already taken.
    /// </summary>
    public class RallyVO
    {
        public long job_id;
        public long march_id;
        public int d_objtype;
        public long d_obj_id;
        public bool self_occupied;

        /// <summary>
        /// The own slot is taken, so a warrant cannot unlock it.
        /// </summary>
        public bool cantUnlockSelf()
        {
            return self_occupied;
        }
    }
}
