using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks the player one tile (0.1 units) at a time with the arrow keys. pos is the tile the player
/// steps toward; GameScript also writes it directly for teleports and seats. The facing is kept in
/// GameScript.facingDir: 0 down, 1 left, 2 up, 3 right.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static Vector3 pos;
    public static bool moving;

    // Set by GameScript.Move for a scripted walk; the keys are ignored while it is true.
    public bool inCutscene;

    // 0.6 units per second finishes a 0.1 step in about 0.17 s, inside the 0.2 s that scripted
    // moves wait after each step.
    private float speed = 0.6f;
    private bool walking;
    private bool sitting;
    private string curState = string.Empty;
    private string[] dirName = new string[] { "Down", "Left", "Up", "Right" };

    // The hangout townsfolk; it is told each tile the player leaves.
    private GameObject follower;
    // GameScript is on the main camera; its interacting and menuOpen flags hold the player still.
    private GameScript gameScript;

    // The skin, hair and outfit sprite objects are the children that carry an Animator.
    private List<Animator> anim = new List<Animator>();
    private List<SpriteRenderer> sprite = new List<SpriteRenderer>();

    void Awake()
    {
        pos = transform.position;
        for (int i = 0; i < transform.childCount; i++)
        {
            Animator a = transform.GetChild(i).GetComponent<Animator>();
            if (a != null)
            {
                anim.Add(a);
                sprite.Add(transform.GetChild(i).GetComponent<SpriteRenderer>());
            }
        }
    }

    void Start()
    {
        gameScript = Camera.main.GetComponent<GameScript>();
    }

    void Update()
    {
        // Teleports may set pos from a Vector2, so z is worked out from y here: lower on the
        // screen draws in front.
        pos.z = pos.y * 0.001f;

        if (transform.position != pos)
        {
            moving = true;
            transform.position = Vector3.MoveTowards(transform.position, pos, speed * Time.deltaTime);
            if (transform.position == pos)
            {
                transform.position = pos;
                moving = false;
            }
            // No key is read on the frame of arrival, so GameScript refreshes hasAdjacent for the
            // new tile before the next step is tried.
            return;
        }
        moving = false;

        if (inCutscene || sitting || gameScript.interacting || gameScript.menuOpen)
        {
            return;
        }

        if (Input.GetKey(KeyCode.DownArrow))
        {
            Walk(0);
        }
        else if (Input.GetKey(KeyCode.LeftArrow))
        {
            Walk(1);
        }
        else if (Input.GetKey(KeyCode.UpArrow))
        {
            Walk(2);
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            Walk(3);
        }
        else if (walking)
        {
            Face(GameScript.facingDir);
        }
    }

    /// <summary>
    /// A key always turns the player; the step is refused where GameScript has marked that
    /// neighbour as blocked.
    /// </summary>
    void Walk(int dir)
    {
        if (GameScript.hasAdjacent[dir])
        {
            Face(dir);
        }
        else
        {
            Step(dir);
        }
    }

    /// <summary>
    /// Sets the next tile as the target. Scripted moves come straight here, without the
    /// hasAdjacent check.
    /// </summary>
    void Step(int dir)
    {
        GameScript.facingDir = dir;
        Vector3 last = pos;
        Vector3 next = pos;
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
        // Rounded to the 0.1 grid so repeated steps don't drift.
        next.x = Mathf.Round(next.x * 10f) / 10f;
        next.y = Mathf.Round(next.y * 10f) / 10f;
        next.z = next.y * 0.001f;
        pos = next;
        moving = true;
        walking = true;
        Play("Walk" + dirName[dir]);

        if (follower != null)
        {
            follower.SendMessage("LastPosition", last);
        }
    }

    /// <summary>
    /// Turns without stepping and shows the standing pose. Scripted moves call it only when the
    /// direction changes, so a run of steps keeps walking.
    /// </summary>
    void Face(int dir)
    {
        GameScript.facingDir = dir;
        walking = false;
        Play("Idle" + dirName[dir]);
    }

    void Play(string state)
    {
        if (state == curState)
        {
            return;
        }
        curState = state;
        for (int i = 0; i < anim.Count; i++)
        {
            anim[i].Play(state);
        }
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
        Face(GameScript.facingDir);
    }

    void SetFollower(GameObject g)
    {
        follower = g;
    }

    // GameScript has already set pos on the seat; the player walks onto it and sits until
    // StopSitting. Bench and mayor's chair seats face down.
    void SitOnBench()
    {
        sitting = true;
        walking = false;
        Play("SitDown");
    }

    void SitInMayorsChair()
    {
        sitting = true;
        walking = false;
        Play("SitDown");
    }

    /// <summary>
    /// The chair sends its facing code: 1 (left) or 3 (right, a flipped chair).
    /// </summary>
    void SitOnChair(int a)
    {
        sitting = true;
        walking = false;
        Play("Sit" + dirName[a]);
    }

    // GameScript has already set pos back to where the player stood before sitting.
    void StopSitting()
    {
        sitting = false;
        Face(GameScript.facingDir);
    }

    // In edit mode the hidden player keeps moving as the build cursor.
    void HideForEditMode()
    {
        for (int i = 0; i < sprite.Count; i++)
        {
            sprite[i].enabled = false;
        }
    }

    void StopEditMode()
    {
        for (int i = 0; i < sprite.Count; i++)
        {
            sprite[i].enabled = true;
        }
        Face(GameScript.facingDir);
    }
}
