// Starts the game as a new launch would (the scripts' static state as at first load, an empty
// persistent folder, the printed lines captured) and sets up the board for a test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static readonly List<(FieldInfo field, object value)> launchState = typeof(FloodFill).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.FieldType.ContainsGenericParameters)
        .Select(f => (f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null))).ToList();
    static StringWriter printed;

    public static string Printed => printed.ToString();
    public static FloodFill Ff => GameObject.Find("Game").GetComponent<FloodFill>();
    public static Vector3 PlayerAt => FloodFill.player.transform.position;

    /// <summary>A new launch; the persistent folder is kept when one is given (a relaunch).</summary>
    public static Session Launch(string folder = null)
    {
        foreach ((FieldInfo field, object value) in launchState)
            field.SetValue(null, value is Array a ? a.Clone() : value);
        Application.persistentDataPath = folder ?? Directory.CreateTempSubdirectory().FullName;
        printed = new StringWriter();
        Console.SetOut(printed);
        return new Session();
    }

    /// <summary>In play on a board where no two neighbouring tiles share a color, with nothing spawned.</summary>
    public static Session Playing()
    {
        Session s = Launch();
        s.Wait(5);
        s.Click("playButton");
        Clear();
        return s;
    }

    /// <summary>Takes away what is spawned and colors the board so that no two neighbouring tiles match.</summary>
    public static void Clear()
    {
        foreach (GameObject go in Ff.spawnedBombs.Concat(Ff.spawnedCoins).Concat(Ff.spawnedWalls)) Object.Destroy(go);
        Ff.spawnedBombs.Clear();
        Ff.spawnedCoins.Clear();
        Ff.spawnedWalls.Clear();
        foreach (GameObject tile in Ff.tilesObject)
            tile.GetComponent<SpriteRenderer>().color = Palette(4 + (int)(tile.transform.position.x + tile.transform.position.y) % 2);
    }

    public static Color Palette(int k) => Ff.GetComponent<ColorManager>().colorSets[CharacterSelection.selectionIndex][k];
    public static SpriteRenderer Tile(int x, int y) => Physics2D.OverlapPoint(new Vector2(x, y)).GetComponent<SpriteRenderer>();

    public static void Paint(int k, params (int x, int y)[] cells)
    {
        foreach ((int x, int y) in cells) Tile(x, y).color = Palette(k);
    }

    public static GameObject Place(GameObject prefab, List<GameObject> spawned, int x, int y)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab, new Vector2(x, y), Quaternion.identity);
        spawned.Add(go);
        return go;
    }

    public static void GameOver(Session s)
    {
        GameStateManager.gameState = GameStateManager.prevGameState = GameStateManager.GameStates.gameover;
        s.Wait(0.1);
    }

    public static bool Shown(string name) => GameObject.Find(name) != null;
}
