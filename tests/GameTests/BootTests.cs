using UnityEngine;
using Xunit;

public class BootTests
{
	// J1: the loading scene loads texts, parameters and achievements, plays its flip-book and fades to "intro".
	[Fact]
	public void BootLoadsDataAndReachesIntro()
	{
		World.BootToIntro();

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
