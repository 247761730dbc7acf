/// <summary>
/// A portrait the player can pick (avatar, the portrait's id).
/// </summary>
public class PlayerAvatarVO
{
	public int avatar;
}
