/*
 * A new game is played through the intro and Willow's first talk and then quit. The game scene is
 * then loaded again with a new Runner on the same slot, to check that the day and the player's
 * outdoor position come back from the save.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The start: a new game, its save, and loading it again.</summary>
public class StartTests
{
    [Fact]
    public void NewGamePlaysTheIntroSavesAndLoadsAgainIntoTheSameDay()
    {
        var play = Play.NewGame();
        Assert.True(File.Exists(play.SaveFile));
        Assert.True(play.Game.isIndoor);
        Assert.Equal(15.1f, play.Game.playerTransform.position.x, 3);

        // Out of Willow's house: she comes over and talks.
        play.Walk("Down", "Down", "Down", "Left", "Down").Do("wait 6");
        Assert.Contains("txtDialogueName: Willow", play.Screen);
        Assert.Contains("txtDialogueText: I was so worried about you.", play.Do("press Return", "wait 3").Screen);
        // Up to 40 Returns, stopping once the talk menu closes, so an overlong conversation fails
        // rather than hangs.
        for (int k = 0; k < 40 && play.Game.menuTalk.activeSelf; k++) play.Do("press Return", "wait 3");
        Assert.False(play.Game.menuTalk.activeSelf);
        Assert.Equal(1, GameScript.cutsceneLevel[0]);

        play.Do("click QuitGame");
        Assert.True(play.Runner.Stopped);
        Assert.Contains("Scene loaded: Scene0", play.Screen);

        // A fresh output, so only the reloaded run's text is checked.
        var output = new StringWriter();
        var again = new Runner(output);
        Scenes.Load("Game");
        again.Frames(1);
        again.Execute("wait 1");
        Assert.Contains("txtDaysPlayed: Day 1", output.ToString());
        Assert.Contains("txtDayOfWeek: Monday", output.ToString());
        Assert.False(play.Game.isIndoor);
        Assert.Equal(new Vector3(-0.3f, 0.1f, 0.0001f), play.Game.playerTransform.position);
        Assert.Empty(Engine.Errors);
    }
}
