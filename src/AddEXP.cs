/*
 * Sets a text label, then destroys its own GameObject 1.2 seconds later through a coroutine
 * started by Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class AddEXP : MonoBehaviour
{
    public TMP_Text txtEXP;

    private void Init(string s)
    {
        txtEXP.text = s;
        StartCoroutine(DelayedDestroy());
    }

    private IEnumerator DelayedDestroy()
    {
        yield return new WaitForSeconds(1.2f);
        Destroy(gameObject);
    }
}
