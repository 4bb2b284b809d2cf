/*
 * Works out what surrounds the player in four directions, indexed 0 down, 1 left, 2 up, 3 right,
 * by probing points 0.1 units from a spot 0.05 below the player's position. AdjacentElevationCheck
 * fills the per-direction elevation arrays, then calls AdjacentObjectCheck, then applies
 * exceptions for walkable edge sprites and stairs. The result is left in the shared arrays
 * hasAdjacent, adjacentObj, adjacentStairs and adjacentElevation, and the other methods read from
 * them. The remaining methods do related point probes: they record adjacent doors, clear fish or
 * tiles around a spot, and show or hide the white square marker.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using System.Xml.Serialization;
using UnityEngine.UI;
using UnityEngine.Tilemaps;

public partial class GameScript : MonoBehaviour {

	/// <summary>
	/// Resets the marker under the player: all four sprite and arrow children are hidden, then the
	/// square is parented to playerTransform at local origin so it follows the player, and only
	/// sprite 0 is shown again.
	/// </summary>
	void SetWhiteSquareEmpty() {
		for (int i = 0; i < 4; i++) {
			whiteSquareSpriteObj [i].SetActive(false);
			moveArrowObj [i].SetActive (false);
		}
		whiteSquareObj.SetActive(true);
		whiteSquareObj.transform.SetParent(playerTransform);
		whiteSquareObj.transform.localPosition = new Vector3(0,0,0);
		whiteSquareSpriteObj[0].SetActive(true);
    }

    /// <summary>
    /// Hides the marker but still reparents it to the player at local origin, so a later
    /// SetWhiteSquareEmpty finds it already in place.
    /// </summary>
    void DisableWhiteSquare() {
        print("SetWhiteSquareEmpty()");
        for (int i = 0; i < 3; i++) {
            whiteSquareSpriteObj[i].SetActive(false);
            moveArrowObj[i].SetActive(false);
        }
        whiteSquareObj.SetActive(false);
        whiteSquareObj.transform.SetParent(playerTransform);
        whiteSquareObj.transform.localPosition = new Vector3(0, 0, 0);
        whiteSquareSpriteObj[0].SetActive(false);
    }

    /// <summary>
    /// Probes a 3 by 3 grid of points 0.1 apart, centred 0.05 below the player. For example, a
    /// player at (2, 3) gives x from 1.9 to 2.1 and y from 2.85 to 3.05.
    /// </summary>
    void CleanUpFish() {
        float posx = playerTransform.position.x;
        float posy = playerTransform.position.y;
        for (int i = -1; i <= 1; i++) {
            for (int j = -1; j <= 1; j++) {
                Vector2 pos = new Vector2(posx + i * 0.1f, posy + j * 0.1f - 0.05f);
                // A zero direction with zero distance turns the raycast into a point test that
                // returns a collider on fishMask covering pos.
                RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero, 0, fishMask);
                if (hit) {
                    // Only objects named exactly "Fish" are removed; anything else on the mask is
                    // left alone.
                    if (hit.transform.name == "Fish") {
                        ParticleEffect(hit.transform.position);
                        Destroy(hit.transform.gameObject);
                    }
                }
            }
        }
    }

	/// <summary>
	/// Scans the 3 by 3 cells around tilePos but acts only on cells that hold a tile on either
	/// elevation-edge tilemap; cells without an edge tile keep their flooring, fence and stairs.
	/// </summary>
	void CleanUpDirt (Vector3Int tilePos) {
		for (int i = -1; i <= 1; i++) {
			for (int j = -1; j <= 1; j++) {
				if (tilemapElevationEdges2.HasTile(new Vector3Int(tilePos.x + i, tilePos.y + j, 0)) || tilemapElevationEdges1.HasTile(new Vector3Int(tilePos.x + i, tilePos.y + j, 0))) {
					if (tilemapFlooring.HasTile(new Vector3Int(tilePos.x + i, tilePos.y + j, 0))) {
						// Removing a flooring tile gives item 1 once, before the tile is cleared.
						AddItem(1, 1);
						tilemapFlooring.SetTile(new Vector3Int(tilePos.x + i, tilePos.y + j, 0), null);
					}
					if (tilemapFlooring.HasTile(new Vector3Int(tilePos.x + i, tilePos.y + j, 0))) {
						AddItem(2, 1);
						tilemapFlooring.SetTile(new Vector3Int(tilePos.x + i, tilePos.y + j, 0), null);
					}
					// A fence tile gives item 20 and is removed; a stairs tile below is removed
					// without giving an item.
					if (tilemapFence.HasTile(new Vector3Int(tilePos.x + i, tilePos.y + j, 0))) {
						AddItem(20, 1);
						tilemapFence.SetTile(new Vector3Int(tilePos.x + i, tilePos.y + j, 0), null);
					}
                    if (tilemapStairs.HasTile(new Vector3Int(tilePos.x + i, tilePos.y + j, 0))) {
                        tilemapStairs.SetTile(new Vector3Int(tilePos.x + i, tilePos.y + j, 0), null);
                    }
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds doorObj on every call with the same slot order as the adjacency arrays, storing the
	/// object hit at each neighbour point under the fixed mask, or null, so no stale door survives
	/// a move.
	/// </summary>
	void DoorCheck() {
		Vector2 pos = new Vector2(playerTransform.position.x, playerTransform.position.y - 0.05f);

		Vector2 samplePos = new Vector2 (pos.x, pos.y - 0.1f);
		RaycastHit2D hit = Physics2D.Raycast(samplePos, Vector2.zero, 0, 65536);
		if (hit) {
			doorObj [0] = hit.transform.gameObject;
		} else {
			doorObj [0] = null;
		}

		samplePos = new Vector2 (pos.x - 0.1f, pos.y);
		hit = Physics2D.Raycast (samplePos, Vector2.zero, 0, 65536);
		if (hit) {
			doorObj [1] = hit.transform.gameObject;
		} else {
			doorObj [1] = null;
		}

		samplePos = new Vector2 (pos.x, pos.y + 0.1f);
		hit = Physics2D.Raycast (samplePos, Vector2.zero, 0, 65536);
		if (hit) {
			doorObj [2] = hit.transform.gameObject;
		} else {
			doorObj [2] = null;
		}

		samplePos = new Vector2 (pos.x + 0.1f, pos.y);
		hit = Physics2D.Raycast (samplePos, Vector2.zero, 0, 65536);
		if (hit) {
			doorObj [3] = hit.transform.gameObject;
		} else {
			doorObj [3] = null;
		}
	}

	/// <summary>
	/// Reads adjacentElevation and elevation, so AdjacentElevationCheck must fill adjacentElevation
	/// before this runs, as it does by calling this method itself. Also counts neighbouring
	/// chickens to start or stop their sound.
	/// </summary>
	void AdjacentObjectCheck() {
        int chickenCount = 0;
		Vector2 pos = new Vector2(playerTransform.position.x, playerTransform.position.y - 0.05f);

		Vector2 samplePos = new Vector2 (pos.x, pos.y - 0.1f);
		// For a player at (2, 3) this probes (2, 2.85), just below the 0.05-lowered origin.
		RaycastHit2D hit = Physics2D.Raycast(samplePos, Vector2.zero, 0, mask);
		if (hit) {
			// A hit on layer 21 is treated as stairs: the slot is marked as stairs and left
			// unblocked instead of holding the object.
			if (hit.collider.gameObject.layer == 21) {
				adjacentObj[0] = null;
				adjacentStairs [0] = true;
				hasAdjacent [0] = false;
			} else {
				adjacentObj[0] = hit.transform.gameObject;
				hasAdjacent [0] = true;
				adjacentStairs [0] = false;
                // Matches the object name exactly; each direction adds at most one to
                // chickenCount.
                if (adjacentObj[0].name == "Chicken") {
                    chickenCount++;
                }
            }
		} else {
			// With no object hit, the slot is cleared only when the neighbour is at the player's
			// elevation or the player is on stairs; otherwise hasAdjacent keeps the value
			// AdjacentElevationCheck set for a height difference.
			if (adjacentElevation [0] == elevation) {
				adjacentStairs [0] = false;
				adjacentObj [0] = null;
				hasAdjacent [0] = false;
			} else if (OnStairs()) {
				adjacentStairs [0] = false;
				adjacentObj [0] = null;
				hasAdjacent [0] = false;
			}
        }

		samplePos = new Vector2 (pos.x - 0.1f, pos.y);
		hit = Physics2D.Raycast (samplePos, Vector2.zero, 0, mask);
		if (hit) {
			if (hit.collider.gameObject.layer == 21) {
				adjacentObj[1] = null;
				adjacentStairs [1] = true;
				hasAdjacent [1] = false;
			} else {
				adjacentObj[1] = hit.transform.gameObject;
				hasAdjacent [1] = true;
				adjacentStairs [1] = false;
                if (adjacentObj[1].name == "Chicken") {
                    chickenCount++;
                }
            }
		} else {
			// Left and right have no stairs branch, so an elevation difference there stays
			// blocking even while on stairs.
			if (adjacentElevation [1] == elevation) {
				adjacentObj [1] = null;
				hasAdjacent [1] = false;
				adjacentStairs [1] = false;
			}
        }

		samplePos = new Vector2 (pos.x, pos.y + 0.1f);
        hit = Physics2D.Raycast(samplePos, Vector2.zero, 0, mask);
        if (hit) {
			if (hit.collider.gameObject.layer == 21) {
				// Unlike the other directions, the up slot keeps the stairs object in adjacentObj;
				// later code tests its layer when the player is on stairs.
				adjacentObj[2] = hit.transform.gameObject;
				hasAdjacent [2] = false;
				adjacentStairs [2] = true;
			} else {
				adjacentObj[2] = hit.transform.gameObject;
				hasAdjacent [2] = true;
				adjacentStairs [2] = false;
                if (adjacentObj[2].name == "Chicken") {
                    chickenCount++;
                }
            }
		} else {
			if (adjacentElevation [2] == elevation) {
				adjacentObj [2] = null;
				hasAdjacent [2] = false;
				adjacentStairs [2] = false;
			} else if (OnStairs()) {
				adjacentStairs [2] = false;
				adjacentObj [2] = null;
				hasAdjacent [2] = false;
			}
        }

		samplePos = new Vector2 (pos.x + 0.1f, pos.y);
		hit = Physics2D.Raycast(samplePos, Vector2.zero, 0, mask);
        if (hit) {
			if (hit.collider.gameObject.layer == 21) {
				adjacentObj[3] = null;
				hasAdjacent [3] = false;
				adjacentStairs [3] = true;
			} else {
				adjacentObj[3] = hit.transform.gameObject;
				hasAdjacent [3] = true;
				adjacentStairs [3] = false;
                if (adjacentObj[3].name == "Chicken") {
                    chickenCount++;
                }
            }
		} else {
			if (adjacentElevation [3] == elevation) {
				adjacentObj[3] = null;
				hasAdjacent [3] = false;
				adjacentStairs [3] = false;
			}
        }

        // playingChickens makes the sound calls fire only on a change, so a chicken that stays
        // next to the player across many checks starts the sound once.
        if (chickenCount > 0) {
            if (!playingChickens) {
                playingChickens = true;
                chickenBox.SendMessage("PlaySoundEffect");
            }
        } else {
            if (playingChickens) {
                playingChickens = false;
                chickenBox.SendMessage("StopSoundEffect");
            }
        }
	}

	/// <summary>
	/// For each direction, first probes the edge mask and takes elevation 1 or 2 from the hit
	/// object's name, keeping that cell's edge sprite for later walkability tests. A hit with any
	/// other name leaves that slot's previous values untouched.
	/// </summary>
	void AdjacentElevationCheck() {
        Vector2 pos = new Vector2(playerTransform.position.x, playerTransform.position.y - 0.05f);

        Vector2 samplePos = new Vector2(pos.x, pos.y - 0.1f);
        RaycastHit2D hit = Physics2D.Raycast(samplePos, Vector2.zero, 0, 2048);
        if (hit) {
            if(hit.transform.gameObject.name == "ElevationEdges1") {
				adjacentElevation [0] = 1;
				Vector3Int localPlace = tilemapElevationEdges1.WorldToCell(new Vector3(samplePos.x, samplePos.y, 0f));
				adjacentElevationSprite [0] = tilemapElevationEdges1.GetSprite(localPlace);
			} else if(hit.transform.gameObject.name == "ElevationEdges2") {
				adjacentElevation [0] = 2;
				Vector3Int localPlace = tilemapElevationEdges1.WorldToCell(new Vector3(samplePos.x, samplePos.y, 0f));
				adjacentElevationSprite [0] = tilemapElevationEdges2.GetSprite(localPlace);
			}
		} else {
			// With no edge under the point, the higher-elevation mask is tested before the lower
			// one, so a point covered by both counts as 2. With neither it counts as 0 and has no
			// sprite.
			Vector2 height2Pos = new Vector2 (pos.x, pos.y - 0.1f);
			RaycastHit2D height2Hit = Physics2D.Raycast (height2Pos, Vector2.zero, 0, 1048576);
			if (height2Hit) {
				adjacentElevation [0] = 2;
				adjacentElevationSprite [0] = null;
			} else {
				Vector2 height1Pos = new Vector2 (pos.x, pos.y - 0.1f);
				RaycastHit2D height1Hit = Physics2D.Raycast (height1Pos, Vector2.zero, 0, 524288);
				if (height1Hit) {
					adjacentElevation [0] = 1;
					adjacentElevationSprite [0] = null;
				} else {
					adjacentElevation [0] = 0;
					adjacentElevationSprite [0] = null;
				}
			}
        }

		samplePos = new Vector2 (pos.x - 0.1f, pos.y);
		hit = Physics2D.Raycast(samplePos, Vector2.zero, 0, 2048);
		if (hit) {
			if(hit.transform.gameObject.name == "ElevationEdges1") {
				adjacentElevation [1] = 1;
				Vector3Int localPlace = tilemapElevationEdges1.WorldToCell(new Vector3(samplePos.x, samplePos.y, 0f));
				adjacentElevationSprite [1] = tilemapElevationEdges1.GetSprite(localPlace);
			} else if(hit.transform.gameObject.name == "ElevationEdges2") {
				adjacentElevation [1] = 2;
				Vector3Int localPlace = tilemapElevationEdges1.WorldToCell(new Vector3(samplePos.x, samplePos.y, 0f));
				adjacentElevationSprite [1] = tilemapElevationEdges2.GetSprite(localPlace);
			}
		} else {
			Vector2 height2Pos = new Vector2 (pos.x - 0.1f, pos.y);
			RaycastHit2D height2Hit = Physics2D.Raycast(height2Pos, Vector2.zero, 0, 1048576);
			if (height2Hit) {
				adjacentElevation [1] = 2;
				adjacentElevationSprite [1] = null;
			} else {
				Vector2 height1Pos = new Vector2 (pos.x - 0.1f, pos.y);
				RaycastHit2D height1Hit = Physics2D.Raycast (height1Pos, Vector2.zero, 0, 524288);
				if (height1Hit) {
					adjacentElevation [1] = 1;
					adjacentElevationSprite [1] = null;
				} else {
					adjacentElevation [1] = 0;
					adjacentElevationSprite [1] = null;
				}
			}
        }

		samplePos = new Vector2 (pos.x, pos.y + 0.1f);
		hit = Physics2D.Raycast (samplePos, Vector2.zero, 0, 2048);
        if (hit) {
			if(hit.transform.gameObject.name == "ElevationEdges1") {
				adjacentElevation [2] = 1;
				Vector3Int localPlace = tilemapElevationEdges1.WorldToCell(new Vector3(samplePos.x, samplePos.y, 0f));
				adjacentElevationSprite [2] = tilemapElevationEdges1.GetSprite(localPlace);
				print("setting sprite. ");
			} else if(hit.transform.gameObject.name == "ElevationEdges2") {
				adjacentElevation [2] = 2;
				Vector3Int localPlace = tilemapElevationEdges2.WorldToCell(new Vector3(samplePos.x, samplePos.y, 0f));
				adjacentElevationSprite [2] = tilemapElevationEdges2.GetSprite(localPlace);
				print("setting sprite. ");
			}
		} else {
			Vector2 height2Pos = new Vector2 (pos.x, pos.y + 0.1f);
			RaycastHit2D height2Hit = Physics2D.Raycast(height2Pos, Vector2.zero, 0, 1048576);
			if (height2Hit) {
				adjacentElevation [2] = 2;
				adjacentElevationSprite [2] = null;
			} else {
				Vector2 height1Pos = new Vector2 (pos.x, pos.y + 0.1f);
				RaycastHit2D height1Hit = Physics2D.Raycast (height1Pos, Vector2.zero, 0, 524288);
				if (height1Hit) {
					adjacentElevation [2] = 1;
					adjacentElevationSprite [2] = null;
				} else {
					adjacentElevation [2] = 0;
					adjacentElevationSprite [2] = null;
				}
			}
        }

		samplePos = new Vector2 (pos.x + 0.1f, pos.y);
		hit = Physics2D.Raycast(samplePos, Vector2.zero, 0, 2048);
        if (hit) {
			if(hit.transform.gameObject.name == "ElevationEdges1") {
				adjacentElevation [3] = 1;
				Vector3Int localPlace = tilemapElevationEdges1.WorldToCell(new Vector3(samplePos.x, samplePos.y, 0f));
				adjacentElevationSprite [3] = tilemapElevationEdges1.GetSprite(localPlace);
			} else if(hit.transform.gameObject.name == "ElevationEdges2") {
				adjacentElevation [3] = 2;
				Vector3Int localPlace = tilemapElevationEdges1.WorldToCell(new Vector3(samplePos.x, samplePos.y, 0f));
				adjacentElevationSprite [3] = tilemapElevationEdges2.GetSprite(localPlace);
			}
		} else {
			Vector2 height2Pos = new Vector2 (pos.x + 0.1f, pos.y);
			RaycastHit2D height2Hit = Physics2D.Raycast(height2Pos, Vector2.zero, 0, 1048576);
			if (height2Hit) {
				adjacentElevation [3] = 2;
				adjacentElevationSprite [3] = null;
			} else {
				Vector2 height1Pos = new Vector2 (pos.x + 0.1f, pos.y);
				RaycastHit2D height1Hit = Physics2D.Raycast (height1Pos, Vector2.zero, 0, 524288);
				if (height1Hit) {
					adjacentElevation [3] = 1;
					adjacentElevationSprite [3] = null;
				} else {
					adjacentElevation [3] = 0;
					adjacentElevationSprite [3] = null;
				}
			}
		}

		// Any height difference marks a direction as blocked. This method never clears
		// hasAdjacent; clearing happens in AdjacentObjectCheck and the exceptions below.
		if (adjacentElevation [0] != elevation) {
			hasAdjacent [0] = true;
		}
		if (adjacentElevation [1] != elevation) {
			hasAdjacent [1] = true;
		}
		if (adjacentElevation [2] != elevation) {
			hasAdjacent [2] = true;
		}
		if (adjacentElevation [3] != elevation) {
			hasAdjacent [3] = true;
		}

		// Must run after the elevation arrays are filled and before the exceptions below, because
		// those exceptions override what it sets.
		AdjacentObjectCheck ();

		// On elevation 1 or 2, a left, up or right neighbour on layer 11 is freed when its edge
		// sprite is one of the two walkable sprites for that elevation. For example, at elevation
		// 1 an up edge whose sprite equals walkableElevation1[1] clears adjacentObj[2] and
		// hasAdjacent[2]. The down direction never gets this exception.
		if (elevation == 1) {
			//left
			if (adjacentObj [1] != null) {
				if (adjacentObj [1].layer == 11) {
					// A null sprite means the elevation came from the fallback masks rather than
					// an edge tile, so the edge stays blocking.
					if (adjacentElevationSprite [1] != null) {
						if (adjacentElevationSprite [1] == walkableElevation1 [0] || adjacentElevationSprite [1] == walkableElevation1 [1]) {
							adjacentObj [1] = null;
							hasAdjacent [1] = false;
						}
					}
				}
			}
			//up
			if (adjacentObj [2] != null) {
				if (adjacentObj [2].layer == 11) {
					print ("up good");
					if (adjacentElevationSprite [2] != null && (adjacentElevationSprite [2] == walkableElevation1 [0] || adjacentElevationSprite [2] == walkableElevation1 [1])) {
						print ("up good 1");
						adjacentObj [2] = null;
						hasAdjacent [2] = false;
					} else {
						print ("up bad.");
					}
				}
			}
			//right
			if (adjacentObj [3] != null) {
				if (adjacentObj [3].layer == 11) {
					if (adjacentElevationSprite [3] != null) {
						if (adjacentElevationSprite [3] == walkableElevation1 [0] || adjacentElevationSprite [3] == walkableElevation1 [1]) {
							adjacentObj [3] = null;
							hasAdjacent [3] = false;
						}
					}
				}
			}
		} else if (elevation == 2) {
			// Same rule as elevation 1, compared against walkableElevation2 instead.
			print ("FreeUpElevationCheck() 2");
			//left
			if (adjacentObj [1] != null) {
				if (adjacentObj [1].layer == 11) {
					if (adjacentElevationSprite [1] != null) {
						if (adjacentElevationSprite [1] == walkableElevation2 [0] || adjacentElevationSprite [1] == walkableElevation2 [1]) {
							adjacentObj [1] = null;
							hasAdjacent [1] = false;
						}
					}
				}
			}
			//up
			if (adjacentObj [2] != null) {
				if (adjacentObj [2].layer == 11) {
					print ("up good 2");
					if (adjacentElevationSprite [2] != null && (adjacentElevationSprite [2] == walkableElevation2 [0] || adjacentElevationSprite [2] == walkableElevation2 [1])) {
						print ("up good 2 1");
						adjacentObj [2] = null;
						hasAdjacent [2] = false;
					} else {
						// The extra prints only log why the up edge was not freed; they change no
						// state.
						if (adjacentElevationSprite [2] == null) {
							print ("null");
						}
						print (" walkableElevation2[0]: " + walkableElevation2[0]);
						print (" walkableElevation2[1]: " + walkableElevation2[1]);
					}
				}
			}
			//right
			if (adjacentObj [3] != null) {
				if (adjacentObj [3].layer == 11) {
					if (adjacentElevationSprite [3] != null) {
						if (adjacentElevationSprite [3] == walkableElevation2 [0] || adjacentElevationSprite [3] == walkableElevation2 [1]) {
							adjacentObj [3] = null;
							hasAdjacent [3] = false;
						}
					}
				}
			}
		}

        // Stairs beside or above the player never block, whatever the elevation steps above
        // decided; the down slot is left to the on-stairs rule below.
        if (adjacentStairs [2]) {
            hasAdjacent[2] = false;
        }
		if(adjacentStairs[1]) {
			hasAdjacent[1] = false;
		}
		if(adjacentStairs[3]) {
			hasAdjacent[3] = false;
		}

		// On stairs, down is blocked only by an actual object. Up is blocked only by an object on
		// layer 10, so a stairs object kept in adjacentObj[2] does not block climbing.
		if(OnStairs()) {
			print("onstairs");
			if(adjacentObj[0] == null) {
				hasAdjacent[0] = false;
			} else {
				print("adjacentObj[0].name: " + adjacentObj[0].name);
				hasAdjacent[0] = true;
			}
			if(adjacentObj[2] == null) {
				hasAdjacent[2] = false;
			} else if(adjacentObj[2].layer == 10) {
				hasAdjacent[2] = true;
			} else {
				hasAdjacent[2] = false;
			}
		}
	}

	/// <summary>
	/// Point test at the player's lowered origin; true when any collider on the stairs mask covers
	/// it.
	/// </summary>
	bool OnStairs() {
		Vector2 pos = new Vector2(playerTransform.position.x, playerTransform.position.y - 0.05f);
		RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero, 0, 2097152);
		if (hit) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// The distance of 10 has no effect with a zero direction, so this is still a point test. It
	/// returns true only when the collider found is named "ElevationEdges1", and false for a miss
	/// or any other name.
	/// </summary>
	bool HitElevationEdge1(Vector2 p) {
		RaycastHit2D hit = Physics2D.Raycast(p, Vector2.zero, 10.0f, 1 << 11);
		bool value = false;
		if(hit) {
			if(hit.transform.gameObject.name == "ElevationEdges1") {
				value = true;
			}
		}
		return value;
	}
}
