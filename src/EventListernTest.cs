/*
 * On Start, btn01's NGUI click handler logs "click" and btn02's calls the empty _btnClicked.
 */
using UnityEngine;

public class EventListernTest : MonoBehaviour
{
    public Transform btn01;
    public Transform btn02;

	void Start ()
    {
        // Assigning onClick with = replaces any handler already set.
        UIEventListener.Get(btn01.gameObject).onClick = (x) => Debug.Log("click");

        UIEventListener.Get(btn02.gameObject).onClick = _btnClicked;
    }

    static UIEventListener.VoidDelegate coi;

    void _btnClicked(GameObject go)
    {

    }
}
