/// <summary>
/// A map position the player saved under a name.
/// </summary>
public class BookMarkVO
{
    public string name;
    public int kingdomId;
    public int x;
    public int y;
    public bool isNew;
}
