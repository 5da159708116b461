/*
 * Shows a splash logo only on the first Awake per run, since the static flag survives scene loads;
 * later loads hide the splash at once. The splash waits one second, fades in over three, holds,
 * fades out over two, then hides the parent and enables the menu music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PiranhaScript : MonoBehaviour {

    public Image Logo;
    public GameObject BG;
    public GameObject ParentObject;
    static bool GameStart = true;
    public GameObject BGMainMenuSound;

    private void Awake()
    {
        if (GameStart)
        {
            GameStart = false;

            Logo.CrossFadeAlpha(0.0f, 0.0f, false);

            StartCoroutine(StartAnim());

        }
        else
        {
            BG.SetActive(false);
            ParentObject.SetActive(false);
        }
    }


    IEnumerator StartAnim()
    {
        yield return new WaitForSeconds(1.0f);

        Logo.transform.localPosition = Vector3.zero;
        //Fade in
        Logo.CrossFadeAlpha(1.0f, 3.0f, false);
        BG.GetComponent<Image>().CrossFadeAlpha(1.0f, 3.0f, false);


        //Stay
        yield return new WaitForSeconds(5.0f);


        //Fade out
        Logo.CrossFadeAlpha(0, 2.0f, false);
        BG.GetComponent<Image>().CrossFadeAlpha(0, 2.0f, false);


        yield return new WaitForSeconds(2.0f);
        ParentObject.SetActive(false);
        BGMainMenuSound.SetActive(true);

    }
}
