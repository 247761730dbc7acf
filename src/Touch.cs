using UnityEngine;

public class Touch : MonoBehaviour {

  // Use this for initialization
  void Start () {
  
  }
  
  // Update is called once per frame
  void Update () {

    // Release frame only; button 0 is the primary mouse button.
    if(Input.GetMouseButtonUp(0)) {
      Debug.Log("0");
    }
    // Also true on the press frame, so each press logs "1" then "2".
    if(Input.GetMouseButton(0)) {
      Debug.Log("1");
    }
    if(Input.GetMouseButtonDown(0)) {
      Debug.Log("2");
    }

  }
}
