// Stand-in for the cloud save service, a server not rebuilt here: it keeps the last data handed
// to it.
public static class CloudSave
{
	public static string data { get; private set; }

	public static void Save(string saved)
	{
		data = saved;
	}
}
