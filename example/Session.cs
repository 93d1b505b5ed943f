// One run of the game, driven as a player would: taps, clicks, keys and waiting, each followed by one
// more frame so that the screen shows what it caused. The console and the tests both play through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Session
{
    readonly List<Color> colorsSeen = new List<Color>();
    bool coinsEarnedShown;

    /// <summary>Starts the game: scene 0 loads.</summary>
    public Session()
    {
        Host.Boot(new Scenes().Builders);
    }

    public bool Closed => Host.closed;

    /// <summary>A touch begins on world cell (x, y), given to the game in screen pixels.</summary>
    public void Tap(int x, int y)
    {
        if (Camera.main != null) Input.Tap(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
        Frames(1);
    }

    /// <summary>Presses the button of that name if it is shown and interactable.</summary>
    public bool Click(string name)
    {
        Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name && b.interactable);
        if (button == null) Console.WriteLine("can't click " + name + ": it is not shown or not interactable");
        else Host.Run(button.onClick.Invoke);
        Frames(1);
        return button != null;
    }

    public void Key(string name)
    {
        Input.Hold(name);
        Frames(1);
    }

    public void Wait(double seconds) => Frames((int)Math.Round(seconds / Host.FrameSeconds));

    /// <summary>Closes the game as quitting does.</summary>
    public void Close()
    {
        Application.Quit();
        Frames(0);
    }

    void Frames(int count)
    {
        for (int i = 0; i <= count; i++)
        {
            Host.Frame();
            // CoinsEarned's animation calls playCoinsEarnedSound once as the popup turns on.
            GameObject coinsEarned = GameObject.Find("CoinsEarned");
            if (coinsEarned != null && !coinsEarnedShown)
                Host.Run(coinsEarned.GetComponent<PlayCoinsEarnedSound>().playCoinsEarnedSound);
            coinsEarnedShown = coinsEarned != null;
        }
    }

    /// <summary>The rows the camera sees, the legend, the shown texts, panels and buttons.</summary>
    public string Screen()
    {
        StringBuilder screen = new StringBuilder();
        FloodFill ff = Object.FindObjectsOfType<FloodFill>().FirstOrDefault();
        if (ff == null || Camera.main == null) return Host.closed ? "(closed)\n" : "(splash screen)\n";
        Dictionary<(int, int), char> cells = new Dictionary<(int, int), char>();
        foreach (SpriteRenderer sr in Object.FindObjectsOfType<SpriteRenderer>())
        {
            (int, int) cell = ((int)Math.Round(sr.transform.position.x), (int)Math.Round(sr.transform.position.y));
            char c = sr.gameObject == FloodFill.player ? '@' : sr.gameObject.tag switch { "bomb" => '*', "coin" => '$', "wall" => '#', _ => Letter(sr) };
            if (!cells.TryGetValue(cell, out char old) || Rank(c) < Rank(old)) cells[cell] = c;
        }
        int top = (int)Math.Round(Camera.main.transform.position.y) + 15;
        for (int y = top; y > top - 32; y--)
        {
            screen.Append(y.ToString().PadLeft(4)).Append(": ");
            for (int x = 0; x < ff.columns; x++) screen.Append(cells.TryGetValue((x, y), out char c) ? c : ' ');
            screen.AppendLine();
        }
        Collider2D under = Physics2D.OverlapPoint(FloodFill.player.transform.position);
        screen.AppendLine("colors: " + string.Join(" ", colorsSeen.Select((c, i) =>
            (char)('a' + i) + "=#" + string.Concat(new[] { c.r, c.g, c.b }.Select(v => ((int)Math.Round(v * 255)).ToString("X2")))))
            + (under != null ? "; @ stands on " + Letter(under.GetComponent<SpriteRenderer>()) : ""));
        foreach (Text text in Object.FindObjectsOfType<Text>()) screen.AppendLine(text.gameObject.name + ": " + text.text);
        screen.AppendLine("panels: " + string.Join(" ", Scenes.Panels.Where(p => GameObject.Find(p) != null)));
        screen.AppendLine("buttons: " + string.Join(" ", Object.FindObjectsOfType<Button>().Where(b => b.interactable).Select(b => b.gameObject.name)));
        return screen.ToString();
    }

    /// <summary>Which of the things on one cell shows: the player, then a bomb, a coin, a wall, the tile.</summary>
    static int Rank(char c) => "@*$#".IndexOf(c) is int i && i >= 0 ? i : 4;

    /// <summary>The same color, the same letter; uppercase where the tile shows the flood sprite.</summary>
    char Letter(SpriteRenderer tile)
    {
        if (!colorsSeen.Contains(tile.color)) colorsSeen.Add(tile.color);
        char letter = (char)('a' + colorsSeen.IndexOf(tile.color));
        return tile.sprite != null && tile.sprite == FloodFill.floodSprite ? char.ToUpper(letter) : letter;
    }
}
