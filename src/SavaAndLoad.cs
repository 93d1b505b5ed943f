/*
 * Persists progress as JSON in playerInfo.dat under Application.persistentDataPath. OnEnable loads
 * it into the static fields of FloodFill, CharacterSelection and GameStateManager, and OnDisable
 * writes those fields back. PlayerData is the serializable snapshot that JsonUtility reads and
 * writes.
 */
using UnityEngine;
using System.IO;


public class SavaAndLoad : MonoBehaviour
{
    private void OnEnable()
    {
        Load();
    }

    private void OnDisable()
    {
        Save();
    }


    public void Save()
    {
        PlayerData data = new PlayerData();
        data.topScore = FloodFill.topScore;
        data.coinsCollected = FloodFill.coinsCollected;
        data.selectionIndex = CharacterSelection.selectionIndex;
        data.currentlyPlayingIndex = CharacterSelection.currentlyPlayingIndex;
        data.selectedTileSprite = CharacterSelection.selectedTileSprite;
        data.selectedFloodTileSprite = CharacterSelection.selectedFloodTileSprite;
        data.countNumberOfPlays = GameStateManager.countNumberOfPlays;
        // Copies element by element into PlayerData's fixed arrays of 10 and 60 entries, so
        // CharacterSelection's arrays must be no longer than those.
        for (int i = 0; i < CharacterSelection.isUnlocked.Length; i++)
        {
            data.isUnlocked[i] = CharacterSelection.isUnlocked[i];
        }
        for (int j = 0; j < CharacterSelection.isColorUnlocked.Length; j++)
        {
            data.isColorUnlocked[j] = CharacterSelection.isColorUnlocked[j];
        }

        // WriteAllText replaces any earlier save in full.
        File.WriteAllText(Application.persistentDataPath + "/playerInfo.dat", JsonUtility.ToJson(data));
    }


    public void Load()
    {

        // Without a save file every static keeps its in-code default.
        if (File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
        {

            PlayerData data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/playerInfo.dat"));

            FloodFill.topScore = data.topScore;
            FloodFill.coinsCollected = data.coinsCollected;
            CharacterSelection.selectionIndex = data.selectionIndex;
            CharacterSelection.currentlyPlayingIndex = data.currentlyPlayingIndex;
            CharacterSelection.selectedTileSprite = data.selectedTileSprite;
            CharacterSelection.selectedFloodTileSprite = data.selectedFloodTileSprite;
            GameStateManager.countNumberOfPlays = data.countNumberOfPlays;
            // Reads the saved arrays up to CharacterSelection's lengths, so the saved arrays must
            // be at least that long.
            for (int i = 0; i < CharacterSelection.isUnlocked.Length; i++)
            {
                CharacterSelection.isUnlocked[i] = data.isUnlocked[i];
            }
            for (int j = 0; j < CharacterSelection.isColorUnlocked.Length; j++)
            {
                CharacterSelection.isColorUnlocked[j] = data.isColorUnlocked[j];
            }

        }
        // Runs on every load, with or without a file: the default 1 becomes 2 on a first launch,
        // and a saved 4 becomes 5.
        GameStateManager.countNumberOfPlays += 1;

    }


}

[System.Serializable]
class PlayerData
{
    public int topScore;
    public int coinsCollected;
    public int selectionIndex;
    public int currentlyPlayingIndex;
    public int selectedFloodTileSprite;
    public int selectedTileSprite;
    /// <summary>
    /// These sizes fix how many unlock flags a save can hold.
    /// </summary>
    public bool[] isUnlocked = new bool[10];
    public bool[] isColorUnlocked = new bool[60];
    public int countNumberOfPlays;

}
