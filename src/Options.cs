using UnityEngine;

/// <summary>
/// The settings panel: each setting steps one way or the other with wrap, is kept in PlayerPrefs
/// and shows its name in its label.
/// </summary>
public class Options : MonoBehaviour
{
	public UILabel metrics_label;
	public UILabel steering_label;
	public UILabel gear_label;
	public UILabel graphics_label;
	public UILabel pedals_label;

	static readonly string[] metrics = { "km/h", "mph" };
	static readonly string[] steering = { "buttons", "tilt", "wheel" };
	static readonly string[] gear = { "automatic", "manual" };
	static readonly string[] graphics = { "low", "medium", "high" };
	static readonly string[] pedals = { "buttons", "slider" };

	public void ChangeMetrics(bool right)
	{
		Step("metrics", metrics, metrics_label, right);
	}

	public void ChangeSteering(bool right)
	{
		Step("steering", steering, steering_label, right);
	}

	public void ChangeGear(bool right)
	{
		Step("transmission", gear, gear_label, right);
	}

	public void ChangeGraphics(bool right)
	{
		Step("graphics", graphics, graphics_label, right);
	}

	public void ChangePedals(bool right)
	{
		Step("pedals", pedals, pedals_label, right);
	}

	void Step(string key, string[] names, UILabel label, bool right)
	{
		int value = (PlayerPrefs.GetInt(key) + (right ? 1 : names.Length - 1)) % names.Length;
		PlayerPrefs.SetInt(key, value);
		label.text = names[value];
	}
}
