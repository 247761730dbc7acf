/*
 * Parameters for starting a march to a map cell, with the optional values defaulting to 0 and map
 * jumping on.
 */
using GKClient;

namespace GKView {
public class MarchVO : GKViewVO {
	public MarchSubType marchType;
	public MapCellVO mapCell;
	public int reinforceMax;
	public int rallyTime;
	public long targetJobId;
	public bool isJumpToMap;
	public long target_alliance_id;

	public MarchVO(
		MarchSubType marchType,
		MapCellVO mapCell,
		int reinforceMax = 0,
		int rallyTime = 0, 
		long targetJobId = 0, 
		bool isJumpToMap = true
	) {

		this.marchType = marchType;
		this.mapCell = mapCell;
		this.reinforceMax = reinforceMax;
		this.rallyTime = rallyTime;
		this.targetJobId = targetJobId;
		this.isJumpToMap = isJumpToMap;
	}
}
}
