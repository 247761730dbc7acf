using GKView;
using UnityEngine;

/// <summary>
/// The circle menu over a city building or a map cell: a button for each item of itemVO (its
/// icon and title; a tap runs its action), placed at pos and following obj until it is hidden.
/// </summary>
public class MenuList : MonoBehaviour
{
	public MenuListItemVO itemVO;
	public object target;

	public void ShowMenu (MenuListItemVO itemVO, Vector3 pos, object obj)
	{
		ClearItems ();
		this.itemVO = itemVO;
		target = obj;
		transform.position = pos;
		foreach (MenuItemVO item in itemVO.menuList) {
			GameObject go = new GameObject (item.spriteName);
			go.transform.parent = transform;
			UISprite ico = go.AddComponent<UISprite> ();
			ico.spriteName = item.spriteName;
			if (item.processIco != null) {
				item.processIco (ico);
			}
			GameObject title = new GameObject ("title");
			title.transform.parent = go.transform;
			title.AddComponent<UILabel> ().text = item.title;
			UIButton button = go.AddComponent<UIButton> ();
			button.isEnabled = item.enable;
			MenuItemVO clicked = item;
			EventDelegate.Add (button.onClick, () => {
				HideMenu ();
				if (clicked.action != null) {
					clicked.action ();
				}
			});
		}
		gameObject.SetActive (true);
	}

	/// <summary>
	/// Only the object the menu was shown for moves it.
	/// </summary>
	public void UpdateMenuListPos (Vector3 pos, object obj)
	{
		if (obj == target) {
			transform.position = pos;
		}
	}

	public void HideMenu ()
	{
		ClearItems ();
		itemVO = null;
		target = null;
		gameObject.SetActive (false);
	}

	private void ClearItems ()
	{
		for (int i = transform.childCount - 1; i >= 0; i--) {
			Destroy (transform.GetChild (i).gameObject);
		}
	}
}
