using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13301, a main quest's prize claimed: the quest list after it, with what the prize
    /// changed.
    /// </summary>
    public class AcceptTaskServerVO : ItemServerVO
    {
        public List<ApiTaskVO> tasks;
    }
}
