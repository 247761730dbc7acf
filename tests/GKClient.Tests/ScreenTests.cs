using System.Linq;
using GKClient;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

// Screens opened by their content id through the frame, as the game opens them.
public class ScreenTests
{
	public ScreenTests()
	{
		Engine.Reset();
		Facade.Instance.RemoveAllMediator();
		Facade.Instance.RemoveAllProxy();
		Facade.Instance.RegisterProxy(new GDSManager());
		GDSManager.Instance.Load(() => { });
	}

	static T View<T>(string mediator) where T : class { return Facade.Instance.RetrieveMediator(mediator).ViewComponent as T; }

	[Fact]
	public void BuildListOffersWhatTheSlotCanHoldAndBuildOpensTheDetail()
	{
		CityProxy city = new CityProxy();
		Facade.Instance.RegisterProxy(city);
		city.City = new CityVO();
		city.City.Buildings.Add(new BuildingVO(city.City) { type_id = 1, level = 3 });
		city.workers.Add(new Worker { type = WorkerType.BUILDING, status = WorkerStatus.BUSY, buildingWorker = new BuildingWorker { b_type = 5 } });

		GKFrameManager.Instance.Show("buildinglist", "buildinglist", 3, "popbigwindow");
		BuildList view = View<BuildList>("BuildListMediator");
		var rows = view.list.VisibleItems.Cast<BuildListItem>().ToList();
		// Inside the walls: no second castle, nothing a builder is already building, no wonder; in
		// the building table's order.
		Assert.Equal(new[] { 2, 15, 10, 11 }, rows.Select(r => r._BuildingVO.type_id));

		rows[1].OnBuild();
		Assert.True(GameObject.Find("buildingdetail").activeSelf);
		Assert.False(view.gameObject.activeSelf);
	}
}
