/*
 * Gives a bug one hit point and, each time Request runs while hp is not 0, either tries a short
 * step or pays out its reward. A step attempt probes the four neighbouring spots with point
 * raycasts against spawnMask, starting from a random direction, and starts the Move coroutine
 * toward the first free one. If all four spots are taken, it calls Reward instead. Reward sends
 * item and experience messages to the main camera's scripts and destroys the bug once hp reaches
 * 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BugScript : MonoBehaviour
{
    /// <summary>
    /// Layers that count as occupied when a neighbouring spot is probed.
    /// </summary>
    public LayerMask spawnMask;
    public Animation anim;
    /// <summary>
    /// Starts at 1, so the first Reward call brings it to 0 and destroys the bug.
    /// </summary>
    private int hp = 1;
    public int tier;
    // Start is called before the first frame update
    void Start()
    {
    }

    void Request()
    {
        // Once hp is 0 the bug ignores further requests, even in the frame before Destroy takes
        // effect.
        if(hp != 0)
        {
            // The int overload of Random.Range excludes its maximum, so chance is 0, 1 or 2: one
            // call in three tries to move, and the other two give the reward.
            int chance = Random.Range(0, 3);

            //Moves selon la chance
            if (chance == 0)
            {
                int direction = Random.Range(0, 4); //Direction entre 0 et 3
                int spaceOccupied = 0;
                int distanceToMove = 1;
                float x = this.transform.position.x;
                float y = this.transform.position.y;
                bool canMove = false;
                Vector2 targetPos = new Vector2(0, 0);

                //Vérifié si ça a a bien une place
                for (;;)
                {
                    // 0 probes down, 1 left, 2 up and 3 right, 0.1 units per distanceToMove away.
                    // The probe point is shifted 0.05 below the target position, while the target
                    // itself is not shifted.
                    if (direction == 0)
                    {
                        Vector2 origin = new Vector2(x, (y - 0.05f) - (distanceToMove * 0.1f));
                        // A zero-length ray with a zero direction acts as a point test: hit is
                        // true only if a collider on spawnMask overlaps origin.
                        RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.zero, 0f, spawnMask);
                        if (!hit)
                        {
                            canMove = true;
                            targetPos = new Vector2(x, y - (distanceToMove * 0.1f));
                        }
                    }
                    else if (direction == 1)
                    {
                        Vector2 origin = new Vector2(x - (distanceToMove * 0.1f),(y - 0.05f));
                        RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.zero, 0f, spawnMask);
                        if (!hit)
                        {
                            canMove = true;
                            targetPos = new Vector2(x - (distanceToMove * 0.1f), y);
                        }
                    }
                    else if (direction == 2)
                    {
                        Vector2 origin = new Vector2(x, (y - 0.05f) + (distanceToMove * 0.1f));
                        RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.zero, 0f, spawnMask);
                        if (!hit)
                        {
                            canMove = true;
                            targetPos = new Vector2(x, y + (distanceToMove * 0.1f));
                        }
                    }
                    else if (direction == 3)
                    {
                        Vector2 origin = new Vector2(x + (distanceToMove * 0.1f), (y - 0.05f));
                        RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.zero, 0f, spawnMask);
                        if (!hit)
                        {
                            canMove = true;
                            targetPos = new Vector2(x + (distanceToMove * 0.1f), y);
                        }
                    }

                    if (canMove)
                    {
                        StartCoroutine(Move(targetPos));
                        break;
                    }
                    else
                    {
                        // Tries the next direction and wraps 3 back to 0. For example, starting at
                        // 2 with every spot blocked, the tries run 2, 3, 0, 1; the fourth failure
                        // makes spaceOccupied 4 and ends the loop with Reward instead of a move.
                        direction++;
                        spaceOccupied++;
                        if (spaceOccupied > 3)
                        {
                            spaceOccupied = 0;
                            direction = 0;
                            distanceToMove++;
                            Reward();
                            break;
                        }
                        else
                        {
                            if (direction > 3)
                            {
                                direction = 0;
                            }
                        }
                    }
                }
            }
            else 
            {
                Reward();
            }
        }
    }

    /// <summary>
    /// Costs one hp and drops one item at the bug's position: item 90 when itemChance is 0 (1 in
    /// 5), otherwise item 91.
    /// </summary>
    void Reward()
    {
        hp--;
        int itemChance = Random.Range(0, 5);
        if (itemChance == 0)
        {
            Camera.main.SendMessage("SpawnItem", new PackageItem(90, 1, this.transform.position));
        }
        else
        {
            Camera.main.SendMessage("SpawnItem", new PackageItem(91, 1, this.transform.position));
        }

        // The experience amount follows tier through GetEXP, while the daily counter always gets
        // 3.
        PackageEXP packageEXP = new PackageEXP(2, 3, GetEXP()) ;
        Camera.main.SendMessage("AddDayEXP", 3);
        Camera.main.SendMessage("AddEXPPackage", packageEXP);
        if (hp == 0)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Walks toward the target at 0.5 units per second, scaled by frame time. MoveTowards lands
    /// exactly on the target, so the equality check ends the loop. z is set to one hundredth of y,
    /// so a bug lower on screen ends with a smaller z.
    /// </summary>
    IEnumerator Move(Vector2 targetPos)
    {
        Vector3 realTarget = new Vector3(targetPos.x, targetPos.y, targetPos.y * 0.01f);
        while (transform.position != realTarget)
        {
            transform.position = Vector3.MoveTowards(transform.position, realTarget, Time.deltaTime * 0.5f);
            yield return new WaitForSeconds(0.01f);
        }
    }

    /// <summary>
    /// Maps tiers 0 to 3 onto 3, 5, 9 and 15 experience; any other tier gives 0.
    /// </summary>
    int GetEXP()
    {
        int exp = 0;
        switch (tier)
        {
            case 0:
                exp = 3;
                break;
            case 1:
                exp = 5;
                break;
            case 2:
                exp = 9;
                break;
            case 3:
                exp = 15;
                break;
        }
        return exp;
    }
}
