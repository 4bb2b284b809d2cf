/*
 * Each test drives the game through Play, gathering in the town one way at a time, and checks the
 * inventory, the on-screen log, the day's fatigue (dayEXP) and that Engine.Errors stayed empty. A
 * test loads a save with the player on a grid point, usually gives the needed tool by setting its
 * toolLevel entry, and places extra objects with Play.Put, whose map cell index is j + i * 50. The
 * player then walks to face a target, presses Return and waits for the action to finish. Pickups
 * lists the thrown items lying in the scene, and AssertGathered checks the usual result of a
 * single gather.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Gathering in the town: fishing, bugs, wood, ore, trees and webs, crops, weeds, meteorites, chests,
/// tools, and sitting down.</summary>
public class GatheringTests
{
    /// <summary>
    /// Unlike Play.Find this keeps inactive objects, and as an expression-bodied property it is
    /// queried afresh on each access, so it reflects the scene after every step.
    /// </summary>
    static GameObject[] Pickups => Engine.Objects.Where(g => g.GetComponent<PickupScript>() != null).ToArray();

    /// <summary>One item came in, as the pickup notification shows, with its hobby EXP and its share of the day's
    /// fatigue.</summary>
    static void AssertGathered(Play play, int item, string name, string exp, int dayEXP)
    {
        // Exactly 1 requires the item to start at zero, as it does in the loaded save.
        Assert.Equal(1, play.Game.inventory[item]);
        // The notification is matched anywhere in the whole screen log, so it may have been shown
        // at any point during the run.
        Assert.Contains("txtPickupNotification0: +1 " + name, play.Screen);
        Assert.Contains("txtEXP: " + exp, play.Screen);
        // dayEXP is the day's running total, so on a fresh day the value passed is the fatigue
        // this one action adds.
        Assert.Equal(dayEXP, play.Game.dayEXP);
    }

    [Fact]
    public void FishingCastsAFishSwimsToTheBobberAndBitesAndReelingInCatchesIt()
    {
        // toolLevel[4] is the fishing rod, as TakingAToolGivesThatTool shows; half a second after
        // the cast a fish has reached the bobber and canCatchFish is set, so the reel-in must come
        // in that window.
        var play = Play.Saved(41, 10, d => d.toolLevel[4] = 1);
        play.Walk("Down").Do("press Return", "wait 0.5");
        Assert.True(play.Game.fishing);
        Assert.True(play.Game.canCatchFish);
        Assert.Equal(play.Game.bobber.transform.position, play.Find("Fish").transform.position);

        play.Do("press Return", "wait 1");
        // The catch is random, so the test reads which of the two ids arrived and expects the
        // matching name: 80 is a Minnow, 81 a Trout.
        int fish = play.Game.inventory[80] == 1 ? 80 : 81;
        AssertGathered(play, fish, fish == 80 ? "Minnow" : "Trout", "+6 Fishing EXP", 4);
        Assert.Null(play.Find("Fish"));
        Assert.False(play.Game.fishing);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ReelingInAfterTheBiteCatchesNothing()
    {
        var play = Play.Saved(41, 10, d => d.toolLevel[4] = 1);
        // Waiting 2 seconds lets the bite pass before Escape; the fish stays in the scene and the
        // bobber is hidden, yet nothing is caught.
        play.Walk("Down").Do("press Return", "wait 2", "press Escape", "wait 1");
        Assert.False(play.Game.fishing);
        Assert.False(play.Game.canCatchFish);
        Assert.Equal(0, play.Game.inventory[80] + play.Game.inventory[81]);
        Assert.NotNull(play.Find("Fish"));
        Assert.False(play.Game.bobber.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AFishIsAMinnowEightTimesInTen()
    {
        var play = Play.Saved(41, 10);
        // GetFishDrop is non-public, so it is reached by reflection and called directly on the
        // live GameScript, skipping the casting flow.
        var drop = typeof(GameScript).GetMethod("GetFishDrop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        var drops = Enumerable.Range(0, 2000).Select(_ => (int)drop.Invoke(play.Game, null)).ToList();
        Assert.All(drops, id => Assert.Contains(id, new[] { 80, 81 }));
        // At eight in ten, 2000 draws give about 1600 minnows; the range 1500 to 1700 allows 75%
        // to 85%.
        Assert.InRange(drops.Count(id => id == 80), 1500, 1700);
    }

    [Fact]
    public void CatchingABugGivesAFlutterflyOrAShellBeetle()
    {
        // toolLevel[3] is the bug net; the loop gives up after 12 steps so a bug that keeps
        // hopping cannot hang the test.
        var play = Play.Saved(39, 16, d => d.toolLevel[3] = 1);
        // 1 time in 3 the bug hops a tile instead: the player steps after it and swings again.
        for (int k = 0; k < 12 && play.Find("Bug") != null; k++)
        {
            // Tiles are 0.1 units apart, so scaling by 10 and rounding turns the offset into whole
            // tiles: an offset of (0.2, -0.1) gives dx 2, dy -1, and the player steps Right, along
            // the larger axis.
            Vector3 d = (play.Find("Bug").transform.position - play.Player.transform.position) * 10;
            int dx = (int)System.Math.Round(d.x), dy = (int)System.Math.Round(d.y);
            play.Walk(Math.Abs(dx) >= Math.Abs(dy) ? (dx > 0 ? "Right" : "Left") : (dy > 0 ? "Up" : "Down"));
            // The distance is the one measured before the step: when the bug was already adjacent,
            // the Walk toward its occupied tile only turns the player to face it, and then the
            // swing is made.
            if (Math.Abs(dx) + Math.Abs(dy) == 1) play.Do("press Return", "wait 0.6");
        }
        Assert.Null(play.Find("Bug"));
        Assert.Equal(1, play.Game.inventory[90] + play.Game.inventory[91]);
        Assert.Contains("txtEXP: +3 Bug Catching EXP", play.Screen);
        Assert.Equal(3, play.Game.dayEXP);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ChoppingALogGivesWood()
    {
        // toolLevel[2] is the axe; the Log lies one tile below the start point.
        var play = Play.Saved(14, 11, d => d.toolLevel[2] = 1);
        play.Walk("Down").Do("press Return", "wait 1");
        AssertGathered(play, 20, "Wood", "+3 Gathering EXP", 2);
        Assert.Null(play.Find("Log"));
        // interacting is the flag that holds the player still in the weed test below; it must be
        // false again once the chop ends.
        Assert.False(play.Game.interacting);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MiningOreThrowsThreePickupsOntoFreeTilesThenNoMore()
    {
        // toolLevel[1] is the pickaxe; the player at (9, 39) stands below the ore at (9, 40), so
        // Walk Up only turns to face it.
        var play = Play.Saved(9, 39, d => d.toolLevel[1] = 1);
        var ore = play.Find("Ore").transform.position;
        play.Walk("Up");
        // Four swings against three pickups: the fourth must throw nothing more, which the count
        // of 3 below checks.
        for (int k = 0; k < 4; k++) play.Do("press Return", "wait 1");

        var at = Pickups.Select(g => g.transform.position).ToList();
        Assert.Equal(3, at.Count);
        // Scaling positions to tenths and rounding gives tile coordinates; three distinct pairs
        // mean no two pickups share a tile.
        Assert.Equal(3, at.Select(p => ((int)System.Math.Round(p.x * 10), (int)System.Math.Round(p.y * 10))).Distinct().Count());
        // Each pickup lies exactly one tile (0.1 units) from the ore, compared in 2D so the z
        // depth is ignored.
        Assert.All(at, p => Assert.Equal(0.1f, ((Vector2)p - (Vector2)ore).magnitude, 3));
        // None lands on the player's row, so the tile below the ore, where the player stands, is
        // not used.
        Assert.All(at, p => Assert.NotEqual(Scenes.Cell(9, 39).y, p.y, 3));
        // Pickups are named by item id, here 41, the id the Iron Ore notification below ties to
        // that item.
        Assert.All(Pickups, g => Assert.Equal("41", g.name));
        Assert.All(Pickups, g => Assert.True(g.GetComponent<Rigidbody2D>().simulated));

        // Left, above and right of the ore: the player steps onto each in turn.
        play.Walk("Left", "Up", "Up", "Right", "Right", "Down");
        Assert.Empty(Pickups);
        Assert.Equal(3, play.Game.inventory[41]);
        Assert.Contains("txtPickupNotification0: +1 Iron Ore", play.Screen);
        // The notification stacks: the line shows +1 after the first pickup and later +3 after all
        // three.
        Assert.Contains("txtPickupNotification0: +3 Iron Ore", play.Screen);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OrePickupsSkipBlockedTiles()
    {
        // Rocks left, above and right of the ore; the player stands below it.
        var play = Play.Saved(9, 39, d => { d.toolLevel[1] = 1; Play.Put(d, 8, 40, "Rock"); Play.Put(d, 9, 41, "Rock"); Play.Put(d, 10, 40, "Rock"); });
        play.Walk("Up");
        for (int k = 0; k < 3; k++) play.Do("press Return", "wait 1");

        // Rocks are found by name so that their placed positions, not grid arithmetic, are
        // compared with the pickups.
        var rocks = Engine.Objects.Where(g => g.name == "Rock").Select(g => (Vector2)g.transform.position).ToList();
        var at = Pickups.Select(g => (Vector2)g.transform.position).ToList();
        Assert.Equal(3, rocks.Count);
        Assert.Equal(3, at.Count);
        // With the tiles left, above and right of the ore blocked, no pickup may lie within 0.01
        // units of a rock, yet the three still land on distinct tiles.
        Assert.All(at, p => Assert.DoesNotContain(rocks, r => (r - p).magnitude < 0.01f));
        Assert.Equal(3, at.Select(p => ((int)System.Math.Round(p.x * 10), (int)System.Math.Round(p.y * 10))).Distinct().Count());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ShakingAWebGivesWoodAndAFruitTreeDropsAFruitToPickUp()
    {
        // toolLevel[0] is the gloves; the web at (10, 17) is reached by stepping Right to (10, 16)
        // and turning Up.
        var play = Play.Saved(9, 16, d => { d.toolLevel[0] = 1; Play.Put(d, 10, 17, "Web"); });
        play.Walk("Right", "Up");
        // adjacentObj indexed by facingDir is the object the player now faces, confirming that
        // Walk left the web in front.
        Assert.Equal("Web", GameScript.adjacentObj[GameScript.facingDir].name);
        play.Do("press Return", "wait 1");
        Assert.Equal(1, play.Game.inventory[20]);
        Assert.Null(play.Find("Web"));

        // Back to (9, 16), and turning Down faces the Slimeapple Tree below.
        play.Walk("Left", "Down").Do("press Return", "wait 1");
        Assert.Equal("60", Pickups.Single().name);
        Assert.NotNull(play.Find("Slimeapple Tree"));
        // The fruit lands left, right or below the tree (the player stands above it): step onto it.
        float dx = Pickups.Single().transform.position.x - play.Find("Slimeapple Tree").transform.position.x;
        // dx beyond half a tile (0.05) picks a side: dx -0.1 means the fruit is left of the tree,
        // so Left to (8, 16) then Down onto (8, 15); near 0 it is below the tree, reached around
        // the side via (8, 16), (8, 15), (8, 14), then Right to (9, 14).
        play.Walk(dx < -0.05f ? new[] { "Left", "Down" } : dx > 0.05f ? new[] { "Right", "Down" } : new[] { "Left", "Down", "Down", "Right" });
        Assert.Empty(Pickups);
        Assert.Equal(1, play.Game.inventory[60]);
        Assert.Contains("txtPickupNotification0: +1 Slimeapple", play.Screen);
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData(9, 39, "Up", 1)]     // ore: pickaxe
    [InlineData(14, 11, "Down", 2)]  // log: axe
    [InlineData(39, 16, "Down", 3)]  // bug: bug net
    [InlineData(9, 16, "Down", 0)]   // fruit tree: gloves
    public void WithoutItsToolNothingIsGathered(int j, int i, string dir, int tool)
    {
        // Every tool is set to level 1 and only the one under test to 0, so the refusal can come
        // only from that missing tool.
        var play = Play.Saved(j, i, d => { d.toolLevel = new[] { 1, 1, 1, 1, 1 }; d.toolLevel[tool] = 0; });
        play.Walk(dir).Do("press Return", "wait 3");
        Assert.Contains("txtDialogueText: I don't have the right tool for this yet!", play.Screen);
        Assert.Empty(Pickups);
        // Wood and bugs would arrive straight into the inventory, while ore and fruit would show
        // up as pickups, covered by the empty Pickups check.
        Assert.Equal(0, play.Game.inventory[20] + play.Game.inventory[90] + play.Game.inventory[91]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HarvestingARipeCropGivesItAndReplantsIt()
    {
        // Map cells are numbered j + i * 50, as in Play.Put: grid point (6, 30) gives 6 + 1500 =
        // 1506.
        int cell = 6 + 30 * 50;
        // bloomLevel 2 is ripe; the player at (6, 29) is below the carrot and turns Up to it.
        var play = Play.Saved(6, 29, d => { d.toolLevel[0] = 1; d.bloomLevel[cell] = 2; Play.Put(d, 6, 30, "Carrot"); });
        play.Walk("Up").Do("press Return", "wait 1");
        AssertGathered(play, 70, "Carrot", "+4 Farming EXP", 1);
        // Replanting resets the cell's growth to 0 while the Carrot object stays in place.
        Assert.Equal(0, GameScript.bloomLevel[cell]);
        Assert.NotNull(play.Find("Carrot"));
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData(2, 31)] // ripe, a rock above
    [InlineData(2, 29)] // ripe, a rock below
    [InlineData(1, 0)]  // still growing
    public void ACropPaysOutOnlyRipeWithFreeTilesAboveAndBelow(int bloom, int rockRow)
    {
        int cell = 6 + 30 * 50;
        // rockRow 31 or 29 puts a rock above or below the carrot at (6, 30), and 0 places none, so
        // in that case the unripe bloom level 1 is the only reason to refuse; the player at (5,
        // 30) turns Right to face the carrot.
        var play = Play.Saved(5, 30, d => { d.toolLevel[0] = 1; d.bloomLevel[cell] = bloom; Play.Put(d, 6, 30, "Carrot"); if (rockRow > 0) Play.Put(d, 6, rockRow, "Rock"); });
        play.Walk("Right").Do("press Return", "wait 1");
        Assert.Equal("Carrot", GameScript.adjacentObj[GameScript.facingDir].name);
        Assert.Equal(0, play.Game.inventory[70]);
        // A refused harvest leaves the growth stage as loaded.
        Assert.Equal(bloom, GameScript.bloomLevel[cell]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PullingWeedsAndPickingUpAMeteorite()
    {
        // No toolLevel is set here: pulling weeds and taking the meteorite work without one.
        var play = Play.Saved(6, 29, d => { Play.Put(d, 6, 30, "Weeds 0"); Play.Put(d, 7, 29, "Meteorite"); });
        play.Walk("Up").Do("press Return", "wait 1");
        Assert.Equal(1, play.Game.inventory[100]);
        Assert.Null(play.Find("Weeds 0"));
        Assert.Equal(3, play.Game.dayEXP);

        // Right from (6, 29) turns to the meteorite at (7, 29).
        play.Walk("Right").Do("press Return", "wait 1");
        Assert.Equal(1, play.Game.inventory[101]);
        Assert.Null(play.Find("Meteorite"));
        Assert.Contains("txtEXP: +10 Gathering EXP", play.Screen);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PullingAWeedIntoSleepKeepsThePlayerStillUntilTheDayEnds()
    {
        // Loading at 97 fatigue brings the night.
        var play = Play.Saved(6, 29, d => { Play.Put(d, 6, 30, "Weeds 0"); d.dayEXP = 97; });
        // The weed's 3 fatigue lifts dayEXP from 97 to 100; 0.6 seconds in, interacting still
        // holds the player.
        play.Walk("Up").Do("press Return", "wait 0.6");
        Assert.Equal(100, play.Game.dayEXP);
        Assert.True(play.Game.interacting);
        // One more second brings the end-of-day menu while the player has stayed put.
        play.Do("wait 1");
        Assert.True(play.Game.menuEndOfDay.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheStartingChestsHoldPlanksAndBricksAndAreEmptiedOnClosing()
    {
        // Down from (34, 36) faces the chest at (34, 35); the loaded save has a second chest at
        // (36, 35).
        var play = Play.Saved(34, 36);
        play.Walk("Down").Do("press Return", "wait 1");
        Assert.Equal(80, play.Game.inventory[30]);
        Assert.Contains("txtPickupNotification0: +80 Wood Planks", play.Screen);
        // openingChest stays set until a second Return closes the chest.
        Assert.True(play.Game.openingChest);

        play.Do("press Return", "wait 1");
        Assert.False(play.Game.openingChest);
        Assert.False(play.Game.interacting);
        // The reward id for cell 34 + 35 * 50 = 1784 is zeroed once the chest closes.
        Assert.Equal(0, play.Game.chestRewardID[34 + 35 * 50]);
        // Only the other chest is left, so the opened one has been removed.
        Assert.Single(Engine.Objects, g => g.name == "Chest");

        // Right twice to (36, 36), and Down faces the second chest, which is opened and closed in
        // one go.
        play.Walk("Right", "Right", "Down").Do("press Return", "wait 1", "press Return", "wait 1");
        Assert.Equal(80, play.Game.inventory[50]);
        Assert.Equal(0, play.Game.chestRewardID[36 + 35 * 50]);
        Assert.Null(play.Find("Chest"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AChestOnTheBottomRowGivesItsOwnReward()
    {
        // On row 0 the cell index is 1 + 0 * 50 = 1, so the reward id and quantity are written at
        // index 1; the chest pays 5 of item 20, Wood.
        var play = Play.Saved(1, 1, d => { Play.Put(d, 1, 0, "Chest"); d.chestRewardID[1] = 20; d.chestRewardQ[1] = 5; });
        play.Walk("Down").Do("press Return", "wait 1");
        Assert.Equal(5, play.Game.inventory[20]);
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    // The pickaxe's branch is taken in the General Shop below.
    [InlineData("Glove 1", 0)]
    [InlineData("Axe 1", 2)]
    [InlineData("Fishing Rod 1", 4)]
    public void TakingAToolGivesThatTool(string tool, int kind)
    {
        // The tool sits at (6, 26), directly below the player at (6, 27).
        var play = Play.Saved(6, 27, d => Play.Put(d, 6, 26, tool));
        play.Walk("Down").Do("press Return", "wait 0.5");
        // The loaded save holds no tools, so only the entry for kind becomes 1: Axe 1 gives { 0,
        // 0, 1, 0, 0 }.
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }.Select((_, k) => k == kind ? 1 : 0), play.Game.toolLevel);
        Assert.Null(play.Find(tool));
        Assert.True(play.Game.menuUnlock.activeSelf);

        // Return dismisses the unlock menu and releases interacting.
        play.Do("press Return", "wait 0.5");
        Assert.False(play.Game.menuUnlock.activeSelf);
        Assert.False(play.Game.interacting);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheGeneralShopStocksTheFirstToolsAndTakingOneClearsItsSlot()
    {
        // curHouse 25 and a raw playerPos in world units replace the grid point that Saved wrote,
        // placing the player by world coordinates in front of the shop stock.
        var play = Play.Saved(4, 30, d =>
        {
            Play.Put(d, 4, 30, "General Shop");
            // Three stocked slots, and the last three empty (0).
            d.generalShopItemID = new[] { 360, 363, 366, 0, 0, 0 };
            d.curHouse = 25;
            d.playerPos = new Vector2(135.3f, 0.3f);
        });
        Assert.Equal(new Vector3(135.1f, 0.5f, 0.0005f), play.Find("Glove 1").transform.position);
        Assert.NotNull(play.Find("Axe 1"));

        // Two steps Up bring the player in front of the middle item, Pickaxe 1.
        play.Walk("Up", "Up").Do("press Return", "wait 0.5");
        Assert.Null(play.Find("Pickaxe 1"));
        Assert.Equal(1, play.Game.toolLevel[1]);
        // Only the taken slot is zeroed; the other slots keep their ids and order.
        Assert.Equal(new[] { 360, 0, 366, 0, 0, 0 }, play.Game.generalShopItemID);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SittingOnABenchFromTheSideAndStandingUpWithCancel()
    {
        var play = Play.Saved(12, 27, d => Play.Put(d, 12, 26, "Bench"));
        // Facing down at a bench does nothing.
        play.Walk("Down").Do("press Return", "wait 0.5");
        Assert.False(play.Game.sitting);

        // Right to (13, 27), Down to (13, 26), then Left faces the bench from its side.
        play.Walk("Right", "Down", "Left").Do("press Return", "wait 0.5");
        Assert.True(play.Game.sitting);
        // Sitting moves the player onto the seat, as the reported position shows.
        Assert.Contains("Player at (-1.2, 0.1)", play.Screen);

        play.Do("press Escape", "wait 0.5");
        Assert.False(play.Game.sitting);
        Assert.False(play.Game.interacting);
        // Standing up returns the player to the tile sat from, (13, 26), and Escape is taken as
        // standing up rather than opening the main menu.
        Assert.Equal(Scenes.Cell(13, 26).x, play.Player.transform.position.x, 3);
        Assert.False(play.Game.menuMain.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SittingOnAChairAndStandingUp()
    {
        // The chair at (15, 26) is left of the player at (16, 26), so it is faced from its side
        // straight away.
        var play = Play.Saved(16, 26, d => Play.Put(d, 15, 26, "Wooden Chair"));
        play.Walk("Left").Do("press Return", "wait 0.5");
        Assert.True(play.Game.sitting);
        Assert.Contains("Player at (-0.9, 0.1)", play.Screen);

        play.Do("press Escape", "wait 0.5");
        Assert.False(play.Game.sitting);
        // Standing up puts the player back on the starting tile.
        Assert.Equal(Scenes.Cell(16, 26).x, play.Player.transform.position.x, 3);
        Assert.Empty(Engine.Errors);
    }
}
