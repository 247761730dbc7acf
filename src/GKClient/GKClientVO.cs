namespace GKClient
{
    /// <summary>
    /// Base of the client's value objects (items, gems, the dragon, reinforcements...), so that
    /// lists and views can hold any of them.
    /// </summary>
    public class GKClientVO
    {
    }
}
