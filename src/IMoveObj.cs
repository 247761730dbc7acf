/// <summary>
/// 可移动对象接口
/// </summary>
public interface IMoveObj
{
    /// <summary>
    /// Callers that omit the arguments get a time of 0.3 and a height of 10.
    /// </summary>
    void Move(int state, float time = 0.3f, float height = 10f);
}
