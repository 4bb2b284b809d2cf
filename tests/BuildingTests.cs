using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Blueprints and tools: the unlock popup, and the build item ids of the build panel's pages.</summary>
public class BuildingTests
{
    [Theory]
    // A tool past its first tier (GatheringTests takes first-tier ones), and a blueprint.
    [InlineData(367, 2, 2, "Expert Axe")]
    [InlineData(84, -1, 0, "Marketplace")]
    public void UnlockGivesTheToolsTierOrTheBlueprintAndSubmitAcceptsIt(int id, int tool, int tier, string desc)
    {
        var play = Play.Saved(21, 20);
        // As a conversation's #unlock line sends it.
        Camera.main.SendMessage("Unlock", id);
        play.Do("wait 0.2");
        Assert.True(play.Game.menuUnlock.activeSelf);
        Assert.Contains("txtUnlock: " + desc, play.Screen);
        Assert.Equal(1, GameScript.discoverLevel[id]);
        Assert.Equal(Enumerable.Range(0, 5).Select(k => k == tool ? tier : 0), play.Game.toolLevel);

        // Submit is taken only once the popup has been up 0.4 s.
        play.Do("press Return");
        Assert.True(play.Game.menuUnlock.activeSelf);
        play.Do("wait 0.3", "press Return");
        Assert.False(play.Game.menuUnlock.activeSelf);
        Assert.False(play.Game.interacting);
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    // The blocks no build test picks from: outdoor Trees (action 3, page 0) and indoor Decorative (action 4).
    [InlineData(false, 3, 0, 2, "Melon Tree")]
    [InlineData(true, 4, 3, 2, "Dirboros Flag")]
    public void BuildItemIdOfAnOptionNamesThatPagesItem(bool indoor, int action, int page, int option, string name)
    {
        var game = new GameObject("game").AddComponent<GameScript>();
        game.isIndoor = indoor;
        game.curAction = action;
        // The page given outright, as CanBuildAnything asks of each tab, not the page open.
        object id = typeof(GameScript).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
            .First(m => m.Name == "GetBuildItemID" && m.GetParameters().Length == 2).Invoke(game, new object[] { option, page });
        Assert.Equal(name, typeof(GameScript).GetMethod("GetBuildItemName", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, new[] { id }));
    }
}
