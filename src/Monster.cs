using UnityEngine;

/// <summary>
/// The model of a monster on the map (the avatar MonsterProxy loads): monsterVO is the monster it
/// shows, animator plays its animations.
/// </summary>
public class Monster : MonoBehaviour
{
	public MonsterVO monsterVO;
	public Animator animator;

	/// <summary>
	/// Turns the model from its cell (endX, endY) towards the cell a march came from
	/// (startX, startY) and hands the new state to the animator.
	/// </summary>
	public void ShowState(int startX, int startY, int endX, int endY, int state)
	{
		if (startX != endX || startY != endY)
		{
			float angle = Mathf.Atan2(startX - endX, startY - endY) * Mathf.Rad2Deg;
			transform.localRotation = Quaternion.Euler(0, angle, 0);
		}
		animator.SetInteger("state", state);
	}
}
