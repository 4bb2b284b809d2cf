/*
 * Drives the game through scripted input to check build mode and the buildings it places. Each
 * test starts from Play.Saved, a saved game with the player on a grid cell and with changes made
 * to its GameData. It sends clicks, key presses and waits through Play.Do, Walk and the Runner. It
 * then reads the result from GameScript fields, the static GameScript arrays, the tilemaps and the
 * text log in play.Screen. Edit, Drag, Sleep and Has are the shared steps, and every test ends by
 * asserting that Engine.Errors is empty, so any error recorded along the way fails it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

/// <summary>Build mode: terrain, paths and fences, placing, moving and destroying; the buildings' own menus.</summary>
public class BuildTests
{
    // Opens edit mode and clicks an action; Submit's release (as after a button press) arms the cursor.
    static Play Edit(Play play, int a) => play.Do("click EditMode", "wait 0.5", "click SelectAction " + a, "press Return");

    // Holds Submit while the cursor walks n tiles.
    static void Drag(Play play, KeyCode dir, int n)
    {
        // Each step is one frame with Return and the direction both down, which moves the cursor
        // one tile, then 12 frames with Return alone. Return is never let go, so the action goes
        // on applying to each tile the cursor reaches. Counting the starting tile, n steps cover n
        // + 1 tiles: Drag(play, RightArrow, 2) from (4, 28) tills (4, 28), (5, 28) and (6, 28).
        for (int k = 0; k < n; k++)
        {
            play.Runner.Frames(1, KeyCode.Return, dir);
            play.Runner.Frames(12, KeyCode.Return);
        }
        // A short wait after the last step lets the final tile settle before the caller asserts.
        play.Do("wait 0.1");
    }

    // Ends the day on the debug key and starts the next.
    static void Sleep(Play play)
    {
        // debugMode is static, so it outlives the test. The finally puts it back even when a step
        // throws; otherwise later tests, such as DebugKeysRaiseToolsAndAddAnItemOnlyInDebugMode,
        // would find the debug keys live.
        try
        {
            GameScript.debugMode = true;
            // The debug key ends the day, EndOfDayNext leaves the summary, and the 4 s wait lets
            // the new day come in before the caller asserts.
            play.Do("press Alpha0", "wait 1", "click EndOfDayNext", "wait 4");
        }
        finally
        {
            GameScript.debugMode = false;
        }
    }

    /// <summary>
    /// Looks up the tilemap cell holding a point 0.05 below the world position of grid cell (j, i).
    /// One grid coordinate can then check any layer: elevation, water, soil, flooring or fence.
    /// </summary>
    static bool Has(Tilemap map, int j, int i) => map.HasTile(map.WorldToCell(Scenes.Cell(j, i) - new Vector3(0, 0.05f, 0)));

    [Fact]
    public void EditModeHidesThePlayerAndLeavingItPutsTheCursorOnAFreeTile()
    {
        // The player starts on cell (14, 12), and action 0 of the edit menu is armed.
        var play = Edit(Play.Saved(14, 12), 0);
        Assert.Contains("shown: menuEditMode, panelOutdoorButtons", play.Screen);
        Assert.Contains("hidden: Dalton, Willow", play.Screen);
        // The player's sprite is switched off for as long as edit mode lasts.
        Assert.False(play.Game.skinSpriteObj.enabled);

        // The cursor goes where the player can't: onto the Log.
        play.Walk("Down", "Down").Do("press Escape", "wait 0.3", "press Escape", "wait 0.6");
        // The first Escape leaves the action and the second leaves edit mode, so the player is
        // back in view.
        Assert.Contains("Player at (-1.1, -1.6)\nshown: Dalton, Willow\nhidden: menuEditMode", play.Screen);
        Assert.True(play.Game.skinSpriteObj.enabled);
        // The mask must hold bits 9, 10, 11, 14, 17, 21 and 22 and no others: 512 + 1024 + 2048 +
        // 16384 + 131072 + 2097152 + 4194304 = 6442496.
        Assert.Equal((1 << 9) + (1 << 10) + (1 << 11) + (1 << 14) + (1 << 17) + (1 << 21) + (1 << 22), (int)play.Game.mask);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ElevateCostsEarthAndLowerGivesItBackThenDigsWater()
    {
        // One earth sits in inventory[0], and action 0 raises: one hold lifts (4, 28) to level 1
        // and spends it.
        var play = Edit(Play.Saved(4, 28, d => d.inventory[0] = 1), 0);
        var g = play.Game;
        play.Do("hold Return 3");
        Assert.True(Has(g.tilemapElevationHeight1, 4, 28));
        Assert.Equal(0, g.inventory[0]);
        // The cost text shows held over needed, here 0/1.
        Assert.Contains("txtbuildCost0: 0/1", play.Screen);

        // Nothing left to pay with: the next tile stays as it is.
        play.Walk("Right").Do("hold Return 3");
        Assert.False(Has(g.tilemapElevationHeight1, 5, 28));

        // Action 1 lowers. Back on (4, 28), the first hold takes the tile from level 1 to 0 and
        // refunds the earth. A second hold on the flat tile digs water and pays out one more
        // earth, taking inventory[0] from 1 to 2.
        play.Do("press Escape", "click SelectAction 1", "press Return").Walk("Left").Do("hold Return 3");
        Assert.False(Has(g.tilemapElevationHeight1, 4, 28));
        Assert.Equal(1, g.inventory[0]);
        play.Do("hold Return 3");
        Assert.True(Has(g.tilemapWater, 4, 28));
        Assert.Equal(2, g.inventory[0]);

        // Raised twice and lowered once, a tile is back at level 1; raised again, it is at level 2 for one earth.
        play.Walk("Right");
        // (5, 28) is still flat, so the 2 earth pay for two raises, which take it to level 2 and
        // leave 0.
        play.Do("press Escape", "click SelectAction 0", "press Return", "hold Return 3", "wait 0.5", "hold Return 3");
        Assert.True(Has(g.tilemapElevationHeight2, 5, 28));
        Assert.Equal(0, g.inventory[0]);
        play.Do("press Escape", "click SelectAction 1", "press Return", "hold Return 3");
        Assert.False(Has(g.tilemapElevationHeight2, 5, 28));
        Assert.True(Has(g.tilemapElevationHeight1, 5, 28));
        Assert.Equal(1, g.inventory[0]);
        // The earth refunded by the lower pays for this raise, taking the count from 1 back to 0.
        play.Do("press Escape", "click SelectAction 0", "press Return", "hold Return 3");
        Assert.True(Has(g.tilemapElevationHeight2, 5, 28));
        Assert.Equal(0, g.inventory[0]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DraggedSoilAndPathAndFenceAreChargedAndLoweringRefundsThem()
    {
        // discoverLevel[1] unlocks option 1 of the Ground page while option 2 stays hidden.
        // inventory[2] = 3 pays for three soil tiles at one each, inventory[1] = 2 pays for paths,
        // and inventory[20] = 1 pays for a single fence.
        var play = Play.Saved(4, 28, d => { d.discoverLevel[1] = 1; d.inventory[1] = 2; d.inventory[2] = 3; d.inventory[20] = 1; });
        var g = play.Game;
        Edit(play, 2);
        Assert.Contains("txtBuildPage: Ground", play.Screen);
        Assert.Contains("shown: menuBuildOptions", play.Screen);
        Assert.True(g.bBuildOption[1].activeSelf);
        Assert.False(g.bBuildOption[2].activeSelf);

        play.Do("click SelectBuildOption 1", "press Return");
        Drag(play, KeyCode.RightArrow, 2);
        Assert.True(Has(g.tilemapTilledSoil, 4, 28) && Has(g.tilemapTilledSoil, 5, 28) && Has(g.tilemapTilledSoil, 6, 28));
        // Three tiles at one each use up all 3.
        Assert.Equal(0, g.inventory[2]);

        // A dirt path over soil gives the soil back.
        play.Do("press Escape", "click SelectBuildOption 0", "press Return", "hold Return 2");
        Assert.True(Has(g.tilemapFlooring, 6, 28));
        Assert.False(Has(g.tilemapTilledSoil, 6, 28));
        // The path costs one from inventory[1] (2 → 1), and the soil under it is refunded to
        // inventory[2] (0 → 1).
        Assert.Equal(1, g.inventory[1]);
        Assert.Equal(1, g.inventory[2]);

        // Fences: Structures, Misc. page, option 0.
        play.Do("press Escape", "press Escape", "press Escape", "click SelectAction 4", "click HoverTopBuildButton 2", "click SelectBuildOption 0", "press Return");
        // The fence goes on (6, 29), the cell above the path.
        play.Walk("Up").Do("hold Return 2");
        Assert.True(Has(g.tilemapFence, 6, 29));
        Assert.Equal(0, g.inventory[20]);

        // Action 1 on the fence tile removes the fence and refunds it.
        play.Do("press Escape", "press Escape", "press Escape", "click SelectAction 1", "press Return", "hold Return 2");
        Assert.False(Has(g.tilemapFence, 6, 29));
        Assert.Equal(1, g.inventory[20]);
        // On (6, 28), lowering removes the path first and brings inventory[1] back to 2.
        play.Walk("Down").Do("hold Return 2");
        Assert.False(Has(g.tilemapFlooring, 6, 28));
        Assert.Equal(2, g.inventory[1]);
        play.Walk("Left");
        // Dragging left from (5, 28) over (4, 28) clears both soil tiles and refunds 2, bringing
        // inventory[2] back to 3; lowering soil takes only the soil and digs no water.
        Drag(play, KeyCode.LeftArrow, 1);
        Assert.False(Has(g.tilemapTilledSoil, 5, 28) || Has(g.tilemapTilledSoil, 4, 28));
        Assert.Equal(3, g.inventory[2]);
        Assert.False(Has(g.tilemapWater, 5, 28) || Has(g.tilemapWater, 4, 28));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CropsGoOnlyOnTilledSoilAndNeedTheirSeedAndRipenInTwoNights()
    {
        // inventory[70] holds one carrot seed, inventory[2] one soil for tilling (4, 28), and
        // discoverLevel[40] unlocks the crop.
        var play = Play.Saved(4, 28, d => { d.discoverLevel[40] = 1; d.inventory[70] = 1; d.inventory[2] = 1; d.toolLevel[0] = 1; });
        var g = play.Game;
        // Ground option 1 tills (4, 28) under the cursor, and the Escapes back out so action 3 can
        // be picked.
        Edit(play, 2).Do("click SelectBuildOption 1", "press Return", "hold Return 2", "press Escape", "press Escape", "press Escape");
        play.Do("click SelectAction 3", "click HoverTopBuildButton 1", "click SelectBuildOption 0", "press Return");
        Assert.Contains("txtBuildPage: Crops", play.Screen);

        // (5, 28) is untilled, so Return there plants nothing and the seed stays.
        play.Walk("Right").Do("press Return");
        Assert.Equal(1, g.inventory[70]);
        play.Walk("Left").Do("press Return");
        Assert.Equal(0, g.inventory[70]);
        // Map arrays are indexed j + i * 50, so (4, 28) is 4 + 1400 = 1404.
        var carrot = g.mapDataObj[4 + 28 * 50];
        Assert.Equal("Carrot", carrot.name);
        Assert.Equal(Scenes.Cell(4, 28), carrot.transform.position);

        // Another carrot follows the cursor, but there is no seed left for it.
        play.Walk("Down", "Down", "Down").Do("press Return");
        Assert.Contains("txtErrorMessage: You don't have enough materials!", play.Screen);

        // It grows a bloom level a night and ripens on the second.
        play.Do("press Escape", "press Escape", "press Escape", "press Escape", "wait 0.6").Walk("Up", "Up");
        Sleep(play);
        // After one night, the bloom level has gone from 0 to 1.
        Assert.Equal(1, GameScript.bloomLevel[4 + 28 * 50]);
        Sleep(play);
        // Return on the ripe crop harvests it: the carrot goes back into inventory[70] and its
        // bloom level resets to 0.
        play.Do("press Return", "wait 1");
        Assert.Contains("txtPickupNotification0: +1 Carrot", play.Screen);
        Assert.Equal(1, g.inventory[70]);
        Assert.Equal(0, GameScript.bloomLevel[4 + 28 * 50]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AHouseBuiltGetsItsInteriorAndDestroyingItRefundsItsCost()
    {
        // discoverLevel[62] = 1 unlocks the house. Ten each of items 30 and 50 is exactly its
        // cost, since both counts end at 0.
        var play = Play.Saved(5, 33, d => { d.discoverLevel[62] = 1; d.inventory[30] = 10; d.inventory[50] = 10; });
        var g = play.Game;
        // Action 4, option 2: the first Return picks the house and the second places it.
        Edit(play, 4).Do("click SelectBuildOption 2", "press Return", "press Return");
        Assert.Equal("Dalton's House", g.townsfolkHouseObj[2].name);
        Assert.Equal(new Vector3(20, 0, 0), g.IndoorParentObj[2].transform.position);
        // Building moves the blueprint's level from 1 to 2 and hides option 2; destroying the
        // house sets it back to 1.
        Assert.Equal(2, GameScript.discoverLevel[62]);
        Assert.Equal(0, g.inventory[30] + g.inventory[50]);
        Assert.True(g.menuBuildOptions.activeSelf);
        Assert.False(g.bBuildOption[2].activeSelf);

        // Destroying a building asks first, through the mini question.
        play.Do("press Escape", "click SelectAction 1", "press Return", "press Return");
        Assert.Contains("txtMiniQuestion: Destroy Dalton's House?", play.Screen);
        play.Do("click YesToMiniQuestion", "wait 0.5");
        // A destroyed Unity object converts to false, so the house and its interior are both gone.
        Assert.False(g.townsfolkHouseObj[2]);
        Assert.False(g.IndoorParentObj[2]);
        Assert.Equal(1, GameScript.discoverLevel[62]);
        // The refund is the full cost, 10 of each item.
        Assert.Equal(10, g.inventory[30]);
        Assert.Equal(10, g.inventory[50]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnUnlockedTabTakesFocusAndAMailboxBuiltLeavesItsList()
    {
        // Five each of items 30 and 50 is the mailbox's whole cost.
        var play = Play.Saved(4, 28, d => { d.discoverLevel[105] = 1; d.inventory[30] = 5; d.inventory[50] = 5; });
        var g = play.Game;
        // Hovering, then selecting, top tab 2 opens the Misc. page.
        Edit(play, 4).Do("click HoverTopBuildButton 2", "click SelectTopBuildButton 2");
        Assert.Contains("txtBuildPage: Misc. Objects", play.Screen);
        // Opening a tab puts focus on one of its options, and tab 0 can no longer be clicked.
        Assert.Contains(g.eventSystem.currentSelectedGameObject, g.bBuildOption);
        Assert.False(g.buildTopObj[0].GetComponent<UnityEngine.UI.Button>().interactable);

        play.Do("click SelectBuildOption 5", "press Return", "press Return");
        Assert.Equal("Mailbox", g.mailboxObj.name);
        Assert.Equal(Scenes.Cell(4, 28), g.mailboxObj.transform.position);
        // Built, the mailbox moves blueprint 105 to level 2 and drops option 5 from the list.
        Assert.Equal(2, GameScript.discoverLevel[105]);
        Assert.False(g.bBuildOption[5].activeSelf);
        Assert.Equal(0, g.inventory[30] + g.inventory[50]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MovingATreeTakesItsBloomLevelAlong()
    {
        // Index 9 + 15 * 50 = 759 holds a tree at bloom level 2, and the player starts two cells
        // above it, on (9, 17).
        var play = Edit(Play.Saved(9, 17, d => d.bloomLevel[9 + 15 * 50] = 2), 0);
        var g = play.Game;
        var tree = g.mapDataObj[9 + 15 * 50];
        // Two Downs bring the cursor onto the tree, and Return lifts it; two Rights and Return set
        // it down on (11, 15).
        play.Walk("Down", "Down").Do("press Return").Walk("Right", "Right").Do("press Return");
        Assert.Equal(Scenes.Cell(11, 15), tree.transform.position);
        Assert.Null(tree.transform.parent);
        // The bloom level moves from 759 to 761, and the old cell drops to 0.
        Assert.Equal(2, GameScript.bloomLevel[11 + 15 * 50]);
        Assert.Equal(0, GameScript.bloomLevel[9 + 15 * 50]);
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData(14, 10, "This object must be harvested with a tool outside of Build Mode!")]
    [InlineData(34, 35, "You must open this outside of Build Mode!")]
    public void ToolObjectsAndChestsCannotBeDestroyed(int j, int i, string error)
    {
        // The player starts one cell above the object, so one Down puts the cursor on it under
        // action 1.
        var play = Play.Saved(j, i + 1);
        Edit(play, 1).Walk("Down").Do("press Return");
        Assert.Contains("txtErrorMessage: " + error, play.Screen);
        // The object is refused with an error and no confirm question, and it stays in the map.
        Assert.False(play.Game.panelMiniQuestion.activeSelf);
        Assert.NotNull(play.Game.mapDataObj[j + i * 50]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void IndoorsWallpaperChangesAndFurnitureCostsAndRefundsABed()
    {
        // Indoors in house 1 with the player at (15.1, 0.3); discoverLevel[200] unlocks the bed
        // and 5 of item 30 pays for it.
        var play = Play.Saved(0, 0, d => { d.playerPos = new Vector2(15.1f, 0.3f); d.curHouse = 1; d.discoverLevel[200] = 1; d.inventory[30] = 5; });
        var g = play.Game;
        // Action 2, option 3 changes the wallpaper at once, with no Return.
        Edit(play, 2).Do("click SelectBuildOption 3");
        Assert.Contains("shown: menuEditMode, panelIndoorButtons", play.Screen);
        Assert.Equal("Indoor/Wallpaper/Wallpaper3", g.IndoorParentObj[1].GetComponent<IndoorScript>().wallpaper.sprite.name);

        play.Do("press Escape", "click SelectAction 3", "click SelectBuildOption 0", "press Return", "press Return");
        var bed = Engine.Objects.Single(o => o.name == "Plain Bed");
        // The bed takes the player's x and y, with z set to 0.0003.
        Assert.Equal(new Vector3(15.1f, 0.3f, 0.0003f), bed.transform.position);
        Assert.Equal(0, g.inventory[30]);

        // Destroying asks first; Yes removes the bed and refunds all 5.
        play.Do("press Escape", "click SelectAction 1", "press Return", "press Return", "click YesToMiniQuestion", "wait 0.5");
        Assert.False(bed);
        Assert.Equal(5, g.inventory[30]);
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData(6, 0, "Flutterfly")]
    [InlineData(5, 1, "Trout")]
    public void DonatingToTheMuseumTakesTheItemAndShowsItOnItsStand(int room, int stand, string name)
    {
        // Rooms 3 to 7 start at item 10 * (room + 3); stand k stands at x 114.6 + 0.1 k.
        int id = 10 * (room + 3) + stand;
        var play = Play.Saved(0, 0, d =>
        {
            // The Museum is placed on the map, and the player is put below stand k with one of
            // that stand's item.
            Play.Put(d, 5, 35, "Museum");
            d.curHouse = 21;
            d.curMuseumRoom = room;
            d.playerPos = new Vector2(114.6f + 0.1f * stand, 6.1f);
            d.inventory[id] = 1;
        });
        var g = play.Game;
        // Up turns to the stand, and Return asks whether to donate.
        play.Walk("Up").Do("press Return");
        Assert.Contains("txtMiniQuestion: \"" + name + "\" goes here. Will you donate 1?", play.Screen);
        play.Do("click YesToMiniQuestion", "wait 0.2");
        Assert.Equal(0, g.inventory[id]);
        Assert.True(g.museumDonatedItem[id]);
        // The stand shows the very sprite instance held in itemSprite for that id.
        Assert.Same(g.itemSprite[id], g.museumRoomSpriteRenderer[stand].sprite);

        // The stand's text names the same item as the question.
        play.Do("press Return", "wait 1");
        Assert.Contains("txtDialogueText: " + name, play.Screen);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheMarketplaceBuiltTakesAnItemOnAStandAndSellsItOvernightForDewdrops()
    {
        var play = Play.Saved(4, 33, d =>
        {
            // Blueprint 84 unlocked, 25 each of items 30 and 50 as its cost, and 3 Wood.
            d.discoverLevel[84] = 1;
            d.inventory[30] = 25;
            d.inventory[50] = 25;
            d.inventory[20] = 3;
        });
        var g = play.Game;
        // Top tab 1, option 4; the first Return picks the Marketplace and the second places it.
        Edit(play, 4).Do("click HoverTopBuildButton 1", "click SelectBuildOption 4", "press Return", "press Return");
        Assert.Equal(2, GameScript.discoverLevel[84]);
        Assert.Equal(Scenes.Cell(4, 33), g.MarketplaceObj.transform.position);
        Assert.Equal(0, g.inventory[30] + g.inventory[50]);

        // Out of build mode and round to the front of stand 0, right of the Marketplace, which is empty.
        play.Do("press Escape", "press Escape", "wait 0.6").Walk("Down", "Right", "Up").Do("press Return");
        // Return at an empty stand opens the inventory in placing mode.
        Assert.True(g.menuInventory.activeSelf && g.verticalArrow.activeSelf && g.placingItemStand);
        play.Do("press Escape");
        Assert.False(g.menuInventory.activeSelf || g.verticalArrow.activeSelf);

        // The Wood, first of the Materials tab, goes on the stand; outside placing mode its button does nothing.
        play.Do("wait 0.5", "press Return", "click HoverTopInventoryButton 1", "click SelectTopInventoryButton 1", "click SelectInventoryButton 0");
        Assert.Equal(20, g.itemStand[0]);
        Assert.True(g.isMyItemInItemStand[0] && g.itemStandSpriteObj[0].activeSelf);
        Assert.Equal(2, g.inventory[20]);
        Assert.False(g.menuInventory.activeSelf || g.verticalArrow.activeSelf || g.placingItemStand || g.interacting);
        play.Do("click SelectInventoryButton 0");
        Assert.Equal(2, g.inventory[20]);

        Sleep(play);
        // The night's sale leaves 9999 in the stand, the same value a new day leaves in a stand.
        Assert.Equal(9999, g.itemStand[0]);
        play.Walk("Up").Do("press Return", "wait 0.5");
        // Collecting gives 10 dew and empties the stand to -1.
        Assert.EndsWith("txtDew: 10\n", play.Screen);
        Assert.Equal(-1, g.itemStand[0]);
        // Spent dewdrops show at once.
        GameScript.actualDew -= 4;
        Camera.main.SendMessage("RefreshDew");
        Assert.Equal("6", g.txtDew.text);

        // The Marketplace and its stands come back with the saved game.
        play.QuitAndLoad();
        // QuitAndLoad replaces play.Game, so the fields are read afresh.
        Assert.True(play.Game.MarketplaceObj.activeSelf);
        Assert.Equal(Scenes.Cell(4, 33), play.Game.MarketplaceObj.transform.position);
        // Split on '/', the saved outdoor map string has no entry other than "0" or empty that
        // begins with a digit.
        Assert.DoesNotContain(MenuScript.gameData[0].mapObjectString.Split('/'), s => s != "0" && s.Length > 0 && char.IsDigit(s[0]));
        play.Walk("Up").Do("press Return");
        Assert.True(play.Game.placingItemStand && play.Game.menuInventory.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheLumberMillSawsTwoWoodIntoAPlankAndIsNoPlaceToBuild()
    {
        // A Lumber Mill at (5, 35) and 4 Wood.
        var play = Play.Saved(6, 33, d => { Play.Put(d, 5, 35, "Lumber Mill"); d.inventory[20] = 4; });
        var g = play.Game;
        play.Walk("Up").Do("press Return", "wait 1");
        Assert.True(g.menuSaw.activeSelf);
        Assert.Contains("txtSawQ0: x4", play.Screen);

        // Each Return saws two Wood into one plank: 4 Wood make 2 planks, and the third Return,
        // with no Wood left, changes nothing.
        play.Do("press Return", "wait 0.5", "press Return", "wait 0.5", "press Return", "wait 0.5");
        Assert.Equal(2, g.inventory[30]);
        Assert.Equal(0, g.inventory[20]);
        // play.Screen keeps every line printed, so both x2 and x0 appear in it.
        Assert.Contains("txtSawQ0: x2", play.Screen);
        Assert.Contains("txtSawQ0: x0", play.Screen);
        Assert.False(g.lumberMillIndoorObj.GetComponent<Lumbermill>().iconObj[0].activeSelf);

        // After the saw menu closes, EditMode does not enter edit mode here and the main menu
        // stays up.
        play.Do("press Escape", "click EditMode", "wait 0.5");
        Assert.False(g.inEditMode);
        Assert.True(g.menuMain.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheBalloonTableOpensTheMapWhichPansToADestination()
    {
        var play = Play.Saved(5, 31, d => Play.Put(d, 4, 33, "Air Balloon Platform"));
        var g = play.Game;
        play.Walk("Up").Do("press Return", "click HoverDestination 2", "wait 1");
        Assert.Contains("shown: menuAirBalloon", play.Screen);
        // Hovering destination 2 pans the map to (-36, -41), checked to one decimal after 1 s.
        Assert.Equal(-36f, g.solemnMap.anchoredPosition.x, 1);
        Assert.Equal(-41f, g.solemnMap.anchoredPosition.y, 1);

        // Escape closes the menu, Return opens it again and the close button shuts it.
        play.Do("press Escape", "wait 0.3", "press Return", "click closeAirBalloonMenu");
        // Split gives one more piece than there are matches, so 2 means the menu was shown twice.
        Assert.Equal(2, play.Screen.Split("shown: menuAirBalloon").Length - 1);
        Assert.False(g.menuAirBalloon.activeSelf || g.interacting);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DebugKeysRaiseToolsAndAddAnItemOnlyInDebugMode()
    {
        var play = Play.Saved(4, 28);
        var g = play.Game;
        // The total of all item counts before any key is pressed.
        int items = g.inventory.Sum();
        play.Do("press T", "press I");
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, g.toolLevel);
        try
        {
            GameScript.debugMode = true;
            play.Do("press T", "press T", "press T", "press T", "press I");
        }
        finally
        {
            GameScript.debugMode = false;
        }
        Assert.Equal(new[] { 3, 3, 3, 3, 3 }, g.toolLevel);
        Assert.Equal(items + 1, g.inventory.Sum());
        Assert.Matches("txtPickupNotification0: \\+1 \\w", play.Screen);
        Assert.Empty(Engine.Errors);
    }
}
