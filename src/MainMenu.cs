using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu scene's root: shows one panel at a time, keeps the coin counter and starts the game.
/// </summary>
public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// Panels opened by code, not by a button.
	/// </summary>
	public enum Panels { WaitingForHost = 12 }

	public static MainMenu Instance;

	public GameObject[] panels;
	public ModeChooser modechooser;
	public Options options;
	public MainMenu_GPGS multiplayer_gpgs;
	public GameObject container_notenough_coins;
	public UILabel coins_label;
	public int video_coins = 100;

	int panel;
	readonly Stack<int> shown_before = new Stack<int>();

	void Awake()
	{
		Instance = this;
		Localization.language = PlayerPrefs.GetString("lang", Localization.language);
	}

	void Start()
	{
		ShowPanel(0);
		RefreshCoins();
		if (Level.showads == 1)
			CytarenSdk.Instance.ShowInterstitial();
	}

	public void SetPanel(int index)
	{
		shown_before.Push(panel);
		ShowPanel(index);
	}

	public void SetPanel(Panels p)
	{
		SetPanel((int)p);
	}

	/// <summary>
	/// Returns to the panel shown before this one, or to panel 0 when there is none.
	/// </summary>
	public void Back()
	{
		ShowPanel(shown_before.Count > 0 ? shown_before.Pop() : 0);
	}

	void ShowPanel(int index)
	{
		panel = index;
		for (int i = 0; i < panels.Length; i++)
			panels[i].SetActive(i == index);
	}

	public void StartGame()
	{
		Level.loadGame = 1;
		Application.LoadLevel("Loading");
	}

	public void RefreshCoins()
	{
		coins_label.text = Level.GetGold().ToString();
	}

	public void AddCoins()
	{
		Level.SetGold(Level.GetGold() + video_coins);
		RefreshCoins();
	}

	public void SaveToCloud()
	{
		CloudSave.Save(Level.GetGold().ToString());
	}

	public void DayNight(int daynight)
	{
		Level.daynight = daynight;
	}

	public void WeatherChange(int weather)
	{
		Level.weather = weather;
	}
}
