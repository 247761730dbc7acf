/*
 * Client data for reinforcements at an embassy. Each EmbassyReinforceVO describes one march, with
 * its sender and a map of troop type to count, and TroopNums sums those counts.
 * EmbassyReinforceTroopVO carries a count and icon for one troop entry.
 */
using System.Collections.Generic;
using GKClient;
public class EmbassyReinforceVO : GKClientVO
{
    public long job_id;
    public long march_id;
    public int player_id;
    public string player_name;
    public int player_icon;
    public int march_type;
    public Dictionary<string, int> troops;
    public bool openState;
    
    public EmbassyReinforceVO()
    {
        this.job_id = 0;
        this.march_id = 0;
        this.player_id = 0;
        this.openState = false;
        // troops starts empty, so TroopNums returns 0 when no troops are set.
        this.troops = new Dictionary<string, int>();
    }

    public int TroopNums
    {
        get
        {
            int nums = 0;
            foreach(var pair in troops)
            {
                nums += pair.Value;
            }
            return nums;
        }
    }
}

public class EmbassyReinforceTroopVO : GKClientVO
{
    public int troopNum;

    public string ico;

    public EmbassyReinforceTroopVO()
    {
        
    }
}
