/*
 * Plays days of the game from a saved state and checks walking, doors, museum floors, a cutscene,
 * sleep, fatigue, the calendar and saving. Most tests build their game through Day, which wraps
 * Play.Saved and sets the day, then drive it with Walk and Do and read GameScript, its static
 * arrays and play.Screen. A few tests call private GameScript methods by reflection, or work
 * SaveData, MenuScript and the Runner directly against their own file or folder. SaveData's
 * handlers are static events, so the test that adds them removes them in a finally.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Walking, doors, Dalton's cutscene in the General Shop and the museum's floors; sleep, fatigue and the
/// new day; the calendar, the mailbox, popups, saving to a slot, SaveData's list of saves and the intro scene.</summary>
public class DayTests
{
    /// <summary>A game under way on day 1 (or the day given), changed as given. The new game's save is written
    /// before day 1 is set, and a save on day 0 plays the intro again.</summary>
    static Play Day(int j, int i, System.Action<GameData> change = null, int day = 1) =>
        Play.Saved(j, i, d => { d.day = day; change?.Invoke(d); });

    /// <summary>
    /// Positions are rounded to one decimal as "(x, y)", so they compare as strings with no float
    /// drift.
    /// </summary>
    static string At(Vector3 p) => $"({p.x:0.0}, {p.y:0.0})";
    static string At(Play play) => At(play.Game.playerTransform.position);

    [Fact]
    public void HouseDoorTakesThePlayerInAndTheRoomsDoorBackOut()
    {
        // Entry 54 + 1 + 9 * 4 = 91 of the '/'-separated indoor map string is set to "Laura", and
        // the split and join leave the other entries as they were.
        var play = Day(21, 25, d =>
        {
            var room = d.indoorMapObjectString.Split('/');
            room[54 + 1 + 9 * 4] = "Laura";
            d.indoorMapObjectString = string.Join("/", room);
        }).Walk("Up").Do("press Return", "wait 1");
        // Laura, in Willow's House, takes her own slot, as the townsfolk outdoors do.
        Assert.Equal("Dalton", play.Game.spawnedTownsfolkObj[2].name);
        Assert.Equal("Laura", play.Game.spawnedTownsfolkObj[4].name);
        Assert.Contains("txtLocation: Willow's House", play.Screen);
        Assert.True(play.Game.isIndoor);
        Assert.Equal("(15.0, 0.1)", At(play));

        // Stepping down from the room's door leads outside.
        play.Walk("Down").Do("wait 1");
        Assert.False(play.Game.isIndoor);
        Assert.Equal("(-0.3, 0.1)", At(play));
        // The door played OpenDoor going in and CloseDoor after.
        Assert.Equal(new[] { "OpenDoor", "CloseDoor" }, play.Find("Willow's House").GetComponent<HouseScript>().door.GetComponent<DoorScript>().anim.played);
        Assert.False(play.Game.IndoorParentObj[1].activeSelf);
        Assert.True(play.Game.dayLightObj.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MuseumStairsLeadUpToAWingItsRoomsAndBackDown()
    {
        // The Museum is at (10, 30); Up and Return go in, to (115.0, 0.1).
        var play = Day(11, 28, d => Play.Put(d, 10, 30, "Museum")).Walk("Up").Do("press Return", "wait 1");
        Assert.Equal("(115.0, 0.1)", At(play));

        // Right-hand stairs: wing 1.
        play.Walk("Right", "Right", "Right", "Right", "Up", "Up", "Up", "Up", "Up", "Up", "Up").Do("wait 1");
        Assert.Equal("(115.4, 3.1)", At(play));
        Assert.Equal(1, play.Game.curMuseumWing);
        Assert.True(play.Game.museumMidLeftObj.activeSelf);
        Assert.False(play.Game.IndoorParentObj[21].activeSelf);

        // Room 3's door, then back out of the room onto the spot before its door.
        play.Walk("Right", "Up", "Up", "Up", "Up", "Up").Do("press Return", "wait 1");
        Assert.Equal(3, play.Game.curMuseumRoom);
        Assert.True(play.Game.museumRoomObj.activeSelf);
        Assert.Equal("(115.0, 6.1)", At(play));
        // Stepping down leaves the room for (115.5, 3.6), in front of its door.
        play.Walk("Down").Do("wait 1");
        Assert.Equal("(115.5, 3.6)", At(play));
        Assert.True(play.Game.museumMidLeftObj.activeSelf);

        // Back down the stairs, the ground floor shows again and the wing hides.
        play.Walk("Down", "Down", "Down", "Down", "Down", "Left", "Down").Do("wait 1");
        Assert.Equal("(115.4, 0.5)", At(play));
        Assert.True(play.Game.IndoorParentObj[21].activeSelf);
        Assert.False(play.Game.museumMidLeftObj.activeSelf);
        Assert.False(play.Game.interacting);
        Assert.True(play.Game.isIndoor);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DaltonsCutscenePlaysOnTheFirstVisitToTheGeneralShop()
    {
        // The General Shop is house 25. Dalton follows the player in, and his talk ends the cutscene.
        var play = Day(11, 28, d => Play.Put(d, 10, 30, "General Shop")).Walk("Up").Do("press Return", "wait 6");
        Assert.Contains("Player at (134.8, 0.3)", play.Screen);
        Assert.Contains("txtDialogueName: Dalton", play.Screen);
        // The loop presses Return until cutsceneLevel[1] leaves 0, stopping after 40 presses so a
        // stalled talk fails the asserts rather than looping forever.
        for (int k = 0; k < 40 && GameScript.cutsceneLevel[1] == 0; k++) play.Do("press Return", "wait 1");
        Assert.Contains("txtDialogueText: This shop is perfect!", play.Screen);
        Assert.Equal(1, GameScript.cutsceneLevel[1]);
        // After the last line, the talk menu closes and the player is free.
        play.Do("wait 1");
        Assert.False(play.Game.menuTalk.activeSelf);
        Assert.False(play.Game.interacting);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MuseumIsLockedOnWednesdays()
    {
        // Day 3 is a Wednesday, so the door reports the lock and the player stays outside.
        var play = Day(11, 28, d => Play.Put(d, 10, 30, "Museum"), day: 3).Walk("Up").Do("press Return", "wait 4");
        Assert.Contains("txtDialogueText: It's locked! The Museum is closed on Wednesdays...", play.Screen);
        Assert.False(play.Game.isIndoor);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SleepingInOwnBedEndsTheDayAndStartsTheNext()
    {
        // In my house (0), below its bed.
        var play = Day(124, 26, d =>
        {
            // House 0 is at (5, 20), with a Plain Bed at room entry 4 + 9 * 2 = 22. The other
            // fields are given values that the next day must reset or carry over.
            d.curHouse = 0;
            Play.Put(d, 5, 20, "My House");
            var room = d.indoorMapObjectString.Split('/');
            room[4 + 9 * 2] = "Plain Bed";
            d.indoorMapObjectString = string.Join("/", room);
            d.dayEXP = 50;
            d.complimentedToday = true;
            d.townsfolkTomorrowLevel[3] = 5;
            d.hobbyEXPTemp[5] = 4;
            d.itemStand[0] = 60;
            d.isMyItemInItemStand[0] = true;
        });
        // Two Ups reach the bed, and Return asks about sleep.
        play.Walk("Up", "Up").Do("press Return", "wait 0.5");
        Assert.Contains("txtMiniQuestion: Would you like to go to sleep?", play.Screen);
        Assert.True(play.Game.panelMiniQuestion.activeSelf);
        // Escape declines and frees the player.
        play.Do("press Escape", "wait 0.5");
        Assert.False(play.Game.panelMiniQuestion.activeSelf);
        Assert.False(play.Game.interacting);

        // Yes brings the end-of-day summary within 3 s.
        play.Do("press Return", "wait 0.5", "click YesToMiniQuestion", "wait 3");
        Assert.True(play.Game.menuEndOfDay.activeSelf);
        Assert.Contains("txtEXPCardName0: Farming", play.Screen);
        Assert.True(play.Game.bEndOfDayConfirm.activeSelf);

        // Day 1 was a Monday, so the next day is Tuesday, day 2.
        play.Do("click EndOfDayNext", "wait 1");
        Assert.Contains("txtNewDay: Tuesday", play.Screen);
        Assert.Contains("txtNewDaySeason: Day 2", play.Screen);
        play.Do("wait 3");
        Assert.Contains("txtDaysPlayed: Day 2", play.Screen);
        Assert.False(play.Game.menuNewDay.activeSelf);
        Assert.Equal("fadeIn", play.Game.fadeObj.GetComponent<Animation>().played.Last());
        Assert.False(play.Game.interacting);

        // The new day's resets and spawns.
        Assert.Equal(0, play.Game.dayEXP);
        Assert.False(play.Game.complimentedToday);
        // Tomorrow's level 5 becomes today's and tomorrow's is cleared; the 4 in hobbyEXPTemp
        // moves to hobbyEXP. The stand's 60 becomes 9999 and is no longer the player's.
        Assert.Equal(5, GameScript.townsfolkLevel[3]);
        Assert.Equal(0, GameScript.townsfolkTomorrowLevel[3]);
        Assert.Equal(4, GameScript.hobbyEXP[5]);
        Assert.Equal(0, GameScript.hobbyEXPTemp[5]);
        Assert.Equal(9999, play.Game.itemStand[0]);
        Assert.False(play.Game.isMyItemInItemStand[0]);
        Assert.NotNull(play.Find("Meteorite"));
        Assert.Contains(Engine.Objects, g => g.name.StartsWith("Weeds "));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FatigueBringsNightThenAWarningThenSleepAndDayFiveEndsTheDemo()
    {
        var play = Day(21, 20, d => d.dayEXP = 78, day: 5);
        // 93: night comes first, even past 90.
        Camera.main.SendMessage("AddDayEXP", 15);
        // 78 + 15 = 93: night comes with no warning, and the bar shows 0.93.
        play.Do("wait 0.5");
        Assert.Equal(2, play.Game.timeOfDay);
        Assert.True(play.Game.nightLightObj.activeSelf);
        Assert.False(play.Game.errorMessageObj.activeSelf);
        Assert.Equal(0.93f, play.Game.barDayEXP.transform.localScale.x, 3);

        // At 94 the warning shows, and it clears within 2 s.
        Camera.main.SendMessage("AddDayEXP", 1);
        play.Do("wait 0.5");
        Assert.Contains("txtErrorMessage: You feel exhausted. Get some sleep!", play.Screen);
        play.Do("wait 2");
        Assert.False(play.Game.errorMessageObj.activeSelf);

        // Adding 10 would make 104, but dayEXP stops at 100 and the day ends.
        Camera.main.SendMessage("AddDayEXP", 10);
        play.Do("wait 2");
        Assert.Equal(100, play.Game.dayEXP);
        Assert.True(play.Game.menuEndOfDay.activeSelf);

        // Day 5 is the last, so the demo end scene loads, and 7.1 s later Scene0.
        play.Do("click EndOfDayNext");
        Assert.Contains("Scene loaded: SceneDemoEnd", play.Screen);
        play.Do("wait 7.1");
        Assert.Contains("Scene loaded: Scene0", play.Screen);
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData(3, 1, 1, 1, 4, 1, 1, 1)]
    [InlineData(7, 1, 1, 1, 1, 2, 1, 1)]
    [InlineData(7, 4, 1, 1, 1, 1, 2, 1)]
    [InlineData(7, 4, 4, 1, 1, 1, 1, 2)]
    public void IncreaseDateRollsSevenDayWeeksFourWeekSeasonsAndFourSeasonYears(int day, int week, int season, int year,
        int newDay, int newWeek, int newSeason, int newYear)
    {
        // A bare GameScript; IncreaseDate is private, so reflection calls it.
        var game = new GameObject("game").AddComponent<GameScript>();
        game.day = day;
        game.week = week;
        game.season = season;
        game.year = year;
        game.daysPlayed = 9;
        typeof(GameScript).GetMethod("IncreaseDate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, null);
        // Day 7 rolls to day 1 and the next week, week 4 rolls the season, and season 4 the year;
        // daysPlayed goes from 9 to 10 in every row.
        Assert.Equal(new[] { newDay, newWeek, newSeason, newYear, 10 }, new[] { game.day, game.week, game.season, game.year, game.daysPlayed });
    }

    [Fact]
    public void PlayerTakesAFreeStepAndOnlyTurnsTowardABlockedOne()
    {
        // The chest at (34, 35) stands above (34, 34).
        var play = Day(33, 34).Walk("Right", "Up");
        Assert.Equal(At(Scenes.Cell(34, 34)), At(play));
        Assert.Equal(2, GameScript.facingDir);
        // Left is free, so the player steps to (33, 34) and faces 1.
        play.Walk("Left");
        Assert.Equal(At(Scenes.Cell(33, 34)), At(play));
        Assert.Equal(1, GameScript.facingDir);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EmptyMailboxSaysSo()
    {
        // An empty mailbox gives only a line of talk and opens no mail menu.
        var play = Day(21, 19, d => Play.Put(d, 21, 21, "Mailbox")).Walk("Up").Do("press Return", "wait 4");
        Assert.Contains("txtDialogueText: My mailbox is empty. Hopefully I'll get some more mail soon!", play.Screen);
        Assert.False(play.Game.menuMail.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BulletinOpensTheCalendarOnTodayAndHoverShowsTheEvents()
    {
        // On day 2 focus goes to bCalendar[1], that is, index day − 1.
        var play = Day(21, 19, d => Play.Put(d, 21, 21, "Bulletin"), day: 2).Walk("Up").Do("press Return");
        Assert.True(play.Game.menuCalendar.activeSelf);
        Assert.Contains("txtCalendarSelectedEvent: Day 2 of Spring", play.Screen);
        Assert.Same(play.Game.bCalendar[1], play.Game.eventSystem.currentSelectedGameObject);

        play.Do("click HoverCalendarEvent 18");
        Assert.Contains("txtCalendarSelectedEvent: Farmer's Day", play.Screen);
        // Escape closes the calendar and frees the player.
        play.Do("press Escape", "wait 0.5");
        Assert.False(play.Game.menuCalendar.activeSelf);
        Assert.False(play.Game.interacting);
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void SaveAndQuitWritesTheSlotsFileAndLoadingItGivesTheSameSlotBack(int slot)
    {
        // A new game in the slot, one step down, then QuitGame saves and returns to Scene0.
        var play = Play.NewGame(slot).Walk("Down");
        play.Do("click QuitGame");
        Assert.Contains("Scene loaded: Scene0", play.Screen);
        // The folder holds only that slot's file, for example games2.json for slot 2.
        Assert.Equal(new[] { "games" + slot + ".json" }, Directory.GetFiles(play.Folder).Select(Path.GetFileName));

        // The JSON taken before is compared with the JSON after reloading. curSave is reset and
        // the slot emptied, so LoadGame has to set both again.
        string saved = JsonUtility.ToJson(MenuScript.gameData[slot]);
        MenuScript.curSave = 0;
        MenuScript.gameData[slot] = null;
        MenuScript.LoadGame(slot);
        Assert.Equal(slot, MenuScript.curSave);
        Assert.Equal(saved, JsonUtility.ToJson(MenuScript.gameData[slot]));
        Assert.Equal(new Vector2(15.1f, 0.3f), MenuScript.gameData[slot].playerPos);
        Assert.Equal(1, MenuScript.gameData[slot].day);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SaveDataWritesWhatItsHandlerAddsAndLoadingNamesThePlayerAfterTheFirst()
    {
        // A temp file of its own, so no slot file is touched.
        string path = Path.GetTempFileName();
        string[] loaded = null;
        SaveData.SerializeAction add = () => { SaveData.AddGameData(new GameData { playerName = "Ash" }); SaveData.AddGameData(new GameData { playerName = "Sky" }); };
        SaveData.SerializeAction copy = () => loaded = SaveData.gameContainer.games.Select(g => g.playerName).ToArray();
        SaveData.OnBeforeSave += add;
        SaveData.OnLoaded += copy;
        try
        {
            // Save runs OnBeforeSave, which adds two games; the container is empty again
            // afterwards.
            SaveData.Save(path, SaveData.gameContainer);
            Assert.Empty(SaveData.gameContainer.games);
            // Load fills the container, runs OnLoaded while both games are there, names the player
            // after the first and empties it again.
            SaveData.Load(path);
            Assert.Equal(new[] { "Ash", "Sky" }, loaded);
            Assert.Equal("Ash", MenuScript.playerName);
            Assert.Empty(SaveData.gameContainer.games);
        }
        finally
        {
            SaveData.OnBeforeSave -= add;
            SaveData.OnLoaded -= copy;
        }
    }

    [Fact]
    public void IntroSceneGoesOnToTheGameScene()
    {
        // A fresh folder under the temp path serves as persistentDataPath for slot 0. Output goes
        // to a StringWriter so it can be searched.
        string folder = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Application.persistentDataPath = folder;
        Scenes.Slot = 0;
        Engine.Errors.Clear();
        var output = new StringWriter();
        var runner = new Runner(output);
        Scenes.Load("Cutscene");
        var cutscene = Engine.Objects.First(g => g.name == "Cutscene").GetComponent<Cutscene>();
        // The scene's text; the start's scene leaves it empty.
        cutscene.txtIntro.text = "Hi\nyo";
        runner.Frames(1);
        // After 1 s the intro's first line is up and no scene has loaded yet.
        runner.Execute("wait 1");
        Assert.DoesNotContain("Scene loaded", output.ToString());
        Assert.Contains("txtIntro: Hi", output.ToString());
        // By 4 s the slow fade has played once, the game scene has loaded, slot 0 is written and
        // the game starts indoors.
        runner.Execute("wait 3");
        Assert.Equal(new[] { "fadeOutSlow" }, cutscene.fadeAnim.played);
        Assert.Contains("Scene loaded: game scene (build index 1)", output.ToString());
        Assert.True(File.Exists(Path.Combine(folder, "games0.json")));
        Assert.True(Camera.main.GetComponent<GameScript>().isIndoor);
        Assert.Empty(Engine.Errors);
    }
}
