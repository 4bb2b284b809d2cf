/*
 * Plays the intro by revealing txtIntro one character every 0.1 s, pausing an extra 0.6 s at each
 * line break. It then fades out the picture and the music and loads scene index 1 after 1.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cutscene : MonoBehaviour
{
    AudioSource audio;
    public Animation fadeAnim;
    public TMP_Text txtIntro;

    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
        StartCoroutine(Intro());
    }

    IEnumerator Intro()
    {
        int totalVisibleCharacters = txtIntro.textInfo.characterCount;
        int counter = 0;
        while(true)
        {
            // The modulo leaves counter unchanged until counter passes totalVisibleCharacters.
            // With 10 characters the loop shows 0 to 10 and stops at 10.
            int visibleCount = counter % (totalVisibleCharacters + 1);
            txtIntro.maxVisibleCharacters = visibleCount;

            if(visibleCount >= totalVisibleCharacters)
            {
                yield return new WaitForSeconds(1f);
                break;
            }

            if(txtIntro.text[counter] == '\n')
            {
                yield return new WaitForSeconds(0.6f);
            }

            counter += 1;

            yield return new WaitForSeconds(0.1f);
        }
        fadeAnim.Play("fadeOutSlow");
        StartCoroutine(FadeOutSong());
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(1);
    }

    IEnumerator FadeOutSong()
    {
        while (audio.volume > 0)
        {
            // Starting from full volume, this takes 20 steps, about 2 s.
            audio.volume -= 0.05f;
            yield return new WaitForSeconds(0.1f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
