/*
 * Shows or hides three icon objects based on the first three values of an int array.
 */
using UnityEngine;

public class Lumbermill : MonoBehaviour
{
    public GameObject[] iconObj = new GameObject[3];

    private void Start()
    {
    }

    private void RefreshSawSprites(int[] a)
    {
        for(int i = 0; i < 3; i++)
        {
            // A value of 3 or more shows icon i; 2 or less hides it.
            if(a[i] > 2)
            {
                iconObj[i].SetActive(true);
            }
            else
            {
                iconObj[i].SetActive(false);
            }
        }
    }
}
