/*
 * Fog tower figures: base values come from a monster config built for id (19001 by default) or
 * from the view-point config, and each is passed through PropertyProxy with its fog-tower
 * property.
 */
using System;
using GKClient;
using System.Collections.Generic;

namespace GKView {
public class MapTowerVO : object {
	public List<MapViewPoint> listTower;
	public int id = 19001;
	private MonsterVO _vo = null;
	public int[] pos;

	public MapTowerVO() {
	}

	public MonsterVO VO {
		get {
			if(null == _vo) {
				// Created on first use with object id 0 and kept. Changing id afterwards does not
				// rebuild it.
				_vo = new MonsterVO(0L,id);
			}
			return _vo;
		}
	}

	public int count {
		get {
			// listTower must be set before this is read.
			return listTower.Count;
		}
	}

	public int maxCount {
		get {
			return MapFogProxy.Instance.MaxTowerCount();
		}
	}

	public int towerRange {
		get {
			// Uses the first view config whose OWNER_TYPE equals id.
			int viewRange = GDSManager.Instance.viewPointsGDS.Find((ViewConfigGDS f)=>{return f.OWNER_TYPE == id;}).VIEW;
			return (int)PropertyProxy.Instance.GetProperty(PropertyConstants.FOG_TOWER_VIEWRANGE,viewRange);
		}
	}

	public int hp {
		get {
			return (int)PropertyProxy.Instance.GetProperty(PropertyConstants.FOG_TOWER_HP,VO.maxHP);
		}
	}

	public int lifeTime {
		get {
			return (int)PropertyProxy.Instance.GetProperty(PropertyConstants.FOG_TOWER_LIFE,VO.lifeTime);
		}
	}

	public Dictionary<CostConstants,long> cost {
		get {
			return VO.costDic;
		}
	}
	public long GetResource(CostConstants Type) {
		// A cost type that is absent costs 0.
		return cost.ContainsKey(Type) ? cost[Type] : 0L;
	}
}
}
