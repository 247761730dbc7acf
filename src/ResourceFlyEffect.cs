using System.Collections.Generic;
using UnityEngine;
using GKServer;

/// <summary>
/// Icons that fly from where a reward was won to its place on the HUD: each resource to its
/// amount on the resource bar, gold to the gold, items to the items button.
/// </summary>
public class ResourceFlyEffect : MonoBehaviour
{
	/// <summary>
	/// reward is {type, amount}: a TaskRewardType, whose four resources and gold have the values
	/// of ResourceConstants. count icons fly.
	/// </summary>
	public void PlayCollectResAnim(Vector3 from, long[] reward, float count)
	{
		Chrome chrome = GetComponentInParent<Chrome>();
		Transform target = null;
		switch ((TaskRewardType)reward[0])
		{
		case TaskRewardType.FOOD:
			target = chrome.resource.toggleFood.transform.Find("ico");
			break;
		case TaskRewardType.WOOD:
			target = chrome.resource.toggleWood.transform.Find("ico");
			break;
		case TaskRewardType.STONE:
			target = chrome.resource.storeico.transform;
			break;
		case TaskRewardType.ORE:
			target = chrome.resource.oreico.transform;
			break;
		case TaskRewardType.GOLD:
			target = chrome.gold.goldico.transform;
			break;
		}
		if (target == null)
		{
			return;
		}
		for (int i = 0; i < (int)count; i++)
		{
			Fly(from, target.position, "ico_" + ((TaskRewardType)reward[0]).ToString().ToLower());
		}
	}

	/// <summary>
	/// What exploring a map cell gave: the resources that grew, then the items.
	/// </summary>
	public void PlayExploreAnim(Vector3 from, ApiReceiveRewardsVO reward, List<long[]> diffs, Dictionary<string, int> diffItems)
	{
		foreach (long[] diff in diffs)
		{
			PlayCollectResAnim(from, diff, 1f);
		}
		Vector3 items = GetComponentInParent<Chrome>().btnItem.transform.position;
		foreach (KeyValuePair<string, int> item in diffItems)
		{
			Fly(from, items, ItemProxy.Instance.getItemIconName(int.Parse(item.Key)));
		}
	}

	private void Fly(Vector3 from, Vector3 to, string spriteName)
	{
		GameObject icon = new GameObject(spriteName);
		icon.transform.SetParent(transform, false);
		icon.AddComponent<UISprite>().spriteName = spriteName;
		TweenPosition tween = icon.AddComponent<TweenPosition>();
		tween.from = transform.InverseTransformPoint(from);
		tween.to = transform.InverseTransformPoint(to);
		EventDelegate.Add(tween.onFinished, () => Destroy(icon));
		tween.ResetToBeginning();
		tween.Play();
	}
}
