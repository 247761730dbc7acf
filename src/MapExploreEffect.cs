/*
 * Plays a map exploration effect at a hex. Play records the reward data, converts the hex's world
 * position into NGUI coordinates, and starts stepping an effect along the waypoints every 0.08
 * seconds. When there are inventory rewards or changed resources, it also schedules the reward fly
 * animation for one second later, which hands the stored data to the chrome's effect. Clear stops
 * both timers, hides the effect and despawns the object.
 */
using UnityEngine;
using GKServer;
using System.Collections.Generic;
using GKClient;
/// <summary>
/// 大地图探索特效
/// </summary>
public class MapExploreEffect : MonoBehaviour
{
    public GameObject exploreEffect;

    public Transform[] watpoints;

    private ApiReceiveRewardsVO m_reward;

    private List<long[]> m_diffs;

    private Dictionary<string, int> m_diffItems;

    private Vector3 m_pos;

    private int loop_tag;

	public void Play (HexCell cell, ApiReceiveRewardsVO rewards)
	{
        m_reward = rewards;
        m_diffs = PlayerProxy.Instance.GetDiffResources();
        m_diffItems = GameRewardsProxy.Instance.GetChangeRewards(rewards);

        m_pos = Utils.convert3D2NGUIPosition(cell.transform.position, MainGame.Instance.map.mapCamera.gameObject.GetComponent<Camera>());
        PlayAnimation();
        if (rewards.inventory != null || m_diffs.Count > 0)
        {
            Invoke("PlayFlyAnimation", 1f);
        }
	}

    private void PlayAnimation()
    {
        exploreEffect.gameObject.SetActive(true);
        InvokeRepeating("LoopAnimation", 0f, 0.08f);
    }

    private void PlayFlyAnimation()
    {
        if (IsInvoking("PlayFlyAnimation"))
        {
            CancelInvoke("PlayFlyAnimation");
        }
        MainGame.Instance.chrome.mapExploreEffect.PlayExploreAnim(m_pos, m_reward, m_diffs, m_diffItems);
    }

    private void LoopAnimation()
    {
        // The tag goes 1 through 7 and then wraps to 0, so eight waypoints are needed.
        if ((++loop_tag) > 7)
        {
            loop_tag = 0;
        }

        exploreEffect.transform.localPosition = watpoints[loop_tag].localPosition;
    }

    public void Clear()
    {
        // Both timers must be cancelled before despawning, or a pooled object could keep moving or
        // fire a stale fly animation.
        if (IsInvoking("LoopAnimation"))
        {
            CancelInvoke("LoopAnimation");
        }

        if (IsInvoking("PlayFlyAnimation"))
        {
            CancelInvoke("PlayFlyAnimation");
        }

        if (exploreEffect.activeSelf)
        {
            exploreEffect.SetActive(false);
        }

        // Returns this object to the MapCache pool after stopping the loop and the pending
        // PlayFlyAnimation call.
        MapCache.Instance.DeSpawn(transform);
    }
}
