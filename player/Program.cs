/*
 * Builds a fresh world and loads the loading scene through Boot.Start, runs frames until scene
 * "intro" is requested or the frame limit passes, then prints the state of the text and parameter
 * managers, the managers present, every script exception Host collected and the scenes asked for.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Linq;
using UnityEngine;

/// <summary>The start: boots the first (loading) scene until the game asks for scene "intro".</summary>
public static class Program
{
	public static int Main()
	{
		// Both lines fix the culture so that numbers are printed and parsed with a dot ("0.5", not
		// "0,5") on any machine; the first line covers threads started later.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		Boot.Start();
		bool reached = Boot.RunToIntro();

		localizationManager loca = (localizationManager) GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
		parameterManager param = (parameterManager) GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
		Console.WriteLine("resources: " + Host.ResourcesFolder);
		Console.WriteLine("texts loaded: " + loca.loaded + " (localization_1: \"" + loca.getTextLocalized("localization_1") + "\")");
		Console.WriteLine("parameters loaded: " + param.allLoaded + " (fuel price " + param.fuelPrice + ", revive " + param.priceReviveInGame + " diamonds, game speed " + param.gamespeed + ")");
		Console.WriteLine("managers: " + string.Join(", ", new[] { "FACEBOOK", "popupManager", "achievementManager", "actionManager", "IAPmanager" }.Where(n => GameObject.Find(n) != null)));
		foreach (Exception e in Host.Exceptions)
			Console.WriteLine("script exception: " + e.GetType().Name + ": " + e.Message);
		Console.WriteLine("scenes requested: " + string.Join(", ", Host.SceneLoads));
		Console.WriteLine(reached ? "scene \"intro\" reached" : "scene \"intro\" NOT reached");
		// The exit code is also 1 when intro is reached but a script threw.
		return reached && Host.Exceptions.Count == 0 ? 0 : 1;
	}
}
