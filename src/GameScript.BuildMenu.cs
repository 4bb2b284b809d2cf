/*
 * Drives the day and night lighting change, point probes around grid cells for spawning and
 * fishing, and the edit-mode menus through which the player picks a build action, an option and
 * its material cost. The two lighting coroutines replay or reverse the same fade clips and then
 * message the town houses one at a time. Menu handlers share fields such as curAction,
 * curBuildPage, curBuildOption, curInventoryPage and curCost, so later handlers act on what
 * earlier hovers and selections stored. Costs are six-int arrays of three (item id, amount) pairs,
 * with -1 marking an unused pair; BuildCost stores one, RefreshBuildCost shows it and sets
 * canAffordToBuild, ChargeBuildCost subtracts it, and RefundMaterials adds one back. The grid
 * probes are zero-length 2D raycasts used as point tests, stepping 0.1 units at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;


public partial class GameScript : MonoBehaviour
{
    /// <summary>
    /// Coroutine that brings daylight back and then tells each house it is day, spreading the
    /// messages over time instead of sending them all in one frame.
    /// </summary>
    IEnumerator DayTime()
    {
        // The night light is switched off at once rather than faded; only the day light animates
        // here.
        nightLightObj.SetActive(false);
        // Indoors the day light object stays as it was, but its clip below is still rewound and
        // played.
        if (!isIndoor)
        {
            dayLightObj.SetActive(true);
        }
        // Playing "DayFadeOut" backwards from its last frame turns the fade-out into a fade-in;
        // NightTime plays the same clip forward from time 0.
        dayLightObj.GetComponent<Animation>()["DayFadeOut"].speed = -1;
        dayLightObj.GetComponent<Animation>()["DayFadeOut"].time = dayLightObj.GetComponent<Animation>()["DayFadeOut"].length;
        dayLightObj.GetComponent<Animation>().Play("DayFadeOut");

        // Only the first 40 slots are visited, and empty slots are skipped without a wait. With 12
        // houses present the loop takes about 12 × 0.1 = 1.2 seconds.
        for (int i = 0; i < 40; i++)
        {
            if (townsfolkHouseObj[i] != null)
            {
                townsfolkHouseObj[i].SendMessage("DayTime");
                yield return new WaitForSeconds(0.1f);

            }
        }

        yield return null;
    }

    /// <summary>
    /// Coroutine for the change to night: starts night music, fades the day light out, fades the
    /// night light in outdoors, then messages the houses and finally turns the day light off.
    /// </summary>
    IEnumerator NightTime()
    {
        print("Nighttime");
        // textCounter goes back to 0 each time night starts.
        textCounter = 0;

        musicBox.SendMessage("PlayNight");
        // Forward playback from time 0 is the fade-out direction, the reverse of what DayTime does
        // with this clip.
        dayLightObj.GetComponent<Animation>()["DayFadeOut"].speed = 1;
        dayLightObj.GetComponent<Animation>()["DayFadeOut"].time = 0;
        dayLightObj.GetComponent<Animation>().Play("DayFadeOut");

        // Indoors the night light is not activated, so only the day light fades.
        if (!isIndoor)
        {
            nightLightObj.SetActive(true);
            // As in DayTime, "NightFadeOut" played backwards from its end acts as a fade-in.
            nightLightObj.GetComponent<Animation>()["NightFadeOut"].speed = -1;
            nightLightObj.GetComponent<Animation>()["NightFadeOut"].time = nightLightObj.GetComponent<Animation>()["NightFadeOut"].length;
            nightLightObj.GetComponent<Animation>().Play("NightFadeOut");
        }

        // The houses are only told after this 1.5 second pause, so they change once the fades have
        // been running a while.
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < 40; i++)
        {
            if (townsfolkHouseObj[i] != null)
            {
                townsfolkHouseObj[i].SendMessage("NightTime");
                yield return new WaitForSeconds(0.1f);

            }
        }

        // The day light is deactivated 0.5 seconds after the last house message; with 5 houses
        // that is about 1.5 + 0.5 + 0.5 = 2.5 seconds after the coroutine started.
        yield return new WaitForSeconds(0.5f);
        dayLightObj.SetActive(false);

    }

    /// <summary>
    /// Searches outward from v for the nearest free cell in the four axis directions, testing each
    /// candidate point against spawnMask, and returns that cell with z set from its y for depth
    /// sorting.
    /// </summary>
    Vector3 GetAdjacentEmptySpace(Vector3 v)
    {
        float vX = v.x;
        float vY = v.y;

        // The starting direction is random, so repeated calls from the same point can return
        // different neighbours.
        int n = UnityEngine.Random.Range(0, 4);
        int count = 0;
        // dist is measured in cells of 0.1 units; it grows by one after all four directions fail
        // at the current ring.
        int dist = 1;
        // Holds the cell found; it is only read after a successful probe breaks the loop.
        Vector3 emptySpace = new Vector3(0, 0, 0);


        // There is no exit other than a probe that finds nothing on spawnMask.
        while (true) //n 0=up 1=left 2=down 3=right
        {
            if (n == 0)
            {
                // Every probe is taken 0.05 below the candidate's y, the same offset used by the
                // fishing and object probes in this file; direction 0 lowers y.
                Vector2 upRay = new Vector2(vX, vY - 0.05f - dist * 0.1f);
                // A zero direction with zero distance makes Raycast a point test: it hits only if
                // a collider on spawnMask covers that point.
                RaycastHit2D upHit = Physics2D.Raycast(upRay, Vector2.zero, 0, spawnMask);
                if (!upHit)
                {
                    // z is y × 0.001, e.g. a cell at y = 2.3 gets z = 0.0023, keeping depth tied
                    // to vertical position.
                    emptySpace = new Vector3(vX, vY - dist * 0.1f, (vY - dist * 0.1f) * 0.001f); //up
                    break;
                }
            }
            else if (n == 1)
            {
                Vector2 leftRay = new Vector2(vX - dist * 0.1f, vY - 0.05f);
                RaycastHit2D leftHit = Physics2D.Raycast(leftRay, Vector2.zero, 0, spawnMask);
                if (!leftHit)
                {
                    // Left and right moves keep y, so z stays v.y × 0.001.
                    emptySpace = new Vector3(vX - dist * 0.1f, vY, vY * 0.001f); //left
                    break;
                }
            }
            else if (n == 2)
            {
                Vector2 downRay = new Vector2(vX, vY - 0.05f + dist * 0.1f);
                RaycastHit2D downHit = Physics2D.Raycast(downRay, Vector2.zero, 0, spawnMask);
                if (!downHit)
                {
                    emptySpace = new Vector3(vX, vY + dist * 0.1f, (vY + dist * 0.1f) * 0.001f); //down 
                    break;

                }
            }
            else if (n == 3)
            {
                Vector2 rightRay = new Vector2(vX + dist * 0.1f, vY - 0.05f);
                RaycastHit2D rightHit = Physics2D.Raycast(rightRay, Vector2.zero, 0, spawnMask);
                if (!rightHit)
                {
                    emptySpace = new Vector3(vX + dist * 0.1f, vY, vY * 0.001f); //right
                    break;
                }
            }

            // On a miss, move to the next direction and count the attempt.
            n++;
            count++;



            // Worked trace starting at n = 2: try 2, then 3, then n wraps to 0, then 1; the fourth
            // miss makes count 4, so count and n reset to 0 and dist becomes 2. Every ring after
            // the first therefore starts from direction 0.
            if (count > 3)
            {
                count = 0;
                n = 0;
                dist++;
            }
            else if (n > 3)
            {
                n = 0;
            }
        }



            print("emptySpace: " + emptySpace);

        return emptySpace;
    }

    /// <summary>
    /// Marks the bobber as ready when the player is fishing: plays the ready sound and water
    /// particles at the bobber, sets canCatchFish and switches the bobber animation.
    /// </summary>
    void AbleToCatch()
    {
        print("abletocatch");
        // When fishing is false, nothing changes, so canCatchFish stays as it was.
        if (fishing)
        {
            audio.PlayOneShot(fishReadySound, MenuScript.soundEffectsVolume); ParticleWater(bobber.transform.position);


            print("abletoCatch");

            canCatchFish = true;
            bobberAnim.GetComponent<Animator>().Play("bobberReady");
        }
    }

    /// <summary>
    /// Clears canCatchFish and returns the bobber to idle whether or not the player is fishing.
    /// </summary>
    void NotAbleToCatch()
    {
        print("notabletocatch");
        canCatchFish = false;
        bobberAnim.GetComponent<Animator>().Play("bobberIdle");
    }

    /// <summary>
    /// Returns the first object on fishMask found in the cells next to the bobber, or null. The
    /// probes run in a fixed order (lower y, lower x, higher y, higher x), so when several
    /// neighbours hold fish, the earliest in that order wins.
    /// </summary>
    GameObject GetPotentialCatch(Vector2 bobberPos)
    {
        // Each probe is one 0.1 cell away and 0.05 below in y, matching the probe offset used by
        // GetAdjacentEmptySpace.
        Vector2 bobberDown1 = new Vector2(bobberPos.x, bobberPos.y - 0.05f - 0.1f);
        RaycastHit2D fishRayHit = Physics2D.Raycast(bobberDown1, Vector2.zero, 0, fishMask);
        if (fishRayHit)
        {
            return fishRayHit.transform.gameObject;
        }
        Vector2 bobberLeft1 = new Vector2(bobberPos.x - 0.1f, bobberPos.y - 0.05f);
        fishRayHit = Physics2D.Raycast(bobberLeft1, Vector2.zero, 0, fishMask);
        if (fishRayHit)
        {
            return fishRayHit.transform.gameObject;
        }
        Vector2 bobberUp1 = new Vector2(bobberPos.x, bobberPos.y - 0.05f + 0.1f);
        fishRayHit = Physics2D.Raycast(bobberUp1, Vector2.zero, 0, fishMask);
        if (fishRayHit)
        {
            return fishRayHit.transform.gameObject;
        }
        Vector2 bobberRight1 = new Vector2(bobberPos.x + 0.1f, bobberPos.y - 0.05f);
        fishRayHit = Physics2D.Raycast(bobberRight1, Vector2.zero, 0, fishMask);
        if (fishRayHit)
        {
            return fishRayHit.transform.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Hides the townsfolk held in the first 20 slots of spawnedTownsfolkObj; empty slots and
    /// objects that are already inactive are skipped.
    /// </summary>
    void DisableTownsfolk()
    {
        for (int i = 0; i < 20; i++)
        {
            if (spawnedTownsfolkObj[i] != null)
            {
                if (spawnedTownsfolkObj[i].activeSelf)
                {
                    spawnedTownsfolkObj[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Shows the townsfolk in the first 20 slots again. Before activating each one it moves it to
    /// the position FindEmptySpaceAroundPosition returns for its current position.
    /// </summary>
    void EnableTownsfolk()
    {
        for (int i = 0; i < 20; i++)
        {
            if (spawnedTownsfolkObj[i] != null)
            {
                spawnedTownsfolkObj[i].transform.position = FindEmptySpaceAroundPosition(spawnedTownsfolkObj[i].transform.position);
                spawnedTownsfolkObj[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// New game: every townsfolk (ids 1 to 15) starts at stage 1, the "Start" lines, which
    /// WillowCutscene's first talk reads.
    /// </summary>
    void ResetTownsfolk()
    {
        // Index 0 is left untouched; slots 1 to 15 are set.
        for (int i = 1; i < 16; i++)
        {
            townsfolkLevel[i] = 1;
        }
    }



    /// <summary>
    /// Coroutine that enters edit mode: fades out, hides the player and townsfolk behind the fade,
    /// fades back in with the edit menu, and puts controller focus on the first action button of
    /// the indoor or outdoor panel.
    /// </summary>
    IEnumerator InitEditMode()
    {
        // The water collider is disabled only for the 0.21 second fade and is enabled again
        // afterwards.
        waterCollider.enabled = false;
        FadeOutFast();
        // inEditMode is set here and again after the second wait, so it is true both during the
        // fade and once setup ends.
        inEditMode = true;

        yield return new WaitForSeconds(0.21f);

        waterCollider.enabled = true;
        editRoomSelector.SetActive(false);

        // The selector starts on the player's position but stays hidden until an action is picked
        // in SelectAction.
        editRoomSelector.transform.position = playerTransform.position;
        playerTransform.gameObject.SendMessage("HideForEditMode");
        DisableTownsfolk();
        FadeInFast();
        menuEditMode.SetActive(true);

        if (isIndoor)
        {
            panelIndoorButtons.SetActive(true);
            panelOutdoorButtons.SetActive(false);
            // Clearing the selection first makes the next call a real change of selection, so the
            // event system moves focus to the new button.
            eventSystem.SetSelectedGameObject(null);
            eventSystem.SetSelectedGameObject(bActionIndoor[0]);
        }
        else
        {
            panelIndoorButtons.SetActive(false);
            panelOutdoorButtons.SetActive(true);
            eventSystem.SetSelectedGameObject(null);
            eventSystem.SetSelectedGameObject(bAction[0]);
        }

        yield return new WaitForSeconds(0.11f);
        inEditMode = true;
        // The raycast mask for edit mode is set to layers 9 and 17 combined.
        mask = (1 << 9) | (1 << 17);
        menuOpen = false;

        // All four hasAdjacent flags start false on each entry into edit mode.
        hasAdjacent[0] = false;
        hasAdjacent[1] = false;
        hasAdjacent[2] = false;
        hasAdjacent[3] = false;





    }

    /// <summary>
    /// Opens the item grid for inventory tab a, but only if HaveItemsInCategory(a) is true;
    /// otherwise nothing changes apart from a log line.
    /// </summary>
    public void SelectTopInventoryButton(int a)
    {
        if (HaveItemsInCategory(a))
        {
            SetInventoryDesc(a);
            panelInventoryDesc.SetActive(true);
            audio.PlayOneShot(clickSelect, MenuScript.soundEffectsVolume);
            // Resetting curAudioCounter makes the next hover silent, because HoverAudio only plays
            // once the counter is above 0.
            curAudioCounter = 0;
            lastTopInventoryButtonSelected = a;
            eventSystem.SetSelectedGameObject(null);
            eventSystem.SetSelectedGameObject(GetNextActiveButtonInInventory());
            // Locks the 7 tab buttons and the first 5 main buttons so focus stays in the item
            // grid; SelectInventoryButton unlocks the same buttons when it places an item.
            for (int i = 0; i < 7; i++)
            {
                inventoryTopButton[i].GetComponent<Button>().interactable = false;
                if (i < 5)
                {
                    mainButton[i].interactable = false;
                }
            }
        }
        else
        {
            print("no");
        }
    }

    /// <summary>
    /// Item button a of tab curInventoryPage, laid out as RefreshInventory lays the slots. In
    /// placing mode one of that item goes on stand curItemStand as the player's, and the inventory
    /// closes as Cancel closes it from placing mode.
    /// </summary>
    public void SelectInventoryButton(int a)
    {
        // Item ids are tab × 20 + slot, e.g. tab 2, slot 3 gives id 43. curInventoryPage is set
        // when a tab is hovered, so the last hovered tab decides the id.
        int id = curInventoryPage * 20 + a;
        // Outside placing mode a press changes nothing.
        if (placingItemStand)
        {
            itemStand[curItemStand] = id;
            isMyItemInItemStand[curItemStand] = true;
            // The count drops by one with no check in this method, so the caller must only offer
            // items with a count above 0.
            inventory[id]--;
            RefreshItemStands();
            for (int i = 0; i < 7; i++)
            {
                inventoryTopButton[i].GetComponent<Button>().interactable = true;
                if (i < 5)
                {
                    mainButton[i].interactable = true;
                }
            }
            panelInventoryDesc.SetActive(false);
            menuInventory.SetActive(false);
            eventSystem.SetSelectedGameObject(null);
            placingItemStand = false;
            interacting = false;
            verticalArrow.SetActive(false);
            // Camera focus returns to the player after placing.
            Camera.main.SendMessage("SetTarget", playerTransform);
        }
    }

    public void HoverMainButton()
    {
        HoverAudio();
    }

    /// <summary>
    /// Hovering a tab also selects it as curInventoryPage, highlights its sprite, moves the pointer
    /// hand onto it and redraws its contents.
    /// </summary>
    public void HoverTopInventoryButton(int a)
    {
        HoverAudio();
        curInventoryPage = a;
        for (int i = 0; i < 7; i++)
        {
            if (i != a)
            {
                inventoryTopButton[i].GetComponent<Image>().sprite = inventoryTopSprite0;
            }
            else
            {
                inventoryTopButton[i].GetComponent<Image>().sprite = inventoryTopSprite1;

            }
        }

        SetCurActionObj(inventoryTopButton[a].transform, "pointerHand2");
        txtInventoryPage.text = GetInventoryTopButtonName(a);
        // Tab 6 is drawn by RefreshToolMenu; tabs 0 to 5 use RefreshInventory.
        if (a == 6)
        {
            RefreshToolMenu();
        }
        else
        {
            RefreshInventory();
        }

    }

    /// <summary>
    /// Plays the move click except on the first hover after curAudioCounter was reset to 0; callers
    /// reset it on every select so landing on a new button after a press is silent.
    /// </summary>
    void HoverAudio()
    {
        if (curAudioCounter > 0)
        {
            audio.PlayOneShot(clickMove, MenuScript.soundEffectsVolume);
        }
        curAudioCounter++;
    }

    /// <summary>
    /// Moves the pointer hand onto a button, xOffset units along x from it, shows it and plays the
    /// named animation ("pointerHand" or "pointerHand2").
    /// </summary>
    void SetCurActionObj(Transform t, string anim, int xOffset = 0)
    {
        curActionObj.transform.SetParent(t);
        curActionObj.transform.localPosition = new Vector3(xOffset, 0, 0);
        curActionObj.SetActive(true);
        curActionObj.GetComponent<Animation>().Play(anim);
    }

    /// <summary>
    /// Hovering a build tab makes it curBuildPage, highlights it among the 5 tabs, moves the
    /// pointer hand onto it and redraws the build panel.
    /// </summary>
    public void HoverTopBuildButton(int a)
    {
        HoverAudio();
        curBuildPage = a;
        for (int i = 0; i < 5; i++)
        {
            if (i != a)
            {
                buildTopObj[i].GetComponent<Image>().sprite = inventoryTopSprite0;
            }
            else
            {
                buildTopObj[i].GetComponent<Image>().sprite = inventoryTopSprite1;

            }
        }

        SetCurActionObj(buildTopObj[curBuildPage].transform, "pointerHand2");
        RefreshBuildPanel();
    }

    /// <summary>
    /// Enters tab a's option list only if CanBuildAnything(a); it then locks the 5 tab buttons and
    /// the 10 edit mode buttons so focus stays in the list.
    /// </summary>
    public void SelectTopBuildButton(int a)
    {
        if (CanBuildAnything(a))
        {
            curBuildPage = a;
            audio.PlayOneShot(clickSelect, MenuScript.soundEffectsVolume);
            curAudioCounter = 0;
            eventSystem.SetSelectedGameObject(null);
            eventSystem.SetSelectedGameObject(GetNextActiveButton());
            for (int i = 0; i < 10; i++)
            {
                if (i < 5)
                {
                    buildTopObj[i].GetComponent<Button>().interactable = false;
                }
                editModeButton[i].interactable = false;
            }
        }


    }

    /// <summary>
    /// The highlighted page sprite sits 7 entries into buildTopSprite, e.g. page 2 uses
    /// buildTopSprite[9].
    /// </summary>
    public void SetSelectedBuildOptionPageButtonSprite()
    {
        buildOptionTopButton[curBuildPage].GetComponent<Image>().sprite = buildTopSprite[7 + curBuildPage];
    }

    /// <summary>
    /// Makes a the current cost, shows the cost panel and redraws it. The array is kept, not
    /// copied, so later changes to it would show in curCost.
    /// </summary>
    void BuildCost(int[] a)
    {
        curCost = a;
        menuBuildCost.SetActive(true);
        RefreshBuildCost();
    }

    /// <summary>
    /// Takes each used pair of curCost out of the inventory and plays that row's animation; e.g.
    /// with {30, 10, 50, 10, -1, -1} and 25 of item 30, item 30 drops to 15.
    /// </summary>
    void ChargeBuildCost()
    {
        if (curCost[0] != -1)
        {
            inventory[curCost[0]] = inventory[curCost[0]] - curCost[1];
            spriteBuildCostAnim[0].Play();
        }

        if (curCost[2] != -1)
        {
            inventory[curCost[2]] = inventory[curCost[2]] - curCost[3];
            spriteBuildCostAnim[1].Play();
        }

        if (curCost[4] != -1)
        {
            inventory[curCost[4]] = inventory[curCost[4]] - curCost[5];
            spriteBuildCostAnim[2].Play();
        }
        // The redraw also recomputes canAffordToBuild from the reduced counts, so the next
        // placement is checked against what is left.
        RefreshBuildCost();
    }

    /// <summary>
    /// Shows one row per used cost pair as an item sprite and a "have/need" text, and sets
    /// canAffordToBuild false if any pair needs more than the inventory holds.
    /// </summary>
    void RefreshBuildCost()
    {
        canAffordToBuild = true;
        for (int i = 0; i < 3; i++)
        {
            if (curCost[i * 2] != -1)
            {
                buildCostObj[i].SetActive(true);
                buildCostSprite[i].sprite = itemSprite[curCost[i * 2]];
                txtbuildCost[i].text = inventory[curCost[i * 2]] + "/" + curCost[i * 2 + 1];
                // For example, owning 4 of an item when 10 are needed shows "4/10" and makes
                // canAffordToBuild false; a cost of all -1 shows no rows and stays affordable.
                if (curCost[i * 2 + 1] > inventory[curCost[i * 2]])
                {
                    canAffordToBuild = false;
                }
            }
            else
            {
                buildCostObj[i].SetActive(false);
            }
        }


    }

    /// <summary>
    /// Handles a press on one of the five edit actions. Actions 0 and 1 switch straight to tile
    /// placement, while 2 to 4 open the build option menu. Nothing happens until doneFading is
    /// true.
    /// </summary>
    public void SelectAction(int a)
    {
        if (doneFading)
        {
            curAudioCounter = 0;
            // curBuildPage always goes back to 0, so the option menu opens on its first tab.
            curBuildPage = 0;
            curAction = a;
            audio.PlayOneShot(clickSelect, MenuScript.soundEffectsVolume);
            lastSelectedAction = a;
            buildOptionBar.SetActive(false);
            if (!isIndoor)
            {

                switch (a)
                {
                    // Action 0 charges one unit of item 0 per placement and leaves edit mode for
                    // tile placement.
                    case 0:
                        if (inEditMode)
                        {
                            SetElevation();
                            BuildCost(new int[] { 0, 1, -1, -1, -1, -1 });
                            editRoomSelector.SetActive(true);
                            whiteSquareObj.SetActive(true);
                            SetCurActionObj(bAction[curAction].transform, "pointerHand");
                            canPlaceTile = false;
                            building = true;
                            inEditMode = false;
                            eventSystem.SetSelectedGameObject(null);
                            tileHoverObj.gameObject.SetActive(true);
                        }
                        break;
                    // Action 1 enters placement the same way but runs ObjectAndEmptySpaceRaycasts
                    // and sets no cost.
                    case 1:
                        if (inEditMode)
                        {
                            SetElevation();
                            editRoomSelector.SetActive(true);
                            ObjectAndEmptySpaceRaycasts();
                            whiteSquareObj.SetActive(true);
                            SetCurActionObj(bAction[curAction].transform, "pointerHand");
                            canPlaceTile = false;
                            building = true;
                            inEditMode = false;
                            eventSystem.SetSelectedGameObject(null);
                            tileHoverObj.gameObject.SetActive(true);
                        }
                        break;
                    // Actions 2, 3 and 4 share the same steps here; the action stays in curAction
                    // for SelectBuildOption to read.
                    case 2:
                        RefreshBuildTopSprite();
                        RefreshBuildPanel();
                        menuBuildOptions.SetActive(true);
                        eventSystem.SetSelectedGameObject(null);
                        eventSystem.SetSelectedGameObject(buildTopObj[0]);
                        break;
                    case 3:
                        RefreshBuildTopSprite();
                        RefreshBuildPanel();
                        menuBuildOptions.SetActive(true);
                        eventSystem.SetSelectedGameObject(null);
                        eventSystem.SetSelectedGameObject(buildTopObj[0]);
                        break;
                    case 4:
                        RefreshBuildTopSprite();
                        RefreshBuildPanel();
                        menuBuildOptions.SetActive(true);
                        eventSystem.SetSelectedGameObject(null);
                        eventSystem.SetSelectedGameObject(buildTopObj[0]);
                        break;
                }
            }
            else //isIndoor
            {
                // Indoors the tab sprites and panel are refreshed before branching, so actions 2
                // to 4 only need to open the menu.
                curBuildPage = 0;
                comingFromBottom = false;
                RefreshBuildTopSprite();
                RefreshBuildPanel();
                if (a == 0)
                {
                    if (inEditMode)
                    {
                        // Indoors, placement also hides the move arrows first.
                        DisableMoveArrows();
                        SetElevation();
                        editRoomSelector.SetActive(true);
                        whiteSquareObj.SetActive(true);
                        SetCurActionObj(bAction[curAction].transform, "pointerHand");
                        canPlaceTile = false;
                        building = true;
                        inEditMode = false;
                        eventSystem.SetSelectedGameObject(null);
                        tileHoverObj.gameObject.SetActive(true);
                    }
                }
                else if (a == 1)
                {
                    if (inEditMode)
                    {
                        DisableMoveArrows();
                        SetElevation();
                        editRoomSelector.SetActive(true);
                        ObjectAndEmptySpaceRaycasts();
                        whiteSquareObj.SetActive(true);
                        SetCurActionObj(bAction[curAction].transform, "pointerHand");
                        canPlaceTile = false;
                        building = true;
                        inEditMode = false;
                        eventSystem.SetSelectedGameObject(null);
                        tileHoverObj.gameObject.SetActive(true);
                    }
                }
                else if (a == 2)
                {
                    menuBuildOptions.SetActive(true);
                    eventSystem.SetSelectedGameObject(null);
                    eventSystem.SetSelectedGameObject(buildTopObj[0]);
                }
                else if (a == 3)
                {
                    menuBuildOptions.SetActive(true);
                    eventSystem.SetSelectedGameObject(null);
                    eventSystem.SetSelectedGameObject(buildTopObj[0]);

                }
                else if (a == 4)
                {
                    menuBuildOptions.SetActive(true);
                    eventSystem.SetSelectedGameObject(null);
                    eventSystem.SetSelectedGameObject(buildTopObj[0]);

                }
            }


        }
        else
        {
            print("not done fading");
        }
    }

    /// <summary>
    /// Handles a press on option a of the current action and tab. Indoor action 2 changes wallpaper
    /// or flooring at once. The other branches hide the edit UI, switch to tile placement, set the
    /// cost with BuildCost and in most cases spawn a preview through GenerateTempObject. Nothing
    /// happens unless doneFading and inEditMode are both true.
    /// </summary>
    public void SelectBuildOption(int a)
    {
        print(a + "curBuildPage: " + curBuildPage);
        if (doneFading)
        {
            audio.PlayOneShot(clickSelect, MenuScript.soundEffectsVolume);
            curAudioCounter = 0;
            curBuildOption = a;
            if (inEditMode)
            {
                SetWhiteSquareEmpty();
                if (isIndoor)
                {
                    if (curAction == 2)
                    {
                        // Indoor tabs 0 and 1 send the option number as a wallpaper choice, higher
                        // tabs as a flooring choice, to the current house's indoor object.
                        if (curBuildPage == 0 || curBuildPage == 1)
                        {
                            IndoorParentObj[curHouse].SendMessage("ChangeWallpaper", curBuildOption);
                        }
                        else
                        {
                            IndoorParentObj[curHouse].SendMessage("ChangeFlooring", curBuildOption);
                        }
                    }
                    else if (curAction == 3)
                    {
                        editRoomSelector.SetActive(true);
                        canPlaceTile = false;
                        building = true;
                        audio.PlayOneShot(popSound, MenuScript.soundEffectsVolume);
                        inEditMode = false;
                        eventSystem.SetSelectedGameObject(null);
                        tileHoverObj.gameObject.SetActive(true);
                        // Tests the point 0.05 below the tile hover marker against layer mask 1024
                        // (bit 10 only). On a hit, the player is moved to an adjacent empty cell
                        // so the preview does not start on top of them.
                        objCheckRay = new Vector2(tileHoverObj.position.x, tileHoverObj.position.y - 0.05f);
                        objCheckRayHit = Physics2D.Raycast(objCheckRay, Vector2.zero, 0, 1024);
                        Vector3 newEmptySpace = new Vector3(0, 0, 0);
                        if (objCheckRayHit)
                        {
                            newEmptySpace = GetAdjacentEmptySpace(playerTransform.position);
                            // The static PlayerController.pos and the transform are set together
                            // so both agree on the player's new cell.
                            PlayerController.pos = newEmptySpace;
                            playerTransform.position = newEmptySpace;
                        }
                        // Every indoor furniture tab uses the "Bed" cost, i.e. 5 of item 30.
                        if (curBuildPage == 0)
                        {
                            BuildCost(GetBuildCost("Bed"));
                        }
                        else if (curBuildPage == 1)
                        {
                            BuildCost(GetBuildCost("Bed"));
                        }
                        else if (curBuildPage == 2)
                        {
                            BuildCost(GetBuildCost("Bed"));
                        }
                        else if (curBuildPage == 3)
                        {
                            BuildCost(GetBuildCost("Bed"));
                        }
                        // The preview is built from the option and tab, independently of which
                        // cost was chosen.
                        GenerateTempObject(a, curBuildPage);
                    }
                    else if (curAction == 4)
                    {
                        editRoomSelector.SetActive(true);
                        canPlaceTile = false;
                        building = true;
                        audio.PlayOneShot(popSound, MenuScript.soundEffectsVolume);
                        inEditMode = false;
                        eventSystem.SetSelectedGameObject(null);
                        tileHoverObj.gameObject.SetActive(true);
                        objCheckRay = new Vector2(tileHoverObj.position.x, tileHoverObj.position.y - 0.05f);
                        objCheckRayHit = Physics2D.Raycast(objCheckRay, Vector2.zero, 0, 1024);
                        Vector3 newEmptySpace = new Vector3(0, 0, 0);
                        if (objCheckRayHit)
                        {
                            newEmptySpace = GetAdjacentEmptySpace(playerTransform.position);
                            PlayerController.pos = newEmptySpace;
                            playerTransform.position = newEmptySpace;
                        }
                        if (curBuildPage == 0)
                        {
                            // Indoor action 4 uses one unit of item 1 on every tab.
                            BuildCost(new int[] { 1, 1, -1, -1, -1, -1 });
                        }
                        else if (curBuildPage == 1)
                        {
                            BuildCost(new int[] { 1, 1, -1, -1, -1, -1 });
                        }
                        else if (curBuildPage == 2)
                        {
                            BuildCost(new int[] { 1, 1, -1, -1, -1, -1 });
                        }
                        else if (curBuildPage == 3)
                        {
                            BuildCost(new int[] { 1, 1, -1, -1, -1, -1 });
                        }
                        GenerateTempObject(a, curBuildPage);
                    }

                }
                else
                {
                    editRoomSelector.SetActive(true);
                    canPlaceTile = false;
                    building = true;
                    audio.PlayOneShot(popSound, MenuScript.soundEffectsVolume);
                    inEditMode = false;
                    eventSystem.SetSelectedGameObject(null);
                    tileHoverObj.gameObject.SetActive(true);
                    // Outdoor action 2 lays paths and soil: options 0 to 2 each cost one unit of
                    // items 1, 2 and 3 respectively, and no preview object is generated.
                    if (curAction == 2)
                    {
                        SetElevation();
                        menuBuildOptions.SetActive(false);
                        if (a == 0)
                        {
                            BuildCost(GetBuildCost("Dirt Path"));
                        }
                        else if (a == 1)
                        {
                            BuildCost(GetBuildCost("Tilled Soil"));
                        }
                        else if (a == 2)
                        {
                            BuildCost(GetBuildCost("Stone Path"));
                        }
                    }
                    else if (curAction == 3)
                    {
                        SetElevation();
                        // Tab 0 holds trees and tab 1 crops; each costs one unit of a seed-like
                        // item id from GetBuildCost. Any other tab gets a preview without a new
                        // cost.
                        if (curBuildPage == 0)
                        {
                            if (a == 0)
                            {
                                BuildCost(GetBuildCost("Slimeapple Tree"));
                            }
                            else if (a == 1)
                            {
                                BuildCost(GetBuildCost("Plumberry Tree"));
                            }
                            else if (a == 2)
                            {
                                BuildCost(GetBuildCost("Melon Tree"));
                            }
                        }
                        else if (curBuildPage == 1)
                        {
                            if (a == 0)
                            {
                                BuildCost(GetBuildCost("Carrot"));
                            }
                            else if (a == 1)
                            {
                                BuildCost(GetBuildCost("Cabbage"));
                            }
                            else if (a == 2)
                            {
                                BuildCost(GetBuildCost("Potato"));
                            }
                        }
                        GenerateTempObject(a, curBuildPage);
                    }
                    else if (curAction == 4)
                    {
                        SetElevation();
                        // Outdoor action 4 tab 0: options 0 to 9 each look up a house name in
                        // GetBuildCost. An option outside 0 to 9 matches no branch, so curCost
                        // keeps its previous value.
                        if (curBuildPage == 0)
                        {
                            print(a + " asdfasdfasdf ");
                            if (a == 0)
                            {
                                BuildCost(GetBuildCost("My House"));
                            }
                            else if (a == 1)
                            {
                                BuildCost(GetBuildCost("Willow's House"));
                            }
                            else if (a == 2)
                            {
                                BuildCost(GetBuildCost("Dalton's House"));
                            }
                            else if (a == 3)
                            {
                                BuildCost(GetBuildCost("Dudley's House"));
                            }
                            else if (a == 4)
                            {
                                BuildCost(GetBuildCost("Laura's House"));
                            }
                            else if (a == 5)
                            {
                                BuildCost(GetBuildCost("Ash's House"));
                            }
                            else if (a == 6)
                            {
                                BuildCost(GetBuildCost("Bubsy's House"));
                            }
                            else if (a == 7)
                            {
                                BuildCost(GetBuildCost("Lilith's House"));
                            }
                            else if (a == 8)
                            {
                                BuildCost(GetBuildCost("Zana's House"));
                            }
                            else if (a == 9)
                            {
                                BuildCost(GetBuildCost("Derric's House"));
                            }

                            GenerateTempObject(a, curBuildPage);
                        }
                        // This is a plain if rather than else if, but tabs 0 and 1 cannot both
                        // match, so at most one of these blocks runs.
                        if (curBuildPage == 1)
                        {
                            print(a + " asdfasdfasdf ");
                            if (a == 0)
                            {
                                BuildCost(GetBuildCost("Tavern"));
                            }
                            else if (a == 1)
                            {
                                BuildCost(GetBuildCost("Museum"));
                            }
                            else if (a == 2)
                            {
                                BuildCost(GetBuildCost("Lumber Mill"));
                            }
                            else if (a == 3)
                            {
                                BuildCost(GetBuildCost("Mayor's Office"));
                            }
                            else if (a == 4)
                            {
                                BuildCost(GetBuildCost("Marketplace"));
                            }
                            else if (a == 5)
                            {
                                BuildCost(GetBuildCost("General Shop"));
                            }
                            else if (a == 6)
                            {
                                // Option 6 on this tab passes its cost directly instead of through
                                // GetBuildCost: 100 of item 30 and 50 of item 50.
                                BuildCost(new int[] { 30, 100, 50, 50, -1, -1 });
                            }
                            else if (a == 7)
                            {
                                BuildCost(GetBuildCost("Smelter"));
                            }
                            GenerateTempObject(a, curBuildPage);
                        }
                        else if (curBuildPage == 2)
                        {
                            // Tab 2 hides the option menu. Options 0 and 1 only set a cost,
                            // options 5 to 7 also generate a preview, and options 2 to 4 match no
                            // branch.
                            menuBuildOptions.SetActive(false);

                            if (a == 0)
                            {
                                BuildCost(new int[] { 20, 1, -1, -1, -1, -1 });
                            }
                            else if (a == 1)
                            {
                                BuildCost(new int[] { 4, 2, -1, -1, -1, -1 });
                            }
                            else if (a == 5)
                            {
                                BuildCost(GetBuildCost("Mailbox"));

                                GenerateTempObject(a, curBuildPage);


                            }
                            else if (a == 6)
                            {
                                BuildCost(GetBuildCost("Well"));
                                GenerateTempObject(a, curBuildPage);
                            }
                            else if (a == 7)
                            {
                                BuildCost(GetBuildCost("Bulletin"));

                                GenerateTempObject(a, curBuildPage);
                            }
                        }
                    }
                }


            }
        }
    }

    /// <summary>
    /// Gives a cost back to the inventory by starting RefundMaterials2, so the items arrive over
    /// the next few tenths of a second instead of at once.
    /// </summary>
    void RefundMaterials(int[] a)
    {
        print("REFUND MATERIALS" + a);

        StartCoroutine(RefundMaterials2(a));
    }

    /// <summary>
    /// Adds each used pair of a after a 0.1 second wait, e.g. {30, 10, 50, 10, -1, -1} adds 10 of
    /// item 30 at 0.1 s and 10 of item 50 at 0.2 s. Unused pairs are skipped without waiting.
    /// </summary>
    IEnumerator RefundMaterials2(int[] a)
    {
        if (a[0] != -1)
        {
            yield return new WaitForSeconds(0.1f);
            AddItem(a[0], a[1]);
        }
        if (a[2] != -1)
        {
            yield return new WaitForSeconds(0.1f);
            AddItem(a[2], a[3]);
        }
        if (a[4] != -1)
        {
            yield return new WaitForSeconds(0.1f);
            AddItem(a[4], a[5]);
        }
    }


    /// <summary>
    /// Maps a build name to a newly created six-int cost array of (item id, amount) pairs. An
    /// unknown name returns all -1, which RefreshBuildCost shows as no rows and treats as
    /// affordable.
    /// </summary>
    int[] GetBuildCost(string n)
    {
        int[] cost;
        switch (n)
        {
            // Path and soil options each cost one unit of a single item.
            case "Dirt Path":
                cost = new int[] { 1, 1, -1, -1, -1, -1 };
                break;
            case "Tilled Soil":
                cost = new int[] { 2, 1, -1, -1, -1, -1 };
                break;
            case "Stone Path":
                cost = new int[] { 3, 1, -1, -1, -1, -1 };
                break;
            // Trees and crops each cost one unit of a distinct item id.
            case "Slimeapple Tree":
                cost = new int[] { 60, 1, -1, -1, -1, -1 };
                break;
            case "Plumberry Tree":
                cost = new int[] { 61, 1, -1, -1, -1, -1 };
                break;
            case "Melon Tree":
                cost = new int[] { 62, 1, -1, -1, -1, -1 };
                break;

            case "Carrot":
                cost = new int[] { 70, 1, -1, -1, -1, -1 };
                break;
            case "Cabbage":
                cost = new int[] { 71, 1, -1, -1, -1, -1 };
                break;
            case "Potato":
                cost = new int[] { 72, 1, -1, -1, -1, -1 };
                break;
            case "Corn":
                cost = new int[] { 73, 1, -1, -1, -1, -1 };
                break;

            // Houses and most town buildings need 10 each of items 30 and 50; Marketplace and Town
            // Square need 25 of each.
            case "My House":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Willow's House":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Dalton's House":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Dudley's House":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Laura's House":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Ash's House":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Bubsy's House":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Lilith's House":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Zana's House":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Derric's House":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Toby's House":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Alice's House":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Nathan's House":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Maximilian's House":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Tavern":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Museum":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Lumber Mill":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Mayor's Office":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Marketplace":
                cost = new int[] { 30, 25, 50, 25, -1, -1 };
                break;
            case "General Shop":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Smelter":
                cost = new int[] { 30, 10, 50, 10, -1, -1 };
                break;
            case "Wooden Fence":
                cost = new int[] { 20, 1, -1, -1, -1, -1 };
                break;
            case "Town Square":
                cost = new int[] { 30, 25, 50, 25, -1, -1 };
                break;

            // Indoor furniture needs 5 of item 30.
            case "Bed":
                cost = new int[] { 30, 5, -1, -1, -1, -1 };
                break;
            case "Table":
                cost = new int[] { 30, 5, -1, -1, -1, -1 };
                break;
            case "Chair":
                cost = new int[] { 30, 5, -1, -1, -1, -1 };
                break;
            case "Lamp":
                cost = new int[] { 30, 5, -1, -1, -1, -1 };
                break;

            // Mailbox and Well need 5 each of items 30 and 50; Bulletin needs only 5 of item 30.
            case "Mailbox":
                cost = new int[] { 30, 5, 50, 5, -1, -1 };
                break;
            case "Well":
                cost = new int[] { 30, 5, 50, 5, -1, -1 };
                break;
            case "Bulletin":
                cost = new int[] { 30, 5, -1, -1, -1, -1 };
                break;
            default:
                cost = new int[] { -1, -1, -1, -1, -1, -1 };
                break;
        }
        return cost;
    }


}
