/*
 * Handles the player's action button and the menus and timed actions it opens. Interact picks one
 * target in a fixed order: a door in the facing direction, an active fishing line, a water spot
 * ahead, an NPC, then an interactable matched by tag or name. Most branches set interacting before
 * starting the coroutine or menu that does the work. The seating methods store
 * lastPositionBeforeSitting so StopSitting can restore it. Town wishes are drawn by InitTownWishes
 * and shown by RefreshTownWishes, and the saw, smelter, item stands and calendar each pair a
 * refresh method with the panel it fills.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class GameScript : MonoBehaviour
{
    /// <summary>
    /// facingDir indexes doorObj and adjacentObj; the seating code marks 0 as down, 1 left, 2 up
    /// and 3 right. Because this is one else-if chain, a door ahead takes priority over everything,
    /// and a cast line takes over the button so a press can only reel in.
    /// </summary>
    private void Interact()
    {
        print("INTERACT. fishing:" + fishing);
        //DOOR RIGHT IN FRONT OF PLAYER
        if (doorObj[facingDir] != null)
        {
            // A door object's name is its target scene number, so a door named 21 leads to the
            // museum; a name that is not all digits makes Int32.Parse throw.
            int newScene = System.Int32.Parse(doorObj[facingDir].name);
            //MUSEUM DOOR WHILE CLOSED
            if (newScene == 21 && day == 3)
            {
                TalkToSelf("It's locked! The Museum is closed on Wednesdays...");
            }
            else if (isIndoor && curHouse == 21) //EXITING MUSEUM
            {
                // Inside the museum the door name picks the room to move to instead, and
                // OpenMuseumDoor runs in place of a scene change.
                curMuseumRoom = newScene;

                doorObj[facingDir].SendMessage("OpenDoor");
                StartCoroutine(OpenMuseumDoor());
            }
            else
            {
                // The door is told to play its own OpenDoor before the transition coroutine
                // starts.
                doorObj[facingDir].SendMessage("OpenDoor");
                StartCoroutine(OpenDoor(newScene));
            }
        }
        else if (fishing)
        {
            print("FISHING. CANREELIN: " + canReelIn);
            // While fishing, the button does nothing until canReelIn is set; clearing it here
            // stops a second press from starting ReelIn twice.
            if (canReelIn)
            {
                interacting = true;
                canReelIn = false;
                StartCoroutine(ReelIn());
            }
        }
        else if (adjacentObj[facingDir].layer == 14 && menuOpen == false && !building && !inEditMode && doneFading && !fishing && !interacting && toolLevel[4] > 0)
        {
            // The layer 14 branch only starts fishing when the fishing tool (toolLevel[4]) is
            // owned and HasWaterAtPos finds water 0.2 units from the player in the facing
            // direction. For example, facingDir 1 at x = 3.0 probes x = 2.8. Without water nothing
            // happens and interacting stays false.
            bool hasWater = false;
            if (facingDir == 0)
            {
                Vector3 waterCheckPos = new Vector3(playerTransform.position.x, playerTransform.position.y - 0.2f, playerTransform.position.z);
                if (HasWaterAtPos(waterCheckPos))
                {
                    hasWater = true;
                }
            }
            else if (facingDir == 1)
            {
                Vector3 waterCheckPos = new Vector3(playerTransform.position.x - 0.2f, playerTransform.position.y, playerTransform.position.z);
                if (HasWaterAtPos(waterCheckPos))
                {
                    hasWater = true;
                }
            }
            else if (facingDir == 2)
            {

                Vector3 waterCheckPos = new Vector3(playerTransform.position.x, playerTransform.position.y + 0.2f, playerTransform.position.z);
                if (HasWaterAtPos(waterCheckPos))
                {
                    hasWater = true;
                }
            }
            else
            {
                Vector3 waterCheckPos = new Vector3(playerTransform.position.x + 0.2f, playerTransform.position.y, playerTransform.position.z);
                if (HasWaterAtPos(waterCheckPos))
                {
                    hasWater = true;
                }
            }
            if (hasWater)
            {
                // Setting fishing here routes the next press to the reel-in branch above.
                interacting = true;
                fishing = true;
                StartCoroutine(Fishing());
            }
        }
        else if (adjacentObj[facingDir].layer == 9)
        { //NPC
            // When already hanging out with this NPC, the Talk button is relabelled to end it and
            // the hangout and compliment buttons are hidden; otherwise the compliment button shows
            // only while complimentedToday is false.
            if (hangingOut && adjacentObj[facingDir].name == curTownsfolkHangingOut)
            {
                txtTalk.text = "Stop Hangout";
                bHangout.SetActive(false);
                bCompliment.SetActive(false);
            }
            else
            {
                txtTalk.text = "Talk";
                bHangout.SetActive(true);
                if (complimentedToday)
                {
                    bCompliment.SetActive(false);
                }
                else
                {
                    bCompliment.SetActive(true);
                }
            }
            audio.PlayOneShot(inventorySound, MenuScript.soundEffectsVolume);
            txtInteractName.text = adjacentObj[facingDir].name;
            // menuOpen set here also blocks the layer 14 fishing branch while this menu is up.
            menuOpen = true;
            menuInteract.SetActive(true);
            // Clearing the selection first makes Unity's EventSystem treat bTalk as a fresh
            // selection even if it was already selected, since SetSelectedGameObject ignores a
            // repeat of the current object.
            eventSystem.SetSelectedGameObject(null);
            eventSystem.SetSelectedGameObject(bTalk);
        }
        else if (adjacentObj[facingDir].layer == 10)
        { //INTERACTABLE
            // The whole interactable branch is skipped while interacting is set, so a running
            // action can't be started again. Branches set interacting before their work, and Saw
            // and Smelt clear it at their end.
            if (!interacting)
            {
                if (adjacentObj[facingDir].tag == "ore")
                {
                    interacting = true;
                    // Ore, bug, wood, web, tree and crop need toolLevel above 0 at slots 1, 3, 2,
                    // 0, 0 and 0. Without the tool only a remark is shown, but interacting is
                    // still set.
                    if (toolLevel[1] > 0) //MINE
                    {
                        StartCoroutine(Mine());
                    }
                    else
                    {
                        TalkToSelf("I don't have the right tool for this yet!");
                    }
                }
                else if (adjacentObj[facingDir].name == "Bug")
                {
                    interacting = true;
                    if (toolLevel[3] > 0) //BUG
                    {
                        StartCoroutine(CatchBug());
                    }
                    else
                    {
                        TalkToSelf("I don't have the right tool for this yet!");
                    }
                }
                else if (adjacentObj[facingDir].tag == "tool")
                {
                    if (adjacentObj[facingDir].name == "Axe 1")
                    {
                        // Picking up the first axe clears general shop slot 2 if it still holds
                        // the same id 366; the first pickaxe and the first glove do the same for
                        // slots 1 and 0.
                        if (generalShopItemID[2] == 366)
                        {
                            generalShopItemID[2] = 0;
                        }
                        interacting = true;
                        AcquireTool(366);
                    }
                    else if (adjacentObj[facingDir].name == "Axe 2")
                    {
                        interacting = true;
                        AcquireTool(367);
                    }
                    else if (adjacentObj[facingDir].name == "Axe 3")
                    {
                        interacting = true;
                        AcquireTool(368);
                    }
                    else if (adjacentObj[facingDir].name == "Pickaxe 1")
                    {
                        if (generalShopItemID[1] == 363)
                        {
                            generalShopItemID[1] = 0;
                        }
                        interacting = true;
                        AcquireTool(363);
                    }
                    else if (adjacentObj[facingDir].name == "Pickaxe 2")
                    {
                        interacting = true;
                        AcquireTool(364);
                    }
                    else if (adjacentObj[facingDir].name == "Pickaxe 3")
                    {
                        interacting = true;
                        AcquireTool(365);
                    }
                    else if (adjacentObj[facingDir].name == "Glove 1")
                    {
                        if (generalShopItemID[0] == 360)
                        {
                            generalShopItemID[0] = 0;
                        }
                        interacting = true;
                        AcquireTool(360);
                    }
                    else if (adjacentObj[facingDir].name == "Glove 2")
                    {
                        interacting = true;
                        AcquireTool(361);
                    }
                    else if (adjacentObj[facingDir].name == "Glove 3")
                    {
                        interacting = true;
                        AcquireTool(362);
                    }
                    else if (adjacentObj[facingDir].name == "Fishing Rod 1")
                    {
                        interacting = true;
                        AcquireTool(372);
                    }
                    else if (adjacentObj[facingDir].name == "Fishing Rod 2")
                    {
                        interacting = true;
                        AcquireTool(373);
                    }
                    else if (adjacentObj[facingDir].name == "Fishing Rod 3")
                    {
                        interacting = true;
                        AcquireTool(374);
                    }
                }
                else if (adjacentObj[facingDir].tag == "wood")
                { //EARTHY OBJ
                    interacting = true;
                    if (toolLevel[2] > 0) //WOOD
                    {
                        StartCoroutine(ChopWood());
                    }
                    else
                    {
                        TalkToSelf("I don't have the right tool for this yet!");
                    }
                }
                else if (adjacentObj[facingDir].name == "Chest")
                { //CHEST
                    interacting = true;
                    // The chest object itself is passed, so OpenChest works on that instance.
                    StartCoroutine(OpenChest(adjacentObj[facingDir]));
                }
                else if (adjacentObj[facingDir].name == "Mailbox")
                { //MAILBOX
                    interacting = true;
                    // An empty mailList gives a remark instead of opening the mailbox.
                    if (mailList.Count > 0)
                    {
                        Mailbox();
                    }
                    else
                    {
                        TalkToSelf("My mailbox is empty. Hopefully I'll get some more mail soon!");
                    }
                }
                else if (adjacentObj[facingDir].name == "Well")
                {
                    interacting = true;
                    TalkToSelf("I wonder if there's anything at the bottom of this Well...");
                }
                else if (adjacentObj[facingDir].tag == "web")
                {
                    interacting = true;
                    if (toolLevel[0] > 0) //SHAKE WEB
                    {
                        StartCoroutine(ShakeTree());
                    }
                    else
                    {
                        TalkToSelf("I don't have the right tool for this yet!");
                    }
                }
                else if (adjacentObj[facingDir].tag == "tree")
                { //FRUIT TREE
                    interacting = true;
                    if (toolLevel[0] > 0) //SHAKE
                    {
                        StartCoroutine(ShakeTree());
                    }
                    else
                    {
                        TalkToSelf("I don't have the right tool for this yet!");
                    }
                }
                else if (adjacentObj[facingDir].tag == "crop")
                { //VEGGIE
                    interacting = true;
                    if (toolLevel[0] > 0) //CROP
                    {
                        StartCoroutine(PickCrop());
                    }
                    else
                    {
                        TalkToSelf("I don't have the right tool for this yet!");
                    }
                }
                else if (adjacentObj[facingDir].name == "Bulletin")
                { //CALENDAR
                    interacting = true;
                    Calendar();
                }
                else if (adjacentObj[facingDir].tag == "bed")
                { //BED
                    interacting = true;
                    // Only a bed inside the player's own house offers sleep.
                    if (inMyHouse)
                    {
                        Bed();
                    }
                    else
                    {
                        TalkToSelf("I can't sleep here, this isn't my bed!");
                    }
                }
                else if (adjacentObj[facingDir].name == "Museum Block")
                { //EAST WING WIP
                    interacting = true;
                    TalkToSelf("There's a sign that reads:\n\"EAST WING UNDER CONSTRUCTION.\"");
                }
                else if (adjacentObj[facingDir].name == "Bench")
                { //BENCH
                    // Benches are only used when facing left, up or right; facing down does
                    // nothing and leaves interacting false.
                    if (facingDir != 0) //NOT DOWN
                    {
                        interacting = true;
                        SitOnBench();
                    }
                }
                else if (adjacentObj[facingDir].name == "Mayor's Chair")
                {
                    // The mayor's chair only shows a message and leaves interacting unset.
                    ErrorMessage("(This feature is excluded for this demo!)");
                }
                else if (adjacentObj[facingDir].tag == "chair")
                { //CHAIR
                    interacting = true;
                    // The chair object handles Request itself.
                    adjacentObj[facingDir].SendMessage("Request");
                }
                else if (adjacentObj[facingDir].name == "Fountain")
                {
                    interacting = true;
                    TalkToSelf("Cool water playfully splashes about. What a nice fountain!");
                }
                else if (adjacentObj[facingDir].name == "Statue")
                {
                    interacting = true;
                    TalkToSelf("Here stands " + MenuScript.playerName + ", the Hero of Solemn.");
                }
                else if (adjacentObj[facingDir].tag == "museumStand")
                { //MUSEUM
                    interacting = true;
                    // A museum stand's name is an offset added to GetMuseumStandBaseID(). For
                    // example, a stand named 3 on a base of 40 refers to item 43.
                    int standOffset = System.Int32.Parse(adjacentObj[facingDir].name);
                    int totalID = GetMuseumStandBaseID() + standOffset;
                    // An item that is already donated shows its description. Owning at least one
                    // stores the id in potentialDonationID for the answer to question type 2;
                    // otherwise a hint is shown.
                    if (museumDonatedItem[totalID])
                    {
                        TalkToSelf(GetMuseumDesc(totalID));
                    }
                    else if (inventory[totalID] > 0)
                    {
                        potentialDonationID = totalID;
                        AskMiniQuestion("\"" + GetItemName(totalID) + "\" goes here. Will you donate 1?", 2);
                    }
                    else
                    {
                        TalkToSelf("\"" + GetItemName(totalID) + "\" can be donated here. I'll find one eventually!");
                    }
                }
                else if (adjacentObj[facingDir].tag == "stand")
                { //ITEM STAND
                    interacting = true;
                    // Stand names are parsed as stand indexes into itemStand, which the refresh
                    // loops treat as 0-7.
                    ItemStand(System.Int32.Parse(adjacentObj[facingDir].name));
                }
                else if (adjacentObj[facingDir].name == "Meteorite")
                {
                    interacting = true;
                    StartCoroutine(PickUpMeteorite());
                }
                else if (adjacentObj[facingDir].name == "Saw0")
                {
                    // Saw0-Saw2 and Smelter0-Smelter2 map directly to recipe ids 0, 1 and 2.
                    interacting = true;
                    StartCoroutine(Saw(0));
                }
                else if (adjacentObj[facingDir].name == "Saw1")
                {
                    interacting = true;
                    StartCoroutine(Saw(1));
                }
                else if (adjacentObj[facingDir].name == "Saw2")
                {
                    interacting = true;
                    StartCoroutine(Saw(2));
                }
                else if (adjacentObj[facingDir].name == "Smelter0")
                {
                    interacting = true;
                    StartCoroutine(Smelt(0));
                }
                else if (adjacentObj[facingDir].name == "Smelter1")
                {
                    interacting = true;
                    StartCoroutine(Smelt(1));
                }
                else if (adjacentObj[facingDir].name == "Smelter2")
                {
                    interacting = true;
                    StartCoroutine(Smelt(2));
                }
                else if (adjacentObj[facingDir].tag == "weed")
                { //EARTHY OBJ
                    interacting = true;
                    StartCoroutine(PickUpWeeds());
                }
                else if (adjacentObj[facingDir].name == "balloonTable")
                { //AIR BALLON
                    interacting = true;
                    AirBalloonMenu();
                }
            }
        }
    }

    private string GetDestinationName(int a)
    {
        // Ids without a case return an empty string.
        string destinationName = string.Empty;
        switch (a)
        {
            case 0:
                destinationName = "Alexandrian Forest";
                break;
            case 1:
                destinationName = "Caves of Dirboros";
                break;
            case 2:
                destinationName = "The Grand Library";
                break;
            case 3:
                destinationName = "Port Deluca";
                break;
            case 4:
                destinationName = "???";
                break;
            case 5:
                destinationName = "???";
                break;
        }
        return destinationName;
    }

    private void AirBalloonMenu()
    {
        // The map is reset to its origin each time the balloon menu opens, and the first
        // destination button gets focus.
        solemnMap.anchoredPosition = new Vector2(0, 0);
        menuAirBalloon.SetActive(true);
        eventSystem.SetSelectedGameObject(null);
        eventSystem.SetSelectedGameObject(bDestination[0]);
    }

    public void SelectDestination(int a)
    {

    }

    public void HoverDestination(int a)
    {
        SetCurActionObj(bDestination[a].transform, "pointerHand2", -30);

        // Destinations 4 and 5 have no map node, so the selector stays where it was for them. The
        // switch also sets solemnMapTarget only for 0 to 3, so other ids keep the previous target.
        if (a != 4 && a != 5)
        {
            mapNodeSelector.transform.SetParent(mapNode[a].transform);
            mapNodeSelector.transform.localPosition = new Vector3(0, 0, 0);
        }

        switch (a)
        {
            case 0:
                solemnMapTarget = new Vector2(26f, -41f);
                break;
            case 1:
                solemnMapTarget = new Vector2(13f, -8f);
                break;
            case 2:
                solemnMapTarget = new Vector2(-36f, -41f);
                break;
            case 3:
                solemnMapTarget = new Vector2(-22f, 19f);
                break;
        }

    }

    private void AcquireTool(int id)
    {
        // The picked-up object is destroyed first; Unlock then records the tool and shows the
        // popup.
        Destroy(adjacentObj[facingDir]);

        Unlock(id);
    }

    /// <summary>
    /// Grants a blueprint or tool and shows the unlock popup. Reached directly from AcquireTool
    /// and by SendMessage from the dialogue.
    /// </summary>
    private void Unlock(int id)
    {
        StartCoroutine(Unlock2(id));
    }

    /// <summary>
    /// A blueprint shows in the build panel at discoverLevel 1. Ids 360-374 are tools, three
    /// tiers each in the order glove, pickaxe, axe, bug net, fishing pole, so 367 sets the axe to
    /// level 2. Submit accepts the popup once canAcceptUnlock is set, 0.4 s later, the same wait
    /// a conversation line gets.
    /// </summary>
    private IEnumerator Unlock2(int id)
    {
        discoverLevel[id] = 1;
        if (id >= 360 && id <= 374)
        {
            toolLevel[(id - 360) / 3] = (id - 360) % 3 + 1;
        }

        txtUnlock.text = GetBuildItemUnlockDesc(id);
        menuUnlock.SetActive(true);

        yield return new WaitForSeconds(0.4f);
        canAcceptUnlock = true;
    }

    private void SitOnBench()
    {
        // sitting is set and the current position saved before moving, so StopSitting can put the
        // player back exactly.
        sitting = true;
        audio.PlayOneShot(sitSound, MenuScript.soundEffectsVolume);
        lastPositionBeforeSitting = playerTransform.position;
        Vector3 sitPos = Vector3.zero;
        if (facingDir == 0)
        { //DOWN
            // Each seat position moves 0.1 units toward the facing direction and sets z to y *
            // 0.001 from the unmoved y. For example, y = 4 gives z = 0.004, so depth follows
            // height on screen.
            sitPos = new Vector3(playerTransform.position.x, playerTransform.position.y - 0.1f, playerTransform.position.y * 0.001f);
        }
        else if (facingDir == 1)
        { //LEFT
            sitPos = new Vector3(playerTransform.position.x - 0.1f, playerTransform.position.y, playerTransform.position.y * 0.001f);
        }
        else if (facingDir == 2)
        { //UP
            sitPos = new Vector3(playerTransform.position.x, playerTransform.position.y + 0.1f, playerTransform.position.y * 0.001f);
        }
        else
        { //RIGHT
            sitPos = new Vector3(playerTransform.position.x + 0.1f, playerTransform.position.y, playerTransform.position.y * 0.001f);
        }
        // The seat position goes through PlayerController.pos rather than the transform, then the
        // player object is told to play the bench pose.
        PlayerController.pos = sitPos;
        playerTransform.SendMessage("SitOnBench");
    }

    private void SitInMayorsChair()
    {
        sitting = true;
        audio.PlayOneShot(sitSound, MenuScript.soundEffectsVolume);
        lastPositionBeforeSitting = playerTransform.position;
        Vector3 sitPos = Vector3.zero;
        if (facingDir == 0)
        { //DOWN
            sitPos = new Vector3(playerTransform.position.x, playerTransform.position.y - 0.1f, playerTransform.position.y * 0.001f);
        }
        else if (facingDir == 1)
        { //LEFT
            sitPos = new Vector3(playerTransform.position.x - 0.1f, playerTransform.position.y, playerTransform.position.y * 0.001f);
        }
        else if (facingDir == 2)
        { //UP
            sitPos = new Vector3(playerTransform.position.x, playerTransform.position.y + 0.1f, playerTransform.position.y * 0.001f);
        }
        else
        { //RIGHT
            sitPos = new Vector3(playerTransform.position.x + 0.1f, playerTransform.position.y, playerTransform.position.y * 0.001f);
        }
        PlayerController.pos = sitPos;
        playerTransform.SendMessage("SitInMayorsChair");
        // After the same seating steps as a bench, TownWishes opens the wish menu 0.4 s later.
        StartCoroutine(TownWishes());
    }

    IEnumerator TownWishes()
    {
        yield return new WaitForSeconds(0.4f);
        RefreshTownWishes();
        menuTownWishes.SetActive(true);
        // Each active button is selected in turn, so focus ends on the highest-index active wish
        // button. When none is active, nothing is selected.
        for (int i = 0; i < 4; i++)
        {
            if (bTownWishes[i].activeSelf)
            {
                eventSystem.SetSelectedGameObject(null);
                eventSystem.SetSelectedGameObject(bTownWishes[i].gameObject);
            }
        }
    }

    private void RefreshTownWishes()
    {
        for (int i = 0; i < 4; i++)
        {
            // A townWish of -1 marks an empty slot. Cost follows the id band: below 50 costs 100,
            // 50-99 costs 150, and 100 and above costs 200, so wish 52 shows 150.
            if (townWish[i] == -1)
            {
                bTownWishes[i].SetActive(false);
            }
            else
            {
                bTownWishes[i].SetActive(true);
                txtTownWishesName[i].text = GetTownWishName(townWish[i]);
                if (townWish[i] < 50)
                {
                    txtTownWishesCost[i].text = "100";
                }
                else if (townWish[i] < 100)
                {
                    txtTownWishesCost[i].text = "150";
                }
                else
                {
                    txtTownWishesCost[i].text = "200";
                }
            }
        }
    }

    private void InitTownWishes()
    {
        // Candidates are standard wishes 0-4 below level 9, morning wishes 50-56 below level 5,
        // and villager wishes 100-113 not yet at level 1.
        List<int> incompleteStandardWishes = new List<int>();
        List<int> incompleteMorningWishes = new List<int>();
        List<int> incompleteVillagerWishes = new List<int>();
        for (int i = 0; i < 5; i++)
        {
            if (townWishLevel[i] < 9)
            {
                incompleteStandardWishes.Add(i);
            }
        }
        for (int i = 50; i < 57; i++)
        {
            if (townWishLevel[i] < 5)
            {
                incompleteMorningWishes.Add(i);
            }
        }
        for (int i = 100; i < 114; i++)
        {
            if (townWishLevel[i] < 1)
            {
                incompleteVillagerWishes.Add(i);
            }
        }
        for (int i = 0; i < 4; i++)
        {
            // One roll of 0-99 is made per slot: below 10 takes a villager wish, below 35 a
            // morning wish, otherwise a standard one. A band falls through when its list is empty,
            // so a roll of 5 with no villager wishes left gives a morning wish. If every list is
            // empty, the slot stays -1.
            int rand = UnityEngine.Random.Range(0, 100);
            int wishToAssign = -1;
            if (rand < 10 && incompleteVillagerWishes.Count > 0)
            {
                wishToAssign = incompleteVillagerWishes[UnityEngine.Random.Range(0, incompleteVillagerWishes.Count)];
            }
            if (rand < 35 && wishToAssign == -1 && incompleteMorningWishes.Count > 0)
            {
                wishToAssign = incompleteMorningWishes[UnityEngine.Random.Range(0, incompleteMorningWishes.Count)];
            }
            if (wishToAssign == -1 && incompleteStandardWishes.Count > 0)
            {
                wishToAssign = incompleteStandardWishes[UnityEngine.Random.Range(0, incompleteStandardWishes.Count)];
            }
            // Picks are not removed from the lists, so two slots can hold the same wish.
            townWish[i] = wishToAssign;
        }
    }

    private string GetTownWishName(int a)
    {
        // Ids group in the same three bands as InitTownWishes; ids without a case return an empty
        // string.
        string townWishStr = string.Empty;
        switch (a)
        {
            case 0:
                townWishStr = "+1 Fruit Trees allowed.";
                break;
            case 1:
                townWishStr = "+2 Crops allowed.";
                break;
            case 2:
                townWishStr = "+1 Daily Fish spawn.";
                break;
            case 3:
                townWishStr = "+1 Daily Bug spawn.";
                break;
            case 4:
                townWishStr = "+1 Animals allowed";
                break;
            case 5:
                townWishStr = string.Empty;
                break;
            case 6:
                townWishStr = string.Empty;
                break;
            case 7:
                townWishStr = string.Empty;
                break;
            case 8:
                townWishStr = string.Empty;
                break;
            case 9:
                townWishStr = string.Empty;
                break;
            case 50:
                townWishStr = "+10% Chance to pick an extra Fruit.";
                break;
            case 51:
                townWishStr = "+10% Chance to harvest an extra Veggie.";
                break;
            case 52:
                townWishStr = "+10% Chance to catch an extra Fish.";
                break;
            case 53:
                townWishStr = "+10% Chance to catch an extra Bug.";
                break;
            case 54:
                townWishStr = "+10% Chance to get extra Milk.";
                break;
            case 55:
                townWishStr = "+10% Chance to get extra Wool.";
                break;
            case 56:
                townWishStr = "+1% Chance for a Meteorite to land.";
                break;
            case 57:
                townWishStr = string.Empty;
                break;
            case 58:
                townWishStr = string.Empty;
                break;
            case 59:
                townWishStr = string.Empty;
                break;
            case 100:
                townWishStr = "Willow will pick some crops for you.";
                break;
            case 101:
                townWishStr = "Dalton will catch some bugs for you.";
                break;
            case 102:
                townWishStr = "Dudley will catch some fish for you.";
                break;
            case 103:
                townWishStr = "Laura will give you extra Dewdrops.";
                break;
            case 104:
                townWishStr = "Ash will mine some ores for you.";
                break;
            case 105:
                townWishStr = "Bubsy will give you extra cooking items.";
                break;
            case 106:
                townWishStr = "Lilith will ";
                break;
            case 107:
                townWishStr = "Zana will chop some wood for you.";
                break;
            case 108:
                townWishStr = "Derric will give you extra Dewdrops.";
                break;
            case 109:
                townWishStr = "Toby will catch some fish for you.";
                break;
            case 110:
                townWishStr = "Mel will give you random items she finds.";
                break;
            case 111:
                townWishStr = "Nathan will chop some wood for you.";
                break;
            case 112:
                townWishStr = "Maximilian will give you random cards.";
                break;
            case 113:
                townWishStr = string.Empty;
                break;
        }
        return townWishStr;
    }

    private void ChairResponse(int seatNo)
    {
        SitOnChair(seatNo);
    }

    private void SitOnChair(int seatNo)
    {
        // The same seating steps as SitOnBench, with the seat number passed on to the player
        // object's SitOnChair.
        sitting = true;
        audio.PlayOneShot(sitSound, MenuScript.soundEffectsVolume);
        lastPositionBeforeSitting = playerTransform.position;
        Vector3 sitPos = Vector3.zero;
        if (facingDir == 0)
        { //DOWN
            sitPos = new Vector3(playerTransform.position.x, playerTransform.position.y - 0.1f, playerTransform.position.y * 0.001f);
        }
        else if (facingDir == 1)
        { //LEFT
            sitPos = new Vector3(playerTransform.position.x - 0.1f, playerTransform.position.y, playerTransform.position.y * 0.001f);
        }
        else if (facingDir == 2)
        { //UP
            sitPos = new Vector3(playerTransform.position.x, playerTransform.position.y + 0.1f, playerTransform.position.y * 0.001f);
        }
        else
        { //RIGHT
            sitPos = new Vector3(playerTransform.position.x + 0.1f, playerTransform.position.y, playerTransform.position.y * 0.001f);
        }
        PlayerController.pos = sitPos;
        playerTransform.SendMessage("SitOnChair", seatNo);
    }

    private void StopSitting()
    {
        // Restoring the saved spot undoes the 0.1 move. interacting is cleared only after
        // DelayedSetInteracting's 0.2 s, so Interact stays blocked for a moment after standing up.
        PlayerController.pos = lastPositionBeforeSitting;
        playerTransform.SendMessage("StopSitting");
        sitting = false;
        StartCoroutine(DelayedSetInteracting());
    }

    IEnumerator Saw(int recipeTypeID)
    {
        // A recipe id of 10 is treated as 0, and ids other than 0 and 1 fall to the third recipe.
        // Each recipe turns 2 of item 20, 21 or 22 into 1 of item 30, 31 or 32.
        if (recipeTypeID == 10) { recipeTypeID -= 10; }
        print("saw");
        bool can = false;
        int lootID = 0;
        if (recipeTypeID == 0)
        {
            if (inventory[20] >= 2) { lootID = 30; can = true; }
        }
        else if (recipeTypeID == 1)
        {
            if (inventory[21] >= 2) { lootID = 31; can = true; }
        }
        else
        {
            if (inventory[22] >= 2) { lootID = 32; can = true; }
        }
        // When the materials are short nothing plays, and interacting is cleared at once.
        if (can)
        {
            // The animators are turned off while SetSpriteIndex shows the action frame, then back
            // on after the second 0.2 s wait.
            skinSpriteObj.GetComponent<Animator>().enabled = false;
            hairSpriteObj.GetComponent<Animator>().enabled = false;
            outfitSpriteObj.GetComponent<Animator>().enabled = false;
            SetSpriteIndex(5); //ATT SPRITE
            yield return new WaitForSeconds(0.2f);
            AddItem(lootID, 1);
            AddEXP(7, 5);
            sawIcon[recipeTypeID].GetComponent<Animation>().Play();
            SpawnItemSprite(lootID, adjacentObj[facingDir].transform.position);
            audio.PlayOneShot(sawSound, MenuScript.soundEffectsVolume);
            SetSpriteIndex(4); //IDLE SPRITE
            AddDayEXP(3);
            // lootID - 10 maps the product back to its material, e.g. 31 - 10 = 21. From 5
            // material, one use leaves 3 and only the counts refresh. The next leaves 1, below 2,
            // so InitLumberMill also refreshes the indoor sprites.
            inventory[lootID - 10] -= 2;
            if (inventory[lootID - 10] < 2)
            {
                InitLumberMill();
            }
            else
            {
                RefreshSawMenu();
            }
            yield return new WaitForSeconds(0.2f);
            axeObj.SetActive(false);
            skinSpriteObj.GetComponent<Animator>().enabled = true;
            hairSpriteObj.GetComponent<Animator>().enabled = true;
            outfitSpriteObj.GetComponent<Animator>().enabled = true;
        }
        interacting = false;
    }

    IEnumerator Smelt(int recipeTypeID)
    {
        // Same flow as Saw, with items 40-42 turning into 50-52; for example, 2 of item 41 give 1
        // of item 51. It reuses the saw's icons, count labels and panel.
        if (recipeTypeID == 10) { recipeTypeID -= 10; }
        print("smelt");
        bool can = false;
        int lootID = 0;
        if (recipeTypeID == 0)
        {
            if (inventory[40] >= 2) { lootID = 50; can = true; }
        }
        else if (recipeTypeID == 1)
        {
            if (inventory[41] >= 2) { lootID = 51; can = true; }
        }
        else
        {
            if (inventory[42] >= 2) { lootID = 52; can = true; }
        }
        if (can)
        {
            skinSpriteObj.GetComponent<Animator>().enabled = false;
            hairSpriteObj.GetComponent<Animator>().enabled = false;
            outfitSpriteObj.GetComponent<Animator>().enabled = false;
            SetSpriteIndex(5); //ATT SPRITE
            yield return new WaitForSeconds(0.2f);
            AddItem(lootID, 1);
            AddEXP(7, 5);
            sawIcon[recipeTypeID].GetComponent<Animation>().Play();
            SpawnItemSprite(lootID, adjacentObj[facingDir].transform.position);
            audio.PlayOneShot(smeltSound, MenuScript.soundEffectsVolume);
            SetSpriteIndex(4); //IDLE SPRITE
            AddDayEXP(3);
            // As in Saw, 50 - 10 = 40 maps the product back to its material.
            inventory[lootID - 10] -= 2;
            if (inventory[lootID - 10] < 2)
            {
                InitSmelter();
            }
            else
            {
                RefreshSmelter();
            }
            yield return new WaitForSeconds(0.2f);
            axeObj.SetActive(false);
            skinSpriteObj.GetComponent<Animator>().enabled = true;
            hairSpriteObj.GetComponent<Animator>().enabled = true;
            outfitSpriteObj.GetComponent<Animator>().enabled = true;
        }
        interacting = false;
    }

    private void RefreshSawMenu()
    {
        for (int i = 0; i < 3; i++)
        {
            txtSawQ[i].text = "x" + inventory[20 + i];
        }
    }

    private void InitLumberMill()
    {
        if (lumberMillIndoorObj != null)
        {
            // The indoor mill is only updated when present, and it receives the three material
            // counts in order.
            lumberMillIndoorObj.SendMessage("RefreshSawSprites", new int[] { inventory[20], inventory[21], inventory[22] });
        }
        RefreshSawMenu();
        menuSaw.SetActive(true);
    }

    private void RefreshSmelter()
    {
        for (int i = 0; i < 3; i++)
        {
            txtSawQ[i].text = "x" + inventory[40 + i];
        }
    }

    private void InitSmelter()
    {
        // Sends the three smelter material counts to the indoor smelter's RefreshSawSprites when
        // that object is present.
        if (smelterIndoorObj != null)
        {
            smelterIndoorObj.SendMessage("RefreshSawSprites", new int[] { inventory[40], inventory[41], inventory[42] });
        }
        RefreshSmelter();
        menuSaw.SetActive(true);
    }

    IEnumerator DelayedSetInteracting()
    {
        yield return new WaitForSeconds(0.2f);
        interacting = false;
    }

    private void ItemStand(int standID)
    {
        // itemStand holds -1 for empty, 9999 for dewdrops, or otherwise an item id; curItemStand
        // is stored before branching.
        print("ItemSTand    itemStand[a] " + itemStand[standID]);
        curItemStand = standID;
        if (itemStand[standID] == -1)
        { //EMPTY
            // An empty stand opens the inventory in placing mode and points the camera and an
            // arrow at that stand; interacting is left set here.
            audio.PlayOneShot(clickSound, MenuScript.soundEffectsVolume);
            menuInventory.SetActive(true);
            eventSystem.SetSelectedGameObject(null);
            eventSystem.SetSelectedGameObject(inventoryTopButton[0].gameObject);
            placingItemStand = true;
            Camera.main.SendMessage("SetTarget", itemStandObj[standID].transform);
            verticalArrow.transform.position = itemStandObj[curItemStand].transform.position;
            verticalArrow.SetActive(true);
        }
        else if (itemStand[standID] == 9999)
        { //DEWDROPS
            audio.PlayOneShot(dewdropSound, MenuScript.soundEffectsVolume);
            // The stored dewdrop amount is paid out, and the stand is reset to empty with value 0.
            AddDewdrops(itemStandValue[standID]);
            itemStand[standID] = -1;
            itemStandValue[standID] = 0;
            SpawnItemSprite(9999, itemStandObj[standID].transform.position);
            RefreshItemStands();
            interacting = false;
        }
        else if (isMyItemInItemStand[standID])
        { //YOUR ITEM -> RETURN IT
            audio.PlayOneShot(clickCancel, MenuScript.soundEffectsVolume);
            // The player's own item comes back as one unit, and the stand is emptied.
            AddItem(itemStand[standID], 1);
            SpawnItemSprite(itemStand[standID], itemStandObj[standID].transform.position);
            itemStand[standID] = -1;
            isMyItemInItemStand[standID] = false;
            RefreshItemStands();
            interacting = false;
        }
    }

    private void DisableStandColliders()
    {
        // Covers stands 0-7.
        for (int i = 0; i < 8; i++)
        {
            itemStandObj[i].GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    private void EnableStandColliders()
    {
        for (int i = 0; i < 8; i++)
        {
            itemStandObj[i].GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    private void RefreshItemStands()
    {
        for (int i = 0; i < 8; i++)
        {
            // Each stand shows nothing, the dewdrop sprite, or the itemSprite for its item id.
            if (itemStand[i] == -1)
            {
                itemStandSpriteObj[i].SetActive(false);
            }
            else if (itemStand[i] == 9999)
            { //DEWDROPS
                itemStandSpriteObj[i].GetComponent<SpriteRenderer>().sprite = dewdropSprite;
                itemStandSpriteObj[i].SetActive(true);
            }
            else
            {
                itemStandSpriteObj[i].GetComponent<SpriteRenderer>().sprite = itemSprite[itemStand[i]];
                itemStandSpriteObj[i].SetActive(true);
            }
        }
    }

    //---------- BED ----------

    private void Bed()
    {
        // Question type 0 is the one used for sleeping.
        AskMiniQuestion("Would you like to go to sleep?", 0);
    }

    //---------- CALENDAR ----------

    private void Calendar()
    {
        menuCalendar.SetActive(true);
        // curDay is 0-based within the season: week 2, day 3 gives 2 + 7 = 9, the tenth button.
        // The event text then gets 9 + 1 = 10 as a 1-based day.
        int curDay = (day - 1) + ((week - 1) * 7);
        RefreshCalendar();
        RefreshCalendarEvent(curDay + 1);
        // The pointer is parented to today's button so it sits on it.
        calendarPointer.transform.SetParent(bCalendar[curDay].transform);
        calendarPointer.transform.localPosition = new Vector3(0, 0, 0);
        eventSystem.SetSelectedGameObject(null);
        eventSystem.SetSelectedGameObject(bCalendar[curDay]);
    }

    private void RefreshCalendar()
    {
        // The ten marker objects are a pool: all are hidden, then reused in order for each day
        // that has an event.
        for (int i = 0; i < 10; i++)
        { //RESET
            calendarChildObj[i].SetActive(false);
        }
        curCalendarChildObj = 0;
        for (int i = 0; i < 28; i++)
        { //FOR EACH DAY IN CURRENT SEASON
            // For season 2 and i = 0 the index is 0 + 28 + 1 = 29, the first day of season 2 on a
            // running 1-based count. A name of a single space means no event.
            int calendarIndex = i + ((season - 1) * 28) + 1; //SHIFT BACK TO 1-BASED NUMBER THEN CONVERT TO SEASON NUM
            string eventName = GetCalendarEventName(calendarIndex);
            if (eventName == " ") { continue; }
            calendarChildObj[curCalendarChildObj].transform.SetParent(bCalendar[i].transform);
            calendarChildObj[curCalendarChildObj].transform.localPosition = new Vector3(0, 0, 0);
            calendarChildObj[curCalendarChildObj].GetComponent<Image>().sprite = calendarEventSprite[calendarIndex];
            calendarChildObj[curCalendarChildObj].SetActive(true);
            curCalendarChildObj++;
        }
    }

    /// <summary>
    /// day here is the hovered button's 1-based day and hides the field of the same name.
    /// </summary>
    public void HoverCalendarEvent(int day)
    {
        audio.PlayOneShot(clickMove, MenuScript.soundEffectsVolume);
        RefreshCalendarEvent(day);
    }

    private void RefreshCalendarEvent(int calendarID)
    {
        // Converts the in-season day to the running count used by GetCalendarEventName, so day 10
        // of season 2 is 38. Days without an event show "Day 10 of" plus the season name.
        int absoluteCalID = calendarID + ((season - 1) * 28);
        string curEvent = GetCalendarEventName(absoluteCalID);
        if (curEvent == " ")
        {
            txtCalendarSelectedEvent.text = "Day " + calendarID + " of " + GetSeasonName(season);
        }
        else
        {
            txtCalendarSelectedEvent.text = curEvent;
        }
        // Stopping before playing restarts the text animation on every hover.
        txtCalendarSelectedEvent.GetComponent<Animation>().Stop();
        txtCalendarSelectedEvent.GetComponent<Animation>().Play();
    }
}
