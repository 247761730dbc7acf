/*
 * NGUI OnClick handler that logs "OnClick"; the hovered-object branch is empty.
 */
using UnityEngine;

public class NGUIEventTest : MonoBehaviour
{
    public void OnClick()
    {
        Debug.Log("OnClick");
        RaycastHit r = new RaycastHit();
        if (UICamera.hoveredObject != null)
        {

        }
    }
}
