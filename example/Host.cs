// The host: what Unity's player does for the scripts. It builds a scene, runs frames of 1/60 s
// and reads one command a line from standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	/// <summary>
	/// One frame is 1/60 s, so "wait 0.5" runs Math.Round(0.5 * 60) = 30 frames.
	/// </summary>
	const float FrameTime = 1f / 60;

	public static void Main(string[] args) {
		Start(args.Length > 0 ? args[0] : "shooter");
		string line;
		// Reads until input ends or the scripts quit. A failing command prints its exception, and
		// the next line is still read.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			try {
				Do(line);
			} catch (Exception e) {
				Console.WriteLine(e);
			}
		}
	}

	/// <summary>Starts afresh with scene SCENE and runs its first frame; PlayerPrefs are read from their file.</summary>
	public static void Start(string scene) {
		// Invariant culture makes float.Parse read "0.5" and numbers print with a point on any
		// machine. Value and Show rely on it.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Engine.Register("shooter", Scenes.Shooter);
		Engine.Register("climber", Scenes.Climber);
		Application.LoadLevel(scene);
		Engine.Frame(FrameTime);
	}

	public static void Do(string line) {
		string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
			return;
		// Rest holds the words after the fixed arguments: set has three, send two, the others one.
		// "set Player RpMovePlayer vSpeed 9" leaves "9". Runs of spaces shrink to one.
		string rest = string.Join(" ", a.Skip(a[0] == "set" ? 4 : a[0] == "send" ? 3 : 2));
		// Commands that break run one more frame below and those that return do not. Hold and
		// click have already run theirs in Mouse.
		switch (a[0]) {
		case "wait":
			for (int i = (int)Math.Round(float.Parse(a[1]) / FrameTime); i > 0 && !Engine.quit; i--)
				Engine.Frame(FrameTime);
			return;
		case "click":
			Mouse(true, a);
			Mouse(false, a);
			return;
		case "hold":
			Mouse(true, a);
			return;
		case "release":
			Engine.SetMouse(false, Input.mousePosition);
			break;
		case "key":
			Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
			break;
		case "press":
			// This is the Nth (counting from 1) live object of that name with a Button. ElementAt
			// throws when there are fewer.
			Button b = Engine.Objects.Where(g => Engine.IsLive(g) && g.name == a[1]).Select(g => g.GetComponent<Button>()).Where(x => x != null).ElementAt(a.Length > 2 ? int.Parse(a[2]) - 1 : 0);
			if (b.interactable)
				b.onClick.Invoke();
			else
				Console.WriteLine(a[1] + " is not interactable");
			break;
		case "send":
			// As a scene button's OnClick: the method on the first of the object's scripts that has it.
			GameObject target = GameObject.Find(a[1]);
			MonoBehaviour script = target == null ? null : target.GetComponents<MonoBehaviour>().FirstOrDefault(x => Method(x, a[2]) != null);
			if (script == null) {
				Console.WriteLine("no active " + a[1] + " with " + a[2]);
				return;
			}
			MethodInfo m = Method(script, a[2]);
			// Every parameter is parsed from the same rest text. DoNotWrapExceptions lets the
			// script's own exception reach the catch in Main.
			m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Select(x => Value(x.ParameterType, rest)).ToArray(), null);
			break;
		case "pref":
			PlayerPrefs.SetString(a[1], rest);
			PlayerPrefs.Save();
			return;
		case "load":
			Application.LoadLevel(a[1]);
			break;
		case "spawn":
			GameObject spawned = new GameObject(a[1]);
			foreach (string type in a.Skip(2))
				spawned.AddComponent(TypeNamed(type));
			return;
		case "set":
			// A public field wins over a property of the same name. The object may be inactive.
			Component c = Named(a[1]).GetComponent(TypeNamed(a[2]));
			FieldInfo f = c.GetType().GetField(a[3]);
			PropertyInfo p = c.GetType().GetProperty(a[3]);
			if (f != null)
				f.SetValue(c, Value(f.FieldType, rest));
			else
				p.SetValue(c, Value(p.PropertyType, rest));
			return;
		case "show":
			foreach (GameObject g in Engine.Objects.Where(g => g.transform.parent == null))
				Show(g, "");
			return;
		default:
			Console.WriteLine("unknown command: " + a[0]);
			return;
		}
		Engine.Frame(FrameTime);
	}

	// A press or release at a world point, then one frame.
	static void Mouse(bool held, string[] a) {
		Engine.SetMouse(held, Camera.main.WorldToScreenPoint(new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0)));
		Engine.Frame(FrameTime);
	}

	static MethodInfo Method(MonoBehaviour script, string name) {
		return script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	}

	static Type TypeNamed(string name) {
		// Types are matched by short name, the scripts' assembly before the engine's, and the
		// first match wins.
		return typeof(AdsCaller).Assembly.GetTypes().Concat(typeof(Component).Assembly.GetTypes()).First(t => t.Name == name);
	}

	// An object of the scene by name, active or not: what a scene's reference may point at.
	static GameObject Named(string name) {
		return Engine.Objects.FirstOrDefault(g => g.name == name);
	}

	// A typed value: a number, true/false, text, x,y[,z], a colour r,g,b[,a], or an object's name.
	static object Value(Type t, string s) {
		if (t == typeof(string))
			return s;
		if (t == typeof(bool))
			return bool.Parse(s);
		if (t == typeof(GameObject))
			return Named(s);
		if (typeof(Component).IsAssignableFrom(t))
			return Named(s).GetComponent(t);
		if (t == typeof(Sprite))
			return new Sprite { name = s };
		// Any other type is a comma list of numbers. "1,2" gives Vector2(1, 2), a missing z is 0
		// and a missing alpha 1. An int takes the first number rounded, so "3.7" gives 4.
		float[] n = s.Split(',').Select(float.Parse).ToArray();
		if (t == typeof(Vector2))
			return new Vector2(n[0], n[1]);
		if (t == typeof(Vector3))
			return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
		if (t == typeof(Color))
			return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
		return Convert.ChangeType(n[0], t);
	}

	static void Show(GameObject g, string indent) {
		if (!Engine.IsLive(g))
			return;
		Transform t = g.transform;
		string line = indent + g.name + " " + (Vector2)t.position;
		if (t.eulerAngles.z > 0.005f)
			line += " rot " + t.eulerAngles.z.ToString("0.0");
		if (t.localScale.x != 1 || t.localScale.y != 1)
			line += " scale " + (Vector2)t.localScale;
		Text text = g.GetComponent<Text>();
		TextMesh mesh = g.GetComponent<TextMesh>();
		SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
		Button button = g.GetComponent<Button>();
		if (text != null)
			line += " text \"" + text.text + "\"";
		if (mesh != null)
			line += " text \"" + mesh.text + "\"";
		if (sprite != null && sprite.sprite != null)
			line += " sprite " + sprite.sprite.name + (sprite.color.a < 1 ? " alpha " + sprite.color.a.ToString("0.00") : "");
		if (button != null)
			line += button.interactable ? " [button]" : " [button, locked]";
		Console.WriteLine(line);
		foreach (Transform child in t)
			Show(child.gameObject, indent + "  ");
	}
}
