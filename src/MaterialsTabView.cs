/*
 * Hosts two tab pages, combine (id "0") and break-down (id "1"), each built once from a prefab
 * template and switched by index through the TabPanel. currentIndex records the open tab so a
 * repeated selection is ignored; OnDisable sets it back to -1 so the next initData reopens tab 0
 * even if that was the tab last shown.
 */
using SELSAVIO;
using SELSAVIO.I18N;
using UnityEngine;

[SELSAVIO.MVC.Register(typeof(MaterialsTabViewMediator))]
[ContentID("equip_meterials_tab_content")]
[RequireComponent(typeof(__RegisterMediator))]
public class MaterialsTabView : GKContent
{
	public MaterialsCombineView combineViewTemp;
	private MaterialsCombineView combineView;

    public MaterialsDecomposeView decomposeViewTemp;
    private MaterialsDecomposeView decomposeView;

	public TabPanel tabPage;

	public int currentIndex = -1;
	private object m_data;

	public void initData (object data)
	{
		m_data = data;

		tabPage.tab.setColorButtonColor (0);

        // Combine View
        if (null == combineView) {
			combineView = GameObject.Instantiate (combineViewTemp);
			combineView.window =this.window;
			// Only the combine page gets the data when added; onTabPage passes m_data to whichever
			// page it opens.
			tabPage.AddPageWithData ("0", I18n.T("common.equipment.combine"), combineView.gameObject, m_data);
			combineView.gameObject.transform.Reset ();
		}

        // Decompose View
        if (null == decomposeView)
        {
            decomposeView = GameObject.Instantiate(decomposeViewTemp);
            decomposeView.window = this.window;
            tabPage.AddPage("1", I18n.T("common.breakitem"), decomposeView.gameObject);
            decomposeView.gameObject.transform.Reset();
            // Starts hidden so only the combine page shows until a tab switch.
            decomposeView.gameObject.SetActive(false);
        }

        //重置保证任何情况下，所有Tab都能绑定toggleTriggle(不会出现点了提升装备进入，点不了合成 的情况)
        tabPage.tab.ToggleSelected -= this.tabPage.Tab_ToggleSelected;
        tabPage.tab.ToggleSelected += onTabPage;


        //默认打开合成界面
        onTabPage(0, "0");

    }


    public void onTabPage (int index, string id)
    {
        // After OnDisable the value is -1, which no tab index matches, so the first call always
        // opens a page.
        if (currentIndex == index) {
            return;
        }
        currentIndex = index;

        if (id == "0") {
           tabPage.OpenPageAt(index, m_data);
        }
        else
        {
            tabPage.OpenPageAt(index, m_data);
        } 
     

    }

    public void JumpToDecomposeTab()
    {
        onTabPage(1, "1");
    }

    public void OnDisable ()
	{
		this.currentIndex = -1;
		// Undoes the setHNavigationWindowPaper call the mediator makes on creation.
		this.tabPage.page.Reset ();

		Utils.resumeHNavigationWindowPaper (window);
	}
}
