using System.Collections.Generic;
using GKClient;

/// <summary>
/// Tells which map cells changed.
/// </summary>
public class UpdateMapNotication : Notification
{
    public List<MapCellVO> updateList;

    public UpdateMapNotication(string name, List<MapCellVO> updateList) : base(name)
    {
        this.updateList = updateList;
    }
}
