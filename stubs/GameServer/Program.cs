// Stand-in for the web gateway (placeholder until the server stand-in lands).
public static class Program
{
	public static int Main(string[] args)
	{
		return 0;
	}
}
