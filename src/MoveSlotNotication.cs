using System;

/// <summary>
/// Asks the city to move the camera to a building slot; callback runs when it is there.
/// </summary>
public class MoveSlotNotication : Notification
{
    public const string NAME = "MoveSlotNotication";
    public int slot;
    public int moveType;
    public Action callback;

    public MoveSlotNotication(int slot, int moveType, Action callback) : base(NAME)
    {
        this.slot = slot;
        this.moveType = moveType;
        this.callback = callback;
    }
}
