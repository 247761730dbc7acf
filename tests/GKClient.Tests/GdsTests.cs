/*
 * Loads the game data tables through GDSManager for a chosen language and checks lookups by id as
 * well as the translated strings the load feeds to I18n.
 */
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using Xunit;

public class GdsTests
{
	static GDSManager Load(LanguageConstants lang)
	{
		UnityEngine.Engine.Reset();
		Facade.Instance.RemoveAllProxy();
		LanguageManager.currentLanguage = lang;
		Facade.Instance.RegisterProxy(new GDSManager());
		bool done = false;
		GDSManager.Instance.Load(() => done = true);
		// The callback must already have run by the time Load returns; a load that finished later
		// would fail here.
		Assert.True(done);
		return GDSManager.Instance;
	}

	[Fact]
	public void LoadFillsTheTablesFromTheShippedFilesThenCallsBack()
	{
		GDSManager gds = Load(LanguageConstants.en);
		Assert.Equal("item.20601.name", gds.GetItemGDS(20601).NAME);
		Assert.Equal("MIRACLE", gds.GetBuildingGDS(21).TYPE);
		Assert.Equal("10", gds.gameconfigGDS[104012]);
		Assert.Equal(100, GameConfigGDS.action_total);
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, gds.dragonGDS.ConvertAll(d => d.DRAGON_LEVEL));
		Assert.Equal(300, gds.campsiteGDS[1].ParseTroops()[1][1]);
		Assert.Equal(24, gds.gatheringResource[ResourceConstants.ORE].WEIGHT);
		// Ids that are not in the tables return null instead of throwing.
		Assert.Null(gds.GetItemGDS(1));
		Assert.Null(gds.GetBuildingGDS(99));
	}

	[Fact]
	public void TheCurrentLanguagesTableFillsI18n()
	{
		Load(LanguageConstants.ar);
		Assert.Equal("القلعة", I18n.T("building.castle.name"));
		Load(LanguageConstants.en);
		Assert.Equal("Castle", I18n.T("building.castle.name"));
		// A missing key comes back prefixed with "@@".
		Assert.Equal("@@no.such.key", I18n.T("no.such.key"));
	}
}
