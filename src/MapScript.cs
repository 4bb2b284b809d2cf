/*
 * Keeps a map's character names, character objects and night lights; NightTime starts a coroutine
 * that switches on each night light in array order, 0.2 seconds apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapScript : MonoBehaviour
{
    public string[] characterName = new string[10];
    public GameObject[] characterObj = new GameObject[10];
    public GameObject[] nightLight = new GameObject[10];

    void Start()
    {
        
    }

    void NightTime()
    {
        StartCoroutine(NightTime2());
    }

    IEnumerator NightTime2()
    {
        for (int i = 0; i < nightLight.Length; i++)
        {
            nightLight[i].SetActive(true);
            yield return new WaitForSeconds(0.2f);
        }
    }
}
