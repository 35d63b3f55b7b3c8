using System;
using UnityEngine;

// Starts the game at its splash scene and plays it by the commands typed on standard input.
public static class Program
{
    public static void Main()
    {
        Console.Write(Host.Start());
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Host.Do(line));
        }
        // The engine saves PlayerPrefs when the game closes.
        PlayerPrefs.Save();
    }
}
