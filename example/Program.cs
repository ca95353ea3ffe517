/*
 * Starts the game as the Unity player would, at scene 0 (or the Demo scene with the argument
 * "demo"), and reads commands from standard input, one a line, until "quit" or the end of input.
 */
using System;
using System.Linq;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Contains("demo"));
        Console.WriteLine(Host.Usage);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string output = Host.Run(line);
            if (output.Length > 0)
            {
                Console.WriteLine(output);
            }
        }
    }
}
