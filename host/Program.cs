// The engine's part for Garnemex: builds the objects that each scene's scripts look up,
// runs frames, and turns typed lines into clicks, keys and button presses.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Loads the scene named by the first argument, or the main menu if there is none. Then it
	/// reads commands from standard input until input ends, the quit command is given, or a script
	/// sets Engine.quit.
	/// </summary>
	public static void Main(string[] args) {
		// Engine.Load calls build, so build must be set before the first Load.
		Engine.build = Build;
		Engine.Load(args.Length > 0 ? args[0] : "Main menu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			// Runs of spaces give no empty words. A blank line gives an empty array, so
			// FirstOrDefault is null and the null case skips the line.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (words.FirstOrDefault()) {
			case "frames":
				// With no count, one frame runs, and the loop stops early once a frame sets quit.
				// A count or coordinate that does not parse throws out of Main, since nothing here
				// catches it.
				for (int n = words.Length > 1 ? int.Parse(words[1]) : 1; n > 0 && !Engine.quit; n--)
					Engine.Frame();
				break;
			case "click":
				Click(float.Parse(words[1]), float.Parse(words[2]));
				break;
			case "mouse":
				Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				break;
			case "axis":
				// Every word between the command and the last word is the axis name, so "axis
				// Mouse ScrollWheel 0.1" sets "Mouse ScrollWheel" to 0.1. Unlike a click, the
				// value stays until it is set again.
				Input.axes[string.Join(" ", words[1..^1])] = float.Parse(words[^1]);
				break;
			case "press":
				Press(words[1]);
				break;
			case "show":
				Show();
				break;
			case "quit":
				return;
			case null:
				break;
			default:
				Console.WriteLine("frames N | click X Y | mouse X Y | axis NAME VALUE | press METHOD | show | quit");
				break;
			}
		}
	}

	/// <summary>
	/// The frame clears the click flag at its end, so GetMouseButtonDown sees this click in exactly
	/// one frame. The mouse stays at the new position afterwards.
	/// </summary>
	public static void Click(float x, float y) {
		Input.mousePosition = new Vector3(x, y, 0);
		Input.clicked = true;
		Engine.Frame();
	}

	// What a button's On Click does: the first active script that has the method.
	public static void Press(string method) {
		// Objects are searched in creation order, and each object's scripts in component order.
		// Only public methods that take no arguments are found.
		var pressed = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
			.Select(s => (script: s, handler: s.GetType().GetMethod(method, Type.EmptyTypes))).FirstOrDefault(p => p.handler != null);
		if (pressed.script == null) {
			Console.WriteLine("No active script has " + method);
			return;
		}
		// Engine.Invoke prints an exception from the handler instead of throwing. The following
		// frame lets Update react and carries out any scene load the handler asked for.
		Engine.Invoke(() => pressed.handler.Invoke(pressed.script, null));
		Engine.Frame();
	}

	// The zones of the map, the temple's included.
	public static Zone[] Zones => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Zone>()).Where(z => z != null).ToArray();

	/// <summary>
	/// Prints the scene, the camera position, a map of the active zones, and every active Text and
	/// Button.
	/// </summary>
	static void Show() {
		Console.WriteLine("Scene: " + Application.loadedLevelName);
		if (Camera.main != null)
			Console.WriteLine("Camera: " + Camera.main.transform.position);
		var zones = Zones;
		if (zones.Length > 0) {
			// The map spans the zones' integer x and z bounds and prints from the highest z down.
			// A cell gets T for the temple, the first letter of its Trottoir texture's name
			// otherwise, ? when that has no texture, and a space when no zone matches exactly. For
			// example, zones from x -7 to 7 give rows 15 characters wide.
			int low = (int)zones.Min(z => z.transform.position.x), high = (int)zones.Max(z => z.transform.position.x);
			int top = (int)zones.Max(z => z.transform.position.z), bottom = (int)zones.Min(z => z.transform.position.z);
			for (int z = top; z >= bottom; z--) {
				var row = new char[high - low + 1];
				for (int x = low; x <= high; x++) {
					var zone = zones.FirstOrDefault(c => c.transform.position.x == x && c.transform.position.z == z);
					row[x - low] = zone == null ? ' ' : zone.name == "Temple" ? 'T' : (zone.transform.Find("Trottoir").GetComponent<Renderer>().material.mainTexture?.name ?? "?")[0];
				}
				Console.WriteLine(new string(row));
			}
		}
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy)) {
			foreach (var text in o.GetComponents<Text>())
				Console.WriteLine(text.name + ": " + text.text);
			foreach (var button in o.GetComponents<Button>())
				Console.WriteLine(button.name + ": " + (button.interactable ? "on" : "off"));
		}
	}

	/// <summary>
	/// Engine.Load calls this with the scene name after it clears the old objects. Each case makes
	/// only the objects and scripts that scene uses, and an unknown name logs a line and leaves the
	/// scene empty.
	/// </summary>
	public static void Build(string scene) {
		switch (scene) {
		case "Main menu":
			Make("Main menu").AddComponent<ScriptMenu>();
			Make("Map size").AddComponent<ScriptMenu2>();
			break;
		case "Tuto":
			Make("Tuto").AddComponent<ScriptTuto>();
			Make("Button1").AddComponent<Button>();
			Make("Button2").AddComponent<Button>();
			break;
		case "GameOver":
			Make("GameOver").AddComponent<ScriptOver>();
			break;
		case "Scene_Garnemex":
		case "test":
			BuildLevel();
			// The test scene is the full level plus one extra object carrying the test script.
			if (scene == "test")
				Make("test").AddComponent<test>();
			break;
		default:
			Debug.Log("No scene " + scene);
			break;
		}
	}

	static void BuildLevel() {
		var level = Make("Niveau");
		level.AddComponent<GestionNiveaux>();
		level.AddComponent<CaseActuelle>();
		// Frame calls Start and Update in the order scripts were added, so these three run in this
		// order.
		level.AddComponent<Demarrage>();

		var temple = Make("Temple");
		temple.AddComponent<Zone>();
		temple.AddComponent<BoxCollider>();
		for (int floor = 2; floor <= 5; floor++)
			Make("Etage " + floor, temple);

		// One set of four textures is shared by all six cubes. The map display and the tests read
		// these textures' names.
		var textures = new[] { "Neutral", "Bad", "Good", "Ally" }.Select(n => new Texture { name = n }).ToArray();
		for (int i = 1; i <= 6; i++) {
			// Six cubes, cubedebase to cubedebase6, sit at x 100 and z 10 to 60. Each carries a
			// Trottoir child with a Renderer, which Show and the tests read.
			var cube = Make(i == 1 ? "cubedebase" : "cubedebase" + i);
			cube.transform.position = new Vector3(100, 0, 10 * i);
			var zone = cube.AddComponent<Zone>();
			(zone.Neutral, zone.Bad, zone.Good, zone.Ally) = (textures[0], textures[1], textures[2], textures[3]);
			cube.AddComponent<BoxCollider>();
			Make("Trottoir", cube).AddComponent<Renderer>();
		}

		var terrain = Make("Terrain");
		terrain.transform.position = new Vector3(0, -1, 0);
		// The 60 by 60 box is centred one unit below the origin, so a downward ray within 30 units
		// of the origin that misses every zone still hits it.
		terrain.AddComponent<BoxCollider>().size = new Vector3(60, 1, 60);

		var rig = Make("Camera rig");
		rig.transform.position = new Vector3(0, 10, 0);
		// The camera is a child of the rig, so moving the rig moves the camera, while zoom changes
		// only the camera's own offset.
		var camera = Make("Main Camera", rig);
		camera.AddComponent<Camera>();
		camera.AddComponent<Zoom>();

		var hippocampe = Make("Hippocampe");
		hippocampe.transform.position = new Vector3(0, -10, 0);
		hippocampe.AddComponent<Hippocampe>();
		hippocampe.AddComponent<AudioSource>();
		hippocampe.AddComponent<ParticleSystem>();
		hippocampe.AddComponent<Animation>();

		var ui = Make("UI");
		ui.AddComponent<ScriptUI>();
		// Spot, Information and its texts and buttons are under UI. Hiding UI therefore hides them
		// all, because activeInHierarchy follows the parents.
		Make("Spot", ui);
		var information = Make("Information", ui);
		foreach (string name in new[] { "TextDiscip", "TextAdo", "TextInflu", "Ally" })
			Make(name, information).AddComponent<Text>();
		foreach (string name in new[] { "Emissaire", "Ceremonie", "Manifestation", "Capturer", "Ameliorer" })
			Make(name, information).AddComponent<Button>();
		Make("ButtonRitual", ui).AddComponent<Button>();
		foreach (string name in new[] { "Disciple", "Adoration", "Influence", "Level", "TurnInfo", "Turn" })
			Make(name, ui).AddComponent<Text>();
	}

	/// <summary>
	/// The GameObject constructor registers every made object in Engine.objects. A null parent
	/// leaves the object at the root.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null) {
		var made = new GameObject(name);
		made.transform.parent = parent?.transform;
		return made;
	}
}
