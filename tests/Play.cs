using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A run of the game as the start joins it: the game scene built by the start, in a save folder of its own,
/// driven by the start's commands.
/// </summary>
public class Play
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    public readonly StringWriter Output = new StringWriter();
    public Runner Runner;
    public readonly int Slot;

    Play(int slot)
    {
        Slot = slot;
        Directory.CreateDirectory(Folder);
        Application.persistentDataPath = Folder;
        Engine.Errors.Clear();
        // Statics outlive a scene, as in the engine; each run starts as a new program would.
        foreach (var f in typeof(GameScript).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if (f.GetValue(null) is Array a) Array.Clear(a);
            else f.SetValue(null, Activator.CreateInstance(f.FieldType));
        }
        PlayerController.moving = false;
        CameraScript.followingPlayer = false;
        MenuScript.title = string.Empty;
        UnityEngine.Random.InitState(1);
        Runner = new Runner(Output);
    }

    public GameScript Game => Camera.main.GetComponent<GameScript>();
    public string SaveFile => Path.Combine(Folder, "games" + Slot + ".json");
    public GameObject Player => Game.playerTransform.gameObject;

    /// <summary>A new game: the intro has the player wake up in Willow's house.</summary>
    public static Play NewGame(int slot = 0)
    {
        var play = new Play(slot);
        play.Load();
        play.Do("wait 1");
        return play;
    }

    /// <summary>A game under way: the save that a new game writes, past the intro, changed as given, then loaded
    /// by the start. The player stands at the given grid point of the town.</summary>
    public static Play Saved(int j, int i, Action<GameData> change = null, int slot = 0)
    {
        var play = new Play(slot);
        play.Load();
        play.Runner.Frames(1);
        var data = JsonUtility.FromJson<GameData>(File.ReadAllText(play.SaveFile));
        // The new game saves before its first day begins and before ResetTownsfolk; past the intro it is day 1,
        // every townsfolk at the first stage and Willow at her second.
        data.day = 1;
        data.cutsceneLevel[0] = 1;
        for (int k = 1; k < 16; k++) data.townsfolkLevel[k] = 1;
        data.townsfolkLevel[1] = 2;
        data.playerPos = Scenes.Cell(j, i);
        change?.Invoke(data);
        File.WriteAllText(play.SaveFile, JsonUtility.ToJson(data));
        play.Load();
        play.Do("wait 1");
        return play;
    }

    /// <summary>Puts an object of that name in the saved town at grid point (j, i).</summary>
    public static void Put(GameData d, int j, int i, string name)
    {
        var cells = d.mapObjectString.Split('/');
        cells[j + i * 50] = name;
        d.mapObjectString = string.Join("/", cells);
    }

    public void Load()
    {
        Scenes.Slot = Slot;
        Scenes.Load("Game");
        Runner.Frames(1);
    }

    /// <summary>Save and Quit, then the start again on the same slot, as a player would come back to the game.</summary>
    public Play QuitAndLoad()
    {
        Do("click QuitGame");
        Runner = new Runner(Output);
        Load();
        return Do("wait 1");
    }

    /// <summary>Runs the start's commands, one a string.</summary>
    public Play Do(params string[] commands)
    {
        foreach (string c in commands) Runner.Execute(c);
        return this;
    }

    /// <summary>Steps the player one tile in each direction given (Down, Left, Up, Right).</summary>
    public Play Walk(params string[] dirs)
    {
        foreach (string d in dirs) Do("hold " + d + "Arrow 1", "wait 0.3");
        return this;
    }

    public GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    public string Screen => Output.ToString();
}
