using GKClient;

/// <summary>
/// One reward shown in a drop list: the item, its icon and count.
/// </summary>
public class AttackMonsterItemVo
{
    public ItemVO item;
    public string ico;
    public int count;
    public RewardTypeConstants type;
}
