using UnityEngine;

/// <summary>
/// One row of the multiplayer lobby, for one other player.
/// </summary>
public class UI_MenuPlayer : MonoBehaviour
{
	public string p_id;
	public string p_name;
	public bool isReady;
	public int isHost;
	public int spawn_pos;
	public string veh_id;

	public void Setup(string id, string player_name)
	{
		p_id = id;
		p_name = player_name;
	}

	public void Host()
	{
		isHost = 1;
	}

	public void Ready()
	{
		isReady = true;
	}
}
