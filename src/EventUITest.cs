/*
 * In Awake, adds BtnClicked, whose body is empty, to the UIButton's onClick delegate list.
 */
using UnityEngine;

public class EventUITest : MonoBehaviour
{
    public UIButton _btn;
    void Awake()
    {
        EventDelegate.Add(_btn.onClick, BtnClicked);
    }

    void BtnClicked()
    {

    }
}
