/*
 * Builds a border outline around a group of merged hex cells. Draw removes the extra line
 * renderers from the previous call and collects every cell that has a neighbour outside the group.
 * StartDraw then walks the boundary from the first of those cells through FindPointList, which
 * records corners in drawPoints and visited sides in drawSides. DrawPoints splits the drawable
 * corners into runs of adjacent cells: the first run uses the assigned line and each further run a
 * cloned LineRenderer kept in lineCacheList. The texture and alpha tween depend on the alliance
 * and merchant flags of drawData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DrawLine : MonoBehaviour
{
    public LineRenderer line;
    public DrawLineVO drawData;

    private MapLayout layout;
    private List<DrawVO> drawPoints;
    private List<DrawVO> drawSides;
    /// <summary>
    /// Holds only the clones made for extra runs; the assigned line is never added, so Draw
    /// destroys just the clones and their materials.
    /// </summary>
    private List<LineRenderer> lineCacheList = new List<LineRenderer>();

	/// <summary>
	/// Maps a side to its two corners: side s runs from corner (6 - s) % 6 to corner 5 - s, so side
	/// 2 covers corners 4 and 3. Element 0 is the side's start corner and element 1 its end corner.
	/// </summary>
	private Dictionary<int, int[]> sideToCorners = new Dictionary<int, int[]>(){
		{0, new int[2] {0, 5}},
		{1, new int[2] {5, 4}},
		{2, new int[2] {4, 3}},
		{3, new int[2] {3, 2}},
		{4, new int[2] {2, 1}},
		{5, new int[2] {1, 0}}
	};

    /// <summary>
    /// Recursion counter for FindPointList, reset by each Draw; with the check against 300, at most
    /// 301 nested walks happen per Draw.
    /// </summary>
    private int index = 0;
    
    public void Draw(DrawLineVO drawData)
    {
        index = 0;
        foreach (LineRenderer lineRenderer in lineCacheList)
        {
            // Reading material in SetLineProp gives each clone its own material instance, so that
            // instance is destroyed along with the clone.
            Destroy(lineRenderer.material);
            Destroy(lineRenderer.gameObject);
        }
        lineCacheList.Clear();

        this.drawData = drawData;
        layout = MapProxy.Instance.Layout;
        List<MapCoord> sideList = new List<MapCoord>();

        this.name = "line_" + drawData.vo.localX + "_" + drawData.vo.localY;

        // 挑选边缘的所有位置
        foreach (MapCoord coord in drawData.mergeList)
        {
            // A cell counts as an edge once any one of its six neighbours is missing from
            // mergeList; the break stops at that first gap, so the cell is added once per pass.
            for (int i = 0; i < 6; i++)
            {
                int foundIndex = GetNeighbor(coord, drawData.mergeList, i);
                if (foundIndex < 0)
                {
                    sideList.Add(coord);
                    break;
                }
            }
        }
        
        // An empty group, or one in which no cell has an outside neighbour, draws nothing.
        if (sideList.Count > 0)
        {
            StartDraw(sideList, 0);
        }
    }

    /// <summary>
    /// Converts cube neighbour i of center to offset coordinates with CubeToOdd_r and returns its
    /// index in centers, or -1 when that cell is not in the list.
    /// </summary>
    private int GetNeighbor(MapCoord center, List<MapCoord> centers,int i){
        SELSAVIO.Hex.Hex dir = center.HexCoord.Neighbor(i);
        Vector2 offset = SELSAVIO.Hex.OffsetCoord.CubeToOdd_r(dir.q, dir.r);
        MapCoord neighbor = new MapCoord((int)offset.x, (int)offset.y);
        return centers.FindIndex(
            c =>
            {
                return c.x == neighbor.x && c.y == neighbor.y;
            }
        );
    }

    private void StartDraw(List<MapCoord> sideList, int startIndex)
    {
        drawPoints = new List<DrawVO>();
        drawSides = new List<DrawVO>();
        startIndex = Utils.NormalizeRotationIndex(startIndex, sideList.Count);
        var center = sideList[startIndex];

        // 搜索画图点
        FindPointList(center, 0);

        //过滤掉不画的点
        List<DrawVO> tempPoints = drawPoints.FindAll(d => d.isDraw);

        //上色
        this.line.SetColors(Color.white, Color.white);
        // The alpha tween is optional: allied and merchant borders pulse in PingPong style, while
        // other borders get the Once style and are not started here.
        TweenAlpha tweenAlpha = this.transform.GetComponent<TweenAlpha>();
        if (drawData.vo.IsSameAlliance) // 同盟
        {
            this.line.material.mainTexture = Resources.Load<Texture2D>("Textures/Map/lines_white");
            if (tweenAlpha != null)
            {
                tweenAlpha.style = UITweener.Style.PingPong;
                tweenAlpha.Play();
            }
        }
        else if (drawData.vo.IsMapMerchantStation) // 行商
        {
            this.line.material.mainTexture = Resources.Load<Texture2D>("Textures/Map/lines_cyan");
            if (tweenAlpha != null)
            {
                tweenAlpha.style = UITweener.Style.PingPong;
                tweenAlpha.Play();
            }
        }
        else // 其他
        {
            this.line.material.mainTexture = Resources.Load<Texture2D>("Textures/Map/lines_yellow");
            if (tweenAlpha != null)
            {
                tweenAlpha.style = UITweener.Style.Once;
            }
        }

        //画线
        DrawPoints(tempPoints, line, 0);
    }

    /// <summary>
    /// Walks the six sides of center, starting at sideIndex. A side whose neighbour is in mergeList
    /// records the side's end corner, drawn only if the next neighbour is absent. A side whose
    /// neighbour is absent records its start corner as drawn. When the current neighbour is absent
    /// and the next one is present, the walk recurses into that next cell, starting at the side
    /// that faces back.
    /// </summary>
    private void FindPointList(MapCoord center, int sideIndex)
    {
        int foundIndex = drawSides.FindIndex(d => d.coord.x == center.x && d.coord.y == center.y && d.corner == sideIndex);
        // Returns when this cell and starting side were already walked, which ends the recursion
        // once the walk comes back around.
        if (foundIndex >= 0)
        {
            return;
        }
        List<Vector2> cornerList = layout.layout.PolygonCorners(center.HexCoord);
        // corner runs from sideIndex to sideIndex + 5, so every one of the six sides is checked
        // once per call.
        for (var corner = sideIndex; corner < sideIndex + 6; corner++)
        {
            //当前面的索引
            var currentSide = Utils.NormalizeRotationIndex(corner, 6);
            //下一个相邻面索引
            var nextIndex = Utils.NormalizeRotationIndex(corner + 1, 6);
            //当前面的相对位置坐标
            var currentCoord = GetNeighborCoord(center, currentSide);
            //下一个点相对坐标
            var nextCoord = GetNeighborCoord(center, nextIndex);
            
            //检查当前点是否在组合集中
            int currentIndex = drawData.mergeList.FindIndex(c => c.x == currentCoord.x && c.y == currentCoord.y);
            
            //下一个相邻面是否在组合集中
            int nextSideIndex = drawData.mergeList.FindIndex(c => c.x == nextCoord.x && c.y == nextCoord.y);
            
            if (currentIndex >= 0 && nextSideIndex >= 0) //当前面相邻，当前点不绘制
            {
                //是否需要绘制当前点
                var currentCornerIndex = sideToCorners[currentSide][1];
                Vector2 point = cornerList[currentCornerIndex];
                // AddDrawData ignores a corner it already holds, so the first isDraw value
                // recorded for a corner is the one kept.
                AddDrawData(center, currentCornerIndex, point, false);
            }
            
            if (currentIndex >= 0 && nextSideIndex < 0) //当前边不相邻，绘制当前点
            {
                //绘制当前边，需要绘制对应的点
                var currentCornerIndex = sideToCorners[currentSide][1];
                Vector2 point = cornerList[currentCornerIndex];
                AddDrawData(center, currentCornerIndex, point, true);
            }

            if (currentIndex < 0 && nextSideIndex >= 0) //当前边不相邻，绘制当前点
            {
                //绘制当前边，需要绘制对应的点
                var startCornerIndex = sideToCorners[currentSide][0];
                Vector2 startPoint = cornerList[startCornerIndex];
                AddDrawData(center, startCornerIndex, startPoint, true);

                //开始寻找所有相邻的面
                var nextStartCorner = Utils.NormalizeRotationIndex(nextIndex + 3, 6);
                // nextIndex + 3 is the opposite hex direction, so the next cell is entered from
                // its side that faces center; the counter caps how deep this can go.
                if (index <= 300)
                {
                    index++;
                    FindPointList(nextCoord, nextStartCorner);
                }
            }
            
            if (currentIndex < 0 && nextSideIndex < 0) //当前边不相邻，绘制当前点
            {
                //绘制当前边，需要绘制对应的点
                var startCornerIndex = sideToCorners[currentSide][0];
                Vector2 startPoint = cornerList[startCornerIndex];
                AddDrawData(center, startCornerIndex, startPoint, true);
            }
            
            // Marks the side as visited after its checks, so a later call reaching this cell at
            // this side returns early.
            if (drawSides.FindIndex(s => s.coord.x == center.x && s.coord.y == center.y && s.corner == currentSide) < 0)
            {
                drawSides.Add(new DrawVO {coord = center,corner = currentSide});
            }
        }
    }

    private MapCoord GetNeighborCoord(MapCoord center, int index)
    {
        SELSAVIO.Hex.Hex direction = center.HexCoord.Neighbor(index);
        Vector2 vect = SELSAVIO.Hex.OffsetCoord.CubeToOdd_r(direction.q,direction.r);
        return new MapCoord((int)vect.x, (int)vect.y);
    }

    private void AddDrawData(MapCoord coord, int corner, Vector2 point, bool isDraw)
    {
        int foundIndex = drawPoints.FindIndex(d => d.coord.x == coord.x && d.coord.y == coord.y && d.corner == corner);
        if (foundIndex < 0) 
        {
            // The 2D corner from PolygonCorners is placed on the XZ plane with Y set to 0.
            drawPoints.Add(new DrawVO {coord = coord,corner = corner,point = new Vector3(point.x, 0, point.y),isDraw = isDraw});
        }
    }

    /// <summary>
    /// Keeps points from startIndex on while each point's cell is within distance 1 of the last
    /// kept point's cell. The first jump starts a cloned line, drawn recursively from that point,
    /// and ends this run. Each run is closed by repeating its first two points, so 5 points give 7
    /// vertices, with vertices 5 and 6 repeating points 0 and 1.
    /// </summary>
    private void DrawPoints(List<DrawVO> points, LineRenderer line, int startIndex)
    {
        if (points.Count > 0)
        {
            List<DrawVO> pointList = new List<DrawVO>();
            pointList.Add(points[startIndex]);
            for (int i = startIndex + 1; i < points.Count; i++)
            {
                if (pointList[pointList.Count - 1].coord.Distance(points[i].coord) <= 1)
                {
                    pointList.Add(points[i]);
                }
                else
                {
                    // The recursive call handles the rest of the list, so this loop stops here.
                    DrawPoints(points, CreateNewLine(), i);
                    break;
                }
            }
           
            //设置线属性
            SetLineProp(line, pointList);
            line.SetVertexCount(pointList.Count + 2);
            for (int i = 0; i < pointList.Count; i++)
            {
                line.SetPosition(i, pointList[i].point);
            }
            line.SetPosition(pointList.Count, pointList[0].point);
            line.SetPosition(pointList.Count + 1, pointList[pointList.Count > 1 ? 1 : 0].point);
        }
    }

    /// <summary>
    /// The clone copies the assigned line's settings and sits under the same parent; it is tracked
    /// so the next Draw can remove it.
    /// </summary>
    private LineRenderer CreateNewLine()
    {
        LineRenderer newLine = null;
        newLine = GameObject.Instantiate(this.line) as LineRenderer;
        newLine.transform.parent = this.line.transform.parent;
        lineCacheList.Add(newLine);
        return newLine;
    }

    private void SetLineProp(LineRenderer line, List<DrawVO> points)
    {
        // Tiles the texture 50/64 times per point: 8 points give scale 6.25 and offset floor(6.25)
        // - 6.25 = -0.25.
        float scale = (50f * points.Count)/64f;
        line.SetWidth(32, 32);
        line.material.mainTextureScale = new Vector2(scale, 1);
        line.material.mainTextureOffset = new Vector2(Mathf.FloorToInt(scale) -scale, 0);
        line.material.renderQueue = 3002;
    }
}
