using UnityEngine;

/// <summary>
/// Walks and turns a townsfolk on the same 0.1 grid and timing as the player. GameScript drives it
/// directly for scripted moves and by message for talks, cutscenes and hangouts.
/// </summary>
public class NPCScript : MonoBehaviour
{
    // True while GameScript.Move is running a script on this townsfolk.
    public bool cutsceneMoving;
    // Idle by turning to look around now and then. Scripted moves switch it off and
    // ResumeRandomLooking switches it back on.
    public bool Random_Look = true;

    // Same speed as the player: a 0.1 step takes about 0.17 s.
    private float speed = 0.6f;
    private bool moving;
    private Vector3 target;
    private int facingDir;
    private float lookTimer = 2f;
    private string curState = string.Empty;
    private string[] dirName = new string[] { "Down", "Left", "Up", "Right" };
    private Animator anim;

    void Awake()
    {
        anim = GetComponentInChildren<Animator>();
    }

    void Update()
    {
        if (moving)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            if (transform.position == target)
            {
                transform.position = target;
                moving = false;
                // A scripted move turns to stand with its own Face entries.
                if (!cutsceneMoving)
                {
                    Face(facingDir);
                }
            }
        }
        else if (Random_Look && !cutsceneMoving)
        {
            lookTimer -= Time.deltaTime;
            if (lookTimer <= 0)
            {
                lookTimer = Random.Range(2f, 5f);
                Face(Random.Range(0, 4));
            }
        }
    }

    /// <summary>
    /// Steps one tile from where the townsfolk stands, or from the tile it is already heading to.
    /// </summary>
    void Step(int dir)
    {
        Vector3 next = transform.position;
        if (moving)
        {
            next = target;
        }
        if (dir == 0)
        {
            next.y -= 0.1f;
        }
        else if (dir == 1)
        {
            next.x -= 0.1f;
        }
        else if (dir == 2)
        {
            next.y += 0.1f;
        }
        else
        {
            next.x += 0.1f;
        }
        next.x = Mathf.Round(next.x * 10f) / 10f;
        next.y = Mathf.Round(next.y * 10f) / 10f;
        WalkTo(next, dir);
    }

    void WalkTo(Vector3 v, int dir)
    {
        // z is y times 0.001, so lower on the screen draws in front.
        target = new Vector3(v.x, v.y, v.y * 0.001f);
        facingDir = dir;
        moving = true;
        Play("Walk" + dirName[dir]);
    }

    void Face(int dir)
    {
        facingDir = dir;
        Play("Idle" + dirName[dir]);
    }

    void Play(string state)
    {
        if (state == curState)
        {
            return;
        }
        curState = state;
        anim.Play(state);
    }

    public void MoveDown()
    {
        Step(0);
    }

    public void MoveLeft()
    {
        Step(1);
    }

    public void MoveUp()
    {
        Step(2);
    }

    public void MoveRight()
    {
        Step(3);
    }

    public void FaceDown()
    {
        Face(0);
    }

    public void FaceLeft()
    {
        Face(1);
    }

    public void FaceUp()
    {
        Face(2);
    }

    public void FaceRight()
    {
        Face(3);
    }

    /// <summary>
    /// A beat of standing still in a scripted move.
    /// </summary>
    public void Pause()
    {
        Face(facingDir);
    }

    /// <summary>
    /// Places the townsfolk at once, e.g. where the player stood when a cutscene began.
    /// </summary>
    void SetPos(Vector3 v)
    {
        moving = false;
        transform.position = v;
    }

    void Surprised()
    {
        curState = "Surprised";
        anim.Play("Surprised");
    }

    /// <summary>
    /// Starts following the player in a hangout. From here on the player sends LastPosition with
    /// each tile it leaves.
    /// </summary>
    void InitAsFollower()
    {
        Random_Look = false;
    }

    void ResumeRandomLooking()
    {
        Random_Look = true;
    }

    /// <summary>
    /// As follower, walks to the tile the player has just left. After a door teleport GameScript
    /// sends the spot it has already put the townsfolk on, so it stays there.
    /// </summary>
    void LastPosition(Vector3 v)
    {
        int dir = facingDir;
        float dx = v.x - transform.position.x;
        float dy = v.y - transform.position.y;
        if (Mathf.Abs(dx) > Mathf.Abs(dy))
        {
            if (dx < 0)
            {
                dir = 1;
            }
            else
            {
                dir = 3;
            }
        }
        else if (dy != 0)
        {
            if (dy < 0)
            {
                dir = 0;
            }
            else
            {
                dir = 2;
            }
        }
        WalkTo(v, dir);
    }
}
