using UnityEngine;
using System.IO;

/// <summary>
/// Title scene script. Its statics carry the settings and the chosen save slot into the game
/// scene, where GameScript reads them.
/// </summary>
public class MenuScript : MonoBehaviour
{
    // Volumes are stored from 0 to 1.
    public static float musicVolume = 0.5f;
    public static float soundEffectsVolume = 0.5f;

    // One entry per save slot; SaveGame writes gameData[curSave] to games0.json, games1.json or
    // games2.json.
    public static GameData[] gameData = new GameData[3];
    public static int curSave;

    public static string playerName = string.Empty;
    public static string title = string.Empty;
    public static string townName = string.Empty;
    public static string mapDataObjectString = string.Empty;
    public static string indoorMapDataObjectString = string.Empty;

    /// <summary>
    /// Loads a slot into gameData and makes it the current save. A slot with no file gets a new
    /// GameData, which GameScript starts as a new game. SetData does not restore the names or the
    /// object maps, so they are copied out here.
    /// </summary>
    public static void LoadGame(int slot)
    {
        curSave = slot;

        // Same file names as SaveGame: any slot other than 0 and 1 is games2.json.
        string filePath = string.Empty;
        if (slot == 0)
        {
            filePath = Path.Combine(Application.persistentDataPath, "games0.json");
        }
        else if (slot == 1)
        {
            filePath = Path.Combine(Application.persistentDataPath, "games1.json");
        }
        else
        {
            filePath = Path.Combine(Application.persistentDataPath, "games2.json");
        }

        if (File.Exists(filePath))
        {
            gameData[slot] = JsonUtility.FromJson<GameData>(File.ReadAllText(filePath));
        }
        else
        {
            gameData[slot] = new GameData();
        }

        playerName = gameData[slot].playerName;
        townName = gameData[slot].townName;
        mapDataObjectString = gameData[slot].mapObjectString;
        indoorMapDataObjectString = gameData[slot].indoorMapObjectString;
    }
}
