using UnityEngine;

/// <summary>
/// State carried between scenes; gold and the rating are kept in PlayerPrefs.
/// </summary>
public static class Level
{
	public static int loadGame;
	public static int showads;
	public static int map;
	public static int garage;
	public static int freeride;
	public static int multiplayer;
	public static int host;
	public static int mp_spawnpos;
	public static int profilepic_loaded;
	public static int daynight;
	public static int weather;

	/// <summary>
	/// The mode 0-8 that MainMenu_GPGS.GetVehNameByMode knows.
	/// </summary>
	static int game_mode;

	public static int GetGold()
	{
		return PlayerPrefs.GetInt("gold");
	}

	public static void SetGold(int gold)
	{
		PlayerPrefs.SetInt("gold", gold);
	}

	public static void SetGameRated(int rated)
	{
		PlayerPrefs.SetInt("rated", rated);
	}

	public static int GetGameMode()
	{
		return game_mode;
	}

	public static void SetGameMode(int mode)
	{
		game_mode = mode;
	}
}
