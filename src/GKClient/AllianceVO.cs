using System.Collections.Generic;
using GKServer;

namespace GKClient
{
    /// <summary>
    /// An alliance: who it is, its officers (title number to the player holding it) and, for the
    /// player's own, how many applications and comments wait. rallyTimeMaping names the rally
    /// durations a leader may pick (minutes to text).
    /// </summary>
    public class AllianceVO
    {
        private static readonly int[] RALLY_MINUTES = { 5, 10, 30, 60 };

        public long id;
        public string name;
        public string tag;
        public string icon;
        public string lang;
        public Dictionary<string, long> titleList = new Dictionary<string, long>();
        public int applyCount;
        public int commentCount;

        public static Dictionary<int, string> rallyTimeMaping
        {
            get
            {
                Dictionary<int, string> map = new Dictionary<int, string>();
                foreach (int minutes in RALLY_MINUTES)
                {
                    map[minutes] = SELSAVIO.Formatter.FormatTime(minutes * 60, false);
                }
                return map;
            }
        }

        /// <summary>
        /// Null titles and negative counts leave the titles and counts as they were.
        /// </summary>
        public void Seed(ApiAllianceVO vo, Dictionary<string, long> titleList, int applyCount, int commentCount)
        {
            id = vo.id;
            name = vo.name;
            tag = vo.tag;
            icon = vo.icon;
            lang = vo.lang;
            SeedTitleList(titleList);
            if (applyCount >= 0)
            {
                this.applyCount = applyCount;
            }
            if (commentCount >= 0)
            {
                this.commentCount = commentCount;
            }
        }

        public void SeedTitleList(Dictionary<string, long> titleList)
        {
            if (titleList != null)
            {
                this.titleList = titleList;
            }
        }
    }
}
