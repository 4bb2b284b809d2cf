/*
 * When Request runs, the web plays its animation, asks the main camera to spawn an item at its
 * position and add experience scaled by tier, then destroys its own object.
 */
using UnityEngine;

public class WebScript : MonoBehaviour
{
    public int tier;
    public Animation anim;
    public GameObject iconObj;
    private int bloomNumber;
    void Start() {
        if (iconObj) {
            iconObj.SetActive(true);
        }
    }

    void Request() {
        anim.Play();
        Camera.main.SendMessage("SpawnItem", new PackageItem(20, 1, transform.position));
        PackageEXP pack = new PackageEXP(2, 0, GetEXP());
        Camera.main.SendMessage("AddDayEXP", 2);
        Camera.main.SendMessage("AddEXPPackage", pack);
        Destroy(gameObject);
    }

    void SetBloomNumber(int c) {
        bloomNumber = c;
    }

    /// <summary>
    /// Maps tier 0 to 3 onto 3, 5, 9 or 15 EXP; any other tier falls through the switch and gives
    /// 0.
    /// </summary>
    int GetEXP() {
        int exp = 0;
        switch (tier) {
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
