/*
 * Runs the player's timed gathering actions and the bookkeeping they feed. Each action coroutine
 * freezes the three layered character Animators and picks pose frames by facingDir, with 0.2s
 * between frames, then acts on adjacentObj[facingDir] either directly or through SendMessage. The
 * weeding, crop, chopping and bug coroutines then restore animation and clear interacting; chest
 * opening and fishing end with the pose still held. Rewards go through AddItem, which updates
 * inventory and a single pickup notification. That notification's running total and 3-second
 * dismissal are shared through showingAddItemID, addItemRunningTotal and disableAddItemCoroutine.
 * AddEXP and AddDayEXP track hobby experience and daily fatigue, and the fatigue thresholds start
 * night, a warning and sleep.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using System.Collections;
using System.IO.Compression;
using cakeslice;

public partial class GameScript : MonoBehaviour {

	/// <summary>
	/// Harvests the weed at adjacentObj[facingDir]: a windup frame, 0.2s, then the reward and
	/// removal, a follow-through frame and another 0.2s. If facingDir is outside 0 to 3, no branch
	/// matches, so nothing is granted, but animation is still restored and the 3 fatigue is still
	/// charged.
	/// </summary>
	IEnumerator PickUpWeeds() {

		// The Animators are switched off so they don't overwrite the frames that SetSpriteIndex
		// sets by hand; the end of this method turns them back on.
		skinSpriteObj.GetComponent<Animator>().enabled = false;
		hairSpriteObj.GetComponent<Animator>().enabled = false;
		outfitSpriteObj.GetComponent<Animator>().enabled = false;

		if (facingDir == 0 ) {
			SetSpriteIndex(1);

			yield return new WaitForSeconds(0.2f);

			// Each weed gives one of item 100 and one EXP in hobby 0, before the weed object is
			// destroyed.
			AddItem(100,1);
			AddEXP(0,1);

			SpawnItemSprite(100,adjacentObj[facingDir].transform.position);
			Destroy(adjacentObj[facingDir]);
			audio.PlayOneShot(weedSound, MenuScript.soundEffectsVolume); 
			SetSpriteIndex(2);
			yield return new WaitForSeconds(0.2f);
		}  else if (facingDir == 1) {
			SetSpriteIndex(10);
			yield return new WaitForSeconds(0.2f);
			AddItem(100,1);
			AddEXP(0,1);
			SpawnItemSprite(100,adjacentObj[facingDir].transform.position);
			Destroy(adjacentObj[facingDir]);
			audio.PlayOneShot(weedSound, MenuScript.soundEffectsVolume); 
			SetSpriteIndex(11);
			yield return new WaitForSeconds(0.2f);
		} else if (facingDir == 2) {
			SetSpriteIndex(5);
			yield return new WaitForSeconds(0.2f);
			AddItem(100,1);
			AddEXP(0,1);
			SpawnItemSprite(100,adjacentObj[facingDir].transform.position);
			Destroy(adjacentObj[facingDir]);
			audio.PlayOneShot(weedSound, MenuScript.soundEffectsVolume); 
			SetSpriteIndex(4);
			yield return new WaitForSeconds(0.2f);
			axeObj.SetActive(false);
		} else if (facingDir == 3) {
			SetSpriteIndex(8);
			yield return new WaitForSeconds(0.2f);
			AddItem(100,1);
			AddEXP(0,1);
			SpawnItemSprite(100,adjacentObj[facingDir].transform.position);
			Destroy(adjacentObj[facingDir]);
			audio.PlayOneShot(weedSound, MenuScript.soundEffectsVolume); 
			SetSpriteIndex(7);
			yield return new WaitForSeconds(0.2f);
			axeObj.SetActive(false);
		}
		skinSpriteObj.GetComponent<Animator>().enabled = true;
		hairSpriteObj.GetComponent<Animator>().enabled = true;
		outfitSpriteObj.GetComponent<Animator>().enabled = true;
		yield return new WaitForSeconds(0.05f);
		interacting = false;
		// Weeding costs 3 fatigue. This runs after interacting is cleared, so reaching sleep here
		// keeps it locked.
		AddDayEXP(3);
		// Runs last, well after the weed was destroyed, so the check sees the tile as it is now.
		AdjacentElevationCheck();
	}

	/// <summary>
	/// Opens chest g and grants its stored reward, using the same per-direction frame pairs as
	/// weeding. openingChest lets only a call made while it is false grant anything; it is set here
	/// and not cleared in this method, so later calls just play the pose. The Animators stay
	/// disabled and interacting is left unchanged when this returns.
	/// </summary>
	IEnumerator OpenChest(GameObject g) {
		
		skinSpriteObj.GetComponent<Animator>().enabled = false;
		hairSpriteObj.GetComponent<Animator>().enabled = false;
		outfitSpriteObj.GetComponent<Animator>().enabled = false;

		if (facingDir == 0 ) {
			SetSpriteIndex(1);
			yield return new WaitForSeconds(0.2f);

			if (openingChest == false) {
				openingChest = true;
				curChestObj = g;
				// Chest contents are looked up by the chest's tile index in the parallel arrays
				// chestRewardID and chestRewardQ; curChestObj and curChestIndex keep this chest
				// for other code.
				int tileIndex = GetTrueTileIndex(g.transform.position);
				curChestIndex = tileIndex;

				audio.PlayOneShot(chestSound, MenuScript.soundEffectsVolume); 

				// An id of 0 is labelled "Dewdrop" instead of going through GetItemName, yet id 0
				// still indexes itemSprite and is still passed to AddItem below.
				if (chestRewardID[tileIndex] > 0) {
					chestRewardName = GetItemName( chestRewardID[tileIndex] );
				} else {
					chestRewardName = "Dewdrop";
				}

				//Send Message to Chest to open
				int rewardID = chestRewardID[tileIndex];
				int rewardQ = chestRewardQ[tileIndex];
				// The chest receives the reward's sprite; SendMessage with default options needs
				// some component on it to handle OpenChest, or Unity logs an error.
				curChestObj.SendMessage("OpenChest",itemSprite[ rewardID ]);
				AddItem(rewardID,rewardQ);
			}

			SetSpriteIndex(2);
			yield return new WaitForSeconds(0.2f);
		}  else if (facingDir == 1) {
			SetSpriteIndex(10);
			yield return new WaitForSeconds(0.2f);
			if (openingChest == false) {
				openingChest = true;
				curChestObj = g;
				int tileIndex = GetTrueTileIndex(g.transform.position);
				curChestIndex = tileIndex;

				audio.PlayOneShot(chestSound, MenuScript.soundEffectsVolume); 

				if (chestRewardID[tileIndex] > 0) {
					chestRewardName = GetItemName( chestRewardID[tileIndex] );
				} else {
					chestRewardName = "Dewdrop";
				}

				//Send Message to Chest to open
				int rewardID = chestRewardID[tileIndex];
				int rewardQ = chestRewardQ[tileIndex];				
				curChestObj.SendMessage("OpenChest",itemSprite[ rewardID ]);
				AddItem(rewardID,rewardQ);
			}

			SetSpriteIndex(11);
			yield return new WaitForSeconds(0.2f);
		} else if (facingDir == 2) {
			SetSpriteIndex(5);
			yield return new WaitForSeconds(0.2f);
			if (openingChest == false) {
				openingChest = true;
				curChestObj = g;
				int tileIndex = GetTrueTileIndex(g.transform.position);
				curChestIndex = tileIndex;

				audio.PlayOneShot(chestSound, MenuScript.soundEffectsVolume); 

				if (chestRewardID[tileIndex] > 0) {
					chestRewardName = GetItemName( chestRewardID[tileIndex] );
				} else {
					chestRewardName = "Dewdrop";
				}

				//Send Message to Chest to open
				int rewardID = chestRewardID[tileIndex];
				int rewardQ = chestRewardQ[tileIndex];				
				curChestObj.SendMessage("OpenChest",itemSprite[ rewardID ]);
				AddItem(rewardID, rewardQ);
			}
			SetSpriteIndex(4);
			yield return new WaitForSeconds(0.2f);
		} else if (facingDir == 3) {
			SetSpriteIndex(8);
			yield return new WaitForSeconds(0.2f);
			if (openingChest == false) {
				openingChest = true;
				curChestObj = g;
				int tileIndex = GetTrueTileIndex(g.transform.position);
				curChestIndex = tileIndex;

				audio.PlayOneShot(chestSound, MenuScript.soundEffectsVolume); 

				if (chestRewardID[tileIndex] > 0) {
					chestRewardName = GetItemName( chestRewardID[tileIndex] );
				} else {
					chestRewardName = "Dewdrop";
				}
				//Send Message to Chest to open
				int rewardID = chestRewardID[tileIndex];
				int rewardQ = chestRewardQ[tileIndex];				
				curChestObj.SendMessage("OpenChest",itemSprite[ rewardID ]);
				AddItem(rewardID,rewardQ);
			}
			SetSpriteIndex(7);
			yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// Hits the crop at adjacentObj[facingDir] and leaves the outcome to whatever handles Request
	/// on that object. Unlike weeding, it grants no item or EXP itself and charges no fatigue. The
	/// frame pairs match weeding's, and facings 2 and 3 also hide axeObj.
	/// </summary>
	IEnumerator PickCrop() {
		
		skinSpriteObj.GetComponent<Animator>().enabled = false;
		hairSpriteObj.GetComponent<Animator>().enabled = false;
		outfitSpriteObj.GetComponent<Animator>().enabled = false;

		if (facingDir == 0 ) {
			SetSpriteIndex(1);

			yield return new WaitForSeconds(0.2f);
			audio.PlayOneShot(treeSound, MenuScript.soundEffectsVolume); 
			ParticleWood(adjacentObj[facingDir].transform.position);
			adjacentObj[facingDir].SendMessage("Request");
			SetSpriteIndex(2);
			yield return new WaitForSeconds(0.2f);
		}  else if (facingDir == 1) {
			SetSpriteIndex(10);
			yield return new WaitForSeconds(0.2f);
			ParticleWood(adjacentObj[facingDir].transform.position);
			audio.PlayOneShot(treeSound, MenuScript.soundEffectsVolume);
			adjacentObj[facingDir].SendMessage("Request");
			SetSpriteIndex(11);
			yield return new WaitForSeconds(0.2f);
		} else if (facingDir == 2) {
			SetSpriteIndex(5);
			yield return new WaitForSeconds(0.2f);
			ParticleWood(adjacentObj[facingDir].transform.position);
			audio.PlayOneShot(treeSound, MenuScript.soundEffectsVolume);
			adjacentObj[facingDir].SendMessage("Request");
			SetSpriteIndex(4);
			yield return new WaitForSeconds(0.2f);
			axeObj.SetActive(false);
		} else if (facingDir == 3) {
			SetSpriteIndex(8);
			yield return new WaitForSeconds(0.2f);
			ParticleWood(adjacentObj[facingDir].transform.position);
			audio.PlayOneShot(treeSound, MenuScript.soundEffectsVolume);
			adjacentObj[facingDir].SendMessage("Request");
			SetSpriteIndex(7);
			yield return new WaitForSeconds(0.2f);
			axeObj.SetActive(false);
		}

		skinSpriteObj.GetComponent<Animator>().enabled = true;
		hairSpriteObj.GetComponent<Animator>().enabled = true;
		outfitSpriteObj.GetComponent<Animator>().enabled = true;
		yield return new WaitForSeconds(0.05f);
		interacting = false;
	}

	/// <summary>
	/// Swings the axe at adjacentObj[facingDir]. For the raise and strike the axe uses
	/// axeSprite[2*facingDir] and [2*facingDir+1], and the character shows the weeding frame pairs
	/// in reverse order, e.g. facing 2 shows 4 then 5.
	/// </summary>
	IEnumerator ChopWood() {
		axeObj.SetActive(true);

		skinSpriteObj.GetComponent<Animator>().enabled = false;
		hairSpriteObj.GetComponent<Animator>().enabled = false;
		outfitSpriteObj.GetComponent<Animator>().enabled = false;
		
		if (facingDir == 0 ) {
			SetSpriteIndex(2);
			// A z of -0.001 or +0.001 sets the axe's depth against the character sprites; facing 2
			// switches it to +0.001 mid-swing.
			axeObj.transform.localPosition = new Vector3(0,-0.06f,-0.001f);
			axeObj.GetComponent<SpriteRenderer>().sprite = axeSprite[0];
			
			yield return new WaitForSeconds(0.2f);
			audio.PlayOneShot(chopSound, MenuScript.soundEffectsVolume); 
			ParticleWood(adjacentObj[facingDir].transform.position);
			// Request is sent only after the 0.2s windup, so the hit lands together with the
			// strike frame.
			adjacentObj[facingDir].SendMessage("Request");
			
			axeObj.GetComponent<SpriteRenderer>().sprite = axeSprite[1];

			SetSpriteIndex(1);			
			yield return new WaitForSeconds(0.2f);
			axeObj.SetActive(false);
		}  else if (facingDir == 1) {
			axeObj.transform.localPosition = new Vector3(0,-0.06f,0.001f);			
			axeObj.GetComponent<SpriteRenderer>().sprite = axeSprite[2];
			SetSpriteIndex(11);
			
			yield return new WaitForSeconds(0.2f);
			ParticleWood(adjacentObj[facingDir].transform.position);
			audio.PlayOneShot(chopSound, MenuScript.soundEffectsVolume);
			adjacentObj[facingDir].SendMessage("Request");
			
			axeObj.GetComponent<SpriteRenderer>().sprite = axeSprite[3];
			
			SetSpriteIndex(10);			
			yield return new WaitForSeconds(0.2f);
			axeObj.SetActive(false);
		} else if (facingDir == 2) {
			axeObj.transform.localPosition = new Vector3(0,-0.06f,-0.001f);
			axeObj.GetComponent<SpriteRenderer>().sprite = axeSprite[4];
			SetSpriteIndex(4);
			
			yield return new WaitForSeconds(0.2f);
			ParticleWood(adjacentObj[facingDir].transform.position);
			audio.PlayOneShot(chopSound, MenuScript.soundEffectsVolume);
			adjacentObj[facingDir].SendMessage("Request");
			axeObj.transform.localPosition = new Vector3(0,-0.06f,0.001f);
			axeObj.GetComponent<SpriteRenderer>().sprite = axeSprite[5];
			SetSpriteIndex(5);			
			yield return new WaitForSeconds(0.2f);
			axeObj.SetActive(false);
		} else if (facingDir == 3) {
			axeObj.transform.localPosition = new Vector3(0,-0.06f,0.001f);
			axeObj.GetComponent<SpriteRenderer>().sprite = axeSprite[6];
			SetSpriteIndex(7);
			yield return new WaitForSeconds(0.2f);
			ParticleWood(adjacentObj[facingDir].transform.position);
			audio.PlayOneShot(chopSound, MenuScript.soundEffectsVolume);
			adjacentObj[facingDir].SendMessage("Request");
			axeObj.GetComponent<SpriteRenderer>().sprite = axeSprite[7];
			SetSpriteIndex(8);			
			yield return new WaitForSeconds(0.2f);
			axeObj.SetActive(false);
		}

		skinSpriteObj.GetComponent<Animator>().enabled = true;
		hairSpriteObj.GetComponent<Animator>().enabled = true;
		outfitSpriteObj.GetComponent<Animator>().enabled = true;

		// The check runs 0.1s later, after interacting is cleared at 0.05s, so it sees the object
		// after it has handled Request.
		StartCoroutine(DelayedAdjacentObjectCheck(0.1f));
		yield return new WaitForSeconds(0.05f);
		interacting = false;
	}

	/// <summary>
	/// Shows frame a on all three layers at once, so skinSprite, hairSprite and outfitSprite must
	/// share frame numbering and each must hold index a.
	/// </summary>
	void SetSpriteIndex(int a) {
		skinSpriteObj.sprite = skinSprite[a];
		hairSpriteObj.sprite = hairSprite[a];
		outfitSpriteObj.sprite = outfitSprite[a];
	}

	/// <summary>
	/// Swings the net at adjacentObj[facingDir] with the same layout, sprite indexing and frame
	/// order as ChopWood. The differences are a z offset of 0.0001 and a 0.1s wait before
	/// interacting clears, so the clear and the delayed adjacency check fall together.
	/// </summary>
	IEnumerator CatchBug() {
		bugNetObj.SetActive(true);

		skinSpriteObj.GetComponent<Animator>().enabled = false;
		hairSpriteObj.GetComponent<Animator>().enabled = false;
		outfitSpriteObj.GetComponent<Animator>().enabled = false;
		
		if (facingDir == 0 ) {
			SetSpriteIndex(2);
			bugNetObj.transform.localPosition = new Vector3(0,-0.06f,-0.0001f);
			bugNetObj.GetComponent<SpriteRenderer>().sprite = bugNetSprite[0];
			
			yield return new WaitForSeconds(0.2f);
			audio.PlayOneShot(bugNetSound, MenuScript.soundEffectsVolume);
			adjacentObj[facingDir].SendMessage("Request");
			
			bugNetObj.GetComponent<SpriteRenderer>().sprite = bugNetSprite[1];
			
			SetSpriteIndex(1);			
			yield return new WaitForSeconds(0.2f);
			bugNetObj.SetActive(false);

		}  else if (facingDir == 1) {
			bugNetObj.transform.localPosition = new Vector3(0,-0.06f,0.0001f);			
			bugNetObj.GetComponent<SpriteRenderer>().sprite = bugNetSprite[2];
			SetSpriteIndex(11);
			
			yield return new WaitForSeconds(0.2f);
			audio.PlayOneShot(bugNetSound, MenuScript.soundEffectsVolume);
			adjacentObj[facingDir].SendMessage("Request");
		
			bugNetObj.GetComponent<SpriteRenderer>().sprite = bugNetSprite[3];
			
			SetSpriteIndex(10);			
			yield return new WaitForSeconds(0.2f);
			bugNetObj.SetActive(false);

		} else if (facingDir == 2) {
			bugNetObj.transform.localPosition = new Vector3(0,-0.06f,-0.0001f);
			bugNetObj.GetComponent<SpriteRenderer>().sprite = bugNetSprite[4];
			SetSpriteIndex(4);
			
			yield return new WaitForSeconds(0.2f);
			audio.PlayOneShot(bugNetSound, MenuScript.soundEffectsVolume);
			adjacentObj[facingDir].SendMessage("Request");
			
			bugNetObj.transform.localPosition = new Vector3(0,-0.06f,0.0001f);
			bugNetObj.GetComponent<SpriteRenderer>().sprite = bugNetSprite[5];
			SetSpriteIndex(5);			
			yield return new WaitForSeconds(0.2f);
			bugNetObj.SetActive(false);

		} else if (facingDir == 3) {
			bugNetObj.transform.localPosition = new Vector3(0,-0.06f,0.0001f);
			bugNetObj.GetComponent<SpriteRenderer>().sprite = bugNetSprite[6];
			SetSpriteIndex(7);
			yield return new WaitForSeconds(0.2f);
			audio.PlayOneShot(bugNetSound, MenuScript.soundEffectsVolume);
			adjacentObj[facingDir].SendMessage("Request");
			
			bugNetObj.GetComponent<SpriteRenderer>().sprite = bugNetSprite[7];
			SetSpriteIndex(8);			
			yield return new WaitForSeconds(0.2f);
			bugNetObj.SetActive(false);
		}

		skinSpriteObj.GetComponent<Animator>().enabled = true;
		hairSpriteObj.GetComponent<Animator>().enabled = true;
		outfitSpriteObj.GetComponent<Animator>().enabled = true;

		StartCoroutine(DelayedAdjacentObjectCheck(0.1f));
		yield return new WaitForSeconds(0.1f);
		interacting = false;
	}

	/// <summary>
	/// Casts the line: after the 0.2s windup the bobber drops 0.2 units in the facing direction,
	/// which puts facing 0 below the player, 1 to the left, 2 above and 3 to the right. Any fish
	/// already under the bobber is sent RunAway. The candidate from GetPotentialCatch is then
	/// stored and told where the bobber is. The rod, bobber and held pose stay up when this
	/// returns.
	/// </summary>
	IEnumerator Fishing() {
		fishingRodObj.SetActive(true);

		skinSpriteObj.GetComponent<Animator>().enabled = false;
		hairSpriteObj.GetComponent<Animator>().enabled = false;
		outfitSpriteObj.GetComponent<Animator>().enabled = false;
		
		if (facingDir == 0 ) {

			SetSpriteIndex(2);
			fishingRodObj.transform.localPosition = new Vector3(0,-0.06f,-0.0001f);
			fishingRodObj.GetComponent<SpriteRenderer>().sprite = fishingRodSprite[0];
			
			yield return new WaitForSeconds(0.2f);
			audio.PlayOneShot(fishingSound, MenuScript.soundEffectsVolume);
			fishingRodObj.GetComponent<SpriteRenderer>().sprite = fishingRodSprite[1];
			
			SetSpriteIndex(1);			

			// The bobber's z is taken from its y, so objects lower on screen sort in front.
			bobber.transform.position = new Vector3( playerTransform.position.x, playerTransform.position.y-0.2f, (playerTransform.position.y-0.2f) * 0.001f);
			bobber.SetActive(true);

			// The probe point is 0.05 below the bobber in every direction, e.g. a player at (1, 2)
			// facing 0 puts the bobber at (1, 1.8) and probes (1, 1.75).
			Vector2 ray = new Vector2(playerTransform.position.x, playerTransform.position.y- 0.05f - 0.2f);
			// With a zero direction and zero distance this acts as a test at the probe point,
			// returning a collider on fishMask found there, if any.
			RaycastHit2D hit = Physics2D.Raycast(ray, Vector2.zero, 0, fishMask);
			if (hit) {
				hit.transform.gameObject.SendMessage("RunAway");
			}

			// potentialCatch is a field, so the value GetPotentialCatch returns, null included,
			// replaces the previous cast's candidate.
			potentialCatch = GetPotentialCatch( new Vector2(bobber.transform.position.x, bobber.transform.position.y) );
			if (potentialCatch != null) {
				print("potentialCatch!");
				potentialCatch.SendMessage("InterestedFish",new Vector2(bobber.transform.position.x, bobber.transform.position.y));
			}
		}  else if (facingDir == 1) {
			fishingRodObj.transform.localPosition = new Vector3(0,-0.06f,0.0001f);			
			fishingRodObj.GetComponent<SpriteRenderer>().sprite = fishingRodSprite[2];
			SetSpriteIndex(11);
			
			yield return new WaitForSeconds(0.2f);
			audio.PlayOneShot(fishingSound, MenuScript.soundEffectsVolume);
			fishingRodObj.GetComponent<SpriteRenderer>().sprite = fishingRodSprite[3];
			
			SetSpriteIndex(10);

			// Side casts keep the bobber at the player's height, so its z comes straight from the
			// player's y.
			bobber.transform.position = new Vector3( playerTransform.position.x-0.2f, playerTransform.position.y, playerTransform.position.y * 0.001f);
			bobber.SetActive(true);

			Vector2 ray = new Vector2(playerTransform.position.x -0.2f, playerTransform.position.y- 0.05f);
			RaycastHit2D hit = Physics2D.Raycast(ray, Vector2.zero, 0, fishMask);
			if (hit) {
				hit.transform.gameObject.SendMessage("RunAway");
			}

			potentialCatch = GetPotentialCatch( new Vector2(bobber.transform.position.x, bobber.transform.position.y) );
			if (potentialCatch != null) {
				print("potentialCatch!");
				potentialCatch.SendMessage("InterestedFish",new Vector2(bobber.transform.position.x, bobber.transform.position.y));
			}
		} else if (facingDir == 2) {
			fishingRodObj.transform.localPosition = new Vector3(0,-0.06f,-0.0001f);
			fishingRodObj.GetComponent<SpriteRenderer>().sprite = fishingRodSprite[4];
			
			SetSpriteIndex(4);
			
			yield return new WaitForSeconds(0.2f);
			audio.PlayOneShot(fishingSound, MenuScript.soundEffectsVolume);
			fishingRodObj.transform.localPosition = new Vector3(0,-0.06f,0.0001f);
			fishingRodObj.GetComponent<SpriteRenderer>().sprite = fishingRodSprite[5];
			SetSpriteIndex(5);	

			bobber.transform.position = new Vector3( playerTransform.position.x, playerTransform.position.y+0.2f, (playerTransform.position.y+0.2f) * 0.001f);
			bobber.SetActive(true);

			Vector2 ray = new Vector2(playerTransform.position.x, playerTransform.position.y- 0.05f + 0.2f);
			RaycastHit2D hit = Physics2D.Raycast(ray, Vector2.zero, 0, fishMask);
			if (hit) {
				hit.transform.gameObject.SendMessage("RunAway");
			}

			potentialCatch = GetPotentialCatch( new Vector2(bobber.transform.position.x, bobber.transform.position.y) );
			if (potentialCatch != null) {
				print("potentialCatch!");
				potentialCatch.SendMessage("InterestedFish",new Vector2(bobber.transform.position.x, bobber.transform.position.y));
			}
		} else if (facingDir == 3) {
			fishingRodObj.transform.localPosition = new Vector3(0,-0.06f,0.0001f);
			fishingRodObj.GetComponent<SpriteRenderer>().sprite = fishingRodSprite[6];
			SetSpriteIndex(7);
			
			yield return new WaitForSeconds(0.2f);
			audio.PlayOneShot(fishingSound, MenuScript.soundEffectsVolume);
			fishingRodObj.GetComponent<SpriteRenderer>().sprite = fishingRodSprite[7];
			SetSpriteIndex(8);	

			bobber.transform.position = new Vector3( playerTransform.position.x+0.2f, playerTransform.position.y, playerTransform.position.y * 0.001f);
			bobber.SetActive(true);

			Vector2 ray = new Vector2(playerTransform.position.x + 0.2f, playerTransform.position.y- 0.05f);
			RaycastHit2D hit = Physics2D.Raycast(ray, Vector2.zero, 0, fishMask);
			if (hit) {
				hit.transform.gameObject.SendMessage("RunAway");
			}

			potentialCatch = GetPotentialCatch( new Vector2(bobber.transform.position.x, bobber.transform.position.y) );
			if (potentialCatch != null) {
				print("potentialCatch!");
				potentialCatch.SendMessage("InterestedFish",new Vector2(bobber.transform.position.x, bobber.transform.position.y));
			}

		}

		// interacting is cleared right after the cast while the line stays out, and canReelIn is
		// set last, once the bobber and candidate are in place.
		interacting = false;
		print("fishing. fishing:" + fishing + "   canReelIn:" + canReelIn);
		canReelIn = true;

	}

	/// <summary>
	/// Lets a single PackageEXP value, such as one passed by SendMessage, add hobby EXP.
	/// </summary>
	void AddEXPPackage (PackageEXP p) {
		AddEXP(p.hobby, p.hobbyEXP);
	}

	/// <summary>
	/// Adds a fatigue and reacts to thresholds. The branches are exclusive and tested in order, so
	/// a call that first crosses 80 while timeOfDay isn't 2 only starts night. For example, 78 + 25
	/// = 103 sets night and leaves dayEXP at 103 until a later call takes the 100 branch and clamps
	/// it.
	/// </summary>
	void AddDayEXP(int a) {

		print("adddayexp");
		dayEXPObjAnim.Play();

		dayEXP += a;

		// Fatigue as a fraction of the maximum, e.g. 45 / 100 = 0.45. The float cast keeps integer
		// division from rounding it to 0.
		float dayEXPPercent = ((float)dayEXP / maxDayEXP);
		print(dayEXPPercent);
		// The 80, 90 and 100 thresholds are fixed; maxDayEXP only sets the bar fraction.
		if (dayEXP >= 80 && timeOfDay != 2) {
			timeOfDay = 2;
			StartCoroutine(NightTime());
		} else if (dayEXP >= 100) {
			dayEXP = 100;
			
			interacting = true;
			StartCoroutine(GoToSleep());
		} else if (dayEXP >= 90) {
			// Reached only once timeOfDay is 2, so the warning shows on each call that lands
			// between 90 and 99 at night.
			ErrorMessage("You feel exhausted. Get some sleep!");
		}
		
		RefreshDayEXPBar();
		// Adjacency is rechecked 0.2s later, which also covers callers such as AddHeartEXP that
		// run no check of their own.
		StartCoroutine(DelayedAdjacentObjectCheck(0.2f));
	}

	IEnumerator DelayedAdjacentObjectCheck(float w) {
		yield return new WaitForSeconds(w);
		AdjacentObjectCheck();
	}

	/// <summary>
	/// Scales only x by the fatigue fraction, e.g. 60 of 100 gives 0.6 width; y is kept, and
	/// assigning a Vector2 sets the z scale to 0.
	/// </summary>
	void RefreshDayEXPBar() {
		float dayEXPPercent = ((float)dayEXP / maxDayEXP);
		barDayEXP.transform.localScale = new Vector2(dayEXPPercent,barDayEXP.transform.localScale.y);
	}

	/// <summary>
	/// SendMessage entry point: package[0] is the item id and package[1] the quantity, so the array
	/// needs at least two values.
	/// </summary>
	void AddItemMsg (int[] package) {
		AddItem(package[0],package[1]);
	}
	
	/// <summary>
	/// Adds q of item id and updates the one pickup notification. Repeats of the item on show add
	/// to a running total, e.g. two weeds 1s apart read "+1" then "+2" with the name. A different
	/// id replaces the panel and restarts the count at q.
	/// </summary>
	void AddItem(int id, int q) {
		// id must be a valid inventory index; q is added as given, zero or negative included.
		inventory[id] += q;

		bool alreadyInPickupList = false;
		int placeInPickupList = 0;
		for (int i = 0; i < 6; i++) {
			if (addItemArray[i] != null && addItemArray[i].id == id) {
				alreadyInPickupList = true;
				placeInPickupList = i;
				break;
			}
		}

		if (showingAddItemID == id) {
			// Stopping the pending dismissal and starting a new one restarts the 3s timer; a fresh
			// enumerator is made each time because a stopped IEnumerator can't be rerun from its
			// start.
			if (disableAddItemCoroutine != null) {
				StopCoroutine(disableAddItemCoroutine);
			}
			disableAddItemCoroutine = DisablePickupGameObject();
			
			pickupNotificationAnim[0].Play("pickupShake");

			addItemRunningTotal += q;
			txtPickupNotification[0].text = "+" + addItemRunningTotal + " " + GetItemName(id);
			StartCoroutine(disableAddItemCoroutine);

		} else {
			
			showingAddItemID = id;
			if (disableAddItemCoroutine != null) {
				StopCoroutine(disableAddItemCoroutine);
			}
			disableAddItemCoroutine = DisablePickupGameObject();

			addItemRunningTotal = q;

			// Turning the panel off before changing it and on afterwards gives it a fresh
			// activation even while another item was showing.
			pickupNotificationObj[0].SetActive(false);
			pickupNotificationSprite[0].sprite = itemSprite[id];
			txtPickupNotification[0].text = "+" + addItemRunningTotal + " " + GetItemName(id);
			pickupNotificationObj[0].SetActive(true);
			StartCoroutine(disableAddItemCoroutine);

		}
	}

	/// <summary>
	/// Debug key I: one of a random named item (ids 0 to 119, the range GetItemName covers).
	/// </summary>
	void AddRandomItemToInventory() {
		int id = Random.Range(0, 120);
		while (GetItemName(id) == string.Empty) {
			id = Random.Range(0, 120);
		}
		AddItem(id, 1);
	}

	/// <summary>
	/// Gives 3 heart points to the townsfolk index held in townsfolkToAddHeartEXP, charges 5
	/// fatigue and resets the index to 0. Fatigue is applied first, and the heart points are still
	/// added even if it starts sleep.
	/// </summary>
	public void AddHeartEXP () {
		AddDayEXP(5);
		townsfolkHeartEXPTemp[ townsfolkToAddHeartEXP ] += 3;
		ShowHeartParticles(spawnedTownsfolkObj[townsfolkToAddHeartEXP].transform);
		townsfolkToAddHeartEXP = 0;
	}

	/// <summary>
	/// Same as above, with an explicit townsfolk and amount; it still resets
	/// townsfolkToAddHeartEXP, so a target set for the parameterless overload is dropped.
	/// </summary>
	public void AddHeartEXP (int townsfolk, int value) {
		AddDayEXP(5);
		townsfolkHeartEXPTemp[ townsfolk ] += value;
		ShowHeartParticles(spawnedTownsfolkObj[townsfolk].transform);
		townsfolkToAddHeartEXP = 0;
	}

	void ShowHeartParticles (Transform t) {
		audio.PlayOneShot(heartSound, MenuScript.soundEffectsVolume);
		// Deactivating, moving and reactivating makes the effect start fresh at t even if it was
		// still playing elsewhere.
		heartParticleObj.SetActive(false);
		heartParticleObj.transform.position = t.position;
		heartParticleObj.SetActive(true);
	}

	

	/// <summary>
	/// Adds value to hobby stat and spawns a floating label, e.g. weeding's AddEXP(0,1) sends "+1
	/// ", then hobby 0's name, then " EXP". The label is created at the origin, parented to the
	/// canvas keeping its world position, and given its text through the Init message.
	/// </summary>
	void AddEXP(int stat, int value) {
      hobbyEXPTemp[stat] += value;

	  print ("AddEXP " + GetHobbyName(stat) + " " + value);
	  GameObject addEXPLabel = Instantiate(addEXPObj,new Vector3(0,0,0),Quaternion.identity);
	  addEXPLabel.transform.SetParent(canvasObj.transform);
      addEXPLabel.SendMessage("Init","+" + value + " " + GetHobbyName(stat) + " EXP");
	}

	/// <summary>
	/// Steps t 10 units along its own up axis roughly every 0.01s, but at most once per frame,
	/// until anchored y reaches target.y. With no clamp it can pass the target by less than one
	/// step, and how far a step moves in anchored units depends on canvas scaling.
	/// </summary>
	IEnumerator MoveUIObjUp (RectTransform t, Vector2 target) {
		
		while (t.anchoredPosition.y < target.y) {
			t.Translate(Vector2.up * 10);
			yield return new WaitForSeconds(0.01f);
		}

	}

	/// <summary>
	/// Mirror of MoveUIObjUp, stepping down until anchored y is at or below target.y.
	/// </summary>
	IEnumerator MoveUIObjDown (RectTransform t, Vector2 target) {

		while (t.anchoredPosition.y > target.y) {
			t.Translate(Vector2.down * 10);
			yield return new WaitForSeconds(0.01f);
		}
		
	}

	/// <summary>
	/// Dismisses the pickup panel: 3s on screen, then the pickupOut animation with 0.3s to play,
	/// then hidden. Resetting showingAddItemID to -1, which no inventory index equals, makes the
	/// next pickup of any item start a new count.
	/// </summary>
	IEnumerator DisablePickupGameObject() {
		yield return new WaitForSeconds(3f);
		pickupNotificationAnim[0].Play("pickupOut");
		yield return new WaitForSeconds(0.3f);

		pickupNotificationObj[0].SetActive(false);
		showingAddItemID = -1;
	}
}
