// The host's part of the game, which Unity plays in the real build: it loads the scenes that
// Scenes builds, runs frames and turns typed commands into input and events.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {

	static GameObject pressed;

	static void Main(string[] args) {
		Start(args.Length > 0 ? args[0] : "LevelSelection");
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
	}

	public static void Start(string scene) {
		Engine.Reset();
		Application.levels = Scenes.names;
		Application.build = Scenes.Build;
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	/// <summary>
	/// Parses with the invariant culture, so "0.5" reads the same under any machine locale;
	/// malformed text throws.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// GameObject.Find only sees objects active in the hierarchy, so the fallback searches every
	/// object, inactive ones too, and gives the first with exactly that name, or null.
	/// </summary>
	public static GameObject Named(string name) { return GameObject.Find(name) ?? GameObject.all.Find(g => g.name == name); }

	// The screen point DX DY pixels off an object's centre, through the HUD camera where there is one.
	static Vector3 Point(GameObject g, string[] w, int i) {
		// The HUD camera is looked up by name on each call, so in scenes without one, such as the
		// menus, Camera.main is used instead.
		GameObject hud = Named("HUD Camera");
		Vector3 p = (hud != null ? hud.camera : Camera.main).WorldToScreenPoint(g.transform.position);
		// Offsets apply only when both are given: with the stub camera's 100 pixels a unit, an
		// object 1 unit right of the camera maps 100 pixels right of screen centre, and "press
		// GasPad 10 -5" aims 10 pixels right of and 5 below that.
		return w.Length > i + 1 ? p + new Vector3(F(w[i]), F(w[i + 1]), 0) : p;
	}

	static void Press(Vector3 p) {
		Input.mousePosition = p;
		Input.mouseDown = Input.mouseHeld = true;
		Engine.Frame();
	}

	static void Release() {
		Input.mouseHeld = false;
		Input.mouseUp = true;
		Engine.Frame();
	}

	public static void Do(string line) {
		// Empty entries are dropped, so extra spaces never shift the argument positions.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0]) {
		case "load": Application.LoadLevel(w[1]); Engine.Frame(); break;
		case "platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), w[1]); break;
		case "pref": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); break;
		// Seconds become 0.02-second frames, rounded: "wait 1" runs 50 frames, and a wait under
		// 0.01 seconds runs none.
		case "wait": for (int i = (int)Math.Round(F(w[1]) / 0.02); i > 0; i--) Engine.Frame(); break;
		// Press offsets start after the name; "mouse" takes them right after the command, because
		// it reuses the pressed object kept in the static field.
		case "press": pressed = Named(w[1]); Press(Point(pressed, w, 2)); break;
		case "mouse": Input.mousePosition = Point(pressed, w, 1); Engine.Frame(); break;
		case "release": Release(); break;
		// A click takes two frames: one pressed and one released.
		case "click": Press(Point(Named(w[1]), w, 2)); Release(); break;
		case "touch":
			Vector3 p = Point(Named(w[1]), w, 2);
			// The touch is also fed as a mouse press at the same point, so scripts reading either
			// input see it.
			Input.touches.Add(new Touch { position = new Vector2(p.x, p.y), phase = TouchPhase.Began });
			Press(p);
			break;
		case "lift":
			// Each touch is rewritten as Ended at its own position; the list is not emptied, so
			// ended touches stay until Engine.Reset clears them.
			for (int i = 0; i < Input.touches.Count; i++)
				Input.touches[i] = new Touch { position = Input.touches[i].position, phase = TouchPhase.Ended };
			Release();
			break;
		case "key": Input.keyDown = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]); Engine.Frame(); break;
		// Only the x axis of acceleration is set, and no frame runs; scripts see it at the next
		// frame.
		case "tilt": Input.acceleration = new Vector3(F(w[1]), 0, 0); break;
		case "move":
			Transform t = Named(w[1]).transform;
			// The position is world space, since the stub Transform setter subtracts the parent's
			// position; rotation is set only when all three angles follow, and no frame runs.
			t.position = new Vector3(F(w[2]), F(w[3]), F(w[4]));
			if (w.Length > 7) t.rotation = Quaternion.Euler(F(w[5]), F(w[6]), F(w[7]));
			break;
		// The message reaches the components of that one object only, with at most one argument,
		// built by Arg.
		case "send": Named(w[1]).SendMessage(w[2], w.Length > 3 ? Arg(w[2], w[3]) : null); break;
		// The rest of the line is rejoined, so names with spaces such as "HUD Camera" can be
		// shown.
		case "show": Show(Named(string.Join(" ", w.Skip(1)))); break;
		default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	// An argument is true/false, a number, or an object: a trigger gets its collider, a collision
	// message a Collision with it.
	static object Arg(string message, string s) {
		// Checked in order, true/false and then an invariant-culture number, so an object named
		// like either cannot be passed; an unknown name throws for OnTriggerEnter and otherwise
		// gives a Collision with no object.
		bool b;
		float f;
		if (bool.TryParse(s, out b)) return b;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		GameObject g = Named(s);
		if (message == "OnTriggerEnter") return g.GetComponent<Collider>();
		return new Collision { gameObject = g };
	}

	/// <summary>
	/// Prints a header line, then one line for each non-Transform component: its public fields
	/// except those Component declares, and the public instance properties its own class declares,
	/// without indexers.
	/// </summary>
	static void Show(GameObject g) {
		Transform t = g.transform;
		Console.WriteLine(g.name + " active=" + g.activeInHierarchy + " position=" + t.position + " rotation=" + t.eulerAngles + " scale=" + t.localScale);
		foreach (Component c in g.components.Where(c => !(c is Transform))) {
			var fields = c.GetType().GetFields().Where(f => f.DeclaringType != typeof(Component)).Select(f => f.Name + "=" + Text(f.GetValue(c)));
			var properties = c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
				.Where(p => p.GetIndexParameters().Length == 0).Select(p => p.Name + "=" + Text(p.GetValue(c)));
			Console.WriteLine("  " + c.GetType().Name + " " + string.Join(" ", fields.Concat(properties)));
		}
	}

	/// <summary>
	/// Component needs its own check because here it does not derive from UnityEngine.Object; a
	/// float prints with at most three decimals, so 1.23456 gives "1.235" and 2 gives "2", and
	/// arrays print element by element in brackets.
	/// </summary>
	static string Text(object v) {
		if (v == null) return "null";
		if (v is UnityEngine.Object) return ((UnityEngine.Object)v).name;
		if (v is Component) return ((Component)v).name;
		if (v is float) return ((float)v).ToString("0.###", CultureInfo.InvariantCulture);
		if (v is Array) return "[" + string.Join(",", ((Array)v).Cast<object>().Select(Text)) + "]";
		return v.ToString();
	}
}
