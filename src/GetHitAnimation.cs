/*
 * When getHitLevel is set, each enabling of the object waits 1.5 seconds and then sets the
 * Animator's GetHit bool on the same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GetHitAnimation : MonoBehaviour
{
    public bool getHitLevel;
    private void OnEnable()
    {
        Debug.Log("Enabled");

        if(getHitLevel) StartCoroutine(WaitThenPlayGetHit());
    }

    IEnumerator WaitThenPlayGetHit()
    {
        yield return new WaitForSeconds(1.5f);

        gameObject.GetComponent<Animator>().SetBool("GetHit",true);
    }
}
