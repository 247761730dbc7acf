using UnityEngine;

/// <summary>
/// Where a waiting request shows its indicator: on trigger, at POS, with a mask over it when
/// Mask; the objects in mutexArray are hidden while it waits.
/// </summary>
public class NetIndicatorVO
{
    public GameObject trigger;
    public INDICATOR_POS POS;
    public bool Mask;
    public GameObject[] mutexArray;
}
