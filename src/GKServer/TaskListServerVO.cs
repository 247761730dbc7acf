using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13303: the player's main quests.
    /// </summary>
    public class TaskListServerVO
    {
        public List<ApiTaskVO> tasks;
    }
}
