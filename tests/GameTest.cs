using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared prefs and a fresh Menu scene, loaded as the start loads it, and
/// plays through the start's own commands.
/// </summary>
public abstract class GameTest : IDisposable {
	protected const string Menu = "MainMenu(Clone)/", Cars = "MainMenu(Clone)/weaponMenu/";
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	int read;

	protected GameTest() {
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "racing-tests.txt");
		PlayerPrefs.DeleteAll();
		Console.SetOut(log);
		Game.Start();
		read = log.GetStringBuilder().Length;
	}

	public void Dispose() {
		Console.SetOut(console);
	}

	// Runs the commands and returns what was printed since the last run; a script's exception
	// fails the test.
	protected string Run(params string[] commands) {
		foreach (var command in commands) {
			Game.Run(command);
		}
		var said = log.ToString().Substring(read);
		read += said.Length;
		Assert.DoesNotContain("Exception", said);
		return said;
	}

	// From the menu into the level, through the car menu's start button.
	protected string Play(int level = 1) {
		Save("selectedLevel", level);
		return Run(Menu + "firstMenu BtnClicked btnPlay", Cars + "Car1 btnPlay", Cars + "rewardPanel btnStartGameclick");
	}

	protected static string Saved(string key) {
		return SecurePlayerPrefs.GetString(key, null, Global.PASSWORD);
	}

	protected static void Save(string key, object value) {
		SecurePlayerPrefs.SetString(key, value + "", Global.PASSWORD);
	}

	protected static T Get<T>(string path) where T : class {
		return GameObject.Find(path)?.GetComponent<T>();
	}

	protected static bool Active(string path) {
		return GameObject.Find(path) != null;
	}
}
