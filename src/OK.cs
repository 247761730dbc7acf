/*
 * MonoBehaviour with only an empty Start, so it adds no runtime behaviour.
 */
using UnityEngine;

public class OK : MonoBehaviour
{
    void Start ()
    {
	}
}
