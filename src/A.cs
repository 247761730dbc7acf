/*
 * Each time the component is enabled, logs "A" followed by field a clamped to 0–10, e.g. a = 15
 * logs A10.
 */
using UnityEngine;

public class A : B
{
    public int a = 10;
    
    public void Awake()
    {

    }

    void Start()
    {

    }

    void OnEnable()
    {
        int temp = Mathf.Clamp(a, 0, 10);
        Debug.Log("A" + temp);
    }
}
