using UnityEngine;

public class ChairScript : MonoBehaviour
{
    public SpriteRenderer r;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void Request()
    {
        // Facing code sent back: 3 when the sprite is flipped, 1 otherwise.
        int dir = 0;
        if(r.flipX)
        {
            dir = 3;
        }
        else
        {
            dir = 1;
        }
        Camera.main.SendMessage("ChairResponse", dir);
    }
}
