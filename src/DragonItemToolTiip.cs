/*
 * Stores an item's name and description, and ShowTooltip opens UIItemTip with them at the screen
 * point of the icon's world position, passing the icon width.
 */
using SELSAVIO;
using UnityEngine;

public class DragonItemToolTiip : MonoBehaviour
{
    public UITexture itemIco;
    string name;
    string desc;

    public void SetData(string name, string desc)
    {
        this.name = name;
        this.desc = desc;
    }

    public void ShowTooltip()
    {
        var _pos = UnityEngine.Vector3.zero; _pos = itemIco.transform.localPosition;
        _pos.x += itemIco.width / 2f;
        UIItemTip.Show(name, desc, itemIco.width, UICamera.current.GetComponent<Camera>().WorldToScreenPoint(itemIco.transform.position), true);
    }
}
