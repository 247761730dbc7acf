/*
 * Couples a TabNavigation bar with a SwapPage, so each page added to, removed from or opened on
 * this container is mirrored on both by the same index. Clicking a tab opens its page through
 * OpenPageAt, which then raises TabPageOpenHandler.
 */
using UnityEngine;
using SELSAVIO;

public class TabPanel : GKPageViewContainer {

    public TabNavigation tab;
    public SwapPage page;

    public event System.Action<int> TabPageOpenHandler;

    public void Awake () {
        tab.ToggleSelected += Tab_ToggleSelected;
    }

    public void Tab_ToggleSelected (int index, string id) {
        OpenPageAt(index);
    }

    public override void AddPageAt (int index, string id, string title, GameObject content, object data = null) {
        if (title == null) {
            throw new System.ArgumentException("title");
        }
        if (content == null) {
            throw new System.ArgumentException("content");
        }

        base.AddPageAt(index, id, title, content);
        tab.AddPageAt(index, id, title);
        page.AddPageAt(index, id, content, data);

        // The first page added is opened at once, so a panel with pages starts with one selected.
        if (NumPages == 1) {
            OpenPageAt(0);
        }
    }

    public override void RemovePageAt (int index) {
        base.RemovePageAt(index);
        tab.RemovePageAt(index);
        page.RemovePageAt(index);
    }

    public override void OpenPageAt (int index, object data = null) {
        base.OpenPageAt(index, data);
        tab.OpenPageAt(index, data);
        page.OpenPageAt(index, data);
        if (TabPageOpenHandler != null) {
            TabPageOpenHandler(index);
        }

    }

    public void DrawLayout() {
        tab.DrawLayout();
    }

    public void setTitle(string id, string title)
    {
        // The id must exist on both sides: GetTabById returns null for an unknown id, and the
        // label assignment below then fails.
        GKPageView page = GetPageByID(id);
        page.title = title;
        TabButton tabBtn = tab.GetTabById(id);
        tabBtn.lblTitle.text = title;
    }

}
