/*
 * Holds the throne help panel and shows whatever text it is given.
 */
using UnityEngine;

public class ThroneHelpContent: MonoBehaviour
{
    public UILabel lblContent;

    public void SetContent(string helpDesc)
    {
        lblContent.text = helpDesc;
    }
}
