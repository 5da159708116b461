/*
 * Each time the object is enabled, a coroutine waits three seconds and then deactivates it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AppearAndDisappear : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine(DisappearAfterDelay());
    }

    IEnumerator DisappearAfterDelay()
    {
        yield return new WaitForSeconds(3f);
        this.gameObject.SetActive(false);
    }
}
