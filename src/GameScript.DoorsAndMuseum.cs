/*
 * Drives the player's moves between the town, building interiors and the museum's floors, and the
 * timed tool actions for fishing, mining, tree shaking and meteorite pickup, all as parts of
 * GameScript sharing its fields. Each transition is a coroutine that plays a sound, fades out,
 * waits about 0.21 s, teleports the player, swaps which interior or light objects are active,
 * moves the camera and fades back in. The shared flags interacting, isIndoor and
 * goingThroughStairs are set during these sequences and cleared at their ends. Tool actions freeze
 * the skin, hair and outfit animators, step through fixed sprite frames with 0.2 s waits, message
 * the object in adjacentObj[facingDir], then re-enable the animators.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class GameScript : MonoBehaviour
{
    /// <summary>
    /// Maps a calendar day number to an event title; only 14, 18 and 23 have one.
    /// </summary>
    string GetCalendarEventName(int a)
    {
        string eventName = " ";

        switch (a)
        {
            case 14:
                eventName = "A Mysterious Visitor!?";
                break;
            case 18:
                eventName = "Farmer's Day";
                break;
            case 23:
                eventName = "Willow's Special Gift";
                break;
            default:
                // Unlisted days return a single space rather than an empty string, unlike the day
                // and season lookups below, so a check for string.Empty never matches here.
                eventName = " ";
                break;
        }

        return eventName;
    }

    /// <summary>
    /// Day 1 of the week is Monday and day 7 is Sunday. Any other number gives an empty string.
    /// </summary>
    string GetDayName(int a)
    {
        string dayName = string.Empty;

        switch (a)
        {
            case 1:
                dayName = "Monday";
                break;
            case 2:
                dayName = "Tuesday";
                break;
            case 3:
                dayName = "Wednesday";
                break;
            case 4:
                dayName = "Thursday";
                break;
            case 5:
                dayName = "Friday";
                break;
            case 6:
                dayName = "Saturday";
                break;
            case 7:
                dayName = "Sunday";
                break;
        }

        return dayName;
    }

    /// <summary>
    /// Seasons are 1-based, four to a year. Any other number gives an empty string.
    /// </summary>
    string GetSeasonName(int a)
    {
        string seasonName = string.Empty;

        switch (a)
        {
            case 1:
                seasonName = "Spring";
                break;
            case 2:
                seasonName = "Summer";
                break;
            case 3:
                seasonName = "Fall";
                break;
            case 4:
                seasonName = "Winter";
                break;
        }

        return seasonName;
    }


    int GetFishDrop()
    {
        int dropID = 0;
        // The integer overload of Random.Range excludes its upper bound, so rnd is 0 to 9 and
        // values 0 to 7 give ID 80, an 80% chance, with 8 and 9 giving 81.
        int rnd = Random.Range(0, 10);
        if (rnd < 8)
        {
            dropID = 80;
        }
        else
        {
            dropID = 81;
        }

        return dropID;
    }


    Vector2 GetIndoorPosition(string s)
    {
        // Only "housePlayer" has an entry; any other string, null included, matches no case and
        // returns the origin.
        Vector2 startingPos = new Vector2(0, 0);
        switch (s)
        {
            case "housePlayer":
                startingPos = new Vector2(0.0f, -0.2f);
                break;
        }

        return startingPos;
    }


    /// <summary>
    /// Wraps GoOutside2 so the exit sequence can be started with a plain method call.
    /// </summary>
    void GoOutside()
    {
        StartCoroutine(GoOutside2());
    }


    /// <summary>
    /// Fills the six shop slots and then rebuilds their display objects; an ID of 0 marks an empty
    /// slot.
    /// </summary>
    void InitializeGeneralShop()
    {
        if(generalShopLevel == 0)
        {
            // At level 0 the stock is fixed: three set IDs in the first three slots and the other
            // three emptied.
            generalShopItemID[0] = 360;
            generalShopItemID[1] = 363;
            generalShopItemID[2] = 366;
            generalShopItemID[3] = 0;
            generalShopItemID[4] = 0;
            generalShopItemID[5] = 0;
        }
        else
        {
            for(int i = 0; i < 6; i++)
            {
                generalShopItemID[i] = GetRandomGeneralShopItem();
            }
        }

        // Refreshing after filling is required, since RefreshGeneralShop is what turns the IDs
        // into spawned objects.
        RefreshGeneralShop();
    }


    /// <summary>
    /// Rebuilds the spawned shop display so that each of the six slots matches generalShopItemID;
    /// both generalShopItemID and generalShopObj need at least six entries.
    /// </summary>
    void RefreshGeneralShop()
    {
        print("RefreshGeneralShop   " + generalShopItemID[0] + "  " + generalShopItemID[1] + "   " + generalShopItemID[2] + "   ");
        for(int i = 0; i < 6; i++)
        {
            // The old object is destroyed before the empty-slot check, so a slot emptied since the
            // last refresh also loses its leftover object.
            if (generalShopObj[i] != null)
            {
                Destroy(generalShopObj[i]);
            }
            
            if(generalShopItemID[i] == 0)
            {
                continue;
            }
            string itemName = GetBuildItemName(generalShopItemID[i]);
            // The prefab is loaded from Resources at "Object/" plus the item's name and placed at
            // the slot's position; if no prefab has that name, Resources.Load returns null and
            // Instantiate throws.
            generalShopObj[i] = Instantiate(Resources.Load ("Object/" + itemName), GetGeneralShopItemPos(i), Quaternion.identity) as GameObject;
            // Shop objects are children of interior 25, so they show and hide together with that
            // interior.
            generalShopObj[i].transform.SetParent(IndoorParentObj[25].transform);
            // Renaming to the item name removes the "(Clone)" suffix Unity adds to instantiated
            // objects.
            generalShopObj[i].name = itemName;
        }
    }

    int GetRandomGeneralShopItem()
    {
        int rnd = Random.Range (0, 5);

        return 0;
    }

    /// <summary>
    /// Returns the point just below a building's door where the player stands after leaving it; z
    /// is y times 0.001 so lower objects sort nearer the camera.
    /// </summary>
    Vector3 GetOutsidePos(int houseNum)
    {
        Vector3 pos = new Vector3();
        // Example: a townsfolk house at (3, 2) gives (3.1, 1.9, 0.0019). Houses below 20 and
        // buildings 22, 25 and 27 use the same 0.1 x offset.
        if (houseNum < 20)
        { 
            //townsfolk homes
            pos = new Vector3(townsfolkHouseObj[houseNum].transform.position.x + 0.1f, townsfolkHouseObj[houseNum].transform.position.y - 0.1f, (townsfolkHouseObj[houseNum].transform.position.y - 0.1f) * 0.001f);
        }
        else if (houseNum == 25 || houseNum == 22 || houseNum == 27)
        { 
            //store, wood mill, smelter
            pos = new Vector3(townsfolkHouseObj[houseNum].transform.position.x + 0.1f, townsfolkHouseObj[houseNum].transform.position.y - 0.1f, (townsfolkHouseObj[houseNum].transform.position.y - 0.1f) * 0.001f);
        }
        else
        { 
            // Every other building index shifts 0.2 to the right instead; houseNum must still
            // index townsfolkHouseObj.
            pos = new Vector3(townsfolkHouseObj[houseNum].transform.position.x + 0.2f, townsfolkHouseObj[houseNum].transform.position.y - 0.1f, (townsfolkHouseObj[houseNum].transform.position.y - 0.1f) * 0.001f);
        }
        return pos;
    }


    /// <summary>
    /// Leaves the interior in curHouse and puts the player back in town outside that building's
    /// door.
    /// </summary>
    IEnumerator GoOutside2()
    {
        print ("GoOutside2");
        audio.PlayOneShot(doorSound, MenuScript.soundEffectsVolume);

        // The door sound plays for 0.2 s before the fade starts, and the 0.21 s wait after
        // FadeOutFast lets the screen go dark before anything is moved.
        yield return new WaitForSeconds(0.2f);

        FadeOutFast();

        yield return new WaitForSeconds(0.21f);

        // menuSaw is only hidden when leaving buildings 22 and 27, the two that set up lumber
        // images on entry in OpenDoor.
        if (curHouse == 22 || curHouse == 27)
        {
            menuSaw.SetActive(false);
        }

        nightLightObj.SetActive(false);
        dayLightObj.SetActive(false);

        // Exactly one of the two light objects ends up active: night lighting once dayEXP reaches
        // 80, daylight below that.
        if (dayEXP >= 80)
        {
            nightLightObj.SetActive(true);
        }
        else
        {
            dayLightObj.SetActive(true);
        }

        menuTop.SetActive(true);
        // curHouse must still hold the building being left here, since both the exit point and the
        // interior to hide are chosen from it.
        Vector3 newOutsidePos = GetOutsidePos(curHouse);
        panelLocation.SetActive(false);
        PlayerController.pos = new Vector2(newOutsidePos.x, newOutsidePos.y);
        // PlayerController.pos and the transform are set together so the controller's stored
        // position and the actual position agree after the teleport.
        playerTransform.position = new Vector3(newOutsidePos.x, newOutsidePos.y, newOutsidePos.y * 0.001f);
        // Outside, the camera sits 1 unit above the player, while the indoor transitions place it
        // 1 unit below.
        Camera.main.transform.position = new Vector3(playerTransform.position.x, playerTransform.position.y + 1, -5f);
        IndoorParentObj[curHouse].SetActive(false);

        FadeInFast();
        yield return new WaitForSeconds(0.15f);

        // An empty town name skips the location banner.
        if (MenuScript.townName != string.Empty)
        {
            ShowLocationPanel(MenuScript.townName);
        }

        // Runs after the fade-in, with the player already at the door, so the raycast finds the
        // door the player just came through.
        CloseDoorBehindPlayer();
        isIndoor = false;


        //Check for cutscene push
        if (cutsceneLevel[0] == 0)
        {
            // While this cutscene runs, interacting is left set here; it is cleared in this method
            // only when no cutscene starts.
            StartCoroutine(WillowCutscene());
        }
        else
        {
            interacting = false;
        }

        // The follower object, if any, is moved onto the player and told the new position so it
        // does not trail back from the old one.
        if (hangOutObj)
        {
            hangOutObj.transform.position = playerTransform.position;
            hangOutObj.SendMessage("LastPosition", playerTransform.position);
        }
    }

    /// <summary>
    /// Finds a door at the player's feet and sends it CloseDoor; nothing happens if none is there.
    /// </summary>
    void CloseDoorBehindPlayer()
    {
        // The offsets combine to a point 0.05 above the player's position.
        Vector2 pos = new Vector2(playerTransform.position.x, (playerTransform.position.y - 0.05f) + 0.1f);
        // A zero direction and zero distance make this a point test at pos, and the mask 1 << 16
        // limits hits to colliders on layer 16.
        RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero, 0, (1 << 16));

        if (hit)
        {
            hit.transform.gameObject.SendMessage("CloseDoor");
        }
    }

    /// <summary>
    /// Returns where the player appears in the museum mid floor on leaving a room; rooms 0 to 3 and
    /// 4 to 7 share the same four x positions, and any other room gives the origin.
    /// </summary>
    Vector3 GetMuseumMidRoomPos()
    {
        Vector3 pos = new Vector3 (0, 0, 0);

        switch (curMuseumRoom)
        {
            case 0:
                pos = new Vector3(114.5f, 3.6f, 0.00036f);
                break;
            case 1:
                pos = new Vector3(114.8f, 3.6f, 0.00036f);
                break;
            case 2:
                pos = new Vector3(115.2f, 3.6f, 0.00036f);
                break;
            case 3:
                pos = new Vector3(115.5f, 3.6f, 0.00036f);
                break;
            case 4:
                pos = new Vector3(114.5f, 3.6f, 0.00036f);
                break;
            case 5:
                pos = new Vector3(114.8f, 3.6f, 0.00036f);
                break;
            case 6:
                pos = new Vector3(115.2f, 3.6f, 0.00036f);
                break;
            case 7:
                pos = new Vector3(115.5f, 3.6f, 0.00036f);
                break;
        }

        return pos;
    }

    /// <summary>
    /// Places the player inside a building at once, with no sound, fade or wait, keeping the
    /// current position and choosing which interior pieces to show from it.
    /// </summary>
    void OpenDoorFast(int curHouseNum)
    {
        print("OpenDoorFast " + curHouseNum);
        curHouse = curHouseNum;

        if (curHouse == 0)
        {
            inMyHouse = true;
        }
        else
        {
            inMyHouse = false;
        }

        dayLightObj.SetActive(false);
        nightLightObj.SetActive(false);
        IndoorParentObj[curHouseNum].SetActive(true);

        // Building 21 is the museum, whose floor is chosen from the player's height; positions
        // outside both bands leave the ground-floor interior showing.
        if (curHouseNum == 21)
        {
            // The band 2.8 to 4 holds the mid-floor positions used by the stairs (y = 3) and by
            // GetMuseumMidRoomPos (y = 3.6).
            if (playerTransform.position.y > 2.8f && playerTransform.position.y < 4)
            {
                // curMuseumWing picks the left mid floor when it is 1 and the right one for any
                // other value.
                if (curMuseumWing == 1)
                    museumMidLeftObj.SetActive(true);
                else
                    museumMidRightObj.SetActive(true);
                museumRoomObj.SetActive(false);
                IndoorParentObj[curHouseNum].SetActive(false);
            }
            else if (playerTransform.position.y > 5.8f && playerTransform.position.y < 7)
            {
                // The band 5.8 to 7 holds the room entry point at y = 6 used by OpenMuseumDoor.
                museumRoomObj.SetActive(true);
                IndoorParentObj[curHouseNum].SetActive(false);
            }
            // The room's stands are refreshed for every museum entry, whichever floor is shown.
            RefreshMuseumRoom();
        }
        Camera.main.transform.position = new Vector3(playerTransform.position.x, playerTransform.position.y - 1, -5f);
        isIndoor = true;
        interacting = false;
    }

    /// <summary>
    /// Moves the player from the museum ground floor to the mid floor of wing 1 or 2, holding
    /// goingThroughStairs and interacting set for the whole sequence.
    /// </summary>
    IEnumerator GoUpStairsMuseum(int a)
    {
        goingThroughStairs = true;
        interacting = true;
        FadeOutFast();
        // While the screen fades, the stored controller position is set 0.3 above the player.
        PlayerController.pos = new Vector2(playerTransform.position.x, playerTransform.position.y + 0.3f);
        yield return new WaitForSeconds(0.2f);

        // For a value other than 1 or 2 no teleport happens; the screen still fades out and back
        // in and the flags are cleared at the end.
        if (a == 1)
        {
            Vector3 pos = new Vector3(115.4f, 3f, 0.03f);
            museumRoomObj.SetActive(false);
            IndoorParentObj[21].SetActive(false);
            museumMidLeftObj.SetActive(true);
            museumMidRightObj.SetActive(false);
            PlayerController.pos = pos;
            playerTransform.position = PlayerController.pos;
            // curMuseumWing is recorded so that leaving a museum room returns the player to this
            // wing's mid floor.
            curMuseumWing = 1;
        }
        else if (a == 2)
        {
            Vector3 pos = new Vector3(114.6f, 3f, 0.03f);
            museumRoomObj.SetActive(false);
            IndoorParentObj[21].SetActive(false);
            museumMidRightObj.SetActive(true);
            PlayerController.pos = pos;
            playerTransform.position = PlayerController.pos;
            curMuseumWing = 2;
        }
        yield return new WaitForSeconds(0.15f);
        FadeInFast();
        // After the fade-in the stored position is set 0.1 above where the player now stands.
        PlayerController.pos = new Vector2(playerTransform.position.x, playerTransform.position.y + 0.1f);

        yield return new WaitForSeconds(0.2f);
        interacting = false;
        goingThroughStairs = false;
    }

    /// <summary>
    /// Moves the player from a mid-floor wing back to the ground floor at y = 0.8, showing the room
    /// and ground-floor interior and hiding both mid floors.
    /// </summary>
    IEnumerator GoDownStairsMuseum(int a)
    {
        goingThroughStairs = true;
        interacting = true;
        FadeOutFast();

        // This wait is 0.3 s, longer than the 0.2 s used going up.
        yield return new WaitForSeconds(0.3f);
        if (a == 1)
        {
            PlayerController.pos = new Vector3(115.4f, 0.8f, 0.008f);
            playerTransform.position = PlayerController.pos;
            museumRoomObj.SetActive(true);
            IndoorParentObj[21].SetActive(true);
            museumMidLeftObj.SetActive(false);
            museumMidRightObj.SetActive(false);
        }
        else if (a == 2)
        {
            PlayerController.pos = new Vector3(114.6f, 0.8f, 0.008f);
            playerTransform.position = PlayerController.pos;
            museumRoomObj.SetActive(true);
            IndoorParentObj[21].SetActive(true);
            museumMidLeftObj.SetActive(false);
            museumMidRightObj.SetActive(false);
        }

        FadeInFast();
        // After the fade-in the stored position is set 0.3 below the arrival point.
        PlayerController.pos = new Vector2(playerTransform.position.x, playerTransform.position.y - 0.3f);

        //End Coroutine
        yield return new WaitForSeconds(0.4f);
        interacting = false;
        goingThroughStairs = false;
    }

    /// <summary>
    /// Gives the first museumDonatedItem and itemSprite index for curMuseumRoom: rooms 0 to 3 step
    /// by 20 and rooms 4 to 7 by 10; any other room gives 0.
    /// </summary>
    int GetMuseumStandBaseID()
    {
        int id = 0;
        switch (curMuseumRoom)
        {
            case 0:
                id = 0;
                break;
            case 1:
                id = 20;
                break;
            case 2:
                id = 40;
                break;
            case 3:
                id = 60;
                break;
            case 4:
                id = 70;
                break;
            case 5:
                id = 80;
                break;
            case 6:
                id = 90;
                break;
            case 7:
                id = 100;
                break;
        }

        return id;
    }

    /// <summary>
    /// Shows the ten stands of the current museum room, with a donated item's sprite or the trans
    /// sprite for items not donated.
    /// </summary>
    void RefreshMuseumRoom()
    {
        int baseID = GetMuseumStandBaseID();
        // Indices run from baseID to baseID + 9, so room 7 reads 100 to 109 and museumDonatedItem
        // and itemSprite need at least 110 entries; museumRoomSpriteRenderer needs ten.
        for (int i = 0; i < 10; i++)
        {
            if (museumDonatedItem[baseID + i] == true)
            {
                museumRoomSpriteRenderer[i].sprite = itemSprite[baseID + i];
            }
            else
            {
                museumRoomSpriteRenderer[i].sprite = trans;
            }
        }
    }

    /// <summary>
    /// Enters a museum room from the mid floor; curMuseumRoom must already be set, since the stands
    /// shown and the later exit point both depend on it.
    /// </summary>
    IEnumerator OpenMuseumDoor()
    {
        audio.PlayOneShot(doorSound, MenuScript.soundEffectsVolume);

        FadeOutFast();
        // The player's collider is off during the move and is turned back on only at the end.
        playerTransform.GetComponent<BoxCollider2D>().enabled = false;

        yield return new WaitForSeconds(0.21f);

        // (115, 6) falls in the 5.8 to 7 band that OpenDoorFast treats as the room floor.
        Vector2 newPos = new Vector2(115, 6);
        PlayerController.pos = newPos;
        playerTransform.position = new Vector3(newPos.x, newPos.y, newPos.y * 0.001f);

        museumMidLeftObj.SetActive(false);
        museumMidRightObj.SetActive(false);
        // Stands are refreshed before the room object is shown, so the room never appears with
        // another room's items.
        RefreshMuseumRoom();
        museumRoomObj.SetActive(true);
        Camera.main.transform.position = new Vector3(playerTransform.position.x, playerTransform.position.y - 1, -5f);

        FadeInFast();
        yield return new WaitForSeconds(0.15f);

        // After the fade-in the stored position is set 0.1 above the entry point.
        PlayerController.pos = new Vector2(newPos.x, newPos.y + 0.1f);

        yield return new WaitForSeconds(0.11f);

        isIndoor = true;
        playerTransform.GetComponent<BoxCollider2D>().enabled = true;
        interacting = false;
    }

    /// <summary>
    /// Leaves a museum room for the mid floor of the wing recorded in curMuseumWing, arriving at
    /// the point GetMuseumMidRoomPos gives for curMuseumRoom.
    /// </summary>
    IEnumerator LeaveMuseumRoom()
    {
        audio.PlayOneShot(doorSound, MenuScript.soundEffectsVolume);
        FadeOutFast();
        playerTransform.GetComponent<BoxCollider2D>().enabled = false;

        yield return new WaitForSeconds(0.21f);

        Vector3 newPos = GetMuseumMidRoomPos();
        PlayerController.pos = new Vector2(newPos.x, newPos.y);
        playerTransform.position = new Vector3(newPos.x, newPos.y, newPos.y * 0.001f);
        museumRoomObj.SetActive(false);

        // As in OpenDoorFast, wing 1 shows the left mid floor and any other value the right.
        if (curMuseumWing == 1)
        {
            museumMidLeftObj.SetActive(true);
        }
        else
        {
            museumMidRightObj.SetActive(true);
        }

        Camera.main.transform.position = new Vector3(playerTransform.position.x, playerTransform.position.y + 1, -5f);

        FadeInFast();
        yield return new WaitForSeconds(0.15f);

        // Called only after the fade-in, with the player already at the mid-floor door, so the
        // point test hits that door.
        CloseDoorBehindPlayer();

        yield return new WaitForSeconds(0.1f);

        isIndoor = true;
        playerTransform.GetComponent<BoxCollider2D>().enabled = true;
        interacting = false;
    }

    /// <summary>
    /// Enters a building from town: records the outside position, fades, teleports to the
    /// building's interior and runs any first-visit event for it.
    /// </summary>
    IEnumerator OpenDoor(int curHouseNum)
    {
        curHouse = curHouseNum;

        if (curHouse == 0)
        {
            inMyHouse = true;
        }
        else
        {
            inMyHouse = false;
        }

        print("OpenDoor");
        // lastOutsidePos is captured before the teleport, while the transform still holds the
        // outdoor position.
        lastOutsidePos = playerTransform.position;
        audio.PlayOneShot(doorSound, MenuScript.soundEffectsVolume);

        FadeOutFast();
        playerTransform.GetComponent<BoxCollider2D>().enabled = false;

        yield return new WaitForSeconds(0.21f);

        // Each interior sits in its own 5-unit strip on the x axis: house 0 at (10, 0), house 3 at
        // (25, 0), the museum (21) at (115, 0).
        Vector2 newPos = new Vector2(10 + curHouseNum * 5, 0);
        PlayerController.pos = newPos;
        playerTransform.position = new Vector3(newPos.x, newPos.y, newPos.y * 0.001f);

        dayLightObj.SetActive(false);
        nightLightObj.SetActive(false);

        // Interior objects are indexed by building number, so IndoorParentObj needs an entry for
        // every building that can be opened.
        IndoorParentObj[curHouseNum].SetActive(true);
        Camera.main.transform.position = new Vector3(playerTransform.position.x, playerTransform.position.y - 1, -5f);

        FadeInFast();
        yield return new WaitForSeconds(0.15f);

        // The banner text is the build item name at 60 plus the building number, so house 3 shows
        // the name of build item 63.
        ShowLocationPanel(GetBuildItemName(60 + curHouse));

        // After the fade-in the stored position is set 0.1 above the arrival point.
        PlayerController.pos = new Vector2(newPos.x, newPos.y + 0.1f);

        yield return new WaitForSeconds(0.11f);

        isIndoor = true;
        playerTransform.GetComponent<BoxCollider2D>().enabled = true;


        //Check for any cutscenes
        if (curHouseNum == 25 && cutsceneLevel[1] == 0)
        {
            // Only one branch of this chain runs. The cutscene and workshop branches leave
            // interacting set here; only the final else clears it.
            StartCoroutine(DaltonCutscene());
        }
        else if (curHouseNum == 0 && cutsceneLevel[2] == 0)
        {
            StartCoroutine(WillowBedCutscene());
        }
        else if (curHouseNum == 3 && cutsceneLevel[3] == 0)
        {
            StartCoroutine(DudleyCutscene());
        }
        else if (curHouseNum == 22)
        {
            // Building 22 fills the three lumber images with item sprites 20 to 22 before
            // InitLumberMill.
            for (int i = 0; i < 3; i++)
            {
                lumberImage[i].sprite = itemSprite[20 + i];
            }
            InitLumberMill();
        }
        else if (curHouseNum == 27)
        {
            for (int i = 0; i < 3; i++)
            {
                // Building 27 uses the same three images with item sprites 40 to 42 before
                // InitSmelter.
                lumberImage[i].sprite = itemSprite[40 + i];
            }
            InitSmelter();
        }
        else
        {
            interacting = false;
        }

        if (hangOutObj)
        {
            hangOutObj.transform.position = playerTransform.position;
            hangOutObj.SendMessage("LastPosition", playerTransform.position);
        }
    }

    void ShowLocationPanel(string s)
    {
        // Turning the panel off before turning it on again resets anything the panel runs in
        // OnDisable and OnEnable, even when it was already showing.
        panelLocation.SetActive(false);
        txtLocation.text = s;
        panelLocation.SetActive(true);
    }

    /// <summary>
    /// Finishes a cast: shows the reel frame for the facing direction, then either lands the fish
    /// or lets it go, and restores the normal character state.
    /// </summary>
    IEnumerator ReelIn()
    {
        audio.PlayOneShot(reelInSound, MenuScript.soundEffectsVolume);
        // facingDir 0 to 3 picks reel sprites 0, 2, 4 and 6; any other value skips the frame and
        // its 0.2 s wait.
        if (facingDir == 0)
        {
            fishingRodObj.GetComponent<SpriteRenderer>().sprite = fishingRodSprite[0];
            yield return new WaitForSeconds(0.2f);
        }
        else if (facingDir == 1)
        {
            fishingRodObj.GetComponent<SpriteRenderer>().sprite = fishingRodSprite[2];
            yield return new WaitForSeconds(0.2f);
        }
        else if (facingDir == 2)
        {
            fishingRodObj.GetComponent<SpriteRenderer>().sprite = fishingRodSprite[4];
            yield return new WaitForSeconds(0.2f);
        }
        else if (facingDir == 3)
        {
            fishingRodObj.GetComponent<SpriteRenderer>().sprite = fishingRodSprite[6];
            yield return new WaitForSeconds(0.2f);
        }

        // A catch needs both canCatchFish and a fish in potentialCatch; a fish without
        // canCatchFish is sent RunAway, and with no fish only the cleanup below runs.
        if (canCatchFish && potentialCatch != null)
        {
            //success
            audio.PlayOneShot(successSound, MenuScript.soundEffectsVolume);

            //What is dropped?
            int drop = GetFishDrop();
            AddEXP(4, 6);
            AddDayEXP(4);
            AddItem(drop, 1);
            // The drop sprite is spawned at the fish's position before the fish is destroyed,
            // since its transform is read here.
            SpawnItemSprite(drop, potentialCatch.transform.position);
            Destroy(potentialCatch.gameObject);
            canCatchFish = false;
        }
        else if (potentialCatch != null)
        {
            potentialCatch.SendMessage("RunAway");
        }
        fishingRodObj.SetActive(false);

        // Re-enables the three animators and clears the fishing state on every outcome.
        skinSpriteObj.GetComponent<Animator>().enabled = true;
        hairSpriteObj.GetComponent<Animator>().enabled = true;
        outfitSpriteObj.GetComponent<Animator>().enabled = true;

        interacting = false;
        fishing = false;
        bobber.SetActive(false);
        // The method yields once so that it still works as a coroutine.
        yield return null;
    }

    /// <summary>
    /// Tiers 36 and 37 give 5 and 10 experience; every other tier gives 0.
    /// </summary>
    int GetEXP(int tier)
    {
        int exp = 0;

        switch (tier)
        {
            case 36:
                exp = 5;
                break;
            case 37:
                exp = 10;
                break;
            default:
                break;
        }
        return exp;
    }

    /// <summary>
    /// Swings the pickaxe at adjacentObj[facingDir]: a wind-up frame, a 0.2 s wait, the hit, a
    /// follow-through frame and another 0.2 s wait.
    /// </summary>
    IEnumerator Mine()
    {
        pickaxeObj.SetActive(true);
        skinSpriteObj.GetComponent<Animator>().enabled = false;
        hairSpriteObj.GetComponent<Animator>().enabled = false;
        outfitSpriteObj.GetComponent<Animator>().enabled = false;

        // Each direction uses its own pickaxe sprite pair (0/1, 2/3, 4/5, 6/7) and body frames
        // passed to SetSpriteIndex; the local z of plus or minus 0.001 sets the pickaxe's depth
        // against the character.
        if (GameScript.facingDir == 0)
        {
            SetSpriteIndex(2);
            pickaxeObj.transform.localPosition = new Vector3(0.0f, -0.06f, -0.001f);
            //Mine
            pickaxeObj.GetComponent<SpriteRenderer>().sprite = pickaxeSprite[0];
            yield return new WaitForSeconds(0.2f);
            audio.PlayOneShot(mineSound, MenuScript.soundEffectsVolume);
            // Request is sent at the moment of impact, after the wind-up; with no object in that
            // adjacent slot the call fails, and an object with no Request receiver makes
            // SendMessage log an error.
            adjacentObj[facingDir].SendMessage("Request");
            pickaxeObj.GetComponent<SpriteRenderer>().sprite = pickaxeSprite[1];
            SetSpriteIndex(1);
            yield return new WaitForSeconds(0.2f);
            pickaxeObj.SetActive(false);
        }
        else if (GameScript.facingDir == 1)
        {
            pickaxeObj.transform.localPosition = new Vector3(0.0f, -0.06f, 0.001f);
            //Mine
            pickaxeObj.GetComponent<SpriteRenderer>().sprite = pickaxeSprite[2];
            SetSpriteIndex(11);
            yield return new WaitForSeconds(0.2f);
            audio.PlayOneShot(mineSound, MenuScript.soundEffectsVolume);
            adjacentObj[facingDir].SendMessage("Request");
            pickaxeObj.GetComponent<SpriteRenderer>().sprite = pickaxeSprite[3];
            SetSpriteIndex(10);
            yield return new WaitForSeconds(0.2f);
            pickaxeObj.SetActive(false);
        }
        else if (GameScript.facingDir == 2)
        {
            pickaxeObj.transform.localPosition = new Vector3(0.0f, -0.06f, -0.001f);
            //Mine
            pickaxeObj.GetComponent<SpriteRenderer>().sprite = pickaxeSprite[4];
            SetSpriteIndex(4);
            yield return new WaitForSeconds(0.2f);
            audio.PlayOneShot(mineSound, MenuScript.soundEffectsVolume);
            adjacentObj[facingDir].SendMessage("Request");
            // Facing 2 moves the pickaxe from -0.001 to 0.001 in local z between the wind-up and
            // follow-through frames.
            pickaxeObj.transform.localPosition = new Vector3(0.0f, -0.06f, 0.001f);
            pickaxeObj.GetComponent<SpriteRenderer>().sprite = pickaxeSprite[5];
            SetSpriteIndex(5);
            yield return new WaitForSeconds(0.2f);
            pickaxeObj.SetActive(false);
        }
        else if (GameScript.facingDir == 3)
        {
            pickaxeObj.transform.localPosition = new Vector3(0.0f, -0.06f, 0.001f);
            //Mine
            pickaxeObj.GetComponent<SpriteRenderer>().sprite = pickaxeSprite[6];
            SetSpriteIndex(7);
            yield return new WaitForSeconds(0.2f);
            audio.PlayOneShot(mineSound, MenuScript.soundEffectsVolume);
            adjacentObj[facingDir].SendMessage("Request");
            pickaxeObj.GetComponent<SpriteRenderer>().sprite = pickaxeSprite[7];
            SetSpriteIndex(8);
            yield return new WaitForSeconds(0.2f);
            pickaxeObj.SetActive(false);
        }

        //Reset Animators
        skinSpriteObj.GetComponent<Animator>().enabled = true;
        hairSpriteObj.GetComponent<Animator>().enabled = true;
        outfitSpriteObj.GetComponent<Animator>().enabled = true;

        yield return new WaitForSeconds(0.05f);
        // interacting is cleared only after a 0.05 s pause, so a new action cannot begin while the
        // last frame is still showing.
        interacting = false;
    }

    /// <summary>
    /// Shakes the tree at adjacentObj[facingDir] with a two-frame body motion, spawning wood
    /// particles at the tree and sending it Request midway.
    /// </summary>
    IEnumerator ShakeTree()
    {
        skinSpriteObj.GetComponent<Animator>().enabled = false;
        hairSpriteObj.GetComponent<Animator>().enabled = false;
        outfitSpriteObj.GetComponent<Animator>().enabled = false;

        if (GameScript.facingDir == 0)
        {
            SetSpriteIndex(1);
            yield return new WaitForSeconds(0.2f);
            audio.PlayOneShot(treeSound, MenuScript.soundEffectsVolume);
            // Particles and Request both read the tree's position, so adjacentObj[facingDir] must
            // hold an object for the facing direction.
            ParticleWood(adjacentObj[facingDir].transform.position);
            adjacentObj[facingDir].SendMessage("Request");
            SetSpriteIndex(2);
            yield return new WaitForSeconds(0.2f);
        }
        else if (GameScript.facingDir == 1)
        {
            SetSpriteIndex(10);
            yield return new WaitForSeconds(0.2f);
            ParticleWood(adjacentObj[facingDir].transform.position);
            audio.PlayOneShot(treeSound, MenuScript.soundEffectsVolume);
            adjacentObj[facingDir].SendMessage("Request");
            SetSpriteIndex(11);
            yield return new WaitForSeconds(0.2f);
        }
        else if (GameScript.facingDir == 2)
        {
            SetSpriteIndex(5);
            yield return new WaitForSeconds(0.2f);
            ParticleWood(adjacentObj[facingDir].transform.position);
            audio.PlayOneShot(treeSound, MenuScript.soundEffectsVolume);
            adjacentObj[facingDir].SendMessage("Request");
            SetSpriteIndex(4);
            yield return new WaitForSeconds(0.2f);
            axeObj.SetActive(false);
        }
        else if (GameScript.facingDir == 3)
        {
            SetSpriteIndex(8);
            yield return new WaitForSeconds(0.2f);
            ParticleWood(adjacentObj[facingDir].transform.position);
            audio.PlayOneShot(treeSound, MenuScript.soundEffectsVolume);
            adjacentObj[facingDir].SendMessage("Request");
            SetSpriteIndex(7);
            yield return new WaitForSeconds(0.2f);
            axeObj.SetActive(false);
        }
        //Reset Animators
        skinSpriteObj.GetComponent<Animator>().enabled = true;
        hairSpriteObj.GetComponent<Animator>().enabled = true;
        outfitSpriteObj.GetComponent<Animator>().enabled = true;

        yield return new WaitForSeconds(0.05f);
        interacting = false;
    }

    /// <summary>
    /// Collects a meteorite: after a 0.2 s reach, adds item 101 and 10 experience, shows the pickup
    /// sprite and removes the meteorite object.
    /// </summary>
    IEnumerator PickUpMeteorite()
    {

        skinSpriteObj.GetComponent<Animator>().enabled = false;
        hairSpriteObj.GetComponent<Animator>().enabled = false;
        outfitSpriteObj.GetComponent<Animator>().enabled = false;

        if (GameScript.facingDir == 0)
        {
            SetSpriteIndex(1);
            yield return new WaitForSeconds(0.2f);
            AddItem(101, 1);
            AddEXP(0, 10);
            // The pickup sprite's position is read from the meteorite before Destroy removes it.
            SpawnItemSprite(101, adjacentObj[facingDir].transform.position);
            Destroy(adjacentObj[facingDir]);
            audio.PlayOneShot(meteoriteSound, MenuScript.soundEffectsVolume);
            SetSpriteIndex(2);
            yield return new WaitForSeconds(0.2f);
        }
        else if (GameScript.facingDir == 1)
        {
            SetSpriteIndex(10);
            yield return new WaitForSeconds(0.2f);
            AddItem(101, 1);
            AddEXP(0, 10);
            SpawnItemSprite(101, adjacentObj[facingDir].transform.position);
            Destroy(adjacentObj[facingDir]);
            audio.PlayOneShot(meteoriteSound, MenuScript.soundEffectsVolume);
            SetSpriteIndex(11);
            yield return new WaitForSeconds(0.2f);
        }
        else if (GameScript.facingDir == 2)
        {
            SetSpriteIndex(5);
            yield return new WaitForSeconds(0.2f);
            AddItem(101, 1);
            AddEXP(0, 10);
            SpawnItemSprite(101, adjacentObj[facingDir].transform.position);
            Destroy(adjacentObj[facingDir]);
            audio.PlayOneShot(meteoriteSound, MenuScript.soundEffectsVolume);
            SetSpriteIndex(4);
            yield return new WaitForSeconds(0.2f);
            axeObj.SetActive(false);
        }
        else if (GameScript.facingDir == 3)
        {
            SetSpriteIndex(8);
            yield return new WaitForSeconds(0.2f);
            AddItem(101, 1);
            AddEXP(0, 10);
            SpawnItemSprite(101, adjacentObj[facingDir].transform.position);
            Destroy(adjacentObj[facingDir]);
            audio.PlayOneShot(meteoriteSound, MenuScript.soundEffectsVolume);
            SetSpriteIndex(7);
            yield return new WaitForSeconds(0.2f);
            axeObj.SetActive(false);
        }
        //Reset Animators
        skinSpriteObj.GetComponent<Animator>().enabled = true;
        hairSpriteObj.GetComponent<Animator>().enabled = true;
        outfitSpriteObj.GetComponent<Animator>().enabled = true;

        yield return new WaitForSeconds(0.05f);
        interacting = false;
        // Day experience is added after the branches, so it is granted even when facingDir is
        // outside 0..3, and after interacting is cleared, so reaching sleep keeps it locked.
        AddDayEXP(3);
        // By this point the coroutine has waited past the end of the frame in which Destroy was
        // called, so the meteorite object is already gone when the elevation check runs.
        AdjacentElevationCheck();

    }
}
