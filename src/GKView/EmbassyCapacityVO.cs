/*
 * Snapshot of a map object's capacity at x,y. An objtype of -1 defaults to RESIDE, and TypeName
 * gives a localized name only for city, throne and alliance building types, so RESIDE and others
 * get an empty string.
 */
using SELSAVIO.I18N;

namespace GKView {
public class EmbassyCapacityVO {
	public int totalCapacity;
	public int usedCapacity;
	public int x;
	public int y;
	public long objid;
	public int objType = -1;
	public int objTypeId = -1;

	public EmbassyCapacityVO( int total, int used, int x, int y, long objId, int objtype = -1, int objtypeid = -1) {
		this.totalCapacity = total;
		this.usedCapacity = used;
		this.x = x; 
		this.y = y;
		this.objid = objId;
		if(  objtype == -1 ) {
			objtype = (int)MapTypeConstants.RESIDE;
		}
		objType = objtype;
		objTypeId = objtypeid;
	}

	public  int leftCapacity {
		get {
			int left = totalCapacity - usedCapacity;
			// Clamped at zero: total 10 with 12 used gives 0, not -2.
			return left < 0 ? 0 : left;
		}
	}

	public string TypeName {
		get {
			string name = string.Empty;
			switch( (MapTypeConstants) objType ) {
				case MapTypeConstants.CITY: {
					name = I18n.T("building.castle.name");
				} break;
				case MapTypeConstants.THRONE: {
					name = I18n.T("common.thronerally.display");
				}break;
				case MapTypeConstants.ALLIANCE_BUILDING: {
					name = GKClient.AllianceBuildingVO.GetBuildingNameByTypeId(objTypeId);
				}break;
			} 
			return  name;
		}
	}

}
}
