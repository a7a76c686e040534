using System;
using System.Globalization;

namespace Player
{
    /// <summary>
    /// The start: the console host of the game. Reads commands from standard input:
    /// screen, click NAME, key X, swipe up|down|left, wait S, pause, resume, quit.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Host.Start();
            Host.Wait(0.2f);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                {
                    continue;
                }
                string arg = parts.Length > 1 ? parts[1].Trim() : "";
                Console.WriteLine("> " + line.Trim());
                switch (parts[0])
                {
                    case "screen":
                        Console.Write(Host.Screen());
                        break;
                    case "click":
                        Host.Click(arg);
                        break;
                    case "key":
                        Host.Key(arg);
                        break;
                    case "swipe":
                        Host.Swipe(arg);
                        break;
                    case "wait":
                        Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                        break;
                    case "pause":
                        Host.Pause(true);
                        break;
                    case "resume":
                        Host.Pause(false);
                        break;
                    case "quit":
                        return;
                    default:
                        Console.WriteLine("commands: screen, click NAME, key X, swipe up|down|left, wait S, pause, resume, quit");
                        continue;
                }
                // Lets what the command started (a page opening, a tween's first step) take a frame.
                Host.Wait(0.1f);
            }
        }
    }
}
