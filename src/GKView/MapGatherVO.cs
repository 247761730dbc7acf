/*
 * Data for a gather march on the map, with time left and amount gathered computed from the current
 * server time.
 */
using System.Collections.Generic;

namespace GKView {
public class MapGatherVO : GKViewVO {
	public int load = 0;
	public int total = 0;
	public int speed = 0;
	public int buff = 0;
	public int start_time = 0;
	public int end_time = 0;
	public int totalTroops;
	public string resSpriteName;
	public List<GKClient.TroopVO> troops;
	public int res_amount;//全部已经采集资源
	public int res_amount_got = 0;//已经获取的资源
	public int res_amount_total;

	public MapGatherVO() : base() {
	}

	public int leftTime {
		get {
			// Goes negative once end_time has passed.
			return end_time - Settings.ServerTime;
		}
	}

	public int haveGethed {
		get {
			// Adds the amount already received to the amount MarchProxy computes from speed since
			// start_time.
			return res_amount_got + MarchProxy.Instance.GetGethed(speed,start_time) ;
		}
	}

	public int totalRes {
		get {
			return total;
		}
	}
}
}
