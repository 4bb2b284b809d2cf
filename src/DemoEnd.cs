/*
 * On start, a coroutine waits five seconds, plays fadeOut on fadeObj, waits two more seconds and
 * loads Scene0, running once per instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DemoEnd : MonoBehaviour
{
    public GameObject fadeObj;

    private void Start()
    {
        StartCoroutine(DemoEndThing());
    }

    IEnumerator DemoEndThing()
    {
        yield return new WaitForSeconds(5.0f);
        fadeObj.GetComponent<Animation>().Play("fadeOut");
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("Scene0");
    }
}
