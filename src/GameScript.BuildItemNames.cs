/*
 * Turns a numeric build-item id into its display name for the partial GameScript class through a
 * single switch in a private method. Ids come in separate blocks, with unused numbers between the
 * blocks, and any id with no case returns an empty string. Because the method is private, only
 * other parts of GameScript can call it.
 */
using UnityEngine;

public partial class GameScript : MonoBehaviour
{
    private string GetBuildItemName(int id)
    {
        // Starting from string.Empty satisfies C# definite assignment and makes the empty string
        // the result for any id with no case below, such as 3, 19, 74, 375 or any negative number.
        string ret = string.Empty;

        // The switch has no default branch, so unmatched ids leave ret unchanged. Callers must
        // treat an empty result as an unknown id, since no exception is thrown.
        switch(id)
        {
            // Block 0–2 holds the three ground surfaces, and ids 3 through 19 have no case.
            case 0:
                ret = "Dirt Road";
                break;
            case 1:
                ret = "Tilled Soil";
                break;
            case 2:
                ret = "Cobblestone Road";
                break;
            // Trees take 20–22. The block starts on a multiple of twenty, like most blocks in this
            // switch.
            case 20:
                ret = "Slimeapple Tree";
                break;
            case 21:
                ret = "Plumberry Tree";
                break;
            case 22:
                ret = "Melon Tree";
                break;
            // Crops take 40–43, leaving 44 through 59 unnamed.
            case 40:
                ret = "Carrot";
                break;
            case 41:
                ret = "Cabbage";
                break;
            case 42:
                ret = "Potato";
                break;
            case 43:
                ret = "Corn";
                break;
            // Houses run without a gap from 60 to 73, and 60 is the player's own house. Ids 74
            // through 79 return empty.
            case 60:
                ret = "My House";
                break;
            case 61:
                ret = "Willow's House";
                break;
            case 62:
                ret = "Dalton's House";
                break;
            case 63:
                ret = "Dudley's House";
                break;
            case 64:
                ret = "Laura's House";
                break;
            case 65:
                ret = "Ash's House";
                break;
            case 66:
                ret = "Bubsy's House";
                break;
            case 67:
                ret = "Lilith's House";
                break;
            case 68:
                ret = "Zana's House";
                break;
            case 69:
                ret = "Derric's House";
                break;
            case 70:
                ret = "Toby's House";
                break;
            case 71:
                ret = "Alice's House";
                break;
            case 72:
                ret = "Nathan's House";
                break;
            case 73:
                ret = "Maximilian's House";
                break;
            // Town buildings fill 80–93 with no gaps.
            case 80:
                ret = "Tavern";
                break;
            case 81:
                ret = "Museum";
                break;
            case 82:
                ret = "Lumber Mill";
                break;
            case 83:
                ret = "Mayor's Office";
                break;
            case 84:
                ret = "Marketplace";
                break;
            case 85:
                ret = "General Shop";
                break;
            case 86:
                ret = "Furniture Store";
                break;
            case 87:
                ret = "Smelter";
                break;
            case 88:
                ret = "Air Balloon";
                break;
            case 89:
                ret = "Potion Brewery";
                break;
            case 90:
                ret = "Gym";
                break;
            case 91:
                ret = "King's Outpost";
                break;
            case 92:
                ret = "Exotic Wares";
                break;
            case 93:
                ret = "Town Square";
                break;
            // Fences take 100–102 and other yard fixtures take 105–107. Ids 103 and 104 fall
            // through to the empty string.
            case 100:
                ret = "Wood Fence";
                break;
            case 101:
                ret = "Picket Fence";
                break;
            case 102:
                ret = "Stone Fence";
                break;
            case 105:
                ret = "Mailbox";
                break;
            case 106:
                ret = "Well";
                break;
            case 107:
                ret = "Bulletin";
                break;
            // Block 120–122 has three entries, and 123 through 159 have no case.
            case 120:
                ret = "Blue Sky";
                break;
            case 121:
                ret = "Red Horizon";
                break;
            case 122:
                ret = "Green Forest";
                break;
            // Block 160–162 has three entries, and nothing from 163 to 199 is named.
            case 160:
                ret = "Plain Wood";
                break;
            case 161:
                ret = "Blue Carpet";
                break;
            case 162:
                ret = "Green Carpet";
                break;
            // Furniture starts at 200, and each kind opens on a multiple of twenty. Beds take
            // 200–205, tables 220–221, chairs 240–241, lamps 260–261, and other pieces 280–282.
            case 200:
                ret = "Plain Bed";
                break;
            case 201:
                ret = "Magenta Stripe Bed";
                break;
            case 202:
                ret = "Turtle Green Bed";
                break;
            case 203:
                ret = "Edgy Bed";
                break;
            case 204:
                ret = "Sophisticated Bed";
                break;
            case 205:
                ret = "Gray Sky Bed";
                break;
            case 220:
                ret = "Wooden Table";
                break;
            case 221:
                ret = "Tea Table";
                break;
            case 240:
                ret = "Blue Chair";
                break;
            case 241:
                ret = "Green Chair";
                break;
            case 260:
                ret = "Plain Lamp";
                break;
            case 261:
                ret = "Foldy Lamp";
                break;
            case 280:
                ret = "Bookshelf";
                break;
            case 281:
                ret = "Night Stand";
                break;
            case 282:
                ret = "Fish Tank";
                break;
            // Ids 283 through 319 are unnamed. This block of three takes 320–322, and the next
            // block of three takes 340–342.
            case 320:
                ret = "Mermaid Lily";
                break;
            case 321:
                ret = "Fire Cactus";
                break;
            case 322:
                ret = "Goblin Sword";
                break;
            case 340:
                ret = "Calm Ocean";
                break;
            case 341:
                ret = "Solemn Flag";
                break;
            case 342:
                ret = "Dirboros Flag";
                break;
            // Tools run from 360 to 374 as five kinds of three tiers each, so id equals 360 plus
            // three times the kind plus the tier minus one. For example, 367 gives an offset of 7,
            // which is kind 7/3 = 2 (axe, counting glove as 0) with remainder 1, so tier 2 and
            // "Axe 2".
            case 360:
                ret = "Glove 1";
                break;
            case 361:
                ret = "Glove 2";
                break;
            case 362:
                ret = "Glove 3";
                break;
            case 363:
                ret = "Pickaxe 1";
                break;
            case 364:
                ret = "Pickaxe 2";
                break;
            case 365:
                ret = "Pickaxe 3";
                break;
            case 366:
                ret = "Axe 1";
                break;
            case 367:
                ret = "Axe 2";
                break;
            case 368:
                ret = "Axe 3";
                break;
            case 369:
                ret = "Bug Net 1";
                break;
            case 370:
                ret = "Bug Net 2";
                break;
            case 371:
                ret = "Bug Net 3";
                break;
            case 372:
                ret = "Fishing Pole 1";
                break;
            case 373:
                ret = "Fishing Pole 2";
                break;
            case 374:
                ret = "Fishing Pole 3";
                break;
        }

        // Returns either the matched name or the empty string set before the switch.
        return ret;
    }
}
