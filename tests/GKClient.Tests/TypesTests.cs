/*
 * Checks MapCoord's hex distance, its neighbour rings and x wrapping, and that enum aliases share
 * their values.
 */
using System.Collections.Generic;
using Xunit;

public class TypesTests
{
    [Fact]
    public void MapCoordsAreHexCellsOnOddRowsShovedRight()
    {
        MapCoord a = new MapCoord(10, 10);
        Assert.True(a == new MapCoord(10, 10));
        Assert.Equal(1, a.Distance(new MapCoord(10, 11)));
        Assert.Equal(1, a.Distance(new MapCoord(9, 11)));
        // From row 10, the cells below at x 9 and 10 are adjacent but x 11 is not; from row 11, x
        // 11 on row 12 is adjacent.
        Assert.Equal(2, a.Distance(new MapCoord(11, 11)));
        Assert.Equal(1, new MapCoord(10, 11).Distance(new MapCoord(11, 12)));

        List<MapCoord> ring = MapCoord.GetCenterCoord(10, 10, 2, false);
        // Radius 2 holds 1 + 6 + 12 = 19 cells.
        Assert.Equal(19, ring.Count);
        Assert.Contains(a, ring);
        Assert.All(ring, c => Assert.True(a.Distance(c) <= 2));

        // With the last argument false, x wraps from -1 to 799; with true, -1 is kept.
        Assert.Contains(new MapCoord(799, 0), MapCoord.GetCenterCoord(0, 0, 1, false));
        Assert.Contains(new MapCoord(-1, 0), MapCoord.GetCenterCoord(0, 0, 1, true));
    }

    [Fact]
    public void SceneStateKeepsBothSpellingsAsOneValue()
    {
        Assert.Equal(SceneState.CITY, SceneState.city);
        // RIGHT equals LEFT with CANCEL_BIT set.
        Assert.Equal(GKClient.ButtonFlag.LEFT | AlertInfo.CANCEL_BIT, GKClient.ButtonFlag.RIGHT);
    }
}
