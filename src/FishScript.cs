using System.Collections;
using UnityEngine;

/// <summary>
/// A fish in the water. When a bobber lands next to it, it bites after a second, and the player
/// can reel it in while the bite lasts. A fish that is scared or missed stops biting.
/// </summary>
public class FishScript : MonoBehaviour
{
    private IEnumerator bite;

    void InterestedFish(Vector2 bobberPos)
    {
        RunAway();
        bite = Bite();
        StartCoroutine(bite);
    }

    IEnumerator Bite()
    {
        yield return new WaitForSeconds(1f);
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
