using System;

/// <summary>
/// The host console: starts the game, then runs the commands read from standard input, one a
/// line, until `quit` or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        GameSetup.Start();
        // The first frame, as the player shows the menu before a finger can touch it.
        UnityEngine.EngineHost.Step();
        Commands commands = new Commands();
        string line;
        while (!commands.quit && (line = Console.ReadLine()) != null)
        {
            commands.Run(line);
        }
    }
}
