/// <summary>
/// chat constants.
/// </summary>
public class ChatConstants
{
    /// <summary>
    /// Two token shapes appear here: brace-wrapped markers like this one, and ampersand-prefixed
    /// keys that end in an equals sign.
    /// </summary>
    public const string CHAT_VIP_FLAG = "{#&vip&#}";
    public const string CHAT_ALLIANCE_FLAG = "{#&tag&#}";
    public const string TRANSLATION_FLAG = "&lang=";
    public const string PUSH_CUSTOM_FLAG = "{#&i18&#}";
    public const string PUSH_BROADCAST = "{#&bc&#}";
    public const string FORM_SERVER = "&svr=";
}
