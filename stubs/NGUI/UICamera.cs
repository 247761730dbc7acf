// Stands in for NGUI's UICamera: the camera that turns touches into messages to UI objects.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    public static List<UICamera> list = new List<UICamera>();
    // The camera handling the event being delivered.
    public static UICamera current;
    // The object last touched or pointed at.
    public static GameObject hoveredObject;

    // The camera of the first UI camera.
    public static Camera mainCamera { get { list.RemoveAll(c => c == null); return list.Count > 0 ? list[0].GetComponent<Camera>() : null; } }

    public bool useMouse = true;
    public bool useTouch = true;

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    // Delivers a message (OnClick, OnPress, OnSubmit...) to an active object as NGUI's camera does.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        list.RemoveAll(c => c == null);
        UICamera before = current;
        current = list.Count > 0 ? list[0] : null;
        hoveredObject = go;
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        current = before;
    }
}
