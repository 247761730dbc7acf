using System.Collections.Generic;

/// <summary>
/// A kingdom's throne: its state, its king and the kings before him, and the seconds to the next
/// battle (nextBattleTime) or to the end of the current hold (occupyTime).
/// </summary>
public class ThroneVO
{
    public const int STATE_NOT_OPEN = 0;
    public const int STATE_PREPARE = 1;
    public const int STATE_BATTLE = 2;
    public const int STATE_PEACE = 3;

    public int state;
    public KingVO king;
    public List<KingVO> historyKings = new List<KingVO>();
    public int nextBattleTime;
    public int occupyTime;

    public bool IsNotOpen
    {
        get { return state == STATE_NOT_OPEN; }
    }

    public bool IsPrepare
    {
        get { return state == STATE_PREPARE; }
    }

    public bool IsPeace
    {
        get { return state == STATE_PEACE; }
    }
}
