using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

// The proxies that hold the player's state, seeded and read as the game does.
public class ProxyTests
{
	class Listener : Mediator
	{
		public List<string> Heard = new List<string>();
		public Listener(params string[] names) : base("Listener", null)
		{
			foreach (string n in names) interests[n] = x => Heard.Add(x.Name);
		}
		readonly Dictionary<string, Action<INotification>> interests = new Dictionary<string, Action<INotification>>();
		public override IDictionary<string, Action<INotification>> ListNotificationInterests() { return interests; }
	}

	static Listener Fresh(params string[] names)
	{
		Engine.Reset();
		Facade f = Facade.Instance;
		f.RemoveAllMediator(); f.RemoveAllCommand(); f.RemoveAllProxy();
		Listener l = new Listener(names);
		f.RegisterMediator(l);
		return l;
	}

	[Fact]
	public void AccountResetForgetsTheAccountButNotTheDevice()
	{
		Fresh();
		string device = AccountProxy.MobileID;
		AccountProxy.UserID = 42;
		AccountProxy.OrgMobileID = "first-phone";
		AccountProxy.ResetAccountInfo();
		Assert.Equal(0, AccountProxy.UserID);
		Assert.Equal("", AccountProxy.OrgMobileID);
		Assert.Equal(device, AccountProxy.MobileID);
		Assert.NotEmpty(device);
	}

	[Fact]
	public void BroadcastQueuesItsTextAndMenuHidesThroughTheirNotifications()
	{
		Listener l = Fresh("broadcast_change", "hideMenuListNotification");
		Facade.Instance.RegisterProxy(new BroadcastProxy());
		Facade.Instance.RegisterProxy(new CircleMenuProxy());
		BroadcastProxy.Instance.ParseBroadcast("broadcast.king", null);
		CircleMenuProxy.Instance.HideMenu();
		Assert.Equal("@@broadcast.king", BroadcastProxy.Instance.broadcasts.Dequeue());
		Assert.Equal(new[] { "broadcast_change", "hideMenuListNotification" }, l.Heard);
	}

	static void LoadGds()
	{
		Facade.Instance.RegisterProxy(new GDSManager());
		GDSManager.Instance.Load(() => { });
	}

	[Fact]
	public void DragonSkillBonusReplacesItsEarlierStarAndScalesBaseValues()
	{
		Listener l = Fresh("property_change");
		LoadGds();
		Facade.Instance.RegisterProxy(new PropertyProxy());
		Facade.Instance.RegisterProxy(new StoreProxy());
		PropertyConstants p = (PropertyConstants)101;
		PropertyProxy.Instance.addUpdateEffect(100, 1, PropertySourceConstants.DRAGON_SKILL);
		Assert.Equal(220f, PropertyProxy.Instance.GetProperty1(p, 200));
		PropertyProxy.Instance.addUpdateEffect(100, 2, PropertySourceConstants.DRAGON_SKILL);
		PropertyProxy.Instance.addUpdateEffect(101, 1, PropertySourceConstants.DRAGON_SKILL);
		Assert.Equal(30f, PropertyProxy.Instance.GetAbsBuff(p, 200));
		Assert.Equal(3, l.Heard.Count);
		Assert.Equal(300, StoreProxy.Instance.getStorePrice(20311));
		Assert.Equal(0, StoreProxy.Instance.getStorePrice(1));
	}

	[Fact]
	public void GdsBuffCommandSeedsOneBuffPerSubTypeThenAsksForThePlayersBuffs()
	{
		Listener l = Fresh("playerBuffNotification");
		LoadGds();
		Facade.Instance.RegisterProxy(new BuffProxy());
		Facade.Instance.RegisterCommand("gdsBuffNotification", () => new GdsBuffCommand());
		Facade.Instance.SendNotification(new DefaultNotication("gdsBuffNotification"));
		Assert.Equal(new[] { 101, 1101 }, BuffProxy.Instance.getAllPlayerBuffs().ConvertAll(b => b.subType));
		Assert.All(BuffProxy.Instance.getAllPlayerBuffs(), b => Assert.NotEqual(BuffVO.STATUS_ON, b.status));
		Assert.Equal(new[] { "playerBuffNotification" }, l.Heard);
	}

	[Fact]
	public void HelpListAndMerchantGoodsComeFromTheServerAndAreTold()
	{
		Listener l = Fresh("update_alliance_help", "update_city_peddler_flag");
		string folder = System.IO.Directory.CreateTempSubdirectory().FullName;
		System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "17011.json"), "{\"list\":[{\"job_id\":5},{\"job_id\":6}]}");
		System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "17031.json"), "{\"list\":[{\"item_id\":20301}]}");
		using (GameServer server = new GameServer(0, folder))
		{
			Environment.SetEnvironmentVariable(NetAPI.PORT_VARIABLE, server.Port.ToString());
			Facade.Instance.RegisterProxy(new AllianceHelpProxy());
			Facade.Instance.RegisterProxy(new MapMerchantProxy());
			bool done = false;
			AllianceHelpProxy.Instance.GetAllianceHelpList(() => done = true);
			MapMerchantProxy.Instance.GetMerchantItemListInCity(true);
			Assert.True(Engine.RunUntil(() => done && l.Heard.Count == 2, 60));
			SELSAVIO.Net.GKNet.Instance.CloseAll();
			Environment.SetEnvironmentVariable(NetAPI.PORT_VARIABLE, null);
		}
		Assert.Equal(2, AllianceHelpProxy.Instance.helpList.Count);
		Assert.Equal(20301, Convert.ToInt32(MapMerchantProxy.Instance.cityItems[0]["item_id"]));
		Assert.Contains("update_alliance_help", l.Heard);
	}
}
