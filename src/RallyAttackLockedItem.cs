using System;
using GKClient;
using UnityEngine;

/// <summary>
/// A locked slot of a rally. Using a warrant on it unlocks the slot of the rally (rallyVO):
/// the player's own slot when checkbox1 is ticked, else the next one; callback runs once the
/// slot is unlocked.
/// </summary>
public class RallyAttackLockedItem : MonoBehaviour
{
	public UIToggle checkbox1;
	public RallyVO rallyVO;
	public Action callback;
}
