namespace GKView {
/// <summary>
/// Base of the values that a view is opened with.
/// </summary>
public class GKViewVO {
}
}
