using UnityEngine;

public class Map : MonoBehaviour
{
	public Waypoints[] waypoints;						// the road waypoints for commercial cars
	public Waypoints[] bike_waypoints;					// the single track thin road waypoints for bikes
	public Waypoints[] humans_waypoints;				// the sidewalk waypoints for humans
	public Transform top_pause_minimap_pos;				// where to place the camera when the game is paused
	/// <summary>
	/// Unity keeps the scene's serialized value, so 1100 applies only when the component is added
	/// or reset.
	/// </summary>
	public int top_pause_cam_size=1100;					// zoom level when the game is paused
	public bool isHighway;
	public Transform free_ride_spawn;
	public Transform free_ride_spawn2;
}
