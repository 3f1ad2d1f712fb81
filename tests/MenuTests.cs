/*
 * Clicks through the main menu by button name with Program.Click, then checks the shown panel
 * index, the static Level flags, PlayerPrefs and label texts. Level, PlayerPrefs and the console
 * are shared by the whole process, so the assembly attribute turns off parallel test runs. The
 * constructor resets the flags, clears the payment flag, and loads MainMenu with one frame, so
 * each test starts in single-player career with no ads and no payment. Output captures what the
 * engine stubs print, which is how interstitial ads and quitting are seen.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The menu as the start builds it, clicked through its real buttons.
/// </summary>
public class MenuTests
{
	public MenuTests()
	{
		Engine.build_level = Program.Build;
		Level.showads = 0;
		Level.multiplayer = 0;
		Level.freeride = 0;
		Level.host = 0;
		CytarenSdk.paid = false;
		Application.LoadLevel("MainMenu");
		Engine.Frame(0.02f);
	}

	/// <summary>
	/// Swaps Console.Out for a StringWriter while act runs, puts the previous writer back
	/// afterwards, and returns everything written in between.
	/// </summary>
	internal static string Output(Action act)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		act();
		Console.SetOut(console);
		return output.ToString();
	}

	static void Click(string button)
	{
		Program.Click(button);
	}

	[Fact]
	public void Loading_sends_a_started_game_to_gameplay_and_anything_else_to_the_menu_with_ads()
	{
		// With loadGame 1, Loading goes straight to Gameplay and leaves showads at 0. With
		// loadGame 0 the test runs two frames, which end on the menu at panel 0 with showads set
		// to 1 and an interstitial printed.
		Level.loadGame = 1;
		Application.LoadLevel("Loading");
		Engine.Frame(0.02f);
		Assert.Equal(("Gameplay", 0), (Application.loadedLevelName, Level.showads));
		Level.loadGame = 0;
		Application.LoadLevel("Loading");
		string shown = Output(() => { Engine.Frame(0.02f); Engine.Frame(0.02f); });
		Assert.Equal(("MainMenu", 1, 0), (Application.loadedLevelName, Level.showads, Program.Shown()));
		Assert.Contains("interstitial shown", shown);
	}

	[Fact]
	public void Menu_buttons_open_their_panels_and_back_returns_to_the_one_before()
	{
		// Each button opens its panel in turn. A single back from cloud (16) then returns to
		// giftbox (15), the panel shown before it.
		foreach (var (button, panel) in new[] { ("about", 1), ("stats", 10), ("before_quit", 14), ("giftbox", 15), ("cloud", 16) })
		{
			Click(button);
			Assert.Equal(panel, Program.Shown());
		}
		Click("back");
		Assert.Equal(15, Program.Shown());
		// Opening settings prints an interstitial and shows panel 2. More games then leads to 15.
		Assert.Contains("interstitial shown", Output(() => Click("settings")));
		Assert.Equal(2, Program.Shown());
		Click("more_games");
		Assert.Equal(15, Program.Shown());
		// Reloading the menu starts a new history, so back now stays on panel 0.
		Application.LoadLevel("MainMenu");
		Engine.Frame(0.02f);
		Click("back");
		Assert.Equal(0, Program.Shown());
		Assert.Contains("Application.Quit", Output(() => Click("quit")));
	}

	[Fact]
	public void Mode_buttons_set_the_flags_and_open_their_panel()
	{
		// Multiplayer sets its flag and clears garage. Free ride and career each clear the flags
		// of the other modes.
		Click("multiplayer");
		Assert.Equal((8, 1, 0), (Program.Shown(), Level.multiplayer, Level.garage));
		Click("garage");
		Assert.Equal((3, 1), (Program.Shown(), Level.garage));
		Click("free_ride");
		Assert.Equal((3, 0, 1, 0), (Program.Shown(), Level.garage, Level.freeride, Level.multiplayer));
		Click("career");
		Assert.Equal((3, 0, 0, 0), (Program.Shown(), Level.garage, Level.freeride, Level.multiplayer));
	}

	[Fact]
	public void Vehicle_choice_wraps_unlocks_with_coins_and_selects_by_mode()
	{
		ModeChooser chooser = Program.menu.modechooser;
		Assert.Equal("dumpertruck", chooser.vehicle_label.text);
		// Stepping back from the first vehicle wraps to the last one, snowtruck, which starts
		// locked, so unlock is shown and select is hidden.
		Click("prev_veh");
		Assert.Equal(("snowtruck", false, true), (chooser.vehicle_label.text, chooser.btn_select.activeSelf, chooser.btn_unlock.activeSelf));
		// Gold of price plus 7 leaves exactly 7 after unlocking.
		Level.SetGold(chooser.price + 7);
		Click("unlock_veh");
		Assert.Equal(("7", true, false), (Program.menu.coins_label.text, chooser.btn_select.activeSelf, chooser.btn_unlock.activeSelf));
		Click("career");
		Click("vehicle_selected");
		// In career, selecting snowtruck sets mode 8, its index in the by-mode list, and opens
		// panel 5. In free ride, next wraps back to dumpertruck (mode 0) and loads the game at
		// once.
		Assert.Equal((5, 8), (Program.Shown(), Level.GetGameMode()));
		Click("free_ride");
		Click("next_veh");
		Click("vehicle_selected");
		Assert.Equal(("Loading", 0), (Application.loadedLevelName, Level.GetGameMode()));
	}

	[Fact]
	public void Too_few_coins_show_the_notice_and_keep_the_vehicle_locked()
	{
		ModeChooser chooser = Program.menu.modechooser;
		Click("next_veh");
		// One coin short: the notice opens, the gold is unchanged and the vehicle stays locked.
		Level.SetGold(chooser.price - 1);
		Click("unlock_veh");
		Assert.Equal((true, chooser.price - 1, true), (Program.menu.container_notenough_coins.activeSelf, Level.GetGold(), chooser.btn_unlock.activeSelf));
		Click("close_notenough");
		Assert.False(Program.menu.container_notenough_coins.activeSelf);
	}

	[Fact]
	public void Purchase_unlocks_only_when_the_store_reports_payment()
	{
		ModeChooser chooser = Program.menu.modechooser;
		Click("next_veh");
		Click("next_veh");
		// While the store stub reports no payment, purchasing leaves the vehicle locked. After it
		// reports payment, the same click unlocks it.
		Click("purchase_vehicle");
		Assert.True(chooser.btn_unlock.activeSelf);
		CytarenSdk.paid = true;
		Click("purchase_vehicle");
		Assert.True(chooser.btn_select.activeSelf);
	}

	[Fact]
	public void Map_buttons_record_the_map_and_start_only_in_single_player()
	{
		// In multiplayer each of the ten map buttons only records Level.map, and the menu stays
		// loaded.
		Level.multiplayer = 1;
		for (int map = 0; map < 10; map++)
		{
			Click("map" + map);
			Assert.Equal((map, "MainMenu"), (Level.map, Application.loadedLevelName));
		}
		Level.multiplayer = 0;
		Click("map3");
		Assert.Equal((3, "Loading"), (Level.map, Application.loadedLevelName));
	}

	[Fact]
	public void Rating_and_the_rewarded_video_add_coins_to_the_counter()
	{
		// The reward is read from the menu, so the sums do not depend on its value. Rating adds 5
		// (10 becomes 15), returns to panel 0 and stores rated as 1.
		int video = Program.menu.video_coins;
		Level.SetGold(10);
		Click("about");
		Click("rate");
		Assert.Equal(("15", 0, 1), (Program.menu.coins_label.text, Program.Shown(), PlayerPrefs.GetInt("rated")));
		Click("getmoney");
		Assert.Equal((15 + video).ToString(), Program.menu.coins_label.text);
		Click("login_fb");
		Assert.Equal((15 + 2 * video).ToString(), Program.menu.coins_label.text);
	}

	[Fact]
	public void Each_setting_steps_both_ways_with_wrap_and_is_kept()
	{
		Options options = Program.menu.options;
		// Each tuple gives the button stem, the label, the PlayerPrefs key and the names in index
		// order. Right from index 0 shows names[1]. Two lefts go back to 0 and then wrap to the
		// last name, whose index is stored; steering, for example, goes tilt, buttons, wheel and
		// stores 2.
		foreach (var (setting, label, key, names) in new[] {
			("metrics", options.metrics_label, "metrics", new[] { "km/h", "mph" }),
			("steeringmode", options.steering_label, "steering", new[] { "buttons", "tilt", "wheel" }),
			("transmission", options.gear_label, "transmission", new[] { "automatic", "manual" }),
			("graphics", options.graphics_label, "graphics", new[] { "low", "medium", "high" }),
			("pedals", options.pedals_label, "pedals", new[] { "buttons", "slider" }) })
		{
			Click("settings_" + setting + "_right");
			Assert.Equal(names[1], label.text);
			Click("settings_" + setting + "_left");
			Click("settings_" + setting + "_left");
			Assert.Equal((names[names.Length - 1], names.Length - 1), (label.text, PlayerPrefs.GetInt(key)));
		}
	}

	[Fact]
	public void Language_buttons_set_the_language_and_the_next_menu_restores_it()
	{
		foreach (var (button, language) in new[] { ("lang_eng", "English"), ("lang_ita", "Italian"), ("lang_ger", "German"), ("lang_spa", "Spanish"), ("lang_french", "French") })
		{
			// Each button sets both the live language and the saved lang preference.
			Click(button);
			Assert.Equal((language, language), (Localization.language, PlayerPrefs.GetString("lang")));
		}
		Localization.language = "English";
		// The live value is overwritten, yet loading MainMenu alone, with no frame, restores the
		// saved French.
		Application.LoadLevel("MainMenu");
		Assert.Equal("French", Localization.language);
	}

	[Fact]
	public void Day_night_and_weather_choices_are_recorded()
	{
		// Night and day set only daynight. Rain, snow and fog set only weather, and clear resets
		// weather to 0, so each step keeps the other value from the step before.
		foreach (var (button, daynight, weather) in new[] { ("weather_night", 1, 0), ("weather_rain", 1, 1), ("weather_snow", 1, 2), ("weather_fog", 1, 3), ("weather_day", 0, 3), ("weather_clear", 0, 0) })
		{
			Click(button);
			Assert.Equal((daynight, weather), (Level.daynight, Level.weather));
		}
	}

	[Fact]
	public void Cloud_save_sends_the_coins()
	{
		Level.SetGold(42);
		// The saved data is the coin count written as decimal text.
		Click("cloud_save");
		Assert.Equal("42", CloudSave.data);
	}
}
