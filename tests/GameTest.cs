using System;
using System.IO;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game anew on the example's scenes and drives it with the example's commands.
/// </summary>
public abstract class GameTest
{
	private readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Engine.Reset();
		Chartboost.hasAd = AdColony.hasAd = Advertisement.hasAd = true;
		Scenes.Register();
		Console.SetOut(output);
	}

	protected static void Run(params string[] commands)
	{
		foreach ( string command in commands )
		{
			Program.Run(command);
		}
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static string TextOf(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	protected static string Scene => Application.loadedLevelName;

	protected string Printed => output.ToString();

	/// <summary>
	/// The printed lines that contain any of the given texts, in order.
	/// </summary>
	protected string[] Lines(params string[] containing)
	{
		return Printed.Split(Environment.NewLine).Where(l => containing.Any(l.Contains)).ToArray();
	}
}
