/*
 * Produces the next piece of speech for a townsperson, chosen by the character's name and, for
 * story conversations, by progress counters kept as static fields on GameScript. GetHangoutText
 * and GetComplimentText pick one of a few lines at random. GetDialogueText reads the character's
 * story stage and the shared line index GameScript.tdc, returns the line at that index and then
 * advances the index by one, so repeated calls walk through a scripted conversation until "*"
 * comes back. Some returned lines also change game state: LevelUp moves the character to its next
 * stage, SetTomorrowLevel stores a stage for a later day, and messages sent to the main camera
 * unlock content, give items or swap the speaker's portrait. Each public method first stores the
 * matched character's number in curTownsfolk, and these helpers use it as their array index.
 */
using UnityEngine;

/// <summary>
/// Holds no state of its own besides curTownsfolk. Story progress is read from and written to
/// GameScript's static arrays, and names come from MenuScript, so any instance gives the same text
/// for the same static values.
/// </summary>
public class Dialogue {

	/// <summary>
	/// Number of the character matched by the last call: 1 for Willow (also Willow0 and Willow1), 2
	/// Dalton, 3 Dudley, 4 Laura, 5 Bubsy, and 0 when the name matched nothing or a blurp method
	/// ran. It is public, so it can be read after a call to learn who spoke. Inside GetDialogueText
	/// it is the index that LevelUp and SetTomorrowLevel write to.
	/// </summary>
	public int curTownsfolk;

	public Dialogue() { }

	/// <summary>
	/// Returns a random reply to a hangout request from the named character. The name is compared
	/// exactly and case-sensitively, so an unlisted name, or one with other casing, returns the
	/// empty string and leaves curTownsfolk at 0. Nothing but curTownsfolk is changed.
	/// </summary>
	public string GetHangoutText (string name) {

		string a = string.Empty;
		// Reset first so that a name matching no case does not report the number left by the
		// previous call.
		curTownsfolk = 0;
	
		switch (name) {

			/*    Tier 1 Townsfolk    */

			case "Willow":
			curTownsfolk = 1;

			// Unity's integer Random.Range excludes its upper bound, so Range(0, 5) yields 0 to 4
			// and each of the five lines below is equally likely. The "*" default is not produced
			// by these values.
			switch(UnityEngine.Random.Range(0, 5)) {
				case 0: a = "Ooh, what are we going to do today?"; break;
				case 1: a = "Sure, I'd love to hang out!"; break;
				// Name() reads MenuScript.playerName at the moment the line is built, so the
				// current player name is spliced in.
				case 2: a = "Lead the way, " + Name() + "!"; break;
				case 3: a = "Of course I'd love to hang out!"; break;
				// TownName() is likewise read at call time, so a town renamed earlier shows its
				// new name here.
				case 4: a = "Let's walk around " + TownName() + " together!"; break;
				default: a = "*"; break;
			}

			break;
		//*********************************//

			case "Dalton":
			curTownsfolk = 2;

			switch(UnityEngine.Random.Range(0, 5)) {
				case 0: a = "Ooh, what are we going to do today?"; break;
				case 1: a = "Sure, I'd love to hang out!"; break;
				case 2: a = "Lead the way, " + Name() + "!"; break;
				case 3: a = "Of course I'd love to hang out!"; break;
				case 4: a = "Let's walk around " + TownName() + " together!"; break;
				default: a = "*"; break;
			}

			break;
		//*********************************//

			case "Dudley":
				curTownsfolk = 3;

			// Dudley's pool differs only in wording; the five-way pick works exactly as for
			// Willow.
			switch(UnityEngine.Random.Range(0, 5)) {
				case 0: a = "Let's have a relaxing day together."; break;
				case 1: a = "Sure, I'd love to hang out!"; break;
				case 2: a = "Lead the way, " + Name() + "!"; break;
				case 3: a = "Of course. I would love to spend the day with you!"; break;
				case 4: a = "Let's walk around " + TownName() + " together."; break;
				default: a = "*"; break;
			}

			break;
		//*********************************//
 
			/*    Tier 2 Townsfolk    */

			case "Laura":
				curTownsfolk = 4;

			switch(UnityEngine.Random.Range(0, 5)) {
				case 0: a = "Ooh, what are we going to do today?"; break;
				case 1: a = "Sure, I'd love to hang out!"; break;
				case 2: a = "Lead the way, " + Name() + "!"; break;
				case 3: a = "Of course I'd love to hang out!"; break;
				case 4: a = "Let's walk around " + TownName() + " together!"; break;
				default: a = "*"; break;
			}

			break;
		//*********************************//

			case "Bubsy":
				curTownsfolk = 5;

			switch(UnityEngine.Random.Range(0, 5)) {
				case 0: a = "Ooh, what are we going to do today?"; break;
				case 1: a = "Sure, I'd love to hang out!"; break;
				case 2: a = "Lead the way, " + Name() + "!"; break;
				case 3: a = "Of course I'd love to hang out!"; break;
				case 4: a = "Let's walk around " + TownName() + " together!"; break;
				default: a = "*"; break;
			}

			break;
		//*********************************//
		}

		// The empty string when the name matched no case, because this outer switch has no default
		// branch.
		return a;
	}

	/// <summary>
	/// Picks a random reply to a compliment in the same way as GetHangoutText: set curTownsfolk for
	/// a known name, roll an index, return the line. Unknown names again return the empty string
	/// with curTownsfolk at 0.
	/// </summary>
	public string GetComplimentText (string name) {

		string a = string.Empty;
		// Reset for the same reason as in GetHangoutText, so a miss reports 0.
		curTownsfolk = 0;

		switch (name) {

			/*    Tier 1 Townsfolk    */

			case "Willow":
			curTownsfolk = 1;

			switch(UnityEngine.Random.Range(0, 5)) {
				// Lines that call Name() read the player name when chosen, so the reply always
				// uses the current value.
				case 0: a = "No way, my hair is not pretty today! You're so nice, " + Name() + "."; break;
				case 1: a = "You really think so? I guess I am pretty handy!"; break;
				case 2: a = "No, YOU are the best builder! Your town is looking great by the way."; break;
				case 3: a = "Stop, you're going to make me blush!"; break;
				case 4: a = "Aw, you really mean it? You're really nice too, " + Name() + "."; break;
				default: a = "*"; break;
			}

			break;
		//*********************************//

			case "Dalton":
			curTownsfolk = 2;

			switch(UnityEngine.Random.Range(0, 5)) {
				case 0: a = "Wow, you really think I'm the coolest guy ever?!"; break;
				case 1: a = "Whoa thanks! I'll be honest, I'm just trying to be like you!"; break;
				case 2: a = "You can bet I'm the best bug catcher in all of Solemn!!!"; break;
				case 3: a = "You're so nice, " + Name() + ". Thanks for the kind words."; break;
				case 4: a = "Aw shucks, you didn't have to say that. You're the best!"; break;
				default: a = "*"; break;
			}

			break;
		//*********************************//

			case "Dudley":
				curTownsfolk = 3;

			switch(UnityEngine.Random.Range(0, 5)) {
				case 0: a = "I always knew you would grow up to be a nice person."; break;
				case 1: a = "I don’t get out much nowadays, so hearing your kind words really makes me feel special."; break;
				case 2: a = "Really? You think my hat looks fancy?"; break;
				case 3: a = "Thanks, " + Name() + ". That means a lot to me!"; break;
				case 4: a = "Hmm... I guess I do look good for my age. Thanks, " + Name() + "."; break;
				default: a = "*"; break;
			}

			break;
		//*********************************//
 
			/*    Tier 2 Townsfolk    */

			case "Laura":
			curTownsfolk = 4;

			switch(UnityEngine.Random.Range(0, 5)) {
				case 0: a = "Ooh, what are we going to do today?"; break;
				case 1: a = "Sure, I'd love to hang out!"; break;
				case 2: a = "Lead the way, " + Name() + "!"; break;
				case 3: a = "Of course I'd love to hang out!"; break;
				case 4: a = "Let's walk around " + TownName() + " together!"; break;
				default: a = "*"; break;
			}

			break;
		//*********************************//

			case "Bubsy":
				curTownsfolk = 5;

			// Bubsy has four replies, so the bound is 4 and the indices are 0 to 3. Adding a reply
			// here means raising this bound as well as adding its case, or the new case is never
			// rolled.
			switch(UnityEngine.Random.Range(0, 4)) {
				case 0: a = "Wow, I guess my eyebrows really are beautiful. Thanks!"; break;
				case 1: a = "Do you really mean it!? You're so nice, " + Name() + "."; break;
				case 2: a = "Yes I groomed my feathers today. I'm glad you noticed!"; break;
				case 3: a = "No YOU are the nicest person in town!"; break;
				default: a = "*"; break;
			}

			break;
		//*********************************//
		}

		// Empty for an unknown name, since this switch has no default branch.
		return a;
	}

	/// <summary>
	/// Returns one line of the named character's story conversation and moves GameScript.tdc on by
	/// one. The outer switch picks the character, the next one picks its stage from
	/// GameScript.townsfolkLevel, and the inner one picks the line at index tdc. Once tdc passes
	/// the last scripted index, the default returns "*". Strings that begin with # are cue names
	/// rather than spoken text. Side effects are written on the same statement as a line, so they
	/// run exactly when that index is returned.
	/// </summary>
	public string GetDialogueText (string name) {

		string a = string.Empty;
		// Reset so that the generic default branch, used for unknown names, reports 0 rather than
		// the previous speaker.
		curTownsfolk = 0;
	
		switch (name) {

			/*    Tier 1 Townsfolk    */

			//----- WILLOW START -----//

			case "Willow":
			// Must be set before the stage lookup below. That lookup and every LevelUp and
			// SetTomorrowLevel call in this block index the GameScript arrays with it.
			curTownsfolk = 1;

			// townsfolkLevel[1] holds Willow's stage. A stage value with no case here leaves a
			// empty, and tdc still advances at the end of the method.
			switch (GameScript.townsfolkLevel[curTownsfolk]) {
				case 1: //Start
				// Each call returns index tdc and increments it afterward, so stage 1 gives
				// indices 0 to 19 over twenty calls before the default is reached.
				switch(GameScript.tdc) {
					case 0: a = Name() + "! You’re awake!!"; break;
					case 1: a = "I was so worried about you. You were asleep for 3 days!"; break;
					case 2: a = "All of the towns across Solemn are finally beginning to rebuild."; break;
					case 3: a = "#?"; break;
					case 4: a = "What?! You don't remember anything?"; break;
					case 5: a = "Come on, don't be silly!"; break;
					case 6: a = "#moveDown"; break;
					case 7: a = "#surprised"; break;
					case 8: a = "You, the Hero of Solemn, saved the WORLD by defeating the Dark Wizard!"; break;
					
					case 9: a = "#faceUp"; break;
					case 10: a = "#moveUp"; break;
					case 11: a = "..."; break;
					case 12: a = "You really can’t remember, huh?"; break;
					case 13: a = "#moveDown"; break;
					case 14: a = "That means… You probably don’t remember the…"; break;
					case 15: a = "#faceUp"; break;
					case 16: a = "Uhh… Never mind! We’ll get you back to normal soon!"; break;
					
					case 17: a = "#moveRight"; break;
					case 18: a = "#faceDown"; break;
					case 19: a = "Well.. First thing's first! We've gotta rebuild this town!"; break;
					// Runs on every call that reaches this block with tdc at 20 or more: LevelUp
					// raises Willow to stage 2, and cutsceneLevel[0] is set to 1. The stage
					// changes at once, so the next call is answered from the stage 2 block at
					// index 21. That block has no default and returns the empty string there.
					default: a = "*"; LevelUp(); GameScript.cutsceneLevel[0] = 1; break;
				} break;


				case 2:
				// Stage 2 has cases 0 to 4 only and no default, so any higher index returns the
				// empty string.
				switch(GameScript.tdc) {
					case 0: a = "I don't know what this town's name was..."; break;
					case 1: a = "#!"; break;
					case 2: a = "How about we give it a new name?"; break;
					case 3: a = "What do you think, " + Name() + "?"; break;
					// The input cue is returned while LevelUp moves Willow to stage 3 in the same
					// step. Stage 3's lines, which use TownName(), are chosen from the next call
					// on.
					case 4: a = "#input_Littlewood"; LevelUp(); break;
				} break;


				case 3: //Town Named
				switch(GameScript.tdc) {
					// Reached once stage 3 is entered with tdc at 0. TownName() then shows
					// whatever the input step stored in MenuScript.townName.
					case 0: a = "That settles it. This town will be called " + TownName() + "!"; break;
					case 1: a = "Hey... Is that Dalton over there?"; break;
					case 2: a = "He got my letter! Now we'll have more help with rebuilding " + TownName() + "."; break;
					case 3: a = "Oh and I almost forgot..."; break;
					case 4: a = "Here's a blueprint for a house. You should try building one!"; break;

					// Worked trace: at stage 3 with tdc 5, this returns #unlock, sends Unlock with
					// 60 to the main camera, raises the stage to 4, stores 6 as tomorrow's stage
					// and leaves tdc at 6. A further call reads stage 4 at index 6 and gets "*".
					case 5: a = "#unlock"; Camera.main.SendMessage("Unlock", 60); LevelUp(); SetTomorrowLevel(6); break;
					default: a = "*"; break;
				} break;


				case 4:
				switch(GameScript.tdc) {
					case 0: a = "Some extra building materials are right by my house."; break;
					// LevelUp here moves Willow to stage 5 without storing a tomorrow stage. With
					// tdc then at 2, a further call reads stage 5 at index 2 and returns "*".
					case 1: a = "Feel free to help yourself to them!"; LevelUp(); break;
					default: a = "*"; break;
				} break;


				case 5: //Equipment
				switch(GameScript.tdc) {
					case 0: a = "Tomorrow we should start chopping trees and mining ores."; break;
					case 1: a = "Dalton said he could set us up with some new tools in the morning!"; break;
					default: a = "*"; break;
				} break;


				case 6: //Marketplace
				switch(GameScript.tdc) {
					case 0: a = "Hey there, " + Name() + "!"; break;
					case 1: a = "I hope you’re getting accustomed to your new home here in " + TownName() + "."; break;
					case 2: a = "Now that you’re here, we can start thinking BIG."; break;
					case 3: a = "I think our next step for this town is to start earning some Dewdrops!"; break;
					case 4: a = "All over Solemn there are many travelers and merchants looking for neat things to buy."; break;
					case 5: a = "We need to build… "; break;
					case 6: a = "A Marketplace!"; break;
					
					// Same pattern as the stage 3 unlock: send Unlock with 84, advance to stage 7
					// immediately and store 8 for tomorrow.
					case 7: a = "#unlock"; Camera.main.SendMessage("Unlock", 84); LevelUp(); SetTomorrowLevel(8); break;
					default: a = "*"; break;
				} break;


				case 7: //Learn to Sell
				switch(GameScript.tdc) {
					case 0: a = "You can place items for sale in the Marketplace."; break;
					case 1: a = "The next day those items will turn into Dewdrops!"; break;
					default: a = "*"; break;
				} break;


				case 8: //Each Merchant Wants
				switch(GameScript.tdc) {
					case 0: a = "With a Marketplace, new travelers and merchants will appear to buy your items everyday."; break;
					case 1: a = "I would recommend selling any Weeds and Meteorites that you find laying around."; break;
					// The stage becomes 9 now, and 10 is written to townsfolkTomorrowLevel for
					// Willow.
					case 2: a = "They actually sell for quite a lot of Dewdrops!"; LevelUp(); SetTomorrowLevel(10); break;
					default: a = "*"; break;
				} break;


				case 9: //Gobby
				switch(GameScript.tdc) {
					case 0: a = "Gobby Merchants will pay a good price for Weeds since it’s their favorite snack."; break;
					case 1: a = "I’m not sure if they eat Meteorites, though."; break;
					default: a = "*"; break;
				} break;


				case 10: //Title
				switch(GameScript.tdc) {
					case 0: a = "You know, Dalton made a good point this morning."; break;
					case 1: a = "He says you need an official title… And your own office!"; break;
					case 2: a = "What do you think your title should be, " + Name() + "?"; break;
					// The title input cue is returned together with LevelUp, so stage 11, whose
					// lines call Title(), follows on the next call.
					case 3: a = "#input_Title"; LevelUp(); break;
					default: a = "*"; break;
				} break;


				case 11:
				switch(GameScript.tdc) {
					// Title() reads MenuScript.title at call time, so this line reflects the value
					// stored by the input step.
					case 0: a = "It’s decided! You’re officially " + Name() + ", " + Title() + " of " + TownName() + "."; break;
					case 1: a = "That has a nice ring to it!"; break;
					case 2: a = "Now… Our new official " + Title() + " is deserving of an official building."; break;
					case 3: a = "A building where you can write new rules for " + TownName() + " and for the townsfolk!"; break;
					
					// Unlock with 83, stage 12 now, 14 stored for tomorrow. After this call tdc is
					// 5, so a further call reads stage 12 at index 5 and gets "*".
					case 4: a = "#unlock"; Camera.main.SendMessage("Unlock", 83); LevelUp(); SetTomorrowLevel(14); break;
					
					case 5: a = string.Empty; break;
					default: a = "*"; break;
				} break;


				case 12: //After Office
				switch(GameScript.tdc) {
					case 0: a = "You’ve got a real knack for building things, " + Name() + "."; break;
					case 1: a = "You inspire me to work hard and to be more creative!"; break;
					default: a = "*"; break;
				} break;


				case 13:
				switch(GameScript.tdc) { 
					case 0: a = "My grandpa had an office like yours."; break;
					case 1: a = "He would work on blueprints for new buildings and stuff."; break;
					default: a = "*"; break;
				} break;


				case 14: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Hey " + Name() + "!"; break;
					case 1: a = "This town is looking really great."; break;
					// LevelUp and SetTomorrowLevel share the statement with the last spoken line,
					// so the stage advances when this line is returned, not when "*" comes back.
					case 2: a = "Can you imagine what " + TownName() + " will look like in a month? Or a YEAR!?"; LevelUp(); SetTomorrowLevel(16); break;
					default: a = "*"; break;
				} break;


				case 15: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "I’m working on an exciting new Blueprint."; break;
					case 1: a = "When I’m finished, I’ll tell you all about it!"; break;
					default: a = "*"; break;
				} break;


				case 16: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Dalton told me about your adventures in the Alexandrian Forest."; break;
					case 1: a = "Did you really have to fight an Emerald Dragon!?!?"; break;
					case 2: a = "Oh… Right. You can’t remember…"; LevelUp(); SetTomorrowLevel(17); break;
					default: a = "*"; break;
				} break;


				case 17: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "I’m not quite sure if I believe everything Dalton says…"; break;
					case 1: a = "But maybe your adventures were really that exciting!"; break;
					case 2: a = string.Empty; break;
					default: a = "*"; break;
				} break;


				case 18: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Hey, " + Name() + "! "; break;
					case 1: a = TownName() + " sure is looking great."; break;
					case 2: a = "We’ve got a constant flow of Gobby Merchants, new Townsfolk…"; break;
					case 3: a = "I think it’s time I share with you my latest Blueprint!!!"; break;
					
					// Unlock with 93, stage 19 now, and 20 stored for tomorrow. This is the same
					// unlock pattern as the earlier stages.
					case 4: a = "#unlock"; Camera.main.SendMessage("Unlock", 93); LevelUp(); SetTomorrowLevel(20); break;
					default: a = "*"; break;
				} break;


				case 19: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "The Town Square is a perfect spot for special events."; break;
					case 1: a = "As long as " + TownName() + " has one built, we can celebrate holidays!"; break;
					default: a = "*"; break;
				} break;


				case 20: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Dudley was telling me about your guys’ first fishing trip!"; break;
					// Portrait sends the given string as a message name to the main camera. A
					// component on that camera's object needs a method named exactly
					// WillowLaughing to receive it.
					case 1: a = "He said you fell into the water… Because you were afraid of a fish!"; Portrait("WillowLaughing"); break;
					case 2: a = "Hard to believe that was the hero who defeated the Dark Wizard!"; LevelUp(); SetTomorrowLevel(22); break;
					default: a = "*"; break;
				} break;


				case 21: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Maybe we should go fishing together sometime."; break;
					case 1: a = "I’ll be sure not to scare you with a fish, though."; Portrait("WillowLaughing"); break;
					default: a = "*"; break;
				} break;


				case 22: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Before coming to " + TownName() + " I lived in Alexandria."; break;
					case 1: a = "It’s a big city on the eastern side of Solemn."; break;
					case 2: a = "Maybe we can visit there together some day!"; LevelUp(); SetTomorrowLevel(24); break;
					default: a = "*"; break;
				} break;


				case 23: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "That Well seems really deep. I wonder how far down it goes?"; break;
					case 1: a = "There's probably something we could throw down there..."; break;
					default: a = "*"; break;
				} break;


				case 24: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Wanna know what my perfect day looks like?"; break;
					case 1: a = "Drink a cup of coffee, go for a jog, chop some wood, then study Blueprints!"; break;
					case 2: a = "Having a daily routine keeps my mind fresh and focused."; break;
					// This is the last scripted index of stage 24, so it carries the stage change;
					// the default only returns "*".
					case 3: a = "I’d love to hear all about your daily routine, too!"; LevelUp(); SetTomorrowLevel(26); break;
					default: a = "*"; break;
				} break;


				case 25: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Dalton showed me his messy room the other day."; break;
					case 1: a = "Can you believe he doesn’t even make his own bed?!"; break;
					case 2: a = "There were even rotten Slimeapple cores littered all over his floor."; break;
					default: a = "*"; break;
				} break;


				case 26: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Hey, uh…"; break;
					case 1: a = "You don’t believe in ghosts, do you?"; break;
					case 2: a = "They totally don’t exist… Right??"; break;
					case 3: a = "RIGHT!?!?"; break;
					default: a = "*"; break;
				} break;


				case 27: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Hmm..."; break;
					case 1: a = string.Empty; break;
					case 2: a = string.Empty; break;
					default: a = "*"; break;
				} break;


				case 28: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Hey."; break;
					case 1: a = string.Empty; break;
					case 2: a = string.Empty; break;
					default: a = "*"; break;
				} break;

			} break;
		//*********************************//


			case "Willow0":
			// A separate conversation that still counts as Willow, number 1. It does not read
			// townsfolkLevel, only tdc, so it plays the same way whatever Willow's stage is.
			curTownsfolk = 1;

			switch(GameScript.tdc) {
				case 0: a = "#!"; break;
				case 1: a = "This house is perfect for a great hero like you."; break;
				case 2: a = "But... It is a little empty!"; break;
				case 3: a = "#faceLeft"; break;
				case 4: a = "#faceRight"; break;
				case 5: a = "#faceDown"; break;
				case 6: a = "You should start by building a bed!"; break;
				
				// This sets the heart-EXP target directly without calling LevelUp, so Willow's
				// stage stays the same. The unlock ends the talk, so the cutscene flag is set here.
				case 7: a = "#unlock"; GameScript.townsfolkToAddHeartEXP = curTownsfolk; Camera.main.SendMessage("Unlock", 200); GameScript.cutsceneLevel[2] = 1; break;
				default: a = "*"; break;
			} break;


			case "Willow1":
			// Another stage-independent conversation for Willow, selected by its own key and
			// driven only by tdc.
			curTownsfolk = 1;

			switch(GameScript.tdc) {
				case 0: a = "#!"; break;
				case 1: a = "Whoa!!! Your building skills never cease to amaze me!"; break;
				case 2: a = "#faceLeft"; break;
				case 3: a = "#faceRight"; break;
				case 4: a = "#faceDown"; break;
				case 5: a = "Great work. Now you can sit in that chair and write rules for " + TownName() + "."; break;
				case 6: a = "More Fruit Trees, more crops, more fish in our ponds…"; break;
				// Unlike Willow0, this calls LevelUp, so Willow's stage rises by one from whatever
				// it is, and 14 is stored as tomorrow's stage.
				case 7: a = "It's all up to you, " + Name() + "!"; LevelUp(); SetTomorrowLevel(14); break;
				default: a = "*"; break;
			} break;


			case "Dalton":
				curTownsfolk = 2;

			// townsfolkLevel[2] holds Dalton's stage. As with Willow, a stage with no case returns
			// the empty string.
			switch (GameScript.townsfolkLevel[curTownsfolk]) {
				case 1: //Start
				switch(GameScript.tdc) {
					case 0: a = "#!"; break;
					case 1: a = "Whoa, so the rumors are true…"; break;
					case 2: a = "It’s… really YOU!!!"; break;
					case 3: a = Name() + ", our savior from the Dark Wizard, is alive after all!"; break;
					
					case 4: a = "#?"; break;
					case 5: a = "What? You don’t recognize me???"; break;
					case 6: a = "But we did so many quests together..."; break;
					case 7: a = "Hmm… Maybe the Dark Wizard’s magic wiped away your memory."; break;
					
					case 8: a = "Well in any case, this is cause for celebration."; break;
					case 9: a = "I’ve decided I’m moving into town right away."; break;
					case 10: a = "I’ll help you regain your memory, " + Name() + "!"; break;
					
					case 11: a = "Hopefully you can remember all of the funny jokes I told you on our past adventures."; break;
					
					// Unlock with 62, stage 2 now, 3 stored for tomorrow.
					case 12: a = "#unlock"; Camera.main.SendMessage("Unlock", 62); LevelUp(); SetTomorrowLevel(3); break;
					default: a = "*"; break;
				} break;


				case 2: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Come visit me first thing tomorrow at my house."; break;
					case 1: a = "I have a really neat idea for this town!"; break;
					default: a = "*"; break;
				} break;

				case 3:
				// Stage 3 branches on discoverLevel[62], the same number sent with Unlock at stage
				// 1. Only the value 2 selects the longer branch; any other value gives the short
				// branch, which does not advance the stage.
				if (GameScript.discoverLevel[62] == 2) { //Build House
				switch(GameScript.tdc) {
					case 0: a = "Hey " + Name() + "!"; break;
					case 1: a = "This is a cozy house that you've built for me. Thanks a lot!"; break;
					case 2: a = "Now us heroes finally get a chance to relax."; break;
					// The portrait set here is not undone by this class until later calls:
					// DaltonGulp at index 7 replaces it, and ResetPortrait is sent at index 13.
					case 3: a = "(CRUNCH.)"; Portrait("DaltonEatApple"); break;
					case 4: a = "So I had this really cool idea for " + TownName() + "."; break;
					case 5: a = "But when I woke up, I forgot it!"; break;
					case 6: a = "I guess I’ll just tell you all of the funny jokes I’ve heard since we last met."; break;
					case 7: a = "(GULP)"; Portrait("DaltonGulp"); break;
					case 8: a = "OKAY OKAY OKAY. You ready?!"; break;
					case 9: a = "Two ogres walk into a shop. One says to the other, hey do you think they serve human here?"; break;
					
					case 10: a = "Guess what the the other one says!!!"; break;
					case 11: a = "#!"; Portrait("DaltonBigEyes"); break;
					
					// TownNameUppercase returns the town name in capitals to match the shouted
					// line.
					case 12: a = "WAIT. I JUST REMEMBERED MY IDEA FOR " + TownNameUppercase() + "."; break;
					case 13: a = "This town needs a shop! It would probably attract a lot of travelers!"; ResetPortrait(); break;
					case 14: a = "Each new person could help you regain your memory, too!"; break;
					
					// Unlock with 85, stage 4 now, 5 stored for tomorrow.
					case 15: a = "#unlock"; Camera.main.SendMessage("Unlock", 85); LevelUp(); SetTomorrowLevel(5); break;
					default: a = "*"; break;
				}
				} else { //No House Yet
				// This branch has no side effects, so Dalton stays at stage 3. The longer branch
				// is reached on a later talk once discoverLevel[62] equals 2.
				switch(GameScript.tdc) {
					case 0: a = "Howdy, " + Name() + "!"; break;
					case 1: a = TownName() + " is a really cool name for a town."; break;
					case 2: a = "I'm sure it will attract all sorts of travelers!"; break;
					case 3: a = "By they way, could you please build me a house?"; break;
					case 4: a = "Last night was really uncomfortable... Sleeping on the cold, hard DIRT."; break;
					default: a = "*"; break;
				}
				} break;
				


				case 4:
				// Checks discoverLevel[85], the number sent with Unlock at the end of stage 3's
				// longer branch. Neither branch here changes the stage.
				if (GameScript.discoverLevel[85] == 2) { //Build Shop
				switch(GameScript.tdc) {
					case 0: a = "You built the shop!!!"; break;
					case 1: a = "Meet me inside when you get the chance. I've got some special gifts!"; break;
					default: a = "*"; break;
				}
				} else { //No Shop Yet
				switch(GameScript.tdc) {
					case 0: a = "Oh gosh darn it, now I forgot the second half of that joke."; break;
					case 1: a = "Maybe the Dark Wizard got to my memory, too."; break;
					default: a = "*"; break;
				}
				} break;
				

			
				case 5: //Complete Dalton
				switch(GameScript.tdc) {
					case 0: a = "This shop is perfect!"; break;
					case 1: a = "#faceRight"; break;
					case 2: a = "Oh yeah, I stocked some neat tools. You can have them if you'd like."; break;
					case 3: a = "#moveDown"; break;
					case 4: a = "#moveLeft"; break;
					case 5: a = "Those gloves will be useful for picking fruit and planting crops."; break;
					case 6: a = "#faceRight"; break;
					case 7: a = "that pickaxe will break any stone or ores around here."; break;
					case 8: a = "#faceLeft"; break;
					case 9: a = "And that axe can be used to chop down trees for spare wood!"; break;
					case 10: a = "#moveRight"; break;
					// Runs when this block is entered at index 11 or above: Dalton moves to stage
					// 6, 7 is stored for tomorrow and cutsceneLevel[1] is set to 1. The next call
					// reads stage 6 at index 12 or more and returns "*", so these effects do not
					// repeat within that run.
					default: a = "*"; LevelUp(); SetTomorrowLevel(7); GameScript.cutsceneLevel[1] = 1; break;
				} break;
				

			
				case 6: //After Shop
				switch(GameScript.tdc) {
					case 0: a = "Now that my shop is open, I’ll have to stock it with interesting items everyday."; break;
					case 1: a = "But this is a limited demo so that probably won't be happening."; break;
					case 2: a = "Thanks again for your help. I’m sure this will attract new travelers to " + TownName() + "!"; break;
					default: a = "*"; break;
				} break;
				

				case 7:
				switch(GameScript.tdc) {
					// DaltonStung is sent as a message name; stage 8 sends it again at index 0, so
					// the portrait is set whichever of the two stages is entered.
					case 0: a = "Hey " + Name() + "."; Portrait("DaltonStung"); break;
					case 1: a = "I know, I know. My face looks terrible…"; break;
					case 2: a = "This morning I was trying to pick some weeds around my house and…"; break;
					case 3: a = "…A big Dragonwasp stung me right in the face!!!"; break;
					case 4: a = "I’m going to craft a Bug Net and I’ll catch every last one of those bugs!"; LevelUp(); SetTomorrowLevel(9); break;
					default: a = "*"; break;
				} break;
				

			
				case 8:
				switch(GameScript.tdc) {
					case 0: a = "Give me some time to craft that Bug Net."; Portrait("DaltonStung"); break;
					case 1: a = "My face hurts too much right now to move much..."; break;
					default: a = "*"; break;
				} break;
				

			
				case 9: //Complete Dalton II
				switch(GameScript.tdc) {
					case 0: a = "Yo " + Name() + "!"; break;
					case 1: a = "I fixed my face! Can you tell?"; break;
					case 2: a = "Also, I made some Bug Nets so that we can catch all of those pesky Dragonwasps."; break;
					case 3: a = "Here, you can have the good one!"; break;
					// Unlock with 369, stage 10 now, 11 stored for tomorrow.
					case 4: a = "#unlock"; Camera.main.SendMessage("Unlock", 369); LevelUp(); SetTomorrowLevel(11); break;
					default: a = "*"; break;
				} break;
				

			
				case 10:
				switch(GameScript.tdc) {
					case 0: a = "There are all kinds of bugs that can appear in town."; break;
					case 1: a = "It really depends on the time of day and season."; break;
					default: a = "*"; break;
				} break;
				

			
				case 11:
				switch(GameScript.tdc) {
					case 0: a = "Remember that time we found a treasure chest in the Dirboros Desert?"; break;
					case 1: a = "A whole airship was buried under the sand!"; break;
					case 2: a = "Then we got attacked by that enormous Dune Worm all thanks to me…"; break;
					case 3: a = "We sure had a grand adventure together, " + Name() + "."; LevelUp(); SetTomorrowLevel(13); break;
					default: a = "*"; break;
				} break;
				

			
				case 12:
				switch(GameScript.tdc) {
					case 0: a = "Did you know that you can turn ores into bars at the Smelter?"; break;
					case 1: a = "Wood can be crafted into planks at the Lumber Mill, too."; break;
					default: a = "*"; break;
				} break;
				

			
				case 13:
				switch(GameScript.tdc) {
					case 0: a = "Hey " + Name() + "!"; break;
					case 1: a = "Last night someone was knocking on my door..."; break;
					case 2: a = "But when I checked, nothing was there!"; break;
					case 3: a = "Are you pulling pranks on me?"; LevelUp(); SetTomorrowLevel(15); break;
					default: a = "*"; break;
				} break;
				

			
				case 14: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "I ate a bug once."; break;
					default: a = "*"; break;
				} break;
				

				case 15: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "OH MY GOODNESS YOU HAVE TO HELP ME."; Portrait("DaltonBigEyes"); break;
					case 1: a = "LAST NIGHT SOMETHING KNOCKED ON MY WINDOW AND..."; break;
					case 2: a = "...IT LOOKED LIKE A SCARY GHOST!!!"; LevelUp(); SetTomorrowLevel(17); break;
					// The default also sends ResetPortrait. It runs whenever this block is entered
					// at index 3 or above.
					default: a = "*"; ResetPortrait(); break;
				} break;
				

			
				case 16: //Rebuild
				switch(GameScript.tdc) {
					// Sends ResetPortrait on the first line of stage 16, so this stage starts from
					// the reset portrait when entered at index 0.
					case 0: a = "I'm going to get to the bottom of this mystery."; ResetPortrait(); break;
					case 1: a = "Tonight I'm sleeping with my Bug Net right under my pillow!"; break;
					default: a = "*"; break;
				} break;
				

			
				case 17: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "(CRUNCH.)"; Portrait("DaltonEatApple"); break;
					case 1: a = "Oh hey " + Name() + "."; break;
					case 2: a = "This is the time of day where I eat Slimeapples."; break;
					case 3: a = "You can have one if you want."; break;
					// GiveItem packs id 60 and count 1 into one message. It runs in the same
					// statement as the portrait change, LevelUp and the tomorrow stage 19.
					case 4: a = "(GULP)"; Portrait("DaltonGulp"); GiveItem(60, 1); LevelUp(); SetTomorrowLevel(19); break;
					default: a = "*"; break;
				} break;
				

			
				case 18: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = TownName() + " is such a relaxing town."; break;
					case 1: a = "Everyone here is nice and I can catch all of the bugs I want!"; break;
					case 2: a = "Hanging out with you again is also like the coolest thing ever, too."; break;
					default: a = "*"; break;
				} break;
				

			
				case 19: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "I'm too tired to do anything today."; break;
					case 1: a = "Last night I tried to run around every building in " + TownName() + "."; LevelUp(); SetTomorrowLevel(21); break;
					default: a = "*"; break;
				} break;
				

			
				case 20: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "I want to be like you, " + Name() + "."; break;
					case 1: a = "Everybody likes you so much and you seem to inspire people so easily!"; break;
					default: a = "*"; break;
				} break;
				

			
				case 21: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Helloooooowowowo."; break;
					case 1: a = "How youuuu dooING gubgub WAGALAGALAGA!?"; Portrait("DaltonBigEyes"); break;
					case 2: a = "I'm trying to come up with my own new language."; ResetPortrait(); break;
					default: a = "*"; break;
				} break;
				

			
				case 22: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = string.Empty; break;
					case 1: a = string.Empty; break;
					case 2: a = string.Empty; break;
					default: a = "*"; break;
				} break;
			} break;
		//*********************************//


			case "Dudley":
			curTownsfolk = 3;

			// townsfolkLevel[3] holds Dudley's stage.
			switch (GameScript.townsfolkLevel[curTownsfolk]) {
				case 1: //Start
				switch(GameScript.tdc) {
					case 0: a = Name() + "? Is that really you?"; break;
					case 1: a = "My goodness, how much you've grown!"; break;
					case 2: a = "Willow sent me a letter saying that you survived the fight with the Dark Wizard!"; break;
					case 3: a = "I was so worried about you on your adventures..."; break;
					case 4: a = "Hmm? You don't remember much?"; break;
					case 5: a = "That's okay, " + Name() + ". What matters is the world is safe now because of you."; break;
					case 6: a = "Maybe this old man can lend a hand with rebuilding this town."; break;
					
					// Unlock with 63, stage 2 now, 2 stored for tomorrow as well.
					case 7: a = "#unlock"; Camera.main.SendMessage("Unlock", 63); LevelUp(); SetTomorrowLevel(2); break;
					default: a = "*"; break;
				} break;
				

				case 2: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "I remember the day you first set off on your adventure."; break;
					case 1: a = "My goodness what an exciting day that was!"; break;
					case 2: a = "By the way, come by my house when you get a chance."; break;
					default: a = "*"; break;
				} break;
				

				case 3:
				switch(GameScript.tdc) {
					case 0: a = "Thanks for building a house for me, " + Name() + "."; break;
					case 1: a = "#faceLeft"; break;
					case 2: a = "#faceUp"; break;
					case 3: a = "#faceRight"; break;
					case 4: a = "It is perfect. I think I will make many good memories here."; break;
					case 5: a = "Speaking of memories, do you remember how to fish?"; break;
					case 6: a = "Hmm... So it looks like I'll have to teach you all over again."; break;
					
					// Besides the unlock with 372 and the stage change, this sets cutsceneLevel[3]
					// to 1 in the same step.
					case 7: a = "#unlock"; Camera.main.SendMessage("Unlock", 372); LevelUp(); SetTomorrowLevel(5); GameScript.cutsceneLevel[3] = 1; break;
					default: a = "*"; break;
				} break;
				

			
				case 4: //Fishing
				switch(GameScript.tdc) {
					case 0: a = "Fishing requires a lot of patience."; break;
					case 1: a = "Be sure to cast your line next to a fish, not on top of it."; break;
					case 2: a = "Then you have to wait for the bite before reeling it in!"; break;
					default: a = "*"; break;
				} break;
				

			
				case 5:
				switch(GameScript.tdc) {
					case 0: a = "Do you remember the first time we fished together?"; break;
					case 1: a = "Hmm… That wizard really did a number on you."; break;
					case 2: a = "You were very young then. And for me, I was in my prime!"; break;
					case 3: a = "We went out on my old boat on Lake Okeewokee and fished all day."; break;
					case 4: a = "I had to cover you up with cold towels because of your sun burns!"; break;
					case 5: a = "We still had a lot of fun out on the water, though."; break;
					case 6: a = "And now because of you, folks everywhere can have days like those again."; LevelUp(); SetTomorrowLevel(7); break;
					default: a = "*"; break;
				} break;
				

			
				case 6:
				switch(GameScript.tdc) {
					case 0: a = "Willow sure talks about you a lot."; break;
					case 1: a = "She says you really inspire the people around you. I very much agree!"; break;
					default: a = "*"; break;
				} break;
				

			
				case 7:
				switch(GameScript.tdc) {
					case 0: a = "Hey " + Name() + ". I forgot to tell you something yesterday."; break;
					case 1: a = "While you were out adventuring, this old man found his green thumb!"; break;
					case 2: a = "I grew all types of veggies on my old farm. It was quite rewarding."; break;
					case 3: a = "In case you wanted to try growing some crops, I wanted to give you this."; break;
					// LevelUp here has no SetTomorrowLevel, so stage 8 follows directly. Since tdc
					// is then 5 and stage 8 ends at index 2, a further call answers "*".
					case 4: a = "#unlock"; Camera.main.SendMessage("Unlock", 1); LevelUp(); break;
					default: a = "*"; break;
				} break;
				

			
				case 8:
				switch(GameScript.tdc) {
					// Items are given as each line is returned, one call per line: index 0 sends
					// id 2 with count 20, and index 1 sends id 70 with count 6.
					case 0: a = "First you place some Tilled Soil down, then you place some crops ontop!"; GiveItem(2, 20); break;
					case 1: a = "Make sure you don't place anything one space above or below crops, or else they won't grow."; GiveItem(70, 6); break;
					// Unlock with 40, stage 9 now, 10 stored for tomorrow.
					case 2: a = "#unlock"; Camera.main.SendMessage("Unlock", 40); LevelUp(); SetTomorrowLevel(10); break;
					default: a = "*"; break;
				} break;
				

			
				case 9: //After Crops
				switch(GameScript.tdc) {
					case 0: a = "Carrots take about 2 days to grow."; break;
					case 1: a = "You can sell them for Dewdrops or use them as cooking materials."; break;
					case 2: a = "Mmmm… Carrot Cake sure sounds good right about now."; break;
					default: a = "*"; break;
				} break;
				

			
				case 10: //Early Rebuild
				switch(GameScript.tdc) {
					case 0: a = "I’ve traveled quite a bit since you defeated the Dark Wizard."; break;
					case 1: a = "Many towns are rebuilding and people are rejoicing that we finally have peace again."; LevelUp(); SetTomorrowLevel(12); break;
					default: a = "*"; break;
				} break;
				

			
				case 11: //Early Rebuild
				switch(GameScript.tdc) {
					case 0: a = "That Dalton fellow is a very loyal friend of yours."; break;
					case 1: a = "He said he wants to surprise you with a special gift one day."; break;
					default: a = "*"; break;
				} break;
				

			
				case 12: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Weeds are common all over Solemn. They seem to spring up here almost everyday."; break;
					case 1: a = "If I were you, I'd pick them all and sell them to the Gobby Merchants at the Marketplace."; break;
					case 2: a = "You could make quite a few Dewdrops for yourself!"; LevelUp(); SetTomorrowLevel(14); break;
					default: a = "*"; break;
				} break;
				

			
				case 13: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Everyday you can work on getting better at your hobbies."; break;
					case 1: a = "If you level up your hobbies, special travelers may visit " + TownName() + "!"; break;
					default: a = "*"; break;
				} break;
				

			
				case 14: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = string.Empty; break;
					case 1: a = string.Empty; break;
					case 2: a = string.Empty; break;
					case 3: a = string.Empty; break;
					default: a = "*"; break;
				} break;
				

			
				case 15: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = string.Empty; break;
					case 1: a = string.Empty; break;
					case 2: a = string.Empty; break;
					case 3: a = string.Empty; break;
					default: a = "*"; break;
				} break;
				

			
				case 16: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = string.Empty; break;
					case 1: a = string.Empty; break;
					case 2: a = string.Empty; break;
					case 3: a = string.Empty; break;
					default: a = "*"; break;
				} break;
				

			
				case 17: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = string.Empty; break;
					case 1: a = string.Empty; break;
					case 2: a = string.Empty; break;
					case 3: a = string.Empty; break;
					default: a = "*"; break;
				} break;
				

			
				case 18: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = string.Empty; break;
					case 1: a = string.Empty; break;
					case 2: a = string.Empty; break;
					case 3: a = string.Empty; break;
					default: a = "*"; break;
				} break;
			} break;
		//*********************************//

 
			/*    Tier 2 Townsfolk    */

			//----- LAURA START -----//


			case "Laura":
			curTownsfolk = 4;

			// townsfolkLevel[4] holds Laura's stage.
			switch (GameScript.townsfolkLevel[curTownsfolk]) {
				case 1: //Start
				switch(GameScript.tdc) {
					case 0: a = "My notebook… I just had it in my bag!"; break;
					case 1: a = "How could I have misplaced it? All of my precious records are in there…"; break;
					case 2: a = "It’s not here on the ground. Maybe I… Dropped it over there?? Maybe I-"; break;
					
					case 3: a = "#!"; break;
					case 4: a = "Oh... Hello."; break;
					case 5: a = "Sorry I didn’t see you there. I get lost in my thoughts sometimes."; break;
					case 6: a = "I’m Laura. I’m a researcher of everything in Solemn."; break;
					case 7: a = "As you probably overheard, I’ve misplaced my notebook."; break;
					case 8: a = "If you see one laying around, please let me know!"; break;
					case 9: a = "I’ll be back later. I’m going to take one more look in the forest."; break;
					
					// The cue is returned with LevelUp to stage 2 and no tomorrow stage.
					case 10: a = "#LauraDisappear"; LevelUp(); break;
					default: a = "*"; break;
				} break;
				

				// Stage 2 has no lines: a stays empty for every index while tdc still increases.
				case 2:
				break;
				

				case 3:
				switch(GameScript.tdc) {
					case 0: a = "Sigh… I couldn’t find it…"; Portrait("LauraMessy"); break;
					case 1: a = "I climbed on trees, crawled through caves, I even fell into a-"; break;
					
					case 2: a = "#!"; break;
					case 3: a = "Is that my notebook? YOU FOUND IT!!!"; break;
					case 4: a = "All of my notes and research has been fully recovered right here in-"; break;
					
					case 5: a = "#?"; break;
					case 6: a = "Oh… Oh no! It’s unreadable…"; Portrait("LauraMessySad"); break;
					case 7: a = "All of the pages are soaking wet!"; break;
					case 8: a = "It looks like I’m going to have to start all over."; break;
					
					case 9: a = "Wait, what if you helped me with my research!?"; Portrait("LauraMessy"); break;
					case 10: a = "If we worked together, we could record our findings twice as fast."; break;
					case 11: a = "It’s settled. I’m moving into your town!"; break;

					// This unlock line sends 64 but calls neither LevelUp nor SetTomorrowLevel, so
					// Laura stays at stage 3 and higher indices in this block return "*".
					case 12: a = "#unlock"; Camera.main.SendMessage("Unlock", 64); break;
					default: a = "*"; break;
				} break;
				

			
				case 4:
				switch(GameScript.tdc) {
					case 0: a = "Do you remember the first time we fished together?"; break;
					case 1: a = "Hmm… That wizard really did a number on you."; break;
					case 2: a = "You were very young then. My knees worked better, too."; break;
					case 3: a = "We went out on my old boat on Lake Okeewokee and fished all day."; break;
					case 4: a = "I had to cover you up with cold towels because of your sun burns!"; break;
					case 5: a = "And now because of you, folks everywhere can have days like those again."; LevelUp(); SetTomorrowLevel(5); break;
					default: a = "*"; break;
				} break;
				

			
				case 5:
				switch(GameScript.tdc) {
					case 0: a = "Willow sure talks about you a lot."; break;
					case 1: a = "She says you inspire others to be better. I can't say I disagree!"; break;
					default: a = "*"; break;
				} break;
			} break;
		//*********************************//


			case "Bubsy":
			curTownsfolk = 5;

			// townsfolkLevel[5] holds Bubsy's stage, so the GameScript arrays need at least six
			// elements.
			switch (GameScript.townsfolkLevel[curTownsfolk]) {
				case 1: //Start
				switch(GameScript.tdc) {
					case 0: a = "Hello there!"; break;
					case 1: a = "I’m Bubsy, an aspiring chef who wants to create the best food in all of Solemn."; break;
					case 2: a = "Word travels fast, and I heard our hero is building a town."; break;
					case 3: a = "I just had to come see it myself. " + TownName() + " is really looking amazing!"; break;
					case 4: a = "But… There’s not much to eat here."; break;
					case 5: a = "I’m sure my signature Slime Pudding or my Bubbly Dragon drink would satisfy the Townsfolk!"; break;
					case 6: a = "So? Whaddya say? How about we work together to make some delicious recipes?"; break;
					
					// Unlock with 66, stage 2 now, 3 stored for tomorrow.
					case 7: a = "#unlock"; Camera.main.SendMessage("Unlock", 66); LevelUp(); SetTomorrowLevel(3); break;
					default: a = "*"; break;
				} break;
				

				case 2: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Sometimes when I’m lonely I eat a lot of sweets..."; break;
					default: a = "*"; break;
				} break;
				

			
				case 3: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Hey " + Name() + ". I just wanted to say thank you for letting me stay in your town."; break;
					case 1: a = "The people here are so nice!"; break;
					case 2: a = "Willow and Dalton gave me some food requests this morning."; break;
					case 3: a = "I think we need to get cooking right away!"; break;

					// Unlock with 80, stage 4 now, 5 stored for tomorrow.
					case 4: a = "#unlock"; Camera.main.SendMessage("Unlock", 80); LevelUp(); SetTomorrowLevel(5); break;
					default: a = "*"; break;
				} break;
				

			
				case 4: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "Brownies are one of my favorite desserts."; break;
					case 1: a = "I like to eat them with a cup of coffee on rainy days."; break;
					default: a = "*"; break;
				} break;
				

			
				case 5: //Rebuild
				switch(GameScript.tdc) {
					case 0: a = "We should cook together one day, " + Name() + "!"; break;
					case 1: a = "But for now, I want to do absolutely nothing because this is a demo."; break;
					default: a = "*"; break;
				} break;
			} break;
		//*********************************//


		default: //In Case of Errors
		// An unknown name gets two generic lines and then "*", with curTownsfolk left at 0 and no
		// state changed.
		switch(GameScript.tdc) {
			case 0: a = "Hello. This is a generic dialogue blurp."; break;
			case 1: a = "Wow, you're really THE " + Name() + "?"; break;
			default: a = "*"; break;
		}
		break;
		}

		// The index advances on every call, whatever branch ran and even when the returned text is
		// empty. Nothing in this class sets it back to 0.
		GameScript.tdc+=1;

		return a;
	}
	/// <summary>
	/// Recognizes thirteen names but returns the empty string for each of them and for any other
	/// name. The only effect is resetting curTownsfolk to 0, not to the character's number.
	/// </summary>
	public string GetMorningBlurp (string name) {
		
		string a = string.Empty;
		curTownsfolk = 0;
		
		switch (name) {
			case "Willow": break;
			case "Dalton": break;
			case "Dudley": break;
			case "Laura": break;
			case "Ash": break;
			case "Bubsy": break;
			case "Lilith": break;
			case "Zana": break;
			case "Derric": break;
			case "Toby": break;
			case "Alice": break;
			case "Nathan": break;
			case "Maximilian": break;
		}
		
		return a;
	}
	/// <summary>
	/// Same shape as GetMorningBlurp: always returns the empty string and leaves curTownsfolk at 0.
	/// </summary>
	public string GetDayBlurp (string name) {
		
		string a = string.Empty;
		curTownsfolk = 0;
		
		switch (name) {
			case "Willow": break;
			case "Dalton": break;
			case "Dudley": break;
			case "Laura": break;
			case "Ash": break;
			case "Bubsy": break;
			case "Lilith": break;
			case "Zana": break;
			case "Derric": break;
			case "Toby": break;
			case "Alice": break;
			case "Nathan": break;
			case "Maximilian": break;
		}
		
		return a;
	}
	/// <summary>
	/// Same shape as GetMorningBlurp: always returns the empty string and leaves curTownsfolk at 0.
	/// </summary>
	public string GetNightBlurp (string name) {
		
		string a = string.Empty;
		curTownsfolk = 0;
		
		switch (name) {
			case "Willow": break;
			case "Dalton": break;
			case "Dudley": break;
			case "Laura": break;
			case "Ash": break;
			case "Bubsy": break;
			case "Lilith": break;
			case "Zana": break;
			case "Derric": break;
			case "Toby": break;
			case "Alice": break;
			case "Nathan": break;
			case "Maximilian": break;
		}
		
		return a;
	}
	/// <summary>
	/// Same shape as GetMorningBlurp: always returns the empty string and leaves curTownsfolk at 0.
	/// </summary>
	public string GetSpecialBlurp (string name) {
		
		string a = string.Empty;
		curTownsfolk = 0;
		
		switch (name) {
			case "Willow": break;
			case "Dalton": break;
			case "Dudley": break;
			case "Laura": break;
			case "Ash": break;
			case "Bubsy": break;
			case "Lilith": break;
			case "Zana": break;
			case "Derric": break;
			case "Toby": break;
			case "Alice": break;
			case "Nathan": break;
			case "Maximilian": break;
		}
		
		return a;
	}


	/// <summary>
	/// SendMessage passes a single argument, so the id and the count are packed into one
	/// two-element array: element 0 is id, element 1 is count. For example, GiveItem(2, 20) sends {2,
	/// 20}.
	/// </summary>
	void GiveItem(int id, int count) {
		// Camera.main looks up the camera tagged MainCamera, so this and the other message helpers
		// need such a camera in the scene.
		Camera.main.SendMessage("AddItemMsg", new int[] {id, count});
	}


	/// <summary>
	/// Each of these getters reads a MenuScript static field at call time; nothing is cached in
	/// this class.
	/// </summary>
	string Title() {
		return MenuScript.title;
	}
	string Name() {
		return MenuScript.playerName;
	}
	string TownName() {
		return MenuScript.townName;
	}
	string TownNameUppercase() {
		// ToUpper uses the current culture's casing rules.
		return MenuScript.townName.ToUpper();
	}
	/// <summary>
	/// Raises the current character's stage by one and names that character as the one to receive
	/// heart EXP. GetDialogueText chooses the stage before any line runs, so the new stage applies
	/// from the next call, which continues at the current tdc. Example: Dalton at stage 1 with tdc
	/// 12 ends the call at stage 2 with tdc 13.
	/// </summary>
	void LevelUp() {
		GameScript.townsfolkLevel[curTownsfolk]+=1;
		GameScript.townsfolkToAddHeartEXP = curTownsfolk;
	}
	/// <summary>
	/// Only writes the value into townsfolkTomorrowLevel for whichever number curTownsfolk holds;
	/// the current stage is left unchanged.
	/// </summary>
	void SetTomorrowLevel(int level) {
		GameScript.townsfolkTomorrowLevel[curTownsfolk] = level;
	}
	void ResetPortrait() {
		// Sends the ResetPortrait message with no argument to the main camera.
		Camera.main.SendMessage("ResetPortrait");
	}
	void Portrait(string s) {
		// The string is the message name itself, for example DaltonGulp.
		Camera.main.SendMessage(s);
	}
}
