// Stand-in for the real-time multiplayer room, a server with other devices in it, not rebuilt
// here. It raises the room's events as another device would, through the host's calls below,
// and keeps what is sent, since no other device is here to receive it.
using System;
using System.Collections.Generic;

public static class RealtimeRoom
{
	public static event Action connectedToRoomEvent;
	public static event Action<string> peerJoinedEvent;
	public static event Action<string> peerDisconnectedEvent;
	public static event Action<string> p2pConnectedEvent;
	public static event Action<string, byte[]> realTimeMessageReceivedEvent;
	public static event Action<bool> waitingRoomCompletedEvent;
	public static event Action<bool> invitePlayersCompletedEvent;

	/// <summary>
	/// What was sent, to whom, in order.
	/// </summary>
	public static readonly List<KeyValuePair<string, byte[]>> sent = new List<KeyValuePair<string, byte[]>>();
	static readonly Dictionary<string, string> display_names = new Dictionary<string, string>();

	public static void SendMessage(string participant_id, byte[] bytes)
	{
		sent.Add(new KeyValuePair<string, byte[]>(participant_id, bytes));
	}

	public static string GetDisplayName(string participant_id)
	{
		return display_names[participant_id];
	}

	// The host's part: what another device in the room does.
	public static void PeerJoins(string participant_id, string display_name)
	{
		display_names[participant_id] = display_name;
		p2pConnectedEvent?.Invoke(participant_id);
		peerJoinedEvent?.Invoke(participant_id);
	}

	public static void PeerSends(string participant_id, byte[] bytes)
	{
		realTimeMessageReceivedEvent?.Invoke(participant_id, bytes);
	}

	public static void PeerLeaves(string participant_id)
	{
		peerDisconnectedEvent?.Invoke(participant_id);
	}
}
