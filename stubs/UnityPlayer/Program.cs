// Stand-in for the Unity player on a phone: boots the build list's first scene, then reads one command a line from
// standard input and acts as the screen and touch (see README.md).
using System;
using System.Globalization;

public static class Program
{
    public static void Main()
    {
        UnityEngine.Player.Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            string arg = words.Length > 1 ? words[1] : string.Empty;
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "wait": UnityEngine.Player.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "click": UnityEngine.Player.Click(arg); break;
                case "toggle": UnityEngine.Player.Toggle(arg, words.Length > 2 && words[2] == "on"); break;
                case "type": UnityEngine.Player.Type(arg, words.Length > 2 ? words[2] : string.Empty); break;
                case "screen": Console.Write(UnityEngine.Player.Screen()); break;
                case "world": Console.Write(UnityEngine.Player.World()); break;
                case "net": UnityEngine.Player.Network(arg == "on"); break;
                case "focus": UnityEngine.Player.Focus(arg == "on"); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
    }
}
