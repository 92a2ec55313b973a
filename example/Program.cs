// Does the engine's part: builds each scene as its scene file would, then presses its buttons from
// standard input, as README.md tells.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Setting PrefsPath first loads any saved prefs, so scene scripts read them from the first
	/// frame; after that each input line is pressed and the screens printed, until standard input
	/// ends.
	/// </summary>
	public static void Main()
	{
		Engine.PrefsPath = "prefs.json";
		Start();
		for (string line; (line = Console.ReadLine()) != null; Print()) Press(line);
	}

	public static void Start()
	{
		// LoadLevel calls Engine.BuildScene, so it must be set before the first load.
		Engine.BuildScene = Build;
		Application.LoadLevel(0);
		// Start and Update only run inside Engine.Frame, so the menu is not settled until these
		// frames pass.
		Frames();
		Print();
	}

	// Enough frames for a press to act, and for a level it loads to start.
	public static void Frames()
	{
		for (int i = 0; i < 3; i++) Engine.Frame();
	}

	/// <summary>
	/// A lone name clicks that object's Button; a name, a public method and its arguments call the
	/// method, each word converted with the invariant culture to its parameter's type: "Race Finish
	/// 1 95.5 31.2" calls Finish(1, 95.5f, 31.2f).
	/// </summary>
	public static void Press(string line)
	{
		var words = line.Split(' ');
		// Objects are searched whether active or not, so a hidden screen's Show can still be
		// called.
		var target = Engine.Objects.FirstOrDefault(g => g.name == words[0]);
		var button = target?.GetComponent<Button>();
		var component = target?.components.FirstOrDefault(c => words.Length > 1 && c.GetType().GetMethod(words[1]) != null);
		if (words.Length == 1 && button)
		{
			if (button.interactable) button.onClick.Invoke();
			else Console.WriteLine(line + " is locked");
		}
		else if (component)
		{
			var method = component.GetType().GetMethod(words[1]);
			// Words past the parameter count are ignored; too few make words[i + 2] throw.
			method.Invoke(component, method.GetParameters()
				.Select((p, i) => Convert.ChangeType(words[i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
		}
		else Console.WriteLine("Unknown: " + line);
		Frames();
	}

	// What a player sees: the shown screens with their shown parts and texts.
	public static void Print()
	{
		Console.WriteLine("Level " + Application.loadedLevel);
		// A screen is any active object with a BaseScreen; each active child shows its Text, or
		// else the names of its own active children, with non-interactable buttons marked.
		foreach (var screen in Engine.Objects.Where(g => g.activeSelf && g.GetComponent<BaseScreen>()))
			Console.WriteLine("  " + screen.name + string.Concat(from Transform c in screen.transform where c.gameObject.activeSelf
				select " | " + c.name + " " + (c.gameObject.GetComponent<Text>()?.text ?? string.Join(" ", from Transform v in c
				where v.gameObject.activeSelf select v.name + (v.gameObject.GetComponent<Button>()?.interactable == false ? "(locked)" : "")))));
		// Find sees only active objects, and the camera is built only for race levels, so the menu
		// prints no camera line.
		var camera = GameObject.Find("In Game Camera");
		if (camera) Console.WriteLine($"  Camera at {camera.transform.position}, player at {GameObject.Find("Player").transform.position}, billboard faces {GameObject.Find("Billboard").transform.forward}");
	}

	static GameObject Make(string name, Component parent = null, bool active = true)
	{
		var g = new GameObject(name);
		g.SetActive(active);
		if (parent) g.transform.parent = parent.transform;
		return g;
	}

	static T Screen<T>(Component manager, string field) where T : Component, new()
	{
		// Screens start inactive, so their scripts get no OnEnable when added and no Start or
		// Update until shown.
		var screen = Make(typeof(T).Name, null, false).AddComponent<T>();
		Engine.Set(manager, field, screen);
		return screen;
	}

	static void Label(Component screen, string field, string name) =>
		Engine.Set(screen, field, Make(name, screen).AddComponent<Text>());

	static UnityEvent Event(UnityAction call)
	{
		var e = new UnityEvent();
		e.AddListener(call);
		return e;
	}

	// Scene 0 is the menu, every level above it a race.
	public static void Build(int level)
	{
		Make("AdvertManager").AddComponent<AdvertManager>();
		if (level == 0)
		{
			var menu = Make("MenuManager").AddComponent<MenuManager>();
			Screen<StartScreen>(menu, "_startScreen");
			var vehicles = Screen<VehicleSelectScreen>(menu, "_vehicleSelectScreen");
			Engine.Set(vehicles, "_vehicleContainer", Make("Vehicle", vehicles).transform);
			var unlock = Make("UnlockButton", vehicles).AddComponent<Button>();
			unlock.onClick.AddListener(vehicles.UnlockVehicle);
			Engine.Set(vehicles, "_selectedLockedVehicle", Event(() => unlock.gameObject.SetActive(true)));
			Engine.Set(vehicles, "_selectedUnlockedVehicle", Event(() => unlock.gameObject.SetActive(false)));
			var levels = Screen<LevelSelectScreen>(menu, "_levelSelectScreen");
			var grid = Make("Levels", levels).AddComponent<GridLayoutGroup>();
			for (int i = 1; i <= 3; i++) Make("Level" + i, grid).AddComponent<Button>();
			Engine.Set(levels, "_grid", grid);
			Engine.Set(levels, "_menuManager", menu);
			Screen<LoadingScreen>(menu, "_loadingScreen");
			var song = Make("Song").AddComponent<AudioSource>();
			song.volume = 0.5f;
			// Taken out of Engine.Objects, the song is neither found nor updated and serves as a
			// prefab; copies made from it are named Song(Clone).
			Engine.Objects.Remove(song.gameObject);
			Engine.Set(menu, "_songPrefab", song.gameObject);
			return;
		}
		var game = Make("InGameManager").AddComponent<InGameManager>();
		Screen<ReadyScreen>(game, "_readyScreen");
		var inGame = Screen<InGameScreen>(game, "_inGameScreen");
		Label(inGame, "_musicText", "Music");
		Engine.Set(inGame, "_pausePanel", Make("PausePanel", inGame, false));
		var won = Screen<RaceWonScreen>(game, "_raceWonScreen");
		Label(won, "_raceTimeText", "Time");
		Label(won, "_bestLapTimeText", "BestLap");
		var lost = Screen<RaceLostScreen>(game, "_raceLostScreen");
		Label(lost, "_raceTimeText", "Time");
		Label(lost, "_bestLapTimeText", "BestLap");
		Label(lost, "_positionText", "Position");
		Label(lost, "_positionSuffixText", "Suffix");
		Screen<LoadingScreen>(game, "_loadingScreen");
		var race = Make("Race").AddComponent<RaceData>();
		// InGameScreen finds RaceData by this tag in its Start.
		race.gameObject.tag = "WaypointMaster";
		race.players[0].vehicle = Make("Player").transform;
		race.players[0].vehicle.position = new Vector3(0, 0, 40);
		var camera = Make("In Game Camera").AddComponent<CameraFollowAlt>();
		// The camera keeps this intro position until SetSceneCamera; then it sits at the player
		// plus a view offset, (0, 0, 40) + (0, 3, -6) = (0, 3, 34).
		camera.transform.position = new Vector3(0, 20, -30);
		Engine.Set(camera, "_target", race.players[0].vehicle);
		Engine.Set(camera, "_views", new[] { new Vector3(0, 3, -6), new Vector3(0, 1, 1) });
		Make("Billboard").AddComponent<BillboardLaub>().transform.position = new Vector3(6, 2, 50);
	}
}
