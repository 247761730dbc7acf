/*
 * A tab page that lists a dragon's talents in a grid, or shows an unlock notice instead while the
 * dragon is not open. UpdateData reuses existing rows by index and instantiates new ones only when
 * the talent list is longer than the rows already made. Rows call UseDragonTalent and
 * GotoDragonTalent through SendMessageUpwards, and these forward to the handler delegates the
 * mediator attaches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;

[ContentIDAttribute("dragon_talent_content")]
[SELSAVIO.MVC.RegisterAttribute(typeof(DragonTalentViewMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class DragonTalentView : GKContent
{

	/// <summary>
	/// Page id assigned by HelperNavigation when it adds this view as a tab.
	/// </summary>
	public int tab;
	public Action<DragonTalentVO> OnUseTalentHandler;
	public Action<DragonTalentVO> OnGotoTalentHandler;
	
	public UILabel helperDesc;
	public UIGrid grid;
	public GameObject unlockGroup;
	public UILabel lblUnlockDesc;
	public UITexture dragonIco;
	
	public DragonTalentViewItem talentItemPrefab;

	private List<DragonTalentViewItem> itemList = new List<DragonTalentViewItem>();
	private List<DragonTalentVO> talentList ;
	private DragonVO dragon;
	
	private void Awake()
	{
		this.helperDesc.text = SELSAVIO.I18N.I18n.T("dialog.dragontalent.desc");
		this.lblUnlockDesc.text = SELSAVIO.I18N.I18n.T("dialog.dragon.empty");
	}
	
	public void UpdateData(DragonVO dragon)
	{
		this.dragon = dragon;
		this.talentList = this.dragon.GetTalentList();
		for (int i=0; i<this.talentList.Count; i++)
		{
			DragonTalentViewItem item = null;
			if(i < itemList.Count)
			{
				item = itemList[i];
			}
			else
			{
				// New rows are parented here first and then added to the grid, which positions
				// them.
				item = Instantiate(talentItemPrefab);
				item.transform.parent = this.transform;
				item.transform.Reset();
				this.grid.AddChild(item.transform);
				itemList.Add(item);
			}
			
			item.SetData(this.talentList[i]);
		}
		this.UpdateUI();
	}
	
	private void UpdateUI()
	{
		if (this.dragon.IsNotOpen)
		{
			this.ShowEmpty();
		}
		else
		{
			this.ShowContent();
		}
	}
	
	private void ShowEmpty()
	{
		this.grid.gameObject.SetActive(false);
		this.dragonIco.gameObject.SetActive(false);
		this.unlockGroup.gameObject.SetActive(true);
	}
	
	private void ShowContent()
	{
		this.grid.gameObject.SetActive(true);
		this.dragonIco.gameObject.SetActive(true);
		this.unlockGroup.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Reached by method name from DragonTalentViewItem. The handler must already be attached,
	/// since invoking a null delegate throws.
	/// </summary>
	private void UseDragonTalent(DragonTalentVO vo)
	{
		this.OnUseTalentHandler(vo);
	}
	
	private void GotoDragonTalent(DragonTalentVO vo)
	{
		this.OnGotoTalentHandler(vo);
	}
}
