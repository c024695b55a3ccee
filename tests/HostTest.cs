using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs host commands on a scene that example/ builds, with a fresh PlayerPrefs file, a seeded
/// Random, and what the scripts print kept for the test to read.
/// </summary>
public abstract class HostTest : IDisposable {
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid());

	protected HostTest() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Engine.Reset();
		Console.SetOut(output);
	}

	public void Dispose() {
		Console.SetOut(console);
		File.Delete(prefs);
	}

	protected static void Pref(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	protected void Start(string scene, int seed = 1) {
		Host.Start(scene);
		UnityEngine.Random.seed = seed;
		Run("wait 0.1");
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	protected string Run(params string[] commands) {
		int from = output.GetStringBuilder().Length;
		foreach (string c in commands)
			Host.Do(c);
		return output.ToString().Substring(from);
	}

	protected string Output { get { return output.ToString(); } }

	protected static int Count(string text, string part) { return text.Split(new[] { part }, StringSplitOptions.None).Length - 1; }

	protected static GameObject Named(string name) { return Engine.Objects.First(g => g.name == name); }

	protected static T Get<T>(string name) where T : Component { return Named(name).GetComponent<T>(); }
}
