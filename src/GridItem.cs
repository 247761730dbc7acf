using GKClient;
using UnityEngine;

/// <summary>
/// The base of an item cell in a grid (store, bag, buffs, hospital, storage box): body holds
/// the cell's parts, _ico the item's picture, Id the item shown. ItemProxy keeps spare cells
/// by type and fills them with setData.
/// </summary>
public class GridItem : MonoBehaviour
{
	public GameObject body;
	public UITexture _ico;

	public int Id { get; set; }

	/// <summary>
	/// Called once on a new cell: hangs it under parent.
	/// </summary>
	public virtual void initUI(Transform parent)
	{
		transform.parent = parent;
		transform.localPosition = Vector3.zero;
	}

	public void setIco(Texture2D texture)
	{
		_ico.mainTexture = texture;
	}

	/// <summary>
	/// Shows an item on this cell under parent: named and identified by the item, with its
	/// picture; gives the item back.
	/// </summary>
	protected ItemVO ShowItem(Transform parent, GKClientVO clientVO)
	{
		gameObject.SetActive(true);
		transform.parent = parent;
		transform.Reset();
		ItemVO item = clientVO as ItemVO;
		gameObject.name = item.id.ToString();
		Id = item.id;
		ItemProxy.Instance.loadItemIconTexture2D(item.getIcoPath(), setIco, gameObject);
		return item;
	}
}
