// Stands in for NGUI's UIScrollView: a dragged panel of content.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    Vector3 mStart;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    void Awake() { mStart = transform.localPosition; }

    // Scrolls back to the start of the content.
    public void ResetPosition() { transform.localPosition = mStart; }
}
