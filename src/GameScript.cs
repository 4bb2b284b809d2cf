/*
 * Loads the chosen save into the live game state and starts the scene. Start hands the current
 * save to SetData, which copies its fields and fills missing arrays with defaults, then calls
 * BeginGame to reset menus, cache components and load sprite sheets. BeginGame picks InitFirstTime
 * for a new game or InitGame for a continued one. Both rebuild the map and end in a fade, and the
 * fade's doneFading flag gates player input. Much shared state is read from MenuScript statics
 * (gameData, curSave, volumes, names). The rest of the code here serves cutscene movement through
 * Move, the mail queue, the dewdrop counter and the settings volumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Tilemaps;

public partial class GameScript : MonoBehaviour
{

    /// <summary>
    /// Copies each saved field onto this object, replacing null arrays with fixed-size zeroed ones
    /// (6 shop slots, 20 townsfolk, 10 hobbies), then starts the game through BeginGame. It is
    /// called once from Start with MenuScript.gameData[MenuScript.curSave], so writes made to
    /// gameData here also land in that stored save.
    /// </summary>
    private void SetData(GameData gameData) //Load Data from the chosen save file
    {
        tilledSoilCollider.enabled = false; //Disable this collider to improve loadtime

        generalShopLevel = gameData.generalShopLevel;

        // A null list means no shop items were stored, so six zeroed slots stand in.
        if (gameData.generalShopItemID == null)
        {
            generalShopItemID = new int[6];
        }
        else
        {
            generalShopItemID = gameData.generalShopItemID;
        }

        curMuseumWing = gameData.curMuseumWing;
        curMuseumRoom = gameData.curMuseumRoom;

        if (gameData.townsfolkLevel == null)
        {
            townsfolkLevel = new int[20];
        }
        else
        {
            townsfolkLevel = gameData.townsfolkLevel;
        }

        // A missing title becomes a single space rather than null.
        if (gameData.title != null)
        {
            MenuScript.title = gameData.title;
        }
        else
        {
            MenuScript.title = " ";
        }

        // A day count of 0 is raised to 1 on the save object itself before being copied, so the
        // top bar never shows "Day 0".
        if (gameData.daysPlayed == 0)
        {
            gameData.daysPlayed = 1;
        }

        complimentedToday = gameData.complimentedToday;

        curHouse = gameData.curHouse;

        dayEXP = gameData.dayEXP;
        daysPlayed = gameData.daysPlayed;
        day = gameData.day;
        week = gameData.week;
        season = gameData.season;
        year = gameData.year;
        playerPos = gameData.playerPos;
        // Depth z is y scaled by 0.001, the same rule used for the townsfolk placed in
        // InitFirstTime. For example, y = 0.4 gives z = 0.0004. The static PlayerController.pos
        // and the transform are set to the same point so they start in agreement.
        PlayerController.pos = new Vector3(playerPos.x, playerPos.y, playerPos.y * 0.001f);
        playerTransform.position = new Vector3(playerPos.x, playerPos.y, playerPos.y * 0.001f);
        mapData = gameData.mapString;
        mapDataObjectString = gameData.mapObjectString;
        indoorMapDataObjectString = gameData.indoorMapObjectString;
        toolLevel = gameData.toolLevel;

        cutsceneLevel = gameData.cutsceneLevel;

        inventory = gameData.inventory;

        itemStand = gameData.itemStand;
        isMyItemInItemStand = gameData.isMyItemInItemStand;

        discoverLevel = gameData.discoverLevel;

        chestRewardID = gameData.chestRewardID;
        chestRewardQ = gameData.chestRewardQ;

        hobbyEXP = gameData.hobbyEXP;
        hobbyEXPTemp = gameData.hobbyEXPTemp;
        townsfolkHeartEXP = gameData.townsfolkHeartEXP;
        townsfolkHeartEXPTemp = gameData.townsfolkHeartEXPTemp;

        // The Temp companions are replaced only together with their main arrays, and only when the
        // main array is null.
        if (hobbyEXP == null)
        {
            hobbyEXP = new int[10];
            hobbyEXPTemp = new int[10];
        }

        if (townsfolkHeartEXP == null)
        {
            townsfolkHeartEXP = new int[20];
            townsfolkHeartEXPTemp = new int[20];
        }

        townsfolkTomorrowLevel = gameData.townsfolkTomorrowLevel;
        if (townsfolkTomorrowLevel == null)
        {
            townsfolkTomorrowLevel = new int[20];
        }

        // Derives a package for each of the 10 hobbies and 20 townsfolk from their EXP. The EXP
        // arrays must therefore hold at least 10 and 20 entries, and the package arrays must
        // already exist.
        for (int i = 0; i < 10; i++)
        {
            hobbyEXPPackage[i] = GetHeartExpPackage(hobbyEXP[i]);
        }
        for (int i = 0; i < 20; i++)
        {
            townsfolkHeartExpPackage[i] = GetHeartExpPackage(townsfolkHeartEXP[i]);
        }

        // Without a saved bloomLevel, the field keeps whatever value it already had.
        if (gameData.bloomLevel != null)
        {
            bloomLevel = gameData.bloomLevel;
        }

        // An empty map string is read as a new map, and a 50 by 50 grid of '0' characters is
        // generated in its place.
        if (mapData == string.Empty)
        {
            mapData = GetStartingMap();
        }

        // BeginGame enables this collider again at its end, so it is on whichever way the method
        // leaves.
        tilledSoilCollider.enabled = true; //Enable this collider
        BeginGame(); //Start the game      
    }

    /// <summary>
    /// Puts the scene into a known state before play. It clears the interaction and menu flags,
    /// hides every menu and prompt, and caches the UI and particle components. It loads all sprite
    /// sheets by Resources path, then starts the new-game or continue coroutine. Dew and appearance
    /// are read straight from MenuScript.gameData[MenuScript.curSave], not from the values SetData
    /// copied.
    /// </summary>
    private void BeginGame()
    {
        print("------------------------------- BeginGame() -------------------------------------------");

        isIndoor = false;
        refreshingDew = false;
        dew = MenuScript.gameData[MenuScript.curSave].dew;
        // Setting dew and actualDew equal means the RefreshDew call below writes the number at
        // once instead of ticking up.
        actualDew = dew;
        interacting = false;
        menuOpen = false;
        menuEditMode.SetActive(false);
        menuBuildOptions.SetActive(false);
        dayLightObj.SetActive(true);

        buttonYes.SetActive(false);
        menuSaw.SetActive(false);
        buttonNo.SetActive(false);
        answeringMiniQuestion = false;
        Dialogue_Arrow.SetActive(false);

        // Falls back to 200 slots when no inventory was saved. InitFirstTime writes slots 0 and 1,
        // so the array must exist before it runs.
        if (inventory == null)
        {
            inventory = new int[200];
        }

        // Only the first 20 slots have UI. Each slot object must keep its icon Image as child 0
        // and its quantity text as child 1.
        for (int i = 0; i < 20; i++)
        {
            inventorySprite[i] = inventorySlotObj[i].transform.GetChild(0).GetComponent<Image>();
            txtInventoryQ[i] = inventorySlotObj[i].transform.GetChild(1).GetComponent<TMP_Text>();
        }

        particlePlace = particlePlaceTransform.GetComponent<ParticleSystem>();
        particleChopWood = particleChopWoodObj.GetComponent<ParticleSystem>();
        particleWater = particleWaterObj.GetComponent<ParticleSystem>();


        // Each of the 8 stand slots defaults to -1, the same value InitFirstTime writes.
        if (itemStand == null)
        {
            itemStand = new int[8];
            for (int i = 0; i < 8; i++)
            {
                itemStand[i] = -1;
            }
        }

        if (isMyItemInItemStand == null)
        {
            isMyItemInItemStand = new bool[8];
            for (int i = 0; i < 8; i++)
            {
                isMyItemInItemStand[i] = false;
            }
        }

        // SetData never loads itemStandValue, so this array starts at zeros unless something else
        // set it first.
        if (itemStandValue == null)
        {
            itemStandValue = new int[8];
            for (int i = 0; i < 8; i++)
            {
                itemStandValue[i] = 0;
            }
        }

        dialogue = new Dialogue();

        ResetWaterCollider();
        editRoomSelector.SetActive(false);

        hobbySprite = Resources.LoadAll<Sprite>("hobbySprite");
        blinkSprite = Resources.LoadAll<Sprite>("blink");
        mouthSprite = Resources.LoadAll<Sprite>("mouth");

        portraitSprite = Resources.LoadAll<Sprite>("portraits");
        calendarEventSprite = Resources.LoadAll<Sprite>("UI_Calendar_Icon");
        buildIconSprite = Resources.LoadAll<Sprite>("Build_Icons");
        buildTopSprite = Resources.LoadAll<Sprite>("Build_Top_Icons");
        fishingRodSprite = Resources.LoadAll<Sprite>("fishingRod");
        axeSprite = Resources.LoadAll<Sprite>("axe");
        pickaxeSprite = Resources.LoadAll<Sprite>("pickaxe");
        bugNetSprite = Resources.LoadAll<Sprite>("bugNet");


        // The sheet paths are built from the save's appearance numbers. For example, hair 2 with
        // color 1 loads "player/hair2c1". RandomizeCharacter builds the same paths.
        skinSprite = Resources.LoadAll<Sprite>("player/skin" + MenuScript.gameData[MenuScript.curSave].skin.ToString());
        hairSprite = Resources.LoadAll<Sprite>("player/hair" + MenuScript.gameData[MenuScript.curSave].hair.ToString() + "c" + MenuScript.gameData[MenuScript.curSave].color.ToString());
        outfitSprite = Resources.LoadAll<Sprite>("player/outfit" + MenuScript.gameData[MenuScript.curSave].outfit.ToString());

        // Party slot 0 is always the player.
        partyObj[0] = playerTransform.gameObject;


        itemSprite = Resources.LoadAll<Sprite>("itemSprite");
        statSprite = Resources.LoadAll<Sprite>("statSprite");
        audio = GetComponent<AudioSource>();
        menuInventory.SetActive(false);
        menuJournal.SetActive(false);
        menuMain.SetActive(false);
        menuEditMode.SetActive(false);
        menuCalendar.SetActive(false);
        menuBuildOptions.SetActive(false);
        menuTalk.SetActive(false);
        talking = false;
        Application.targetFrameRate = 300;
        RefreshInventory();
        RefreshDew();


        tileHoverObj.gameObject.SetActive(false);

        // The item stands are refreshed only while the marketplace object is active.
        if (MarketplaceObj.activeSelf)
        {
            RefreshItemStands();
        }

        // cutsceneLevel must be non-null here, since index 0 is read both here and in the branch
        // below.
        print("day: " + day + "cutsceneLevel[0]: " + cutsceneLevel[0]);

        showingEXPstat = -1;
        showingAddItemID = -1;

        RefreshPlayer();

        // A saved day of 0, or a first cutscene level of 0, sends the game down the new-game path.
        // Anything else continues from the saved map.
        if (day == 0 || cutsceneLevel[0] == 0)
        {
            StartCoroutine(InitFirstTime());
        }
        else
        {
            StartCoroutine(InitGame());
        }

        tilledSoilCollider.enabled = true;
    }

    /// <summary>
    /// Builds 50 rows of 50 characters, 2500 in all. That is the same count InitFirstTime uses for
    /// the chest reward arrays.
    /// </summary>
    private string GetStartingMap()
    {
        string s = string.Empty;
        for (int y = 0; y < 50; y++)
        {
            for (int x = 0; x < 50; x++)
            {
                s += '0';
            }
        }
        return s;
    }

    /// <summary>
    /// Public so UI hover events can play the move click.
    /// </summary>
    public void HoverButtonEmpty()
    {
        audio.PlayOneShot(clickMove, MenuScript.soundEffectsVolume);
    }

    /// <summary>
    /// Waits 0.2 s and then runs the normal slow fade-in.
    /// </summary>
    private IEnumerator DelayedFadeIn()
    {
        yield return new WaitForSeconds(0.2f);
        FadeIn();
    }

    /// <summary>
    /// Slow fade from black, after loading and after the new-day card. Input (doneFading) comes
    /// back only when the fade has ended.
    /// </summary>
    private void FadeIn()
    {
        StartCoroutine(FadeIn2("fadeIn", 0.6f));
    }

    /// <summary>
    /// doneFading is set only after the wait, so input stays off while the clip plays. The seconds
    /// value should cover the clip's length.
    /// </summary>
    private IEnumerator FadeIn2(string clip, float seconds)
    {
        fadeObj.GetComponent<Animation>().Play(clip);
        yield return new WaitForSeconds(seconds);
        doneFading = true;
    }

    /// <summary>
    /// Slow fade to black before the end-of-day screen. Input stops at once.
    /// </summary>
    private void FadeOut()
    {
        // The flag is cleared before the clip starts so input stops on this frame. Nothing here
        // restores it; a later FadeIn or FadeInFast does.
        doneFading = false;
        fadeObj.GetComponent<Animation>().Play("fadeOut");
    }

    /// <summary>
    /// Quick fade from black after a door, stairs or edit-mode change. Callers wait about 0.15 s.
    /// </summary>
    private void FadeInFast()
    {
        StartCoroutine(FadeIn2("fadeInFast", 0.2f));
    }

    /// <summary>
    /// Quick fade to black. Callers wait 0.21 s before moving anything.
    /// </summary>
    private void FadeOutFast()
    {
        doneFading = false;
        fadeObj.GetComponent<Animation>().Play("fadeOutFast");
    }

    /// <summary>
    /// Waits 0.2 s so the map loaded just before is in place, then sets elevation from it. An x
    /// above 9 is the indoor area, the same threshold InitGame uses, so the current house's door is
    /// opened for an indoor start.
    /// </summary>
    private IEnumerator DelayedSetElevation()
    {
        yield return new WaitForSeconds(0.2f);
        SetElevation();
        AdjacentElevationCheck();
        if (playerTransform.position.x > 9)
        {
            OpenDoorFast(curHouse);
        }
    }

    /// <summary>
    /// Zeroes the offsets of both the water and tilled-soil colliders.
    /// </summary>
    private void ResetWaterCollider()
    {
        waterCollider.offset = new Vector2(0, 0);
        tilledSoilCollider.offset = new Vector2(0, 0);
    }

    /// <summary>
    /// Cases 0 and 1 give real rewards, cases 2 to 10 give ChestReward(0, 0), and any other number
    /// keeps the initial ChestReward(0, 1).
    /// </summary>
    private ChestReward GetStartingChest(int chest) //Getting these two items will start the game off with things to do!
    {
        ChestReward cr = new ChestReward(0, 1);
        switch (chest)
        {
            case 0:
                cr = new ChestReward(30, 80); //Fishing Rod
                break;
            case 1:
                cr = new ChestReward(50, 80); //Axe
                break;
            case 2:
                cr = new ChestReward(0, 0);
                break;
            case 3:
                cr = new ChestReward(0, 0);
                break;
            case 4:
                cr = new ChestReward(0, 0);
                break;
            case 5:
                cr = new ChestReward(0, 0);
                break;
            case 6:
                cr = new ChestReward(0, 0);
                break;
            case 7:
                cr = new ChestReward(0, 0);
                break;
            case 8:
                cr = new ChestReward(0, 0);
                break;
            case 9:
                cr = new ChestReward(0, 0);
                break;
            case 10:
                cr = new ChestReward(0, 0);
                break;

        }

        // The counter goes up on every call, whatever chest number was passed.
        startingChestCounter++;

        return cr;
    }

    /// <summary>
    /// An upDown of 1 raises the volume, and any other value lowers it. For example, 0.9 becomes
    /// about 1.0 and shows "Music: 100%", after which the 0.95 guard blocks further raises.
    /// </summary>
    public void ChangeMusicVolume(int upDown)
    {
        audio.PlayOneShot(clickSelect, MenuScript.soundEffectsVolume);
        // The value moves in 0.1 float steps, which drift a little, so the guards stop half a step
        // short of 1 and 0.
        if (upDown == 1)
        {
            if (MenuScript.musicVolume < 0.95f)
            {
                MenuScript.musicVolume += 0.1f;
            }
        }
        else
        {
            if (MenuScript.musicVolume > 0.05f)
            {
                MenuScript.musicVolume -= 0.1f;
            }
        }
        txtMusicVolume.text = "Music: " + Mathf.Round(MenuScript.musicVolume * 100) + "%";

        // The music object must handle ChangeVolume. A plain SendMessage logs an error when no
        // receiver has that method.
        musicBox.SendMessage("ChangeVolume");
    }

    /// <summary>
    /// Follows the same steps as the music volume. No message is sent, since each PlayOneShot reads
    /// MenuScript.soundEffectsVolume when it plays.
    /// </summary>
    public void ChangeSoundEffectsVolume(int upDown)
    {
        audio.PlayOneShot(clickSelect, MenuScript.soundEffectsVolume);
        if (upDown == 1)
        {
            if (MenuScript.soundEffectsVolume < 0.95f)
            {
                MenuScript.soundEffectsVolume += 0.1f;
            }
        }
        else
        {
            if (MenuScript.soundEffectsVolume > 0.05f)
            {
                MenuScript.soundEffectsVolume -= 0.1f;
            }
        }
        txtSoundEffectsVolume.text = "Sfx: " + Mathf.Round(MenuScript.soundEffectsVolume * 100) + "%";
    }

    /// <summary>
    /// Moves the shared exclamation box onto g and shows the question mark for one second.
    /// Exclamation uses the same box, so a second call within that second is hidden by the first
    /// call's timer.
    /// </summary>
    private void QuestionMark(GameObject g)
    {
        exclamationBox.transform.position = g.transform.position;
        exclamationBoxChildImage.sprite = questionMarkSprite;
        exclamationBox.SetActive(true);
        audio.PlayOneShot(pingSound, MenuScript.soundEffectsVolume);
        StartCoroutine(DisableExclamation());
    }

    private void Exclamation(GameObject g)
    {
        exclamationBox.transform.position = g.transform.position;
        exclamationBoxChildImage.sprite = exclamationSprite;
        exclamationBox.SetActive(true);
        audio.PlayOneShot(pingSound, MenuScript.soundEffectsVolume);
        StartCoroutine(DisableExclamation());
    }

    private IEnumerator DisableExclamation()
    {
        yield return new WaitForSeconds(1);
        exclamationBox.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Every load path runs through SetData with the save currently selected in MenuScript.
        SetData(MenuScript.gameData[MenuScript.curSave]);
    }

    /// <summary>
    /// Replaces both object strings with MenuScript's copies. In InitGame this overwrites the
    /// strings the scans produced, just before LoadMap reads them.
    /// </summary>
    private void RestoreMapDataFromMenuScript()
    {
        mapDataObjectString = MenuScript.mapDataObjectString;
        indoorMapDataObjectString = MenuScript.indoorMapDataObjectString;
    }

    /// <summary>
    /// New mail joins the end of the list, and reading always takes index 0, so letters come out
    /// oldest first.
    /// </summary>
    private void AddMail(Mail mail)
    {
        mailList.Add(mail);
    }

    private string Name()
    {
        return MenuScript.playerName;
    }

    /// <summary>
    /// Opens the mail menu with the unread count on the badge. Selection is cleared before the
    /// button is set, so the event system treats it as a fresh selection even if it was already
    /// selected.
    /// </summary>
    private void Mailbox()
    {
        audio.PlayOneShot(clickSelect, MenuScript.soundEffectsVolume);

        mailNotif.SetActive(true);

        txtMailNotif.text = mailList.Count.ToString();

        panelReadMail.SetActive(false);

        menuMail.SetActive(true);
        eventSystem.SetSelectedGameObject(null);
        eventSystem.SetSelectedGameObject(bUnreadMail);
        SetCurActionObj(bUnreadMail.transform, "pointerHand2", 0);

    }

    /// <summary>
    /// Shows the front letter without removing it; AcceptMailReward removes it. The badge shows the
    /// letters left after this one. For example, 3 letters show "2", and a single letter hides the
    /// badge. An empty list does nothing.
    /// </summary>
    public void SelectUnreadMail()
    {
        if (mailList.Count > 0)
        {
            audio.PlayOneShot(clickSelect, MenuScript.soundEffectsVolume);

            if (mailList.Count - 1 > 0)
            {
                txtMailNotif.text = (mailList.Count - 1).ToString();
            }
            else
            {
                mailNotif.SetActive(false);
            }

            txtMailDesc.text = "Dear " + Name() + ",\n\n" + mailList[0].desc + "\n\n-" + mailList[0].senderName;
            // A reward id of 9999 marks a dewdrop reward, which uses dewdropSprite. Any other id
            // indexes itemSprite. AcceptMailReward applies the same check.
            if (mailList[0].itemRewardID == 9999)
            {
                mailRewardImage.sprite = dewdropSprite;
            }
            else
            {
                mailRewardImage.sprite = itemSprite[mailList[0].itemRewardID];

            }
            txtMailRewardQ.text = mailList[0].itemRewardQ.ToString();


            panelReadMail.SetActive(true);
            eventSystem.SetSelectedGameObject(null);
            eventSystem.SetSelectedGameObject(bAcceptMail);
            SetCurActionObj(bAcceptMail.transform, "pointerHand2", -10);
        }
    }

    /// <summary>
    /// The list must not be empty, since index 0 is read without a check. It grants the front
    /// letter's reward, removes it, and then either closes the menu or returns to the unread
    /// button.
    /// </summary>
    public void AcceptMailReward()
    {
        audio.PlayOneShot(clickSelect, MenuScript.soundEffectsVolume);

        if (mailList[0].itemRewardID == 9999)
        {
            AddDewdrops(mailList[0].itemRewardQ);
        }
        else
        {
            AddItem(mailList[0].itemRewardID, mailList[0].itemRewardQ);

        }
        mailList.RemoveAt(0);

        if (mailList.Count == 0)
        {
            menuMail.SetActive(false);

            StartCoroutine(DelayedSetInteracting());
            // DontRequireReceiver means a mailbox object without DisableExcla raises no error.
            mailboxObj.SendMessage("DisableExcla", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            panelReadMail.SetActive(false);

            eventSystem.SetSelectedGameObject(null);
            eventSystem.SetSelectedGameObject(bUnreadMail);
            SetCurActionObj(bUnreadMail.transform, "pointerHand2", 0);

        }
    }

    /// <summary>
    /// Continues a saved game. The order matters: the present scene objects are scanned into
    /// strings, the tiles are wiped and the objects destroyed, and then the saved strings from
    /// MenuScript are loaded. Camera following, elevation and the fade start only after a 0.1 s
    /// wait.
    /// </summary>
    private IEnumerator InitGame()
    {
        print("InitGame");

        mapDataObjectString = ScanMapForObjects();
        indoorMapDataObjectString = ScanIndoorMapForObjects();
        WipeMap();
        DestroyMapObjects(); //Destroy All Objects in mapDataObjectString to prepare for the mapDataObjectString that we are about to load...
        RestoreMapDataFromMenuScript();
        LoadMap(); //Load the Map onto Tilemap and object onto mapObjects
        // The general shop is refreshed only when indoor parent 25 exists.
        if (IndoorParentObj[25] != null)
        {
            RefreshGeneralShop();
        }

        yield return new WaitForSeconds(0.1f);

        interacting = false; //Fucking important, causes tons of errors
        talking = false;

        // Positions with x above 9 are the indoor area, the same test DelayedSetElevation uses.
        if (playerTransform.position.x > 9)
        {
            isIndoor = true;
        }
        else
        {
            isIndoor = false;
        }

        CameraScript.followingPlayer = true; //Camera starts following the player
        Camera.main.SendMessage("SetTarget", playerTransform); //Set CameraTarget to Player

        RefreshTopMenu();
        txtLoadingObj.SetActive(false); //Disable loading text

        // The elevation coroutine waits its own 0.2 s alongside the wait below, so both finish at
        // about the same time as the fade starts.
        StartCoroutine(DelayedSetElevation());


        yield return new WaitForSeconds(0.2f);
        FadeIn();

        //Bug fix, its the animator that causes the hair not to show
        hairSpriteObj.GetComponent<ReSkinAnimation>().enabled = false;
        hairSpriteObj.GetComponent<ReSkinAnimation>().enabled = true;

    }

    /// <summary>
    /// Sets up a brand-new save. It allocates 2500 chest reward slots (one per cell of the 50 by 50
    /// map) and resets the calendar and tools. It seeds the starting inventory and hides the player
    /// and top menu. It saves before the map is wiped and reloaded, then places townsfolk 1 and 2
    /// and hands over to IntroCutscene.
    /// </summary>
    private IEnumerator InitFirstTime()
    {
        print("InitFirstTime()");

        chestRewardID = new int[2500];
        chestRewardQ = new int[2500];

        week = 1;
        season = 1;
        year = 1;

        // discoverLevel and toolLevel come from the save and must be non-null, since they are
        // written by index here.
        discoverLevel[0] = 1; //This is the Town Map

        discoverLevel[61] = 2; //Save Wisp
        discoverLevel[81] = 2; //Willow's House
        discoverLevel[100] = 1; //Drop Box

        mailList = new List<Mail>();

        for (int i = 0; i < 5; i++)
        {
            toolLevel[i] = 0;
        }

        txtDayOfWeek.text = "Monday";

        inventory[0] = 50;
        inventory[1] = 50;

        menuTop.SetActive(false);

        playerTransform.gameObject.SetActive(false);

        itemStand = new int[8];
        for (int i = 0; i < 8; i++)
        {
            itemStand[i] = -1;
        }
        mapDataObjectString = ScanMapForObjects();
        indoorMapDataObjectString = ScanIndoorMapForObjects();

        // The save happens after the scans, so the stored object strings match the scene as it
        // stands at this point.
        SaveGame();

        WipeMap();

        DestroyMapObjects(); //Destroy All Objects in mapDataObjectString to prepare for the mapDataObjectString that we are about to load...

        LoadMap(); //Load the Map onto Tilemap and object onto mapObjects

        ResetTownsfolk();

        // These z values follow the same rule as the player: y times 0.001, so -0.1 gives -0.0001.
        spawnedTownsfolkObj[1].transform.position = new Vector3(0.1f, -0.1f, -0.0001f);
        spawnedTownsfolkObj[2].transform.position = new Vector3(0.7f, -0.5f, -0.0005f);

        yield return new WaitForSeconds(0.1f);

        // day stays 0 until after the wait and only becomes 1 here, just before the top bar is
        // drawn.
        day = 1;

        RefreshTopMenu();

        StartCoroutine(IntroCutscene());
    }

    /// <summary>
    /// Starts the new game inside house 1. The player is placed at x 15.1, which is above the
    /// indoor threshold of 9. The outdoor spot used when leaving is stored, daylight is turned off
    /// for the interior, and then the scene fades in.
    /// </summary>
    private IEnumerator IntroCutscene()
    {

        PlayerController.pos = new Vector3(15.1f, 0.4f, 0.0004f);
        playerTransform.position = new Vector3(15.1f, 0.4f, 0.0004f);

        CameraScript.followingPlayer = true;

        IndoorParentObj[1].SetActive(true);
        curHouse = 1;

        isIndoor = true;

        Vector2 ray = new Vector2(-0.3f, 0.15f);
        RaycastHit2D hit = Physics2D.Raycast(ray, Vector2.zero, 0, 65536);


        lastOutsidePos = new Vector3(-0.3f, 0.1f, 0.0001f);

        playerTransform.gameObject.SetActive(true);



        dayLightObj.SetActive(false);

        yield return new WaitForSeconds(0.1f);

        txtLoadingObj.SetActive(false);


        FadeIn();
    }

    /// <summary>
    /// Each Move is awaited with yield return StartCoroutine, so the walk ends before the adjacency
    /// check and Talk run.
    /// </summary>
    private IEnumerator WillowCutscene()
    {
        print("WillowCutscene");
        FaceDown(spawnedTownsfolkObj[1]);
        yield return new WaitForSeconds(0.4f);
        Exclamation(spawnedTownsfolkObj[1]);
        yield return new WaitForSeconds(1.1f);
        yield return StartCoroutine(Move(spawnedTownsfolkObj[1], new string[] { "Left", "Left", "Left", "Left", "Up" }));
        AdjacentObjectCheck();
        Talk();
    }

    /// <summary>
    /// Walks the player out of the start tile, puts townsfolk 1 on that tile through SetPos and
    /// plays the door sound. It then walks them up four tiles before the "Willow0" talk.
    /// interacting is set first so the player cannot act during the scene.
    /// </summary>
    private IEnumerator WillowBedCutscene()
    {
        print("WillowBedCutscene");
        interacting = true;
        willowBedCutscene = true;
        FaceUp(spawnedTownsfolkObj[1]);
        yield return new WaitForSeconds(0.2f);

        Vector3 startPos = playerTransform.position;

        yield return StartCoroutine(Move(playerTransform.gameObject, new string[] { "Up", "Up", "Left", "Left", "FaceRight" }));

        yield return StartCoroutine(Move(spawnedTownsfolkObj[1], new string[] { "FaceUp" }));

        spawnedTownsfolkObj[1].SendMessage("SetPos", startPos);

        audio.PlayOneShot(doorSound, MenuScript.soundEffectsVolume);
        yield return new WaitForSeconds(0.2f);

        yield return StartCoroutine(Move(spawnedTownsfolkObj[1], new string[] { "Up", "Up", "Up", "Up", "FaceDown" }));
        TalkToSpecificTownsfolk("Willow0");

    }

    /// <summary>
    /// Follows the same entrance pattern with townsfolk 2. Their level is set to 5 right before the
    /// talk starts.
    /// </summary>
    private IEnumerator DaltonCutscene()
    {
        print("DaltonCutscene");
        interacting = true;
        FaceUp(spawnedTownsfolkObj[2]);
        yield return new WaitForSeconds(0.2f);

        Vector3 startPos = playerTransform.position;

        yield return StartCoroutine(Move(playerTransform.gameObject, new string[] { "Up", "Up", "Left", "Left", "FaceDown", "FaceUp", "FaceRight" }));

        yield return StartCoroutine(Move(spawnedTownsfolkObj[2], new string[] { "FaceUp" }));

        spawnedTownsfolkObj[2].SendMessage("SetPos", startPos);

        audio.PlayOneShot(doorSound, MenuScript.soundEffectsVolume);
        yield return new WaitForSeconds(0.2f);

        yield return StartCoroutine(Move(spawnedTownsfolkObj[2], new string[] { "Up", "Up", "FaceRight" }));

        AdjacentObjectCheck();

        yield return StartCoroutine(Move(spawnedTownsfolkObj[2], new string[] { "Up", "FaceLeft", "FaceRight", "FaceDown" }));

        townsfolkLevel[(int)Townsfolk.Dalton] = 5;
        TalkToSpecificTownsfolk("Dalton");
    }

    /// <summary>
    /// Follows the same entrance pattern with townsfolk 3. It sets dudleyCutsceneStarted and the
    /// level 3 before talking.
    /// </summary>
    private IEnumerator DudleyCutscene()
    {
        interacting = true;
        FaceUp(spawnedTownsfolkObj[3]);
        yield return new WaitForSeconds(0.2f);

        Vector3 startPos = playerTransform.position;

        yield return StartCoroutine(Move(playerTransform.gameObject, new string[] { "Up", "Up", "Right", "Right", "FaceDown", "FaceUp", "FaceLeft" }));

        yield return StartCoroutine(Move(spawnedTownsfolkObj[3], new string[] { "FaceUp" }));

        spawnedTownsfolkObj[3].SendMessage("SetPos", startPos);

        audio.PlayOneShot(doorSound, MenuScript.soundEffectsVolume);
        yield return new WaitForSeconds(0.2f);

        yield return StartCoroutine(Move(spawnedTownsfolkObj[3], new string[] { "Up", "Up", "FaceRight"}));

        dudleyCutsceneStarted = true;

        townsfolkLevel[(int)Townsfolk.Dudley] = 3;
        TalkToSpecificTownsfolk("Dudley");
    }

    /// <summary>
    /// The dialogue expression methods below change only the portrait and mouth sprites, and some
    /// also shake the talk bar or play a sound. ResetPortrait restores the current speaker's
    /// defaults from curTalkingNPC.
    /// </summary>
    private void LauraMessy()
    {
        portrait.sprite = lauraMessy;
        mouth.sprite = mouthSprite[curTalkingNPC];
    }

    private void LauraMessySad()
    {
        panelTalkAnimator.Play("barTalkShake");
        portrait.sprite = lauraMessySad;
        mouth.sprite = lauraSadMouth;
    }

    private void DaltonBigEyes()
    {
        panelTalkAnimator.Play("barTalkShake");
        portrait.sprite = daltonBigEyes;
    }

    private void ResetPortrait()
    {
        portrait.sprite = portraitSprite[curTalkingNPC];
        mouth.sprite = mouthSprite[curTalkingNPC];
    }

    /// <summary>
    /// Debug key B: shows a random townsfolk's portrait, mouth and blink (ids 1 to 15).
    /// </summary>
    private void ShufflePortraits()
    {
        curTalkingNPC = Random.Range(1, 16);
        ResetPortrait();
        blinkObj.sprite = blinkSprite[curTalkingNPC];
    }

    private void DaltonEatApple()
    {
        panelTalkAnimator.Play("barTalkShake");
        audio.PlayOneShot(appleSound, MenuScript.soundEffectsVolume);
        portrait.sprite = daltonApple;
        mouth.sprite = daltonAppleMouth;
    }

    private void DaltonGulp()
    {
        panelTalkAnimator.Play("barTalkShake");
        audio.PlayOneShot(gulpSound, MenuScript.soundEffectsVolume);
        ResetPortrait();
    }

    private void DaltonStung()
    {
        panelTalkAnimator.Play("barTalkShake");
        portrait.sprite = daltonStung;
    }

    private void WillowLaughing()
    {
        portrait.sprite = willowLaughing;
    }

    /// <summary>
    /// Runs a script of steps for the player or an NPC. Move steps take 0.2 s, face steps hold 0.4
    /// s, Pause takes 0.2 s, and unknown strings are skipped with no wait. After a move, the mover
    /// faces that way only if the next step differs or this is the last one. For example, with
    /// Left, Left, Up, the first Left does not re-face, the second faces left, and Up faces up.
    /// </summary>
    private IEnumerator Move(GameObject g, string[] s)
    {
        print("Move. g.name: " + g.name);

        if (g == playerTransform.gameObject)
        {
            PlayerController pc = g.GetComponent<PlayerController>();
            // The cutscene flag is held for the whole script and cleared only when the loop
            // finishes.
            pc.inCutscene = true;
            int counter = 0;

            while (counter < s.Length)
            {

                if (s[counter] == "Down")
                {
                    pc.MoveDown();
                    yield return new WaitForSeconds(0.2f);

                    if (counter + 1 < s.Length)
                    {
                        if (s[counter + 1] != s[counter])
                        {
                            pc.FaceDown();
                        }
                    }
                    else
                    {
                        pc.FaceDown();
                    }
                }
                else if (s[counter] == "Left")
                {
                    pc.MoveLeft();
                    yield return new WaitForSeconds(0.2f);
                    if (counter + 1 < s.Length)
                    {
                        if (s[counter + 1] != s[counter])
                        {
                            pc.FaceLeft();
                        }
                    }
                    else
                    {
                        pc.FaceLeft();
                    }
                }
                else if (s[counter] == "Up")
                {
                    pc.MoveUp();
                    yield return new WaitForSeconds(0.2f);
                    if (counter + 1 < s.Length)
                    {
                        if (s[counter + 1] != s[counter])
                        {
                            pc.FaceUp();
                        }
                    }
                    else
                    {
                        pc.FaceUp();
                    }

                }
                else if (s[counter] == "Right")
                {
                    pc.MoveRight();
                    yield return new WaitForSeconds(0.2f);
                    if (counter + 1 < s.Length)
                    {
                        if (s[counter + 1] != s[counter])
                        {
                            pc.FaceRight();
                        }
                    }
                    else
                    {
                        pc.FaceRight();
                    }

                }

                // This chain is separate from the move chain above. Since move and face strings
                // never match each other, each step runs at most one branch.
                if (s[counter] == "FaceDown")
                {
                    pc.FaceDown();
                    yield return new WaitForSeconds(0.4f);
                }
                else if (s[counter] == "FaceLeft")
                {
                    pc.FaceLeft();
                    yield return new WaitForSeconds(0.4f);
                }
                else if (s[counter] == "FaceUp")
                {
                    pc.FaceUp();
                    yield return new WaitForSeconds(0.4f);
                }
                else if (s[counter] == "FaceRight")
                {
                    pc.FaceRight();
                    yield return new WaitForSeconds(0.4f);
                }
                else if (s[counter] == "Pause")
                {
                    pc.Pause();
                    yield return new WaitForSeconds(0.2f);
                }
                counter++;
            }
            pc.inCutscene = false;

        }
        else
        {
            NPCScript npc = g.GetComponent<NPCScript>();
            // cutsceneMoving is cleared at the end, but Random_Look is left false.
            npc.cutsceneMoving = true;
            npc.Random_Look = false;
            int counter = 0;

            while (counter < s.Length)
            {

                if (s[counter] == "Down")
                {
                    npc.MoveDown();
                    yield return new WaitForSeconds(0.2f);

                    if (counter + 1 < s.Length)
                    {
                        if (s[counter + 1] != s[counter])
                        {
                            npc.FaceDown();
                        }
                    }
                    else
                    {
                        npc.FaceDown();
                    }
                }
                else if (s[counter] == "Left")
                {
                    npc.MoveLeft();
                    yield return new WaitForSeconds(0.2f);
                    if (counter + 1 < s.Length)
                    {
                        if (s[counter + 1] != s[counter])
                        {
                            npc.FaceLeft();
                        }
                    }
                    else
                    {
                        npc.FaceLeft();
                    }
                }
                else if (s[counter] == "Up")
                {
                    npc.MoveUp();
                    yield return new WaitForSeconds(0.2f);
                    if (counter + 1 < s.Length)
                    {
                        if (s[counter + 1] != s[counter])
                        {
                            npc.FaceUp();
                        }
                    }
                    else
                    {
                        npc.FaceUp();
                    }

                }
                else if (s[counter] == "Right")
                {
                    npc.MoveRight();
                    yield return new WaitForSeconds(0.2f);
                    if (counter + 1 < s.Length)
                    {
                        if (s[counter + 1] != s[counter])
                        {
                            npc.FaceRight();
                        }
                    }
                    else
                    {
                        npc.FaceRight();
                    }

                }

                if (s[counter] == "FaceDown")
                {
                    npc.FaceDown();
                    yield return new WaitForSeconds(0.4f);
                }
                else if (s[counter] == "FaceLeft")
                {
                    npc.FaceLeft();
                    yield return new WaitForSeconds(0.4f);
                }
                else if (s[counter] == "FaceUp")
                {
                    npc.FaceUp();
                    yield return new WaitForSeconds(0.4f);
                }
                else if (s[counter] == "FaceRight")
                {
                    npc.FaceRight();
                    yield return new WaitForSeconds(0.4f);
                }
                else if (s[counter] == "Pause")
                {
                    npc.Pause();
                    yield return new WaitForSeconds(0.2f);
                }
                counter++;
            }
            npc.cutsceneMoving = false;
        }
    }

    /// <summary>
    /// These helpers reach any object by SendMessage, so they work for the player or an NPC as long
    /// as the receiver has the named method.
    /// </summary>
    private void FaceDown(GameObject g)
    {
        g.SendMessage("FaceDown");
    }

    private void FaceLeft(GameObject g)
    {
        g.SendMessage("FaceLeft");
    }

    private void FaceUp(GameObject g)
    {
        g.SendMessage("FaceUp");
    }

    private void FaceRight(GameObject g)
    {
        g.SendMessage("FaceRight");
    }

    /// <summary>
    /// Stops camera following and steps the camera 0.002 units per wait of 0.01 s until it lands
    /// exactly on endPos, which MoveTowards reaches. One unit therefore takes 500 steps, at least 5
    /// s. Following is not turned back on here.
    /// </summary>
    private IEnumerator PanCamera(Vector3 startPos, Vector3 endPos)
    {
        CameraScript.followingPlayer = false;
        Camera.main.transform.position = startPos;
        while (Camera.main.transform.position != endPos)
        {
            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, endPos, 0.002f);
            yield return new WaitForSeconds(0.01f);
        }
    }


    /// <summary>
    /// Redraws the top bar day count and weekday name from daysPlayed and day, after AddDayEXP(0).
    /// </summary>
    private void RefreshTopMenu()
    {

        AddDayEXP(0);
        txtDaysPlayed.text = "Day " + daysPlayed;
        txtDayOfWeek.text = GetDayName(day);
    }

    /// <summary>
    /// Only the target changes here. A positive amount ticks the display upward, while a negative
    /// one shows the new value at once through RefreshDew.
    /// </summary>
    private void AddDewdrops(int a)
    {
        actualDew += a;
        RefreshDew();
    }

    private IEnumerator TickDewdrops()
    {
        print("TICK DEWDROPS");
        // The counter only climbs: it stops once dew reaches actualDew, so a target that is
        // lowered while this runs is not followed downward until the next RefreshDew.
        while (dew < actualDew)
        {
            dew++;
            txtDew.text = dew.ToString();
            // One dewdrop per tick, so adding 100 takes at least one second.
            yield return new WaitForSeconds(0.01f);
        }
        refreshingDew = false;
    }

    /// <summary>
    /// The refreshingDew flag lets only one tick coroutine run at a time. A call made while one is
    /// running does nothing, not even the animation, but the running loop rereads actualDew and
    /// still climbs to a raised target. Equal values take the else branch and just rewrite the
    /// text.
    /// </summary>
    private void RefreshDew()
    {
        print("actualdew: " + actualDew + " dew: " + dew);
        if (!refreshingDew)
        {
            refreshingDew = true;
            if (dew < actualDew) //adding dewdrops
            {
                StartCoroutine(TickDewdrops());
            }
            else //subtracting dewdrops
            {
                refreshingDew = false;
                dew = actualDew;
                txtDew.text = dew.ToString(); //no need tick effect when subtracting
            }
            dewdropAnim.Play();
        }
    }


    private void RefreshPlayer()
    {
        // The sprite index is set one frame later, after the new sheets are in place.
        StartCoroutine(RefreshPlayer2());
    }

    /// <summary>
    /// Shows the sheets BeginGame just loaded: after one frame, the idle frame of the new skin,
    /// hair and outfit.
    /// </summary>
    private IEnumerator RefreshPlayer2()
    {
        yield return null;
        SetSpriteIndex(4); //IDLE SPRITE
    }

    /// <summary>
    /// Debug key M: a random skin, hair, color and outfit for the current save, loaded the same
    /// way BeginGame loads them.
    /// </summary>
    private void RandomizeCharacter()
    {
        // An integer Random.Range excludes its maximum, so each value is 0, 1 or 2. The values are
        // written into the save data itself.
        MenuScript.gameData[MenuScript.curSave].skin = Random.Range(0, 3);
        MenuScript.gameData[MenuScript.curSave].hair = Random.Range(0, 3);
        MenuScript.gameData[MenuScript.curSave].color = Random.Range(0, 3);
        MenuScript.gameData[MenuScript.curSave].outfit = Random.Range(0, 3);

        skinSprite = Resources.LoadAll<Sprite>("player/skin" + MenuScript.gameData[MenuScript.curSave].skin.ToString());
        hairSprite = Resources.LoadAll<Sprite>("player/hair" + MenuScript.gameData[MenuScript.curSave].hair.ToString() + "c" + MenuScript.gameData[MenuScript.curSave].color.ToString());
        outfitSprite = Resources.LoadAll<Sprite>("player/outfit" + MenuScript.gameData[MenuScript.curSave].outfit.ToString());

        RefreshPlayer();
    }
}
