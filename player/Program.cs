// The start: does the Unity player's part for this game (placeholder until the player lands).
public static class Program
{
	public static int Main(string[] args)
	{
		return 0;
	}
}
