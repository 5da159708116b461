/*
 * Makes this GameObject's Button non-interactable for noOfSeconds after HideObjectCaller is
 * called, then restores it. The wait uses scaled time, so it stalls while Time.timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HideForSecondsScript : MonoBehaviour
{

    public float noOfSeconds = 3f;

    public void HideObjectCaller()
    {
        StartCoroutine(HideObject());
    }

    IEnumerator HideObject()
    {
        gameObject.GetComponent<Button>().interactable = false;
        yield return new WaitForSeconds(noOfSeconds);
        gameObject.GetComponent<Button>().interactable = true;
    }
}
