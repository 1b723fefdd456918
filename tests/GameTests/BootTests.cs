/*
 * Drives the loading scene from a fresh world until it asks for "intro", once with the bundled
 * files and once with online data turned on in the three manager prefabs while a local HTTP server
 * answers 404. It then checks that texts, parameters, achievements and the IAPmanager object are
 * in place, and that "intro" was the only scene asked for.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	// J1: the loading scene loads texts, parameters and achievements, plays its flip-book and fades to "intro";
	// with online data asked for and the data server failing, the bundled files are loaded instead.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void BootLoadsDataAndReachesIntro(bool onlineServerFailing)
	{
		World.Fresh();
		using (LocalHttpServer server = new LocalHttpServer { Status = 404 })
		{
			if (onlineServerFailing)
			{
				((GameObject) Resources.Load("Prefabs/UI/localizationManager", typeof(GameObject))).GetComponent<localizationManager>().getDataOnline = true;
				((GameObject) Resources.Load("Prefabs/UI/parameterManager", typeof(GameObject))).GetComponent<parameterManager>().getDataOnline = true;
				((GameObject) Resources.Load("Prefabs/UI/achievementManager", typeof(GameObject))).GetComponent<achievementManager>().getDataOnline = true;
				Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
				// Both host names point at the local server, so every online request reaches it
				// and fails there instead of going out to the network.
				Host.MapHost("www.studio.example", server.Port);
				Host.MapHost("www.studio-host.example", server.Port);
				ShopScene.ServePromo("<promo activate=\"0\" endDate=\"\"/>");
			}
			Host.RegisterScene("loading", Boot.LoadingScene);
			Host.LoadScene("loading");
			Assert.True(Boot.RunToIntro(), "the boot never asked for scene intro");
			// The request count ties the fallback to real failures: four requests reach the server
			// when online data is on, and none when it is off.
			Assert.Equal(onlineServerFailing ? 4 : 0, server.Requests);
		}

		localizationManager loca = World.Script<localizationManager>("localizationManager");
		parameterManager param = World.Script<parameterManager>("parameterManager");
		Assert.True(loca.loaded);
		Assert.True(param.allLoaded);
		Assert.False(string.IsNullOrEmpty(loca.getTextLocalized("localization_410")));
		Assert.True(param.fuelPrice > 0);
		Assert.True(param.priceReviveInGame > 0);
		Assert.True(World.Script<achievementManager>("achievementManager").getAchievementList_length() > 0);
		Assert.NotNull(GameObject.Find("IAPmanager"));
		Assert.Equal(-1, PlayerPrefs.GetInt("betterItem_0"));
		Assert.Equal(new[] { "intro" }, Host.SceneLoads.ToArray());
		Assert.Empty(Host.Exceptions);
	}
}
