using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to the requests that spend or give items, gold or rewards (and the 14002 push): what changed, and the job it changed (a march recalled or sped up). Each part is absent when nothing of it changed.
    /// </summary>
    public class ItemServerVO
    {
        public Dictionary<string, int> item;
        public ApiReceiveRewardsVO rewards;
        public ApiResourceVO player_resource;
        public ApiPlayerConfig player_config;
        public GKClient.Worker worker;
    }
}
