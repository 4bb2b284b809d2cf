/*
 * Conversations with townsfolk are driven through Play and checked in the on-screen log and in
 * GameScript's static progress fields. Each test loads a day-1 save through At, walks to face a
 * townsperson, opens the interact menu with Return and picks Talk, Hangout or Compliment; Line
 * then advances the dialogue a line at a time. Stages are set in the save's townsfolkLevel, where
 * index 1 is Willow and 2 is Dalton, so any conversation can be started directly. The checks cover
 * dialogue text, the talk, unlock and keyboard menus, heart EXP, the day's fatigue and an empty
 * Engine.Errors.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Talking: townsfolk conversations, hanging out, compliments, the on-screen keyboard, and the
/// player's own lines.</summary>
public class TalkTests
{
    /// <summary>A game under way on day 1 with the player named Robin: Willow past the intro (stage 2), the
    /// others at their first stage. Willow stands at grid point (25, 24), Dalton at (31, 20).</summary>
    static Play At(int j, int i, Action<GameData> change = null)
    {
        // The fixed names make the dialogue text predictable, as in "Robin, our savior" and "Mayor
        // of Town"; the caller's change runs last, so it can still override them.
        return Play.Saved(j, i, d =>
        {
            d.playerName = "Robin";
            d.townName = "Town";
            change?.Invoke(d);
        });
    }

    /// <summary>Submit on the arrow (unless submit is false), then waits for the next line to be typed out
    /// (Submit skips the typing) or for the talk menu to close.</summary>
    static void Line(Play play, bool submit = true)
    {
        // The loop runs at most 40 steps and stops when the talk menu closes, or when the continue
        // arrow shows and canContinueWithConversation allows the next Return; while a line is
        // still being typed (showingDialogue), Return skips the typing, and otherwise it waits 0.2
        // seconds.
        var g = play.Game;
        if (submit) play.Do("press Return");
        for (int k = 0; k < 40 && g.menuTalk.activeSelf && !(g.Dialogue_Arrow.activeSelf && g.canContinueWithConversation); k++)
            play.Do(g.showingDialogue ? "press Return" : "wait 0.2");
    }

    /// <summary>
    /// spawnedTownsfolkObj is indexed like townsfolkLevel, so index 1 is Willow.
    /// </summary>
    static Vector3 Willow(Play play) => play.Game.spawnedTownsfolkObj[1].transform.position;

    /// <summary>
    /// Only x and y are compared, to 3 decimals; z is left out, since positions carry small depth
    /// offsets there.
    /// </summary>
    static void AssertAt(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
    }

    [Fact]
    public void DaltonsFirstTalkUnlocksHisHouseAndGrantsHeartExpWhenItEnds()
    {
        // Dalton stands at (31, 20), so Down from (31, 21) faces him, and Return opens the
        // interact menu with Talk, Hangout and Compliment.
        var play = At(31, 21).Walk("Down").Do("press Return");
        Assert.Contains("txtInteractName: Dalton", play.Screen);
        Assert.Contains("txtTalk: Talk", play.Screen);
        Assert.True(play.Game.bHangout.activeSelf && play.Game.bCompliment.activeSelf);

        play.Do("click Talk");
        Line(play, false);
        Assert.Contains("txtDialogueName: Dalton", play.Screen);
        Assert.Matches("shown: .*exclamationBox", play.Screen);
        Assert.Contains("txtDialogueText: Whoa, so the rumors are true…", play.Screen);
        Line(play);
        Assert.Contains("txtDialogueText: It’s… really YOU!!!", play.Screen);
        Line(play);
        Assert.Contains("txtDialogueText: Robin, our savior from the Dark Wizard, is alive after all!", play.Screen);
        // Up to 20 more lines, until the unlock menu opens in place of the talk menu.
        for (int k = 0; k < 20 && !play.Game.menuUnlock.activeSelf; k++) Line(play);

        // The last line unlocks Dalton's House; the heart EXP waits for the end of the talk.
        Assert.Contains("txtDialogueText: Hopefully you can remember all of the funny jokes I told you on our past adventures.", play.Screen);
        Assert.True(play.Game.menuUnlock.activeSelf);
        Assert.False(play.Game.menuTalk.activeSelf);
        Assert.Equal(1, GameScript.discoverLevel[62]);
        // Heart EXP is still 0 here; it is added only once the unlock menu is closed.
        Assert.Equal(0, GameScript.townsfolkHeartEXPTemp[2]);

        play.Do("wait 0.5", "press Return");
        Assert.False(play.Game.menuUnlock.activeSelf);
        Assert.False(play.Game.interacting);
        Assert.Equal(2, GameScript.townsfolkLevel[2]);
        // Closing advances today's stage to 2 and sets tomorrow's to 3.
        Assert.Equal(3, GameScript.townsfolkTomorrowLevel[2]);
        Assert.Equal(3, GameScript.townsfolkHeartEXPTemp[2]);
        Assert.Equal(5, play.Game.dayEXP);
        Assert.Equal(play.Game.spawnedTownsfolkObj[2].transform.position, play.Game.heartParticleObj.transform.position);

        // The next talk opens the next stage at its first line.
        play.Do("wait 0.5", "press Return", "click Talk");
        Line(play, false);
        Assert.Contains("txtDialogueText: Come visit me first thing tomorrow at my house.", play.Screen);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Opens a talk with Dalton at the given stage, up to his first line.</summary>
    static Play TalkToDalton(int stage, Action<GameData> change = null)
    {
        // Dalton's stage and any other change are set in the save, and Talk is opened up to his
        // first line.
        var play = At(31, 21, d => { d.townsfolkLevel[2] = stage; change?.Invoke(d); }).Walk("Down").Do("press Return", "click Talk");
        Line(play, false);
        return play;
    }

    [Theory]
    [InlineData(2, "Hey Robin!")]
    [InlineData(1, "Howdy, Robin!")]
    public void DaltonsThirdStageDependsOnWhetherHisHouseIsBuilt(int houseLevel, string first)
    {
        // Stage 3 branches on discoverLevel[62], the house that stage 1 unlocks: 2 gives the
        // built-house greeting, 1 the other one.
        var play = TalkToDalton(3, d => d.discoverLevel[62] = houseLevel);
        Assert.Contains("txtDialogueText: " + first, play.Screen);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DaltonHandsOverASlimeappleWithHisLine()
    {
        // Stage 17 hands over item 60; four lines in, the stage is already 18 while the talk is
        // still open.
        var play = TalkToDalton(17);
        Assert.Contains("txtDialogueText: (CRUNCH.)", play.Screen);
        for (int k = 0; k < 4; k++) Line(play);
        Assert.Contains("txtDialogueText: (GULP)", play.Screen);
        Assert.Equal(1, play.Game.inventory[60]);
        Assert.Contains("txtPickupNotification0: +1 Slimeapple", play.Screen);
        Assert.Equal(18, GameScript.townsfolkLevel[2]);
        Assert.Equal(19, GameScript.townsfolkTomorrowLevel[2]);

        // The heart EXP of 3 is added once this last line closes the talk.
        Line(play);
        Assert.False(play.Game.menuTalk.activeSelf);
        Assert.Equal(3, GameScript.townsfolkHeartEXPTemp[2]);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Hangs out with Willow, the player standing just above her.</summary>
    static Play HangOutWithWillow()
    {
        // Willow at stage 3 stands at (25, 24), below the player; the extra Return dismisses her
        // hangout reply.
        var play = At(25, 25, d => d.townsfolkLevel[1] = 3).Walk("Down").Do("press Return", "click Hangout");
        Line(play, false);
        play.Do("press Return", "wait 0.5");
        return play;
    }

    [Fact]
    public void WillowFollowsWhileHangingOutUntilStopHangout()
    {
        var play = HangOutWithWillow();
        Assert.True(play.Game.hangingOut);
        Assert.False(play.Game.menuTalk.activeSelf);

        // She walks into the tiles the player leaves.
        play.Walk("Right", "Right");
        play.Do("wait 0.5");
        AssertAt(Scenes.Cell(26, 25), Willow(play));

        // Facing her offers only to stop.
        play.Walk("Left").Do("press Return");
        Assert.Contains("txtTalk: Stop Hangout", play.Screen);
        Assert.False(play.Game.bHangout.activeSelf);
        Assert.False(play.Game.bCompliment.activeSelf);
        play.Do("click Talk", "wait 0.5");
        Assert.False(play.Game.hangingOut);
        Assert.False(play.Game.menuInteract.activeSelf);

        // After stopping, the player goes Up to (27, 26) and Right to (28, 26), and Willow stays
        // behind on (26, 25).
        play.Walk("Up", "Right").Do("wait 0.5");
        AssertAt(Scenes.Cell(26, 25), Willow(play));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheHangoutPartnerIsCarriedThroughADoorBothWays()
    {
        // Willow's House (number 1) has its door at grid point (21, 27).
        var play = HangOutWithWillow();
        // From (25, 25): four steps Left to (21, 25), Up to (21, 26), Up turns to the door at (21,
        // 27), and Return goes in, taking Willow indoors too.
        play.Walk("Left", "Left", "Left", "Left", "Up", "Up").Do("press Return", "wait 1");
        Assert.True(play.Game.isIndoor);
        Assert.Equal(15f, Willow(play).x, 3);

        play.Walk("Down").Do("wait 1");
        Assert.False(play.Game.isIndoor);
        // On the way out she is placed at (21, 26), the tile below the door.
        AssertAt(Scenes.Cell(21, 26), Willow(play));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EveryHangoutReplyIsSpoken()
    {
        // A fixed seed keeps the 60 random draws per name repeatable; no draw may come back as
        // "*".
        UnityEngine.Random.InitState(1);
        var dialogue = new Dialogue();
        foreach (string name in new[] { "Dalton", "Dudley", "Laura", "Bubsy" })
            for (int k = 0; k < 60; k++) Assert.NotEqual("*", dialogue.GetHangoutText(name));
    }

    [Fact]
    public void AnEmptyHangoutReplyStillLetsThePlayerWalkOn()
    {
        // Ash has no hangout lines, so the reply is empty.
        var play = At(31, 21, d => Play.Put(d, 31, 20, "Ash")).Walk("Down");
        play.Do("press Return", "click Hangout", "wait 1");
        Assert.True(play.Game.hangingOut);
        // With an empty reply no talk opens, so none of these flags may stay set and block
        // movement.
        Assert.False(play.Game.hangoutTalking || play.Game.talking || play.Game.menuOpen);
        play.Walk("Right");
        // The step Right has to reach (32, 21).
        AssertAt(Scenes.Cell(32, 21), play.Player.transform.position);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WillowLaughsAtTheFishingStory()
    {
        // At stage 20 the second line is the fishing story, shown with the laughing portrait.
        var play = At(25, 25, d => d.townsfolkLevel[1] = 20).Walk("Down").Do("press Return", "click Talk");
        Line(play, false);
        Line(play);
        Assert.Contains("txtDialogueText: He said you fell into the water… Because you were afraid of a fish!", play.Screen);
        Assert.Same(play.Game.willowLaughing, play.Game.portrait.sprite);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WillowsBedCutscenePlaysOnlyTheFirstTimeIntoMyHouse()
    {
        // My House at (5, 20), its door at (6, 20).
        var play = At(6, 18, d => Play.Put(d, 5, 20, "My House"));
        // From (6, 18), Up to (6, 19) faces the door at (6, 20); the 4 seconds let the bed
        // cutscene start before its lines are stepped through.
        play.Walk("Up").Do("press Return", "wait 4");
        Line(play, false);
        for (int k = 0; k < 20 && !play.Game.menuUnlock.activeSelf; k++) Line(play);
        play.Do("wait 0.5", "press Return", "wait 0.5");
        Assert.Equal(1, GameScript.cutsceneLevel[2]);
        Assert.False(play.Game.willowBedCutscene || play.Game.interacting);

        // Out and in again: no cutscene.
        play.Walk("Right", "Right", "Down", "Down", "Down").Do("wait 1").Walk("Up").Do("press Return", "wait 4");
        Assert.True(play.Game.isIndoor);
        Assert.False(play.Game.menuTalk.activeSelf || play.Game.interacting);
        // Splitting on the line and skipping the first piece leaves one piece per occurrence, so
        // the line appeared exactly once in the whole run, the first time.
        Assert.Single(play.Screen.Split("txtDialogueText: This house is perfect for a great hero like you.").Skip(1));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AComplimentGivesTenHeartExpOnceADay()
    {
        // Willow at her default stage 2, faced from (25, 25).
        var play = At(25, 25).Walk("Down").Do("press Return", "click Compliment");
        Line(play, false);
        // One of Willow's five replies, drawn at random.
        Assert.Contains("txtDialogueText: " + play.Game.txtDialogueText.text, play.Screen);
        Assert.Contains(play.Game.txtDialogueText.text, new[]
        {
            "No way, my hair is not pretty today! You're so nice, Robin.", "You really think so? I guess I am pretty handy!",
            "No, YOU are the best builder! Your town is looking great by the way.", "Stop, you're going to make me blush!",
            "Aw, you really mean it? You're really nice too, Robin.",
        });
        play.Do("press Return");
        Assert.False(play.Game.menuTalk.activeSelf);
        Assert.Equal(10, GameScript.townsfolkHeartEXPTemp[1]);
        Assert.Equal(5, play.Game.dayEXP);
        Assert.True(play.Game.complimentedToday);
        // A caller that names the townsfolk credits that one.
        play.Game.AddHeartEXP(2, 10);
        Assert.Equal(10, GameScript.townsfolkHeartEXPTemp[2]);

        // No second compliment today; the next day brings the button back.
        play.Do("wait 0.5", "press Return");
        Assert.True(play.Game.menuInteract.activeSelf);
        Assert.False(play.Game.bCompliment.activeSelf);
        // Escape closes the menu, and EndOfDayNext plus 4 seconds pass into the next day, which
        // clears complimentedToday.
        play.Do("press Escape", "click EndOfDayNext", "wait 4");
        Assert.False(play.Game.complimentedToday);
        play.Do("press Return");
        Assert.True(play.Game.bCompliment.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NamingTheTownOnTheKeyboardSetsTheTownNameAndWillowGoesOn()
    {
        // Willow's default stage 2 talk leads to the keyboard, opened with her suggested name
        // filled in.
        var play = At(25, 25).Walk("Down").Do("press Return", "click Talk");
        Line(play, false);
        for (int k = 0; k < 10 && !play.Game.menuKeyboard.activeSelf; k++) Line(play);
        Assert.Contains("txtDialogueText: What do you think, Robin?", play.Screen);
        Assert.False(play.Game.menuTalk.activeSelf);
        Assert.Equal("Littlewood", Typed(play));

        // Backspace (Cancel does the same) down to nothing; Done is ignored while empty.
        for (int k = 0; k < 9; k++) play.Do("click KeyboardBackspace");
        play.Do("press Escape", "press Escape", "click KeyboardDone");
        Assert.True(play.Game.menuKeyboard.activeSelf);
        Assert.Equal("", Typed(play));

        // The first letter is capitalised; the name stops at 12 letters.
        foreach (char c in "maplebrookvale") play.Do("click KeyboardSelect " + c);
        Assert.Equal("Maplebrookva", Typed(play));
        play.Do("click KeyboardDone");
        Line(play, false);
        Assert.False(play.Game.menuKeyboard.activeSelf);
        Assert.Equal("Maplebrookva", MenuScript.townName);
        // Naming the town adds 3 heart EXP for Willow.
        Assert.Equal(3, GameScript.townsfolkHeartEXPTemp[1]);
        Assert.Contains("txtDialogueText: That settles it. This town will be called Maplebrookva!", play.Screen);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ChoosingATitleOnTheKeyboardSetsTheTitle()
    {
        // Stage 10 leads to the keyboard with Mayor filled in, and Done accepts it.
        var play = At(25, 25, d => d.townsfolkLevel[1] = 10).Walk("Down").Do("press Return", "click Talk");
        Line(play, false);
        for (int k = 0; k < 10 && !play.Game.menuKeyboard.activeSelf; k++) Line(play);
        Assert.Equal("Mayor", Typed(play));
        play.Do("click KeyboardDone");
        Line(play, false);
        Assert.Equal("Mayor", MenuScript.title);
        // "Town" is the town name At wrote into the save.
        Assert.Contains("txtDialogueText: It’s decided! You’re officially Robin, Mayor of Town.", play.Screen);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The letters shown on the keyboard's twelve slots.</summary>
    static string Typed(Play play) => string.Concat(play.Game.txtkeyboard.Select(t => t.text));

    [Fact]
    public void ExaminingALogWithoutAnAxeIsThePlayersOwnLine()
    {
        // The Log lies at grid point (14, 10).
        var play = At(14, 11).Walk("Down").Do("press Return");
        Line(play, false);
        Assert.Contains("txtDialogueName: Robin", play.Screen);
        Assert.Contains("txtDialogueText: I don't have the right tool for this yet!", play.Screen);
        // The player's own line shows the name but no portrait.
        Assert.False(play.Game.portraitObj.activeSelf);
        play.Do("press Return");
        Assert.False(play.Game.menuTalk.activeSelf);
        Assert.False(play.Game.interacting);
        Assert.NotNull(play.Find("Log"));
        Assert.Empty(Engine.Errors);
    }
}
