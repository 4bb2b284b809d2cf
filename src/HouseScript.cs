/*
 * Keeps a house's number and renames its door object to that number, so 4 gives "4"; at night it
 * plays each assigned light's animation, and by day sets each light's intensity to 0.
 */
using UnityEngine;

public class HouseScript : MonoBehaviour
{
    public bool isTavern;
    public int houseNum;
    public GameObject door;
    public GameObject[] light = new GameObject[2];


    void SetHouseNum(int n)
    {
        print(name + " House Num: " + n);
        houseNum = n;
        door.name = n.ToString();
    }

    void NightTime()
    {
        for (int a = 0; a < light.Length; a++) {
            if (light[a] != null) {
                light[a].GetComponent<Animation>().Play();
            }
        }
    }

    void DayTime() {
        for (int a = 0; a < light.Length; a++) {
            if (light[a] != null) {
                light[a].GetComponent<Light>().intensity = 0f;
            }
        }
    }
}
