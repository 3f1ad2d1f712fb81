// The host's part, which Unity and the scene files play in the game: it builds each level in code
// when it loads, wiring the fields as the Inspector would, runs frames, sends clicks and a key,
// and prints what each step showed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Set when Build makes their level and replaced when it is built again; after a level change
	/// they still point at objects Engine.Load destroyed, no longer live or in Engine.scene.
	/// </summary>
	public static MainMenu menu;
	/// <summary>
	/// Keyed by the MainMenu_Buttons bool field each button was made for.
	/// </summary>
	public static readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
	public static MainLoader loader;
	public static Minimap minimap;
	public static ManualGearboxNGUI gearbox;
	public static MeterNGUI meter;
	public static LightningBolt bolt;

	public static void Main()
	{
		// Engine.Load runs this after clearing unkept objects and setting
		// Application.loadedLevelName, so every LoadLevel rebuilds through Build.
		Engine.build_level = Build;
		Application.LoadLevel("Loading");
		// Each pass snapshots Engine.scene, and Update and LateUpdate skip unstarted behaviours,
		// so a level loaded during this frame is first started by the next one.
		Engine.Frame(0.02f);
		Console.WriteLine("Loading sent the game to " + Application.loadedLevelName + ", ads " + Level.showads);
		// This frame starts what the previous one built; MainMenu.Start shows panel 0 and fills
		// the coin label read next.
		Engine.Frame(0.02f);
		Console.WriteLine("Menu: panel " + Shown() + ", coins " + menu.coins_label.text);
		Click("career");
		Console.WriteLine("Career: panel " + Shown() + ", vehicle " + menu.modechooser.vehicle_label.text);
		Click("next_veh");
		Console.WriteLine("Next vehicle: " + menu.modechooser.vehicle_label.text + ", locked " + buttons["unlock_veh"].activeSelf);
		Click("getmoney");
		Console.WriteLine("Rewarded video: coins " + menu.coins_label.text);
		// UnlockWithCoins needs gold of at least price, 100: at 100 it leaves 0, records the mode
		// unlocked and swaps the unlock button for select; below that it shows
		// container_notenough_coins.
		Click("unlock_veh");
		Console.WriteLine("Unlocked with coins: select shown " + buttons["vehicle_selected"].activeSelf + ", coins " + menu.coins_label.text);
		Click("vehicle_selected");
		Console.WriteLine("Selected: mode " + Level.GetGameMode() + ", panel " + Shown());
		Click("map3");
		Console.WriteLine("Map " + Level.map + " chosen: level " + Application.loadedLevelName);
		Engine.Frame(0.02f);
		Console.WriteLine("Loading sent the game to " + Application.loadedLevelName + ", ads " + Level.showads);
		Console.WriteLine("Level prefabs: " + Names(loader.prefabs) + "; vegetation: " + Names(loader.vegPrefabs));
		loader.Reload();
		Console.WriteLine("Prefabs for map " + Level.map + ": " + Names(loader.prefabs) + ", done " + loader.done);
		minimap.Initiate();
		minimap.NewDestination(new Vector3(300f, 0f, 300f));
		// The listener reads the static ManualGearboxNGUI.current when it fires, not when added.
		gearbox.onGearbox.Add(new EventDelegate(() => Console.WriteLine("OnGearbox: gear " + ManualGearboxNGUI.current.parameterGear)));
		meter.SetValue(0.5f);
		// R is held for this frame only, as Frame clears Input.down at its end; any unstarted
		// behaviour gets Start before the Update pass that sees it.
		Engine.Frame(0.02f, KeyCode.R);
		Vector3 top = minimap.top_isometric_camera.transform.position;
		Console.WriteLine("Minimap: camera at " + top.x + "," + top.y + "," + top.z + " size " + minimap.top_isometric_camera.orthographicSize + ", arrow turned " + minimap.pointing_arrow.eulerAngles.z);
		for (int frame = 0; frame < 5; frame++)
		{
			Engine.Frame(0.13f);
			// Destroy drops the object from Engine.scene while bolt still holds it, so membership
			// tells whether it is gone.
			string shown = Engine.scene.Contains(bolt.gameObject) ? bolt.GetComponent<Renderer>().material.name : "gone";
			Console.WriteLine("At " + Time.time.ToString("0.00") + " s: gear " + gearbox.GetGear() + ", meter " + meter.GetValue().ToString("0.00") + " (arrow " + meter.arrow.eulerAngles.z.ToString("0") + "), lightning bolt " + shown);
		}
	}

	/// <summary>
	/// Any other name builds nothing, leaving an empty level, since Engine.Load has already cleared
	/// the old one.
	/// </summary>
	public static void Build(string level)
	{
		if (level == "Loading")
			new GameObject("LoadGameplay").AddComponent<LoadGameplay>();
		else if (level == "MainMenu")
			BuildMenu();
		else if (level == "Gameplay")
			BuildGameplay();
	}

	/// <summary>
	/// Awake and OnEnable run inside each AddComponent, before the fields assigned after it, so
	/// only Start and later see this wiring. Panels 0 to 16 include MainMenu.Panels.WaitingForHost,
	/// 12.
	/// </summary>
	static void BuildMenu()
	{
		GameObject root = new GameObject("MainMenu");
		menu = root.AddComponent<MainMenu>();
		menu.panels = new GameObject[17];
		for (int i = 0; i < menu.panels.Length; i++)
			menu.panels[i] = new GameObject("panel" + i);
		menu.coins_label = Label("coins");
		menu.container_notenough_coins = new GameObject("container_notenough_coins");
		menu.container_notenough_coins.SetActive(false);
		menu.options = root.AddComponent<Options>();
		menu.options.metrics_label = Label("metrics");
		menu.options.steering_label = Label("steering");
		menu.options.gear_label = Label("transmission");
		menu.options.graphics_label = Label("graphics");
		menu.options.pedals_label = Label("pedals");
		buttons.Clear();
		// One object per public bool field of MainMenu_Buttons, named after it, with only that
		// field set true by this loop.
		foreach (FieldInfo flag in typeof(MainMenu_Buttons).GetFields().Where(f => f.FieldType == typeof(bool)))
		{
			MainMenu_Buttons button = new GameObject(flag.Name).AddComponent<MainMenu_Buttons>();
			button.mainMenu = menu;
			flag.SetValue(button, true);
			buttons[flag.Name] = button.gameObject;
		}
		menu.modechooser = root.AddComponent<ModeChooser>();
		menu.modechooser.vehicle_label = Label("vehicle");
		menu.modechooser.btn_select = buttons["vehicle_selected"];
		menu.modechooser.btn_unlock = buttons["unlock_veh"];
		menu.multiplayer_gpgs = root.AddComponent<MainMenu_GPGS>();
		menu.multiplayer_gpgs.mainMenu = menu;
		menu.multiplayer_gpgs.btn_ready = buttons["ready"];
		menu.multiplayer_gpgs.players_grid_parent = new GameObject("players").AddComponent<UIGrid>();
		menu.multiplayer_gpgs.waiting_for_players = new GameObject("waiting_for_players");
	}

	static void BuildGameplay()
	{
		loader = new GameObject("MainLoader").AddComponent<MainLoader>();
		MainGameplay main = new GameObject("MainGameplay").AddComponent<MainGameplay>();
		main.map = new GameObject("Map").AddComponent<Map>();
		main.map.top_pause_minimap_pos = At("top_pause_minimap_pos", 500f, 0f, 400f);
		minimap = new GameObject("Minimap").AddComponent<Minimap>();
		minimap.main = main;
		minimap.gps_player = At("gps_player", 0f, 1000f, 0f);
		minimap.cam_zoom_point_0 = At("cam_zoom_point_0", 0f, 1300f, 0f);
		minimap.cam_zoom_point_1 = At("cam_zoom_point_1", 0f, 1600f, 0f);
		minimap.minimap_camera = new GameObject("minimap_camera").AddComponent<CamFixed>();
		minimap.minimap_camera.target = minimap.cam_zoom_point_0;
		minimap.top_isometric_camera = new GameObject("top_isometric_camera").AddComponent<Camera>();
		minimap.top_isometric_camera.enabled = false;
		minimap.pointing_arrow = At("pointing_arrow", 0f, 0f, 0f);
		minimap.look_finish_transform = At("look_finish_transform", 0f, 0f, 0f);
		minimap.finish_point_icon = At("finish_point_icon", 0f, 1004f, 0f).gameObject;
		minimap.finish_point_icon.SetActive(false);
		GameObject gearbox_object = new GameObject("ManualGearbox");
		// Added before the gearbox so the gearbox's Awake, run inside AddComponent, already finds
		// it.
		gearbox_object.AddComponent<Animator>();
		gearbox = gearbox_object.AddComponent<ManualGearboxNGUI>();
		// The markers form an H: columns at x -1, 0, 1, gears 1, 3, 5 at y 1, gears 2, 4 and R at
		// y -1, neutral at the origin.
		gearbox.gear1 = At("gear1", -1f, 1f, 0f);
		gearbox.gear2 = At("gear2", -1f, -1f, 0f);
		gearbox.gear3 = At("gear3", 0f, 1f, 0f);
		gearbox.gear4 = At("gear4", 0f, -1f, 0f);
		gearbox.gear5 = At("gear5", 1f, 1f, 0f);
		gearbox.gearR = At("gearR", 1f, -1f, 0f);
		gearbox.gearN = At("gearN", 0f, 0f, 0f);
		meter = new GameObject("Meter").AddComponent<MeterNGUI>();
		meter.arrow = At("arrow", 0f, 0f, 0f);
		GameObject bolt_object = new GameObject("LightningBolt");
		// Added first for the same reason as the gearbox's Animator.
		bolt_object.AddComponent<Renderer>();
		bolt = bolt_object.AddComponent<LightningBolt>();
		bolt.lightningBolt1 = new Material { name = "lightningBolt1" };
		bolt.lightningBolt2 = new Material { name = "lightningBolt2" };
		bolt.lightningBolt3 = new Material { name = "lightningBolt3" };
	}

	static UILabel Label(string name)
	{
		return new GameObject(name).AddComponent<UILabel>();
	}

	static Transform At(string name, float x, float y, float z)
	{
		Transform t = new GameObject(name).transform;
		t.position = new Vector3(x, y, z);
		return t;
	}

	/// <summary>
	/// A click on a menu button, as NGUI sends it.
	/// </summary>
	public static void Click(string button)
	{
		// RequireReceiver makes SendMessage throw MissingMethodException when no component has
		// OnClick.
		buttons[button].SendMessage("OnClick", null, SendMessageOptions.RequireReceiver);
	}

	public static int Shown()
	{
		// -1 when no panel is active.
		return Array.FindIndex(menu.panels, p => p.activeSelf);
	}

	public static string Names(List<GameObject> list)
	{
		// Resources.Load names an asset after its file and Instantiate copies that name, so assets
		// and copies print alike.
		return string.Join(",", list.Select(p => p.name));
	}
}
