/*
 * Drives the main menu's multiplayer lobby through the RealtimeRoom stub, where peers join, leave
 * and send serialized messages. Each test checks the menu's player rows, what the menu puts into
 * RealtimeRoom.sent, and which level ends up loaded. The constructor resets the shared static
 * flags, the game mode and the sent list, then loads MainMenu and runs one frame, so every test
 * starts from a freshly built menu in multiplayer mode as a non-host.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby as the menu joins it, with the other devices played through the room.
/// </summary>
public class LobbyTests
{
	public LobbyTests()
	{
		Engine.build_level = Program.Build;
		Level.multiplayer = 1;
		Level.host = 0;
		Level.SetGameMode(0);
		// Tests pick each peer's reply with Single, so any entry left over from an earlier test
		// would make that lookup throw.
		RealtimeRoom.sent.Clear();
		Application.LoadLevel("MainMenu");
		Engine.Frame(0.02f);
	}

	/// <summary>
	/// Scans every scene object for a UI_MenuPlayer component and drops the nulls from objects that
	/// have none, which leaves one row per listed peer.
	/// </summary>
	static UI_MenuPlayer[] Rows()
	{
		return Engine.scene.Select(g => g.GetComponent<UI_MenuPlayer>()).Where(r => r != null).ToArray();
	}

	[Fact]
	public void As_host_ready_players_get_spawn_slots_and_the_game_starts()
	{
		Program.Click("invite_players");
		// Inviting makes this device the host (Level.host 1), which decides how it answers the
		// peer's init below.
		Assert.Equal((1, 3), (Level.host, Program.Shown()));
		RealtimeRoom.PeerJoins("p2", "Peer Two");
		UI_MenuPlayer row = Rows().Single();
		Assert.Equal(("p2", "Peer Two", false), (row.p_id, row.p_name, row.isReady));
		Program.Click("ready");
		byte[] sent = RealtimeRoom.sent.Single(s => s.Key == "p2").Value;
		InitMessage init = InitMessage.Deserialize(sent);
		// The first raw byte equals msg_id 50, so the id leads the serialized form. The host's
		// init carries from_host 1, mode 0 and the mode 0, role 1 vehicle, excavator.
		Assert.Equal((50, 1, 0, "excavator"), (sent[0], init.from_host, init.game_mode, init.veh_id));
		// Cleared so that the host's answer to the peer's init is the only entry for p2.
		RealtimeRoom.sent.Clear();
		// The peer's init (from_host 0) marks its row ready. The host answers with message id 51
		// and assigns spawn slot 1.
		RealtimeRoom.PeerSends("p2", new InitMessage { msg_id = 50, from_host = 0, game_mode = -1, veh_id = "dumpertruck" }.Serialize());
		SpawnPointMessage spawn = SpawnPointMessage.Deserialize(RealtimeRoom.sent.Single(s => s.Key == "p2").Value);
		Assert.Equal((true, 0, 51, 1), (row.isReady, row.isHost, spawn.msg_id, spawn.spawn));
		Engine.Frame(2.1f);
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void As_peer_the_hosts_init_and_spawn_slot_start_the_game()
	{
		Program.Click("join_players");
		RealtimeRoom.PeerJoins("h1", "Host");
		Assert.Equal(12, Program.Shown());
		RealtimeRoom.PeerSends("h1", new InitMessage { msg_id = 50, from_host = 1, game_mode = 4, veh_id = "flatbed" }.Serialize());
		UI_MenuPlayer row = Rows().Single();
		Assert.Equal((4, 1, true), (Level.GetGameMode(), row.isHost, row.isReady));
		Program.Click("ready");
		InitMessage init = InitMessage.Deserialize(RealtimeRoom.sent.Single(s => s.Key == "h1").Value);
		Assert.Equal((0, -1, "flatbed"), (init.from_host, init.game_mode, init.veh_id));
		// As a peer, letting the same 2.1 seconds pass does not start the game. Only the host's
		// spawn slot does, and that slot is stored in Level.mp_spawnpos.
		Engine.Frame(2.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		RealtimeRoom.PeerSends("h1", new SpawnPointMessage { msg_id = 51, spawn = 2 }.Serialize());
		Engine.Frame(0.02f);
		Assert.Equal((2, "Loading"), (Level.mp_spawnpos, Application.loadedLevelName));
	}

	[Fact]
	public void A_peer_is_listed_once_and_its_row_goes_when_it_leaves()
	{
		RealtimeRoom.PeerJoins("p3", "Three");
		RealtimeRoom.PeerJoins("p4", "Four");
		// A repeated join of p3 must not add a second row.
		RealtimeRoom.PeerJoins("p3", "Three");
		Assert.Equal(2, Rows().Length);
		RealtimeRoom.PeerLeaves("p3");
		Assert.Equal("p4", Rows().Single().p_id);
	}

	[Fact]
	public void Next_settings_opens_the_panel_of_the_multiplayer_mode()
	{
		Program.Click("next_settings");
		Assert.Equal(9, Program.Shown());
		Level.multiplayer = 2;
		Program.Click("next_settings");
		Assert.Equal(11, Program.Shown());
	}

	[Fact]
	public void Vehicle_names_by_mode_and_role_and_by_id()
	{
		// Modes 3 and 4 both give flatbed, and the index just past the list gives an empty string.
		string[] by_mode = { "dumpertruck", "cathaul", "logtruck", "flatbed", "flatbed", "garbagetruck", "cementtruck", "towtruck", "snowtruck", "" };
		for (int mode = 0; mode < by_mode.Length; mode++)
			Assert.Equal(by_mode[mode], MainMenu_GPGS.GetVehNameByMode(mode, 0));
		Assert.Equal("excavator", MainMenu_GPGS.GetVehNameByMode(0, 1));
		// Ids interleave the two roles, for example id 0 dumpertruck, id 1 excavator, and end with
		// an empty string.
		string[] by_id = { "dumpertruck", "excavator", "cathaul", "bulldozer", "logtruck", "forklift", "flatbed", "macara", "garbagetruck", "cementtruck", "towtruck", "snowtruck", "" };
		for (int id = 0; id < by_id.Length; id++)
			Assert.Equal(by_id[id], MainMenu_GPGS.GetVehNameById(id));
	}
}
