/*
 * Holds GameScript's shared state: static arrays and counters, inspector-wired scene, tilemap, UI,
 * sprite and audio references, the save-state block and the flags for the current mode or menu. A
 * few lookups turn an id into fixed data: an item's description text and sell value, a hobby's
 * name, a general shop slot's position, and an experience total into a level. Spawned pickups
 * reuse a pool of five sprite objects in turn, and SpawnItem both shows that sprite and hands the
 * item to AddItem. MoveSpawnedItem is a coroutine that slides an object onto a target point and
 * only then enables its collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Tilemaps;
using TMPro;
public partial class GameScript : MonoBehaviour {

    /// <summary>
    /// Static like the arrays below, so there is one value for the class rather than one per
    /// component, and it is not reset when a scene is reloaded within the same run.
    /// </summary>
    public static bool debugMode = false;

    /// <summary>
    /// These static arrays are not serialized with the scene and are shared by every GameScript
    /// instance; their lengths are fixed here, so an index of 20 or more in a 20-long array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static int[] townsfolkHeartEXP = new int[20];
    /// <summary>
    /// Each Temp array has the same length as the array just above it (20 for townsfolk, 10 for
    /// hobbies), so one index can walk both.
    /// </summary>
    public static int[] townsfolkHeartEXPTemp = new int[20];
    /// <summary>
    /// Ten hobby slots, the same count as the ids 0 to 9 that GetHobbyName knows and the lengths of
    /// bHobby and hobbyEXPPackage.
    /// </summary>
    public static int[] hobbyEXP = new int[10];
    public static int[] hobbyEXPTemp = new int[10];
    public static int[] cutsceneLevel = new int[20];
    /// <summary>
    /// 2500 entries, the same length as chestRewardID, chestRewardQ, mapDataObj, spawnedFishObj and
    /// spawnedBugObj.
    /// </summary>
    public static int[] bloomLevel = new int[2500];
    public static int[] townsfolkLevel = new int[20];
    public static int[] discoverLevel = new int[400];
    /// <summary>
    /// hasAdjacent, adjacentObj and adjacentElevation hold four slots each, the same count as
    /// adjacentStairs, adjacentElevationSprite, moveArrowObj and whiteSquareSpriteObj.
    /// </summary>
    public static bool[] hasAdjacent = new bool[4];
    public static int steps = 0;
    public static int[] townsfolkTomorrowLevel = new int[20];
    public static GameObject[] adjacentObj = new GameObject[4];
    public static int[] adjacentElevation = new int[4];
    public static int[] townWishLevel = new int[200];

    // Read as GameScript.X by the other scripts.
    public static int actualDew = 0;
    public static int facingDir = 0;
    public static int tdc = 0;
    public static int townsfolkToAddHeartEXP = 0;

    //------- SCENE OBJECTS ----------//

    public Transform playerTransform;
    public Transform Objects;
    public Transform tileHoverObj;
    public Transform particlePlaceTransform;
    public SpriteRenderer skinSpriteObj;
    public SpriteRenderer hairSpriteObj;
    public SpriteRenderer outfitSpriteObj;
    /// <summary>
    /// Array lengths given in this class are only the starting size for a newly added component;
    /// once the scene saves a serialized array, its stored length and contents replace these
    /// initializers.
    /// </summary>
    public GameObject[] partyObj = new GameObject[1];
    public GameObject musicBox;
    public GameObject chickenBox;
    public GameObject dayLightObj;
    public GameObject nightLightObj;
    public GameObject MarketplaceObj;
    public GameObject townSquareObj;
    public GameObject airBalloonPlatformObj;
    public GameObject museumRoomObj;
    public GameObject museumMidLeftObj;
    public GameObject museumMidRightObj;
    public SpriteRenderer[] museumRoomSpriteRenderer = new SpriteRenderer[10];
    /// <summary>
    /// itemStandObj and itemStandSpriteObj are both eight long, so one index reaches a stand and
    /// its sprite object.
    /// </summary>
    public GameObject[] itemStandObj = new GameObject[8];
    public GameObject[] itemStandSpriteObj = new GameObject[8];
    public GameObject verticalArrow;
    public GameObject editRoomSelector;
    public Animator editRoomSelectorSpriteAnimator;
    public GameObject whiteSquareObj;
    public GameObject[] whiteSquareSpriteObj = new GameObject[4];
    public GameObject[] moveArrowObj = new GameObject[4];
    public GameObject exclamationBox;
    public Image exclamationBoxChildImage;
    public GameObject heartParticleObj;
    public GameObject particleChopWoodObj;
    public GameObject particleWaterObj;
    public ParticleSystem particlePlace;
    public ParticleSystem particleChopWood;
    public ParticleSystem particleWater;
    /// <summary>
    /// spawnItem and spawnItemSprite are paired by index and cycled by SpawnItemSprite through
    /// curSpawnItem; because that method wraps at 5, both need at least five entries.
    /// </summary>
    public GameObject[] spawnItem = new GameObject[5];
    public SpriteRenderer[] spawnItemSprite = new SpriteRenderer[5];
    public GameObject axeObj;
    public GameObject pickaxeObj;
    public GameObject bugNetObj;
    public GameObject fishingRodObj;
    public GameObject bobber;
    public GameObject bobberAnim;
    public TilemapCollider2D stairsCollider;
    public TilemapCollider2D waterCollider;
    public TilemapCollider2D tilledSoilCollider;
    // The interaction mask used outside edit mode, the one StopEditMode restores.
    public LayerMask mask = (1 << 9) + (1 << 10) + (1 << 11) + (1 << 14) + (1 << 17) + (1 << 21) + (1 << 22);
    /// <summary>
    /// No initializer, so it starts at 0, a mask matching no layer, until the inspector sets it.
    /// </summary>
    public LayerMask spawnMask;
    // Fish are on layer 13.
    public LayerMask fishMask = 1 << 13;

    //------- TILEMAPS AND TILES ----------//

    public Tilemap tilemapElevationEdges1;
    public Tilemap tilemapElevationEdges2;
    public Tilemap tilemapElevationHeight1;
    public Tilemap tilemapElevationHeight2;
    public Tilemap tilemapWater;
    public Tilemap tilemapFlooring;
    public Tilemap tilemapTilledSoil;
    public Tilemap tilemapStairs;
    public Tilemap tilemapFence;
    public Tile elevatedEdge1;
    public Tile elevatedEdge2;
    public Tile elevatedTile1;
    public Tile elevatedTile2;
    public Tile waterTile;
    /// <summary>
    /// Twenty flooring tiles; an index of 20 or more is out of range.
    /// </summary>
    public Tile[] flooringTile = new Tile[20];
    public Tile tilledSoilTile;
    public Tile stairDirtTile;
    public Tile tileFence;
    public Sprite edgeForStairs1;
    public Sprite edgeForStairs2;
    /// <summary>
    /// walkableElevation1 and walkableElevation2 each hold two sprites.
    /// </summary>
    public Sprite[] walkableElevation1 = new Sprite[2];
    public Sprite[] walkableElevation2 = new Sprite[2];

    //------- UI ----------//

    public EventSystem eventSystem;
    public GameObject canvasObj;
    public GameObject addEXPObj;
    public GameObject txtLoadingObj;
    public GameObject fadeObj;
    public GameObject menuTop;
    public GameObject menuMain;
    public GameObject menuInventory;
    public GameObject menuJournal;
    public GameObject menuCalendar;
    public GameObject menuOptions;
    public GameObject menuMail;
    public GameObject menuTalk;
    public GameObject menuInteract;
    public GameObject menuUnlock;
    public GameObject menuKeyboard;
    public GameObject menuSaw;
    public GameObject menuTownWishes;
    public GameObject menuAirBalloon;
    public GameObject menuEditMode;
    public GameObject menuBuildOptions;
    public GameObject menuBuildCost;
    public GameObject menuEndOfDay;
    public GameObject menuNewDay;
    public GameObject panelMiniQuestion;
    public GameObject panelReadMail;
    public GameObject panelLocation;
    public GameObject panelHobbyDesc;
    public GameObject panelInventoryDesc;
    public GameObject panelInventoryIcons;
    public GameObject panelTools;
    public GameObject panelJournalTownsfolk;
    public GameObject panelJournalHobbies;
    public GameObject panelJournalStats;
    public GameObject panelIndoorButtons;
    public GameObject panelOutdoorButtons;
    public Animator panelTalkAnimator;
    public GameObject curActionObj;
    public GameObject errorMessageObj;
    public GameObject Dialogue_Arrow;
    public GameObject portraitObj;
    public Image portrait;
    public Image mouth;
    public Image blinkObj;
    public GameObject mailNotif;
    public Image mailRewardImage;
    public GameObject buttonYes;
    public GameObject buttonNo;
    public GameObject bTalk;
    public GameObject bHangout;
    public GameObject bCompliment;
    public GameObject bInventory;
    public GameObject bJournal;
    public GameObject bOptions;
    public GameObject bLowerMusic;
    public GameObject bKeyboardDelete;
    public GameObject bUnreadMail;
    public GameObject bAcceptMail;
    public GameObject bEndOfDayConfirm;
    public GameObject bMiniQuestionYes;
    /// <summary>
    /// bAction and bActionIndoor both hold five buttons.
    /// </summary>
    public GameObject[] bAction = new GameObject[5];
    public GameObject[] bActionIndoor = new GameObject[5];
    /// <summary>
    /// bBuildOption and buildOptionIcon are both 20 long, so one index addresses a build button and
    /// its icon.
    /// </summary>
    public GameObject[] bBuildOption = new GameObject[20];
    public GameObject[] bCalendar = new GameObject[28];
    public GameObject[] bDestination = new GameObject[6];
    public GameObject[] bHobby = new GameObject[10];
    public GameObject[] bTownsfolk = new GameObject[15];
    public GameObject[] bJournalTop = new GameObject[3];
    public GameObject[] bTownWishes = new GameObject[4];
    public Button[] mainButton = new Button[10];
    public Button[] editModeButton = new Button[10];
    public GameObject[] inventoryTopButton = new GameObject[10];
    public GameObject inventoryParent;
    /// <summary>
    /// inventorySprite and txtInventoryQ are both 20 long, paired by index, while inventorySlotObj
    /// holds 70 slot objects.
    /// </summary>
    public GameObject[] inventorySlotObj = new GameObject[70];
    public Image[] inventorySprite = new Image[20];
    public TMP_Text[] txtInventoryQ = new TMP_Text[20];
    public GameObject buildIconParent;
    public GameObject buildOptionBar;
    public Image[] buildOptionIcon = new Image[20];
    public GameObject[] buildOptionTopButton = new GameObject[5];
    public GameObject[] buildTopObj = new GameObject[10];
    public Image[] buildTopImage = new Image[4];
    /// <summary>
    /// buildCostObj, buildCostSprite, spriteBuildCostAnim and txtbuildCost hold three entries each,
    /// while curCost holds six.
    /// </summary>
    public GameObject[] buildCostObj = new GameObject[3];
    public Image[] buildCostSprite = new Image[3];
    public Animation[] spriteBuildCostAnim = new Animation[3];
    public GameObject[] calendarChildObj = new GameObject[10];
    public GameObject calendarPointer;
    public RectTransform solemnMap;
    public GameObject mapNodeSelector;
    public GameObject[] mapNode = new GameObject[4];
    public GameObject keyboardBlock;
    /// <summary>
    /// sawIcon, lumberImage and txtSawQ hold three entries each, so one index covers an icon, its
    /// image and its quantity text.
    /// </summary>
    public GameObject[] sawIcon = new GameObject[3];
    public Image[] lumberImage = new Image[3];
    public GameObject barDayEXP;
    public Transform barJournal;
    public Animation dayEXPObjAnim;
    public Animation dewdropAnim;
    public Animation pointerHandParentAnim;
    /// <summary>
    /// The pickup notification object, animation, sprite and text arrays start with a single entry
    /// each.
    /// </summary>
    public GameObject[] pickupNotificationObj = new GameObject[1];
    public Animation[] pickupNotificationAnim = new Animation[1];
    public Image[] pickupNotificationSprite = new Image[1];
    /// <summary>
    /// expCard, expCardBar, expCardImage and the three txtEXPCard text arrays are six long, as are
    /// expSlotStatus and addItemArray.
    /// </summary>
    public GameObject[] expCard = new GameObject[6];
    public Transform[] expCardBar = new Transform[6];
    public Image[] expCardImage = new Image[6];
    public Image[] townsfolkJournalImage = new Image[15];
    public Image[] toolIconImage = new Image[15];
    /// <summary>
    /// Opaque white, so a sprite or image tinted with it keeps its own colours; colorFaded keeps
    /// white but halves alpha to 0.5.
    /// </summary>
    public Color colorNormal = Color.white;
    public Color colorFaded = new Color(1, 1, 1, 0.5f);
    // The same tints WhiteSquare gives the white square sprites.
    public Color colorWhite = new Color(1, 1, 1, 128f/255f);
    /// <summary>
    /// Unity Color channels run from 0 to 1, so 255f/255f is 1 and 107f/255f is about 0.42; alpha
    /// 128/255 is about 0.50, the same as colorWhite.
    /// </summary>
    public Color colorGreen = new Color(0, 255f/255f, 107f/255f, 128f/255f);
    /// <summary>
    /// Alpha 162/255 is about 0.64, higher than the 0.50 of colorWhite and colorGreen, so the red
    /// tint hides more of what lies beneath it.
    /// </summary>
    public Color colorRed = new Color(255f/255f, 35f/255f, 117f/255f, 162f/255f);

    public TMP_Text txtDew;
    public TMP_Text txtDayOfWeek;
    public TMP_Text txtDaysPlayed;
    public TMP_Text txtNewDay;
    public TMP_Text txtNewDaySeason;
    public TMP_Text txtLocation;
    public TMP_Text txtErrorMessage;
    public TMP_Text txtMiniQuestion;
    public TMP_Text txtInteractName;
    public TMP_Text txtUnlock;
    public TMP_Text txtTalk;
    public TMP_Text txtDialogueName;
    public TMP_Text txtDialogueText;
    public TMP_Text txtMailNotif;
    public TMP_Text txtMailDesc;
    public TMP_Text txtMailRewardQ;
    public TMP_Text txtMusicVolume;
    public TMP_Text txtSoundEffectsVolume;
    public TMP_Text txtInventoryPage;
    public TMP_Text txtInventoryDescName;
    public TMP_Text txtInventoryDesc;
    public TMP_Text txtBuildPage;
    public TMP_Text txtBuildOptionName;
    public TMP_Text txtCalendarSelectedEvent;
    public TMP_Text txtJournal;
    public TMP_Text txtJournalProgress;
    public TMP_Text[] txtkeyboard = new TMP_Text[12];
    public TMP_Text[] txtbuildCost = new TMP_Text[3];
    public TMP_Text[] txtSawQ = new TMP_Text[3];
    public TMP_Text[] txtToolName = new TMP_Text[5];
    public TMP_Text[] txtTownWishesName = new TMP_Text[4];
    public TMP_Text[] txtTownWishesCost = new TMP_Text[4];
    public TMP_Text[] txtPickupNotification = new TMP_Text[1];
    public TMP_Text[] txtEXPCardName = new TMP_Text[6];
    public TMP_Text[] txtEXPCardLevel = new TMP_Text[6];
    public TMP_Text[] txtEXPCardPercent = new TMP_Text[6];

    //------- SPRITES ----------//

    // Loaded from Resources in BeginGame.
    public Sprite[] itemSprite;
    public Sprite[] statSprite;
    public Sprite[] hobbySprite;
    public Sprite[] blinkSprite;
    public Sprite[] mouthSprite;
    public Sprite[] portraitSprite;
    public Sprite[] calendarEventSprite;
    public Sprite[] buildIconSprite;
    public Sprite[] buildTopSprite;
    public Sprite[] fishingRodSprite;
    public Sprite[] axeSprite;
    public Sprite[] pickaxeSprite;
    public Sprite[] bugNetSprite;
    public Sprite[] skinSprite;
    public Sprite[] hairSprite;
    public Sprite[] outfitSprite;

    /// <summary>
    /// Twenty townsfolk sprites, matching the 20-long townsfolk arrays above; emptyTownsfolkSprite
    /// is a separate single sprite.
    /// </summary>
    public Sprite[] townsfolkSprite = new Sprite[20];
    public Sprite emptyTownsfolkSprite;
    public Sprite dewdropSprite;
    public Sprite trans;
    public Sprite questionMarkSprite;
    public Sprite exclamationSprite;
    public Sprite inventoryTopSprite0;
    public Sprite inventoryTopSprite1;
    public Sprite lauraMessy;
    public Sprite lauraMessySad;
    public Sprite lauraSadMouth;
    public Sprite daltonBigEyes;
    public Sprite daltonApple;
    public Sprite daltonAppleMouth;
    public Sprite daltonStung;
    public Sprite willowLaughing;

    //------- AUDIO ----------//

    public AudioSource audio;
    public AudioClip clickSelect;
    public AudioClip clickMove;
    public AudioClip clickCancel;
    public AudioClip clickSound;
    public AudioClip clickSound2;
    /// <summary>
    /// Three dialogue pop clips; an index of 3 or more is out of range.
    /// </summary>
    public AudioClip[] dialoguePopSound = new AudioClip[3];
    public AudioClip popSound;
    public AudioClip poofSound0;
    public AudioClip poofSound1;
    public AudioClip pingSound;
    public AudioClip errorSound;
    public AudioClip successSound;
    public AudioClip levelupSound;
    public AudioClip expTick;
    public AudioClip heartSound;
    public AudioClip dewdropSound;
    public AudioClip inventorySound;
    public AudioClip doorSound;
    public AudioClip sitSound;
    public AudioClip chestSound;
    public AudioClip destroySound;
    public AudioClip woodSound;
    public AudioClip waterTileSound;
    public AudioClip weedSound;
    public AudioClip treeSound;
    public AudioClip chopSound;
    public AudioClip mineSound;
    public AudioClip meteoriteSound;
    public AudioClip bugNetSound;
    public AudioClip fishingSound;
    public AudioClip fishReadySound;
    public AudioClip reelInSound;
    public AudioClip sawSound;
    public AudioClip smeltSound;
    public AudioClip appleSound;
    public AudioClip gulpSound;

    //------- SAVE STATE ----------//

    // Copied in from the save by SetData and out again by SaveGame.
    public int dew = 0;
    public int generalShopLevel = 0;
    public int[] generalShopItemID;
    public int curMuseumWing = 0;
    public int curMuseumRoom = 0;
    public bool complimentedToday = false;
    public int curHouse = 0;
    public int dayEXP = 0;
    public int daysPlayed = 0;
    public int day = 0;
    public int week = 0;
    public int season = 0;
    public int year = 0;
    public Vector2 playerPos;
    public string mapData = string.Empty;
    public string mapDataObjectString = string.Empty;
    public string indoorMapDataObjectString = string.Empty;
    /// <summary>
    /// Five tool levels, the same count as txtToolName.
    /// </summary>
    public int[] toolLevel = new int[5];
    public int[] inventory;
    public int[] itemStand;
    public bool[] isMyItemInItemStand;
    public int[] itemStandValue;
    /// <summary>
    /// chestRewardID and chestRewardQ share the 2500 length, one id and one quantity per index.
    /// </summary>
    public int[] chestRewardID = new int[2500];
    public int[] chestRewardQ = new int[2500];
    /// <summary>
    /// hobbyEXPPackage matches the 10 entries of hobbyEXP, and townsfolkHeartExpPackage the 20 of
    /// townsfolkHeartEXP.
    /// </summary>
    public HeartExpPackage[] hobbyEXPPackage = new HeartExpPackage[10];
    public HeartExpPackage[] townsfolkHeartExpPackage = new HeartExpPackage[20];
    /// <summary>
    /// Starts as an empty list rather than null, so it can be counted or added to before any save
    /// data is copied in.
    /// </summary>
    public List<Mail> mailList = new List<Mail>();
    /// <summary>
    /// All 200 entries start false.
    /// </summary>
    public bool[] museumDonatedItem = new bool[200];
    /// <summary>
    /// Four wish slots, matching bTownWishes, txtTownWishesName and txtTownWishesCost.
    /// </summary>
    public int[] townWish = new int[4];

    //------- MAP OBJECTS ----------//

    public GameObject[] mapDataObj = new GameObject[2500];
    public GameObject[] indoorMapDataObj = new GameObject[13500];
    public GameObject[] IndoorParentObj = new GameObject[40];
    public GameObject[] townsfolkHouseObj = new GameObject[40];
    public GameObject[] spawnedTownsfolkObj = new GameObject[20];
    /// <summary>
    /// spawnedFishObj and spawnedBugObj share the 2500 length of mapDataObj.
    /// </summary>
    public GameObject[] spawnedFishObj = new GameObject[2500];
    public GameObject[] spawnedBugObj = new GameObject[2500];
    /// <summary>
    /// Six entries, the same count as the slots 0 to 5 that GetGeneralShopItemPos places.
    /// </summary>
    public GameObject[] generalShopObj = new GameObject[6];
    public GameObject[] doorObj = new GameObject[4];
    public GameObject mailboxObj;
    public GameObject lumberMillIndoorObj;
    public GameObject smelterIndoorObj;
    public GameObject hangOutObj;
    public GameObject curChestObj;
    public GameObject potentialCatch;
    public GameObject tempObjectToPlace;
    public GameObject pickedUpObj;
    public GameObject objectToDestroy;
    public GameObject lastSelectedGameObject;
    public Transform lastObjTransform;

    //------- STATE ----------//

    public Dialogue dialogue;
    /// <summary>
    /// Every bool in this block and the ones below starts false and every counter at 0, except
    /// where an initializer says otherwise: -1 for showingEXPstat and showingAddItemID, 99 for
    /// loweringType and elevatingType, 100 for maxDayEXP.
    /// </summary>
    public bool isIndoor = false;
    public bool inMyHouse = false;
    public bool interacting = false;
    public bool menuOpen = false;
    public bool doneFading = false;
    public bool refreshingDew = false;
    public int maxDayEXP = 100;
    public int timeOfDay = 0;
    public int startingChestCounter = 0;
    public int curAudioCounter = 0;
    public int releasedButtonCounter = 0;
    public int textCounter = 0;
    // Step counter used by GetHobbyLevel.
    public int counter = 0;
    /// <summary>
    /// Starts at -1, a value no array index can take, unlike 0, which is a valid index.
    /// </summary>
    public int showingEXPstat = -1;
    public int[] expSlotStatus = new int[6];

    // Talking
    public bool talking = false;
    public bool talkPhasing = false;
    public bool talkingToSelf = false;
    public bool showingDialogue = false;
    public bool canContinueWithConversation = false;
    public bool hangingOut = false;
    public bool hangoutTalking = false;
    public bool complimenting = false;
    public bool willowBedCutscene = false;
    public bool dudleyCutsceneStarted = false;
    public int curTalkingNPC = 0;
    public string curDialogueText = string.Empty;
    public string curTownsfolkName = string.Empty;
    public string curTownsfolkHangingOut = string.Empty;
    public string lastTownsfolkInteractedWith = string.Empty;
    /// <summary>
    /// StopCoroutine can stop a coroutine when handed the IEnumerator it was started from, which a
    /// field like this one keeps.
    /// </summary>
    public IEnumerator ShowDialogueCoroutine;
    public IEnumerator blinkCoroutine;

    // Questions, unlocks and the keyboard
    public bool question = false;
    public bool answeringMiniQuestion = false;
    public bool sayingYesToMiniQuestion = false;
    public int miniQuestionType = 0;
    public int potentialDonationID = 0;
    public bool canAcceptUnlock = false;
    public string keyboardString = string.Empty;
    public string keyboardTag = string.Empty;
    public IEnumerator ErrorMessageCoroutine;

    // Menus
    public int lastSelectedAction = 0;
    public int lastTopInventoryButtonSelected = 0;
    public int curInventoryPage = 0;
    public int curCalendarChildObj = 0;
    public Vector2 solemnMapTarget;

    // Pickups, chests and item stands
    public int showingAddItemID = -1;
    public int addItemRunningTotal = 0;
    public PackageItem[] addItemArray = new PackageItem[6];
    public IEnumerator disableAddItemCoroutine;
    /// <summary>
    /// Index into the spawnItem pool; SpawnItemSprite keeps it in 0 to 4.
    /// </summary>
    public int curSpawnItem = 0;
    public bool openingChest = false;
    public bool destroyingChest = false;
    public int curChestIndex = 0;
    public string chestRewardName = string.Empty;
    public int curItemStand = 0;
    public bool placingItemStand = false;

    // Movement, elevation and sitting
    public int elevation = 0;
    public bool[] adjacentStairs = new bool[4];
    public Sprite[] adjacentElevationSprite = new Sprite[4];
    public bool goingThroughStairs = false;
    public bool sitting = false;
    public bool playingChickens = false;
    public Vector3 lastCheckedPos;
    public Vector3 lastOutsidePos;
    public Vector3 lastPositionBeforeSitting;

    // Tools
    public bool fishing = false;
    public bool canReelIn = false;
    public bool canCatchFish = false;

    // Edit mode and building
    public bool inEditMode = false;
    public bool building = false;
    public int curAction = 0;
    public int curBuildPage = 0;
    public int curBuildOption = 0;
    public int[] curCost = new int[6];
    public bool canAffordToBuild = false;
    public bool canPlaceTile = false;
    public bool comingFromBottom = false;
    public bool hoveringOverObj = false;
    public bool nonEmptySpaceHit = false;
    public bool overEdge = false;
    public bool overStairsOrFlooring = false;
    public bool justPlacedPickedUpObject = false;
    public bool loweringTile = false;
    public bool removingFence = false;
    public bool removingFloor = false;
    public bool placedWaterTile = false;
    // 99 means no edit type is locked in yet (see SameLoweringType).
    public int loweringType = 99;
    /// <summary>
    /// Starts at the same 99 as loweringType.
    /// </summary>
    public int elevatingType = 99;
    public Vector3 lastEditedPosition;
    public Vector2 objCheckRay;
    /// <summary>
    /// Until assigned it holds the default RaycastHit2D, whose collider is null and which converts
    /// to false.
    /// </summary>
    public RaycastHit2D objCheckRayHit;
    /// <summary>
    /// The three pickedUp fields start at 0.
    /// </summary>
    public int pickedUpBloomLevel = 0;
    public int pickedUpChestRewardID = 0;
    public int pickedUpChestRewardQ = 0;

    /// <summary>
    /// Looks an item id up in a fixed switch; every id with no text of its own, and any id below 0
    /// or above 119, leaves ret as string.Empty because the default branch does nothing.
    /// </summary>
    string GetItemDesc(int id) {
        string ret = string.Empty;

        //0-19 ground
        //20-29 plants/trees
        //30-39 buildings
        //40-49 rocks
        //50-59 house pieces
        //60-69 fruits
        //70-79 vegetables
        //80-89 fish
        //90-99 bugs
        //100-109 weeds
        switch (id) {
            case (0):
                ret = "An essential building block of any town.\n\nGrassy Earth can be used to elevate land or fill in water holes.";
                break;
            case (1):
                ret = "Used to make dirt roads in your town.";
                break;
            case (2):
                ret = "Veggies can grow on Tilled Soil. Make sure to not have anything one space above or below your crops, or else they won't grow!";
                break;
            case (3):
                ret = "Stone Path";
                break;
            case (4):
                ret = "Stone";
                break;
            case (5):
                ret = "Metal Bar";
                break;
            case (6):
                ret = string.Empty;
                break;
            case (7):
                ret = string.Empty;
                break;
            case (8):
                ret = string.Empty;
                break;
            case (9):
                ret = string.Empty;
                break;
            case (10):
                ret = string.Empty;
                break;
            case (11):
                ret = string.Empty;
                break;
            case (12):
                ret = string.Empty;
                break;
            case (13):
                ret = string.Empty;
                break;
            case (14):
                ret = string.Empty;
                break;
            case (15):
                ret = string.Empty;
                break;
            case (16):
                ret = string.Empty;
                break;
            case (17):
                ret = string.Empty;
                break;
            case (18):
                ret = string.Empty;
                break;
            case (19):
                ret = string.Empty;
                break;

            // Ids 20 to 22 each tell where the item is turned into planks; the rest of this group
            // returns no text.
            case (20):
                ret = "A basic building material that can be turned into Wood Planks at the Lumber Mill.";
                break;
            case (21):
                ret = "An uncommon building material that can be turned into Magic Planks at the Lumber Mill.";
                break;
            case (22):
                ret = "A rare building material that can be turned into Golden Planks at the Lumber Mill.";
                break;
            case (23):
                ret = string.Empty;
                break;
            case (24):
                ret = string.Empty;
                break;
            case (25):
                ret = string.Empty;
                break;
            case (26):
                ret = string.Empty;
                break;
            case (27):
                ret = string.Empty;
                break;
            case (28):
                ret = string.Empty;
                break;
            case (29):
                ret = string.Empty;
                break;


            case (30):
                ret = "Used for constructing houses and other buildings.";
                break;
            case (31):
                ret = "Used for constructing houses and other buildings.";
                break;
            case (32):
                ret = "Used for constructing houses and other buildings.";
                break;
            case (33):
                ret = string.Empty;
                break;
            case (34):
                ret = string.Empty;
                break;
            case (35):
                ret = string.Empty;
                break;
            case (36):
                ret = string.Empty;
                break;
            case (37):
                ret = string.Empty;
                break;
            case (38):
                ret = string.Empty;
                break;
            case (39):
                ret = string.Empty;
                break;

            // Ids 40 to 43 each tell where the item is turned into bricks or bars.
            case (40):
                ret = "A basic building material that can be turned into Stone Bricks at the Smelting Pot.";
                break;
            case (41):
                ret = "A basic building material that can be turned into Iron Bars at the Smelting Pot.";
                break;
            case (42):
                ret = "A basic building material that can be turned into Malachite Bars at the Smelting Pot.";
                break;
            case (43):
                ret = "A basic building material that can be turned into Golden Bars at the Smelting Pot.";
                break;
            case (44):
                ret = string.Empty;
                break;
            case (45):
                ret = string.Empty;
                break;
            case (46):
                ret = string.Empty;
                break;
            case (47):
                ret = string.Empty;
                break;
            case (48):
                ret = string.Empty;
                break;
            case (49):
                ret = string.Empty;
                break;

            case (50):
                ret = "Used for constructing houses and other buildings.";
                break;
            case (51):
                ret = "Used for constructing houses and other buildings.";
                break;
            case (52):
                ret = "Used for constructing houses and other buildings.";
                break;
            case (53):
                ret = "Used for constructing houses and other buildings.";
                break;
            case (54):
                ret = string.Empty;
                break;
            case (55):
                ret = string.Empty;
                break;
            case (56):
                ret = string.Empty;
                break;
            case (57):
                ret = string.Empty;
                break;
            case (58):
                ret = string.Empty;
                break;
            case (59):
                ret = string.Empty;
                break;

            case (60):
                ret = "A juicy and delicious fruit that is common in Solemn.";
                break;
            case (61):
                ret = "A small and sweet fruit. It can fill you up very easily!";
                break;
            case (62):
                ret = "A large fruit that is both sweet and bitter.";
                break;
            case (63):
                ret = "Goldenbell";
                break;
            case (64):
                ret = "Dewberry";
                break;
            case (65):
                ret = "Goop Melon";
                break;
            case (66):
                ret = string.Empty;
                break;
            case (67):
                ret = string.Empty;
                break;
            case (68):
                ret = string.Empty;
                break;
            case (69):
                ret = string.Empty;
                break;


            case (70):
                ret = "A farmer's first choice for a simple and delicious vegetable.";
                break;
            case (71):
                ret = "Crunchy and fresh, this veggie can be used in a variety of dishes.";
                break;
            case (72):
                ret = "Potato";
                break;
            case (73):
                ret = "Corn";
                break;
            case (74):
                ret = string.Empty;
                break;
            case (75):
                ret = string.Empty;
                break;
            case (76):
                ret = string.Empty;
                break;
            case (77):
                ret = string.Empty;
                break;
            case (78):
                ret = string.Empty;
                break;
            case (79):
                ret = string.Empty;
                break;


            case (80):
                ret = "A common fish that swims in large numbers, especially in Spring.";
                break;
            case (81):
                ret = "An uncommon fish that can be found in rivers and ponds in the Spring.";
                break;
            case (82):
                ret = string.Empty;
                break;
            case (83):
                ret = string.Empty;
                break;
            case (84):
                ret = string.Empty;
                break;
            case (85):
                ret = string.Empty;
                break;
            case (86):
                ret = string.Empty;
                break;
            case (87):
                ret = string.Empty;
                break;
            case (88):
                ret = string.Empty;
                break;
            case (89):
                ret = string.Empty;
                break;


            case (90):
                ret = "This bug is said to bring good fortune to those who catch it.";
                break;
            case (91):
                ret = "A heavy beetle that can curl itself into a ball, making it nearly indestructible.";
                break;
            case (92):
                ret = "A vicious and highly aggressive bug. Watch out for its sting!";
                break;
            case (93):
                ret = "Dragonfly";
                break;
            case (94):
                ret = string.Empty;
                break;
            case (95):
                ret = string.Empty;
                break;
            case (96):
                ret = string.Empty;
                break;
            case (97):
                ret = string.Empty;
                break;
            case (98):
                ret = string.Empty;
                break;
            case (99):
                ret = string.Empty;
                break;

            // Ids 100 and 101 are also the only ones GetItemValue prices above its default of 10.
            case (100):
                ret = "A pesky plant that keeps popping up all over town! Luckily they sell for a decent price at the Marketplace. Gobbys love eating them!";
                break;
            case (101):
                ret = "A rare material that drops from the sky. These can be sold for a high price at the Marketplace!";
                break;
            case (102):
                ret = "Chicken Egg";
                break;
            case (103):
                ret = "Golden Egg";
                break;
            case (104):
                ret = "Milk";
                break;
            case (105):
                ret = string.Empty;
                break;
            case (106):
                ret = string.Empty;
                break;
            case (107):
                ret = string.Empty;
                break;
            case (108):
                ret = string.Empty;
                break;
            case (109):
                ret = string.Empty;
                break;

            case (110):
                ret = "Meteorite";
                break;
            case (111):
                ret = "Weeds";
                break;
            case (112):
                ret = string.Empty;
                break;
            case (113):
                ret = string.Empty;
                break;
            case (114):
                ret = string.Empty;
                break;
            case (115):
                ret = string.Empty;
                break;
            case (116):
                ret = string.Empty;
                break;
            case (117):
                ret = string.Empty;
                break;
            case (118):
                ret = string.Empty;
                break;
            case (119):
                ret = string.Empty;
                break;
            default: break;

        }
        return ret;
    }

    /// <summary>
    /// Every item is worth 10 except id 100 (50) and id 101 (200); an unknown or negative id also
    /// gets 10 rather than an error.
    /// </summary>
    int GetItemValue(int id) {
        int ret = 10;
        switch (id) {
           
            case (100):
                ret = 50;
                break;
            case (101):
                ret = 200;
                break;
            default: break;
           
        }
        return ret;
    }

    /// <summary>
    /// Shows a pickup sprite from a pool of five reusable objects: the current slot is moved to
    /// pos, switched on, its animation restarted and its sprite swapped, then curSpawnItem
    /// advances.
    /// </summary>
    void SpawnItemSprite(int id, Vector3 pos) {
        spawnItem[curSpawnItem].transform.position = pos;
        spawnItem[curSpawnItem].SetActive(true);
        spawnItemSprite[curSpawnItem].GetComponent<Animation>().Play();
        // Id 9999 selects dewdropSprite; any other id indexes itemSprite directly, so it must be
        // within itemSprite's length.
        if (id == 9999) {
            spawnItemSprite[curSpawnItem].sprite = dewdropSprite;
        } else {
            spawnItemSprite[curSpawnItem].sprite = itemSprite[id];
        }

        // Spawns one to five use slots 0 to 4; the sixth in a row wraps back to slot 0 and moves
        // that object even if its animation is still playing.
        curSpawnItem++;
        if (curSpawnItem >= 5) {
            curSpawnItem = 0;
        }
    }

    /// <summary>
    /// Shows the pool sprite at package.pos first, then passes package.id and package.q to AddItem.
    /// </summary>
    void SpawnItem(PackageItem package) {
        SpawnItemSprite(package.id, package.pos);
        AddItem(package.id, package.q);
    }

    /// <summary>
    /// A landed pickup the player touched: one of its item goes into the inventory and the pickup
    /// is removed.
    /// </summary>
    void PackagePickup(PackagePickup package) {
        // Always adds a quantity of 1.
        AddItem(package.id, 1);
        // Destroy takes effect at the end of the frame, so package.g stays usable for the rest of
        // this frame.
        Destroy(package.g);
    }

    /// <summary>
    /// Returns the spot for one of six shop slots: slots 0 to 2 form a row at y 0.5 and slots 3 to
    /// 5 a row at y 0.3, each at x 135.1, 135.3 and 135.5; any other slot returns (0, 0, 0).
    /// </summary>
    Vector3 GetGeneralShopItemPos(int slot) {
        Vector3 ret = new Vector3(0, 0, 0);
        switch (slot) {
            case (0):
                // z is y × 0.001 (0.5 gives 0.0005, 0.3 gives 0.0003), the same depth rule
                // MoveSpawnedItem applies.
                ret = new Vector3(135.1f, 0.5f, 0.0005f);
                break;
            case (1):
                ret = new Vector3(135.3f, 0.5f, 0.0005f);
                break;
            case (2):
                ret = new Vector3(135.5f, 0.5f, 0.0005f);
                break;
            case (3):
                ret = new Vector3(135.1f, 0.3f, 0.0003f);
                break;
            case (4):
                ret = new Vector3(135.3f, 0.3f, 0.0003f);
                break;
            case (5):
                ret = new Vector3(135.5f, 0.3f, 0.0003f);
                break;
        }
        return ret;
    }

    /// <summary>
    /// A coroutine, so it runs only through StartCoroutine; it slides g to targetPos and enables
    /// g's collider only once g has arrived.
    /// </summary>
    public IEnumerator MoveSpawnedItem(GameObject g, Vector2 targetPos) {
        Transform itemTransform = g.transform;
        // Depth follows y: a target at y 2 gets z 0.002, so a higher target always sits at a
        // larger z.
        Vector3 realTarget = new Vector3(targetPos.x, targetPos.y, targetPos.y * 0.001f);
        // MoveTowards lands exactly on realTarget once the remaining distance is no more than the
        // step, so the loop ends; Vector3 != compares with a small tolerance.
        while (itemTransform.position != realTarget) {
            // Each resume moves at most Time.deltaTime units, about one unit per second when the
            // coroutine resumes once per frame.
            itemTransform.position = Vector3.MoveTowards(itemTransform.position,
                    realTarget, (Time.deltaTime * 1f));
            // WaitForSeconds uses scaled time, so each wait lasts at least 0.01 s, usually one
            // frame at normal frame rates, and the move stalls while Time.timeScale is 0.
            yield return new WaitForSeconds(0.01f);
        }
        // SendMessage calls EnableCollider on every script attached to g; with the default options
        // Unity logs an error if none of them has that method.
        g.SendMessage("EnableCollider");
    }

    /// <summary>
    /// Maps hobby ids 0 to 9 to names, matching the 10 entries of hobbyEXP and bHobby; any other id
    /// returns string.Empty.
    /// </summary>
    string GetHobbyName(int id) {
        string hobbyName = string.Empty;
        switch (id) {
            case (0):
                hobbyName = "Gathering";
                break;
            case (1):
                hobbyName = "Mining";
                break;
            case (2):
                hobbyName = "Woodcutting";
                break;
            case (3):
                hobbyName = "Bug Catching";
                break;
            case (4):
                hobbyName = "Fishing";
                break;
            case (5):
                hobbyName = "Farming";
                break;
            case (6):
                hobbyName = "Cooking";
                break;
            case (7):
                hobbyName = "Crafting";
                break;
            case (8):
                hobbyName = "Merchanting";
                break;
            case (9):
                hobbyName = "Tarott Master";
                break;
        }

        return hobbyName;
    }

    /// <summary>
    /// Converts total experience to a level starting at 1: each level costs a cap that starts at 15
    /// and grows by 10%, truncated to int whenever it is compared or subtracted.
    /// </summary>
    int GetSkillLevel(int exp) {
        float lvUpCap = 15.0f;
        int curLv = 1;
        int leftoverExp = exp;
        // leftoverExp is only reduced when the result stays 0 or more, so the loop ends through
        // the return inside it; a negative exp skips the loop and falls through to return 1.
        while (leftoverExp >= 0) {
            // Logs one console line for every level checked, so a large exp writes many lines.
            print("level: " + curLv + " current cap: " + (int)lvUpCap);
            // Example: exp 31 pays 15 (level 2, 16 left), then (int)16.5 = 16 (level 3, 0 left); 0
            // cannot pay (int)18.15 = 18, so the result is 3. Exp 14 returns 1.
            if (leftoverExp - (int)(lvUpCap) >= 0) {
                leftoverExp = leftoverExp - (int)(lvUpCap);
                curLv++;
                // Compounds in float, 15, 16.5, 18.15, 19.965 and so on, so each level costs about
                // 10% more than the one before.
                lvUpCap = lvUpCap * 1.1f;
            } else {
                return curLv;
            }
        }

        return curLv;
    }
}
