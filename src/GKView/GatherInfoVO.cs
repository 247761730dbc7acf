/*
 * Plain data holder for gathering figures and the troops involved, with no logic of its own.
 */
using System.Collections.Generic;

namespace GKView {
public class GatherInfoVO : GKViewVO {

	public int load;
	public int total;
	public int speed;
	public int buff;
	public int haveGathed;
	public int totalResource;
	public int time;
	public List<GKClient.TroopVO> troopList;

	public GatherInfoVO () : base() {
		
	}
}

}
