namespace GKServer
{
    /// <summary>
    /// Push 14003, rally news: the notification's name, its texts and the server notice to clear once shown.
    /// </summary>
    public class RallyPushServerVO
    {
        public string name;
        public string[] text;
        public string res_string;
    }
}
