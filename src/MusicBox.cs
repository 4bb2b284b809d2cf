/*
 * Keeps the background music at the menu's volume setting and crossfades between a day clip and a
 * night clip. PlayDay and PlayNight each run a four-second coroutine: the fadeOut flag is set, the
 * clip is swapped and restarted after two seconds, and then fadeIn is set for two more. Update
 * reads those flags every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MusicBox : MonoBehaviour {

    public AudioClip daySong;
    public AudioClip nightSong;

    private AudioSource audio;

    private bool fadeOut;
    private bool fadeIn;

    private void Start(){
        audio = GetComponent<AudioSource>();
        audio.volume = MenuScript.musicVolume;
    }

    private void FadeOut(){
        StartCoroutine(FadeOut2());
    }
    /// <summary>
    /// Lowers the volume by 0.1 every 0.1 seconds until it reaches zero, without touching the fade
    /// flags that Update reads.
    /// </summary>
    private IEnumerator FadeOut2(){
        while(audio.volume > 0f){
            audio.volume -= 0.1f;
            yield return(new WaitForSeconds(0.1f));
        }
    }

    private void PlayNight(){
        StartCoroutine(PlayNight2());
    }
    private IEnumerator PlayNight2(){
        fadeOut = true;
        yield return(new WaitForSeconds(2f));
        audio.clip = nightSong;
        audio.Play();
        fadeOut = false;
        fadeIn = true;
        yield return(new WaitForSeconds(2f));
        fadeOut = false;
        fadeIn = false;
    }

    private void PlayDay(){
        StartCoroutine(PlayDay2());
    }
    private IEnumerator PlayDay2(){
        fadeOut = true;
        yield return(new WaitForSeconds(2f));
        audio.clip = daySong;
        audio.Play();
        fadeOut = false;
        fadeIn = true;
        yield return(new WaitForSeconds(2f));
        fadeOut = false;
        fadeIn = false;
    }

    private void ChangeVolume(){
        audio.volume = MenuScript.musicVolume;
    }

    private void Update(){
        // Fade-out stops once the volume is at 0.1, so the clip is never fully silenced. Starting
        // from 0.8, it takes about 0.7 seconds of the two-second wait.
        if(fadeOut && audio.volume > 0.1f){
            audio.volume -= 1f * Time.deltaTime;
        }
        if(fadeIn && audio.volume < MenuScript.musicVolume){
            audio.volume += 1f * Time.deltaTime;
        }
    }


}
