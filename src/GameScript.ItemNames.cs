/*
 * Turns integer ids into display strings through private lookup methods. These methods keep no
 * state and share no fields, so they can be called in any order and have no side effects. Each one
 * starts from string.Empty and replaces it only when a case holds a literal, so an unknown id, a
 * negative id and a reserved slot all give the same empty result, never null. The tables use
 * separate id spaces: the build-unlock table spans 0–379 in blocks of twenty, the indoor-object
 * table spans only 100–114, and the item-name and museum tables share 0–119. The same number can
 * name unrelated things in different tables.
 */
using System.Xml.Serialization;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using TMPro;

public partial class GameScript : MonoBehaviour
{
    //get the name of the item that you get when you unlock the thing
    private string GetBuildItemUnlockDesc(int id)
    {
        // Starting value and fallback. The switch has no default case, so any id outside 0–379
        // leaves this unchanged and the method returns an empty string rather than throwing.
        // Callers that need to tell an unknown id from a real name can only test for empty.
        string itemname = string.Empty;
        // Cases run without gaps from 0 to 379 in nineteen blocks of twenty, and the block for an
        // id is id / 20 in integer division. For example, 205 / 20 = 10 picks the eleventh block,
        // 200–219, which starts at the Beds label. A new entry in a block only needs its reserved
        // string.Empty slot replaced, so the block layout stays intact.
        switch (id)
        {
            //Tiles
            case 0:
                // Only ids 0–2 in this block carry names. These ids do not match the item ids used
                // by GetItemName. There, "Tilled Soil" is id 2, while here it is id 1, so an id
                // must never be passed between the two tables without a mapping.
                itemname = "Dirt Road";
                break;
            case 1:
                itemname = "Tilled Soil";
                break;
            case 2:
                itemname = "Cobblestone Road";
                break;
            case 3:
                // Assigning string.Empty here gives exactly the same result as an id with no case
                // at all. A caller cannot tell a reserved slot in a category from a value outside
                // the table.
                itemname = string.Empty;
                break;
            case 4:
                itemname = string.Empty;
                break;
            case 5:
                itemname = string.Empty;
                break;
            case 6:
                itemname = string.Empty;
                break;
            case 7:
                itemname = string.Empty;
                break;
            case 8:
                itemname = string.Empty;
                break;
            case 9:
                itemname = string.Empty;
                break;
            case 10:
                itemname = string.Empty;
                break;
            case 11:
                itemname = string.Empty;
                break;
            case 12:
                itemname = string.Empty;
                break;
            case 13:
                itemname = string.Empty;
                break;
            case 14:
                itemname = string.Empty;
                break;
            case 15:
                itemname = string.Empty;
                break;
            case 16:
                itemname = string.Empty;
                break;
            case 17:
                itemname = string.Empty;
                break;
            case 18:
                itemname = string.Empty;
                break;
            case 19:
                itemname = string.Empty;
                break;

            //Trees
            case 20:
                // Ids 20–22 name trees whose fruit names appear in GetItemName at ids 60–62, forty
                // higher. For example, 21 here gives "Plumberry Tree" and 61 there gives
                // "Plumberry". The offset holds only for these three entries, because GetItemName
                // also names 63–65, which have no tree here.
                itemname = "Slimeapple Tree";
                break;
            case 21:
                itemname = "Plumberry Tree";
                break;
            case 22:
                itemname = "Melon Tree";
                break;
            case 23:
                itemname = string.Empty;
                break;
            case 24:
                itemname = string.Empty;
                break;
            case 25:
                itemname = string.Empty;
                break;
            case 26:
                itemname = string.Empty;
                break;
            case 27:
                itemname = string.Empty;
                break;
            case 28:
                itemname = string.Empty;
                break;
            case 29:
                itemname = string.Empty;
                break;
            case 30:
                itemname = string.Empty;
                break;
            case 31:
                itemname = string.Empty;
                break;
            case 32:
                itemname = string.Empty;
                break;
            case 33:
                itemname = string.Empty;
                break;
            case 34:
                itemname = string.Empty;
                break;
            case 35:
                itemname = string.Empty;
                break;
            case 36:
                itemname = string.Empty;
                break;
            case 37:
                itemname = string.Empty;
                break;
            case 38:
                itemname = string.Empty;
                break;
            case 39:
                itemname = string.Empty;
                break;

            //Veggies
            case 40:
                // Ids 40–43 hold the same four vegetable names that GetItemName returns for 70–73,
                // so the two tables differ by 30 in this range. For example, 43 gives "Corn" here
                // and 73 gives "Corn" there. Ids 44–59 return empty.
                itemname = "Carrot";
                break;
            case 41:
                itemname = "Cabbage";
                break;
            case 42:
                itemname = "Potato";
                break;
            case 43:
                itemname = "Corn";
                break;
            case 44:
                itemname = string.Empty;
                break;
            case 45:
                itemname = string.Empty;
                break;
            case 46:
                itemname = string.Empty;
                break;
            case 47:
                itemname = string.Empty;
                break;
            case 48:
                itemname = string.Empty;
                break;
            case 49:
                itemname = string.Empty;
                break;
            case 50:
                itemname = string.Empty;
                break;
            case 51:
                itemname = string.Empty;
                break;
            case 52:
                itemname = string.Empty;
                break;
            case 53:
                itemname = string.Empty;
                break;
            case 54:
                itemname = string.Empty;
                break;
            case 55:
                itemname = string.Empty;
                break;
            case 56:
                itemname = string.Empty;
                break;
            case 57:
                itemname = string.Empty;
                break;
            case 58:
                itemname = string.Empty;
                break;
            case 59:
                itemname = string.Empty;
                break;

            //Houses
            case 60:
                // Fourteen consecutive slots, 60 through 73, hold house names, and 74–79 are
                // reserved and return empty. A fifteenth house would go at 74, since 80 already
                // starts the Buildings block.
                itemname = "My House";
                break;
            case 61:
                itemname = "Willow's House";
                break;
            case 62:
                itemname = "Dalton's House";
                break;
            case 63:
                itemname = "Dudley's House";
                break;
            case 64:
                itemname = "Laura's House";
                break;
            case 65:
                itemname = "Ash's House";
                break;
            case 66:
                itemname = "Bubsy's House";
                break;
            case 67:
                itemname = "Lilith's House";
                break;
            case 68:
                itemname = "Zana's House";
                break;
            case 69:
                itemname = "Derric's House";
                break;
            case 70:
                itemname = "Toby's House";
                break;
            case 71:
                itemname = "Alice's House";
                break;
            case 72:
                itemname = "Nathan's House";
                break;
            case 73:
                itemname = "Maximilian's House";
                break;
            case 74:
                itemname = string.Empty;
                break;
            case 75:
                itemname = string.Empty;
                break;
            case 76:
                itemname = string.Empty;
                break;
            case 77:
                itemname = string.Empty;
                break;
            case 78:
                itemname = string.Empty;
                break;
            case 79:
                itemname = string.Empty;
                break;

            //Buildings
            case 80:
                // Fourteen building names fill 80–93, leaving 94–99 empty. For example, id 88
                // gives 88 / 20 = 4, which is the block starting at 80, and the case returns "Air
                // Balloon".
                itemname = "Tavern";
                break;
            case 81:
                itemname = "Museum";
                break;
            case 82:
                itemname = "Lumber Mill";
                break;
            case 83:
                itemname = "Mayor's Office";
                break;
            case 84:
                itemname = "Marketplace";
                break;
            case 85:
                itemname = "General Shop";
                break;
            case 86:
                itemname = "Furniture Store";
                break;
            case 87:
                itemname = "Smelter";
                break;
            case 88:
                itemname = "Air Balloon";
                break;
            case 89:
                itemname = "Potion Brewery";
                break;
            case 90:
                itemname = "Gym";
                break;
            case 91:
                itemname = "King's Outpost";
                break;
            case 92:
                itemname = "Exotic Wares";
                break;
            case 93:
                itemname = "Town Square";
                break;
            case 94:
                itemname = string.Empty;
                break;
            case 95:
                itemname = string.Empty;
                break;
            case 96:
                itemname = string.Empty;
                break;
            case 97:
                itemname = string.Empty;
                break;
            case 98:
                itemname = string.Empty;
                break;
            case 99:
                itemname = string.Empty;
                break;

            //Fences
            case 100:
                // Only three fence names exist, at 100–102. The other seventeen slots up to 119
                // return empty, the same as an unknown id.
                itemname = "Wood Fence";
                break;
            case 101:
                itemname = "Picket Fence";
                break;
            case 102:
                itemname = "Stone Fence";
                break;
            case 103:
                itemname = string.Empty;
                break;
            case 104:
                itemname = string.Empty;
                break;
            case 105:
                itemname = string.Empty;
                break;
            case 106:
                itemname = string.Empty;
                break;
            case 107:
                itemname = string.Empty;
                break;
            case 108:
                itemname = string.Empty;
                break;
            case 109:
                itemname = string.Empty;
                break;
            case 110:
                itemname = string.Empty;
                break;
            case 111:
                itemname = string.Empty;
                break;
            case 112:
                itemname = string.Empty;
                break;
            case 113:
                itemname = string.Empty;
                break;
            case 114:
                itemname = string.Empty;
                break;
            case 115:
                itemname = string.Empty;
                break;
            case 116:
                itemname = string.Empty;
                break;
            case 117:
                itemname = string.Empty;
                break;
            case 118:
                itemname = string.Empty;
                break;
            case 119:
                itemname = string.Empty;
                break;

            //Background Walls
            case 120:
                // Ids 120–122 are the only named background walls, and 123–139 return empty.
                itemname = "Blue Sky";
                break;
            case 121:
                itemname = "Red Horizon";
                break;
            case 122:
                itemname = "Green Forest";
                break;
            case 123:
                itemname = string.Empty;
                break;
            case 124:
                itemname = string.Empty;
                break;
            case 125:
                itemname = string.Empty;
                break;
            case 126:
                itemname = string.Empty;
                break;
            case 127:
                itemname = string.Empty;
                break;
            case 128:
                itemname = string.Empty;
                break;
            case 129:
                itemname = string.Empty;
                break;
            case 130:
                itemname = string.Empty;
                break;
            case 131:
                itemname = string.Empty;
                break;
            case 132:
                itemname = string.Empty;
                break;
            case 133:
                itemname = string.Empty;
                break;
            case 134:
                itemname = string.Empty;
                break;
            case 135:
                itemname = string.Empty;
                break;
            case 136:
                itemname = string.Empty;
                break;
            case 137:
                itemname = string.Empty;
                break;
            case 138:
                itemname = string.Empty;
                break;
            case 139:
                itemname = string.Empty;
                break;

            //Floors
            case 140:
                // Every id in this twenty-wide block, 140–159, returns an empty string. The floor
                // category therefore has no visible names from this method until a slot is filled.
                itemname = string.Empty;
                break;
            case 141:
                itemname = string.Empty;
                break;
            case 142:
                itemname = string.Empty;
                break;
            case 143:
                itemname = string.Empty;
                break;
            case 144:
                itemname = string.Empty;
                break;
            case 145:
                itemname = string.Empty;
                break;
            case 146:
                itemname = string.Empty;
                break;
            case 147:
                itemname = string.Empty;
                break;
            case 148:
                itemname = string.Empty;
                break;
            case 149:
                itemname = string.Empty;
                break;
            case 150:
                itemname = string.Empty;
                break;
            case 151:
                itemname = string.Empty;
                break;
            case 152:
                itemname = string.Empty;
                break;
            case 153:
                itemname = string.Empty;
                break;
            case 154:
                itemname = string.Empty;
                break;
            case 155:
                itemname = string.Empty;
                break;
            case 156:
                itemname = string.Empty;
                break;
            case 157:
                itemname = string.Empty;
                break;
            case 158:
                itemname = string.Empty;
                break;
            case 159:
                itemname = string.Empty;
                break;

            //Walls
            case 160:
                // Three wall names fill 160–162. They follow the same pattern as the other
                // furniture-style blocks: the first few slots are named and the rest are reserved
                // empties up to the next multiple of twenty.
                itemname = "Plain Wood";
                break;
            case 161:
                itemname = "Blue Carpet";
                break;
            case 162:
                itemname = "Green Carpet";
                break;
            case 163:
                itemname = string.Empty;
                break;
            case 164:
                itemname = string.Empty;
                break;
            case 165:
                itemname = string.Empty;
                break;
            case 166:
                itemname = string.Empty;
                break;
            case 167:
                itemname = string.Empty;
                break;
            case 168:
                itemname = string.Empty;
                break;
            case 169:
                itemname = string.Empty;
                break;
            case 170:
                itemname = string.Empty;
                break;
            case 171:
                itemname = string.Empty;
                break;
            case 172:
                itemname = string.Empty;
                break;
            case 173:
                itemname = string.Empty;
                break;
            case 174:
                itemname = string.Empty;
                break;
            case 175:
                itemname = string.Empty;
                break;
            case 176:
                itemname = string.Empty;
                break;
            case 177:
                itemname = string.Empty;
                break;
            case 178:
                itemname = string.Empty;
                break;
            case 179:
                itemname = string.Empty;
                break;

            // This block, 180–199, carries no category comment, and every case in it returns
            // empty. It still occupies a full twenty-id block, so the Beds block begins at 200,
            // keeping id / 20 = 10.
            case 180:
                itemname = string.Empty;
                break;
            case 181:
                itemname = string.Empty;
                break;
            case 182:
                itemname = string.Empty;
                break;
            case 183:
                itemname = string.Empty;
                break;
            case 184:
                itemname = string.Empty;
                break;
            case 185:
                itemname = string.Empty;
                break;
            case 186:
                itemname = string.Empty;
                break;
            case 187:
                itemname = string.Empty;
                break;
            case 188:
                itemname = string.Empty;
                break;
            case 189:
                itemname = string.Empty;
                break;
            case 190:
                itemname = string.Empty;
                break;
            case 191:
                itemname = string.Empty;
                break;
            case 192:
                itemname = string.Empty;
                break;
            case 193:
                itemname = string.Empty;
                break;
            case 194:
                itemname = string.Empty;
                break;
            case 195:
                itemname = string.Empty;
                break;
            case 196:
                itemname = string.Empty;
                break;
            case 197:
                itemname = string.Empty;
                break;
            case 198:
                itemname = string.Empty;
                break;
            case 199:
                itemname = string.Empty;
                break;

            //Beds
            case 200:
                // Six bed names occupy 200–205, the most of any furniture block here. Ids 206–219
                // are empty.
                itemname = "Plain Bed";
                break;
            case 201:
                itemname = "Magenta Stripe Bed";
                break;
            case 202:
                itemname = "Turtle Green Bed";
                break;
            case 203:
                itemname = "Edgy Bed";
                break;
            case 204:
                itemname = "Sophisticated Bed";
                break;
            case 205:
                itemname = "Gray Sky Bed";
                break;
            case 206:
                itemname = string.Empty;
                break;
            case 207:
                itemname = string.Empty;
                break;
            case 208:
                itemname = string.Empty;
                break;
            case 209:
                itemname = string.Empty;
                break;
            case 210:
                itemname = string.Empty;
                break;
            case 211:
                itemname = string.Empty;
                break;
            case 212:
                itemname = string.Empty;
                break;
            case 213:
                itemname = string.Empty;
                break;
            case 214:
                itemname = string.Empty;
                break;
            case 215:
                itemname = string.Empty;
                break;
            case 216:
                itemname = string.Empty;
                break;
            case 217:
                itemname = string.Empty;
                break;
            case 218:
                itemname = string.Empty;
                break;
            case 219:
                itemname = string.Empty;
                break;

            //Tables
            case 220:
                // Only 220 and 221 are named tables, and 222–239 return empty.
                itemname = "Wooden Table";
                break;
            case 221:
                itemname = "Tea Table";
                break;
            case 222:
                itemname = string.Empty;
                break;
            case 223:
                itemname = string.Empty;
                break;
            case 224:
                itemname = string.Empty;
                break;
            case 225:
                itemname = string.Empty;
                break;
            case 226:
                itemname = string.Empty;
                break;
            case 227:
                itemname = string.Empty;
                break;
            case 228:
                itemname = string.Empty;
                break;
            case 229:
                itemname = string.Empty;
                break;
            case 230:
                itemname = string.Empty;
                break;
            case 231:
                itemname = string.Empty;
                break;
            case 232:
                itemname = string.Empty;
                break;
            case 233:
                itemname = string.Empty;
                break;
            case 234:
                itemname = string.Empty;
                break;
            case 235:
                itemname = string.Empty;
                break;
            case 236:
                itemname = string.Empty;
                break;
            case 237:
                itemname = string.Empty;
                break;
            case 238:
                itemname = string.Empty;
                break;
            case 239:
                itemname = string.Empty;
                break;

            //Seats
            case 240:
                // Two seat names at 240–241, and the remaining eighteen slots return empty.
                itemname = "Blue Chair";
                break;
            case 241:
                itemname = "Green Chair";
                break;
            case 242:
                itemname = string.Empty;
                break;
            case 243:
                itemname = string.Empty;
                break;
            case 244:
                itemname = string.Empty;
                break;
            case 245:
                itemname = string.Empty;
                break;
            case 246:
                itemname = string.Empty;
                break;
            case 247:
                itemname = string.Empty;
                break;
            case 248:
                itemname = string.Empty;
                break;
            case 249:
                itemname = string.Empty;
                break;
            case 250:
                itemname = string.Empty;
                break;
            case 251:
                itemname = string.Empty;
                break;
            case 252:
                itemname = string.Empty;
                break;
            case 253:
                itemname = string.Empty;
                break;
            case 254:
                itemname = string.Empty;
                break;
            case 255:
                itemname = string.Empty;
                break;
            case 256:
                itemname = string.Empty;
                break;
            case 257:
                itemname = string.Empty;
                break;
            case 258:
                itemname = string.Empty;
                break;
            case 259:
                itemname = string.Empty;
                break;

            //Lamps
            case 260:
                // Two lamp names at 260–261, with 262–279 empty.
                itemname = "Plain Lamp";
                break;
            case 261:
                itemname = "Foldy Lamp";
                break;
            case 262:
                itemname = string.Empty;
                break;
            case 263:
                itemname = string.Empty;
                break;
            case 264:
                itemname = string.Empty;
                break;
            case 265:
                itemname = string.Empty;
                break;
            case 266:
                itemname = string.Empty;
                break;
            case 267:
                itemname = string.Empty;
                break;
            case 268:
                itemname = string.Empty;
                break;
            case 269:
                itemname = string.Empty;
                break;
            case 270:
                itemname = string.Empty;
                break;
            case 271:
                itemname = string.Empty;
                break;
            case 272:
                itemname = string.Empty;
                break;
            case 273:
                itemname = string.Empty;
                break;
            case 274:
                itemname = string.Empty;
                break;
            case 275:
                itemname = string.Empty;
                break;
            case 276:
                itemname = string.Empty;
                break;
            case 277:
                itemname = string.Empty;
                break;
            case 278:
                itemname = string.Empty;
                break;
            case 279:
                itemname = string.Empty;
                break;

            //Misc 
            case 280:
                // Ids 280–282 hold three miscellaneous furnishings, and 283–299 return empty.
                itemname = "Bookshelf";
                break;
            case 281:
                itemname = "Night Stand";
                break;
            case 282:
                itemname = "Fish Tank";
                break;
            case 283:
                itemname = string.Empty;
                break;
            case 284:
                itemname = string.Empty;
                break;
            case 285:
                itemname = string.Empty;
                break;
            case 286:
                itemname = string.Empty;
                break;
            case 287:
                itemname = string.Empty;
                break;
            case 288:
                itemname = string.Empty;
                break;
            case 289:
                itemname = string.Empty;
                break;
            case 290:
                itemname = string.Empty;
                break;
            case 291:
                itemname = string.Empty;
                break;
            case 292:
                itemname = string.Empty;
                break;
            case 293:
                itemname = string.Empty;
                break;
            case 294:
                itemname = string.Empty;
                break;
            case 295:
                itemname = string.Empty;
                break;
            case 296:
                itemname = string.Empty;
                break;
            case 297:
                itemname = string.Empty;
                break;
            case 298:
                itemname = string.Empty;
                break;
            case 299:
                itemname = string.Empty;
                break;

            // Ids 300–319 form a full block with no category comment, and all return empty. The
            // Crops block therefore still starts at 320, which is 16 × 20.
            case 300:
                itemname = string.Empty;
                break;
            case 301:
                itemname = string.Empty;
                break;
            case 302:
                itemname = string.Empty;
                break;
            case 303:
                itemname = string.Empty;
                break;
            case 304:
                itemname = string.Empty;
                break;
            case 305:
                itemname = string.Empty;
                break;
            case 306:
                itemname = string.Empty;
                break;
            case 307:
                itemname = string.Empty;
                break;
            case 308:
                itemname = string.Empty;
                break;
            case 309:
                itemname = string.Empty;
                break;
            case 310:
                itemname = string.Empty;
                break;
            case 311:
                itemname = string.Empty;
                break;
            case 312:
                itemname = string.Empty;
                break;
            case 313:
                itemname = string.Empty;
                break;
            case 314:
                itemname = string.Empty;
                break;
            case 315:
                itemname = string.Empty;
                break;
            case 316:
                itemname = string.Empty;
                break;
            case 317:
                itemname = string.Empty;
                break;
            case 318:
                itemname = string.Empty;
                break;
            case 319:
                itemname = string.Empty;
                break;

            //Crops
            case 320:
                // Only 320 and 321 carry crop names. These crop names do not appear in
                // GetItemName's vegetable range.
                itemname = "Paprika Plant";
                break;
            case 321:
                itemname = "Numb Cactus";
                break;
            case 322:
                itemname = string.Empty;
                break;
            case 323:
                itemname = string.Empty;
                break;
            case 324:
                itemname = string.Empty;
                break;
            case 325:
                itemname = string.Empty;
                break;
            case 326:
                itemname = string.Empty;
                break;
            case 327:
                itemname = string.Empty;
                break;
            case 328:
                itemname = string.Empty;
                break;
            case 329:
                itemname = string.Empty;
                break;
            case 330:
                itemname = string.Empty;
                break;
            case 331:
                itemname = string.Empty;
                break;
            case 332:
                itemname = string.Empty;
                break;
            case 333:
                itemname = string.Empty;
                break;
            case 334:
                itemname = string.Empty;
                break;
            case 335:
                itemname = string.Empty;
                break;
            case 336:
                itemname = string.Empty;
                break;
            case 337:
                itemname = string.Empty;
                break;
            case 338:
                itemname = string.Empty;
                break;
            case 339:
                itemname = string.Empty;
                break;

            //Flags
            case 340:
                // Three flag names at 340–342, and 343–359 return empty.
                itemname = "Calm Ocean";
                break;
            case 341:
                itemname = "Solemn Flag";
                break;
            case 342:
                itemname = "Dirboros Flag";
                break;
            case 343:
                itemname = string.Empty;
                break;
            case 344:
                itemname = string.Empty;
                break;
            case 345:
                itemname = string.Empty;
                break;
            case 346:
                itemname = string.Empty;
                break;
            case 347:
                itemname = string.Empty;
                break;
            case 348:
                itemname = string.Empty;
                break;
            case 349:
                itemname = string.Empty;
                break;
            case 350:
                itemname = string.Empty;
                break;
            case 351:
                itemname = string.Empty;
                break;
            case 352:
                itemname = string.Empty;
                break;
            case 353:
                itemname = string.Empty;
                break;
            case 354:
                itemname = string.Empty;
                break;
            case 355:
                itemname = string.Empty;
                break;
            case 356:
                itemname = string.Empty;
                break;
            case 357:
                itemname = string.Empty;
                break;
            case 358:
                itemname = string.Empty;
                break;
            case 359:
                itemname = string.Empty;
                break;

            //Tools
            case 360:
                // Ids 360–374 come in triples, one triple per tool, in the order gloves, pickaxe,
                // axe, bug net, fishing pole. The tier is (id − 360) % 3 (0 Novice, 1 Expert, 2
                // Master) and the tool is (id − 360) / 3. For example, 367 gives 7 % 3 = 1 and 7 /
                // 3 = 2, so "Expert Axe". Subtracting 260 gives the matching GetIndoorObjectName
                // id: 367 − 260 = 107, "Axe 2".
                itemname = "Novice Gloves";
                break;
            case 361:
                itemname = "Expert Gloves";
                break;
            case 362:
                itemname = "Master Gloves";
                break;
            case 363:
                itemname = "Novice Pickaxe";
                break;
            case 364:
                itemname = "Expert Pickaxe";
                break;
            case 365:
                itemname = "Master Pickaxe";
                break;
            case 366:
                itemname = "Novice Axe";
                break;
            case 367:
                itemname = "Expert Axe";
                break;
            case 368:
                itemname = "Master Axe";
                break;
            case 369:
                itemname = "Novice Bug Net";
                break;
            case 370:
                itemname = "Expert Bug Net";
                break;
            case 371:
                itemname = "Master Bug Net";
                break;
            case 372:
                itemname = "Novice Fishing Pole";
                break;
            case 373:
                itemname = "Expert Fishing Pole";
                break;
            case 374:
                itemname = "Master Fishing Pole";
                break;
            case 375:
                // Ids 375–379 are the last reserved slots and end the switch. Any id of 380 or
                // more, or below 0, never matches and returns the initial empty string.
                itemname = string.Empty;
                break;
            case 376:
                itemname = string.Empty;
                break;
            case 377:
                itemname = string.Empty;
                break;
            case 378:
                itemname = string.Empty;
                break;
            case 379:
                itemname = string.Empty;
                break;
        }
        // The result is always either string.Empty or one of the literals above. Nothing outside
        // the method is read or changed, so repeated calls with the same id give the same string.
        return itemname;
    }

    /// <summary>
    /// Names only ids 100–114, which line up with the tool triples of GetBuildItemUnlockDesc at
    /// 360–374 shifted down by 260. It uses short names with a tier digit instead of Novice, Expert
    /// or Master. For example, 372 there is "Novice Fishing Pole" and 112 here is "Fishing Pole 1".
    /// </summary>
    private string GetIndoorObjectName(int id)
    {
        // Fallback for every id outside 100–114, including 0–99 and anything at 115 or above.
        // These ids return an empty string because the switch has no default.
        string objectname = string.Empty;
        // The tool order matches the unlock table: gloves, pickaxes, axes, bug nets, fishing
        // poles. The tool index is (id − 100) / 3, so adding a sixth tool would need ids 115–117
        // to keep the arithmetic consistent.
        switch (id)
        {
            //tools
            //gloves
            case 100:
                // The suffix number is the tier plus 1, where the tier is (id - 100) % 3. For
                // example, 101 gives tier 1, which becomes "Glove 2".
                objectname = "Glove 1";
                break;
            case 101:
                objectname = "Glove 2";
                break;
            case 102:
                objectname = "Glove 3";
                break;

            //pickaxes
            case 103:
                // Pickaxes start at 103 because (103 − 100) / 3 = 1, the second tool. 105 gives
                // tier 2 and therefore digit 3.
                objectname = "Pickaxe 1";
                break;
            case 104:
                objectname = "Pickaxe 2";
                break;
            case 105:
                objectname = "Pickaxe 3";
                break;

            //axes
            case 106:
                objectname = "Axe 1";
                break;
            case 107:
                objectname = "Axe 2";
                break;
            case 108:
                objectname = "Axe 3";
                break;

            //bug net
            case 109:
                // The bug net triple sits at tool index 3, since (109 − 100) / 3 = 3. 110 gives
                // tier 1, "Bug Net 2".
                objectname = "Bug Net 1";
                break;
            case 110:
                objectname = "Bug Net 2";
                break;
            case 111:
                objectname = "Bug Net 3";
                break;

            //fishing pole
            case 112:
                // Fishing poles are tool index 4. The last id, 114, gives (114 − 100) % 3 = 2, so
                // the highest digit, "Fishing Pole 3", ends the table.
                objectname = "Fishing Pole 1";
                break;
            case 113:
                objectname = "Fishing Pole 2";
                break;
            case 114:
                objectname = "Fishing Pole 3";
                break;
        }
        // Returns the matched name or the empty fallback. There is no exception path, so callers
        // must treat empty as "no indoor object for this id".
        return objectname;
    }

    //get the name of the item you find
    private string GetItemName(int id)
    {
        // Fallback for ids outside 0–119. The switch lists every id in that range explicitly, and
        // ids outside it return empty just as the reserved slots do.
        string itemname = string.Empty;
        // Blocks here are ten wide rather than twenty. In the wood and rock ranges, a raw material
        // at x0–x3 has its processed form exactly ten higher. For example, 41 "Iron Ore" pairs
        // with 51 "Iron Bar", and 20 "Wood" pairs with 30 "Wood Planks".
        switch (id)
        {
            //Tile
            case 0:
                // Ids 0–5 are named and 6–19 are empty. "Stone" here at id 4 is also returned for
                // id 40, so a name alone cannot be turned back into a single id.
                itemname = "Grassy Earth";
                break;
            case 1:
                itemname = "Dirt";
                break;
            case 2:
                itemname = "Tilled Soil";
                break;
            case 3:
                itemname = "Stone Path";
                break;
            case 4:
                itemname = "Stone";
                break;
            case 5:
                itemname = "Metal Bar";
                break;
            case 6:
                itemname = string.Empty;
                break;
            case 7:
                itemname = string.Empty;
                break;
            case 8:
                itemname = string.Empty;
                break;
            case 9:
                itemname = string.Empty;
                break;
            case 10:
                itemname = string.Empty;
                break;
            case 11:
                itemname = string.Empty;
                break;
            case 12:
                itemname = string.Empty;
                break;
            case 13:
                itemname = string.Empty;
                break;
            case 14:
                itemname = string.Empty;
                break;
            case 15:
                itemname = string.Empty;
                break;
            case 16:
                itemname = string.Empty;
                break;
            case 17:
                itemname = string.Empty;
                break;
            case 18:
                itemname = string.Empty;
                break;
            case 19:
                itemname = string.Empty;
                break;

            //Tree
            case 20:
                // Three wood kinds at 20–22. Their plank counterparts sit at 30–32, ten higher, in
                // the same order.
                itemname = "Wood";
                break;
            case 21:
                itemname = "Magic Wood";
                break;
            case 22:
                itemname = "Golden Wood";
                break;
            case 23:
                itemname = string.Empty;
                break;
            case 24:
                itemname = string.Empty;
                break;
            case 25:
                itemname = string.Empty;
                break;
            case 26:
                itemname = string.Empty;
                break;
            case 27:
                itemname = string.Empty;
                break;
            case 28:
                itemname = string.Empty;
                break;
            case 29:
                itemname = string.Empty;
                break;
            case 30:
                // Processed wood at 30–32. Each one is its raw wood id plus ten: 22 "Golden Wood"
                // becomes 32 "Golden Planks".
                itemname = "Wood Planks";
                break;
            case 31:
                itemname = "Magic Planks";
                break;
            case 32:
                itemname = "Golden Planks";
                break;
            case 33:
                itemname = string.Empty;
                break;
            case 34:
                itemname = string.Empty;
                break;
            case 35:
                itemname = string.Empty;
                break;
            case 36:
                itemname = string.Empty;
                break;
            case 37:
                itemname = string.Empty;
                break;
            case 38:
                itemname = string.Empty;
                break;
            case 39:
                itemname = string.Empty;
                break;

            //Rocks
            case 40:
                // Four raw rock or ore entries at 40–43. Id 40 repeats the name of id 4.
                itemname = "Stone";
                break;
            case 41:
                itemname = "Iron Ore";
                break;
            case 42:
                itemname = "Malachite";
                break;
            case 43:
                itemname = "Gold";
                break;
            case 44:
                itemname = string.Empty;
                break;
            case 45:
                itemname = string.Empty;
                break;
            case 46:
                itemname = string.Empty;
                break;
            case 47:
                itemname = string.Empty;
                break;
            case 48:
                itemname = string.Empty;
                break;
            case 49:
                itemname = string.Empty;
                break;
            case 50:
                // Processed forms at 50–53, each ten above its raw entry: 40 → 50 "Stone Brick",
                // 43 → 53 "Gold Bar". Ids 54–59 return empty.
                itemname = "Stone Brick";
                break;
            case 51:
                itemname = "Iron Bar";
                break;
            case 52:
                itemname = "Malachite Bar";
                break;
            case 53:
                itemname = "Gold Bar";
                break;
            case 54:
                itemname = string.Empty;
                break;
            case 55:
                itemname = string.Empty;
                break;
            case 56:
                itemname = string.Empty;
                break;
            case 57:
                itemname = string.Empty;
                break;
            case 58:
                itemname = string.Empty;
                break;
            case 59:
                itemname = string.Empty;
                break;

            //Fruits
            case 60:
                // Six fruit names fill 60–65, and 66–69 are empty. The first three, 60–62, match
                // the trees at 20–22 in GetBuildItemUnlockDesc by an offset of forty.
                itemname = "Slimeapple";
                break;
            case 61:
                itemname = "Plumberry";
                break;
            case 62:
                itemname = "Melon";
                break;
            case 63:
                itemname = "Goldenbell";
                break;
            case 64:
                itemname = "Dewberry";
                break;
            case 65:
                itemname = "Goop Melon";
                break;
            case 66:
                itemname = string.Empty;
                break;
            case 67:
                itemname = string.Empty;
                break;
            case 68:
                itemname = string.Empty;
                break;
            case 69:
                itemname = string.Empty;
                break;

            //Veggies
            case 70:
                // Vegetables at 70–73. These are the same four names the unlock table uses at
                // 40–43.
                itemname = "Carrot";
                break;
            case 71:
                itemname = "Cabbage";
                break;
            case 72:
                itemname = "Potato";
                break;
            case 73:
                itemname = "Corn";
                break;
            case 74:
                itemname = string.Empty;
                break;
            case 75:
                itemname = string.Empty;
                break;
            case 76:
                itemname = string.Empty;
                break;
            case 77:
                itemname = string.Empty;
                break;
            case 78:
                itemname = string.Empty;
                break;
            case 79:
                itemname = string.Empty;
                break;

            //Fish
            case 80:
                // Only two fish names, at 80 and 81. Ids 82–89 return empty.
                itemname = "Minnow";
                break;
            case 81:
                itemname = "Trout";
                break;
            case 82:
                itemname = string.Empty;
                break;
            case 83:
                itemname = string.Empty;
                break;
            case 84:
                itemname = string.Empty;
                break;
            case 85:
                itemname = string.Empty;
                break;
            case 86:
                itemname = string.Empty;
                break;
            case 87:
                itemname = string.Empty;
                break;
            case 88:
                itemname = string.Empty;
                break;
            case 89:
                itemname = string.Empty;
                break;


            // Ids 90–93 have no category comment in this method. In GetMuseumDesc they sit under
            // the same comment as the fish at 80–89, and both methods return the same names for
            // them.
            case 90:
                itemname = "Flutterfly";
                break;
            case 91:
                itemname = "Shell Beetle";
                break;
            case 92:
                itemname = "Dragon Wasp";
                break;
            case 93:
                itemname = "Dragonfly";
                break;
            case 94:
                itemname = string.Empty;
                break;
            case 95:
                itemname = string.Empty;
                break;
            case 96:
                itemname = string.Empty;
                break;
            case 97:
                itemname = string.Empty;
                break;
            case 98:
                itemname = string.Empty;
                break;
            case 99:
                itemname = string.Empty;
                break;


            // Ids 100–104 carry no category comment here. In GetMuseumDesc the same range is
            // labelled Misc., and only 100 and 101 have text there.
            case 100:
                itemname = "Weeds";
                break;
            case 101:
                itemname = "Meteorite";
                break;
            case 102:
                itemname = "Chicken Egg";
                break;
            case 103:
                itemname = "Golden Egg";
                break;
            case 104:
                itemname = "Milk";
                break;
            case 105:
                itemname = string.Empty;
                break;
            case 106:
                itemname = string.Empty;
                break;
            case 107:
                itemname = string.Empty;
                break;
            case 108:
                itemname = string.Empty;
                break;
            case 109:
                itemname = string.Empty;
                break;
            case 110:
                // Ids 110 and 111 repeat the names of 101 and 100 in reverse order. Looking up an
                // id from "Meteorite" or "Weeds" therefore has two answers.
                itemname = "Meteorite";
                break;
            case 111:
                itemname = "Weeds";
                break;
            case 112:
                itemname = string.Empty;
                break;
            case 113:
                itemname = string.Empty;
                break;
            case 114:
                itemname = string.Empty;
                break;
            case 115:
                itemname = string.Empty;
                break;
            case 116:
                itemname = string.Empty;
                break;
            case 117:
                itemname = string.Empty;
                break;
            case 118:
                itemname = string.Empty;
                break;
            case 119:
                itemname = string.Empty;
                break;
        }
        // Returns the name or empty. Because duplicate names exist, only the id uniquely
        // identifies an item.
        return itemname;
    }

    //the description in the museum
    private string GetMuseumDesc(int id)
    {
        // Fallback for ids outside 0–119. This is the same range GetItemName covers, case for
        // case.
        string description = string.Empty;
        // Every id has the same case list as GetItemName. Where both return text for ids 4 and
        // above, the strings are identical. Only ids 0–3 return a longer sentence, and several ids
        // that GetItemName names return empty here.
        switch (id)
        {
            //Tile
            case 0:
                // Ids 0–3 are the only ones with descriptive sentences. Each sentence begins with
                // the exact string GetItemName returns for that id, followed by a period.
                description = "Grassy Earth. An essential building block for any town.";
                break;
            case 1:
                description = "Dirt. Towns look a lot prettier with roads!";
                break;
            case 2:
                description = "Tilled Soil. Perfect for placing crops to grow yummy veggies.";
                break;
            case 3:
                description = "Stone Path. A solid road that is great to run on.";
                break;
            case 4:
                // From id 4 on, any non-empty result is just the bare name, the same string
                // GetItemName gives. A museum display using this method shows only the name for
                // these ids.
                description = "Stone";
                break;
            case 5:
                description = "Metal Bar";
                break;
            case 6:
                description = string.Empty;
                break;
            case 7:
                description = string.Empty;
                break;
            case 8:
                description = string.Empty;
                break;
            case 9:
                description = string.Empty;
                break;
            case 10:
                description = string.Empty;
                break;
            case 11:
                description = string.Empty;
                break;
            case 12:
                description = string.Empty;
                break;
            case 13:
                description = string.Empty;
                break;
            case 14:
                description = string.Empty;
                break;
            case 15:
                description = string.Empty;
                break;
            case 16:
                description = string.Empty;
                break;
            case 17:
                description = string.Empty;
                break;
            case 18:
                description = string.Empty;
                break;
            case 19:
                description = string.Empty;
                break;

            //Tree
            case 20:
                // Wood and plank ids return their names unchanged, matching GetItemName one for
                // one for 20–22 and 30–32.
                description = "Wood";
                break;
            case 21:
                description = "Magic Wood";
                break;
            case 22:
                description = "Golden Wood";
                break;
            case 23:
                description = string.Empty;
                break;
            case 24:
                description = string.Empty;
                break;
            case 25:
                description = string.Empty;
                break;
            case 26:
                description = string.Empty;
                break;
            case 27:
                description = string.Empty;
                break;
            case 28:
                description = string.Empty;
                break;
            case 29:
                description = string.Empty;
                break;
            case 30:
                description = "Wood Planks";
                break;
            case 31:
                description = "Magic Planks";
                break;
            case 32:
                description = "Golden Planks";
                break;
            case 33:
                description = string.Empty;
                break;
            case 34:
                description = string.Empty;
                break;
            case 35:
                description = string.Empty;
                break;
            case 36:
                description = string.Empty;
                break;
            case 37:
                description = string.Empty;
                break;
            case 38:
                description = string.Empty;
                break;
            case 39:
                description = string.Empty;
                break;

            //Rocks
            case 40:
                description = "Stone";
                break;
            case 41:
                description = "Iron Ore";
                break;
            case 42:
                description = "Malachite";
                break;
            case 43:
                // Id 43 returns empty here, while GetItemName returns "Gold" for the same id. Id
                // 53 likewise returns empty here against "Gold Bar" there.
                description = string.Empty;
                break;
            case 44:
                description = string.Empty;
                break;
            case 45:
                description = string.Empty;
                break;
            case 46:
                description = string.Empty;
                break;
            case 47:
                description = string.Empty;
                break;
            case 48:
                description = string.Empty;
                break;
            case 49:
                description = string.Empty;
                break;
            case 50:
                description = "Stone Brick";
                break;
            case 51:
                description = "Iron Bar";
                break;
            case 52:
                description = "Malachite Bar";
                break;
            case 53:
                description = string.Empty;
                break;
            case 54:
                description = string.Empty;
                break;
            case 55:
                description = string.Empty;
                break;
            case 56:
                description = string.Empty;
                break;
            case 57:
                description = string.Empty;
                break;
            case 58:
                description = string.Empty;
                break;
            case 59:
                description = string.Empty;
                break;

            //Fruits
            case 60:
                description = "Slimeapple";
                break;
            case 61:
                description = "Plumberry";
                break;
            case 62:
                description = "Melon";
                break;
            case 63:
                // Ids 63–65 return empty here, although GetItemName names all three. Only 60–62
                // produce museum text.
                description = string.Empty;
                break;
            case 64:
                description = string.Empty;
                break;
            case 65:
                description = string.Empty;
                break;
            case 66:
                description = string.Empty;
                break;
            case 67:
                description = string.Empty;
                break;
            case 68:
                description = string.Empty;
                break;
            case 69:
                description = string.Empty;
                break;

            //Veggies
            case 70:
                description = "Carrot";
                break;
            case 71:
                description = "Cabbage";
                break;
            case 72:
                description = "Potato";
                break;
            case 73:
                description = "Corn";
                break;
            case 74:
                description = string.Empty;
                break;
            case 75:
                description = string.Empty;
                break;
            case 76:
                description = string.Empty;
                break;
            case 77:
                description = string.Empty;
                break;
            case 78:
                description = string.Empty;
                break;
            case 79:
                description = string.Empty;
                break;

            //Fish
            case 80:
                // Fish ids 80 and 81 return the bare name, the same as GetItemName.
                description = "Minnow";
                break;
            case 81:
                description = "Trout";
                break;
            case 82:
                description = string.Empty;
                break;
            case 83:
                description = string.Empty;
                break;
            case 84:
                description = string.Empty;
                break;
            case 85:
                description = string.Empty;
                break;
            case 86:
                description = string.Empty;
                break;
            case 87:
                description = string.Empty;
                break;
            case 88:
                description = string.Empty;
                break;
            case 89:
                description = string.Empty;
                break;
            case 90:
                // Ids 90–93 return the same bare names as GetItemName, under the same comment as
                // the fish range.
                description = "Flutterfly";
                break;
            case 91:
                description = "Shell Beetle";
                break;
            case 92:
                description = "Dragon Wasp";
                break;
            case 93:
                description = "Dragonfly";
                break;
            case 94:
                description = string.Empty;
                break;
            case 95:
                description = string.Empty;
                break;
            case 96:
                description = string.Empty;
                break;
            case 97:
                description = string.Empty;
                break;
            case 98:
                description = string.Empty;
                break;
            case 99:
                description = string.Empty;
                break;

            //Misc.
            case 100:
                description = "Weeds";
                break;
            case 101:
                description = "Meteorite";
                break;
            case 102:
                // Ids 102–104 return empty here, while GetItemName gives names for all three. Only
                // 100 and 101 have museum text in this block.
                description = string.Empty;
                break;
            case 103:
                description = string.Empty;
                break;
            case 104:
                description = string.Empty;
                break;
            case 105:
                description = string.Empty;
                break;
            case 106:
                description = string.Empty;
                break;
            case 107:
                description = string.Empty;
                break;
            case 108:
                description = string.Empty;
                break;
            case 109:
                description = string.Empty;
                break;

            //Unexplained Phenomena
            case 110:
                // 110 and 111 return the same bare names as GetItemName, again in the reverse
                // order of 100 and 101.
                description = "Meteorite";
                break;
            case 111:
                description = "Weeds";
                break;
            case 112:
                description = string.Empty;
                break;
            case 113:
                description = string.Empty;
                break;
            case 114:
                description = string.Empty;
                break;
            case 115:
                description = string.Empty;
                break;
            case 116:
                description = string.Empty;
                break;
            case 117:
                description = string.Empty;
                break;
            case 118:
                description = string.Empty;
                break;
            case 119:
                description = string.Empty;
                break;
        }
        // Returns a sentence for 0–3, a bare name or empty for 4–119, and empty for any other id.
        return description;
    }
}
