using System.IO;

/// <summary>
/// The spawn slot the host gives a player; byte 0 is msg_id.
/// </summary>
public class SpawnPointMessage
{
	public int msg_id;
	public int spawn;

	public byte[] Serialize()
	{
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write((byte)msg_id);
		writer.Write(spawn);
		return stream.ToArray();
	}

	public static SpawnPointMessage Deserialize(byte[] bytes)
	{
		BinaryReader reader = new BinaryReader(new MemoryStream(bytes));
		SpawnPointMessage msg = new SpawnPointMessage();
		msg.msg_id = reader.ReadByte();
		msg.spawn = reader.ReadInt32();
		return msg;
	}
}
