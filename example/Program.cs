// Starts the game at the menu and reads commands, one a line, until "quit" or the end of input.
using System;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        Console.WriteLine(Host.Screen());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Console.WriteLine(Host.Execute(line));
        }
    }
}
