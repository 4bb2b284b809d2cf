using System.Collections;
using UnityEngine;

/// <summary>
/// A fish in the water. When a bobber lands next to it, it swims to the bobber and bites, and the
/// player can reel it in while the bite lasts. A fish that is scared or missed stops biting.
/// </summary>
public class FishScript : MonoBehaviour
{
    private IEnumerator bite;

    void InterestedFish(Vector2 bobberPos)
    {
        RunAway();
        bite = Bite(bobberPos);
        StartCoroutine(bite);
    }

    IEnumerator Bite(Vector2 bobberPos)
    {
        // It swims as GameScript.MoveSpawnedItem moves an item, about one unit a second.
        Vector3 target = new Vector3(bobberPos.x, bobberPos.y, bobberPos.y * 0.001f);
        while (transform.position != target)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * 1f);
            yield return new WaitForSeconds(0.01f);
        }
        Camera.main.SendMessage("AbleToCatch");
        yield return new WaitForSeconds(1f);
        Camera.main.SendMessage("NotAbleToCatch");
        bite = null;
    }

    void RunAway()
    {
        if (bite != null)
        {
            StopCoroutine(bite);
            bite = null;
        }
    }
}
