// The start (host/): reads one command a line from standard input until quit, the end of input or
// Application.Quit. See the README for the commands.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        Console.Write(Host.Screen());
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.Write(Host.Execute(line));
        Host.Stop();
    }
}
