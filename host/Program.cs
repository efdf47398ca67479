using System;
using System.IO;
using System.Linq;
using System.Globalization;
using HedgehogTeam.EasyTouch;
using UnityEngine;

/// <summary>
/// Does Unity's part: chooses the save folder, creates the start object, runs the frames and reads the player's commands.
/// </summary>
public static class Program
{
	#region Methods
	/// <summary>
	/// Starts the game: <c>host [--save folder] [commands file]</c>; without a file the commands come from standard input.
	/// </summary>
	public static int Main(string[] args)
	{
		int index = Array.IndexOf(args, "--save");
		if (index >= 0)
		{
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.GetFullPath(args[index + 1]));
			args = args.Where((a, i) => i != index && i != index + 1).ToArray();
		}
		Console.WriteLine("Save folder: {0}", Application.persistentDataPath);
		Start();
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> {0}", line.Trim());
			if (words[0] == "quit") break;
			try
			{
				Run(words);
			}
			catch (Exception exception)
			{
				Console.WriteLine("Error: {0}", exception.Message);
			}
		}
		EngineLoop.Broadcast("OnApplicationQuit");
		return 0;
	}

	/// <summary>
	/// Creates the start object, as Unity loads the first scene, and runs the frames of the start.
	/// </summary>
	public static void Start()
	{
		new GameObject("RENVEVIAScene").AddComponent<RENVEVIAScene>();
		EngineLoop.Run(2f);
	}

	/// <summary>
	/// Runs one command.
	/// </summary>
	public static void Run(string[] words)
	{
		switch (words[0])
		{
		case "click": UICamera.Click(words[1]); EngineLoop.Step(); break;
		case "press": UICamera.Press(words[1]); EngineLoop.Step(); break;
		case "release": UICamera.Release(words[1]); EngineLoop.Step(); break;
		case "tap": Tap(new Vector2(Number(words[1]), Number(words[2]))); break;
		case "tapobject": Tap(ScreenPoint(words[1])); break;
		case "drag": Drag(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4]))); break;
		case "pinch": Pinch(Number(words[1])); break;
		case "scroll": Input.PostScroll(Number(words[1])); EngineLoop.Step(); break;
		case "wait": Wait(Number(words[1])); break;
		case "show": Console.Write(Show()); break;
		default: throw new ArgumentException("unknown command " + words[0]);
		}
	}

	private static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Runs the frames of that time, no faster than the clock on the wall: the game also reads the date and time.
	/// </summary>
	private static void Wait(float seconds)
	{
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		for (int frame = 1; frame * EngineLoop.FrameTime < seconds + 1E-04f; frame++)
		{
			EngineLoop.Step();
			int ahead = (int)(frame * EngineLoop.FrameTime * 1000f - clock.ElapsedMilliseconds);
			if (ahead > 0) System.Threading.Thread.Sleep(ahead);
		}
	}

	private static void Tap(Vector2 position)
	{
		Input.PostPointer(position, true);
		EngineLoop.Step();
		Input.PostPointer(position, false);
		EngineLoop.Step();
	}

	/// <summary>
	/// Two fingers on the centre of the screen: the first presses, both pinch by the amount, then they leave.
	/// </summary>
	private static void Pinch(float amount)
	{
		Vector2 centre = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
		Input.PostPointer(centre, true);
		EngineLoop.Step();
		EasyTouch.Pinch(amount);
		EngineLoop.Step();
		Input.PostPointer(centre, false);
		EngineLoop.Step();
	}

	private static void Drag(Vector2 from, Vector2 to)
	{
		const int steps = 20;
		for (int i = 0; i <= steps; i++)
		{
			Input.PostPointer(from + (to - from) * ((float)i / steps), true);
			EngineLoop.Step();
		}
		Input.PostPointer(to, false);
		EngineLoop.Step();
	}

	/// <summary>
	/// Where a world object is on the screen of the active camera.
	/// </summary>
	private static Vector2 ScreenPoint(string path)
	{
		GameObject target = EngineLoop.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && (PathOf(g) == path || PathOf(g).EndsWith("/" + path)));
		if (target == null) throw new ArgumentException("no object at " + path);
		return Camera.main.WorldToScreenPoint(target.transform.position);
	}

	private static string PathOf(GameObject gameObject)
	{
		Transform parent = gameObject.transform.parent;
		return parent == null ? gameObject.name : PathOf(parent.gameObject) + "/" + gameObject.name;
	}

	/// <summary>
	/// Where a tap reaches a UI object with a collider (its centre), as " at x y" on the screen of its UI camera.
	/// </summary>
	private static string TapPoint(GameObject uiObject)
	{
		Transform holder = uiObject.transform;
		while (holder != null && holder.GetComponent<Camera>() == null) holder = holder.parent;
		if (uiObject.GetComponent<Collider>() == null || holder == null) return "";
		Camera camera = holder.GetComponent<Camera>();
		BoxCollider box = uiObject.GetComponent<BoxCollider>();
		Vector3 point = camera.WorldToScreenPoint(uiObject.transform.localToWorldMatrix.MultiplyPoint(box != null ? box.center : Vector3.zero));
		return string.Format(CultureInfo.InvariantCulture, " at {0:0} {1:0}", point.x, point.y);
	}

	/// <summary>
	/// What is on screen: the game state, the main camera, the room's floor and walls and the items of the interior, the active UI objects with their active labels, buttons and tutorial arrows, the sounds playing.
	/// </summary>
	public static string Show()
	{
		System.Text.StringBuilder text = new System.Text.StringBuilder();
		if (GameManager.HasInstance) text.AppendFormat("Game state: {0}\n", GameManager.Instance.CurrentGameState);
		Camera main = Camera.main;
		if (main != null) text.AppendFormat(CultureInfo.InvariantCulture, "Camera {0} at {1:0.##} {2:0.##} {3:0.##}, pitch {4:0.#}, field of view {5:0.#}\n", main.name, main.transform.position.x, main.transform.position.y, main.transform.position.z, main.transform.eulerAngles.x, main.fieldOfView);
		foreach (UIObject uiObject in EngineLoop.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<UIObject>()).Where(u => u != null && u.ObjectType != UIObject.ObjectTypes.UIObject))
		{
			text.AppendFormat("{0} ({1})\n", uiObject.name, uiObject.ObjectType);
			foreach (GameObject child in EngineLoop.SceneObjects().Where(g => g.activeInHierarchy && g.transform.IsChildOf(uiObject.transform) && g != uiObject.gameObject))
			{
				string relative = PathOf(child).Substring(PathOf(uiObject.gameObject).Length + 1);
				UILabel label = child.GetComponent<UILabel>();
				if (label != null && label.enabled) text.AppendFormat("  {0}: \"{1}\"\n", relative, label.text.Replace("\n", "\\n"));
				else if (child.GetComponent<UIEventTrigger>() != null || child.GetComponent<UIToggle>() != null) text.AppendFormat("  [{0}]{1}\n", relative, TapPoint(child));
				else if (child.GetComponent<TutorialArrow>() != null || child.GetComponent<TutorialArrowFloater>() != null) text.AppendFormat("  {0}: tutorial arrow\n", relative);
			}
		}
		if (GameManager.HasInstance && GameManager.Instance.CurrentGameState == GameManager.GameStates.InteriorView && WorldMapManager.Instance.ActiveInterior != null)
		{
			InteriorTemplateLevel level = WorldMapManager.Instance.ActiveInterior.LevelTemplate;
			text.AppendFormat("Room floor {0}, walls {1}\n", string.Join(" ", level.TerrainMaterialObjects.Select(m => m.CurrentMaterial.name)), string.Join(" ", level.WallMaterialObjects.Select(m => m.CurrentMaterial.name)));
			foreach (InteriorTile tile in WorldMapManager.Instance.ActiveInterior.Tiles)
				foreach (InteriorTile.Layers layer in Enum.GetValues(typeof(InteriorTile.Layers)))
				{
					ItemObject item = tile.GetItemObject(layer);
					if (item == null) continue;
					Vector3 point = main.WorldToScreenPoint(item.transform.position);
					text.AppendFormat(CultureInfo.InvariantCulture, "Item {0} on tile {1} {2}, {3}, facing {4} at {5:0} {6:0}\n", item.ItemObjectSettings.Id, tile.Row, tile.Column, layer, item.Direction, point.x, point.y);
				}
		}
		string[] sounds = EngineLoop.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<AudioSource>()).Where(a => a.isPlaying && !a.mute && a.volume > 0f).Select(a => a.clip.name).ToArray();
		text.AppendFormat("Sounds playing: {0}\n", sounds.Length > 0 ? string.Join(", ", sounds) : "none");
		return text.ToString();
	}
	#endregion
}
