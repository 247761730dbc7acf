using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13113: the level reached in each research, by research id.
    /// </summary>
    public class ResearchListServerVO
    {
        public Dictionary<string, int> researchs;
    }
}
