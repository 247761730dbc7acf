/*
 * Lists the players residing at a map spot and keeps per-player troop details keyed by player id.
 */
using System.Collections.Generic;
using GKClient;


namespace GKView {
public class MapResideVO : GKViewVO {
	public List<PlayerVO> players = new List<PlayerVO>();
	public Dictionary<int, MapTroopInfo> troopDic = new Dictionary<int, MapTroopInfo>();

	public MapResideVO() : base() {
		
	}

	public MapTroopInfo GetTroopInfoByPlayerId(int playerId) {
		// Returns null when the player has no entry.
		return troopDic.ContainsKey(playerId) ? troopDic[playerId] : null;
	}

	public class MapTroopInfo {
		public int playerId;
		//加载名字
		public string loadname;
		public int totalTroops;
		public List<TroopVO> troops;

		public MapTroopInfo(int playerId, string playerName, int totalTroops, List<TroopVO> troops) {
			this.playerId = playerId;
			// The player name is stored in loadname.
			this.loadname = playerName;
			this.totalTroops = totalTroops;
			this.troops = troops;
		}
	}
}
}
