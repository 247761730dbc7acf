/*
 * Works out what a player lacks for a purchase: four resources and up to two items, each compared
 * with current holdings and clamped at zero.
 */
using System;
using GKClient;

namespace GKView {
public class QuickShopVO : GKViewVO {
	public Action<QuickShopVO,int> callback;

	public Worker busyWorker;

	public long needFood;
	public long needWood;
	public long needStone;
	public long needOre;
	
	public int itemId; 
	public int itemCount;

	public int itemId2;
	public int itemCount2;

	public  QuickShopVO() : base(){}
	public QuickShopVO(Worker busyWorker, long needFood, long needWood, long needStore, long needOre, Action<QuickShopVO,int> callBack = null, int itemId = 0, int itemCount = 0, int itemId2 = 0,int itemcount2 = 0 ) : base() {
		this.busyWorker = busyWorker;
		this.needFood = needFood;
		this.needWood = needWood;
		// The needStore parameter fills needStone, which DiffStore reads.
		this.needStone = needStore;
		this.needOre = needOre;
		this.callback = callBack;
		this.itemId = itemId;
		this.itemCount = itemCount;
		this.itemId2 = itemId2;
		this.itemCount2 = itemcount2;
	}

	public long DiffWood {
		get {
			long need = needWood - PlayerProxy.Instance.Wood;
			// Example: needWood 500 with 320 held gives 180. With 600 held it gives 0.
			return need > 0L ? need : 0L;
		}
	}

	public long DiffFood {
		get {
			long need = needFood - PlayerProxy.Instance.Food;
			return need > 0L ? need : 0L;
		}
	}

	public long DiffStore {
		get {
			long need = needStone - PlayerProxy.Instance.Stone;
			return need > 0L ? need : 0L;
		}
	}

	public long DiffOre {
		get {
			long need = needOre - PlayerProxy.Instance.Ore;
			return need > 0L ? need : 0L;
		}
	}
	public int DiffItemCount {
		get {
			// Uses the live item count, so the result changes as the player gains items.
			int count = itemCount - ItemProxy.Instance.getPlayerItemCount(itemId);
			return count > 0 ? count : 0;
		}
	}
	public int DiffItemCount2 {
		get {
			int count = itemCount2 - ItemProxy.Instance.getPlayerItemCount(itemId2);
			return count > 0 ? count : 0;
		}
	}
	public string GetItemPath {
		get {
			// An itemId of 0 means no item, so the path is empty.
			if( itemId != 0 ) {
				string name = ItemProxy.Instance.getItemIconName(itemId);
				return ItemProxy.Instance.getItemIconPath(name);
			}
			return string.Empty ;
		}
	}
	public string GetItemPath2 {
		get {
			if( itemId2 != 0 ) {
				// Uses a different lookup from the first item's icon path.
				return ItemProxy.Instance.getGdsItemVO(itemId2).getIcoPath();
			}
			return string.Empty ;
		}
	}
}
}
