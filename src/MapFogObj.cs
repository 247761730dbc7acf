/*
 * Every fog cell uses the same fixed fog texture path.
 */
using UnityEngine;
using GKClient;

public class MapFogObj : MapRenderObj
{

    protected override void DisplayPath()
    {
        tilePath = "Textures/Map/tile/fog/fog_-1";
    }
}
