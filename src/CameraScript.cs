/*
 * Moves the camera smoothly toward a target transform in LateUpdate while the static
 * followingPlayer flag is on, keeping z at -5. It also shifts both the clamp values and the camera
 * when the play area grows.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public static bool followingPlayer = false;
    Vector3 newPosition = new Vector3(0f, 0f, 0f);
    public static float FollowSpeed = 6.0f;
    public float clampXRight;
    public float clampXLeft;
    public float clampYTop;
    public float clampYBot;
    public LayerMask mask;
    public Transform Target;
    private float modifyTargetX;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// The camera sits 0.7 units right of targets tagged "stand"; any other tag resets the offset.
    /// Call this before followingPlayer is set, since LateUpdate reads Target.
    /// </summary>
    void SetTarget(Transform t)
    {
        Target = t;
        if(Target.gameObject.tag == "stand")
        {
            modifyTargetX = 0.7f;
        } 
        else
        {
            modifyTargetX = 0f;
        }
    }

    void IncreaseBoundsX(int x)
    {
        clampXLeft += x;
        clampXRight += x;
        this.transform.position = new Vector3(this.transform.position.x + x, this.transform.position.y, -5f);
    }

    void IncreaseBoundsY(int y)
    {
        clampYTop += y;
        clampYBot += y;
        // The camera moves only half of y, while both vertical clamps move the full y.
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + (y * 0.5f), -5f);
    }

    void LateUpdate()
    {
        if(followingPlayer)
        {
            newPosition = new Vector3(Target.position.x + modifyTargetX, Target.position.y, -5f);
            this.transform.position = Vector3.Slerp(this.transform.position, newPosition, FollowSpeed * Time.deltaTime);
        }
    }
}
