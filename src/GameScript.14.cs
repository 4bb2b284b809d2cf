using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public partial class GameScript : MonoBehaviour {

    public static bool debugMode = false;

    public static int[] townsfolkHeartEXP = new int[20];
    public static int[] townsfolkHeartEXPTemp = new int[20];
    /// <summary>
    /// One entry per hobby, matching the ten names GetHobbyName returns for 0 to 9.
    /// </summary>
    public static int[] hobbyEXP = new int[10];
    public static int[] hobbyEXPTemp = new int[10];
    public static int[] cutsceneLevel = new int[20];
    public static int[] bloomLevel = new int[2500];
    public static int[] townsfolkLevel = new int[20];
    public static int[] discoverLevel = new int[400];
    public static bool[] hasAdjacent = new bool[4];
    public static int steps = 0;
    public static int[] townsfolkTomorrowLevel = new int[20];
    public static GameObject[] adjacentObj = new GameObject[4];
    public static int[] adjacentElevation = new int[4];
    public static int[] townWishLevel = new int[200];

    /// <summary>
    /// Returns the shop description for an item id. Ids the switch does not cover, including
    /// negative ones, fall through to an empty string, the same as the unused slots in each block
    /// of ten.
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
    /// Every item sells for 10 unless it has its own case below, so a new item needs no entry here
    /// to be sellable.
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
    /// Reuses a ring of five pop-up slots, so a sixth pop-up within the same window takes over the
    /// first slot and moves it to the new position.
    /// </summary>
    void SpawnItemSprite(int id, Vector3 pos) {
        spawnItem[curSpawnItem].transform.position = pos;
        spawnItem[curSpawnItem].SetActive(true);
        // The animation is restarted on every call, so a reused slot replays from the start rather
        // than continuing.
        spawnItemSprite[curSpawnItem].GetComponent<Animation>().Play();
        // 9999 is handled outside itemSprite, so it never indexes that array. Any other id must be
        // a valid index into itemSprite.
        if (id == 9999) {
            spawnItemSprite[curSpawnItem].sprite = dewdropSprite;
        } else {
            spawnItemSprite[curSpawnItem].sprite = itemSprite[id];
        }

        curSpawnItem++;
        // Wraps the index back to slot 0 after slot 4, which keeps it inside the five slots.
        if (curSpawnItem >= 5) {
            curSpawnItem = 0;
        }
    }

    /// <summary>
    /// Shows the pop-up first and then adds the quantity to the inventory, both for the same id.
    /// </summary>
    void SpawnItem(PackageItem package) {
        SpawnItemSprite(package.id, package.pos);
        AddItem(package.id, package.q);
    }

    /// <summary>
    /// Slots 0 to 5 form two rows of three, with x stepping by 0.2. Each z is y times 0.001, the
    /// same depth rule MoveSpawnedItem uses. Any other slot number returns the origin.
    /// </summary>
    Vector3 GetGeneralShopItemPos(int a) {
        Vector3 ret = new Vector3(0, 0, 0);
        switch (a) {
            case (0):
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

    IEnumerator MoveSpawnedItem(GameObject g, Vector2 targetPos) {
        Transform itemTransform = g.transform;
        // Depth follows height: y 0.5 gives z 0.0005, so items lower on screen sort in front of
        // higher ones.
        Vector3 realTarget = new Vector3(targetPos.x, targetPos.y, targetPos.y * 0.001f);
        // The exact comparison still ends the loop, because MoveTowards lands on the target once
        // the remaining distance is within one step.
        while (itemTransform.position != realTarget) {
            // Moves about one unit per second, because the step is scaled by the frame time.
            itemTransform.position = Vector3.MoveTowards(itemTransform.position,
                    realTarget, (Time.deltaTime * 1f));
            yield return new WaitForSeconds(0.01f);
        }
        // The collider is enabled only after the item has arrived, so it cannot be picked up while
        // moving. SendMessage needs a receiver named EnableCollider on this object.
        g.SendMessage("EnableCollider");
    }

    /// <summary>
    /// Returns an empty string for any number outside 0 to 9.
    /// </summary>
    string GetHobbyName(int a) {
        string tmp = string.Empty;
        switch (a) {
            case (0):
                tmp = "Gathering";
                break;
            case (1):
                tmp = "Mining";
                break;
            case (2):
                tmp = "Woodcutting";
                break;
            case (3):
                tmp = "Bug Catching";
                break;
            case (4):
                tmp = "Fishing";
                break;
            case (5):
                tmp = "Farming";
                break;
            case (6):
                tmp = "Cooking";
                break;
            case (7):
                tmp = "Crafting";
                break;
            case (8):
                tmp = "Merchanting";
                break;
            case (9):
                tmp = "Tarott Master";
                break;
        }

        return tmp;
    }

    /// <summary>
    /// Level starts at 1. Each level costs the current cap, cut to an int, and the cap then grows
    /// by 10 percent. Example: 15 exp gives level 2 (cap 15), and 31 exp gives level 3 (15 + 16).
    /// Negative exp skips the loop and returns 1.
    /// </summary>
    int GetSkillLevel(int exp) {
        float lvUpCap = 15.0f;
        int curLv = 1;
        int l = exp;
        while (l >= 0) {
            // Logs once for every level passed, so large exp values write many lines.
            print("level: " + curLv + " current cap: " + (int)lvUpCap);
            // Leftover exp equal to the cap still counts as a level up, because the test is
            // greater than or equal.
            if (l - (int)(lvUpCap) >= 0) {
                l = l - (int)(lvUpCap);
                curLv++;
                // The cap keeps its fractional part between levels. Only the subtraction truncates
                // it, so 16.5 costs 16 and 18.15 costs 18.
                lvUpCap = lvUpCap * 1.1f;
            } else {
                return curLv;
            }
        }

        return curLv;
    }
}
