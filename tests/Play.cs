using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's game on a fresh player and drives it with typed commands.</summary>
static class Play
{
	public static string Home;
	public static StringWriter Output;

	/// <summary>A fresh player, HOME in a new temporary folder (PlayerPrefs, Pictures), English system, no Steam.</summary>
	public static void Fresh(string lang = "en_US.UTF-8", string steam = null)
	{
		Home = Directory.CreateTempSubdirectory().FullName;
		Environment.SetEnvironmentVariable("HOME", Home);
		Environment.SetEnvironmentVariable("LANG", lang);
		Environment.SetEnvironmentVariable("STEAM_LANGUAGE", steam);
		Scenes.Register();
	}

	/// <summary>Runs the commands (";" between them) from the scene; returns what the game printed.</summary>
	public static string Run(string commands, string scene = "0")
	{
		Output = new StringWriter();
		Player.Run(scene, new StringReader(commands.Replace(";", "\n")), Output);
		return Output.ToString();
	}

	/// <summary>A fresh player with every normal level already won.</summary>
	public static void AllWon()
	{
		Fresh();
		foreach (string level in Scenes.Levels.Where(l => !l.StartsWith("sceneBonus"))) SaveLoad.savedGame.WinLevel(level);
	}

	public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	public static Color Fill(string name) => Get<RageSpline>(name).GetFillColor1();
	public static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
	public static int Count(string text, string part) => text.Split(part).Length - 1;

	// scene01's palette, as laid out by play.loadGame (red, blue, green), at a height inside each button raised or not
	public const string Red = "click 436 95", Blue = "click 513 95", Green = "click 590 95";
	public const string WinScene01 = "wait 1.6;click body;click ear;" + Blue + ";click sky;" + Green + ";click grass;wait 1";
	public static readonly Color red = new Color(0.8f, 0.05f, 0.05f), blue = new Color(0f, 0.32f, 0.56f), green = new Color(0.529f, 0.694f, 0f);
}
