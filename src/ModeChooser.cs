using UnityEngine;

/// <summary>
/// The vehicle panel: steps through modes 0-8, shows the vehicle and whether it can be selected or
/// must be unlocked first. Mode 0 is unlocked from the start.
/// </summary>
public class ModeChooser : MonoBehaviour
{
	public UILabel vehicle_label;
	public GameObject btn_select;
	public GameObject btn_unlock;
	public int price = 100;

	int mode;

	void Start()
	{
		ShowMode();
	}

	public void ChangeMode(bool next)
	{
		mode = next ? (mode + 1) % 9 : (mode + 8) % 9;
		ShowMode();
	}

	public void SelectMode()
	{
		Level.SetGameMode(mode);
	}

	public void UnlockWithCoins()
	{
		if (Level.GetGold() >= price)
		{
			Level.SetGold(Level.GetGold() - price);
			Unlock();
			MainMenu.Instance.RefreshCoins();
		}
		else
			MainMenu.Instance.container_notenough_coins.SetActive(true);
	}

	public void PurchaseVehicle()
	{
		CytarenSdk.Purchase("vehicle" + mode, Unlock);
	}

	void Unlock()
	{
		PlayerPrefs.SetInt("vehicle_unlocked" + mode, 1);
		ShowMode();
	}

	void ShowMode()
	{
		bool unlocked = mode == 0 || PlayerPrefs.GetInt("vehicle_unlocked" + mode) == 1;
		vehicle_label.text = MainMenu_GPGS.GetVehNameByMode(mode, Level.host);
		btn_select.SetActive(unlocked);
		btn_unlock.SetActive(!unlocked);
	}
}
