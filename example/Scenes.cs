// The start's part of the engine: Unity would load a scene and wire its objects from the scene file. Scenes are
// not written, so each scene is built here in code, in its plainest form that runs.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    /// <summary>The save slot the game scene loads (MenuScript's part).</summary>
    public static int Slot;

    /// <summary>Empties the scene and builds the one named: Cutscene, DemoControls, SceneDemoEnd, Scene2, or the
    /// game scene ("1" or "Game").</summary>
    public static void Load(string name)
    {
        Engine.Reset();
        SceneManager.requested = null;
        SceneManager.current = name;
        switch (name)
        {
            case "Cutscene": BuildCutscene(); break;
            case "DemoControls": Build<DemoControls>(name).fadeObj = Fade(); break;
            case "SceneDemoEnd": Build<DemoEnd>(name).fadeObj = Fade(); break;
            case "Scene2": BuildScene2(); break;
            case "1":
            case "Game": BuildGame(); break;
            default: throw new ArgumentException("no such scene: " + name);
        }
    }

    static T Build<T>(string name) where T : MonoBehaviour, new() => new GameObject(name).AddComponent<T>();

    static GameObject Fade()
    {
        var fade = new GameObject("fadeObj");
        fade.AddComponent<Animation>();
        return fade;
    }

    static void BuildCutscene()
    {
        var obj = new GameObject("Cutscene");
        obj.AddComponent<AudioSource>();
        var cutscene = obj.AddComponent<Cutscene>();
        cutscene.fadeAnim = Fade().GetComponent<Animation>();
        cutscene.txtIntro = new GameObject("txtIntro").AddComponent<TextMeshProUGUI>();
    }

    static void BuildScene2()
    {
        var obj = new GameObject("Scene2");
        var script = obj.AddComponent<Scene2Script>();
        script.anim = obj.AddComponent<Animator>();
        script.txtObj = new GameObject("txt");
        script.txtObj.AddComponent<TextFx.TextFxTextMeshProUGUI>();
        script.titleObj = new GameObject("titleObj");
        script.kickstarter = new GameObject("kickstarter");
        script.kickstarter.SetActive(false);
    }
}
