/*
 * Declares chest and reward data holders and a chest behaviour that opens once, shows its
 * contents, and removes itself after a short animation. Opening either adds q to the shared
 * GameScript.actualDew total or just displays the sprite passed in. DestroyChest disables the
 * collider first and destroys the object 0.5 s later, so nothing collides with the chest during
 * its animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class Chest : ScriptableObject
{
    public int id;
    public int itemId;
    public int q;
}

[System.Serializable]
public class ChestReward
{
    public int id;
    public int q;

    public ChestReward(int id, int q)
    {
        this.id = id;
        this.q = q;
    }
}

public class AddItemObj
{
    public int id;
    public int q;
    public int index;

    public AddItemObj(int id, int q, int index)
    {
        this.id = id;
        this.q = q;
        this.index = index;
    }
}

public class ChestScript : MonoBehaviour
{
    public SpriteRenderer itemRenderer;
    public GameObject itemObj;
    public SpriteRenderer r;
    public Sprite chestOpen;
    public int itemId;
    public int q;
    private bool opened = false;

    void OpenChest(Sprite s)
    {
        // The opened flag turns repeated calls into no-ops, so dew is added only once.
        if(!opened)
        {
            opened = true;
            r.sprite = chestOpen;
            // itemId -1 marks a dew chest, and the sprite argument is ignored in that case.
            if(itemId == -1)
            {
                itemRenderer.sprite = Resources.Load<Sprite>("dew");
                itemObj.SetActive(true);
                GameScript.actualDew += q;
                Camera.main.SendMessage("RefreshDew");
            }
            else
            {
                itemRenderer.sprite = s;
                itemObj.SetActive(true);
            }
        }
    }

    void DestroyChest()
    {
        itemObj.SetActive(false);
        GetComponent<BoxCollider2D>().enabled = false;
        r.GetComponent<Animation>().Play();
        StartCoroutine(DestroyChest2());
    }

    IEnumerator DestroyChest2()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(this.gameObject);
    }

    void DisableItem()
    {
        itemObj.SetActive(false);
    }
}
