// Runs frames on commands, one a line: `press KEY` (down for one frame), `hold KEY N` (N frames),
// `wait SECONDS`, `click METHOD [ARG]` (what a UI button's OnClick does: a public GameScript method by name).
// After each command it prints what changed on screen: the texts of active TMP_Text objects by name and the
// objects shown or hidden. It follows the scenes the game loads, and stops at Scene0, the title scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Runner
{
    readonly TextWriter output;
    Dictionary<string, string> texts = new Dictionary<string, string>();
    HashSet<string> shown = new HashSet<string>();
    string playerAt;
    /// <summary>True once the game has gone back to the title scene.</summary>
    public bool Stopped { get; private set; }

    public Runner(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>Runs one command line; false once the run has stopped.</summary>
    public bool Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return !Stopped;
        switch (words[0])
        {
            case "press": Frames(1, Input.Parse(words[1])); Frames(1); break;
            case "hold": Frames(int.Parse(words[2]), Input.Parse(words[1])); Frames(1); break;
            case "wait": Frames((int)Math.Ceiling(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime)); break;
            case "click": Click(words[1], words.Length > 2 ? string.Join(" ", words.Skip(2)) : null); Frames(1); break;
            default: output.WriteLine("unknown command: " + line); break;
        }
        Report();
        return !Stopped;
    }

    /// <summary>Runs n frames with the given keys held, following scene loads.</summary>
    public void Frames(int n, params KeyCode[] keys)
    {
        for (int i = 0; i < n && !Stopped; i++)
        {
            Input.SetHeld(keys);
            Engine.Frame();
            string next = SceneManager.requested;
            if (next == null) continue;
            output.WriteLine("Scene loaded: " + (next == "1" ? "game scene (build index 1)" : next));
            if (next == "Scene0") Stopped = true;
            else Scenes.Load(next);
            texts.Clear();
            shown.Clear();
        }
    }

    void Click(string method, string arg)
    {
        var game = Camera.main?.gameObject.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == "GameScript");
        var m = game?.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
        if (game == null || m == null)
        {
            output.WriteLine("nothing to click: " + method);
            return;
        }
        object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        if (m.Invoke(game, args) is System.Collections.IEnumerator routine) game.StartCoroutine(routine);
    }

    /// <summary>Prints the texts that changed and the objects shown or hidden since the last report.</summary>
    public void Report()
    {
        var nowTexts = new Dictionary<string, string>();
        foreach (var t in Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<TMP_Text>()).Where(t => t != null && t.text != ""))
        {
            string visible = t.text.Length > t.maxVisibleCharacters ? t.text.Substring(0, t.maxVisibleCharacters) : t.text;
            nowTexts[t.name] = visible;
        }
        foreach (var kv in nowTexts)
            if (!texts.TryGetValue(kv.Key, out string old) || old != kv.Value) output.WriteLine(kv.Key + ": " + kv.Value);
        texts = nowTexts;

        var player = Engine.Objects.FirstOrDefault(g => g.name == "Player");
        string at = player == null ? null : $"Player at ({player.transform.position.x:0.0}, {player.transform.position.y:0.0})";
        if (at != null && at != playerAt) output.WriteLine(at);
        playerAt = at;

        var nowShown = new HashSet<string>(Engine.Objects.Where(g => g.activeInHierarchy && !g.name.EndsWith("(Clone)")).Select(g => g.name));
        var appeared = nowShown.Except(shown).OrderBy(s => s).ToList();
        var gone = shown.Except(nowShown).OrderBy(s => s).ToList();
        if (shown.Count > 0 && appeared.Count > 0) output.WriteLine("shown: " + string.Join(", ", appeared));
        if (gone.Count > 0) output.WriteLine("hidden: " + string.Join(", ", gone));
        shown = nowShown;
    }
}
