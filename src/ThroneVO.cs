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
    int nextBattleAt;
    int occupyEndAt;

    /// <summary>
    /// The reply's seconds are kept as the server time they end at, so they count down as read.
    /// </summary>
    public int nextBattleTime
    {
        get { return nextBattleAt - Settings.ServerTime; }
        set { nextBattleAt = Settings.ServerTime + value; }
    }

    public int occupyTime
    {
        get { return occupyEndAt - Settings.ServerTime; }
        set { occupyEndAt = Settings.ServerTime + value; }
    }

    public bool IsNotOpen
    {
        get { return state == STATE_NOT_OPEN; }
    }

    public bool IsPrepare
    {
        get { return state == STATE_PREPARE; }
    }

    /// <summary>
    /// No war on: at peace, or preparing the next battle (its callers read IsPrepare inside it).
    /// </summary>
    public bool IsPeace
    {
        get { return state == STATE_PEACE || state == STATE_PREPARE; }
    }
}
