using System;
using System.IO;
using System.Linq;
using Batch;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What every test shares: a clean start of the scene that example/ builds, and a player's moves.
/// </summary>
public abstract class Game
{
	protected Init init;

	/// <summary>
	/// Clean prefs and services, then a fresh load, with the tutorial still due or done, and time
	/// for the opening effect to end.
	/// </summary>
	protected void Launch(bool tutorialDone = false, float settle = 0.6f)
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("tutorial", tutorialDone ? 1 : 0);
		FlurryAnalytics.events.Clear();
		PlayGameServices.signedIn = false;
		PlayGameServices.achievements.Clear();
		PlayGameServices.scores.Clear();
		PlayGameServices.shown.Clear();
		Waterfall.whichCol = 0;
		Waterfall.skaitliukas = 0;
		Scene.Launch();
		init = Tagged("init").GetComponent<Init>();
		Scene.Wait(settle);
	}

	protected static GameObject Tagged(string tag)
	{
		return GameObject.FindGameObjectWithTag(tag);
	}

	protected static GameObject[] Triangles()
	{
		return GameObject.FindGameObjectsWithTag("trCont");
	}

	/// <summary>
	/// Tap Play and wait for the first triangle, 2 s after the effect.
	/// </summary>
	protected void Play()
	{
		Assert.True(Scene.Tap("Play"));
		Scene.Wait(3.1f);
	}

	/// <summary>
	/// The triangle on the board meets the cube where no side faces it (cube yaw 0, all slots
	/// empty), and the game-over screen comes up.
	/// </summary>
	protected void GameOver()
	{
		Triangles().Single().transform.position = new Vector3(0, 1, 3);
		Triangles().Single().transform.rotation = Quaternion.identity;
		Scene.Wait(2);
	}

	/// <summary>
	/// A new triangle from Init, moved to this yaw and distance from the cube, facing outwards.
	/// </summary>
	protected GameObject Triangle(float yaw, float distance)
	{
		init.restartTriangle(null);
		GameObject triangle = Triangles().Last();
		float radians = yaw * Mathf.PI / 180;
		triangle.transform.position = new Vector3(Mathf.Sin(radians) * distance, 1, Mathf.Cos(radians) * distance);
		triangle.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return triangle;
	}

	/// <summary>
	/// Drags the cube so that its side i (at yaw 45 + 90i) faces the yaw.
	/// </summary>
	protected void Face(float yaw, int side)
	{
		float turn = ((yaw - init.cube.transform.eulerAngles.y - 45 - 90 * side) % 360 + 540) % 360 - 180;
		Scene.Drag(turn * Screen.width / 360f);
	}

	protected static Color32 Tint(GameObject shown)
	{
		return shown.GetComponent<Renderer>().material.color;
	}

	protected static bool Logged(string name)
	{
		return FlurryAnalytics.events.Any(e => e.Key == name);
	}

	protected static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	protected static void Fill(params GameObject[] slots)
	{
		foreach (GameObject slot in slots)
			slot.SetActive(true);
	}
}
