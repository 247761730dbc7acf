namespace GKClient
{
    /// <summary>
    /// One reward shown in a list: the item, its icon, name, description and count.
    /// </summary>
    public class RewardVO
    {
        public ItemVO item;
        public string item_ico;
        public string itemName;
        public string itemDesc;
        public int itemCount;
    }
}
