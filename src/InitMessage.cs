using System.IO;

/// <summary>
/// A lobby player's role, the host's mode (game_mode, -1 from others) and the vehicle; byte 0 is
/// msg_id, which the receiver dispatches on.
/// </summary>
public class InitMessage
{
	public int msg_id;
	public int from_host;
	public int game_mode;
	public string veh_id;

	public byte[] Serialize()
	{
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write((byte)msg_id);
		writer.Write(from_host);
		writer.Write(game_mode);
		writer.Write(veh_id);
		return stream.ToArray();
	}

	public static InitMessage Deserialize(byte[] bytes)
	{
		BinaryReader reader = new BinaryReader(new MemoryStream(bytes));
		InitMessage msg = new InitMessage();
		msg.msg_id = reader.ReadByte();
		msg.from_host = reader.ReadInt32();
		msg.game_mode = reader.ReadInt32();
		msg.veh_id = reader.ReadString();
		return msg;
	}
}
