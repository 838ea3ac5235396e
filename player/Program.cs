// The start: plays the game from its title scene on the commands read from standard input.
public static class Program
{
	public static void Main()
	{
		new Player().Run(System.Console.In);
	}
}
