/*
 * Pressing Return plays the fadeOut animation and loads Scene0 one second later; the loading flag
 * stops repeated presses from starting more coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DemoControls : MonoBehaviour
{
    private bool loading;
    public GameObject fadeObj;

    private void Start()
    {
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return) && !loading)
        {
            // Set before the coroutine starts so later frames skip this block.
            loading = true;
            fadeObj.GetComponent<Animation>().Play("fadeOut");
            StartCoroutine(LoadNextScene());
        }
    }

    IEnumerator LoadNextScene()
    {
        yield return new WaitForSeconds(1.0f);
        SceneManager.LoadScene("Scene0");
    }
}
