using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game afresh, as a first launch, and drives it with the example's commands.</summary>
static class Play
{
	static StringWriter log;

	public static void Launch(params string[] commands)
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Soomla.SoomlaCore.goods.Clear();
		Soomla.Store.StoreInventory.testPays = false;
		ConsoliAds.Instance.adsShown = ConsoliAds.Instance.bannersShown = 0;
		Scenes.Register();
		Do("load 0");
		Do(commands);
	}

	/// <summary>Runs the commands; returns what they printed.</summary>
	public static string Do(params string[] commands)
	{
		log = new StringWriter();
		Console.SetOut(log);
		foreach (string command in commands)
			Program.Command(command);
		return log.ToString();
	}

	public static GameObject Find(string name)
	{
		return Engine.objects.FirstOrDefault(o => o.name == name);
	}

	public static T Get<T>(string name) where T : class
	{
		return Find(name).GetComponent<T>();
	}

	/// <summary>Opens that level's scene.</summary>
	public static string Level(int level, params string[] commands)
	{
		GameManager.Instance.currentLevel = level;
		return Do("load " + (level + 1)) + Do(commands);
	}

	/// <summary>Runs frames until the condition holds, for at most that many seconds.</summary>
	public static bool Until(Func<bool> condition, double seconds)
	{
		for (int n = (int)(seconds / Engine.step); n > 0 && !condition(); n--)
			Engine.Frame();
		return condition();
	}

	/// <summary>The clip that an object's Animation plays.</summary>
	public static string Clip(string name)
	{
		AnimationState playing = Get<Animation>(name).Cast<AnimationState>().FirstOrDefault(s => s.enabled);
		return playing == null ? null : playing.name;
	}
}
