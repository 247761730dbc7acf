/*
 * Content of the buff dialog, holding two tab pages: the buff list with tab id 1 and the dragon
 * talent view with tab id 2. initData, called by the mediator on create, instantiates both pages,
 * adds them to the tab panel and replaces the panel's own toggle handler with Tab_ToggleSelected.
 * OnDestroy unhooks that handler and destroys both page instances.
 */
using UnityEngine;
using System;
using SELSAVIO;

[ContentIDAttribute("player_buff")]
[SELSAVIO.MVC.RegisterAttribute(typeof(HelperNavigationMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class HelperNavigation : GKContent {

    public TabPanel tabPage;
    public BuffItemListView	buffListPrefab;
    public DragonTalentView	dragonTalentViewPrefab;
    
    private BuffItemListView buffList;
    private DragonTalentView dragonTalentView;
    
    private int currentIndex;

	public void initData () {
        buffList = Instantiate(buffListPrefab);
        if(buffList != null)
        {
            buffList.tab = 1;
            tabPage.AddPage(buffList.tab.ToString(), SELSAVIO.I18N.I18n.T("city.buff.info"), buffList.gameObject);
            buffList.gameObject.transform.Reset();
        }
        dragonTalentView = Instantiate(dragonTalentViewPrefab);
        if(dragonTalentView != null)
        {
            dragonTalentView.tab = 2;
            tabPage.AddPage(dragonTalentView.tab.ToString(), SELSAVIO.I18N.I18n.T("dialog.dragontalent.title"), dragonTalentView.gameObject);
            dragonTalentView.gameObject.transform.Reset();
            // The talent page starts hidden and the first tab button is given the selected colour.
            dragonTalentView.gameObject.SetActive(false);
        }
        tabPage.tab.setColorButtonColor(0);
        tabPage.DrawLayout();
        // Removes the panel's default handler so that only this class decides which page opens.
        tabPage.tab.ToggleSelected -= tabPage.Tab_ToggleSelected;
        tabPage.tab.ToggleSelected += Tab_ToggleSelected;
        // Starting at -1 lets the first toggle open its page even when it selects index 0.
        currentIndex = -1;
	}
	
	public void Tab_ToggleSelected (int index, string id) 
	{
        if(currentIndex == index)
        {
            return;
        }
        currentIndex = index;
        
        // The id is the tab string passed to AddPage, parsed back to a number; any id other than
        // the buff list's opens the talent view.
        int tabId = Convert.ToInt32(id);
        if(tabId == this.buffList.tab)
        {
            tabPage.OpenPageAt(index, this.buffList.gameObject);
        }
        else
        {
            tabPage.OpenPageAt(index, this.dragonTalentView.gameObject);
        }
    }
	
	public void OnDestroy () 
	{
		tabPage.tab.ToggleSelected -= Tab_ToggleSelected;
        Destroy(this.buffList.gameObject);
        Destroy(this.dragonTalentView.gameObject);
    }
	
	
	public void OnDisable()
	{
		// Undoes the window paper the mediator applies with setHNavigationWindowPaper after
		// initData.
		Utils.resumeHNavigationWindowPaper(window);
	}
}
