// Starts the game at scene 0 and reads commands, one a line, until quit or the end of input.
using System;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Host.Execute(line);
    }
}
