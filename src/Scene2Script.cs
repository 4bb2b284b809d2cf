using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TextFx;
using TMPro;

public class Scene2Script : MonoBehaviour
{
    public Animator anim;
    public TextFxTextMeshProUGUI txt;
    public GameObject txtObj;
    public GameObject titleObj;
    public GameObject kickstarter;


    // Start is called before the first frame update
    void Start()
    {
        // Overwrites any txt set in the Inspector, so txtObj must carry a TextFxTextMeshProUGUI
        // component.
        txt = txtObj.GetComponent<TextFxTextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.I))
        {
            titleObj.SetActive(false);
            txt.text = "What should a hero do...";
            txt.AnimationManager.PlayAnimation(1);
            anim.Play("New State");
            anim.Play("blurBG0");
        }

        if (Input.GetKeyDown(KeyCode.O))
        {
            txt.text = "...After saving the world?";
            txt.AnimationManager.PlayAnimation(1);
            anim.Play("New State");
            anim.Play("blurBG0");
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            txt.text = "It's up to you.";
            txt.AnimationManager.PlayAnimation(1);
            anim.Play("New State");
            anim.Play("blurBG0");
        }

        if (Input.GetKeyDown(KeyCode.U))
        {
            txt.text = string.Empty;
            txt.AnimationManager.PlayAnimation(1);
            anim.Play("New State");
            anim.Play("blurBG0");
            // Each press starts another coroutine, and the title appears one second after each
            // press.
            StartCoroutine(ShowTitle());
        }

        if (Input.GetKeyDown(KeyCode.Y))
        {
            txt.text = string.Empty;
            txt.AnimationManager.PlayAnimation(1);
            anim.Play("New State");
            anim.Play("blurBG0");
            StartCoroutine(ShowTitleAndKickstarter());
        }
    }

    IEnumerator ShowTitle()
    {
        yield return new WaitForSeconds(1.0f);
        titleObj.SetActive(true);
    }

    /// <summary>
    /// The title appears after one second and the kickstarter after three seconds in total from the
    /// key press.
    /// </summary>
    IEnumerator ShowTitleAndKickstarter()
    {
        yield return new WaitForSeconds(1.0f);
        titleObj.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        kickstarter.SetActive(true);
    }
}
