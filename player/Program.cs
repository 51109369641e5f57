// The host: loads a scene through the engine stand-in, runs its frames and takes taps from standard
// input, one command a line (see README.md).
using System;
using System.Text;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Setting GAME_LOG to any value turns quiet logging off; only an unset variable keeps it
		// on.
		Debug.Quiet = Environment.GetEnvironmentVariable("GAME_LOG") == null;
		// With no argument, the host runs UIScene.
		string scene = args.Length > 0 ? args[0] : "UIScene";
		GameScenes.Register();
		Application.LoadLevel(scene);
		// If the loaded name differs from the one asked for, the scene did not load. Exit code 2
		// sets this apart from a normal end, which returns 0.
		if (Application.loadedLevelName != scene)
		{
			Console.WriteLine("Scene '" + scene + "' is not built yet; nothing to run.");
			return 2;
		}
		// One frame runs before any input is read, so the first command meets a scene that has
		// already had a frame.
		EngineLoop.Frame();
		string line;
		// The quit check comes before ReadLine, so no further line is read once the game asks to
		// quit. The loop also ends at the end of input.
		while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Run(line.Trim());
		}
		if (EngineLoop.QuitRequested)
		{
			Console.WriteLine("The game quit.");
		}
		return 0;
	}

	private static void Run(string line)
	{
		// The limit of 3 keeps the rest of the line in the third word, spaces and all. For
		// example, "tap Btn OnClick 5" gives "tap", "Btn" and "OnClick 5". Lines that start with #
		// are skipped as comments.
		string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return;
		}
		switch (words[0])
		{
			case "tap":
				// A tap needs both an object and a method. With fewer words the target stays null
				// and the error is printed.
				GameObject target = words.Length == 3 ? GameObject.Find(words[1]) : null;
				if (target == null)
				{
					Console.WriteLine("No active object '" + (words.Length > 1 ? words[1] : "") + "' to tap.");
					return;
				}
				// An optional whole number after the method is the message's value.
				string[] call = words[2].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				// The first word is the method name. A second word must be a whole number, so
				// "OnClick 5" sends 5. The frame afterwards lets the scene react before the next
				// command.
				target.SendMessage(call[0], call.Length > 1 ? (object)int.Parse(call[1]) : null, SendMessageOptions.RequireReceiver);
				EngineLoop.Frame();
				break;
			case "type":
				GameObject field = words.Length >= 2 ? GameObject.Find(words[1]) : null;
				// The input is searched for in children too, so the name can be that of a parent
				// object.
				tk2dUITextInput input = field == null ? null : field.GetComponentInChildren<tk2dUITextInput>();
				if (input == null)
				{
					Console.WriteLine("No text input '" + (words.Length > 1 ? words[1] : "") + "'.");
					return;
				}
				// A "type" with no text sets the field's text to an empty string.
				input.Text = words.Length == 3 ? words[2] : "";
				EngineLoop.Frame();
				break;
			case "swipe":
				Swipe(words.Length > 1 ? words[1] : "");
				break;
			case "back":
				Input.SimulateKeyDown(KeyCode.Escape);
				EngineLoop.Frame();
				break;
			case "wait":
				// The invariant culture makes "0.5" parse with a dot on any system locale. With no
				// number, the wait is 1 second.
				EngineLoop.Run(words.Length > 1 ? float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) : 1f);
				break;
			case "show":
				Console.Write(Screen());
				break;
			default:
				Console.WriteLine("Unknown command '" + words[0] + "'.");
				break;
		}
	}

	private static void Swipe(string direction)
	{
		Vector3 from = new Vector3(480, 320, 0);
		Vector3 move;
		switch (direction)
		{
			case "left": move = new Vector3(-200, 0, 0); break;
			case "right": move = new Vector3(200, 0, 0); break;
			// A finger's swipe up or down drifts a little sideways; NewPlayerGuide reads an exactly
			// upright one as left.
			case "up": move = new Vector3(20, 200, 0); break;
			case "down": move = new Vector3(20, -200, 0); break;
			default:
				Console.WriteLine("Swipe left, right, up or down.");
				return;
		}
		// The press and the release land on separate frames, at the start point and at the start
		// point plus the move.
		Input.SimulateMouse(from, true, false);
		EngineLoop.Frame();
		Input.SimulateMouse(from + move, false, true);
		EngineLoop.Frame();
	}

	/// <summary>
	/// Every active object's text and sprite name, by path.
	/// </summary>
	public static string Screen()
	{
		// The first line names the loaded scene.
		StringBuilder screen = new StringBuilder("--- " + Application.loadedLevelName + " ---\n");
		foreach (GameObject root in EngineLoop.SceneRoots())
		{
			Print(root.transform, root.name, screen);
		}
		return screen.ToString();
	}

	private static void Print(Transform transform, string path, StringBuilder screen)
	{
		// A box that has slid off the screen is left active by its Hide.
		Vector3 position = transform.localPosition;
		// For example, a box at local x of -1200 counts as hidden.
		bool offScreen = transform.GetComponent<UIBoxBase>() != null && (Mathf.Abs(position.x) >= 1000 || Mathf.Abs(position.y) >= 1000);
		// Returning here also skips every child, so an inactive or off-screen object hides its
		// whole subtree.
		if (!transform.gameObject.activeSelf || offScreen)
		{
			return;
		}
		foreach (Component component in transform.GetComponents<Component>())
		{
			string shown = null;
			// Each component gives at most one line. An object with both a text and a sprite
			// therefore prints two lines under the same path.
			if (component is tk2dTextMesh) shown = ((tk2dTextMesh)component).text;
			else if (component is EasyFontTextMesh) shown = ((EasyFontTextMesh)component).text;
			else if (component is TextMesh) shown = ((TextMesh)component).text;
			else if (component is tk2dBaseSprite) shown = "[" + ((tk2dBaseSprite)component).spriteName + "]";
			// A sprite with no name shows as "[]" and is left out. Line breaks in text become
			// spaces, so each entry stays on one line.
			if (!string.IsNullOrEmpty(shown) && shown != "[]")
			{
				screen.Append(path).Append(": ").Append(shown.Replace("\n", " ")).Append('\n');
			}
		}
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			// Paths join names with "/", as in Root/Child/Grandchild.
			Print(child, path + "/" + child.name, screen);
		}
	}
}
