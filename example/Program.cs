// The start: loads scene 0, then reads one command a line and prints the screen after each.
//   tap X Y     a touch begins on world cell (X, Y)
//   click NAME  presses a shown, interactable button
//   key NAME    holds a key (such as escape) for one frame
//   wait S      lets S seconds of game time pass
// End of input closes the game as quitting does.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Session session = new Session();
        Console.Write(session.Screen());
        string line;
        while (!session.Closed && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "tap" && words.Length == 3 && int.TryParse(words[1], out int x) && int.TryParse(words[2], out int y)) session.Tap(x, y);
            else if (words[0] == "click" && words.Length == 2) session.Click(words[1]);
            else if (words[0] == "key" && words.Length == 2) session.Key(words[1]);
            else if (words[0] == "wait" && words.Length == 2 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double s)) session.Wait(s);
            else
            {
                Console.WriteLine("commands: tap X Y | click NAME | key NAME | wait S");
                continue;
            }
            Console.Write(session.Screen());
        }
        if (!session.Closed) session.Close();
        Console.WriteLine("game closed; saved progress is in " + Application.persistentDataPath);
    }
}
