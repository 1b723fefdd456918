using System.Globalization;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Shared start of the tests: a fresh world booted through the player's own registrations.</summary>
public static class World
{
	/// <summary>A fresh world with only the start's prefabs registered (no scene, nothing loaded yet).</summary>
	public static void Fresh()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		Host.ResetAll();
		Boot.RegisterPrefabs();
	}

	/// <summary>Boots the loading scene as the player does, until the game asks for "intro".</summary>
	public static void BootToIntro()
	{
		Fresh();
		Host.RegisterScene("loading", Boot.LoadingScene);
		Host.LoadScene("loading");
		Assert.True(Boot.RunToIntro(), "the boot never asked for scene intro");
	}

	public static T Script<T>(string objectName) where T : Component
	{
		return GameObject.Find(objectName).GetComponent<T>();
	}
}
