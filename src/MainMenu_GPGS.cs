/*
 * Runs a multiplayer lobby over a realtime room. While enabled it listens to room events, adds one
 * grid row per joined peer, and exchanges two kinds of message, told apart by their first byte.
 * When the local player presses ready, an init message goes to every listed peer; each receiver
 * marks that sender ready, and the host also replies with a spawn index. LateUpdate checks every
 * two seconds whether all rows are ready; the host then starts the game, and a non-host starts
 * only once its spawn index has arrived. Static helpers map mode or id numbers to vehicle name
 * strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MainMenu_GPGS : MonoBehaviour 
{
	/// <summary>
	/// Received messages are routed by comparing bytes[0] with these two tags, so the tags must
	/// stay distinct.
	/// </summary>
	const int msg_init = 50;
	const int msg_spawnpoint = 51;
	/// <summary>
	/// Next spawn index the host hands out. It starts at 1 and rises by one for each init message
	/// the host takes from a listed sender, so a repeated ready from the same peer gets a new
	/// index.
	/// </summary>
	int players_spawn_count = 1;
	public MainMenu mainMenu;
	private bool send_to_all_init_msg;
	private bool load_gameplay;
	private bool invited_players;
	public GameObject btn_ready;
	private bool i_am_ready;
	public UIGrid players_grid_parent;
	public GameObject waiting_for_players;
	private Texture2D my_profile_pic;
	private byte[] my_profile_pic_encoded;
	/// <summary>
	/// One row per participant id; AddUIPlayer keeps ids unique through AlreadyAdded.
	/// </summary>
	private List<UI_MenuPlayer> ui_players;
	/// <summary>
	/// Set only on a non-host path when a spawn index message arrives; together with everyone_ready
	/// it gates the second StartGame call in LateUpdate.
	/// </summary>
	private bool spawnpos_received;
	private bool everyone_ready;
	/// <summary>
	/// Time.time of the last readiness check, so LateUpdate counts ready rows at most once every 2
	/// seconds.
	/// </summary>
	private float last_update_ready;

	void Start () 
	{
		ui_players = new List<UI_MenuPlayer>();
		btn_ready.SetActive(false);
	}

	void OnEnable () 
	{
		RealtimeRoom.connectedToRoomEvent += onConnectedToRoomEvent;
		RealtimeRoom.peerJoinedEvent += onPeerJoinedEvent;
		RealtimeRoom.peerDisconnectedEvent += onPeerDisconnectedEvent;
		RealtimeRoom.p2pConnectedEvent += onP2PConnectedEvent;
		RealtimeRoom.realTimeMessageReceivedEvent += onRealTimeMessageReceivedEvent;
		RealtimeRoom.waitingRoomCompletedEvent += onWaitingRoomCompletedEvent;
		RealtimeRoom.invitePlayersCompletedEvent += onInvitePlayersCompletedEvent;
	}

	void OnDisable () 
	{
		RealtimeRoom.connectedToRoomEvent -= onConnectedToRoomEvent;
		RealtimeRoom.peerJoinedEvent -= onPeerJoinedEvent;
		RealtimeRoom.peerDisconnectedEvent -= onPeerDisconnectedEvent;
		RealtimeRoom.p2pConnectedEvent -= onP2PConnectedEvent;
		RealtimeRoom.realTimeMessageReceivedEvent -= onRealTimeMessageReceivedEvent;
		RealtimeRoom.waitingRoomCompletedEvent -= onWaitingRoomCompletedEvent;
		RealtimeRoom.invitePlayersCompletedEvent -= onInvitePlayersCompletedEvent;
	}


	public void IAmReady()
	{
		// One message is serialized once, and the same bytes go to every listed participant.
		InitMessage msg = new InitMessage ();
		msg.msg_id = msg_init;
		msg.from_host = Level.host;
		// Only the host's message carries the mode; others send -1, and receivers apply game_mode
		// only when from_host is 1.
		if (Level.host == 1)
			msg.game_mode = Level.GetGameMode();
		else
			msg.game_mode = -1;
		// The vehicle depends on mode and host flag: mode 0 gives "excavator" for the host and
		// "dumpertruck" for others.
		msg.veh_id = GetVehNameByMode (Level.GetGameMode (), Level.host);
		byte[] msg_serialized = msg.Serialize ();

		// Turns on the readiness polling in LateUpdate.
		i_am_ready = true;

		for (int i = 0; i < ui_players.Count; i++) 
		{
			RealtimeRoom.SendMessage (ui_players [i].p_id, msg_serialized);
		}

		btn_ready.SetActive (false);
	}

	public void ClearPlayersList()
	{
		for (int i = 0; i < ui_players.Count; i++) 
		{
			// Each row's GameObject is destroyed before the list is cleared, so no rows are left
			// in the grid without an entry.
			GameObject.Destroy (ui_players [i].gameObject);
		}
		ui_players.Clear ();
	}

	void LateUpdate()
	{
		if (i_am_ready && Time.time - last_update_ready > 2f) 
		{
			int ready = 0;
			for (int i = 0; i < ui_players.Count; i++) 
			{
				if (ui_players [i].isReady)
					ready++;
			}

			// With an empty list this is 0 == 0, so no rows also counts as everyone ready.
			if (ready == ui_players.Count) {
				everyone_ready = true;
				GameObject go = new GameObject ("MP_Players");
				for (int i = 0; i < ui_players.Count; i++) 
				{
				}
				// The MP_Players object is kept across scene loads.
				DontDestroyOnLoad (go);
				// Only the host starts here; a non-host reaches StartGame through the check below,
				// which also needs its spawn index.
				if (Level.host == 1) {
					mainMenu.StartGame ();
				}
				// Clearing the flag stops further polling, so this block runs once per ready
				// press.
				i_am_ready = false;
			}
			last_update_ready = Time.time;
		}
		// everyone_ready is reset after the call, so this path starts the game once.
		if (spawnpos_received && everyone_ready)
        {
			mainMenu.StartGame ();
			everyone_ready = false;

		}
	}

	void onRealTimeMessageReceivedEvent(string senderParticipantId, byte[] bytes)
	{
		// The first byte picks the message type; bytes with any other tag are ignored.
		if(bytes[0] == msg_init)
		{
			InitMessage recv_init_msg = InitMessage.Deserialize(bytes);
			Debug.Log("Received message id: " + recv_init_msg.msg_id);
			// Only a sender that flags itself as host can change the local game mode, which is why
			// non-hosts send -1.
			if (recv_init_msg.from_host == 1)
				Level.SetGameMode (recv_init_msg.game_mode);
			for (int i = 0; i < ui_players.Count; i++) 
			{
				if (ui_players [i].p_id == senderParticipantId)
                {
					// The host answers each listed sender with its own spawn index. For example,
					// the first two peers to report ready get 1 and 2.
					if (Level.host == 1)
                    {
						ui_players[i].spawn_pos = players_spawn_count;
						players_spawn_count++;
						SpawnPointMessage msg = new SpawnPointMessage();
						msg.msg_id = msg_spawnpoint;
						msg.spawn = ui_players[i].spawn_pos;
						byte[] msg_serialized = msg.Serialize();
						RealtimeRoom.SendMessage(senderParticipantId, msg_serialized);
					}
					if(recv_init_msg.from_host == 1)
                    {
						ui_players[i].Host ();
						ui_players [i].isHost = 1;
					}
					ui_players [i].veh_id = "get_later";
					ui_players [i].Ready ();
				}
			}
		}
		else 
			if(bytes[0] == msg_spawnpoint)
			{
				SpawnPointMessage recv_sp_msg = SpawnPointMessage.Deserialize(bytes);
				// Stores the index for gameplay and raises the flag that LateUpdate waits on.
				Level.mp_spawnpos = recv_sp_msg.spawn;
				spawnpos_received = true;
			}
	}


	void onWaitingRoomCompletedEvent(bool didSucceed)
	{
		Debug.Log("onWaitingRoomCompletedEvent. didSucceed: " + didSucceed);
	}

	void onInvitePlayersCompletedEvent(bool didSucceed)
	{
		Debug.Log("onInvitePlayersCompletedEvent. didSucceed: " + didSucceed);
	}

	void onConnectedToRoomEvent()
	{
		Debug.Log("onConnectedToRoomEvent");
	}

	void onP2PConnectedEvent(string participantId)
	{
		Debug.Log("onP2PConnectedEvent: " + participantId);
	}

	void onPeerJoinedEvent(string participantId)
	{
		Debug.Log("onPeerJoinedEvent: " + participantId);
		// Every joined peer gets a row, and a non-host (host == 0) switches to the
		// waiting-for-host panel.
		AddUIPlayer(participantId, RealtimeRoom.GetDisplayName(participantId));

		if(Level.host == 0)
			mainMenu.SetPanel (MainMenu.Panels.WaitingForHost);
	}
		

	void onPeerDisconnectedEvent(string participantId)
	{
		// Removes the row that matches the id and destroys its GameObject.
		for (int i = 0; i < ui_players.Count; i++) 
		{
			if (ui_players [i].p_id == participantId) 
			{
				GameObject temp_player = ui_players [i].gameObject;
				ui_players.Remove (ui_players [i]);
				Destroy (temp_player);
			}
		}
	}

	public void AddUIPlayer(string m_id, string m_name)
	{
		// Duplicate ids are ignored, so a peer that joins twice still has one row.
		if (!AlreadyAdded (m_id)) {
			GameObject player = (GameObject)Instantiate (Resources.Load ("player"), Vector3.zero, Quaternion.identity);
			players_grid_parent.AddChild (player.transform, true);
			// Scale is reset to 1 after the row is put under the grid.
			player.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			ui_players.Add (player.GetComponent<UI_MenuPlayer> ());
			ui_players [ui_players.Count - 1].Setup (m_id, m_name);
		}
	}

	/// <summary>
	/// Linear scan: true if any row has this id.
	/// </summary>
	private bool AlreadyAdded(string id)
	{
		bool added = false;
		for (int i = 0; i < ui_players.Count; i++) 
		{
			if (ui_players [i].p_id == id)
				added = true;
		}
		return added;
	}

	IEnumerator GetImage(string path)
	{
		WWW myW = new WWW("file://" + path);
		yield return myW;

		my_profile_pic = myW.texture;
		// The texture is resized to 50 by 50 and PNG-encoded into my_profile_pic_encoded, then
		// Level.profilepic_loaded is set to 1.
		my_profile_pic.Resize(50, 50);
		my_profile_pic_encoded = my_profile_pic.EncodeToPNG();
		Level.profilepic_loaded = 1;
		yield break;
	}

	/// <summary>
	/// Modes 3 and 4 both give "flatbed", mode 0 depends on isHost, and any mode outside 0 to 8
	/// returns an empty string.
	/// </summary>
	public static string GetVehNameByMode(int m_mode, int isHost)
	{
		string vehicle_name = string.Empty;
		if (m_mode == 0) 
		{
			if (isHost == 1)
				vehicle_name = "excavator";
			else
				vehicle_name = "dumpertruck";
		}
		else			
		if (m_mode == 1)
		{
			vehicle_name = "cathaul";
		}
		else
		if (m_mode == 2)
		{
			vehicle_name = "logtruck";
		}
		else
		if (m_mode == 3)
		{
			vehicle_name = "flatbed";
		}
		else
		if (m_mode == 4)
		{
			vehicle_name = "flatbed";
		}
		else
		if (m_mode == 5)
		{
			vehicle_name = "garbagetruck";
		}
		else
		if (m_mode == 6)
		{
			vehicle_name = "cementtruck";
		}
		else
		if (m_mode == 7)
		{
			vehicle_name = "towtruck";
		}
		else
		if (m_mode == 8)
		{
			vehicle_name = "snowtruck";
		}
		return vehicle_name;
	}

	/// <summary>
	/// Ids 0 to 11 use their own table, separate from the mode numbers: id 0 is "dumpertruck",
	/// while mode 0 for the host is "excavator". Any other id returns an empty string.
	/// </summary>
	public static string GetVehNameById(int id)
	{
		string vehicle_name = string.Empty;
		if (id == 0)
		{
			vehicle_name = "dumpertruck";
		}
		else
		if (id == 1)
		{
			vehicle_name = "excavator";
		}
		else
		if (id == 2)
		{
			vehicle_name = "cathaul";
		}
		else
		if (id == 3)
		{
			vehicle_name = "bulldozer";
		}
		else
		if (id == 4)
		{
			vehicle_name = "logtruck";
		}
		else
		if (id == 5)
		{
			vehicle_name = "forklift";
		}
		else
		if (id == 6)
		{
			vehicle_name = "flatbed";
		}
		else
		if (id == 7)
		{
			vehicle_name = "macara";
		}
		else
		if (id == 8)
		{
			vehicle_name = "garbagetruck";
		}
		else
		if (id == 9)
		{
			vehicle_name = "cementtruck";
		}
		else
		if (id == 10)
		{
			vehicle_name = "towtruck";
		}
		else
		if (id == 11)
		{
			vehicle_name = "snowtruck";
		}


		return vehicle_name;
	}
}
