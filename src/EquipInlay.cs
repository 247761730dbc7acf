using UnityEngine;

/// <summary>
/// The socket mark over an equipment icon, which EquipProxy.setEquipInlay puts beside the icon
/// of a piece that can hold gems.
/// </summary>
public class EquipInlay : MonoBehaviour
{
	public UISprite socket;
}
