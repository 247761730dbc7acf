/*
 * Residence tile with a fixed texture path and layout; Hide deactivates it through the base class,
 * then returns it to the map pool.
 */
using SELSAVIO;
using UnityEngine;

public class MapResideObj : MapRenderObj
{
    public MapResideObj()
    {
        
    }

    /// <summary>
    /// Residence tiles use the ordinary resource scale, offset 6 on x.
    /// </summary>
    protected override void LayoutWithMove()
    {
        scale.x = 191;
        scale.z = 159.5f;

        pos.x = 6;

        if (moveState != 1)
        {
            pos.z = 0.2f;
        }
    }
    	
    protected override void DisplayPath()
    {
        tilePath = "Textures/Map/map_reside/map_reside";
    }

    public override void Hide()
    {
        base.Hide();

        // Returned to the pool only after the base Hide has deactivated it.
        MapCache.Instance.DeSpawn(this.transform);
    }
}
