/*
 * On click, sends UnLockSlots with this index up the hierarchy, requiring a receiver.
 */
using UnityEngine;

public class UnlockFlag : MonoBehaviour
{
    public int index;
    public void OnClick(){
        SendMessageUpwards("UnLockSlots", index, SendMessageOptions.RequireReceiver);
    }
}
