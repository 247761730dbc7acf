/*
 * Lays out a row or column of tab buttons cloned from a template, one for each page of the
 * GKPageViewContainer base, and restyles them on selection. AddPageAt and RemovePageAt keep the
 * tabs list aligned by index with the base pages, then call DrawLayout to reposition. OpenPageAt
 * checks only the chosen tab and shades the others by their distance from it. Clicks are only
 * reported through ToggleSelected, so a listener must call OpenPageAt to actually switch.
 */
using UnityEngine;
using SELSAVIO;
using System.Collections.Generic;

public class TabNavigation : GKPageViewContainer {

	public TabButton tabTemplate;

	public const int BG_WIDTH = 1000;
	public const int TOTAL_WIDTH = 1000;
	public const int TOTAL_HEIGHT = 556;
	public const int OVERLAY_DEPTH_MAX = 11;

	/// <summary>
	/// This is a one-element array so that setUnselectStyle can lower a single depth counter that
	/// is shared across calls.
	/// </summary>
	int[] overlayDepth;

	/// <summary>
	/// Palette 1 applies when colorType is 1 and palette 2 when it is 2; any other colorType leaves
	/// label colours untouched.
	/// </summary>
	private readonly Color COLOR_SELECT_TEXT_1 = new Color(252f/255f, 1, 204f/255f);
	private readonly Color COLOR_SELECT_EFFECT_1 = new Color(67f/255f, 36f/255f, 0);
	private readonly Color COLOR_UNSELECT_TEXT_1 = new Color(143/255f, 175/255f, 193/255f);
	private readonly Color COLOR_UNSELECT_EFFECT_1 = new Color(7/255f, 27/255f, 39/255f);
	
	private readonly Color COLOR_SELECT_TEXT_2 = new Color(235f/255f, 233f/255f, 229f/255f);
	private readonly Color COLOR_SELECT_EFFECT_2 = new Color(0/255f, 0/255f, 0/255f);
	private readonly Color COLOR_UNSELECT_TEXT_2 = new Color(153/255f, 153/255f, 153/255f);
	private readonly Color COLOR_UNSELECT_EFFECT_2 = new Color(63/255f, 63/255f, 63/255f);
	
	
	List<TabButton> tabs = new List<TabButton>();
	Dictionary<string, TabButton> tabLib = new Dictionary<string, TabButton>();

	public int currentId = -1;

	public event System.Action<int, string> ToggleSelected;


	public bool isOverlay { get; set; }

	public bool isCenter { get; set; }

	public bool isScale { get; set; }

	public bool isHorizontal { get; set; }

	public bool isColor { get; set; }

	public bool isUnselectDown { get; set; }

	public int colorType { get; set; }

	public void Awake () {

		isOverlay = true;
		isScale = true;
		isCenter = false;
		isHorizontal = true;
		isColor = true;
		colorType = 1;
		isUnselectDown = true;
		overlayDepth = new int[1];

		if (isHorizontal) {
			Width = BG_WIDTH;
		}
		else {
			Height = TOTAL_HEIGHT;
		}

		// The template is hidden only in play mode, so it stays visible for editing.
		if (Application.isPlaying) {
			tabTemplate.gameObject.SetActive(false);
		}
	}

	public override void AddPageAt (int index, string id, string title = null, GameObject content = null, object data = null) {
		if (title == null) //no data is ok..
			throw new System.ArgumentNullException("title");

		base.AddPageAt(index, id, title, content);

		var newTab = (TabButton)GameObject.Instantiate(tabTemplate);
		newTab.gameObject.SetActive(true);
		// localScale is saved before reparenting and set again afterwards, so the clone keeps the
		// template's local scale under this transform.
		var scale = newTab.transform.localScale;
		newTab.transform.parent = transform;
		newTab.transform.localScale = scale;
		newTab.transform.localRotation = Quaternion.identity;
		newTab.lblTitle.text = title;
		newTab.toggle.value = false;
		newTab.toggle.group = 1;
		newTab.isOverlay = isOverlay;
		newTab.isHorizontal = isHorizontal;
		newTab.Height = Height;

		tabs.Insert(index, newTab);
		// When ids repeat, tabLib keeps the first tab for that id, while tabs still receives every
		// clone.
		if (!tabLib.ContainsKey(id)) {
			tabLib.Add(id, newTab);
		}
		UIEventListener.Get (newTab.gameObject).onClick = OnButtonClicked;

		DrawLayout();
	}

	public void DrawLayout () {
		if (NumPages <= 0)
			return;

		if (isHorizontal) {
			// Take Width 1000 without overlay: 4 pages give 1000/4 = 250, which is under the cap
			// of 1000/3 = 333, while 2 pages give 500, which is capped to 333. With overlay, the
			// width left after the n-1 overlaps is split evenly and OVERLAY is added back to each
			// tab.
			int pageWidth = 0;
			if (isOverlay) {
				pageWidth = (Width - TabButton.OVERLAY * (NumPages - 1)) / NumPages;
				pageWidth += TabButton.OVERLAY;
			}
			else {
				pageWidth = Width / NumPages;
			}

			if (isScale) {
				if (pageWidth > Width/3) {
					pageWidth = Width /3;
				}
			}
			else {
				// Without scaling, every tab takes the first tab's width, or 200 when there are no
				// tabs.
				if (tabs.Count > 0) {
					pageWidth = tabs[0].Width;
				}
				else {
					pageWidth = 200;
				}
			}

			float posX = 0;
			if (isCenter) {
				// For example, two 333-wide tabs in 1000 start at (1000 - 666) >> 1 = 167.
				posX = (Width - pageWidth * NumPages)>>1;
			}
			else if (isOverlay) {
				posX = 0.7f;
			}
			for (int i = 0; i < NumPages; i ++) {
				TabButton tab = tabs[i];
				tab.Width = pageWidth;
				tab.transform.localPosition = new Vector3(posX, 0, 0);
				// In overlay mode the step is each tab's own OverlayWidth, so neighbours overlap
				// instead of sitting pageWidth apart.
				posX += isOverlay ? tab.OverlayWidth() : pageWidth;
			}

		}
		else {
			// Vertical tabs take the template's size and are stacked downward from posY, centred
			// the same way within Height.
			int pageHeight = 0;
			int pageWidth = 0;
			pageHeight = tabTemplate.Height;
			pageWidth = tabTemplate.Width;
			float posY = 0;
			if (isCenter) {
				posY = (Height - pageHeight * NumPages)>>1;
			}
			for (int i = 0; i < NumPages; i ++) {
				TabButton tab = tabs[i];
				tab.Height = pageHeight;
				tab.Width = pageWidth;
				tab.transform.localPosition = new Vector3(0, posY, 0);
				posY -= isOverlay ? tab.OverlayHeight() : pageHeight;

			}

		}


	}

	public override void OpenPageAt (int index, object data = null) {
		base.OpenPageAt(index, data);
		foreach (var tab in tabs) {
			SetToggleCheckedStatus(tab, false);
		}

		SetToggleCheckedStatus(tabs[index], true);
		setColorButtonColor(index);
		currentId = index;
	}

	public override void RemovePageAt (int index) {
		// The id mapping is removed only if it points at this very tab, since a repeated id may
		// map to another one. pages[index] must be read before base.RemovePageAt removes it.
		if (GetTabById(pages[index].id) == tabs[index]) {
			tabLib.Remove(pages[index].id);
		}
		base.RemovePageAt(index);
		// For example, removing tab 1 while tab 3 is current shifts currentId to 2, and removing
		// the current tab resets it to -1.
		if (currentId == index) {
			currentId = -1;
		}
		else if (currentId > index) {
			currentId--;
		}

		var tabGO = tabs[index].gameObject;
		tabs.RemoveAt(index);
		Destroy(tabGO);
		DrawLayout();
	}

	static void SetToggleCheckedStatus (TabButton tab, bool isChecked) {
		if (tab != null) {
			tab.toggle.value = isChecked;
		}
	}



	public void setColorButtonColor (int index) {
		// Styling needs colouring enabled and more than one page; a lone tab keeps its template
		// look.
		if (isColor && NumPages > 1) { 

			if (colorType == 1) {
				tabs[index].lblTitle.color = COLOR_SELECT_TEXT_1;
				tabs[index].lblTitle.effectColor = COLOR_SELECT_EFFECT_1;

			}
			else if (colorType == 2) {
				tabs[index].lblTitle.color = COLOR_SELECT_TEXT_2;
				tabs[index].lblTitle.effectColor = COLOR_SELECT_EFFECT_2;
			}
			if (isUnselectDown) {
				tabs[index].lblTitle.transform.localPosition = tabs[index].GetComponent<BoxCollider>().center;
			}
			
			tabs[index].lblTitle.fontSize = 28;
			tabs[index].setDepth2(OVERLAY_DEPTH_MAX);

			// Selecting index 2 of 5 gives tabs 1 and 3 depth 9 with tab_dark_1, and tabs 0 and 4
			// depth 7 with tab_dark_2, so depth falls away from the selected tab at 11. The
			// counter is reset before the second loop so both sides start at 9.
			overlayDepth[0] = OVERLAY_DEPTH_MAX - 2;

			
			//先设置小于选中index的背景，反序
			for (int i = index - 1; i >= 0; i--) {
				setUnselectStyle(i, index, overlayDepth, true);
			}
			
			overlayDepth[0] = OVERLAY_DEPTH_MAX - 2;
			
			//再设置index大于选中index的背景,正序
			for (int i = index + 1; i < NumPages; i++) {
				setUnselectStyle(i, index, overlayDepth, false);
			}
		}
	}

	private void OnButtonClicked (GameObject target) {
		int idx = tabs.IndexOf(target.GetComponent<TabButton>());	
		// Clicking the current tab raises nothing. currentId is set before the event fires, so a
		// handler already sees the new value.
		if (ToggleSelected != null && currentId != idx) {
			currentId = idx;
			ToggleSelected(idx, pages[idx].id);
		}
	}

	/// <summary>
	/// Returns null for an unknown id.
	/// </summary>
	public TabButton GetTabById (string id) {
		TabButton tab = null;
		if (tabLib.ContainsKey(id)) {
			tab = tabLib[id];
		}
		return tab;
	}

	public int Width { get; set; }
	public int Height { get; set; }


	public void setTabButtonWidth(int width) {
		tabTemplate.Width = width;
	}

	public void setTabButtonHeight(int height) {
		tabTemplate.Height = height;
	}

	public void setButtonToggleGroup(int group) {

		// Only tabs up to NumPages are regrouped; AddPageAt itself puts every new tab in group 1.
		for (int i = 0; i < NumPages; i ++) {
			tabs[i].toggle.group = group;
		}
	}


	private void setUnselectStyle(int i, int index, int[] depth, bool isBefore) {
	
		if (isOverlay) {
			// The sprite number is the distance from the selected tab, capped at 5.
			tabs[i].checkSprite.spriteName = string.Format("tab_dark_{0}", Mathf.Min(isBefore ? index - i : i - index, 5));
		}
	
		if (colorType == 1) {
			tabs[i].lblTitle.color = COLOR_UNSELECT_TEXT_1;
			tabs[i].lblTitle.effectColor = COLOR_UNSELECT_EFFECT_1;

		}
		else if (colorType == 2) {
			tabs[i].lblTitle.color = COLOR_UNSELECT_TEXT_2;
			tabs[i].lblTitle.effectColor = COLOR_UNSELECT_EFFECT_2;
		}
		// Unselected labels sit 4 units below the collider centre, or 4 to the left in a vertical
		// layout, while the selected label sits exactly on it.
		if (isUnselectDown) {
			var _centr = tabs[i].GetComponent<BoxCollider>().center;
			if (isHorizontal) {
				_centr.y -= 4;
				tabs[i].lblTitle.transform.localPosition = _centr;
			}
			else {
				_centr.x -= 4;
				tabs[i].lblTitle.transform.localPosition = _centr;
			}

		}
	
		tabs[i].lblTitle.fontSize = 20;
		tabs[i].setDepth1(depth[0]);
		depth[0] -= 2;
	
	}

	public void setButtonToggleValue(int index, bool value) {
		tabs[index].toggle.value = value;
	}



}
