/*
 * Runs a click-through intro scene. Each Next press raises a counter that also sets the camera
 * blur level. The first press makes the three characters dizzy, and the third shows smoke, makes
 * them fall and shrinks the camera's draw distance. The skip button appears only after the player
 * has skipped once, a choice stored in PlayerPrefs. The blur loop runs until the GameManager on
 * this same object reports the game ended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using Random = UnityEngine.Random;

public class PreLevel1Dalvonia : MonoBehaviour
{
    
    public BlurOptimized MainCameraBlurOptimized;
    public GameObject SkipButton;
    public int NoOfNext;
    public GameObject smoke;

    [SerializeField] private GameObject Oliver;
    [SerializeField] private GameObject Ashley;
    [SerializeField] private GameObject George;
   

    private GameManager gm;



    // Use this for initialization
    void Start ()
	{
		//if skipped before then active skip button, if not then dont have it.
		if (PlayerPrefs.GetInt("PreLevel1Skip",0) == 1)
		{
			SkipButton.SetActive(true);
			
		}
		else
		{
			SkipButton.SetActive(false);
			
		}

		gm = gameObject.GetComponent<GameManager>();


	}


    public void SkipPressed()
    {
        PlayerPrefs.SetInt("PreLevel1Skip", 1);
        SceneManager.LoadScene(1);

    }

    public void NextPressed()
    {

        // Stopping by name works only because Blurring is started by name below, so at most one
        // blur loop runs instead of one per press.
        StopCoroutine("Blurring");


		NoOfNext ++;

        if (NoOfNext == 1)
        {
            StartCoroutine(MakeEveryoneDizzy());
        }

        if (NoOfNext == 3)
        {
            smoke.SetActive(true);
            StartCoroutine(MakeEveryoneFall());
            StartCoroutine(DecreaseCameraFar());
        }




        StartCoroutine("Blurring", NoOfNext);
	
		
	}

	IEnumerator DecreaseCameraFar()
	{
		var cam = MainCameraBlurOptimized.gameObject.GetComponent<Camera>();

		while (cam.farClipPlane > 1f)
		{
			// The far plane drops one unit every 0.15 seconds until it reaches 1, so a plane at 30
			// takes about 4.4 seconds.
			cam.farClipPlane--;
			yield return new WaitForSeconds(0.15f);
		}
	}

    IEnumerator MakeEveryoneDizzy()
    {
        Oliver.GetComponent<Animator>().SetTrigger("Dizzy");
        yield return new WaitForSeconds(1f);
        Ashley.GetComponent<Animator>().SetTrigger("Dizzy");
        yield return new WaitForSeconds(1f);
        George.GetComponent<Animator>().SetTrigger("Dizzy");

    }

    IEnumerator MakeEveryoneFall()
    {
        Ashley.GetComponent<Animator>().SetTrigger("DizzyFall");
        yield return new WaitForSeconds(1f);
        George.GetComponent<Animator>().SetTrigger("DizzyFall");
        yield return new WaitForSeconds(1f);
        Oliver.GetComponent<Animator>().SetTrigger("DizzyFall");
    }

    IEnumerator Blurring(int BlurIntensity)
	{

		MainCameraBlurOptimized.enabled = true;
		
		while (!gm.gameEnded)
		{
		        // Integer Random.Range excludes its upper bound, so a counter of 2 gives 1, 2 or 3
		        // blur iterations.
		        MainCameraBlurOptimized.blurIterations = Random.Range(BlurIntensity - 1, BlurIntensity + 2);
		        yield return new WaitForSeconds(0.2f);
		}


    }
}
