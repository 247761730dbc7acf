using UnityEngine;
using Xunit;

public class MapTests
{
    [Fact]
    public void LayoutPutsOddRowsHalfAHexRightAndFindsTheCellUnderAPoint()
    {
        MapLayout layout = new MapLayout();
        Vector3 p = layout.MapCoordToPixel(3, 1);
        Assert.Equal(3.5f * 346.41f, p.x, 0);
        Assert.Equal(-300f, p.z, 3);
        Assert.True(layout.PixelToMapCoord(new Vector2(p.x + 150, p.z - 80)) == new MapCoord(3, 1));
        Assert.True(layout.PixelToMapCoord(new Vector2(p.x - 60, p.z - 250)) == new MapCoord(3, 2));
        Assert.Equal(15, new System.Collections.Generic.List<MapCoord>(MapLayout.Rhombus(-2, 2, 4, 6)).Count);
    }
}
