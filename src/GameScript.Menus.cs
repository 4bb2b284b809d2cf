/*
 * Drives the in-game menus of this MonoBehaviour. These cover build mode, which picks an action
 * tab and page, shows the unlocked options and carries a preview object on the player, and leaving
 * edit mode, which moves the player onto free ground. They also cover the inventory and tool tabs,
 * the journal panels, options and saving. Build ids use one block layout shared by
 * RefreshBuildPanel, GetBuildItemID and CanBuildAnything, and discoverLevel[id] == 1 marks an
 * option as unlocked. The placement searches test single points with zero-length rays and widen a
 * square around the start until a point has no collider in the mask. Saving fills
 * MenuScript.gameData[MenuScript.curSave], adds a tile grid string and writes JSON to a per-slot
 * file.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using TMPro;
using System.IO;
using System.Xml.Serialization;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
public partial class GameScript : MonoBehaviour {

    //------- BUILD OBJECT ----------//

    private void GenerateTempObject(int a, int buildPage){
        // Hides the option list and builds the preview for option a. The id comes from
        // curBuildPage through the one-argument GetBuildItemID, so buildPage only reaches the log
        // line below.
        menuBuildOptions.SetActive(false);
        print("curAction: "+curAction+" a: "+a+"   buildPage:"+buildPage);
        //Create temp object to let player place anywhere and "prebuild" it
        int buildItemID = GetBuildItemID(a);
        string getName = GetBuildItemName(buildItemID);
        
        print(buildItemID+"  Generating Temp Object: "+getName);
        // Indoors, every option is loaded as a new copy of the prefab "Object/<name>". Outdoors,
        // three names reuse objects already in the scene and switch them on, so no second copy of
        // those is created.
        if(isIndoor){
           tempObjectToPlace = Instantiate(Resources.Load<GameObject>("Object/"+getName));
        }else{
            if(getName == "Marketplace"){
                tempObjectToPlace = MarketplaceObj;
                DisableStandColliders();
                tempObjectToPlace.SetActive(true);
            }else
            if(getName == "Town Square"){
                tempObjectToPlace = townSquareObj;
                tempObjectToPlace.SetActive(true);
            }else
            if(getName == "Air Balloon Platform"){
                tempObjectToPlace = airBalloonPlatformObj;
                tempObjectToPlace.SetActive(true);
            }else{
                tempObjectToPlace = Instantiate(Resources.Load<GameObject>("Object/"+getName));
            }
            
        }
        // Instantiate gives the copy a "(Clone)" suffix, and this sets the name back to the plain
        // build item name that other code can match on.
        tempObjectToPlace.name = getName;
        // Parenting to the player at local origin makes the preview follow the player. The tiny
        // negative z puts it just ahead of the player along z.
        tempObjectToPlace.transform.SetParent(playerTransform);
        tempObjectToPlace.transform.localPosition = new Vector3(0,0,-0.0001f);
        // With its collider off, the carried preview does not show up in the point raycasts used
        // for placement and free-space checks.
        tempObjectToPlace.GetComponent<BoxCollider2D>().enabled = false;
        editRoomSelector.SetActive(false);
        SetWhiteSquare(tempObjectToPlace.transform);
    }

    //------- BUILD MENU FUNCTIONS ----------//

    public void HoverAction(int a) {
        // Shows the label bar for build tab a next to the hovered button, choosing the indoor or
        // outdoor button array with the same index.
        HoverAudio();
        buildOptionBar.SetActive(true);
        txtBuildOptionName.text = GetBuildOptionName(a);
       

        if(isIndoor){
            buildOptionBar.transform.SetParent(bActionIndoor[a].transform);
            SetCurActionObj(bActionIndoor[a].transform, "pointerHand");
        }else{
            buildOptionBar.transform.SetParent(bAction[a].transform);
            SetCurActionObj(bAction[a].transform, "pointerHand");
        }   

        // SetParent keeps the world position by default, so the local offset is set after
        // reparenting. This places the bar 38.5 units right of whichever button now owns it.
        buildOptionBar.transform.localPosition = new Vector2(38.5f, 0);
        buildOptionBar.GetComponent<Animation>().Play();
    }

    private string GetBuildOptionName(int a) {
        // Labels for build tabs 0 to 4. Tabs 2 to 4 are the item categories whose pages
        // RefreshBuildPanel fills. Any other index gives an empty string.
        string str = string.Empty;

        if(isIndoor){
            switch (a){
                case 0:
                    str="Move";
                    break;
                case 1:
                    str="Destroy";
                    break;
                case 2:
                    str="Wallpaper/Floor";
                    break;
                case 3:
                    str="Essentials";
                    break;
                case 4:
                    str="Decorative";
                    break;
                default:
                    str = string.Empty;
                    break;
            }
        }else{
            switch (a){
                case 0:
                    str="Elevate/Move";
                    break;
                case 1:
                    str="Lower/Destroy";
                    break;
                case 2:
                    str = "Flooring";
                    break;
                case 3:
                    str = "Nature";
                    break;
                case 4:
                    str = "Structures";
                    break;
                default:
                    str = string.Empty;
                    break;
            }
        }

        
        return str;
    }


    private void RefreshBuildTopSprite() {
        // Sets the icons and visibility of the five page buttons for the current tab. Indoor tabs
        // 2 to 4 each get four pages, using sprites 5-8, 9-12 and 13-16. Outdoors, ground gets one
        // page, nature two (sprites 1 and 2) and structures three (sprites 3, 17, 4), matching the
        // page cases in RefreshBuildPanel. Tabs 0 and 1 change nothing, so the previous buttons
        // stay as they were. Button 4 is hidden in every branch.
        int action = curAction;

        //Indoor buildTopSprite
       if(isIndoor){

        
            if(action == 2){
                buildTopImage[0].sprite = buildTopSprite[5];
                buildTopImage[1].sprite = buildTopSprite[6];
                buildTopImage[2].sprite = buildTopSprite[7];
                buildTopImage[3].sprite = buildTopSprite[8];
                buildTopObj[0].SetActive(true);
                buildTopObj[1].SetActive(true);
                buildTopObj[2].SetActive(true);
                buildTopObj[3].SetActive(true);
                buildTopObj[4].SetActive(false);
            }else
            if(action == 3){
                buildTopImage[0].sprite = buildTopSprite[9];
                buildTopImage[1].sprite = buildTopSprite[10];
                buildTopImage[2].sprite = buildTopSprite[11];
                buildTopImage[3].sprite = buildTopSprite[12];
                buildTopObj[0].SetActive(true);
                buildTopObj[1].SetActive(true);
                buildTopObj[2].SetActive(true);
                buildTopObj[3].SetActive(true);
                buildTopObj[4].SetActive(false);
            }else
            if(action == 4){
                buildTopImage[0].sprite = buildTopSprite[13];
                buildTopImage[1].sprite = buildTopSprite[14];
                buildTopImage[2].sprite = buildTopSprite[15];
                buildTopImage[3].sprite = buildTopSprite[16];
                buildTopObj[0].SetActive(true);
                buildTopObj[1].SetActive(true);
                buildTopObj[2].SetActive(true);
                buildTopObj[3].SetActive(true);
                buildTopObj[4].SetActive(false);
            }
        }else{

            //Outdoor buildTopSprite
            if(action == 2){
                buildTopImage[0].sprite = buildTopSprite[0];
                buildTopObj[0].SetActive(true);
                buildTopObj[1].SetActive(false);
                buildTopObj[2].SetActive(false);
                buildTopObj[3].SetActive(false);
                buildTopObj[4].SetActive(false);
            }else
            if(action == 3){
                buildTopImage[0].sprite = buildTopSprite[1];
                buildTopImage[1].sprite = buildTopSprite[2];
                buildTopObj[0].SetActive(true);
                buildTopObj[1].SetActive(true);
                buildTopObj[2].SetActive(false);
                buildTopObj[3].SetActive(false);
                buildTopObj[4].SetActive(false);
            }else
            if(action == 4){
                buildTopImage[0].sprite = buildTopSprite[3];
                buildTopImage[1].sprite = buildTopSprite[17];
                buildTopImage[2].sprite = buildTopSprite[4];
                buildTopObj[0].SetActive(true);
                buildTopObj[1].SetActive(true);
                buildTopObj[2].SetActive(true);
                buildTopObj[3].SetActive(false);
                buildTopObj[4].SetActive(false);
            }
        }
    }

    private void RefreshBuildPanel() {
        // Picks the page title and the id of the page's first option (sum), then shows one button
        // per unlocked id. For example, indoor tab 3 page 2 is "Chairs" with sum 240, so button i
        // shows icon 240 + i only when discoverLevel[240 + i] is 1. Outdoors, any nature page
        // other than 0 is Crops and any structures page above 1 is Misc. Objects.
        int sum = 0;

        //Build Indoor 
        if (isIndoor) {
            if (curAction == 0) {
                //"Move"
            } else if (curAction == 1) {
                //"Destroy"
            } else if (curAction == 2) {
                if (curBuildPage == 0) {
                    txtBuildPage.text = "Wallpapers A";
                    sum = 120;
                } else if (curBuildPage == 1) {
                    txtBuildPage.text = "Wallpapers B";
                    sum = 140;
                } else if (curBuildPage == 2) {
                    txtBuildPage.text = "Flooring A";
                    sum = 160;
                } else if (curBuildPage == 3) {
                    txtBuildPage.text = "Flooring B";
                    sum = 180;
                }
            } else if (curAction == 3) {
                if (curBuildPage == 0) {
                    txtBuildPage.text = "Beds";
                    sum = 200;
                } else if (curBuildPage == 1) {
                    txtBuildPage.text = "Tables";
                    sum = 220;
                } else if (curBuildPage == 2) {
                    txtBuildPage.text = "Chairs";
                    sum = 240;
                } else if (curBuildPage == 3) {
                    txtBuildPage.text = "Lamps";
                    sum = 260;
                }
            } else if (curAction == 4) {
                if (curBuildPage == 0) {
                    txtBuildPage.text = "Unique Items A";
                    sum = 280;
                } else if (curBuildPage == 1) {
                    txtBuildPage.text = "Unique Items B";
                    sum = 300;
                } else if (curBuildPage == 2) {
                    txtBuildPage.text = "Plants";
                    sum = 320;
                } else if (curBuildPage == 3) {
                    txtBuildPage.text = "Wall Decor";
                    sum = 340;
                }
            }
        } else {
            //Build Outdoor

            if (curAction == 2) {
                txtBuildPage.text = "Ground";
                sum = 0;
            } else if (curAction == 3) {
                if (curBuildPage == 0) {
                    txtBuildPage.text = "Trees";
                    sum = 20;
                } else {
                    txtBuildPage.text = "Crops";
                    sum = 40;
                }
            } else if (curAction == 4) {
                if (curBuildPage == 0) {
                    txtBuildPage.text = "Townsfolk Houses";
                    sum = 60;
                } else if (curBuildPage == 1) {
                    txtBuildPage.text = "Structures";
                    sum = 80;
                } else {
                    txtBuildPage.text = "Misc. Objects";
                    sum = 100;
                }
            }
        }

        // The 20 buttons read ids sum to sum + 19, so discoverLevel and buildIconSprite need at
        // least 360 entries for the last indoor page (340 + 19 = 359).
        for (int i = 0; i < 20; i++) {
            if (discoverLevel[i + sum] == 1) {//if it is unlocked
                buildOptionIcon[i].sprite = buildIconSprite[i + sum];
                bBuildOption[i].SetActive(true);
            } else {
                bBuildOption[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// The build item id of option a on the current page: the page's block start, as in
    /// RefreshBuildPanel, plus a. Outdoor houses page 0 gives 60 + a, so option 4 on the
    /// structures page is 84, the Marketplace.
    /// </summary>
    private int GetBuildItemID(int a) {
        return GetBuildItemID(a, curBuildPage);
    }

    private int GetBuildItemID(int a, int buildPage) {
        // Computes the same block starts that RefreshBuildPanel writes out case by case, taking
        // the tab from curAction and the page from the argument. Indoor tab 4 page 3 gives 280 +
        // 60 = 340, matching Wall Decor. For tabs 0 and 1, sum stays 0 and the result is just a.
        int sum = 0;

        if (isIndoor) {
            if (curAction == 2) {
                sum = 120 + buildPage * 20;
            } else if (curAction == 3) {
                sum = 200 + buildPage * 20;
            } else if (curAction == 4) {
                sum = 280 + buildPage * 20;
            }
        } else {
            if (curAction == 2) {
                sum = 0;
            } else if (curAction == 3) {
                if (buildPage == 0) {
                    sum = 20;
                } else {
                    sum = 40;
                }
            } else if (curAction == 4) {
                if (buildPage == 0) {
                    sum = 60;
                } else if (buildPage == 1) {
                    sum = 80;
                } else {
                    sum = 100;
                }
            }
        }

        return sum + a;
    }

    /// <summary>
    /// True when build tab a has an option RefreshBuildPanel would show, one with discoverLevel 1.
    /// </summary>
    private bool CanBuildAnything(int a) {
        for (int i = 0; i < 20; i++) {
            // a goes in as the page while curAction stays the same, so this checks ids on page a
            // of the currently selected tab.
            if (discoverLevel[GetBuildItemID(i, a)] == 1) {
                return true;
            }
        }
        return false;
    }


    //------- EDIT MODE FUNCTION ----------//

    public void EditMode() {
        // Toggles edit mode. Leaving it hides the main menu and runs StopEditMode. Entering it is
        // always allowed outdoors, but indoors only while curHouse is below 20. If entry is
        // refused, nothing happens and the main menu stays open.
        if (inEditMode == true) {
            curAudioCounter = 0;
            menuMain.SetActive(false);
            StartCoroutine(StopEditMode());
        } else {
            curAudioCounter = 0;
            bool canBuild = true;

            if(isIndoor){

                if(curHouse < 20){
                    
                    canBuild = true;
                }else{
                    canBuild = false;
                }
            }else{

                canBuild = true;
            }



            if(canBuild){
                menuMain.SetActive(false);
                StartCoroutine(InitEditMode());
            }
        }
    }

    Vector3 FindEmptySpaceAroundPlayer() {
        // Finds where to put the player after editing. It first tests the point 0.05 below the
        // player against a fixed set of layers (9, 10, 11, 14, 16, 17, 22). If nothing is there,
        // or the hit is on layer 11 and the elevation-edge tile for the current elevation is one
        // of the two walkable sprites, the player's own spot is kept. Any other hit falls through
        // to the widening search.
        float tolerance = 0.1f;
        float increment = 0.1f;
        Vector2 rayPos;
        

        rayPos = new Vector2(playerTransform.position.x, playerTransform.position.y - 0.05f);
        // A Raycast with a zero direction and zero distance only finds colliders overlapping the
        // point, so it works as a point test.
        RaycastHit2D hit = Physics2D.Raycast(rayPos, Vector2.zero, 0, (1 << 22) + (1 << 17) + (1 << 16) + (1 << 14) + (1 << 11) + (1 << 10) + (1 << 9));
        
        if (hit) {//if hits something
            if (hit.collider.gameObject.layer == 11) {//findEmptyComparison

                if(elevation == 1){
                    Vector3Int tmPosition = tilemapElevationEdges1.WorldToCell(new Vector3(rayPos.x, rayPos.y ,0));
                    Sprite newSprite = tilemapElevationEdges1.GetSprite(tmPosition);
                    if(newSprite == walkableElevation1[0] || newSprite == walkableElevation1[1]){
                        // The 0.05 taken off for the ray is added back, giving a position in the
                        // player's frame. z is y * 0.001 (y 1.2 gives z 0.0012), the same
                        // depth-from-height rule used by every return here.
                        return new Vector3(rayPos.x, rayPos.y + 0.05f, (rayPos.y + 0.05f) * 0.001f);
                    }
                }else
                if(elevation == 2){
                    Vector3Int tmPosition = tilemapElevationEdges2.WorldToCell(new Vector3(rayPos.x, rayPos.y ,0));
                    Sprite newSprite = tilemapElevationEdges2.GetSprite(tmPosition);
                    if(newSprite == walkableElevation2[0] || newSprite == walkableElevation2[1]){
                        return new Vector3(rayPos.x, rayPos.y + 0.05f, (rayPos.y + 0.05f) * 0.001f);
                    }
                }
            }
        } else {
            return new Vector3(rayPos.x, rayPos.y + 0.05f, (rayPos.y + 0.05f) * 0.001f);
        }

        // The first pass tests a 3 by 3 grid at 0.1 spacing around the player, centre included.
        // Each later pass widens the half-width by 0.1 and tests the inner points again. This pass
        // uses spawnMask with no walkable-edge exception, and the loop only ends when a free point
        // is found.
        while(true){
            for (float xx = -tolerance; xx <= tolerance; xx += increment) {
                for (float yy = -tolerance; yy <= tolerance; yy += increment) {
                    rayPos = new Vector2(playerTransform.position.x + xx, playerTransform.position.y + yy - 0.05f);
                   

                    hit = Physics2D.Raycast(rayPos, Vector2.zero, 0, spawnMask);

                    if (!hit) {//if no obstructions
                        return new Vector3(rayPos.x, rayPos.y + 0.05f, (rayPos.y + 0.05f) * 0.001f);
                    }
                }
            }

            //if all tolerance fails
            tolerance += 0.1f;
        }
    }

    void SpawnMeteorite(int num){
        // Each meteorite starts at a random point with x and y in -1.5 to 1.5 in 0.1 steps, since
        // the integer Random.Range excludes 16. It is then moved to a free spot and kept under
        // Objects. A num of 0 or less spawns none.
        for(int i = 0; i < num; i++){
            Vector3 pos = FindGrassSpaceAroundPosition(new Vector3(UnityEngine.Random.Range(-15, 16) * 0.1f, UnityEngine.Random.Range(-15, 16) * 0.1f, 0));
            GameObject currentObj = Instantiate(Resources.Load<GameObject>("Object/Meteorite"), pos, Quaternion.identity);
            currentObj.transform.SetParent(Objects);
            currentObj.name = "Meteorite";
        }
    }


    void SpawnWeeds(int num){
        for(int i = 0; i < num; i++){
            // The integer Random.Range(0, 3) gives 0, 1 or 2, so one of three prefabs from "Weeds
            // 0" to "Weeds 2" is picked. The object's name is kept equal to that prefab name.
            string weed = "Weeds " + UnityEngine.Random.Range(0, 3);
            Vector3 pos = FindGrassSpaceAroundPosition(new Vector3(UnityEngine.Random.Range(-15, 16) * 0.1f, UnityEngine.Random.Range(-15, 16) * 0.1f, 0));
            GameObject currentObj = Instantiate(Resources.Load<GameObject>("Object/"+weed), pos, Quaternion.identity);
            currentObj.transform.SetParent(Objects);
            currentObj.name = weed;
        }
    }

    Vector3 FindGrassSpaceAroundPosition(Vector3 startPos) {

        // Same widening grid search as the placement helpers but without a first probe, and with a
        // fixed mask that also includes layers 15, 23 and 25. This blocks more kinds of objects
        // than the other searches' first probe. The start point itself is tested on the first
        // pass, as xx = yy = 0.
        float tolerance = 0.1f;
        float increment = 0.1f;
        Vector2 rayPos;

        while (true) {
            for (float xx = -tolerance; xx <= tolerance; xx += increment) {
                for (float yy = -tolerance; yy <= tolerance; yy += increment) {
                    rayPos = new Vector2(startPos.x + xx, startPos.y + yy - 0.05f);

                    RaycastHit2D hit = Physics2D.Raycast(rayPos, Vector2.zero, 0, (1 << 25) + (1 << 23) + (1 << 22) + (1 << 17) + (1 << 16) + (1 << 15) + (1 << 14) + (1 << 11) + (1 << 10) + (1 << 9));

                    if (!hit) {//if no obstructions
                        return new Vector3(rayPos.x, rayPos.y + 0.05f, (rayPos.y + 0.05f) * 0.001f);
                    }
                }
            }

            //if all tolerance fails
            tolerance += 0.1f;
        }
    }


    //Ray check for POSITION TO FIND EMPTY SPACE AROUND
    Vector3 FindEmptySpaceAroundPosition(Vector3 startPos) {
        // The first probe and its layer-11 walkable-edge exception use the class field elevation,
        // not anything derived from startPos. A start on another level is therefore judged against
        // the current elevation's tilemap.
        float tolerance = 0.1f;
        float increment = 0.1f;
        Vector2 rayPos;
       

        rayPos = new Vector2(startPos.x, startPos.y - 0.05f);
        RaycastHit2D hit = Physics2D.Raycast(rayPos, Vector2.zero, 0, (1 << 22) + (1 << 17) + (1 << 16) + (1 << 14) + (1 << 11) + (1 << 10) + (1 << 9));
        
        if (hit) {//if hits something
            if (hit.collider.gameObject.layer == 11) {//findEmptyComparison
                if(elevation == 1){
                    Vector3Int tmPosition = tilemapElevationEdges1.WorldToCell(new Vector3(rayPos.x, rayPos.y ,0));
                    Sprite newSprite = tilemapElevationEdges1.GetSprite(tmPosition);
                    if(newSprite == walkableElevation1[0] || newSprite == walkableElevation1[1]){
                        return new Vector3(rayPos.x, rayPos.y + 0.05f, (rayPos.y + 0.05f) * 0.001f);
                    }
                }else
                if(elevation == 2){
                    Vector3Int tmPosition = tilemapElevationEdges2.WorldToCell(new Vector3(rayPos.x, rayPos.y ,0));
                    Sprite newSprite = tilemapElevationEdges2.GetSprite(tmPosition);
                    if(newSprite == walkableElevation2[0] || newSprite == walkableElevation2[1]){
                        return new Vector3(rayPos.x, rayPos.y + 0.05f, (rayPos.y + 0.05f) * 0.001f);
                    }
                }
            }
        } else {
            return new Vector3(rayPos.x, rayPos.y + 0.05f, (rayPos.y + 0.05f) * 0.001f);
        }

        while(true){
            for (float xx = -tolerance; xx <= tolerance; xx += increment) {
                for (float yy = -tolerance; yy <= tolerance; yy += increment) {
                    rayPos = new Vector2(startPos.x + xx, startPos.y + yy - 0.05f);
                    

                    hit = Physics2D.Raycast(rayPos, Vector2.zero, 0, spawnMask);

                    if (!hit) {//if no obstructions
                        return new Vector3(rayPos.x, rayPos.y + 0.05f, (rayPos.y + 0.05f) * 0.001f);
                    }
                }
            }

            //if all tolerance fails
            tolerance += 0.1f;
        }
    }


    IEnumerator StopEditMode() {
        // Clearing inEditMode first means EditMode treats the next call as an entry, even while
        // this coroutine is still waiting.
        inEditMode = false;
        FadeOutFast();

        // The stairs collider stays off while the player is moved and is switched back on only
        // after the new position is set.
        stairsCollider.enabled = false;

    
        yield return new WaitForSeconds(0.21f);

        EnableTownsfolk();

        tileHoverObj.gameObject.SetActive(false);
        whiteSquareObj.SetActive(false);
        //select new position around player (in case player is in a farm)
        Vector3 newPos = FindEmptySpaceAroundPlayer();
        // The position is rounded to the 0.1 grid, so x 1.234 becomes 1.2. z uses the y from
        // before rounding, because the constructor arguments are evaluated before newPos is
        // reassigned.
        newPos = new Vector3((float)Math.Round(newPos.x, 1), (float)Math.Round(newPos.y, 1), newPos.y * 0.001f);
        // The static PlayerController.pos and the transform are set to the same value, so both
        // hold the new spot.
        PlayerController.pos = newPos;
        playerTransform.position = PlayerController.pos;

        //tells playerController to update rayPos for interactable objects and elevation update
        playerTransform.gameObject.SendMessage("StopEditMode");


        stairsCollider.enabled = true;
        FadeInFast();
        menuEditMode.SetActive(false);

        yield return new WaitForSeconds(0.15f);

        // After the second wait, the class-level mask becomes layers 9, 10, 11, 14, 17, 21 and 22,
        // and input menus count as closed again.
        mask = (1 << 9) + (1 << 10) + (1 << 11) + (1 << 14) + (1 << 17) + (1 << 21) + (1 << 22);
        menuOpen = false;

        // Fills hasAdjacent, which the log reads as index 0 down, 1 left, 2 up and 3 right.
        AdjacentElevationCheck();

        print("Down: "+hasAdjacent[0]+"Left: "+hasAdjacent[1]+"Up: "+hasAdjacent[2]+"Right: "+hasAdjacent[3]);
    }

    //------- INVENTORY FUNCTIONS ----------//

    public void Inventory() {
        // Opens only while the talk menu is hidden, always on tab 0 with the description panel
        // hidden.
        if(menuTalk.activeSelf == false){
            panelInventoryDesc.SetActive(false);
            curAudioCounter = 0;
            curInventoryPage = 0;
            audio.PlayOneShot(clickSelect, MenuScript.soundEffectsVolume);
            RefreshInventory();
            menuInventory.SetActive(true);
            menuJournal.SetActive(false);
            // EventSystem ignores selecting the object that is already selected. Clearing first
            // makes the first tab button receive a fresh select even if it still had focus.
            eventSystem.SetSelectedGameObject(null);
            eventSystem.SetSelectedGameObject(inventoryTopButton[0]);
            ResetWaterCollider();
        }
        
    }


    /// <summary>
    /// If no slot among the first 70 is active, this returns null.
    /// </summary>
    GameObject GetFirstActiveInventoryButton() {
        GameObject obj = null;

        // The scan covers 70 slots, while RefreshInventory only switches slots 0 to 19 on or off.
        for (int i = 0; i < 70; i++) {
            if (inventorySlotObj[i].activeSelf == true) {
                obj = inventorySlotObj[i];
                break;
            }
        }

        return obj;
    }

    /// <summary>
    /// The item grid for tab curInventoryPage. Tab n holds item ids n * 20 to n * 20 + 19, one per
    /// slot; a slot is shown only while the player has that item, so the first active slot is the
    /// first item.
    /// </summary>
    void RefreshInventory() {
        RefreshTopInventoryButtons();
        panelInventoryIcons.SetActive(true);
        panelTools.SetActive(false);

        // Slot i shows item id page * 20 + i with its count. On tab 2, slot 3 is item 43, and it
        // is hidden when inventory[43] is 0.
        for (int i = 0; i < 20; i++) {
            int id = curInventoryPage * 20 + i;
            if (inventory[id] > 0) {
                inventorySprite[i].sprite = itemSprite[id];
                txtInventoryQ[i].text = inventory[id].ToString();
                inventorySlotObj[i].SetActive(true);
            } else {
                inventorySlotObj[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Draws the 7 tabs, with the open tab in the selected sprite.
    /// </summary>
    void RefreshTopInventoryButtons() {
        for (int i = 0; i < 7; i++) {
            if (i != curInventoryPage) {
                inventoryTopButton[i].GetComponent<Image>().sprite = inventoryTopSprite0;
            } else {
                inventoryTopButton[i].GetComponent<Image>().sprite = inventoryTopSprite1;
            }
        }
    }

    /// <summary>
    /// True when item tab a (0 to 5) holds at least one item. The tools tab (6) has no item list to
    /// enter, so it gives false.
    /// </summary>
    bool HaveItemsInCategory(int a) {
        if (a < 6) {
            for (int i = 0; i < 20; i++) {
                if (inventory[a * 20 + i] > 0) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Describes the first item of tab a, the slot that gets focus when the list is entered.
    /// </summary>
    void SetInventoryDesc(int a) {
        // If the tab holds no item, the loop finds nothing and the description text keeps whatever
        // it showed before.
        for (int i = 0; i < 20; i++) {
            int id = a * 20 + i;
            if (inventory[id] > 0) {
                txtInventoryDescName.text = GetItemName(id);
                txtInventoryDesc.text = GetItemDesc(id);
                break;
            }
        }
    }

    /// <summary>
    /// Tab titles, following GetItemName's blocks of 20. Any other index gives an empty string.
    /// </summary>
    string GetInventoryTopButtonName(int a) {
        string str = string.Empty;

        switch (a) {
            case 0:
                str = "Ground";
                break;
            case 1:
                str = "Wood";
                break;
            case 2:
                str = "Rocks";
                break;
            case 3:
                str = "Fruits & Veggies";
                break;
            case 4:
                str = "Fish & Bugs";
                break;
            case 5:
                str = "Misc.";
                break;
            case 6:
                str = "Tools";
                break;
        }

        return str;
    }

    #region party
    public void Party() {
        // Only closes the inventory, and Friends below does the same.
        menuInventory.SetActive(false);
    }


    #endregion

    #region friends
    public void Friends() {
        menuInventory.SetActive(false);
       
    }
    #endregion

    #region  journal
    /// <summary>
    /// Replaces the inventory with the journal, opens on the townsfolk panel and focuses the first
    /// journal tab.
    /// </summary>
    public void Journal() {
        menuInventory.SetActive(false);
        menuJournal.SetActive(true);
        JournalTownsfolk();
        eventSystem.SetSelectedGameObject(null);
        eventSystem.SetSelectedGameObject(bJournalTop[0]);
    }


    public void HoverHobby(int i) {
        HoverAudio();
        panelHobbyDesc.GetComponent<Animation>().Play();

        txtJournal.text = GetHobbyName(i);
        txtJournalProgress.text = "Lv." + hobbyEXPPackage[i].level;
        SetCurActionObj(bHobby[i].transform, "pointerHand2");

        // The cast keeps the division from being integer division. A remainder of 3 with a cap of
        // 8 gives a bar scale of 0.375.
        barJournal.localScale = new Vector3((float)hobbyEXPPackage[i].remainder / hobbyEXPPackage[i].cap, 1, 1);
    }

    public void HoverTownsfolk(int i) {
        HoverAudio();
        panelHobbyDesc.GetComponent<Animation>().Play();
        // Button i stands for townsfolk i + 1, so index 0 is never shown. The name is revealed at
        // level above 0 and otherwise shown as "???", while the heart level is shown either way.
        if (townsfolkLevel[i + 1] > 0) {
            txtJournal.text = GetTownsfolkName(i + 1);
            txtJournalProgress.text = "Heart Lv." + townsfolkHeartExpPackage[i + 1].level;
        } else {
            txtJournal.text = "???";
            txtJournalProgress.text = "Heart Lv." + townsfolkHeartExpPackage[i + 1].level;
        }
        SetCurActionObj(bTownsfolk[i].transform, "pointerHand2");
    }


    public void SelectJournalTopButton(int i) {
        audio.PlayOneShot(clickSelect, MenuScript.soundEffectsVolume);
        // Moves focus into the grid of the chosen tab: 0 goes to townsfolk and 1 to hobbies. Any
        // other value only plays the click.
        if (i == 0) {
            eventSystem.SetSelectedGameObject(null);
            eventSystem.SetSelectedGameObject(bTownsfolk[0]);
        } else if (i == 1) {
            eventSystem.SetSelectedGameObject(null);
            eventSystem.SetSelectedGameObject(bHobby[0]);
        }
    }

    #region journal townsfolk
    public void JournalTownsfolk() {
        // The 15 portraits show townsfolk 1 to 15, and a portrait needs level above 1 while the
        // name in HoverTownsfolk only needs level above 0.
        for (int i = 0; i < 15; i++) {

            if (townsfolkLevel[i + 1] > 1) {
                townsfolkJournalImage[i].sprite = townsfolkSprite[i + 1];
            } else {
                townsfolkJournalImage[i].sprite = emptyTownsfolkSprite;
            }
        }

        panelHobbyDesc.GetComponent<Animation>().Play();
        panelJournalTownsfolk.SetActive(true);
        panelJournalHobbies.SetActive(false);
        panelJournalStats.SetActive(false);

        SetCurActionObj(bJournalTop[0].transform, "pointerHand2");
        txtJournal.text = "Townsfolk Met";
        // GetTownsfolkMet counts indices 0 to 19 with level above 1 and is shown out of 20.
        txtJournalProgress.text = GetTownsfolkMet() + "/20";
    }
    #endregion

    #region journal hobbies
    public void JournalHobbies() {
        
        panelHobbyDesc.GetComponent<Animation>().Play();
        panelJournalTownsfolk.SetActive(false);
        panelJournalHobbies.SetActive(true);
        panelJournalStats.SetActive(false);

        SetCurActionObj(bJournalTop[1].transform, "pointerHand2");
        txtJournal.text = "My Hobbies";
        int totalLevel = GetTotalHobbyLevel();
        txtJournalProgress.text = "Total Lvl: " + totalLevel + "/990";
        // A total of 45 fills 45 / 990 of the bar, about 0.045, with a float cast so the integer
        // division does not round it to 0.
        barJournal.localScale = new Vector3((float)totalLevel / 990, 1, 1);
    }
    #endregion


    #region journal stats
    public void JournalStats() {
        HoverAudio();
        panelHobbyDesc.GetComponent<Animation>().Play();

        panelJournalTownsfolk.SetActive(false);
        panelJournalHobbies.SetActive(false);
        panelJournalStats.SetActive(true);

        SetCurActionObj(bJournalTop[2].transform, "pointerHand2");

        txtJournal.text = "Game Completion";
        txtJournalProgress.text = GetGameCompletionPercent()+"%";
        // GetGameCompletionPercent returns 0, so this panel reads "0%" with an empty bar.
        barJournal.localScale = new Vector3(0, 1, 1);
        
    }
    #endregion

    int GetTotalHobbyLevel() {
        int total = 0;
        // Adds the level of hobbies 0 to 9.
        for (int i = 0; i < 10; i++) {
            total += hobbyEXPPackage[i].level;
        }

        return total;
    }

    int GetHobbyLevel(int exp) {
        // Turns total exp into a level. It starts at level 1 with a cost of 5, and each level
        // bought raises the cost by 1, with every tenth level adding 10 more. Tracing exp 12: 12 -
        // 5 = 7 gives level 2, 7 - 6 = 1 gives level 3, and 1 < 7 stops at level 3. Levels 2 to 11
        // cost 5 to 14 (95 in all), after which the cost jumps to 25. Zero or negative exp gives
        // level 1.
        int curEXP = exp;

        int curCap = 5;
        int level = 1;
        // counter is a class field, so it is reset here for the every-tenth-level rule to count
        // from this call.
        counter = 0;
        while (true) {
            if (curEXP - curCap >= 0) {
                curEXP -= curCap;
                curCap += 1;


                level++;
                counter++;
                if (counter % 10 == 0) {
                    curCap += 10;
                }
            } else {
                break;
            }
        }
        print("Hobby EXP: " + exp + " HobbyLevel: " + level + " leftoverEXP: " + curEXP);
        return level;
    }

    int GetTownsfolkMet() {
        int total = 0;
        for (int i = 0; i < 20; i++) {
            if (townsfolkLevel[i] > 1) {
                total++;
            }
        }
        return total;
    }

    int GetGameCompletionPercent() {
        return 0;
    }

    #endregion

    #region options
    public void Options() {
        
        // Volumes are held as fractions and shown as whole percentages, so 0.75 is shown as "Sfx:
        // 75%".
        txtSoundEffectsVolume.text = "Sfx: " + Mathf.Round(MenuScript.soundEffectsVolume * 100) + "%";
        txtMusicVolume.text = "Music: " + Mathf.Round(MenuScript.musicVolume * 100) + "%";

        curAudioCounter = 0;
        menuInventory.SetActive(false);
        menuOptions.SetActive(true);

        eventSystem.SetSelectedGameObject(null);
        eventSystem.SetSelectedGameObject(bLowerMusic);
    }
    #endregion

    #region save/load

    public void QuitGame() {

        // The object strings are scanned before SaveGame because SaveGame writes whatever these
        // fields hold. The scene then switches to Scene0.
        mapDataObjectString = ScanMapForObjects();
        indoorMapDataObjectString = ScanIndoorMapForObjects();
        SaveGame();
        SceneManager.LoadScene("Scene0");
    }

    /// <summary>
    /// The body is empty, so closing the application triggers no save from here.
    /// </summary>
    void OnApplicationQuit() {
    }

    
    void SaveGame() {
        print("SaveGame");
        // Copies the session state into the current slot's record before it is serialized below.
        MenuScript.gameData[MenuScript.curSave].title = MenuScript.title;
        MenuScript.gameData[MenuScript.curSave].complimentedToday = complimentedToday;
        MenuScript.gameData[MenuScript.curSave].townsfolkTomorrowLevel = townsfolkTomorrowLevel;
        MenuScript.gameData[MenuScript.curSave].hobbyEXP = hobbyEXP;
        MenuScript.gameData[MenuScript.curSave].hobbyEXPTemp = hobbyEXPTemp;
        MenuScript.gameData[MenuScript.curSave].townsfolkHeartEXP = townsfolkHeartEXP;
        MenuScript.gameData[MenuScript.curSave].townsfolkHeartEXPTemp = townsfolkHeartEXPTemp;
        MenuScript.gameData[MenuScript.curSave].generalShopLevel = generalShopLevel;
        MenuScript.gameData[MenuScript.curSave].playerName = MenuScript.playerName;
        MenuScript.gameData[MenuScript.curSave].townsfolkLevel = townsfolkLevel;
        MenuScript.gameData[MenuScript.curSave].curHouse = curHouse;
        MenuScript.gameData[MenuScript.curSave].generalShopItemID = generalShopItemID;
        MenuScript.gameData[MenuScript.curSave].dew = dew;
        MenuScript.gameData[MenuScript.curSave].discoverLevel = discoverLevel;
        MenuScript.gameData[MenuScript.curSave].daysPlayed = daysPlayed;
        MenuScript.gameData[MenuScript.curSave].day = day;
        MenuScript.gameData[MenuScript.curSave].week = week;
        MenuScript.gameData[MenuScript.curSave].season = season;
        MenuScript.gameData[MenuScript.curSave].year = year;
        MenuScript.gameData[MenuScript.curSave].inventory = inventory;
        MenuScript.gameData[MenuScript.curSave].dayEXP = dayEXP;
        MenuScript.gameData[MenuScript.curSave].toolLevel = toolLevel;
        MenuScript.gameData[MenuScript.curSave].cutsceneLevel = cutsceneLevel;
        MenuScript.gameData[MenuScript.curSave].chestRewardID = chestRewardID;
        MenuScript.gameData[MenuScript.curSave].chestRewardQ = chestRewardQ;
        MenuScript.gameData[MenuScript.curSave].curMuseumWing = curMuseumWing;
        MenuScript.gameData[MenuScript.curSave].curMuseumRoom = curMuseumRoom;

        Vector3 getPlayerPos = playerTransform.position;
        // Only x and y are kept, each rounded to 0.1, so the player's z is not saved.
        MenuScript.gameData[MenuScript.curSave].playerPos = new Vector2((float)Math.Round(getPlayerPos.x, 1), (float)Math.Round(getPlayerPos.y, 1));
        MenuScript.gameData[MenuScript.curSave].itemStand = itemStand;


        MenuScript.gameData[MenuScript.curSave].townName = MenuScript.townName;
        MenuScript.gameData[MenuScript.curSave].isMyItemInItemStand = isMyItemInItemStand;

       // The tile grid is rebuilt on every save, unlike the object strings, which come from fields
       // set by the caller.
       mapData = GetMapData();

        MenuScript.gameData[MenuScript.curSave].bloomLevel = bloomLevel;

        MenuScript.gameData[MenuScript.curSave].mapString = mapData;
        MenuScript.gameData[MenuScript.curSave].mapObjectString = mapDataObjectString;
        MenuScript.gameData[MenuScript.curSave].indoorMapObjectString = indoorMapDataObjectString;



        // JsonUtility writes the serializable fields of the slot record.
        string jsonString = JsonUtility.ToJson(MenuScript.gameData[MenuScript.curSave]);
        string filePath = string.Empty;
        // Slots 0 and 1 have their own files, and any other value of curSave, negatives included,
        // writes games2.json.
        if (MenuScript.curSave == 0) {
            filePath = Path.Combine(Application.persistentDataPath, "games0.json");
        } else if (MenuScript.curSave == 1) {
            filePath = Path.Combine(Application.persistentDataPath, "games1.json");
        } else {
            filePath = Path.Combine(Application.persistentDataPath, "games2.json");
        }

        
        // CreateText creates the file or empties an existing one and is closed at once.
        // WriteAllText then writes the whole JSON, replacing any content.
        StreamWriter writer = File.CreateText(filePath);
        writer.Close();

        File.WriteAllText(filePath, jsonString);
        
    }

    private string GetMapData() {
        // Samples a 50 by 50 grid at 0.1 spacing with x from -2.4 to 2.5 and y from -2.6 to 2.3
        // after the 0.05 shift. Each sampled point adds one character to each of nine layer
        // strings, and the result is those strings joined into 9 * 2500 = 22500 characters.
        int x = 0;
        int y = 0;
        float range = 2.4f;
        float xStart = -range;
        float yStart = -range - 0.15f;
        string mapFence = string.Empty;
        string mapWater = string.Empty;
        string mapFlooring = string.Empty;
        string mapTilledSoil = string.Empty;
        string mapElevationEdges1 = string.Empty;
        string mapElevationEdges2 = string.Empty;
        string mapElevationHeight1 = string.Empty;
        string mapElevationHeight2 = string.Empty;
        string mapStairs = string.Empty;
        
        for (y = 0; y < 50; y++) {
            for (x = 0; x < 50; x++) {
                // The cell is computed from tilemapElevationEdges1's grid and used for every
                // tilemap below, so they have to share one cell layout. Rows run in y, so within
                // each layer string the cell (x, y) is at index y * 50 + x.
                Vector3Int tmPos = tilemapElevationEdges1.WorldToCell(new Vector3(xStart + x * 0.1f, yStart + y * 0.1f, 0) - new Vector3(0, 0.05f, 0));

                if (tilemapFence.HasTile(tmPos)) {
                    mapFence += '1';
                } else {
                    mapFence += '0';
                }

                if (tilemapWater.HasTile(tmPos)) {
                    mapWater += '1';
                } else {
                    mapWater += '0';
                }

                if (tilemapFlooring.HasTile(tmPos)) {
                    // The flooring character records which of the two known tiles is present: '1'
                    // for flooringTile[0], '2' for flooringTile[1] and '0' for any other tile or
                    // none.
                    if(tilemapFlooring.GetTile(tmPos) == flooringTile[0]){
                        mapFlooring += '1';
                    }else if(tilemapFlooring.GetTile(tmPos) == flooringTile[1]){
                        mapFlooring += '2';
                    }else{
                        mapFlooring += '0';
                    }

                    // Stairs are only read where a flooring tile exists, so a stairs tile on a
                    // cell with no flooring is saved as '0'.
                    if (tilemapStairs.HasTile(tmPos)) {
                        mapStairs += '1';
                    } else {
                        mapStairs += '0';
                    }
                } else {
                    mapFlooring += '0';
                    mapStairs += '0';
                }

                if (tilemapTilledSoil.HasTile(tmPos)) {
                    mapTilledSoil += '1';
                } else {
                    mapTilledSoil += '0';
                }

                if (tilemapElevationEdges1.HasTile(tmPos)) {
                    mapElevationEdges1 += '1';
                } else {
                    mapElevationEdges1 += '0';
                }

                if (tilemapElevationEdges2.HasTile(tmPos)) {
                    mapElevationEdges2 += '1';
                } else {
                    mapElevationEdges2 += '0';
                }

               

                if (tilemapElevationHeight1.HasTile(tmPos)) {
                    mapElevationHeight1 += '1';
                } else {
                    mapElevationHeight1 += '0';
                }

                if (tilemapElevationHeight2.HasTile(tmPos)) {
                    mapElevationHeight2 += '1';
                } else {
                    mapElevationHeight2 += '0';
                }

            }
        }

        //places everything into one string
        return mapFence + mapWater + mapFlooring + mapTilledSoil + mapElevationEdges1 + mapElevationEdges2 + mapElevationHeight1 + mapElevationHeight2 + mapStairs;
    }
    #endregion
    string GetToolLevelPrefix(int a) {
        // Level 0 maps to an empty prefix, but RefreshToolMenu shows "No Tool" for that level
        // instead. Values outside 0 to 3 also give an empty string.
        string prefix = string.Empty;

        switch (a) {
            case 0:
                prefix = "";
                break;
            case 1:
                prefix = "Novice";
                break;
            case 2:
                prefix = "Expert";
                break;
            case 3:
                prefix = "Master";
                break;
        }

        return prefix;
    }

    string GetToolName(int a) {
        string toolName = string.Empty;

        // Indices 0 to 4 follow the same order as toolLevel and the rows of the tool menu, and any
        // other index gives an empty string.
        switch (a) {
            case 0:
                toolName = "Gloves";
                break;
            case 1:
                toolName = "Pickaxe";
                break;
            case 2:
                toolName = "Axe";
                break;
            case 3:
                toolName = "Bug Net";
                break;
            case 4:
                toolName = "Fishing Pole";
                break;
        }

        return toolName;
    }

    void RefreshToolMenu() {
        RefreshTopInventoryButtons();
        panelInventoryIcons.SetActive(false);
        panelTools.SetActive(true);

        for (int i = 0; i < 5; i++) {

            if (toolLevel[i] == 0) {
                txtToolName[i].text = "No Tool";
            } else {
                // The label is the prefix, a space and the tool name, so level 2 on tool 1 reads
                // "Expert Pickaxe".
                txtToolName[i].text = GetToolLevelPrefix(toolLevel[i]) + " " + GetToolName(i);
            }

            // Tool i owns pips toolIconImage[3i] to [3i + 2], and a pip is lit while its index is
            // below the level. Level 2 lights pips 0 and 1 and fades pip 2, and any level of 3 or
            // more lights all three.
            for (int j = 0; j < 3; j++) {
                if (j < toolLevel[i]) {
                    toolIconImage[j + i * 3].color = colorNormal;
                } else {
                    toolIconImage[j + i * 3].color = colorFaded;
                }
            }
        }
    }

    /// <summary>
    /// Debug key T: every tool goes up one level, up to level 3 (Master).
    /// </summary>
    void AddToolLevels() {
        for (int i = 0; i < 5; i++) {
            if (toolLevel[i] < 3) {
                toolLevel[i]++;
            }
        }
    }
}
