using System;

/// <summary>
/// The start: loads the game's first scene and takes the player's taps from standard input, one a
/// line, until quit or the end of input; then it quits as the engine does, so the game saves.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Player player = new Player(Console.Out);
        player.Start();
        string line;
        do
        {
            line = Console.ReadLine() ?? "quit";
            Console.WriteLine("> " + line);
        }
        while (player.Run(line));
    }
}
