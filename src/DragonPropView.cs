using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;
using SELSAVIO.I18N;

/// <summary>
/// The dragon's properties (dragon_prop_content, data {dragon, type}): the evolve page, the
/// dragon's skills and its talents as tabs, opened on the page that type (a DRAGON_PROP) names.
/// A skill opens dragon_upgrade_skill with {dragon, skill}.
/// </summary>
[ContentID("dragon_prop_content")]
[SELSAVIO.MVC.Register(typeof(DragonPropViewMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class DragonPropView : GKContent
{
	public TabPanel tabPage;
	public DragonUpgradePage upgradePagePrefab;
	public UIGrid skillGrid;
	public UILabel skillItemTemplate;
	public DragonTalentView dragonTalentViewPrefab;

	private DragonUpgradePage upgradePage;
	private DragonVO dragon;

	public void SetData(DragonVO dragon, DRAGON_PROP type)
	{
		this.dragon = dragon;
		upgradePage = Instantiate(upgradePagePrefab);
		UpdateData();
		tabPage.AddPage(((int)DRAGON_PROP.UPGRADE).ToString(), I18n.T("common.upgrade"), upgradePage.gameObject);
		foreach (DragonSkill skill in dragon.GetDragonSkillList())
		{
			UILabel item = Instantiate(skillItemTemplate);
			item.name = "skill" + skill.gds.DRAGON_SKILL_ID;
			item.text = skill.name;
			skillGrid.AddChild(item.transform);
			UIEventListener.Get(item.gameObject).onClick = go => window.ShowContent("dragon_upgrade_skill", new Dictionary<string, object> {
				{"dragon", dragon},
				{"skill", skill}
			});
		}
		tabPage.AddPage(((int)DRAGON_PROP.SKILL).ToString(), I18n.T("common.skills"), skillGrid.gameObject);
		DragonTalentView talentView = Instantiate(dragonTalentViewPrefab);
		// Its mediator reads the dragon now, so a refresh before its tab opens finds it.
		talentView.Show(null);
		tabPage.AddPage(((int)DRAGON_PROP.TALENT).ToString(), I18n.T("common.talent"), talentView.gameObject);
		tabPage.OpenPageAt((int)type);
	}

	public void UpdateData()
	{
		upgradePage.SetData(dragon);
	}

	public void OnDisable()
	{
		Utils.resumeHNavigationWindowPaper(window);
	}
}
