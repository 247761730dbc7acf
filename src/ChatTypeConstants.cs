/// <summary>
/// 聊天频道; the same numbers as CHAT_TYPE, the world channel being the kingdom one.
/// </summary>
public enum ChatTypeConstants
{
    WORLD = CHAT_TYPE.KINGDOM,
    ALLIANCE = CHAT_TYPE.ALLIANCE,
}
