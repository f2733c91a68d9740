using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in and the game keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a new player's empty saved data, and plays the
/// example's input lines through it; what the game prints is kept in output.
/// </summary>
public abstract class GameTest
{
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		EngineHost.quit = false;
		Console.SetOut(output);
		Host.Start();
	}

	protected static void Play(params string[] lines)
	{
		foreach (var line in lines)
			Assert.True(Host.Play(line), line);
	}

	protected static GameObject Obj(string name) => EngineHost.objects.First(o => o.name == name);

	protected static bool Shown(string name) => Obj(name).activeSelf;

	protected static string Text(string name) => Obj(name).GetComponent<Text>().text;

	protected static T Script<T>() => Scenes.scripts.OfType<T>().First();
}
