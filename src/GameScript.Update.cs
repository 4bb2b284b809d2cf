/*
 * Runs the game's per-frame input handling. Update checks debug hotkeys, restores UI focus and
 * refreshes the raycasts of the player's tile, then sends Submit presses, held Submit/X,
 * Cancel-type presses and button releases to build, dialogue, menu and interaction handlers. All
 * state is shared through GameScript's fields. Flags such as building, inEditMode, interacting and
 * doneFading, together with which menu GameObjects are active, decide the branch, and the order of
 * each if/else chain sets priority. The probe helpers at the end work out whether the point under
 * the player has water, its height and whether it is occupied, and ElevateTile rewrites the height
 * tilemaps and charges the build cost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;
using TMPro;
using System.Xml.Serialization;
using UnityEngine.EventSystems;

public partial class GameScript : MonoBehaviour {
	/// <summary>
	/// The top-level blocks are separate ifs rather than one chain. On the frame a button goes
	/// down, GetButtonDown and GetButton are both true, so one Submit press reaches both the press
	/// handler and the held handler in that frame. The guards canPlaceTile,
	/// justPlacedPickedUpObject and the type markers keep held edits from repeating, and they are
	/// cleared again on release.
	/// </summary>
	void Update () {

        // Lerp with t = deltaTime * 8 closes about 8 * dt of the remaining gap each frame, roughly
        // 13% at 60 fps, so the selector trails the player smoothly. When dt reaches 0.125 or
        // more, t is clamped to 1 and it snaps straight onto the player.
        if (editRoomSelector.activeSelf == true)
        {
            editRoomSelector.transform.position = Vector3.Lerp(editRoomSelector.transform.position, playerTransform.position, Time.deltaTime * 8);
        }

        // Debug hotkeys work only while debugMode is set. Each key uses GetKeyDown, so holding a
        // key fires its action once.
        if (debugMode)
        {
            if (Input.GetKeyDown(KeyCode.P))
            {
                SaveGame();
            }
            if (Input.GetKeyDown(KeyCode.L))
            {
                LoadMap();
            }
            if (Input.GetKeyDown(KeyCode.O))
            {
                WipeMap();
            }
            if (Input.GetKeyDown(KeyCode.I))
            {
                AddRandomItemToInventory();
            }
            if (Input.GetKeyDown(KeyCode.U))
            {
                mapDataObjectString = ScanMapForObjects();
            }
            if (Input.GetKeyDown(KeyCode.J))
            {
                indoorMapDataObjectString = ScanIndoorMapForObjects();
            }
            if (Input.GetKeyDown(KeyCode.N))
            {
                AddDayEXP(10);
            }
            if (Input.GetKeyDown(KeyCode.Alpha9))
            {
                GetTrueTileIndex(playerTransform.position);
            }
            if (Input.GetKeyDown(KeyCode.Alpha0))
            {
                StartCoroutine(GoToSleep());
            }
            if (Input.GetKeyDown(KeyCode.B))
            {
                ShufflePortraits();
            }
            if (Input.GetKeyDown(KeyCode.T))
            {
                AddToolLevels();
            }
            if (Input.GetKeyDown(KeyCode.F))
            {

                // Marks a fixed set of donation slots as donated, so museumDonatedItem needs at
                // least 93 entries.
                museumDonatedItem[0] = true;
                museumDonatedItem[3] = true;
                museumDonatedItem[6] = true;
                museumDonatedItem[90] = true;
                museumDonatedItem[91] = true;
                museumDonatedItem[92] = true;
            }
            if (Input.GetKeyDown(KeyCode.V))
            {
                // V steps timeScale through 1, 2 and 3, then back to 1. Any other current value
                // falls to the else branch and is reset to 1. Exact float comparison works here
                // because only these whole numbers are assigned.
                if (Time.timeScale == 1)
                {
                    Time.timeScale = 2;
                }
                else if (Time.timeScale == 2)
                {
                    Time.timeScale = 3;
                }
                else
                {
                    Time.timeScale = 1;
                }
            }
            if (Input.GetKeyDown(KeyCode.C))
            {
                UnlockAllDiscoverLevel();
            }
            if (Input.GetKeyDown(KeyCode.M))
            {
                RandomizeCharacter();
            }
            // "X" here is a named input button, separate from KeyCode.X used by the held-build
            // check. Both GetComponentInChildren calls find the same first SpriteRenderer, so its
            // flipX is toggled on every press.
            if (Input.GetButtonDown("X"))
            {
                if (tempObjectToPlace != null)
                {
                    tempObjectToPlace.GetComponentInChildren<SpriteRenderer>().flipX = !tempObjectToPlace.GetComponentInChildren<SpriteRenderer>().flipX;
                }
            }
            if (Input.GetKeyDown(KeyCode.Q))
            {
                // Starts at index 1, so townsfolkLevel[0] is left as it is, and the array needs at
                // least 16 entries.
                for (int i = 1; i < 16; i++)
                {
                    townsfolkLevel[i] = 1;
                }
            }
            if (Input.GetKeyDown(KeyCode.G))
            {

                // Adds 4 to each of the first 10 temporary hobby EXP entries on every press.
                for (int i = 0; i < 10; i++)
                {
                    hobbyEXPTemp[i] += 4;
                }
            }
            if (Input.GetKeyDown(KeyCode.H))
            {

                // Unlike the Q loop, this one starts at 0 and covers 15 entries.
                for (int i = 0; i < 15; i++)
                {
                    townsfolkHeartEXPTemp[i] += 4;
                }
            }
        }

        // Called every frame, ahead of the input branches, so a menu that lost focus gets it back
        // before any press is handled.
        AlwaysSelectedButton();
        // Recomputes objCheckRayHit, hoveringOverObj, nonEmptySpaceHit and overStairsOrFlooring
        // for the current tile. The build branches below all read these values, so this call must
        // stay ahead of them.
        ObjectAndEmptySpaceRaycasts();

        //just entered a new tile
        if (!PlayerController.moving && lastCheckedPos != playerTransform.position)
        {
            // This block runs once per tile arrival: only when the player has stopped and stands
            // somewhere other than lastCheckedPos. SetElevation refreshes elevation, which
            // ElevateTile and the interact check depend on.
            SetElevation();

            // The click plays only while the hover marker is shown.
            if (tileHoverObj.gameObject.activeSelf)
            {
                audio.PlayOneShot(clickSound2, MenuScript.soundEffectsVolume);
            }

            // The hover marker is moved onto the player here. The Submit and held branches compare
            // the two positions, so they do nothing in build mode until this has run for the new
            // tile.
            tileHoverObj.position = playerTransform.position;

            bool overEdge = false;
            // Recording the position is what limits this block to one run per tile. Without it,
            // the arrival work would repeat every frame while standing still.
            lastCheckedPos = playerTransform.position;

            if (building)
            {
                // The move click is skipped on a frame where Submit also went down, so a build
                // press does not stack two sounds.
                if (!Input.GetButtonDown("Submit"))
                {
                    audio.PlayOneShot(clickMove, MenuScript.soundEffectsVolume);
                }

                // loweringTile stays set while a lowering press is held and is cleared on release.
                // While it is set, each new tile reached during the drag is lowered as well.
                if (loweringTile) //dragging mouse lower tile
                {
                    ResetWaterCollider();
                    LowerTile();
                }
            }
            else
            {
                // The neighbour checks run on arrival only outside build mode. The interact branch
                // later reads adjacentObj and adjacentElevation by facingDir.
                AdjacentElevationCheck();
                DoorCheck();
            }
        }
        // Submit does nothing until doneFading is true. The build branch also needs the hover
        // marker on the player's tile and canPlaceTile, which the release handler sets back to
        // true.
        if (Input.GetButtonDown("Submit") && doneFading)
        {
            //Place part
            if (building && tileHoverObj.transform.position == playerTransform.position && canPlaceTile)
            {
                print("Submit. Building.");
                // There are three build outcomes, in priority order. A visible preview object is
                // spawned if the player can afford it. Otherwise, with nothing held, the object
                // under the cursor is removed or picked up depending on curAction. The last branch
                // can run only when pickedUpObj is set.
                if (tempObjectToPlace != null && tempObjectToPlace.activeSelf && canPlaceTile)
                {

                    if (canAffordToBuild == true)
                    {
                        SpawnObject();
                    }
                    else
                    {
                        ErrorMessage("You don't have enough materials!");
                    }
                }
                else if (pickedUpObj == null && canPlaceTile)//destroy part
                {
                    // With nothing held, the cursor raycast hit decides: curAction 1 removes the
                    // object after a yes/no question, and curAction 0 picks it up.
                    if (objCheckRayHit)
                    {
                        if (pickedUpObj == null)
                        {
                            if (curAction == 1 && objCheckRayHit)
                            {
                                //Check tag first
                                GameObject hitObj = objCheckRayHit.collider.transform.gameObject;
                                // Objects tagged as resources, bugs or trees, anything on layer
                                // 13, and objects named "Chest" are refused here. The message
                                // points the player to the normal tool or open action.
                                if (hitObj.tag == "wood" || hitObj.tag == "ore" || hitObj.layer == 13 || hitObj.tag == "bug" || hitObj.tag=="tree")
                                {
                                    ErrorMessage("This object must be harvested with a tool outside of Build Mode!");
                                }
                                else if (hitObj.name == "Chest")
                                {
                                    ErrorMessage("You must open this outside of Build Mode!");
                                }
                                else if (!panelMiniQuestion.activeSelf && !answeringMiniQuestion)
                                {
                                    // objectToDestroy holds the target while the question with id
                                    // 1 waits for an answer. The guard above stops a second
                                    // question from replacing the stored target.
                                    objectToDestroy = objCheckRayHit.collider.transform.gameObject;
                                    AskMiniQuestion("Destroy " + objCheckRayHit.collider.transform.gameObject.name + "?", 1);
                                }
                                

                            }
                            else if (curAction == 0)
                            {
                                // Indoors with curHouse at 20 or more, curAction 0 does nothing.
                                // Everywhere else the hovered object is picked up.
                                if (isIndoor && curHouse >= 20)
                                {

                                }
                                else
                                {
                                    PickupObject();
                                }
                            }

                        }

                    }
                }
                else if (overEdge == false && hoveringOverObj == false && !nonEmptySpaceHit && canPlaceTile)
                {
                    // Reached only while an object is held, on a tile with no hovered object and
                    // no water, so the held object is put down on free ground.
                    PlaceObject();
                }
            }
            else
            {
                // Outside build placement, Submit goes down a priority chain and the first
                // matching state takes it. An open chest is handled first. Build or edit mode then
                // swallows the press, and dialogue and menu states are only checked after the
                // interact test.
                print("interacting :" + interacting + "   talkPhasing:" + talkPhasing + "  menuInteract.activeSelf: " + menuInteract.activeSelf);
                if (openingChest)
                {
                    DestroyChest(curChestObj, curChestIndex);
                }
                else if (inEditMode || building)
                {
                    //Submit does nothing more in edit or build mode
                }
                else if (adjacentObj[facingDir] != null && ((adjacentElevation[facingDir] == elevation) || OnStairs() || fishing) && !menuInteract.activeSelf && !menuTalk.activeSelf && !menuBuildOptions.activeSelf && !menuMain.activeSelf && !menuInventory.activeSelf && !interacting && !menuKeyboard.activeSelf && !talkPhasing && !menuUnlock.activeSelf)
                {
                    // Interacting needs a neighbour in facingDir at the same height, unless the
                    // player is on stairs or fishing. No interact, talk, build, main, inventory,
                    // keyboard or unlock overlay may be open, and no talk may be in progress.
                    // Otherwise the press falls to the later branches.
                    Interact();
                    //interact part
                }
                else if (showingDialogue)
                {
                    // A press during the typewriter text finishes it at once. The coroutine is
                    // stopped and maxVisibleCharacters is set to 200, revealing up to 200
                    // characters.
                    print("Stop Coroutine");
                    // StopCoroutine with an IEnumerator stops only the exact instance that was
                    // started, so ShowDialogueCoroutine must hold the one running.
                    StopCoroutine(ShowDialogueCoroutine);
                    Dialogue_Arrow.SetActive(true);
                    txtDialogueText.maxVisibleCharacters = 200;
                    showingDialogue = false;
                    mouth.gameObject.SetActive(false);
                }
                else if (menuEndOfDay.activeSelf && !bEndOfDayConfirm.activeSelf)
                {
                    // End of day is skipped only while its confirm button is hidden, so a press
                    // that should confirm is not taken as a skip.
                    SkipEndOfDay();
                }
                else if (menuUnlock.activeSelf && canAcceptUnlock)
                {
                    // canAcceptUnlock is cleared at once, so a repeated press cannot accept the
                    // unlock twice. townsfolkLevel[3] at 8 opens a scripted talk with tdc reset to
                    // 0 first; any other level ends the conversation.
                    menuUnlock.SetActive(false);
                    canAcceptUnlock = false;
                    if (townsfolkLevel[3] == 8) // change to Dudley if 8 Heart Reach
                    {
                        tdc = 0;
                        TalkToSpecificTownsfolk("Dudley"); // call Dudley to show the dialogue
                    }
                    else
                    {
                        DoneTalking();
                    }

                }
                else if (Dialogue_Arrow.activeSelf && !menuUnlock.activeSelf && canContinueWithConversation && !menuKeyboard.activeSelf)
                {
                    // canContinueWithConversation is cleared before anything else, so this press
                    // is not handled twice. The conversation then ends a self-talk, starts a
                    // hangout, finishes a compliment or moves to the next talk phase.
                    canContinueWithConversation = false;
                    panelTalkAnimator.Play("bacrConfirm");
                    Dialogue_Arrow.SetActive(false);
                    if (talkingToSelf)
                    {
                        DoneTalking();
                    }
                    else if (hangoutTalking)
                    {
                        // Starting a hangout clears the talk flags, and the faced neighbour
                        // becomes hangOutObj. SendMessage with default options expects a receiver,
                        // so that object needs InitAsFollower, and the player object needs
                        // SetFollower.
                        hangoutTalking = false;
                        talking = false;
                        menuOpen = false;
                        talkingToSelf = false;
                        hangingOut = true;
                        hangOutObj = adjacentObj[facingDir];
                        curTownsfolkHangingOut = hangOutObj.name;

                        adjacentObj[facingDir].SendMessage("InitAsFollower");
                        playerTransform.gameObject.SendMessage("SetFollower", adjacentObj[facingDir]);

                        menuTalk.SetActive(false);
                        talkPhasing = false;
                        StartCoroutine(DelayedSetInteracting());
                    }
                    else if (complimenting)
                    {
                        talking = false;
                        menuOpen = false;
                        talkingToSelf = false;

                        // The heart EXP target comes from the neighbour GameObject's name. It gets
                        // 10 points, and complimentedToday is set for the day.
                        townsfolkToAddHeartEXP = GetTownsfolkID(adjacentObj[facingDir].name);

                        AddHeartEXP(townsfolkToAddHeartEXP, 10);
                        complimentedToday = true;
                        menuTalk.SetActive(false);
                        StartCoroutine(DelayedSetInteracting());
                        talkPhasing = false;
                        complimenting = false;
                        // This message uses DontRequireReceiver, so a neighbour without
                        // ResumeRandomLooking does not cause an error.
                        if (adjacentObj[facingDir] != null)
                        {
                            adjacentObj[facingDir].SendMessage("ResumeRandomLooking", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                    else
                    {
                        // With no special talk mode set, the press moves the current townsfolk's
                        // conversation on by starting TalkPhase for curTownsfolkName.
                        StartCoroutine(TalkPhase(curTownsfolkName));
                    }

                }
            }
        }
        // These checks are true on every frame the key or button is held. Terrain edits therefore
        // repeat across frames and across tiles while the player moves, limited only by the
        // per-hold locks.
        if (Input.GetKey(KeyCode.X) || Input.GetButton("Submit"))
        {
            // A held edit needs nothing picked up, no stairs or flooring under the cursor (layer
            // 21), no object just put down in this hold, and the cursor on the player's tile.
            // Indoors a held press changes nothing.
            if (building && canPlaceTile && pickedUpObj == null && doneFading && !overStairsOrFlooring && !justPlacedPickedUpObject && tileHoverObj.transform.position == playerTransform.position && canPlaceTile)
            {
                if (isIndoor)
                {

                }
                else
                {
                    // curAction picks the held gesture: 0 raises, 1 lowers, 2 lays soil (option 1)
                    // or flooring, 3 does nothing, and 4 places a fence only for option 0 on build
                    // page 2.
                    if (curAction == 0) //elevate
                    {
                        //MUST NOT BE OVER EDGE
                        if (overEdge == false && !objCheckRayHit)
                        {
                            // Raising needs an empty tile under the cursor. ElevateTile itself
                            // also checks cost and the one-type-per-hold lock.
                            ElevateTile();
                        }


                    }
                    else if (curAction == 1 && !panelMiniQuestion.activeSelf && !answeringMiniQuestion && !sayingYesToMiniQuestion && canPlaceTile && !objCheckRayHit)//destroy
                    {
                        // Lowering waits while the destroy question is open, being answered, or
                        // has just been answered yes. This keeps a held press that confirmed a
                        // removal from also digging the tile.
                        LowerTile();
                    }
                    else if (curAction == 2 && curBuildOption == 1)//tilled soil
                    {
                        // Option 1 of action 2 lays tilled soil. Any other option under action 2
                        // falls to the flooring branch.
                        PlaceTilledSoil();
                    }
                    else if (curAction == 2)//flooring
                    {
                        PlaceFlooring();
                    }
                    else if (curAction == 3 && overEdge == false)//water tiles
                    {
                        //do nothing
                    }
                    else if (curAction == 4 && overEdge == false && curBuildOption == 0 && curBuildPage == 2)//fences
                    {
                        PlaceFence();
                    }
                }
            }
        }

        // Cancel, Jump and keypad 0 all act as "back", and nothing happens until doneFading is
        // true. Build mode has top priority. After it, the first open overlay in the chain below
        // is closed, and with none open the main menu is opened.
        if (Input.GetButtonDown("Cancel") || Input.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.Keypad0))
        {
            if (doneFading)
            {
                if (building) //cancel building mode
                {
                    // An error toast is dismissed and its hide coroutine stopped. The same press
                    // then carries on to the checks below in this frame.
                    if (errorMessageObj.activeSelf)
                    {
                        audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                        curAudioCounter = 0;
                        StopCoroutine(ErrorMessageCoroutine);
                        errorMessageObj.SetActive(false);
                    }
                    // When a yes/no question is open, back answers no, and nothing else is
                    // cancelled by this press.
                    if (panelMiniQuestion.activeSelf)
                    {
                        audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                        curAudioCounter = 0;
                        NoToMiniQuestion();
                    }
                    else
                    {
                        if (tempObjectToPlace != null)
                        {
                            audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                            curAudioCounter = 0;
                            // Preview objects on layer 25 are deactivated and the reference
                            // cleared instead of destroyed. Other previews are destroyed after the
                            // white square is turned off.
                            if (tempObjectToPlace.layer == 25)
                            {
                                tempObjectToPlace.SetActive(false);
                                tempObjectToPlace = null;
                            }
                            else
                            {
                                DisableWhiteSquare();
                                Destroy(tempObjectToPlace);
                            }

                        }
                        // Build mode is left only with nothing picked up, so a held object has to
                        // be put down first. Because the preview was just cleared above, one press
                        // can both drop the preview and leave build mode.
                        if (pickedUpObj == null)
                        {
                            DisableWhiteSquare();

                            audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                            curAudioCounter = 0;

                            tileHoverObj.gameObject.SetActive(false);
                            editRoomSelector.SetActive(false);
                            curActionObj.SetActive(false);
                            building = false;
                            menuBuildCost.SetActive(false);
                            // The indoor and outdoor branches act the same way: actions 0 and 1
                            // return to the action buttons, and every other action reopens the
                            // build options menu.
                            if (isIndoor)
                            {
                                if (curAction == 0 || curAction == 1)
                                {
                                    //do nothing since no Indoor build menu
                                }
                                else
                                {
                                    menuBuildOptions.SetActive(true);
                                }
                            }
                            else
                            {
                                if (curAction == 0 || curAction == 1)
                                {
                                    // do nothing since no build menu
                                }
                                else
                                {
                                    menuBuildOptions.SetActive(true);
                                }
                            }

                            // The selection is set to null before the new target is chosen.
                            // SetSelectedGameObject does nothing when asked for the object that is
                            // already selected, so clearing first forces the deselect and select
                            // events to fire.
                            if (menuBuildOptions.activeSelf)
                            {
                                DisableMoveArrows();
                                eventSystem.SetSelectedGameObject(null);
                                eventSystem.SetSelectedGameObject(bBuildOption[curBuildOption]);
                                hoveringOverObj = false;
                            }
                            else
                            {
                                DisableMoveArrows();
                                eventSystem.SetSelectedGameObject(null);
                                if (isIndoor)
                                {
                                    eventSystem.SetSelectedGameObject(bActionIndoor[lastSelectedAction]);
                                }
                                else
                                {
                                    eventSystem.SetSelectedGameObject(bAction[lastSelectedAction]);
                                }
                                hoveringOverObj = false;
                            }
                            lastObjTransform = null;
                            audio.PlayOneShot(popSound, MenuScript.soundEffectsVolume);
                            // The game returns to edit mode, and lastEditedPosition is set to a
                            // sentinel instead of a real last position.
                            inEditMode = true;
                            lastEditedPosition = new Vector3(-999, -999, -999);
                        }
                    }



                }
                else if (menuAirBalloon.activeSelf) // quick cancel airballoon
                {
                    menuAirBalloon.SetActive(false);
                    interacting = false;
                }
                else if (fishing)
                {
                    // Back reels in only when canReelIn is set. canReelIn is cleared and
                    // interacting set before ReelIn starts, so a second press cannot start another
                    // reel.
                    if (canReelIn)
                    {
                        interacting = true;
                        canReelIn = false;
                        StartCoroutine(ReelIn());
                    }
                }
                else if (menuJournal.activeSelf) //cancel To Journal Button
                {
                    // From a journal top tab, back closes the journal and focuses the journal
                    // button. From inside the townsfolk or hobbies panel, focus jumps to that
                    // panel's tab, 0 or 1.
                    if (TopJournalButtonSelected())
                    {
                        menuJournal.SetActive(false);
                        eventSystem.SetSelectedGameObject(null);
                        eventSystem.SetSelectedGameObject(bJournal);
                    }
                    else if (panelJournalTownsfolk.activeSelf)
                    {
                        eventSystem.SetSelectedGameObject(null);
                        eventSystem.SetSelectedGameObject(bJournalTop[0]);
                    }
                    else if (panelJournalHobbies.activeSelf)
                    {
                        eventSystem.SetSelectedGameObject(null);
                        eventSystem.SetSelectedGameObject(bJournalTop[1]);
                    }

                }
                else if (menuOptions.activeSelf)
                {
                    audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                    menuOptions.SetActive(false);
                    eventSystem.SetSelectedGameObject(null);
                    eventSystem.SetSelectedGameObject(bOptions);
                }
                else if (menuKeyboard.activeSelf)
                {
                    audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                    curAudioCounter = 0;
                    // In the on-screen keyboard, back deletes a character instead of closing the
                    // keyboard.
                    KeyboardBackspace();

                }
                else if (panelMiniQuestion.activeSelf)
                {
                    audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                    curAudioCounter = 0;
                    NoToMiniQuestion();
                }
                else if (menuTownWishes.activeSelf)
                {
                    audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                    curAudioCounter = 0;
                    menuTownWishes.SetActive(false);
                    eventSystem.SetSelectedGameObject(null);
                }
                else if (menuMail.activeSelf)
                {
                    audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                    curAudioCounter = 0;
                    menuMail.SetActive(false);
                    eventSystem.SetSelectedGameObject(null);
                    interacting = false;
                }
                else if (menuCalendar.activeSelf)
                {
                    audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                    curAudioCounter = 0;
                    menuCalendar.SetActive(false);
                    eventSystem.SetSelectedGameObject(null);
                    interacting = false;
                }
                else if (sitting)
                {
                    StopSitting();
                }
                else if (menuBuildOptions.activeSelf)
                {
                    audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                    curAudioCounter = 0;
                    // From a build top tab, back closes the build options and returns focus to the
                    // last action button. From a build option, it unlocks the 5 build tabs and 10
                    // edit buttons and focuses the tab of curBuildPage.
                    if (TopBuildButtonSelected())
                    {
                        audio.PlayOneShot(popSound, MenuScript.soundEffectsVolume);
                        menuBuildOptions.SetActive(false);
                        eventSystem.SetSelectedGameObject(null);

                        if (isIndoor)
                        {
                            eventSystem.SetSelectedGameObject(bActionIndoor[lastSelectedAction]);
                        }
                        else
                        {
                            eventSystem.SetSelectedGameObject(bAction[lastSelectedAction]);
                        }
                    }
                    else
                    {
                        //unlock the tabs
                        for (int i = 0; i < 10; i++)
                        {
                            if (i < 5)
                            {
                                buildTopObj[i].GetComponent<Button>().interactable = true;
                            }

                            editModeButton[i].interactable = true;

                        }

                        eventSystem.SetSelectedGameObject(null);
                        eventSystem.SetSelectedGameObject(buildTopObj[curBuildPage]);
                    }
                }
                else if (inEditMode) //end edit mode
                {
                    audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                    curAudioCounter = 0;
                    // doneFading is cleared, and Submit and Cancel handling both wait on it, so
                    // neither reacts while StopEditMode runs.
                    doneFading = false;
                    menuMain.SetActive(false);
                    StartCoroutine(StopEditMode());
                }
                else if (menuInventory.activeSelf)
                {
                    audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                    curAudioCounter = 0;
                    // From an inventory top tab, back closes the inventory. While placing an item
                    // stand, the camera is sent back to the player; otherwise the main menu
                    // reopens. From an item, back unlocks the tabs, hides the description and
                    // focuses lastTopInventoryButtonSelected.
                    if (TopButtonSelected())
                    {
                        audio.PlayOneShot(inventorySound, MenuScript.soundEffectsVolume);
                        menuInventory.SetActive(false);
                        if (placingItemStand)
                        {
                            eventSystem.SetSelectedGameObject(null);
                            placingItemStand = false;
                            interacting = false;
                            verticalArrow.SetActive(false);
                            Camera.main.SendMessage("SetTarget", playerTransform);
                        }
                        else
                        {
                            menuMain.SetActive(true);
                            // Only entry 0 of the main and edit buttons is checked as the lock
                            // marker. The loop then unlocks 7 inventory tabs, 5 main buttons, 5
                            // build tabs and 10 edit buttons.
                            if (mainButton[0].interactable == false || editModeButton[0].interactable == false)
                            {
                                for (int i = 0; i < 10; i++)
                                {
                                    if (i < 7)
                                    {
                                        inventoryTopButton[i].GetComponent<Button>().interactable = true;

                                        if (i < 5)
                                        {
                                            mainButton[i].interactable = true;
                                        }
                                    }
                                    if (i < 5)
                                    {
                                        buildTopObj[i].GetComponent<Button>().interactable = true;
                                    }

                                    editModeButton[i].interactable = true;
                                }
                            }
                            eventSystem.SetSelectedGameObject(null);
                            eventSystem.SetSelectedGameObject(bInventory);
                        }

                    }
                    else
                    {
                        //unlock the tabs
                        for (int i = 0; i < 7; i++)
                        {
                            inventoryTopButton[i].GetComponent<Button>().interactable = true;

                            if (i < 5)
                            {
                                mainButton[i].interactable = true;
                            }
                        }

                        panelInventoryDesc.SetActive(false);
                        eventSystem.SetSelectedGameObject(null);
                        eventSystem.SetSelectedGameObject(inventoryTopButton[lastTopInventoryButtonSelected]);
                    }
                }
                else if (menuJournal.activeSelf)
                {
                    audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                    curAudioCounter = 0;
                    menuJournal.SetActive(false);
                    eventSystem.SetSelectedGameObject(null);
                    eventSystem.SetSelectedGameObject(bJournal);
                }
                else if (menuInteract.activeSelf)
                {
                    audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                    curAudioCounter = 0;
                    menuInteract.SetActive(false);
                    menuOpen = false;
                }
                else if (menuMain.activeSelf)
                {
                    audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                    curAudioCounter = 0;

                    menuMain.SetActive(false);

                    menuOpen = false;
                }
                else if (!menuTalk.activeSelf && !interacting)
                {
                    // With no talk menu open and no interaction running, back opens the main menu
                    // with focus on the inventory button.
                    audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
                    curAudioCounter = 0;
                    menuMain.SetActive(true);
                    menuOpen = true;

                    eventSystem.SetSelectedGameObject(null);
                    eventSystem.SetSelectedGameObject(bInventory);
                }
            }


        }
        // Releasing Submit or X ends a held build gesture. It clears every per-hold lock and sets
        // the type markers back to 99, meaning no type chosen.
        if (Input.GetKeyUp(KeyCode.X) || Input.GetButtonUp("Submit"))
        {
            if (building && doneFading)
            {
                // Counts each release made in build mode while not fading.
                releasedButtonCounter++;
                canPlaceTile = true;
                loweringTile = false;
                removingFence = false;
                removingFloor = false;
                placedWaterTile = false;
                sayingYesToMiniQuestion = false;
                justPlacedPickedUpObject = false;
                loweringType = 99;
                elevatingType = 99;
            }
        }
        // The focused object is saved each frame, so AlwaysSelectedButton can give focus back to
        // it once it is lost.
        if (eventSystem.currentSelectedGameObject != null)
        {
            lastSelectedGameObject = eventSystem.currentSelectedGameObject;
        }

        if (menuAirBalloon.activeSelf)
        {


            // While the balloon menu is open, the map panel eases toward solemnMapTarget with the
            // same deltaTime * 8 rate as the edit selector.
            solemnMap.anchoredPosition = Vector3.Lerp(solemnMap.anchoredPosition, solemnMapTarget, Time.deltaTime * 8);
        }
    }

    //airballoon
    public void closeAirBalloonMenu()
    {
        // Does the same as the balloon branch of the Cancel chain, closing the menu and ending the
        // interaction.
        menuAirBalloon.SetActive(false);
        interacting = false;
    }

    private void UnlockAllDiscoverLevel()
    {
        // Sets discoverLevel to 1 at each listed index, so discoverLevel needs more than 342
        // entries.
        int[] discoverLoc = { 0, 1, 2, 20, 21, 22, 40, 41, 42, 43, 60, 61, 62, 63, 64, 80, 81, 82, 83, 84, 85, 86, 100, 101, 120, 121, 122, 123, 124, 125, 140, 141, 142, 143, 144, 145, 160, 161, 162, 163, 164, 165, 200, 201, 202, 203, 204, 205, 220, 221, 222, 240, 241, 242, 243, 244, 245, 260, 261, 280, 281, 282, 320, 321, 322, 340, 341, 342 };

        for (int i = 0; i < discoverLoc.Length; i++)
        {
            discoverLevel[discoverLoc[i]] = 1;
        }
    }

    /// <summary>
    /// A new error is ignored while another is on screen, so a second error within the display time
    /// is dropped, not queued. The coroutine is stored so Cancel in build mode can stop it early.
    /// </summary>
    private void ErrorMessage(string s)
    {
        if (!errorMessageObj.activeSelf)
        {
            pointerHandParentAnim.Play();
            txtErrorMessage.text = s;
            errorMessageObj.SetActive(true);
            audio.PlayOneShot(errorSound, MenuScript.soundEffectsVolume);
            ErrorMessageCoroutine = HideErrorMessage();
            StartCoroutine(ErrorMessageCoroutine);
        }
    }
    IEnumerator HideErrorMessage()
    {
        // WaitForSeconds uses scaled time, so with the debug timeScale of 2 the message stays up
        // about 1.18 real seconds.
        yield return new WaitForSeconds(2.36f);
        errorMessageObj.SetActive(false);
    }
    /// <summary>
    /// Returns the first active child of inventoryParent in hierarchy order. With none active, it
    /// unlocks the 5 build tabs and 10 edit buttons and falls back to build tab 0.
    /// </summary>
    GameObject GetNextActiveButtonInInventory()
    {

        foreach (Transform child in inventoryParent.transform)
        {
            if (child.gameObject.activeSelf == true)
            {
                return child.gameObject;
            }
        }

        for (int i = 0; i < 10; i++)
        {
            if (i < 5)
            {
                buildTopObj[i].GetComponent<Button>().interactable = true;
            }

            editModeButton[i].interactable = true;

        }
        return buildTopObj[0];
    }
    /// <summary>
    /// Works like the inventory version, but over buildIconParent's children, with the same unlock
    /// and the same fallback to build tab 0.
    /// </summary>
    GameObject GetNextActiveButton()
    {
        foreach (Transform child in buildIconParent.transform)
        {
            if (child.gameObject.activeSelf == true)
            {
                return child.gameObject;
            }
        }

        for (int i = 0; i < 10; i++)
        {
            if (i < 5)
            {
                buildTopObj[i].GetComponent<Button>().interactable = true;
            }

            editModeButton[i].interactable = true;

        }

        return buildTopObj[0];
    }

    /// <summary>
    /// Keeps keyboard focus on a button: when the selection has been lost, the last selected
    /// button gets it back. Not while building, where the selection is cleared on purpose, nor
    /// when that button's menu has closed.
    /// </summary>
    void AlwaysSelectedButton()
    {
        if (eventSystem.currentSelectedGameObject == null && !building && lastSelectedGameObject != null && lastSelectedGameObject.activeInHierarchy)
        {
            eventSystem.SetSelectedGameObject(lastSelectedGameObject);
        }
    }

    /// <summary>
    /// True when focus is on one of the 7 inventory tabs rather than in the item list.
    /// </summary>
    bool TopButtonSelected()
    {
        for (int i = 0; i < 7; i++)
        {
            if (eventSystem.currentSelectedGameObject == inventoryTopButton[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when focus is on one of the 5 build tabs rather than on a build option.
    /// </summary>
    bool TopBuildButtonSelected()
    {
        for (int i = 0; i < 5; i++)
        {
            if (eventSystem.currentSelectedGameObject == buildTopObj[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when focus is on one of the 3 journal tabs rather than inside a journal panel.
    /// </summary>
    bool TopJournalButtonSelected()
    {
        for (int i = 0; i < 3; i++)
        {
            if (eventSystem.currentSelectedGameObject == bJournalTop[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Raises the hovered tile by one step, and only when the build can be afforded. Water at -1 is
    /// filled to ground. Height 0 goes to 1, and height 1 goes to 2. SameElevatingType keeps one
    /// held press locked to the first step it took. elevatingType is reset to 99 when Submit or X
    /// is released.
    /// </summary>
    void ElevateTile()
    {
        if (canAffordToBuild)
        {
            print("ElevateTile()");
            // Filling water needs a water tile in the cell under the cursor. The cell is found
            // 0.05 below the hover position, the same offset the raycast probes use.
            if (elevation == -1 && SameElevatingType(0))
            {
                //If there is water, remove water tile
                Vector3Int curTilePos = tilemapElevationEdges1.WorldToCell(tileHoverObj.transform.position - new Vector3(0, 0.05f, 0));
                if (tilemapWater.HasTile(curTilePos))
                {
                    elevatingType = 0;
                    CleanUpFish();
                    audio.PlayOneShot(poofSound0, MenuScript.soundEffectsVolume);
                    tilemapWater.SetTile(curTilePos, null);
                    // placedWaterTile blocks the 0-to-1 raise until release, so filling water and
                    // raising the ground take separate presses. elevation is not changed here, so
                    // it stays -1 until SetElevation runs on the next tile.
                    placedWaterTile = true;
                    ChargeBuildCost();
                }
            }
            else if (elevation == 0 && SameElevatingType(1))
            {
                // elevatingType is set before the checks below, so a hold that only clears
                // flooring or soil is still locked to type 1.
                elevatingType = 1;
                //remove any flooring and tilled soil!
                Vector3Int curTilePos = tilemapElevationEdges1.WorldToCell(tileHoverObj.transform.position - new Vector3(0, 0.05f, 0));
                // Flooring and tilled soil are lifted and given back through AddItem before the
                // ground rises.
                if (tilemapFlooring.HasTile(curTilePos))
                {
                    tilemapFlooring.SetTile(curTilePos, null);
                    AddItem(1, 1);

                }
                // If soil was found, the else-if skips the raise this frame, and the next held
                // frame raises the cleared tile. Flooring alone does not stop it: flooring is
                // removed and the tile raised in the same frame.
                if (tilemapTilledSoil.HasTile(curTilePos))
                {
                    tilemapTilledSoil.SetTile(curTilePos, null);
                    AddItem(2, 1);
                }
                else if (!placedWaterTile && !nonEmptySpaceHit)
                {
                    // elevation is set directly because SetElevation runs only when a new tile is
                    // reached. With elevatingType at 1, SameElevatingType(2) is meant to keep this
                    // hold from also reaching height 2.
                    elevation = 1;
                    audio.PlayOneShot(poofSound0, MenuScript.soundEffectsVolume);
                    tilemapElevationEdges1.SetTile(curTilePos, elevatedEdge1);
                    tilemapElevationHeight1.SetTile(curTilePos, elevatedTile1);
                    ChargeBuildCost();
                }
            }
            else if (elevation == 1 && !nonEmptySpaceHit && SameElevatingType(2))
            {
                // The cell is converted with the height-2 edge tilemap. Flooring and soil are
                // cleared and the tile raised in the same frame, unlike the 0-to-1 step.
                elevatingType = 2;
                //remove any flooring and tilled soil!
                Vector3Int curTilePos = tilemapElevationEdges2.WorldToCell(tileHoverObj.transform.position - new Vector3(0, 0.05f, 0));
                if (tilemapFlooring.HasTile(curTilePos))
                {
                    tilemapFlooring.SetTile(curTilePos, null);
                    AddItem(1, 1);

                }
                if (tilemapTilledSoil.HasTile(curTilePos))
                {
                    tilemapTilledSoil.SetTile(curTilePos, null);
                    AddItem(2, 1);
                }
                elevation = 2;
                audio.PlayOneShot(poofSound0, MenuScript.soundEffectsVolume);
                tilemapElevationEdges2.SetTile(curTilePos, elevatedEdge2);
                tilemapElevationHeight2.SetTile(curTilePos, elevatedTile2);
                ChargeBuildCost();
            }
        }
    }

    bool HasWaterAtPos(Vector3 pos)
    {
        // A Vector2.zero direction with 0 distance tests only the colliders that overlap the point
        // 0.05 below pos. Only layer 14 counts.
        Vector2 rayPoint = new Vector2(pos.x, pos.y - 0.05f);
        RaycastHit2D checkRayHit = Physics2D.Raycast(rayPoint, Vector2.zero, 0f, 1 << 14);

        if (checkRayHit)
        {
            return true;
        }
        return false;
    }

    int GetElevationAtPos(Vector3 pos)
    {
        Vector2 rayPoint = new Vector2(pos.x, pos.y - 0.05f);
        // The probes run in order, and the first hit decides. On layer 11, an object named
        // "ElevationEdges1" means 1 and any other hit means 2. Next, layer 20 at the same point
        // gives 2, and layer 19 at 0.1 below gives 1. With no hit, the result is 0; for example, a
        // point touching only a layer 19 collider returns 1.
        RaycastHit2D checkRayHit = Physics2D.Raycast(rayPoint, Vector2.zero, 0f, 1 << 11);

        if (checkRayHit)
        {
            if (checkRayHit.transform.gameObject.name == "ElevationEdges1")
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
        else
        {
            rayPoint = new Vector2(pos.x, pos.y - 0.05f);
            checkRayHit = Physics2D.Raycast(rayPoint, Vector2.zero, 0f, 1 << 20);
            if (checkRayHit)
            {
                return 2;
            }
            else
            {
                rayPoint = new Vector2(pos.x, pos.y - 0.1f);
                checkRayHit = Physics2D.Raycast(rayPoint, Vector2.zero, 0f, 1 << 19);
                if (checkRayHit)
                {
                    return 1;
                }
            }
        }
        return 0;
    }
    bool HasObjectOnSameElevation(Vector3 pos, int curElevation)
    {
        // True only when a layer 10 object overlaps the point and GetElevationAtPos there equals
        // curElevation. An object on height-1 ground checked with curElevation 0 returns false.
        // GetElevationAtPos never returns -1, so a curElevation of -1 gives false.
        Vector2 rayPoint = new Vector2(pos.x, pos.y - 0.05f);
        RaycastHit2D checkRayHit = Physics2D.Raycast(rayPoint, Vector2.zero, 0f, 1 << 10);

        if (checkRayHit)
        {
            if (curElevation == GetElevationAtPos(pos))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Height of the player's tile, which is also the build cursor's tile: -1 for water, otherwise
    /// 0, 1 or 2 from GetElevationAtPos.
    /// </summary>
    void SetElevation()
    {
        // The water probe runs first, so water decides even if a height collider overlaps the same
        // point.
        if (HasWaterAtPos(playerTransform.position))
        {
            elevation = -1;
        }
        else
        {
            elevation = GetElevationAtPos(playerTransform.position);
        }
    }

    /// <summary>
    /// Probes the cursor tile (the player's) with the usual point cast 0.05 below it. Placed
    /// objects on layers 10, 13 and 25 count as hovered; water also makes the tile non-empty.
    /// Flooring and soil don't, because the build code clears or swaps those itself. Stairs (layer
    /// 21) stop held terrain edits.
    /// </summary>
    void ObjectAndEmptySpaceRaycasts()
    {
        objCheckRay = new Vector2(playerTransform.position.x, playerTransform.position.y - 0.05f);
        objCheckRayHit = Physics2D.Raycast(objCheckRay, Vector2.zero, 0, (1 << 10) | (1 << 13) | (1 << 25));
        // RaycastHit2D converts to bool as true when a collider was hit, so these flags are true
        // exactly when the probe found something.
        hoveringOverObj = objCheckRayHit;
        nonEmptySpaceHit = objCheckRayHit || HasWaterAtPos(playerTransform.position);
        overStairsOrFlooring = Physics2D.Raycast(objCheckRay, Vector2.zero, 0, 1 << 21);
    }

}
