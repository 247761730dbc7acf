/*
 * Rebuilds the territory outlines on the world map. DrawData fetches the current territories, and
 * for each city it merges bordering same-alliance territories into that city and groups the rest
 * into separate enclaves. It then adds a circle for each merchant station, and UpdateDrawLine
 * syncs the DrawLine objects keyed by obj_id: existing ones are redrawn, new ones are instantiated
 * from a prefab, and ones that have gone are destroyed. MergeTerritory and CheckLeft change the
 * mergeList entries of the shared territory data in place.
 */
using GKClient;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 地图绘制的层
/// </summary>
public class MapDrawLayer : MonoBehaviour {

    public HexLayer hexLayer;

    private GameObject drawLinePrefab;

    /// <summary>
    /// Territory data by object id from the last UpdateTerritory call, which MergeTerritory reads
    /// for every city.
    /// </summary>
    private Dictionary<long, DrawLineVO> territoryLib;

    // Territories an earlier city of the same draw already merged or grouped.
    private HashSet<DrawLineVO> takenSet = new HashSet<DrawLineVO>();

    /// <summary>
    /// Live outline objects by object id. It persists across DrawData calls so that lines can be
    /// reused.
    /// </summary>
    public Dictionary<long,DrawLine> drawLineDic = new Dictionary<long,DrawLine>();

    public void DrawData()
    {
        MapVO mapVO = MapProxy.Instance.MapVO;
        territoryLib = mapVO.UpdateTerritory();
        // Must be cleared on each draw. Otherwise territories taken in a previous draw would never
        // be grouped again.
        takenSet.Clear();

        List<DrawLineVO> drawList = new List<DrawLineVO>();
        foreach (KeyValuePair<long, DrawLineVO> item in territoryLib)
        {
            if (item.Value.vo.building.IsCity)
            {
                // Merging happens before the city is added, so the city's list already contains
                // the absorbed territories. Enclaves found along the way are added to the list
                // ahead of their city.
                MergeTerritory(item.Value,drawList);
                drawList.Add(item.Value);
            }
        }

        MapCellVO vo;
        MapCellVO[,] pools = mapVO.cellPools;
        int m = pools.GetLength(0);
        int n = pools.GetLength(1);
        for (int i = 0; i < m; i++)
        {
            for (int j = 0; j < n; j++)
            {
                vo = pools[i, j];
                if (vo != null)
                {
                    if (vo.IsMapMerchantStation)
                    {
                        DrawLineVO item = new DrawLineVO();
                        item.vo = vo;
                        item.mergeList = MapCoord.GetCenterCoord(vo.worldx, vo.worldy, vo.merchant.buyRadius, true);
                        drawList.Add(item);
                    }
                }
            }
        }

        UpdateDrawLine(drawList);
    }

    /// <summary>
    /// Absorbs same-alliance territories that border the city and groups the rest by contact; a
    /// territory an earlier city took is left to that city. This
    /// method appends to vo.mergeList and to the lists of other entries, so the shared data in
    /// territoryLib changes in place.
    /// </summary>
    private void MergeTerritory(DrawLineVO vo,List<DrawLineVO> drawList)
    {
        List<DrawLineVO> singleList = new List<DrawLineVO>();
        List<DrawLineVO> newList = new List<DrawLineVO>();
        foreach (KeyValuePair<long, DrawLineVO> item in territoryLib)
        {
            // takenSet.Add returns false for a territory an earlier city already took, so each
            // non-city territory is handled by at most one city per draw.
            if (!item.Value.vo.building.IsCity && item.Value.vo.alliance_id == vo.vo.alliance_id && takenSet.Add(item.Value))
            {
                if (IsIntersect(vo.mergeList, item.Value.mergeList))
                {
                    vo.mergeList.AddRange(item.Value.mergeList);
                }
                else
                {
                    singleList.Add(item.Value);
                }
            }
        }

        List<int> flags = new List<int>(); //标记
        // Each territory not yet in a group starts a group, and CheckLeft grows it. flags records
        // the indices already consumed.
        for (int i = 0; i < singleList.Count; i++)
        {
            if (flags.FindIndex(f => f == i) < 0)
            {
                flags.Add(i);
                CheckLeft(vo, singleList, i, flags, drawList);
            } 
        }
    }

    /// <summary>
    /// Grows the group at index by absorbing every unflagged territory that touches it, and repeats
    /// until a pass absorbs nothing. For example, with A touching B and B touching C, the first
    /// pass absorbs B and then C, because A's list has already grown. The next pass finds nothing
    /// left and stops. The finished group then joins the city if it touches it, or is drawn on its
    /// own as an enclave.
    /// </summary>
    private void CheckLeft(DrawLineVO vo,List<DrawLineVO> singleList,int index,List<int> flags,List<DrawLineVO> drawList)
    {
        int count = 0;
        Dictionary<int, bool> dic = new Dictionary<int, bool>();
        
        for (int i = 0; i < singleList.Count; i++)
        {
            if (flags.FindIndex(f => f == i) < 0)
            {
                dic[i] = false;
            }
        }

        List<int> idxList = new List<int>(dic.Keys);
        foreach (int idx in idxList)
        {
            if (!dic[idx])
            {
                if (IsIntersect(singleList[index].mergeList, singleList[idx].mergeList))
                {
                    singleList[index].mergeList.AddRange(singleList[idx].mergeList);
                    flags.Add(idx);
                    dic[idx] = true;
                }
                else
                {
                    count++;
                    continue;
                }
            }
        }
        //如果剩余的领土都不和当前领土相交，则并入城市领土，否则作为飞地单独绘制
        if (count == dic.Count)
        {
            if (IsIntersect(vo.mergeList, singleList[index].mergeList))
            {
                vo.mergeList.AddRange(singleList[index].mergeList);
            }
            else
            {
                drawList.Add(singleList[index]);
            }
        }
        else
        {
            CheckLeft(vo, singleList, index, flags, drawList);
        }
        
    }

    /// <summary>
    /// Adjacency test: true when some hex neighbour of a coordinate in aList appears in bList.
    /// Neighbours are converted from cube to odd-r offset coordinates before the comparison.
    /// </summary>
    private bool IsIntersect(List<MapCoord> aList, List<MapCoord> bList)
    {
        foreach (MapCoord item in aList)
        {
            for (int i = 0; i < 6; i++)
            {
                SELSAVIO.Hex.Hex direction = item.HexCoord.Neighbor(i);
                Vector2 dpos = SELSAVIO.Hex.OffsetCoord.CubeToOdd_r(direction.q, direction.r);
                int dx = (int)dpos.x;
                int dy = (int)dpos.y;

                if (bList.FindIndex(c => c.x == dx && c.y == dy) >= 0)
                {
                    return true;
                }
            } 
        }
        return false;
    }

    /// <summary>
    /// 更新可画线的飞地数据
    /// </summary>
    private void UpdateDrawLine(List<DrawLineVO> list)
    {
        HashSet<long> newIds = new HashSet<long>();
        foreach (DrawLineVO data in list)
        {
            // Entries with negative local coordinates are not drawn. Because they are left out of
            // newIds, any line they already had is removed below.
            if (data.vo.localX >= 0 && data.vo.localY >= 0)
            {
                newIds.Add(data.vo.obj_id);
                if (drawLineDic.ContainsKey(data.vo.obj_id))
                {
                    drawLineDic[data.vo.obj_id].Draw(data);
                }
                else
                {
                    AddDrawLine(data);
                }
            }
        }

        // The ids to delete are collected first, because removing from drawLineDic while
        // enumerating it would throw.
        HashSet<long> deleteIds = new HashSet<long>();
        foreach (var pair in drawLineDic)
        {
            if (!newIds.Contains(pair.Key))
            {
                deleteIds.Add(pair.Key);
            }
        }

        foreach (long id in deleteIds)
        {
            RemoveDrawLine(id);
        }
    }

    private void AddDrawLine(DrawLineVO drawData)
    {
        LoadDrawLinePrefab();
        // If the prefab cannot be loaded, no entry is created, so the next DrawData tries again.
        if (drawLinePrefab == null)
        {
            return;
        }

        drawLineDic[drawData.vo.obj_id] = Instantiate(drawLinePrefab).GetComponent<DrawLine>();
        drawLineDic[drawData.vo.obj_id].transform.parent = this.transform;
        drawLineDic[drawData.vo.obj_id].transform.Reset();
        drawLineDic[drawData.vo.obj_id].gameObject.SetActive(true);
        drawLineDic[drawData.vo.obj_id].Draw(drawData);
    }

    private void RemoveDrawLine(long id)
    {
        if (drawLineDic.ContainsKey(id))
        {
            DrawLine dl = drawLineDic[id];
            drawLineDic.Remove(id);
            Destroy(dl.gameObject);
        }
    }

    private void LoadDrawLinePrefab()
    {
        if (drawLinePrefab == null)
        {
            drawLinePrefab = Resources.Load<GameObject>("Prefabs/Map/DrawLine");
        }
    }
}
