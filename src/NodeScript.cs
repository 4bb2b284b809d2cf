/*
 * Makes a harvestable node that answers hit messages. Request plays the animation and, on each of
 * the first three hits, spawns a pickup on a free spot found by SpawnReward; the ore icon is
 * hidden after the last of those hits. TreeRequest replies to the main camera's TreeResponse with
 * 2 while the icon is still shown, hiding it as it does so, and with 1 after that.
 */
using UnityEngine;
using System;

public class NodeScript : MonoBehaviour {
    public GameObject pickupObj;
    public LayerMask mask;
    public Animation oreAnim;
    /// <summary>
    /// TreeRequest reads the active state of this object as the node still being full, and Request
    /// hides it when hp reaches zero.
    /// </summary>
    public GameObject oreIconObj;
    public Sprite oreSprite;
    // The item id a pickup carries, set in the prefab.
    public int itemDrop;

    /// <summary>
    /// Three hits give three rewards; after that Request only plays the animation.
    /// </summary>
    private int hp = 3;

    private void Start() {
        hp = 3;
        oreIconObj.SetActive(true);
    }
    void TreeRequest(){
        if(oreIconObj.activeSelf){
            Camera.main.SendMessage("TreeResponse", 2);
            oreAnim.Play();
            oreIconObj.SetActive(false);
        }else{
            Camera.main.SendMessage("TreeResponse", 1);
            oreAnim.Play();
        }
    }

    private void Request(){
        oreAnim.Play();
        if(hp != 0){
            hp--;
            SpawnReward();
            if(hp == 0){
                oreIconObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Searches outward in steps of 0.1 units for a point with no collider on mask. It starts in a
    /// random direction and tries each of the four directions once at the current distance before
    /// moving one step further out. For example, starting at dir 2 it tries above, right, below and
    /// left at 0.1, then below, left, above and right at 0.2.
    /// </summary>
    private void SpawnReward() {
        float x = transform.position.x;
        float y = transform.position.y;
        int dir = UnityEngine.Random.Range(0, 4);
        int count = 0;
        int lastDistance = 1;
        while(true){
            if(dir == 0){
                Vector2 origin = new Vector2(x, y - 0.05f - lastDistance * 0.1f);
                // A zero-length cast with a zero direction only reports colliders that overlap the
                // origin point, so it acts as a point test.
                RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.zero, 0f, mask);
                if(hit){
                    // hit something, so raycast in next direction
                }else{
                    // found an opening, so spawn a gameobject there
                    GameObject pickup = Instantiate(pickupObj, new Vector3(transform.position.x, transform.position.y, transform.position.z-0.01f), Quaternion.identity);
                    pickup.SendMessage("Init", new Vector2(x, transform.position.y - lastDistance * 0.1f));
                    pickup.name = "orePickup";
                    // This Init must come after the name is set, because PickupScript renames the
                    // object to the item id. OnTriggerEnter2D later reads that id back with
                    // int.Parse, which would fail on the name orePickup.
                    pickup.SendMessage("Init", new Package1(itemDrop, oreSprite));
                    break;
                }
            }else if(dir == 1){
                Vector2 origin = new Vector2(x - lastDistance * 0.1f, y - 0.05f);
                RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.zero, 0f, mask);
                if(hit){

                }else{
                    // found an opening, so spawn a gameobject there
                    GameObject pickup = Instantiate(pickupObj, new Vector3(transform.position.x, transform.position.y, transform.position.z-0.01f), Quaternion.identity);
                    pickup.SendMessage("Init", new Vector2(x - lastDistance * 0.1f, transform.position.y));
                    pickup.name = "orePickup";
                    pickup.SendMessage("Init", new Package1(itemDrop, oreSprite));
                    break;
                }
            }else if(dir == 2){
                Vector2 origin = new Vector2(x, y - 0.05f + lastDistance * 0.1f);
                RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.zero, 0f, mask);
                if(hit){

                }else{
                    // found an opening, so spawn a gameobject there
                    GameObject pickup = Instantiate(pickupObj, new Vector3(transform.position.x, transform.position.y, transform.position.z-0.01f), Quaternion.identity);
                    pickup.SendMessage("Init", new Vector2(x, transform.position.y + lastDistance * 0.1f));
                    pickup.name = "orePickup";
                    pickup.SendMessage("Init", new Package1(itemDrop, oreSprite));
                    break;
                }
            }else if(dir == 3){
                Vector2 origin = new Vector2(x + lastDistance * 0.1f, y - 0.05f);
                RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.zero, 0f, mask);
                if(hit){
                    
                }else{
                    // found an opening, so spawn a gameobject there
                    GameObject pickup = Instantiate(pickupObj, new Vector3(transform.position.x, transform.position.y, transform.position.z-0.01f), Quaternion.identity);
                    pickup.SendMessage("Init", new Vector2(x + lastDistance * 0.1f, transform.position.y));
                    pickup.name = "orePickup";
                    pickup.SendMessage("Init", new Package1(itemDrop, oreSprite));
                    break;
                }
            }
            dir++;
            count++;
            // When count reaches 4, all four directions have been tried at this distance, so the
            // distance grows; otherwise dir just wraps from 3 back to 0.
            if(count > 3){
                count = 0;
                dir = 0;
                lastDistance++;
            }else if(dir > 3){
                dir = 0;
            }
        }
        
        
    }
}
