/*
 * Shows a crop in one of three sprites chosen from its hp against maxHP, and lets a fully grown
 * crop be harvested. InitCrop picks the sprite, using OpenSpaces so that the ripe sprite appears
 * only when the points just above and below are free. Request harvests only while that ripe sprite
 * shows. It then sends item and experience messages, clears the shared GameScript.bloomLevel entry
 * at cropNum, and re-initialises the crop as empty.
 */
using UnityEngine;

/// <summary>
/// Carries a crop's hp and its index into GameScript.bloomLevel.
/// </summary>
public class CropPackage
{
    public int hp;
    public int index;

    public CropPackage(int hp, int index)
    {
        this.hp = hp;
        this.index = index;
    }
}
public class CropScript : MonoBehaviour
{
    public int maxHP;
    public SpriteRenderer spriteObj;
    private int hp;
    private int cropNum;
    public Animation anim;
    public int tier;
    public int itemDrop;

    public Sprite[] sprite = new Sprite[3];

    void InitCrop(CropPackage c)
    {
        hp = c.hp;
        cropNum = c.index;
        // A grown crop with a blocked neighbour keeps sprite[1], so Request will not harvest it
        // until InitCrop runs again.
        if(hp >= maxHP)
        {
            if (OpenSpaces())
            {
                spriteObj.sprite = sprite[2];
            }
            else
            {
                spriteObj.sprite = sprite[1];
            }
        }
        else if(hp == 0)
        {
            spriteObj.sprite = sprite[0];
        }
        else
        {
            spriteObj.sprite = sprite[1];
        }
    }

    bool OpenSpaces()
    {
        bool done = false;
        int value = 0;
        
        // Point probes sit 0.1 above and 0.1 below the crop, each shifted 0.05 down. value reaches
        // 2 only when neither probe overlaps a collider on the fixed mask.
        Vector2 origin = new Vector2(this.transform.position.x, this.transform.position.y + 0.1f - 0.05f);
        RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.zero, 0f, 6818832);
        if (hit)
        {
            
        }
        else
        {
            value++;
        }

        origin = new Vector2(this.transform.position.x, this.transform.position.y - 0.1f - 0.05f);
        hit = Physics2D.Raycast(origin, Vector2.zero, 0f, 6818832);
        if (hit)
        {
        }
        else
        {
            value++;
        }

        if(value == 2)
        {
            done = true;
        }
        else
        {
            print("NOT OPEN SPACE");
        }

        return done;
    }

    void Request()
    {
        anim.Play();
        if (hp >= maxHP && spriteObj.sprite == sprite[2])
        {
            Camera.main.SendMessage("SpawnItem", new PackageItem(itemDrop, 1, this.transform.position));
            PackageEXP packageEXP = new PackageEXP(2, 5, 4); //id 2, il faut 5, donne 4
            Camera.main.SendMessage("AddEXPPackage", packageEXP);
            Camera.main.SendMessage("AddDayEXP", 1);
            GameScript.bloomLevel[cropNum] = 0;
            InitCrop(new CropPackage(0, cropNum));
        }
    }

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
