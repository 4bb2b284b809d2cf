/*
 * Places, removes and moves terrain tiles, buildings and objects on a grid of 0.1 world-unit
 * cells. Each tile edit looks up the tilemap cell 0.05 below the hover cursor. Removals hand an
 * item back through AddItem, and placements pay through ChargeBuildCost. SpawnObject uses the
 * name-to-index maps below to mark buildings in discoverLevel and to create a hidden indoor copy
 * of each building. GetTrueTileIndex turns a position into the key for the per-cell arrays, which
 * lets PickupObject and PlaceObject carry an object's bloom and chest data between cells.
 * SetWhiteSquare picks the highlight and move arrow that match an object's collider footprint.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;


public partial class GameScript : MonoBehaviour {


	/// <summary>
	/// Removes one layer at the cursor, checked from the top down: a fence, then flooring or tilled
	/// soil, then terrain height, which turns ground into water, or level 1 into 0, or level 2 into
	/// 1. Each removal returns an item. The first removal that succeeds stores its kind in
	/// loweringType, and from then on SameLoweringType only allows that same kind.
	/// </summary>
	private void LowerTile() {
		 loweringTile = true;
        canPlaceTile = false;
        // Recording the cell before any branch runs means an edit that is blocked still counts as
        // visited.
        lastEditedPosition = tileHoverObj.transform.position;
        Vector2 hoverPosition = new Vector2(tileHoverObj.transform.position.x, tileHoverObj.transform.position.y - 0.05f);
        // A ray with zero direction and zero length acts as a point test at the spot just below
        // the cursor, on the listed physics layers.
        RaycastHit2D objCheckRayHit = Physics2D.Raycast(hoverPosition, Vector2.zero, 0f, (1 << 21) | (1 << 22) | (1 << 23) | (1 << 24));      // deals with placing tiles and objects
        RaycastHit2D noMoveRayHit = Physics2D.Raycast(hoverPosition, Vector2.zero, 0f, 1 << 10);      // can't
        // A hit on layer 10 ends the call with nothing removed.
        if (noMoveRayHit) {     // nonmovable layer is here, be done
        } else if (objCheckRayHit) {    // obj is here, because raycast hit psthe transform edit thing, edit thhe transform thing
			// A fence sits on top, so it comes first, and it sets removingFence. That flag keeps
			// the flooring and soil branches, and all height changes, from running while it is
			// set.
			Vector3Int tempPosCell = tilemapFence.WorldToCell(tileHoverObj.transform.position - new Vector3(0, 0.05f, 0));
			if (tilemapFence.HasTile(tempPosCell) && SameLoweringType(0)) {
				loweringType = 0;
				audio.PlayOneShot(poofSound1, MenuScript.soundEffectsVolume);
				tilemapFence.SetTile(tempPosCell, null);
				removingFence = true;
				AddItem(20, 1);
			} else if (!removingFence && tilemapFlooring.HasTile(tempPosCell) && SameLoweringType(1)) {
				loweringType = 1;
				audio.PlayOneShot(poofSound1, MenuScript.soundEffectsVolume);
				tilemapFlooring.SetTile(tempPosCell, null);
				removingFloor = true;
				AddItem(1, 1);
				// Stairs sit on top of flooring, so they are cleared along with it. Otherwise a
				// stair tile would be left over the bare cell.
				if (tilemapStairs.HasTile(tempPosCell)) {
					tilemapStairs.SetTile(tempPosCell, null);
				}
			} else if (!removingFence && tilemapTilledSoil.HasTile(tempPosCell) && SameLoweringType(2)) {
				loweringType = 2;
				audio.PlayOneShot(poofSound1, MenuScript.soundEffectsVolume);
				tilemapTilledSoil.SetTile(tempPosCell, null);
				removingFloor = true;
				AddItem(2, 1);
				if (tilemapStairs.HasTile(tempPosCell)) {
					tilemapStairs.SetTile(tempPosCell, null);
				}
			}
		} else if (!removingFence && !removingFloor) {
    		// Height changes only run when no fence or floor removal has happened. At ground
    		// level, digging turns the cell into water as long as the cell has none yet.
    		if (elevation == 0) {
    			Vector3Int tempPosCell = tilemapElevationEdges1.WorldToCell(tileHoverObj.transform.position  - new Vector3 (0, 0.05f, 0));
    			if (!tilemapWater.HasTile(tempPosCell) && SameLoweringType(3)) {
    				loweringType = 3;
    				elevation = -1;
    				print("awgwaw");
    				audio.PlayOneShot(waterTileSound, MenuScript.soundEffectsVolume);
    				tilemapWater.SetTile(tempPosCell, waterTile);
    				// The water collider is rebuilt right after the tile is set, so the new water
    				// cell gets physics as well.
    				ResetWaterCollider();
    				AddItem(0, 1);
    			}
    		} else if (elevation == 1) {

    			Vector3Int tempPosCell = tilemapElevationEdges1.WorldToCell(tileHoverObj.transform.position  - new Vector3 (0, 0.05f, 0));
    			bool forceGround = true;

    			// Looks at the 3×3 cells around the cursor, 0.1 apart. If a neighbour is at height
    			// 2, or holds an object at the current height, forceGround is cleared and nothing
    			// is lowered.
    			for (int x = -1; x <= 1; x++) {
					for (int y = -1; y <= 1; y++) {
						if (GetElevationAtPos(new Vector3(tileHoverObj.transform.position.x + x * 0.1f, tileHoverObj.transform.position.y + y * 0.1f, 0)) == 2  || HasObjectOnSameElevation(new Vector3(tileHoverObj.transform.position.x + x * 0.1f, tileHoverObj.transform.position.y + y * 0.1f, 0), elevation)) {
							forceGround = false;
							break;
						}
					}
				} 


    			if (forceGround && SameLoweringType(4)) {
    				loweringType = 4;

					// doneNum counts the height-1 tilemaps that had a tile here. The refund, the
					// sound and the height change happen only when at least one was removed.
					int doneNum = 0;
	    			if (tilemapElevationEdges1.HasTile(tempPosCell)) {
	    				tilemapElevationEdges1.SetTile(tempPosCell, null);
	    				doneNum++;
	    			} 
	    			if (tilemapElevationHeight1.HasTile(tempPosCell)) {
	    				tilemapElevationHeight1.SetTile(tempPosCell, null);
	    				doneNum++;
	    			} 

	    			if (doneNum > 0) {
	    				elevation = 0;
	    				audio.PlayOneShot(poofSound1, MenuScript.soundEffectsVolume);
	    				AddItem(0, 1);
	    				if (!removingFence && !removingFloor) {
							// Tidies the dirt around the lowered cell. This is skipped when this
							// call removed a fence or floor.
							CleanUpDirt(tempPosCell);
						}

	    			}

    			}

    		} else if (elevation == 2) {

    			Vector3Int tempPosCell = tilemapElevationEdges1.WorldToCell(tileHoverObj.transform.position  - new Vector3 (0, 0.05f, 0));
				int doneNum = 0;
				bool forceDown = true;

				// At height 2, only objects on the same height block lowering. Nearby terrain
				// height does not.
				for (int x = -1; x <= 1; x++) {
					for (int y = -1; y <= 1; y++) {
						if (HasObjectOnSameElevation(new Vector3(tileHoverObj.transform.position.x + x * 0.1f, tileHoverObj.transform.position.y + y * 0.1f, 0), elevation)) {
							forceDown = false;
							break;
						}
					}
				} 

				if (forceDown && SameLoweringType(5)) {

					loweringType = 5;
					if (tilemapElevationEdges2) {
    					tilemapElevationEdges2.SetTile(tempPosCell, null);
    					doneNum++;
    				} 
					if (tilemapElevationHeight2) {
						doneNum++;
    					tilemapElevationHeight2.SetTile(tempPosCell, null);
    				}

    				if (doneNum > 0) {
    					elevation = 1;
    					audio.PlayOneShot(poofSound1, MenuScript.soundEffectsVolume);
    					AddItem(0, 1);
    					if (!removingFence && !removingFloor) {
							CleanUpDirt(tempPosCell);
						}
    				}
				}
			
    		}
    	}
    }


    /// <summary>
    /// Returns true when the given kind equals loweringType or when loweringType is 99, so 99
    /// accepts every kind. The kinds are 0 fence, 1 flooring, 2 soil, 3 water, 4 lower from 1 and 5
    /// lower from 2.
    /// </summary>
    private bool SameLoweringType(int a) {
    	if (a == loweringType || loweringType == 99){
		    return true;
    	}
    	return false;
    }

    /// <summary>
    /// Does the same check as SameLoweringType, but against elevatingType.
    /// </summary>
    private bool SameElevatingType(int a) {
    	if (a == elevatingType || elevatingType == 99){
		    return true;
    	}
    	return false;
    }


	/// <summary>
	/// Tills the cursor cell. It only acts when the cursor has moved to a new cell since the last
	/// edit, so holding still does not charge again.
	/// </summary>
	private void PlaceTilledSoil() {
		if (canAffordToBuild && tileHoverObj.transform.position != lastEditedPosition) {      // building with hoe from previous position?

			
			lastEditedPosition = tileHoverObj.transform.position;

			// lastEditedPosition was already updated, so an edge cell counts as visited even
			// though nothing is placed there.
			if (overEdge) {
				return;
			}

			if (!nonEmptySpaceHit) {

				Vector3Int tempPosCell = tilemapElevationEdges1.WorldToCell(tileHoverObj.transform.position - new Vector3(0, 0.05f, 0));
				// Flooring is swapped for soil and refunded as item 1 before the soil check runs.
				if (tilemapFlooring.HasTile(tempPosCell)) {       
					tilemapFlooring.SetTile(tempPosCell, null);
					AddItem(1, 1);
				}
				// A cell that already has soil returns here, before ChargeBuildCost, so the player
				// is not charged twice.
				if (tilemapTilledSoil.HasTile(tempPosCell)) {
					return;
				}
				tilemapTilledSoil.SetTile(tempPosCell, tilledSoilTile);
				ChargeBuildCost();
			}
		}
	}

	/// <summary>
	/// Lays the flooring chosen by curBuildOption. On a cliff edge it builds stairs instead, but
	/// only where the edge sprite is the stair-ready sprite for the current height.
	/// </summary>
	private void PlaceFlooring() {
		if (canAffordToBuild && tileHoverObj.transform.position != lastEditedPosition) {      // building with hoe from previous position?

			lastEditedPosition = tileHoverObj.transform.position;
			if (overEdge) {
				if (elevation == 1) {
					Vector3Int tempPosCell = tilemapElevationEdges1.WorldToCell(tileHoverObj.transform.position - new Vector3(0, 0.05f, 0));
					if (tilemapElevationEdges1.GetSprite(tempPosCell) == edgeForStairs1) {
						// A stair cell gets both a stair tile and the chosen flooring under it.
						tilemapStairs.SetTile(tempPosCell, stairDirtTile);
						tilemapFlooring.SetTile(tempPosCell, flooringTile[curBuildOption]);
						ChargeBuildCost();
					}
				} else if (elevation == 2) { 

					Vector3Int tempPosCell = tilemapElevationEdges2.WorldToCell(tileHoverObj.transform.position - new Vector3(0, 0.05f, 0));
					if (tilemapElevationEdges2.GetSprite(tempPosCell) == edgeForStairs2) {
						tilemapStairs.SetTile(tempPosCell, stairDirtTile);
						tilemapFlooring.SetTile(tempPosCell, flooringTile[curBuildOption]);
						ChargeBuildCost();
					}
				}
			} else if (HasWaterAtPos(tileHoverObj.transform.position)) {
				return;
			} else {
				Vector3Int tempPosCell = tilemapElevationEdges1.WorldToCell(tileHoverObj.transform.position - new Vector3(0, 0.05f, 0));
				// Soil is swapped for flooring and refunded as item 2. A cell that already has
				// flooring returns before any charge.
				if (tilemapTilledSoil.HasTile(tempPosCell)) {       // give soil back
					tilemapTilledSoil.SetTile(tempPosCell, null);
					AddItem(2, 1);
				}
				if (tilemapFlooring.HasTile(tempPosCell)) {
					return;
				}
				tilemapFlooring.SetTile(tempPosCell, flooringTile[curBuildOption]);
				ChargeBuildCost();
			}
		}
	}

	/// <summary>
	/// Maps a house number to the name of its indoor prefab under the Resources "Indoor/" folder.
	/// It uses the same numbering as GetHouseNum: 0–13 for homes and 20–32 for town buildings. Any
	/// number not in the switch leaves s unchanged.
	/// </summary>
	string GetIndoorName(int a) {
		string s = string.Empty;
					      
							 switch(a) {
							    case 0   :  s = "My Indoor";   break;
							    case 1   :  s = "Willow Indoor";   break;
							    case 2   :  s = "Dalton Indoor";  break;
							    case 3   :  s = "Dudley Indoor";   break;
							    case 4   :  s = "Laura Indoor";   break;
							    case 5   :  s = "Ash Indoor";   break;
							    case 6   :  s = "Bubsy Indoor";   break;
							    case 7   :  s = "Lilith Indoor";   break;
							    case 8    : s = "Zana Indoor";    break;
							    case 9   :  s = "Derric Indoor";   break;
							    case 10   :  s = "Toby Indoor";   break;
							    case 11   :  s = "Alice Indoor";   break;
							    case 12   :  s = "Nathan Indoor";   break;
							    case 13    : s = "Maximilian Indoor";    break;
							    case 14   :  s = string.Empty;   break;
							    case 15   :  s = string.Empty;  break;
							    case 16   :  s = string.Empty;   break;
							    case 17   :  s = string.Empty;   break;
							    case 18   :  s = string.Empty;   break;
							    case 19    : s = string.Empty;    break;
							    case 20   :  s = "Tavern Indoor";   break;
							    case 21   :  s = "Museum Indoor";   break;
							    case 22   :  s = "Lumber Mill Indoor";  break;
							    case 23   :  s = "Mayor's Office Indoor";   break;
							    case 24   :  s = "Marketplace";   break;
							    case 25   :  s = "General Shop Indoor";   break;
							    case 26   :  s = "Furniture Store Indoor";   break;
							    case 27   :  s = "Smelter Indoor";   break;
							    case 28    : s = "Air Balloon";    break;
							    case 29   :  s = "Potion Brewery Indoor";   break;
							    case 30   :  s = "Gym Indoor";   break;
							    case 31   :  s = "King's Outpost";   break;
							    case 32   :  s = "Exotic Wares Indoor";   break;
							 }
		return s;
	}

	/// <summary>
	/// Maps a building's display name to its house number. Homes are 0–13 and town buildings 20–33.
	/// Any other name returns 0.
	/// </summary>
	int GetHouseNum(string s) {
	 switch(s) {
	    case "My House" :  return 0;
	    case "Willow's House" :  return 1;
	    case "Dalton's House" :  return 2;
	    case "Dudley's House" :  return 3;
	    case "Laura's House" :  return 4;
	    case "Ash's House" :  return 5;
	    case "Bubsy's House" :  return 6;
	    case "Lilith's House" :  return 7;
	    case "Zana's House" :  return 8;
	    case "Derric's House" :  return 9;
	    case "Toby's House" :  return 10;
	    case "Alice's House" :  return 11;
	    case "Nathan's House" :  return 12;
	    case "Maximilian's House" :  return 13;
	    case "Tavern":  return 20;
	    case "Museum":  return 21;
	    case "Lumber Mill":  return 22;
	    case "Mayor's Office":  return 23;
	    case "Marketplace":  return 24;
	    case "General Shop":  return 25;
	    case "Furniture Store":  return 26;
	    case "Smelter":  return 27;
	    case "Air Balloon":  return 28;
	    case "Potion Brewery":  return 29;
	    case "Gym":  return 30;
	    case "King's Outpost":  return 31;
	    case "Exotic Wares":  return 32;
	    case "Town Square":  return 33;
	    
	 }
	 return 0;
	}

	/// <summary>
	/// Maps a display name to its index in discoverLevel. A building's index is 60 plus its house
	/// number from GetHouseNum, so "Tavern" at 20 gives 80. Further blocks hold three outdoor
	/// structures at 105–107 and furniture in groups that start every 20 from 200. Any other name
	/// returns 0.
	/// </summary>
	int GetDiscoverLevel(string s) {
	 switch(s) {

	    case "My House" :  return 60;
	    case "Willow's House" :  return 61;
	    case "Dalton's House" :  return 62;
	    case "Dudley's House" :  return 63;
	    case "Laura's House" :  return 64;
	    case "Ash's House" :  return 65;
	    case "Bubsy's House" :  return 66;
	    case "Lilith's House" :  return 67;
	    case "Zana's House" :  return 68;
	    case "Derric's House" :  return 69;
	    case "Toby's House" :  return 70;
	    case "Alice's House" :  return 71;
	    case "Nathan's House" :  return 72;
	    case "Maximilian's House" :  return 73;
	    case "Tavern":  return 80;
	    case "Museum":  return 81;
	    case "Lumber Mill":  return 82;
	    case "Mayor's Office":  return 83;
	    case "Marketplace":  return 84;
	    case "General Shop":  return 85;
	    case "Furniture Store":  return 86;
	    case "Smelter":  return 87;
	    case "Air Balloon":  return 88;
	    case "Potion Brewery":  return 89;
	    case "Gym":  return 90;
	    case "King's Outpost":  return 91;
	    case "Exotic Wares":  return 92;
	    case "Town Square":  return 93;

	    case "Mailbox":  return 105;
	    case "Well":  return 106;
	    case "Bulletin":  return 107;

	    case "Plain Bed":  return 200;
	    case "Magenta Stripe Bed":  return 201;
	    case "Turtle Green Bed":  return 202;
	    case "Edgy Bed":  return 203;
	    case "Sophisticated Bed":  return 204;

	    case "Wooden Table":  return 220;
	    case "Tea Table":  return 221;

	    case "Wooden Chair":  return 240;
	    case "Blue Chair":  return 241;
	    case "Green Chair":  return 242;

	    case "Plain Lamp":  return 260;
	    case "Foldy Lamp":  return 261;

	    case "Bookshelf":  return 280;  
	    case "Night Stand":  return 281;
	    case "Fish Tank":  return 282;

	    case "Mermaid Lily":  return 320;
	    case "Fire Cactus":  return 321;
	    case "Goblin's Sword":  return 322;
	 }
	 return 0;
	}

	/// <summary>
	/// Returns the action number unchanged.
	/// </summary>
	int GetHouseNumFromAction(int a) {
	 return a;
	}

	/// <summary>
	/// Places a fence on an empty, non-edge cell the player can afford. It has no
	/// lastEditedPosition check, and an existing fence returns before any charge.
	/// </summary>
	private void PlaceFence() {
		if (canAffordToBuild && !nonEmptySpaceHit && !overEdge) {

			Vector3Int tempPosCell = tilemapElevationEdges1.WorldToCell(tileHoverObj.transform.position - new Vector3(0, 0.05f, 0));

			if (tilemapFence.HasTile(tempPosCell)) {
				return;
			}

			tilemapFence.SetTile(tempPosCell, tileFence);
			ParticleEffect(tileHoverObj.transform.position);
			ChargeBuildCost();
			audio.PlayOneShot(woodSound, MenuScript.soundEffectsVolume);
		}
	}

	/// <summary>
	/// Places tempObjectToPlace at the cursor. It first checks the target cell and records what the
	/// placement unlocks. Some placements then end building and go back to edit mode. Others make a
	/// new copy so the player can place again.
	/// </summary>
	private void SpawnObject() {

		bool can = true;
		int doneDiscoverLevel = 0;

		print("SpawnObject overEdge: " + overEdge + " hoveringOverObj: " + hoveringOverObj + " nonEmptySpaceHit: " + nonEmptySpaceHit);

		if (!overEdge && !hoveringOverObj && !nonEmptySpaceHit) {

			// Indoors, both actions look up the item's discoverLevel index. That value is only
			// used later, in the check that decides whether to go back to edit mode.
			if (isIndoor) {
				if (curAction == 3) {
					int itemID = GetBuildItemID(curBuildOption);
					string itemName = GetBuildItemName(itemID);
					doneDiscoverLevel = GetDiscoverLevel(itemName);
					print("id: "+itemID+ " n: "+ itemName + " curDiscoverLevel: " + doneDiscoverLevel);
				}
				else if (curAction == 4) {
					int itemID = GetBuildItemID(curBuildOption);
					string itemName = GetBuildItemName(itemID);
					doneDiscoverLevel = GetDiscoverLevel(itemName);
					print("id: "+itemID+ " n: "+ itemName + " curDiscoverLevel: " + doneDiscoverLevel);
				}
			} else {
				// Outdoors, a crop can only go where the layer-24 point test finds soil. A miss
				// clears can, and nothing is placed or charged.
				if (curAction == 3 && tempObjectToPlace.tag == "crop") {
					Vector2 hoverPosition = new Vector2(tileHoverObj.transform.position.x, tileHoverObj.transform.position.y - 0.05f);
					RaycastHit2D soilRayHit = Physics2D.Raycast(hoverPosition, Vector2.zero, 0f, 1 << 24);      // confirm tiled soil is there to plant
					if (soilRayHit) {
						
					} else {
						can = false;
					}
				}
				if (curAction == 4) {
					print("Spawning a building.  option: " + curBuildOption + "  page:" + curBuildPage);
					// Page 1 option 4 is the only building that skips the indoor copy. It marks
					// index 84 and turns the item stands back on.
					if (curBuildOption == 4 && curBuildPage == 1) {
						discoverLevel[84] = 2;
						EnableStandColliders();
						RefreshItemStands();
					} else if (curBuildPage == 0) {
						// On page 0 the option is the house number itself. Page 1 adds 20, which
						// lines up with GetHouseNum's town range.
						int houseNum = curBuildOption;
						print("houseNum: " + houseNum);
						tempObjectToPlace.SendMessage("SetHouseNum", houseNum);  
						townsfolkHouseObj[houseNum] = tempObjectToPlace;

						// Each indoor copy is spawned at x = 10 + houseNum × 5, so house 3 is at x
						// = 25. This keeps the copies apart, and each starts inactive.
						IndoorParentObj[houseNum] = Instantiate(Resources.Load<GameObject>("Indoor/" + GetIndoorName(houseNum)), new Vector3(10+(houseNum*5), 0, 0), Quaternion.identity);
						IndoorParentObj[houseNum].SetActive(false);
						discoverLevel[60+houseNum] = 2;
					} else if (curBuildPage == 1) {
						int houseNum = curBuildOption + 20;
						print("houseNum: " + houseNum);
						tempObjectToPlace.SendMessage("SetHouseNum", houseNum);  
						townsfolkHouseObj[houseNum] = tempObjectToPlace;

						IndoorParentObj[houseNum] = Instantiate(Resources.Load<GameObject>("Indoor/" + GetIndoorName(houseNum)), new Vector3(10+(houseNum*5), 0, 0), Quaternion.identity);
						IndoorParentObj[houseNum].SetActive(false);
						discoverLevel[60+houseNum] = 2;
						// Index 85 is house 25 (60 + 25). Its shop is set up only the first time,
						// while generalShopLevel is still 0.
						if (60+houseNum == 85 && generalShopLevel == 0) {
							InitializeGeneralShop();
						}
					} else if (curBuildPage == 2) {
						// On page 2, options 5–7 mark the three outdoor structures through
						// GetDiscoverLevel, and doneDiscoverLevel keeps the index for the
						// edit-mode check below.
						if (curBuildOption == 5) {
							doneDiscoverLevel = GetDiscoverLevel("Mailbox");
							discoverLevel[doneDiscoverLevel] = 2;
						} else if (curBuildOption == 6) {
							doneDiscoverLevel = GetDiscoverLevel("Well");
							discoverLevel[doneDiscoverLevel] = 2;
						} else if (curBuildOption == 7) {
							doneDiscoverLevel = GetDiscoverLevel("Bulletin");
							discoverLevel[doneDiscoverLevel] = 2;
						}
					}

				}
			}

			print("SPAWNOBJECT can: " + can);
			print("itemstand[0]: " + itemStand[0]);
			
			if (can) {
				print("tempObjectToPlace.name " + tempObjectToPlace.name);
				ChargeBuildCost();
				tempObjectToPlace.transform.SetParent(null);
				// Sets z from y so that placed objects stack in order of their height on the map.
				tempObjectToPlace.transform.position = new Vector3(tileHoverObj.transform.position.x, tileHoverObj.transform.position.y, tileHoverObj.transform.position.y * 0.001f);
				editRoomSelector.transform.position = new Vector3(tempObjectToPlace.transform.position.x, tempObjectToPlace.transform.position.y + 0.2f, tempObjectToPlace.transform.position.y * 0.001f);
				tempObjectToPlace.GetComponent<Animation>().Play();
				ParticleEffect(tempObjectToPlace.transform.position);
				tempObjectToPlace.GetComponent<BoxCollider2D>().enabled = true;
				// Trees start at bloom level 3 and crops at 0. Both are stored in mapDataObj under
				// the cell's index, and crops also get their cell index through InitCrop.
				if (tempObjectToPlace.tag == "tree") {
					int trueTileIndex = GetTrueTileIndex(tempObjectToPlace.transform.position);
					bloomLevel[trueTileIndex] = 3;
					mapDataObj[trueTileIndex] = tempObjectToPlace;
				} else if (tempObjectToPlace.tag == "crop") {
					int trueTileIndex = GetTrueTileIndex(tempObjectToPlace.transform.position);
					bloomLevel[trueTileIndex] = 0;
					mapDataObj[trueTileIndex] = tempObjectToPlace;
					mapDataObj[trueTileIndex].SendMessage("InitCrop", new CropPackage(0, trueTileIndex));
				}

				// These cases place one item and then leave build mode. Structures, houses,
				// layer-25 objects, page 1 option 5, the three outdoor structures and any indoor
				// placement all do this.
				if (tempObjectToPlace.layer == 25 || tempObjectToPlace.tag == "house" || tempObjectToPlace.tag == "structure" || (curBuildOption == 5 && curBuildPage == 1) || doneDiscoverLevel == 105 || doneDiscoverLevel == 106 || doneDiscoverLevel == 107 || (isIndoor && curAction == 3) || (isIndoor && curAction == 4)) {

					if (doneDiscoverLevel == 105) {
						mailboxObj = tempObjectToPlace;

						// A mailbox placed while mail is waiting shows its marker at once.
						// DontRequireReceiver means no error if the object has no handler for it.
						if (mailList.Count > 0 && mailboxObj != null) {
							mailboxObj.SendMessage("EnableExcla", SendMessageOptions.DontRequireReceiver);
						}
					}
					tileHoverObj.gameObject.SetActive(false);
					editRoomSelector.SetActive(false);
					curActionObj.SetActive(false);
					building = false;
					menuBuildCost.SetActive(false);
					menuBuildOptions.SetActive(true);
					audio.PlayOneShot(popSound, MenuScript.soundEffectsVolume);
					inEditMode = true;
					tempObjectToPlace = null;
					menuBuildOptions.SetActive(true);
					RefreshBuildPanel();

					// Clearing the selection first makes sure the new button really gets selected,
					// even if it is the one that was selected before.
					eventSystem.SetSelectedGameObject(null);
					eventSystem.SetSelectedGameObject(GetNextActiveButton());
				} else {
					// Other placements, such as trees and crops, make a fresh copy of the same
					// option so the player can place again.
					tempObjectToPlace = null;
					GenerateTempObject(curBuildOption, curBuildPage);
				}
			}
		}
	}

	/// <summary>
	/// Moves the emitter to the cell's lookup point, 0.05 below v, at z = -3, then plays it.
	/// </summary>
	void ParticleWood(Vector3 v) {
		particleChopWoodObj.transform.position = new Vector3(v.x, v.y - 0.05f, -3);
		particleChopWood.Play();
	}
	void ParticleWater(Vector3 v) {
		particleWaterObj.transform.position = new Vector3(v.x, v.y - 0.05f, -3);
		particleWater.Play();
	}
	void ParticleEffect(Vector3 v) {
		particlePlaceTransform.position = new Vector3(v.x, v.y - 0.05f, -3);
		particlePlace.Play();
	}

	/// <summary>
	/// Gives the flat cell index shared by bloomLevel, chestRewardID, chestRewardQ and mapDataObj.
	/// </summary>
	private int GetTrueTileIndex(Vector3 p) {
		float xDif = (p.x ) * 10;
		float yDif = (p.y) * 10;
		// Worked example: the grid is 50 cells wide at 0.1 world units per cell, so p = (0.3,
		// -0.2) gives 24 + 3 + (25 - 2) * 50 = 1177. The result is rounded, so float error just
		// under a whole cell still gives that cell.
		float result = Mathf.Round(24 + xDif + ((25 + yDif) * 50));
		print("result: " + (int) result);
		return (int) result;
	}

	/// <summary>
	/// Drops the carried object on the cursor cell. Crops need soil here too, and without it the
	/// object stays carried.
	/// </summary>
	private void PlaceObject() {
		

		if (pickedUpObj.tag == "crop") {
			Vector2 hoverPosition = new Vector2(tileHoverObj.transform.position.x, tileHoverObj.transform.position.y - 0.05f);
			RaycastHit2D soilRayHit = Physics2D.Raycast(hoverPosition, Vector2.zero, 0f, 1 << 24);      // confirm tiled soil is there to plant
			if (soilRayHit) {

			} else {
				return;
			}
		}

		// Turns the stand colliders back on, undoing what PickupObject did for this object.
		if (pickedUpObj.name == "Marketplace") {
			EnableStandColliders();
		}
		pickedUpObj.transform.SetParent(null);
		pickedUpObj.GetComponent<BoxCollider2D>().enabled = true;
		// hoveringOverObj is set before SetWhiteSquare, so a single-cell object gets its move
		// arrow right away.
		hoveringOverObj = true;
		SetWhiteSquare (pickedUpObj.transform);
		pickedUpObj.transform.position = new Vector3(tileHoverObj.transform.position.x, tileHoverObj.transform.position.y, tileHoverObj.transform.position.y * 0.001f);
		// Writes the bloom and chest data saved by PickupObject into the new cell, so the object
		// keeps its state after the move.
		int trueTileIndex = GetTrueTileIndex(pickedUpObj.transform.position);
		bloomLevel[trueTileIndex] = pickedUpBloomLevel;
		chestRewardID[trueTileIndex] = pickedUpChestRewardID;
		chestRewardQ[trueTileIndex] = pickedUpChestRewardQ;
		print("placed bloom level: " + bloomLevel[trueTileIndex] + "    index: " + trueTileIndex);
		ParticleEffect(pickedUpObj.transform.position);
		pickedUpObj = null;
		audio.PlayOneShot(popSound, MenuScript.soundEffectsVolume);
		justPlacedPickedUpObject = true;
		editRoomSelectorSpriteAnimator.Play("HandOpen");
		SetWhiteSquareColor(0);
	}

	/// <summary>
	/// Picks up the object found by the objCheckRayHit field and attaches it to the player. Its
	/// per-cell data is saved and the old cell is cleared, so no data is left behind on the empty
	/// cell.
	/// </summary>
	private void PickupObject() {

		pickedUpObj = objCheckRayHit.collider.gameObject;
		int trueTileIndex = GetTrueTileIndex(pickedUpObj.transform.position);
		pickedUpBloomLevel = bloomLevel[trueTileIndex];
		pickedUpChestRewardID = chestRewardID[trueTileIndex];
		pickedUpChestRewardQ = chestRewardQ[trueTileIndex];
		if (pickedUpObj.name == "Marketplace") {
			DisableStandColliders();
		}
		bloomLevel[trueTileIndex] = 0;
		chestRewardID[trueTileIndex] = 0;
		chestRewardQ[trueTileIndex] = 0;
		print ("picked up bloom level: " + pickedUpBloomLevel + "    index: " + trueTileIndex);
		// The collider is turned off while the object is carried, so its own position does not
		// block checks.
		pickedUpObj.GetComponent<BoxCollider2D>().enabled = false;
		pickedUpObj.transform.SetParent(playerTransform);
		// The object is centred on the player in x and y, while its own z is kept.
		pickedUpObj.transform.localPosition = new Vector3(0, 0, pickedUpObj.transform.localPosition.z);
		editRoomSelectorSpriteAnimator.Play("HandClosed");
		DisableMoveArrows();
	}

	private void DisableMoveArrows() {
		for (int i = 0; i < moveArrowObj.Length; i++) {
			moveArrowObj[i].SetActive(false);
		}
	}

	/// <summary>
	/// Tints only the first active highlight square: 0 is white, 1 green and anything else red.
	/// </summary>
	private void SetWhiteSquareColor(int a) {
		if (a == 0) {
			// white
			for (int i = 0; i < whiteSquareSpriteObj.Length; i++) {
				if (whiteSquareSpriteObj[i].activeSelf) {
					whiteSquareSpriteObj[i].GetComponent<SpriteRenderer>().color = colorWhite;
					break;
				}
			}
		} else if (a == 1) {
			// green
			for (int i = 0; i < whiteSquareSpriteObj.Length; i++) {
				if (whiteSquareSpriteObj[i].activeSelf) {
					whiteSquareSpriteObj[i].GetComponent<SpriteRenderer>().color = colorGreen;
					break;
				}
			}
		} else {
			// red
			for (int i = 0; i < whiteSquareSpriteObj.Length; i++) {
				if (whiteSquareSpriteObj[i].activeSelf) {
					whiteSquareSpriteObj[i].GetComponent<SpriteRenderer>().color = colorRed;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Chooses the highlight by footprint, taking collider size × 10 as cells. For example, a 0.4 ×
	/// 0.3 collider is 4 × 3, which gives square 2. The code also places a move arrow where the
	/// mode allows one, then attaches the square to t.
	/// </summary>
	private void SetWhiteSquare(Transform t) {
		// pick correct square
		print("SET WHITE SQUARE  sizeX::" + t.GetComponent<BoxCollider2D>().size.x + " sizeY:" + t.GetComponent<BoxCollider2D>().size.y);
		float x = 10 * t.GetComponent<BoxCollider2D>().size.x;
		float y = 10 * t.GetComponent<BoxCollider2D>().size.y;
		print("SET WHITE SQUARE  X:" + x + " Y:" + y);

		// All four squares and arrows are hidden first, so only the one picked below stays
		// visible.
		for (int i = 0; i < 4; i ++) {
			whiteSquareSpriteObj[i].SetActive(false);
			moveArrowObj[i].SetActive(false);
		}
		if (x == 4 && y == 3) {
			whiteSquareSpriteObj[2].SetActive(true);

			// Move arrows show outdoors only in action 0, and indoors in any action except 4.
			if (!isIndoor && curAction == 0) {
				moveArrowObj[2].transform.position = t.position;
				moveArrowObj[2].SetActive(true);
			} else if (isIndoor && curAction != 4) {
				moveArrowObj[2].transform.position = t.position;
				moveArrowObj[2].SetActive(true);
			}

		} else if (x == 2 && y == 2) {
			whiteSquareSpriteObj[1].SetActive(true);

			if (!isIndoor && curAction == 0) {
				moveArrowObj[1].transform.position = t.position;
				moveArrowObj[1].SetActive(true);
			} else if (isIndoor && curAction != 4) {
				moveArrowObj[1].transform.position = t.position;
				moveArrowObj[1].SetActive(true);
			}
		} else if (x == 11 && y == 7) { 		// fence gate
			whiteSquareSpriteObj[3].SetActive(true);
			if (!isIndoor && curAction == 0) {
				moveArrowObj[3].transform.position = t.position;
				moveArrowObj[3].SetActive(true);
			}
		} else {
			whiteSquareSpriteObj[0].SetActive(true);
			if (!isIndoor && curAction == 0) {
				// The default square shows its arrow only while the cursor is over an object.
				if (hoveringOverObj) {
					moveArrowObj[0].transform.position = t.position;
					moveArrowObj[0].SetActive(true);
				}
			} else if (isIndoor && curAction != 4) {
				if (hoveringOverObj) {
					moveArrowObj[0].transform.position = t.position;
					moveArrowObj[0].SetActive(true);
				}
			}
		}
		// Parenting to t at the local origin makes the square move with the object.
		whiteSquareObj.transform.SetParent(t);
		whiteSquareObj.transform.localPosition = new Vector3(0f, 0f, 0f);
	}
}
