// Stand-in for the Unity 4 engine: input, the orthographic camera, PlayerPrefs, Application,
// Debug, and placeholder art and sound that print what a player would see or hear.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

public enum KeyCode { None, Space }

public static class Input {
	internal static bool held, down, up;
	internal static KeyCode key;
	public static Vector3 mousePosition { get; internal set; }
	public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
	public static bool GetMouseButton(int button) { return button == 0 && held; }
	public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	public static bool GetKeyDown(KeyCode k) { return k == key; }
}

/// <summary>An orthographic camera on a 960x540 screen.</summary>
public class Camera : Component {
	public const float pixelWidth = 960, pixelHeight = 540;
	public float orthographicSize = 5;

	/// <summary>
	/// The first live Camera of any tag, while Unity's Camera.main takes the first enabled camera
	/// tagged MainCamera.
	/// </summary>
	public static Camera main { get { return Engine.objects.Where(g => g.live).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

	public Vector3 WorldToViewportPoint(Vector3 p) {
		Vector3 c = transform.position;
		return new Vector3((p.x - c.x) / (2 * orthographicSize * pixelWidth / pixelHeight) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
	}

	public Vector3 ViewportToWorldPoint(Vector3 v) {
		Vector3 c = transform.position;
		return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * pixelWidth / pixelHeight, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
	}

	public Vector3 WorldToScreenPoint(Vector3 p) {
		Vector3 v = WorldToViewportPoint(p);
		return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
	}

	public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z)); }
}

/// <summary>Typed int and string values in a plain file (PLAYERPREFS_FILE, else playerprefs.txt), written by Save.</summary>
public static class PlayerPrefs {
	static Dictionary<string, object> values;

	static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

	internal static void Load() {
		values = new Dictionary<string, object>();
		if (File.Exists(FilePath))
			foreach (string[] l in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(l => l.Length == 3))
				values[l[0]] = l[1] == "int" ? (object)int.Parse(l[2]) : l[2];
	}

	static Dictionary<string, object> Values { get { if (values == null) Load(); return values; } }

	public static int GetInt(string key) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
	public static string GetString(string key) { object v; return Values.TryGetValue(key, out v) ? v as string ?? "" : ""; }
	public static void SetInt(string key, int value) { Values[key] = value; }
	public static void SetString(string key, string value) { Values[key] = value; }
	public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value)); }
}

public static class Application {
	public static int loadedLevel { get; internal set; }

	public static void LoadLevel(int index) { Engine.Load(index); }

	public static void LoadLevel(string name) {
		int index = Engine.scenes.FindIndex(s => s.Key == name);
		if (index < 0)
			Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		else
			Engine.Load(index);
	}

	public static void Quit() {
		Debug.Log("Application.Quit");
		PlayerPrefs.Save();
		Engine.quit = true;
	}

	public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
	/// <summary>
	/// Draws nothing, while Unity draws the ray in the editor's Scene view.
	/// </summary>
	public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

public class Sprite : Object { }

public class AudioClip : Object { }

public class AudioSource : Component {
	public void PlayOneShot(AudioClip clip, float volumeScale = 1) { Debug.Log("[sound] " + clip.name); }
}

public class Renderer : Component {
	public int sortingLayerID;
}

public class SpriteRenderer : Renderer {
	public Sprite sprite;
	public Color color = Color.white;
	public int sortingOrder;
}

public class LineRenderer : Renderer {
	/// <summary>
	/// Ignores its arguments, while Unity's LineRenderer moves the given point.
	/// </summary>
	public void SetPosition(int index, Vector3 position) { }
}

public class TextMesh : Component {
	public string text = "";
	public Color color = Color.white;
}

public struct LayerMask {
	public int value;
	public static implicit operator int(LayerMask mask) { return mask.value; }
	public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
}

public struct Ray { }

public struct RaycastHit { }
}
