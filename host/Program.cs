// Starts the game (or the menu, with the argument "menu") and plays the typed lines into it.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // With no argument the game is built; any first argument other than "menu" also builds the
        // game.
        Scene scene = Scene.Build(args.Length > 0 ? args[0] : "game");
        scene.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries makes runs of spaces harmless, and a blank line yields no words
            // and is skipped.
            string[] word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0)
            {
                continue;
            }
            switch (word[0])
            {
                case "wait":
                    // The invariant culture makes "wait 0.5" read the dot as a decimal point on
                    // any locale.
                    scene.Wait(float.Parse(word[1], CultureInfo.InvariantCulture));
                    break;
                case "click":
                    if (!scene.Click(word[1]))
                    {
                        Console.WriteLine(word[1] + " is not on screen");
                    }
                    break;
                // This guarded case must stay above the plain drag case, or "drag 2 3 sell" would
                // reach int.Parse("sell") and throw.
                case "drag" when word.Length == 4 && word[3] == "sell":
                    scene.Sell(int.Parse(word[1]), int.Parse(word[2]));
                    break;
                case "drag":
                    scene.Drag(int.Parse(word[1]), int.Parse(word[2]), int.Parse(word[3]), int.Parse(word[4]));
                    break;
                case "tap":
                    scene.Tap(int.Parse(word[1]), int.Parse(word[2]));
                    break;
                // Only "key space" is recognised; any other key word falls through to the unknown
                // message.
                case "key" when word[1] == "space":
                    scene.Key(KeyCode.Space);
                    break;
                case "show":
                    Console.Write(scene.Show());
                    // The "--" line marks where each screen dump ends.
                    Console.WriteLine("--");
                    break;
                default:
                    Console.WriteLine("unknown: " + line);
                    break;
            }
        }
    }
}
