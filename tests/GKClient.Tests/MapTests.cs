/*
 * Tests the hex map geometry, the selection marker, the alliance site view and march-line
 * movement. MapLayout converts between cell coordinates and world positions, and the march test
 * uses it for both setup and expected points. The view tests reset the Engine and then step it by
 * frames or by time.
 */
using UnityEngine;
using Xunit;

public class MapTests
{
    [Fact]
    public void LayoutPutsOddRowsHalfAHexRightAndFindsTheCellUnderAPoint()
    {
        MapLayout layout = new MapLayout();
        Vector3 p = layout.MapCoordToPixel(3, 1);
        // Row 1 is odd, so cell (3, 1) is shifted half a hex to the right: x = 3.5 × 346.41. One
        // row down is z = -300.
        Assert.Equal(3.5f * 346.41f, p.x, 0);
        Assert.Equal(-300f, p.z, 3);
        // A point right of and below the centre still maps to (3, 1); one further down and left
        // falls in the next row, (3, 2).
        Assert.True(layout.PixelToMapCoord(new Vector2(p.x + 150, p.z - 80)) == new MapCoord(3, 1));
        Assert.True(layout.PixelToMapCoord(new Vector2(p.x - 60, p.z - 250)) == new MapCoord(3, 2));
        // The rhombus with these bounds yields 15 cells.
        Assert.Equal(15, new System.Collections.Generic.List<MapCoord>(MapLayout.Rhombus(-2, 2, 4, 6)).Count);
        // Every tile mask in tileLib must have an entry in tileRotateLib; the message names the
        // mask that lacks one.
        Assert.All(MapConstants.tileLib.Keys, k => Assert.True(MapConstants.tileRotateLib.ContainsKey(k), "mask " + k));
    }

    [Fact]
    public void HiddenMarkerStopsPulsingAndASiteShownAgainShowsOnlyItsKind()
    {
        Engine.Reset();
        MapSelectAnim mark = new GameObject("mark").AddComponent<MapSelectAnim>();
        // While inactive, the marker does no pulsing, so its scale stays at one after two frames.
        mark.gameObject.SetActive(false);
        mark.transform.localScale = Vector3.one;
        Engine.RunFrames(2);
        Assert.Equal(Vector3.one, mark.transform.localScale);
        MapAllianceSite site = new GameObject("site").AddComponent<MapAllianceSite>();
        site.ShowSite((int)MapTypeConstants.GOLD);
        // Showing a second kind replaces the first: only the farm object stays active and the gold
        // one is hidden.
        site.ShowSite((int)MapTypeConstants.FOOD);
        Assert.True(site.farm.activeSelf);
        Assert.False(site.gold.activeSelf);
    }

    [Fact]
    public void MarchWalksThroughItsCornerAndGoesWhenRemoved()
    {
        Engine.Reset();
        MarchLineContainer lines = new GameObject("lines").AddComponent<MarchLineContainer>();
        MapLayout layout = new MapLayout();
        // The march goes along x to the corner at x 1, then down to the end cell (1, 2).
        var vo = new GKClient.MarchLineVO { obj_id = 7, cornerX = 1, endX = 1, endY = 2 };
        lines.UpdateMarchLine(new System.Collections.Generic.List<GKClient.MarchLineVO> { vo }, layout);
        MarchLine line = lines.marchLineDic[7];
        line.speed = 1000;
        Engine.RunFor(0.2f);
        // After 0.2 s at speed 1000 the line is part-way along the first leg: x is between 0 and
        // one hex width, and z is still 0.
        Assert.True(line.currentPos.x > 0 && line.currentPos.x < 346 && line.currentPos.z == 0);
        Engine.RunFor(2);
        // Two more seconds take it past the corner to the exact pixel of the end cell.
        Assert.Equal(layout.MapCoordToPixel(1, 2), line.currentPos);
        lines.currentMarchLine = line;
        // Removing the march that is also the current one clears currentMarchLine as well as the
        // dictionary entry.
        lines.RemoveMarch(7);
        Assert.Null(lines.currentMarchLine);
        Assert.Empty(lines.marchLineDic);
    }
}
