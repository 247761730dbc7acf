/// <summary>
/// Holds one static call, SurfaceViewSetZOrderNotTop, whose body is empty.
/// </summary>
public class GKOther {

    public static void SurfaceViewSetZOrderNotTop()
    {
    }
}
