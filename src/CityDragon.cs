/*
 * Fires the body animator's "fly" trigger every time this object becomes enabled.
 */
using UnityEngine;

public class CityDragon : MonoBehaviour
{
    public Animator body;
    private void OnEnable()
    {
        body.SetTrigger("fly");
    }
}
