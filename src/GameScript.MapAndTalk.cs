/*
 * Builds the outdoor and indoor scenes from stored map strings, turns the live scene back into
 * those strings, and runs conversations with townsfolk. LoadMap reads the character layers of
 * mapData into nine tilemaps and reads the '/'-separated object lists into spawned or reused
 * GameObjects. ScanMapForObjects and ScanIndoorMapForObjects walk the same cell grids with point
 * raycasts to write those lists back, and DestroyMapObjects and WipeMap clear what LoadMap built.
 * Talk, Hangout and Compliment set the talking, interacting and menuOpen flags, then start a
 * coroutine that sets the portrait from the townsfolk ID, waits, and hands off to a phase
 * coroutine. Each phase either shows a line, runs a '#' command, or ends the conversation.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using System.Collections;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using TMPro;

/// <summary>
/// This script handles the main flow of gameplay and menu handling.
/// </summary>
public partial class GameScript : MonoBehaviour
{
	/// <summary>
	/// Each of the nine tile layers in mapData is 2500 characters long, indexed j + i*50 plus 2500
	/// times the layer number. For example, row 3, column 7 of the water layer (layer 1) is 7 + 150
	/// + 2500 = 2657.
	/// </summary>
	private void LoadMap()
	{
		print("LoadMap()");
		print(mapDataObjectString);
		int counter = 0;
		int y = 0;
		// The grid origin (-2.4, -2.5) and the 0.1 step are the same ones the scan and destroy
		// methods use, so an object placed at a cell here is found again by the raycast at that
		// cell.
		float x = -2.40f;
		float z = -2.50f;
		Vector3Int tpos;

		string[] mapDataObjString = mapDataObjectString.Split('/');
		string[] indoorMapDataObjString = indoorMapDataObjectString.Split('/');
		char sMapData;

		int fishCounter = 0;
		int bugCounter = 0;

		y = 0;
		for (int i = 0; i < 50; i++)
		{
			counter = 0;
			for (int j = 0; j < 50; j++)
			{
				// The 0.05 downward shift matches the -0.05 in the scan ray origins. This one cell
				// position is used for all nine tilemaps.
				tpos = tilemapElevationEdges1.WorldToCell(new Vector3(x + j * 0.1f, z + i * 0.1f, 0.0f)- new Vector3(0.0f, 0.05f, 0.0f));
               

				sMapData = mapData[j + (i * 50)];
				// A '1' places the tile and any other character clears the cell, so a load fully
				// overwrites what was there before.
				if (sMapData == '1')
				{
					tilemapFence.SetTile(tpos, tileFence);
				}
				else
				{
					tilemapFence.SetTile(tpos, null);
				}


				sMapData = mapData[j + (i * 50)+2500];
				if (sMapData == '1')
				{
					tilemapWater.SetTile(tpos, waterTile);
				}
				else
				{
					tilemapWater.SetTile(tpos, null);
				}

				sMapData = mapData[j + (i * 50)+5000];
                // Flooring has two variants: '1' selects flooringTile[0] and '2' selects
                // flooringTile[1].
                if (sMapData == '1')
                {

                    tilemapFlooring.SetTile(tpos, flooringTile[0]);
                }
                else if (sMapData == '2')
				{
					tilemapFlooring.SetTile(tpos, flooringTile[1]);
				}
				else
				{
					tilemapFlooring.SetTile(tpos, null);
				}


				sMapData = mapData[j + (i * 50)+7500];
				if (sMapData == '1')
				{
					tilemapTilledSoil.SetTile(tpos, tilledSoilTile);
				}
				else
				{
					tilemapTilledSoil.SetTile(tpos, null);
				}

				sMapData = mapData[j + (i * 50) + 10000];
				if (sMapData == '1')
				{
					tilemapElevationEdges1.SetTile(tpos, elevatedEdge1);
				}
				else
				{

					tilemapElevationEdges1.SetTile(tpos, null);
				}

				sMapData = mapData[j + (i * 50) + 12500];
				if (sMapData == '1')
				{
					tilemapElevationEdges2.SetTile(tpos, elevatedEdge2);
				}
				else
				{
					tilemapElevationEdges2.SetTile(tpos, null);
				}

				sMapData = mapData[j + (i * 50) + 15000];
				if (sMapData == '1')
				{
					tilemapElevationHeight1.SetTile(tpos, elevatedTile1);
				}
				else
				{
					tilemapElevationHeight1.SetTile(tpos, null);
				}

				sMapData = mapData[j + (i * 50) + 17500];
				if (sMapData == '1')
				{
					tilemapElevationHeight2.SetTile(tpos, elevatedTile2);
				}
				else
				{
					tilemapElevationHeight2.SetTile(tpos, null);
				}

				sMapData = mapData[j + (i * 50) + 20000];
				if (sMapData == '1')
				{
					tilemapStairs.SetTile(tpos, stairDirtTile);
				}
				else
				{
					tilemapStairs.SetTile(tpos, null);
				}
				//OBJECTS

				if (mapDataObjString[counter + (y * 50)] == "0")
				{
					// counter and y advance in step with j and i, so counter + y*50 is the same
					// cell index as j + i*50.
					mapDataObj[counter + (y * 50)] = null;
				}
				else
				{
					// z is the world y scaled by 0.001, giving each row its own depth. For
					// example, y = 10 gives world y -1.5 and z -0.0015.
					Vector3 tposC = new Vector3(-2.4f + (0.1f * counter), -2.5f + (0.1f * y), (-2.5f + (0.1f * y)) * 0.001f);
					if (mapDataObjString[counter + (y * 50)] == "Marketplace")
					{
						// The marketplace, town square and balloon platform are existing scene
						// objects. They are moved and activated rather than instantiated, and the
						// marketplace also refreshes its item stands.
						mapDataObj[counter + (y * 50)] = MarketplaceObj;
						mapDataObj[counter + (y * 50)].transform.position = tposC;
						mapDataObj[counter + (y * 50)].SetActive(true);
						RefreshItemStands();
					}
					else if (mapDataObjString[counter + (y * 50)] == "Town Square")
					{
						mapDataObj[counter + (y * 50)] = townSquareObj;
						mapDataObj[counter + (y * 50)].transform.position = tposC;
						mapDataObj[counter + (y * 50)].SetActive(true);
					}
					else if (mapDataObjString[counter + (y * 50)] == "Air Balloon Platform")
					{
						mapDataObj[counter + (y * 50)] = airBalloonPlatformObj;
						mapDataObj[counter + (y * 50)].transform.position = tposC;
						mapDataObj[counter + (y * 50)].SetActive(true);
					}
					else
					{
						// Any other name is loaded from Resources under "Object/". Resetting the
						// name removes the "(Clone)" suffix Unity adds, so the name checks below,
						// GetTownsfolkID and the next scan all see the plain stored name.
						mapDataObj[counter + (y * 50)] = (GameObject)Instantiate(Resources.Load("Object/" + mapDataObjString[counter + (y * 50)], typeof(GameObject)), tposC, Quaternion.identity);
						mapDataObj[counter + (y * 50)].name = mapDataObjString[counter + (y * 50)];
					}

					// Townsfolk are slotted by their ID from the object name, so an unknown name
					// lands in slot 0.
					if (mapDataObj[counter + (y * 50)].layer == 9)
					{
						spawnedTownsfolkObj[GetTownsfolkID(mapDataObj[counter + (y * 50)].name)] = mapDataObj[counter + (y * 50)].gameObject;
					}
					else if (mapDataObj[counter + (y * 50)].name == "Fish")
					{
						// Fish and bugs fill their arrays from index 0 in cell order, counting
						// only this load.
						spawnedFishObj[fishCounter] = mapDataObj[counter + (y * 50)].gameObject;
						fishCounter++;
					}
					else if (mapDataObj[counter + (y * 50)].name == "Mailbox")
					{
						mailboxObj = mapDataObj[counter + (y * 50)].gameObject;
					}
					else if (mapDataObj[counter + (y * 50)].name == "Bug")
					{
						spawnedBugObj[bugCounter] = mapDataObj[counter + (y * 50)].gameObject;
						bugCounter++;
					}
					else if (mapDataObj[counter + (y * 50)].tag == "tree")
					{
						// A tree whose bloomLevel is 99 is told to bloom, and is given its cell
						// index.
						if (bloomLevel[counter + (y * 50)] == 99)
						{
							mapDataObj[counter + (y * 50)].SendMessage("Bloom", counter + (y * 50));
						}
					}
					else if (mapDataObj[counter + (y * 50)].tag == "house")
					{
						// Each house gets an indoor prefab placed at x = 10 + houseNum*5, so
						// houseNum 3 sits at x 25. The prefab is kept inactive until entered.
						int houseNum = GetHouseNum(mapDataObj[counter + (y * 50)].name);
						
						townsfolkHouseObj[houseNum] = mapDataObj[counter + (y * 50)].gameObject;
						mapDataObj[counter + (y * 50)].SendMessage("SetHouseNum", houseNum);
						print(GetIndoorName(houseNum));
						IndoorParentObj[houseNum] = (GameObject)Instantiate(Resources.Load("Indoor/" + GetIndoorName(houseNum), typeof(GameObject)), new Vector3(10.0f + (houseNum * 5.0f), 0.0f, 0.0f), Quaternion.identity);
						IndoorParentObj[houseNum].SetActive(false);
					}
					else if (mapDataObj[counter + (y * 50)].tag == "structure")
					{
						int houseNum = GetHouseNum(mapDataObj[counter + (y * 50)].name);
						townsfolkHouseObj[houseNum] = mapDataObj[counter + (y * 50)].gameObject;
						mapDataObj[counter + (y * 50)].SendMessage("SetHouseNum", houseNum);
						string indoorName = GetIndoorName(houseNum);
						IndoorParentObj[houseNum] = (GameObject)Instantiate(Resources.Load("Indoor/" + indoorName, typeof(GameObject)), new Vector3(10.0f + (houseNum * 5.0f), 0.0f, 0.0f), Quaternion.identity);
						IndoorParentObj[houseNum].SetActive(false);
						// Two indoor names are also kept in dedicated fields for direct access
						// elsewhere.
						if (indoorName == "Lumber Mill Indoor")
						{
							lumberMillIndoorObj = IndoorParentObj[houseNum];
						} else if (indoorName == "Smelter Indoor")
						{
							smelterIndoorObj = IndoorParentObj[houseNum];
						}
					}
					
					// This is a separate check, not part of the chain above, so it runs whatever
					// branch was taken.
					if (mapDataObj[counter + (y * 50)].tag == "wood")
					{
						mapDataObj[counter + (y * 50)].SendMessage("SetBloomNumber", counter + (y * 50));
					}

					mapDataObj[counter + (y * 50)].transform.SetParent(Objects);
				}
				counter++;
			}
			y++;
		}
		// Crops are initialised only after every cell has been placed. Each gets its stored
		// bloomLevel and its cell index packed in a CropPackage.
		for (int i = 0; i < 2500; i++)
		{
			if (mapDataObj[i] != null)
			{
				if (mapDataObj[i].tag == "crop")
				{
					mapDataObj[i].SendMessage("InitCrop", new CropPackage(bloomLevel[i], i));
				}
			}
		}

		counter = 0;
		y = 0;

		// The indoor grid has 20 rooms of 6 rows by 9 columns (54 cells each), and room p starts
		// at x 9.6 + 5p. The index is j + p*54 + i*9, so room 2, row 1, column 4 is 4 + 108 + 9 =
		// 121.
		x = 9.6f;
		z = 0.1f;
		for (int p = 0; p < 20; p++)
		{
			y = 0;
			for (int i = 0; i < 6; i++)
			{
				counter = 0;
				for (int j = 0; j < 9; j++)
				{
					int target = j + (p * 54) + (i * 9);

					//OBJECTS
					Vector3 tposC = new Vector3(x + (0.1f * counter), z + (0.1f * y), (z + (0.1f * y)) * 0.001f);

					// A "0" leaves the slot empty. Every other name is instantiated from
					// Resources, with no reused scene objects indoors.
					if (indoorMapDataObjString[target] == "0")
					{
						indoorMapDataObj[target] = null;
					}
					else
					{
						print("Object/" + indoorMapDataObjString[target]);
						indoorMapDataObj[target] = (GameObject)Instantiate(Resources.Load("Object/" + indoorMapDataObjString[target], typeof(GameObject)), tposC, Quaternion.identity);
						indoorMapDataObj[target].name = indoorMapDataObjString[target];

						if (indoorMapDataObj[target].layer == 9)
						{
							// Like outdoor townsfolk, indoor townsfolk are slotted by their ID.
							spawnedTownsfolkObj[GetTownsfolkID(indoorMapDataObj[target].name)] = indoorMapDataObj[target].gameObject;
						}
					}
					counter++;
				}
				y++;//behind a little
			}
			// Each room is 5 units to the right of the previous one, the same spacing used when
			// placing the indoor prefabs.
			x += 5.0f;
		}

		// The mailbox marker follows whether any mail is waiting. It is skipped when no mailbox
		// was loaded.
		if (mailboxObj != null) {
			if (mailList.Count > 0) {
				mailboxObj.SendMessage ("EnableExcla");
			} else {
				mailboxObj.SendMessage ("DisableExcla");
			}
		}


		print("LoadedMap");
	}

	/// <summary>
	/// Clears all nine tilemaps over the same 50 by 50 cells, using the same cell math as LoadMap.
	/// Objects are left untouched.
	/// </summary>
	private void WipeMap()
	{
		print("WipeMap");
		float x = -2.40f;
		float z = -2.50f;
		Vector3Int tpos;
		for (int i = 0; i < 50; i++)
		{
			for (int j = 0; j < 50; j++)
			{
				tpos = tilemapElevationEdges1.WorldToCell(new Vector3(x + j * 0.1f, z + i * 0.1f, 0.0f)- new Vector3(0.0f, 0.05f, 0.0f));
				tilemapFence.SetTile(tpos, null);
				tilemapWater.SetTile(tpos, null);
				tilemapFlooring.SetTile(tpos, null);
				tilemapTilledSoil.SetTile(tpos, null);
				tilemapElevationEdges1.SetTile(tpos, null);
				tilemapElevationEdges2.SetTile(tpos, null);
				tilemapElevationHeight1.SetTile(tpos, null);
				tilemapElevationHeight2.SetTile(tpos, null);
				tilemapStairs.SetTile(tpos, null);
			}
		}
	}

	/// <summary>
	/// Produces the string LoadMap reads for indoor objects, with each cell adding "name/" or "0/".
	/// It checks 40 rooms of 54 cells, using the same indexing and room spacing as LoadMap.
	/// </summary>
	private string ScanIndoorMapForObjects()
	{
		print("ScanIndoorMapForObjects()");
		int counter = 0;
		int y = 0;
		float x = 9.60f;
		float z = 0.10f;
		string objs = string.Empty;
		for (int p = 0; p < 40; p++)
		{
			y = 0;
			for (int i = 0; i < 6; i++)
			{
				counter = 0;
				for (int j = 0; j < 9; j++)
				{
					Vector2 rayOrigin = new Vector2(x + (0.1f * counter), z + (0.1f * y) - 0.05f);
					// A zero direction with zero distance makes this a point test that returns
					// whatever collider covers rayOrigin on the masked layers.
					RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.zero, 0f, 33564160);

					int target = j + (p * 54) + (i * 9);
					if (hit)
					{
						objs = objs + hit.transform.gameObject.name + "/";

						indoorMapDataObj[target] = hit.transform.gameObject;
						// The hit object is deactivated so that later cells it also covers miss
						// it. A multi-cell object is therefore recorded once, at the first cell
						// scanned.
						indoorMapDataObj[target].SetActive(false);
					}
					else
					{
						objs += "0/";
						indoorMapDataObj[target] = null;
					}
					counter++;
				}
				y++;//behind a little
			}
			x += 5.0f;
		}

		// The second pass reactivates everything the first pass hid, once the whole string is
		// built.
		x = 9.6f;
		for (int p = 0; p < 40; p++)
		{
			y = 0;
			for (int i = 0; i < 6; i++)
			{
				counter = 0;
				for (int j = 0; j < 9; j++)
				{
					int target = j + (p * 54) + (i * 9);
					if (indoorMapDataObj[target] != null)
					{
						indoorMapDataObj[target].SetActive(true);
					}
					counter++;
				}
				y++;//behind a little
			}
			x += 5.0f;
		}


		return objs;
	}

	/// <summary>
	/// Serialises the outdoor 50 by 50 grid row by row from the bottom, which is the order LoadMap
	/// reads. The trailing "/" makes Split return 2501 parts, and only the first 2500 are used.
	/// </summary>
	private string ScanMapForObjects()
	{
		print("ScanMapForObjects();");
		int counter = 0;
		int y = 0;
		float x = -2.40f;
		float z = -2.50f;
		string objs = string.Empty;
		y = 0;
		for (int i = 0; i < 50; i++)
		{
			counter = 0;
			for (int j = 0; j < 50; j++)
			{
				Vector2 rayOrigin = new Vector2(x + (0.1f * counter), z + (0.1f * y) - 0.05f);
				RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.zero, 0f, 33564160);
				int target = j + (i * 50);
				if (hit)
				{
					objs = objs + hit.transform.gameObject.name + "/";

					mapDataObj[target] = hit.transform.gameObject;
					// Deactivating the object stops it from being hit again from neighbouring
					// cells, so a large object is listed only at its first cell.
					mapDataObj[target].SetActive(false);
					if (mapDataObj[target].tag == "tree" || mapDataObj[target].tag == "wood")
					{
						// Trees and wood with no bloom level yet start at 3.
						if (bloomLevel[target] == 0)
						{
							bloomLevel[target] = 3;
						}
					}
					else if (mapDataObj[target].name == "Chest")
					{
						// Chest rewards are assigned while cutsceneLevel[0] is still 0, storing an
						// id and a quantity per cell.
						if (cutsceneLevel[0] == 0)
						{
							ChestReward cr = GetStartingChest(startingChestCounter);

							chestRewardID[target] = cr.id;
							chestRewardQ[target] = cr.q;
						}
					}
				}
				else
				{
					objs += "0/";
					mapDataObj[target] = null;
				}
				counter++;
			}
			y++;//behind a little
		}

		y = 0;
		for (int i = 0; i < 50; i++)
		{
			counter = 0;
			for (int j = 0; j < 50; j++)
			{
				int target = j + (i * 50);
				if (mapDataObj[target] != null)
				{
					mapDataObj[target].SetActive(true);
				}
				counter++;
			}
			y++;//behind a little
		}

		print("ScanMapForObjects() string: " + objs);
		return objs;
	}

	/// <summary>
	/// Raycasts every outdoor cell. It leaves stands alone, deactivates layer-25 objects because
	/// they are reused scene objects, and destroys everything else, then does the same through
	/// mapDataObj and the indoor rooms.
	/// </summary>
	private void DestroyMapObjects()
	{
		print("DestroyMapObjects()");
		int counter = 0;
		int y = 0;
		float x = -2.40f;
		float z = -2.50f;
		string objs = string.Empty;
		y = 0;
		for (int i = 0; i < 50; i++)
		{
			counter = 0;
			for (int j = 0; j < 50; j++)
			{
				Vector2 rayOrigin = new Vector2(x + (0.1f * counter), z + (0.1f * y) - 0.05f);
				// The same layers ScanMapForObjects lists (9, 10, 13 and 25), so every listed object
				// is cleared before LoadMap builds the list again.
				RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.zero, 0f, 33564160);
				int target = j + (i * 50);
				if (hit)
				{
					if (hit.transform.gameObject.tag == "stand")
					{

					}
					else if (hit.transform.gameObject.layer == 25)
					{

						hit.transform.gameObject.SetActive(false);
					}
					else
					{

						Destroy(hit.transform.gameObject);
					}

				}
				else
				{


				}
				counter++;
			}
			y++;//behind a little
		}
		for (int i = 0; i < 2500; i++)
		{
			// This uses Unity's implicit bool check on the GameObject, which is false for a null
			// slot.
			if (mapDataObj[i])
			{
				if (mapDataObj[i].layer == 25)
				{
					// Reused scene objects are hidden and the slot is cleared instead of being
					// destroyed, so LoadMap can reuse them.
					if (mapDataObj[i].name == "Marketplace")
					{
						MarketplaceObj.SetActive(false);
					}
					else if (mapDataObj[i].name == "Town Square")
					{
						townSquareObj.SetActive(false);
					}

					mapDataObj[i] = null;
				}
				else
				{
					Destroy(mapDataObj[i]);
				}
			}
		}

		//DESTROYING HOUSE INDOORS
		counter = 0;
		y = 0;
		x = 9.20f;
		z = -0.30f;
		objs = string.Empty;
		for (int p = 0; p < 40; p++)
		{
			// Indoor parents are activated first because colliders on inactive objects are not hit
			// by the raycasts below.
			if (IndoorParentObj[p] != null)
			{
				IndoorParentObj[p].SetActive(true);
			}
		}

		for (int p = 0; p < 40; p++)
		{
			y = 0;
			for (int i = 0; i < 15; i++)
			{
				counter = 0;
				for (int j = 0; j < 15; j++)
				{
					Vector2 rayOrigin = new Vector2(x + (0.1f * counter), z + (0.1f * y) - 0.05f);
					RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.zero, 0f, 33564160);

					int target = j + (p * 225) + (i * 50);
					if (hit)
					{
						Destroy(hit.transform.gameObject);
					}
					else
					{


					}
					counter++;
				}
				y++;//behind a little
			}
			x += 10.0f;
		}
		x = 9.20f;
		for (int i = 0; i < 13500; i++)
		{
			if (indoorMapDataObj[i])
			{
				Destroy(indoorMapDataObj[i]);
			}
		}
		for (int p = 0; p < 40; p++)
		{
			// The indoor parents are destroyed last, after their contents have been cleared.
			Destroy(IndoorParentObj[p]);
		}
	}

	/// <summary>
	/// The destroyingChest flag ignores repeat calls until DestroyChest2 clears it 0.2 s later. The
	/// cell's reward id is zeroed so the reward is not given again.
	/// </summary>
	private void DestroyChest(GameObject g, int cell)
	{
		print("DestroyChest " + destroyingChest);

		if (!destroyingChest)
		{
			destroyingChest = true;
			g.SendMessage("DestroyChest");
			chestRewardID[cell] = 0;
			interacting = false;
			StartCoroutine(DestroyChest2());
		}
	}

	private IEnumerator DestroyChest2()
	{
		yield return new WaitForSeconds(0.2f);
		openingChest = false;
		destroyingChest = false;
		// The player's skin, hair and outfit animators are re-enabled together so the layered
		// sprites stay in sync.
		skinSpriteObj.GetComponent<Animator>().enabled = true;
		hairSpriteObj.GetComponent<Animator>().enabled = true;
		outfitSpriteObj.GetComponent<Animator>().enabled = true;
		interacting = false;
        AdjacentElevationCheck();
	}

	/// <summary>
	/// This is the reverse of GetTownsfolkID for IDs 1 to 15. Any other id returns an empty string.
	/// </summary>
	private string GetTownsfolkName(int id)
	{
		string s = string.Empty;
		switch (id)
		{
			case 1:
				s = "Willow";
				break;
			case 2:
				s = "Dalton";
				break;
			case 3:
				s = "Dudley";
				break;
			case 4:
				s = "Laura";
				break;
			case 5:
				s = "Bubsy";
				break;
			case 6:
				s = "Ash";
				break;
			case 7:
				s = "Lilith";
				break;
			case 8:
				s = "Zana";
				break;
			case 9:
				s = "Derric";
				break;
			case 10:
				s = "Toby";
				break;
			case 11:
				s = "Mel";
				break;
			case 12:
				s = "Nathan";
				break;
			case 13:
				s = "Maximilian";
				break;
			case 14:
				s = "Iris";
				break;
			case 15:
				s = "Otto";
				break;
		}
		return s;
	}

	/// <summary>
	/// Opens the talk panel under the player's own name with the portrait hidden. TalkToSelf2 then
	/// types the text.
	/// </summary>
	private void TalkToSelf(string s)
	{
		txtDialogueName.text = MenuScript.playerName;
		txtDialogueText.text = string.Empty;
		menuTalk.SetActive(true);

		portraitObj.SetActive(false);
		StartCoroutine(TalkToSelf2(s));
	}


	private IEnumerator TalkToSelf2(string s)
	{
		print("s: " + s);
		talkingToSelf = true;
		curDialogueText = s;
		Dialogue_Arrow.SetActive(false);
		// The text starts typing after 0.2 s, and continuing is only allowed 0.4 s after that, so
		// a held button cannot skip the line straight away.
		yield return new WaitForSeconds(0.2f);

		ShowDialogueCoroutine = ShowDialogue(s);
		StartCoroutine(ShowDialogueCoroutine);
		yield return new WaitForSeconds(0.4f);
		canContinueWithConversation = true;
	}

	/// <summary>
	/// bTalk's handler in the interact menu, and WillowCutscene's talk: a conversation with the
	/// townsfolk the player faces, keyed by the object's name.
	/// </summary>
	public void Talk()
	{
		audio.PlayOneShot(clickSelect, MenuScript.soundEffectsVolume);
		// For the townsfolk being hung out with, the button reads "Stop Hangout".
		if (hangingOut && adjacentObj[facingDir].name == curTownsfolkHangingOut)
		{
			StopHangout();
			return;
		}
		// The flags are set before the coroutine starts, so input stays blocked through the 0.55 s
		// wait in BeginTalk2.
		talking = true;
		interacting = true;
		menuOpen = true;
		BeginTalk(adjacentObj[facingDir].name);
	}

	/// <summary>
	/// A conversation with a named townsfolk, whichever way the player faces. Used by the
	/// cutscenes and by follow-up talks. "Willow0" is a dialogue key that BeginTalk2 handles.
	/// </summary>
	private void TalkToSpecificTownsfolk(string name)
	{
		talking = true;
		interacting = true;
		menuOpen = true;
		BeginTalk(name);
	}

	private void BeginTalk(string name)
	{
		StartCoroutine(BeginTalk2(name));
	}

	/// <summary>
	/// The Hang out button of menuInteract.
	/// </summary>
	public void Hangout()
	{
		audio.PlayOneShot(clickSelect, MenuScript.soundEffectsVolume);
		talking = true;
		interacting = true;
		menuOpen = true;
		BeginHangoutTalk(adjacentObj[facingDir].name);
	}

	/// <summary>
	/// The Compliment button of menuInteract.
	/// </summary>
	public void Compliment()
	{
		audio.PlayOneShot(clickSelect, MenuScript.soundEffectsVolume);
		talking = true;
		interacting = true;
		menuOpen = true;
		// complimenting marks the conversation as a compliment, separately from the other talk
		// flags.
		complimenting = true;
		BeginComplimentTalk(adjacentObj[facingDir].name);
	}

	/// <summary>
	/// The follower goes back to looking around where it stands.
	/// </summary>
	private void StopHangout()
	{
		// Clears the follower on the player and lets the townsfolk look around again. interacting
		// is not cleared here; DelayedSetInteracting is started instead.
		hangingOut = false;
		playerTransform.gameObject.SendMessage("SetFollower", null);
		hangOutObj.SendMessage("ResumeRandomLooking", SendMessageOptions.DontRequireReceiver);
		hangOutObj = null;
		curTownsfolkHangingOut = string.Empty;
		menuInteract.SetActive(false);
		menuOpen = false;
		StartCoroutine(DelayedSetInteracting());
	}

	private void BeginHangoutTalk(string name)
	{
		StartCoroutine(BeginHangoutTalk2(name));
	}

	private void BeginComplimentTalk(string name)
	{
		StartCoroutine(BeginComplimentTalk2(name));
	}

	/// <summary>
	/// "Willow0" is mapped to "Willow" for the ID, portrait and shown name. The original n is still
	/// passed to TalkPhase, so the dialogue lookup sees the key.
	/// </summary>
	private IEnumerator BeginTalk2(string n)
	{
		string name = n;
		if (n == "Willow0")
		{
			name = "Willow";

		}

		curTalkingNPC = GetTownsfolkID(name);

		// Any running blink coroutine is stopped before a new one starts, so only one blink loop
		// runs at a time.
		if (blinkCoroutine != null)
		{
			StopCoroutine(blinkCoroutine);
		}
		blinkCoroutine = Blink();

		StartCoroutine(blinkCoroutine);
		// The sprite arrays are indexed by townsfolk ID, so an unrecognised name uses entry 0.
		blinkObj.sprite = blinkSprite[curTalkingNPC];
		portrait.sprite = portraitSprite[curTalkingNPC];

		mouth.sprite = mouthSprite[curTalkingNPC];

		portraitObj.SetActive(true);

		blinkObj.gameObject.SetActive(false);
		mouth.gameObject.SetActive(false);
		curTownsfolkName = name;
		Dialogue_Arrow.SetActive(false);
		menuInteract.SetActive(false);
		txtDialogueName.text = name;

		txtDialogueText.text = string.Empty;
		menuTalk.SetActive(true);
		// The panel opens empty and the first line starts after 0.55 s.
		yield return new WaitForSeconds(0.55f);
		StartCoroutine(TalkPhase(n));
	}

	/// <summary>
	/// Same setup as BeginTalk2, but it marks hangoutTalking and continues in HangoutTalkPhase.
	/// There is no "Willow0" mapping here.
	/// </summary>
	private IEnumerator BeginHangoutTalk2(string name)
	{
		hangoutTalking = true;

		curTalkingNPC = GetTownsfolkID(name);

		if (blinkCoroutine != null)
		{
			StopCoroutine(blinkCoroutine);
		}
		blinkCoroutine = Blink();

		StartCoroutine(blinkCoroutine);
		blinkObj.sprite = blinkSprite[curTalkingNPC];
		portrait.sprite = portraitSprite[curTalkingNPC];

		mouth.sprite = mouthSprite[curTalkingNPC];

		portraitObj.SetActive(true);

		blinkObj.gameObject.SetActive(false);
		mouth.gameObject.SetActive(false);
		curTownsfolkName = name;
		Dialogue_Arrow.SetActive(false);
		menuInteract.SetActive(false);
		txtDialogueName.text = name;

		txtDialogueText.text = string.Empty;
		menuTalk.SetActive(true);
		yield return new WaitForSeconds(0.55f);
		StartCoroutine(HangoutTalkPhase(name));
	}

	/// <summary>
	/// Same setup again, continuing in ComplimentTalkPhase.
	/// </summary>
	private IEnumerator BeginComplimentTalk2(string name)
	{

		curTalkingNPC = GetTownsfolkID(name);

		if (blinkCoroutine != null)
		{
			StopCoroutine(blinkCoroutine);
		}
		blinkCoroutine = Blink();

		StartCoroutine(blinkCoroutine);
		blinkObj.sprite = blinkSprite[curTalkingNPC];
		portrait.sprite = portraitSprite[curTalkingNPC];

		mouth.sprite = mouthSprite[curTalkingNPC];

		portraitObj.SetActive(true);

		blinkObj.gameObject.SetActive(false);
		mouth.gameObject.SetActive(false);
		curTownsfolkName = name;
		Dialogue_Arrow.SetActive(false);
		menuInteract.SetActive(false);
		txtDialogueName.text = name;

		txtDialogueText.text = string.Empty;
		menuTalk.SetActive(true);
		yield return new WaitForSeconds(0.55f);
		StartCoroutine(ComplimentTalkPhase(name));
	}

	/// <summary>
	/// Returns 1 to 15 for the known names and 0 for any other string. LoadMap and the portrait
	/// setup use the result directly as an array index.
	/// </summary>
	private int GetTownsfolkID(string s)
	{
		int id = 0;
		switch (s)
		{
			case "Willow":
				id = 1;
				break;
			case "Dalton":
				id = 2;
				break;
			case "Dudley":
				id = 3;
				break;
			case "Laura":
				id = 4;
				break;
			case "Bubsy":
				id = 5;
				break;
			case "Ash":
				id = 6;
				break;
			case "Lilith":
				id = 7;
				break;
			case "Zana":
				id = 8;
				break;
			case "Derric":
				id = 9;
				break;
			case "Toby":
				id = 10;
				break;
			case "Mel":
				id = 11;
				break;
			case "Nathan":
				id = 12;
				break;
			case "Maximilian":
				id = 13;
				break;
			case "Iris":
				id = 14;
				break;
			case "Otto":
				id = 15;
				break;
		}

		print("returning id");
		return id;
	}

	/// <summary>
	/// Closes the conversation and re-runs the elevation and adjacency checks. ResumeRandomLooking
	/// is sent both before and after the checks, so the object faced before and the one found after
	/// both receive it when they differ.
	/// </summary>
	private void DoneTalking()
	{
		print("DoneTalking");
		menuTalk.SetActive(false);
		if (adjacentObj[facingDir] != null)
		{
			adjacentObj[facingDir].SendMessage("ResumeRandomLooking", SendMessageOptions.DontRequireReceiver);
		}
		tdc = 0;
		if (blinkCoroutine != null)
		{
			StopCoroutine(blinkCoroutine);
		}

		talkPhasing = false;
        SetElevation();
        AdjacentObjectCheck();
		AdjacentElevationCheck();
		if (adjacentObj[facingDir] != null)
		{
			adjacentObj[facingDir].SendMessage("ResumeRandomLooking", SendMessageOptions.DontRequireReceiver);
		}
		talking = false;
		interacting = false;
		menuOpen = false;
		talkingToSelf = false;
		willowBedCutscene = false;
		// Any heart experience queued during the talk is granted only once the flags are cleared.
		if (townsfolkToAddHeartEXP != 0)
		{
			AddHeartEXP();
		}
	}

	/// <summary>
	/// Handles one dialogue step per call. "*" or an empty string ends the talk, and each '#'
	/// command acts on the speaker and then calls TalkPhase again for the next entry. Any other
	/// text is shown, and continuing is allowed 0.4 s later.
	/// </summary>
	private IEnumerator TalkPhase(string name)
	{
		talkPhasing = true;
		
		print("TalkPhase name:" + name);
		// The bed-cutscene flag swaps in the "Willow0" dialogue key. DoneTalking clears the flag.
		if (name == "Willow" && willowBedCutscene)
		{
			name = "Willow0";
		}
		curDialogueText = dialogue.GetDialogueText(name);
		txtDialogueText.text = string.Empty;
		lastTownsfolkInteractedWith = name;
		if (curDialogueText == "*"||curDialogueText==string.Empty)
		{
			DoneTalking();
		}else if (curDialogueText == "#moveDown")
		{
			StartCoroutine(Move(spawnedTownsfolkObj[GetTownsfolkID(curTownsfolkName)], new string[] { "Down" }));
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(TalkPhase(curTownsfolkName));
		}
		else if (curDialogueText == "#moveLeft")
		{
			StartCoroutine(Move(spawnedTownsfolkObj[GetTownsfolkID(curTownsfolkName)], new string[] { "Left" }));
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(TalkPhase(curTownsfolkName));
		}
		else if (curDialogueText == "#moveUp")
		{
			StartCoroutine(Move(spawnedTownsfolkObj[GetTownsfolkID(curTownsfolkName)], new string[] { "Up" }));
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(TalkPhase(curTownsfolkName));
		}
		else if (curDialogueText == "#moveRight")
		{
			StartCoroutine(Move(spawnedTownsfolkObj[GetTownsfolkID(curTownsfolkName)], new string[] { "Right" }));
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(TalkPhase(curTownsfolkName));
		}
		else if (curDialogueText == "#faceDown")
		{
			StartCoroutine(Move(spawnedTownsfolkObj[GetTownsfolkID(curTownsfolkName)], new string[] { "FaceDown" }));
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(TalkPhase(curTownsfolkName));
		}
		else if (curDialogueText == "#faceLeft")
		{
			StartCoroutine(Move(spawnedTownsfolkObj[GetTownsfolkID(curTownsfolkName)], new string[] { "FaceLeft" }));
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(TalkPhase(curTownsfolkName));
		}
		else if (curDialogueText == "#faceUp")
		{
			StartCoroutine(Move(spawnedTownsfolkObj[GetTownsfolkID(curTownsfolkName)], new string[] { "FaceUp" }));
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(TalkPhase(curTownsfolkName));
		}
		else if (curDialogueText == "#faceRight")
		{
			StartCoroutine(Move(spawnedTownsfolkObj[GetTownsfolkID(curTownsfolkName)], new string[] { "FaceRight" }));
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(TalkPhase(curTownsfolkName));
		}else if (curDialogueText == "#?")
		{
			QuestionMark(spawnedTownsfolkObj[GetTownsfolkID(curTownsfolkName)]);
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(TalkPhase(curTownsfolkName));
		}
		else if (curDialogueText == "#!")
		{
			Exclamation(spawnedTownsfolkObj[GetTownsfolkID(curTownsfolkName)]);
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(TalkPhase(curTownsfolkName));
		}
		else if (curDialogueText == "#unlock")
		{
			// This only hides the panel. The conversation is not ended through DoneTalking here.
			menuTalk.SetActive(false);
		}
		else if (curDialogueText == "#input_Littlewood")
		{
			menuTalk.SetActive(false);
			tdc = 0;
			// keyboardTag records which prompt opened the keyboard, so the entered text can be
			// matched to it.
			keyboardTag = "#input_Littlewood";
			OpenKeyboard("Littlewood");
		}
		else if (curDialogueText == "#input_Title")
		{
			menuTalk.SetActive(false);
			tdc = 0;
			keyboardTag="#input_Title";
			OpenKeyboard("Mayor");
		}
		else if (curDialogueText == "#surprised")
		{
			// The next step starts after 0.25 s and the Surprised reaction plays 0.25 s after
			// that, so the reaction overlaps the new line.
			yield return new WaitForSeconds(0.25f);
			StartCoroutine(TalkPhase(curTownsfolkName));
			yield return new WaitForSeconds(0.25f);
			spawnedTownsfolkObj[GetTownsfolkID(curTownsfolkName)].SendMessage("Surprised");
		}
		else if (curDialogueText == "#LauraDisappear")
		{
			FadeOutFast();
			StartCoroutine(LauraDisappear());
		}
		else
		{
			ShowDialogueCoroutine = ShowDialogue(curDialogueText);
			StartCoroutine(ShowDialogueCoroutine);
			yield return new WaitForSeconds(0.4f);
			canContinueWithConversation = true;
		}
	}

	/// <summary>
	/// Hides the panel, moves townsfolk slot 4 to y 99 under the fade, then fades back in and ends
	/// the talk.
	/// </summary>
	private IEnumerator LauraDisappear()
	{
		menuTalk.SetActive(false);
		yield return new WaitForSeconds(0.6f);
		spawnedTownsfolkObj[4].transform.position = new Vector3(0,99,0);
		yield return new WaitForSeconds(0.6f);
		FadeInFast();
		DoneTalking();
	}

	/// <summary>
	/// When the hangout text runs out, the faced townsfolk becomes the player's follower and the
	/// flags are cleared. interacting is left to DelayedSetInteracting. Otherwise the line is shown
	/// and continuing is allowed after 0.4 s.
	/// </summary>
	private IEnumerator HangoutTalkPhase(string name)
	{
		talkPhasing = true;
		curDialogueText = dialogue.GetHangoutText(name);
		txtDialogueText.text = string.Empty;
		lastTownsfolkInteractedWith = name;
		if (curDialogueText == "*" || curDialogueText == string.Empty)
		{
			hangingOut = true;
			hangOutObj = adjacentObj[facingDir];
			curTownsfolkHangingOut = hangOutObj.name;
			adjacentObj[facingDir].SendMessage("InitAsFollower");
			playerTransform.gameObject.SendMessage("SetFollower", adjacentObj[facingDir]);
			menuTalk.SetActive(false);
			StartCoroutine(DelayedSetInteracting());
			talkPhasing = false;
			hangoutTalking = false;
			talking = false;
			menuOpen = false;
		}
		else
		{
			ShowDialogueCoroutine = ShowDialogue(curDialogueText);
			StartCoroutine(ShowDialogueCoroutine);
			yield return new WaitForSeconds(0.4f);
			canContinueWithConversation = true;
		}
	}
}
