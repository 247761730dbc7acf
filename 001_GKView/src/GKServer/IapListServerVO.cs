using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13601, the packs on sale: the store's, the daily and the random ones, when each
    /// time card runs out and was last claimed, and whether the player has ever paid.
    /// </summary>
    public class IapListServerVO
    {
        public List<IapItemServerVO> list;
        public List<IapItemServerVO> daily_list;
        public List<IapItemServerVO> random_list;
        public int weekly_card_end_time;
        public int monthly_card_end_time;
        public int quarterly_card_end_time;
        public int yearly_card_end_time;
        public int card_claim_time;
        public bool paid;
    }
}
