/*
 * Keeps at most one indicator per key in two dictionaries that are always set and cleared
 * together, so HideIndicator finds both the object and its VO. Showing a key first hides any
 * indicator already under it. While an indicator shows, the VO's mutexArray objects are turned
 * off, and hiding turns them back on.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The waiting indicators, by request id (hidden when the reply of that id comes) or by name.
/// An indicator is an object named "NetIndicator" under its trigger (or at the root), with a
/// "NetIndicatorMask" child when the VO asks for a mask.
/// </summary>
public class NetIndicatorManager
{
    private static NetIndicatorManager _instance;

    public static NetIndicatorManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Created on first use and never replaced afterwards.
                _instance = new NetIndicatorManager();
            }
            return _instance;
        }
    }

    private readonly Dictionary<string, GameObject> indicators = new Dictionary<string, GameObject>();
    private readonly Dictionary<string, NetIndicatorVO> vos = new Dictionary<string, NetIndicatorVO>();

    public void ShowIndicator(int cmd, NetIndicatorVO vo)
    {
        // Int ids become strings, so ShowIndicator(1001, ...) and ShowIndicator("1001", ...) share
        // one entry.
        ShowIndicator(cmd.ToString(), vo);
    }

    public void ShowIndicator(string key, NetIndicatorVO vo)
    {
        // Hiding first restores the earlier VO's mutex objects before this VO turns its own off.
        HideIndicator(key);
        var indicator = new GameObject("NetIndicator");
        if (vo != null && vo.trigger != null)
        {
            indicator.transform.SetParent(vo.trigger.transform, false);
        }
        if (vo != null && vo.Mask)
        {
            new GameObject("NetIndicatorMask").transform.SetParent(indicator.transform, false);
        }
        if (vo != null && vo.mutexArray != null)
        {
            foreach (GameObject go in vo.mutexArray)
            {
                go.SetActive(false);
            }
        }
        indicators[key] = indicator;
        // A null vo is stored too, and HideIndicator then only destroys the object.
        vos[key] = vo;
    }

    public void HideIndicator(int cmd)
    {
        HideIndicator(cmd.ToString());
    }

    public void HideIndicator(string key)
    {
        GameObject indicator;
        if (!indicators.TryGetValue(key, out indicator))
        {
            return;
        }
        NetIndicatorVO vo = vos[key];
        indicators.Remove(key);
        vos.Remove(key);
        // Unity's null check is also true for an object already destroyed elsewhere, such as with
        // its trigger, so such an object is skipped.
        if (indicator != null)
        {
            Object.Destroy(indicator);
        }
        if (vo != null && vo.mutexArray != null)
        {
            foreach (GameObject go in vo.mutexArray)
            {
                if (go != null)
                {
                    go.SetActive(true);
                }
            }
        }
    }

    public void Clear()
    {
        // The keys are copied because HideIndicator removes entries from the dictionary being
        // walked.
        foreach (string key in new List<string>(indicators.Keys))
        {
            HideIndicator(key);
        }
    }
}
