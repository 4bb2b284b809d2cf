using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Blueprints and tools: the unlock popup, and the build item ids of the build panel's pages.</summary>
public class BuildingTests
{
    [Theory]
    [InlineData(360, 0, 1, "Novice Gloves")]
    [InlineData(367, 2, 2, "Expert Axe")]
    [InlineData(374, 4, 3, "Master Fishing Pole")]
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
    [InlineData(false, 2, 0, 1, "Tilled Soil")]
    [InlineData(false, 3, 0, 2, "Melon Tree")]
    [InlineData(false, 3, 1, 0, "Carrot")]
    [InlineData(false, 4, 0, 1, "Willow's House")]
    [InlineData(false, 4, 1, 4, "Marketplace")]
    [InlineData(false, 4, 2, 7, "Bulletin")]
    [InlineData(true, 2, 0, 1, "Red Horizon")]
    [InlineData(true, 2, 2, 1, "Blue Carpet")]
    [InlineData(true, 3, 0, 0, "Plain Bed")]
    [InlineData(true, 3, 1, 1, "Tea Table")]
    [InlineData(true, 3, 2, 0, "Blue Chair")]
    [InlineData(true, 3, 3, 1, "Foldy Lamp")]
    [InlineData(true, 4, 0, 2, "Fish Tank")]
    [InlineData(true, 4, 2, 0, "Mermaid Lily")]
    [InlineData(true, 4, 3, 2, "Dirboros Flag")]
    public void BuildItemIdOfAnOptionNamesThatPagesItem(bool indoor, int action, int page, int option, string name)
    {
        var game = new GameObject("game").AddComponent<GameScript>();
        game.isIndoor = indoor;
        game.curAction = action;
        game.curBuildPage = page;
        MethodInfo Method(string m, int n) => typeof(GameScript).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
            .First(x => x.Name == m && x.GetParameters().Length == n);
        int id = (int)Method("GetBuildItemID", 1).Invoke(game, new object[] { option });
        Assert.Equal(name, Method("GetBuildItemName", 1).Invoke(game, new object[] { id }));
        // The page given outright, as CanBuildAnything asks of each tab.
        game.curBuildPage = 9;
        Assert.Equal(id, Method("GetBuildItemID", 2).Invoke(game, new object[] { option, page }));
    }
}
