using System;
using UnityEngine;

/// <summary>
/// Starts the game and reads commands from standard input, one a line, printing after each what
/// the screen shows. "quit", or the end of input, saves PlayerPrefs (as Unity does on quit) and ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene scene = Scene.Launch();
        Console.WriteLine(scene.Screen());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line.Trim());
            Console.WriteLine(scene.Run(line));
        }
        PlayerPrefs.Save();
    }
}
