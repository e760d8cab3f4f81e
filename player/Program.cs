namespace Player
{
    /// <summary>
    /// The start: plays the host's part for the game's scripts. dotnet run --project player [-- SCENE]
    /// starts SCENE (intro by default) and reads actions from standard input, one a line.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Actions.Start(args.Length > 0 ? args[0] : "intro");
            Actions.Run(System.Console.In);
        }
    }
}
