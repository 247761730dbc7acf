using UnityEngine;

/// <summary>
/// The attack-a-monster screen's header; avatar is the portrait it shows, which the avatar
/// change reads back.
/// </summary>
public class AttackMonsterView : MonoBehaviour
{
	public int avatar;
}
