using UnityEngine;

public class PickupScript : MonoBehaviour {

    public SpriteRenderer icon;
    private Vector3 targetPos;
    public BoxCollider2D collider;
    public Rigidbody2D r;
    void Start() {

    }
    private void Init(Package1 package){
        // The object is renamed to its item id, so other code can read the id from the name.
        name = "" + package.id;
        icon.sprite = package.sprite;
        icon.enabled = true;
    }
    /// <summary>
    /// The spawner hands over the free tile next to it; the pickup flies there and can be picked
    /// up once it lands.
    /// </summary>
    private void Init(Vector2 target){
        targetPos = target;
        GameScript game = Camera.main.GetComponent<GameScript>();
        game.StartCoroutine(game.MoveSpawnedItem(gameObject, target));
    }
    private void EnableCollider(){
        // Physics stays off until this is called.
        r.simulated = true;
    }
    /// <summary>
    /// The player touching a landed pickup hands its id and object to GameScript.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other){
        if(other.GetComponent<PlayerController>() != null){
            Camera.main.SendMessage("PackagePickup", new PackagePickup(int.Parse(name), gameObject));
        }
    }
}
