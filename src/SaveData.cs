using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/// <summary>
/// This class is for Managing the game data including reading and saving.
/// </summary>
public class SaveData {
    /// <summary>
    /// Subscribers run on every load and save; each event is raised without a null check, so at
    /// least one handler must be attached first.
    /// </summary>
    public delegate void SerializeAction();
    public static event SerializeAction OnLoaded;
    public static event SerializeAction OnBeforeSave;

    public static GameContainer gameContainer = new GameContainer();

    /// <summary>
    /// Load data from a json file at a path.
    /// </summary>
    /// <param name="path"></param>
    public static void Load(string path)
    {
        gameContainer = LoadGames(path);

        // Only the first saved entry sets the player name, and the loop breaks after it; an empty
        // list leaves the name unchanged.
        foreach(GameData data in gameContainer.games)
        {
            Debug.Log("adsfasdf: "+data.playerName);
            MenuScript.playerName = data.playerName;
            break;

        }
        OnLoaded();
        // The list is emptied after the load handlers run, so they must copy what they need before
        // returning.
        ClearGameList();
    }
    /// <summary>
    /// Save data to a json file at a path.
    /// </summary>
    /// <param name="path"></param>
    public static void Save(string path, GameContainer games)
    {
        // Handlers fill the shared list through AddGameData before the file is written.
        OnBeforeSave();
        SaveGames(path, games);
        ClearGameList();
    }

    public static void AddGameData(GameData data)
    {
        gameContainer.games.Add(data);
    }

    public static void ClearGameList()
    {
        gameContainer.games.Clear();
    }

    private static GameContainer LoadGames(string path)
    {
        string str = File.ReadAllText(path);

        //convert json str to GameContainer
        return JsonUtility.FromJson<GameContainer>(str);
    }

    private static void SaveGames(string path, GameContainer games)
    {
        string jsonGames = JsonUtility.ToJson(games);//convert to json string
        // The file is created or truncated here, then fully rewritten with the JSON below.
        StreamWriter sw = File.CreateText(path);
        sw.Close();
        File.WriteAllText(path, jsonGames);//write jsonstr to the file at path
    }



}
