/// <summary>
/// push chat constants.
/// </summary>
public class PushChatConstants
{
    /// <summary>
    /// Dotted string keys, all under the system.chat prefix, rather than display text.
    /// </summary>
    public const string REQ_STORE =  "system.chat.request.alliance.item";
    public const string PLACE_RESOURCE_SITE =  "system.chat.place.alliance.rss";
    public const string ADD_BUILDING_DEFENSE = "system.chat.alliance.buildingdefense";
}
