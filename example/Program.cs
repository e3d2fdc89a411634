using System;

/// <summary>
/// Starts the game and reads commands from standard input, one a line, until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        var game = new GameConsole(Console.Out);
        game.Start();
        string line;
        while (!game.Quit && (line = Console.ReadLine()) != null) game.Run(line);
    }
}
