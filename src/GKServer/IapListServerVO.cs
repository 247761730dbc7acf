using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13601, the packs on sale; PaymentProxy takes it whole: the normal, daily and
    /// random lists, the end time of each time card, when the cards' reward was last claimed and
    /// whether the player ever paid.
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
