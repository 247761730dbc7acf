using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13803 and 13804, runes fused or broken: the items they changed.
    /// </summary>
    public class OpPlayerRuneServerVO
    {
        public Dictionary<string, int> inventory;
    }
}
