/*
 * Drives a saved game through the main menu and its inventory, journal and options menus, and
 * checks the screen text and the state of the menu objects. Each test builds its game with Game,
 * which loads a day-1 save at (14, 11) and can change the save first. Open presses Cancel and
 * clicks a menu button, and Close presses Cancel again, so every test starts and ends at the main
 * menu. Each test ends by asserting that Engine.Errors stayed empty.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The main menu and the menus it opens: inventory, journal and options.</summary>
public class MenuTests
{
    /// <summary>A game under way on day 1, Willow past the intro; the player stands at grid point (14, 11), just
    /// above the Log.</summary>
    static Play Game(Action<GameData> change = null) => Play.Saved(14, 11, change);

    /// <summary>Opens the main menu and one of its menus by its button.</summary>
    static Play Open(string menu, Action<GameData> change = null)
    {
        // Find returns only objects active in the hierarchy, so NotNull proves the clicked menu is
        // on screen, not just loaded.
        var play = Game(change).Do("press Escape", "click " + menu);
        Assert.NotNull(play.Find("menu" + menu));
        return play;
    }

    /// <summary>Cancel closes that menu, back to the main menu.</summary>
    static void Close(Play play, string menu)
    {
        // One Cancel here must leave only that menu; any panel inside it has to be left first.
        play.Do("press Escape");
        Assert.Null(play.Find("menu" + menu));
        Assert.True(play.Game.menuMain.activeSelf);
    }

    [Fact]
    public void CancelOpensAndClosesTheMainMenuButNotDuringATalk()
    {
        var play = Game().Do("press Escape");
        Assert.True(play.Game.menuMain.activeSelf);
        Assert.True(play.Game.menuOpen);
        // Keyboard navigation in the main menu starts on the Inventory button.
        Assert.Equal(play.Game.bInventory, play.Game.eventSystem.currentSelectedGameObject);
        play.Do("press Escape");
        Assert.False(play.Game.menuMain.activeSelf);
        Assert.False(play.Game.menuOpen);

        // The player's own line is on screen: Cancel leaves the menu shut.
        play.Walk("Down").Do("press Return", "wait 0.3", "press Escape");
        // The talk started by Return below (14, 11) stays up, and the Escape after 0.3 s opens
        // nothing.
        Assert.True(play.Game.menuTalk.activeSelf);
        Assert.False(play.Game.menuMain.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheInventoryShowsTheItemsOfTheTabAndItsFirstItemsDescription()
    {
        // Tabs hold 20 items each, so item 21 is 1 * 20 + 1: tab 1, slot 1, which shows quantity
        // 4.
        var play = Open("Inventory", d => d.inventory[21] = 4);
        // Tab 0 holds items 0 to 19: the 50 each of items 0 and 1 a new game gives.
        Assert.True(play.Game.inventorySlotObj[0].activeSelf && play.Game.inventorySlotObj[1].activeSelf);
        Assert.False(play.Game.inventorySlotObj[2].activeSelf);

        // Hovering only previews a tab; slot 0 (item 20) stays hidden because none is held.
        play.Do("click HoverTopInventoryButton 1");
        Assert.Contains("txtInventoryPage: Wood", play.Screen);
        Assert.False(play.Game.inventorySlotObj[0].activeSelf);
        Assert.True(play.Game.inventorySlotObj[1].activeSelf);
        Assert.Equal("4", play.Game.txtInventoryQ[1].text);
        // Selecting enters the tab: the description opens on its first held item, and the other
        // tab buttons stop taking input.
        play.Do("click SelectTopInventoryButton 1");
        Assert.True(play.Game.panelInventoryDesc.activeSelf);
        Assert.Contains("txtInventoryDescName: Magic Wood", play.Screen);
        Assert.False(play.Game.inventoryTopButton[2].GetComponent<UnityEngine.UI.Button>().interactable);

        // Cancel: back to the tabs, then back to the main menu.
        play.Do("press Escape");
        // The first Cancel only leaves the list, and the tab buttons take input again.
        Assert.False(play.Game.panelInventoryDesc.activeSelf);
        Assert.True(play.Game.inventoryTopButton[2].GetComponent<UnityEngine.UI.Button>().interactable);
        Close(play, "Inventory");
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnItemShowsOnlyOnItsOwnTab()
    {
        // Item 119, the last of tab 5, in slot 19.
        var play = Open("Inventory", d => { d.inventory[0] = 0; d.inventory[1] = 0; d.inventory[119] = 1; });
        // With items 0 and 1 zeroed, tabs 0 to 4 are empty, so neither slot 19 nor a description
        // shows there. Item 119 is 5 * 20 + 19, which puts it on tab 5.
        for (int t = 0; t < 6; t++)
        {
            play.Do("click HoverTopInventoryButton " + t, "click SelectTopInventoryButton " + t);
            Assert.Equal(t == 5, play.Game.inventorySlotObj[19].activeSelf);
            Assert.Equal(t == 5, play.Game.panelInventoryDesc.activeSelf);
        }
        // Leaves the tab 5 list before the tools tab is tried.
        play.Do("press Escape");
        // The tools tab has no list to enter.
        play.Do("click HoverTopInventoryButton 6", "click SelectTopInventoryButton 6");
        Assert.Contains("txtInventoryPage: Tools", play.Screen);
        Assert.Contains("txtToolName0: No Tool", play.Screen);
        Assert.False(play.Game.panelInventoryDesc.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheJournalCountsTheTownsfolkMetAndNamesOnlyThoseKnown()
    {
        var play = Open("Journal", d => d.townsfolkLevel[5] = 0);
        Assert.Contains("txtJournal: Townsfolk Met", play.Screen);
        // Only Willow, whom Saved sets to level 2 while the rest stay at 1, is counted. Her Heart
        // Lv.1 is checked below.
        Assert.Contains("txtJournalProgress: 1/20", play.Screen);
        Assert.Equal(play.Game.townsfolkSprite[1], play.Game.townsfolkJournalImage[0].sprite);
        Assert.Equal(play.Game.emptyTownsfolkSprite, play.Game.townsfolkJournalImage[1].sprite);

        play.Do("click HoverTownsfolk 0");
        Assert.Contains("txtJournal: Willow", play.Screen);
        Assert.Contains("txtJournalProgress: Heart Lv.1", play.Screen);
        play.Do("click HoverTownsfolk 4");
        Assert.Contains("txtJournal: ???", play.Screen);

        play.Do("click JournalHobbies");
        Assert.Contains("txtJournal: My Hobbies", play.Screen);
        Assert.Contains("txtJournalProgress: Total Lvl: 10/990", play.Screen);

        Close(play, "Journal");
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OptionsChangeTheVolumesAndTheMusicPlaysAtTheNewOne()
    {
        var play = Open("Options");
        // The volumes are MenuScript statics that Play's constructor does not reset, so finally
        // restores 0.5 even when an assertion fails.
        try
        {
            Assert.Contains("txtSoundEffectsVolume: Sfx: 50%", play.Screen);
            Assert.Contains("txtMusicVolume: Music: 50%", play.Screen);

            // Button 1 raises and 0 lowers, in steps of 10: music goes from 50 to 60, and Sfx from
            // 50 to 40.
            play.Do("click ChangeMusicVolume 1", "click ChangeSoundEffectsVolume 0");
            Assert.Contains("txtMusicVolume: Music: 60%", play.Screen);
            Assert.Contains("txtSoundEffectsVolume: Sfx: 40%", play.Screen);
            Assert.Equal(0.6f, play.Game.musicBox.GetComponent<AudioSource>().volume, 3);

            // Both stop at the ends of the scale.
            for (int k = 0; k < 6; k++) play.Do("click ChangeMusicVolume 1", "click ChangeSoundEffectsVolume 0");
            // Without the stops, six more clicks would reach 120% and -20%.
            Assert.EndsWith("Music: 100%", play.Game.txtMusicVolume.text);
            Assert.EndsWith("Sfx: 0%", play.Game.txtSoundEffectsVolume.text);
            // Screen holds all output so far, so neither value passed an end even for one step.
            Assert.DoesNotContain("110%", play.Screen);
            Assert.DoesNotContain("-10%", play.Screen);

            Close(play, "Options");
            Assert.Empty(Engine.Errors);
        }
        finally
        {
            MenuScript.musicVolume = 0.5f;
            MenuScript.soundEffectsVolume = 0.5f;
        }
    }
}
