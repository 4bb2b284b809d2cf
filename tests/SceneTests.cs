/*
 * Each small scene is loaded with a fresh Runner, and its keyed or timed transitions are checked
 * through the Runner's Stopped flag, the output log and the animations the objects recorded as
 * played. The assembly attribute turns off xUnit's parallel runs, since every test class works on
 * the same static engine state. Find also returns inactive objects and throws when the name is
 * absent.
 */
using System.IO;
using System.Linq;
using TextFx;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The small scenes: the controls screen, the demo end and the title card.</summary>
public class SceneTests
{
    /// <summary>
    /// The Runner is created before the scene loads, as in Play.Load, and one frame runs before any
    /// command is sent.
    /// </summary>
    static Runner Start(string scene, StringWriter output)
    {
        var runner = new Runner(output);
        Scenes.Load(scene);
        runner.Frames(1);
        return runner;
    }

    static GameObject Find(string name) => Engine.Objects.First(g => g.name == name);

    [Fact]
    public void ControlsScreenFadesOnceAndLoadsTheTitleSceneASecondAfterReturn()
    {
        var output = new StringWriter();
        var runner = Start("DemoControls", output);
        var fade = Find("fadeObj").GetComponent<Animation>();

        // Two presses, yet played records a single fadeOut: the second Return must not start the
        // fade again.
        runner.Execute("press Return");
        runner.Execute("press Return");
        Assert.Equal(new[] { "fadeOut" }, fade.played);
        Assert.False(runner.Stopped);

        runner.Execute("wait 1");
        Assert.True(runner.Stopped);
        Assert.Contains("Scene loaded: Scene0", output.ToString());
    }

    [Fact]
    public void DemoEndReturnsToTheTitleSceneAfterSevenSeconds()
    {
        var output = new StringWriter();
        var runner = Start("SceneDemoEnd", output);
        // 6.9 and then 0.2 seconds bracket the seven-second mark: 6.9 is too early, 7.1 is past
        // it.
        runner.Execute("wait 6.9");
        Assert.False(runner.Stopped);
        runner.Execute("wait 0.2");
        Assert.True(runner.Stopped);
    }

    [Fact]
    public void TitleCardKeyIHidesTheTitleAndYBringsItBackThenKickstarter()
    {
        var output = new StringWriter();
        var runner = Start("Scene2", output);
        var title = Find("titleObj");

        runner.Execute("press I");
        Assert.False(title.activeSelf);
        Assert.Contains("txt: What should a hero do...", output.ToString());
        Assert.Equal(new[] { 1 }, Find("txt").GetComponent<TextFxTextMeshProUGUI>().AnimationManager.played);

        runner.Execute("press Y");
        runner.Execute("wait 1.1");
        Assert.True(title.activeSelf);
        var kickstarter = Find("kickstarter");
        Assert.False(kickstarter.activeSelf);
        runner.Execute("wait 2");
        Assert.True(kickstarter.activeSelf);
    }
}
