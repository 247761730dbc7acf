/*
 * Base MonoBehaviour for A that logs "B" in Awake; Start and Update are empty.
 */
using UnityEngine;

public class B : MonoBehaviour
{
    void Awake()
    {
        Debug.Log("B");
    }

    void Start()
    {

    }

    void Update ()
    {

    }
}
