/*
 * Seven-day login reward state, where can_cliam is an int flag that counts as claimable when
 * non-zero.
 */
using System;
using System.Collections.Generic;

namespace GKView
{
	public class SevenDaysViewVO : GKViewVO
	{
		public int can_cliam;
		public int day;
		public List<SevenDayItemVO> list;
		public SevenDaysViewVO() : base(){}
		public bool canClaim {
			get { return Convert.ToBoolean(can_cliam);}
		}
		public void OnClaim(){
			// A claim moves to the next day, clears the flag and sends 0 to the proxy.
			day++;
			can_cliam=0;
			SevenDaysLoginProxy.Instance.setSevenDaysLoginClaimed(can_cliam);
		}
	}

	/// <summary>
	/// One reward entry for a day of the seven-day login.
	/// </summary>
	public class SevenDayItemVO{
		public int type;
		public int item_id;
		public int item_count;
		public int tag;
		public SevenDayItemVO() : base() {}
	}
}
