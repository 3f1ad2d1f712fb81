/*
 * Holds one map's settings for gameplay to read: hour and weather, two spawn transforms and
 * destination points, time and XP thresholds for each star rating, cargo counts per task type, and
 * a set of multiplayer spawn transforms.
 */
using UnityEngine;

public class MapLevel : MonoBehaviour 
{
	public enum WeatherType{Sunny, Foggy, Rainy, Snowy};
	public float hour = 12.0f;

	public Transform SpawnPoint0;
	public Transform SpawnPoint1;

	public Transform[] DestinationPoints;

	public int time_3_stars = 600;
	public int time_2_stars = 900;
	public int time_1_stars = 1200;

    public int xp_3_stars = 2500;
    public int xp_2_stars = 1500;
    public int xp_1_stars = 750;

	public int rocks_to_transport = 3;
	public int logs_to_load = 5;
	public int garbages_to_collect = 3;
	public int cements_to_transport = 1;
	public int cars_to_transport = 1;

	public WeatherType weather = WeatherType.Sunny;

	public Transform[] multiplayer_spawnpoints;
}
