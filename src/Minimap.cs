/*
 * Controls the minimap. It places a top-down camera from the current map's data, shows or hides
 * the finish icon and pointing arrow, switches the minimap camera between two zoom targets, and
 * scales the icons. NewDestination shows the icon and arrow; each LateUpdate then turns the arrow
 * toward the finish until the player is within 80 units. DisableFinishPoint hides both icon and
 * arrow.
 */
using UnityEngine;
using UnityEngine.AI;
using Vectrosity;

public class Minimap : MonoBehaviour
{
	public MainGameplay main;
    public Transform gps_player;
	public CamFixed minimap_camera;
    public Transform cam_zoom_point_0;
    public Transform cam_zoom_point_1;
    public NavMeshAgent agent;
    private NavMeshPath nav_path;
    public Material line_renderer_mat;
    public Camera top_isometric_camera;
    public Transform pointing_arrow;
    private bool destination_active;
    public Transform look_finish_transform;

	[HideInInspector]
    public VectorLine myLine;

    public Transform map_transform;

	public GameObject finish_point_icon;
    private int zoom = 0;

    public void Initiate()
    {
        pointing_arrow.gameObject.SetActive(false);
		top_isometric_camera.enabled = true;

		// The camera is held at height 1050, with x and z taken from the map's pause-minimap
		// position.
		top_isometric_camera.transform.position = new Vector3(main.map.top_pause_minimap_pos.position.x, 1050f, main.map.top_pause_minimap_pos.position.z);
		top_isometric_camera.orthographicSize = main.map.top_pause_cam_size;
    }

    public void SetMinimapTransform(Transform t)
    {
        map_transform = t;
    }

    public void NewDestination(Vector3 pos)
    {
		// SetFinishPoint uses only x and z from this position and keeps the icon's own height.
		SetFinishPoint(new Vector3(pos.x, 1004f, pos.z));
        pointing_arrow.gameObject.SetActive(true);
        destination_active = true;
    }


	public void SetFinishPoint(Vector3 pos)
    {
		finish_point_icon.SetActive(true);
		finish_point_icon.transform.position = new Vector3(pos.x, finish_point_icon.transform.position.y, pos.z);
    }

	public void DisableFinishPoint()
    {
        destination_active = false;
		finish_point_icon.SetActive(false);
        pointing_arrow.gameObject.SetActive(false);
    }

	/// <summary>
	/// Switches between zoom 0 and 1 and retargets the minimap camera to the matching point.
	/// </summary>
	public void ChangeZoom()
	{
		if (zoom == 0)
		{
			zoom = 1;
			minimap_camera.target = cam_zoom_point_1;
		}
		else if (zoom == 1)
		{
			zoom = 0;
			minimap_camera.target = cam_zoom_point_0;
		}
	}

	public void ZoomIcons(bool big)
	{
		if (big)
		{
			finish_point_icon.transform.localScale = new Vector3(20f, 20f, 20f);
			gps_player.localScale = new Vector3(12f, 12f, 12f);
		}
		else
		{
			finish_point_icon.transform.localScale = new Vector3(10f, 10f, 10f);
			gps_player.localScale = new Vector3(5f, 5f, 5f);
		}
	}

    public void DestroyLine()
    {
        // Destroys the line only when one exists.
        if (myLine != null)
            VectorLine.Destroy(ref myLine);
    }

    void LateUpdate()
    {
        if (destination_active)
        {
			// Within 80 units the arrow is hidden but destination_active stays true, so the arrow
			// stays hidden until NewDestination shows it again.
			if (Vector3.Distance(gps_player.position, finish_point_icon.transform.position) > 80f)
            {
                look_finish_transform.position = gps_player.position;
				look_finish_transform.LookAt(finish_point_icon.transform);
                // look_finish_transform is a helper that measures the bearing from the player to
                // the finish. The arrow's z is the player's yaw minus that bearing: yaw 90 and
                // bearing 30 give 60.
                pointing_arrow.eulerAngles = new Vector3(0f, 0f, gps_player.eulerAngles.y - look_finish_transform.eulerAngles.y);
            }
            else
            {
                pointing_arrow.gameObject.SetActive(false);
            }
        }
    }
}
