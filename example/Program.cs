// The start: `Start SAVE_FOLDER SLOT [COMMANDS_FILE] [--scene NAME]`. Loads the slot from the save folder
// through MenuScript (a new game where the file is absent), builds the game scene and runs frames on the
// commands read from the file or standard input. --scene starts in another scene instead: Cutscene (the intro),
// DemoControls, SceneDemoEnd or Scene2 (the title card).
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int sceneAt = Array.IndexOf(args, "--scene");
        string scene = sceneAt >= 0 ? args[sceneAt + 1] : "Game";
        string[] rest = sceneAt < 0 ? args : args.Where((a, i) => i != sceneAt && i != sceneAt + 1).ToArray();
        if (rest.Length < 2)
        {
            Console.Error.WriteLine("usage: Start SAVE_FOLDER SLOT [COMMANDS_FILE] [--scene NAME]");
            return 2;
        }
        Application.persistentDataPath = rest[0];
        Directory.CreateDirectory(rest[0]);
        Scenes.Slot = int.Parse(rest[1]);
        TextReader commands = rest.Length > 2 ? new StreamReader(rest[2]) : Console.In;

        var runner = new Runner(Console.Out);
        Scenes.Load(scene);
        runner.Frames(1);
        runner.Report();
        string line;
        while (!runner.Stopped && (line = commands.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            runner.Execute(line);
        }
        return 0;
    }
}
