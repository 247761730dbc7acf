/*
 * Contract for a map object that is shown from a MapCellVO with a move state, or hidden.
 */
using GKClient;

/// <summary>
/// 地图对象接口
/// </summary>
public interface IMapBaseObj
{
    void Show(MapCellVO vo, int moveState);
    void Hide();
}
