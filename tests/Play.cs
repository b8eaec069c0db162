// Starts the game afresh as the player does, with its own prefs file, and runs typed commands on it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable {
	/// <summary>
	/// Taken once, at the first start; only field values are put back, so an object a field points
	/// to keeps changes made to it.
	/// </summary>
	static Dictionary<FieldInfo, object> initialStatics;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	public Play(bool android = false, int seed = 1, string prefs = null) {
		RestoreStatics();
		if (prefs != null) {
			// With no prefs given no file is written, and the fresh file name means the run starts
			// from the game's defaults.
			File.WriteAllText(PrefsFile, prefs);
		}
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
		Console.SetOut(output);
		UnityEngine.Random.seed = seed;
		Commands.Start(android);
	}

	// The game's static fields as they were before any run: each test is a new start of the program.
	static void RestoreStatics() {
		if (initialStatics == null) {
			initialStatics = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(GameManager).Assembly.GetTypes()) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (!f.IsLiteral && !f.IsInitOnly) {
						initialStatics[f] = f.GetValue(null);
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> e in initialStatics) {
			e.Key.SetValue(null, e.Value);
		}
	}

	// Runs the commands; returns what they printed.
	public string Run(params string[] commands) {
		// Only what these commands print is returned, counted from the current end of the output.
		int from = output.GetStringBuilder().Length;
		foreach (string c in commands) {
			Commands.Execute(c);
		}
		return output.ToString().Substring(from);
	}

	// From the splash to the race on the selected car, past the countdown.
	public string StartRace() {
		return Run("wait 1.5", "click play_button", "wait 1", "click car_choose_button", "wait 3");
	}

	// Runs frames until the condition holds, at most the given seconds of game time; false if it never did.
	public bool RunUntil(Func<bool> condition, float seconds) {
		for (int i = 0; i < seconds / Engine.FRAME_TIME; i++) {
			if (condition()) {
				return true;
			}
			Engine.Frame();
		}
		// The condition is tested before each frame and once after the last, so a change on the
		// final frame still counts.
		return condition();
	}

	// The active object of that name, if any.
	public static GameObject Find(string name) {
		foreach (GameObject go in Engine.Objects) {
			if (go.name == name) {
				return go;
			}
		}
		return null;
	}

	public string Output { get { return output.ToString(); } }

	public string Prefs { get { return File.Exists(PrefsFile) ? File.ReadAllText(PrefsFile) : ""; } }

	// No script failed along the way.
	public void Dispose() {
		Console.SetOut(console);
		// The file goes before the assert, so a failing run still removes it.
		File.Delete(PrefsFile);
		Assert.True(Engine.Errors == 0, Output);
	}
}
