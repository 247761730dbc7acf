/*
 * One traced hex corner: its cell, corner index, world point and draw flag.
 */
using System;
using UnityEngine;

/// <summary>
/// 刷新线对应数据VO
/// </summary>
public class DrawVO
{
    public MapCoord coord;
    public int corner;
    public Vector3 point;
    public Boolean isDraw;
}
