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
    private void EnableCollider(){
        // Physics stays off until this is called.
        r.simulated = true;
    }
}
