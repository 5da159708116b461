/*
 * Recolors a shared material: Start resets it to white, MakeEnvironmentDarker fades it once toward
 * colorToChangeTo, and PingPongBetweenColor oscillates it until the GameManager on this object
 * reports gameEnded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeMaterialProperties : MonoBehaviour
{

    public Material EnvironmentMaterial;
    public Color colorToChangeTo;

    GameManager gm;

    // Start is called before the first frame update
    void Start()
    {
        EnvironmentMaterial.color = Color.white;
        gm = gameObject.GetComponent<GameManager>();
    }

    public void MakeEnvironmentDarker()
    {
        StartCoroutine(ActuallyChange());
    }

    IEnumerator ActuallyChange()
    {
        float startTime = Time.time;
        // Color.Lerp clamps its factor at 1, so after ten seconds the color reaches the target and
        // the loop exits.
        while (EnvironmentMaterial.color != colorToChangeTo)
        {
            // The factor counts from this call, so the fade takes ten seconds whenever it starts.
            EnvironmentMaterial.color = Color.Lerp(Color.white, colorToChangeTo, (Time.time - startTime) * 0.1f);
            yield return new WaitForEndOfFrame();
        }
    }

    public void PingPongBetweenColor()
    {
        StartCoroutine(ActuallyPingPong());
    }

    IEnumerator ActuallyPingPong()
    {
        while (!gm.gameEnded)
        {
            // PingPong(Time.time, 1) runs from 0 to 1 and back every two seconds, using global
            // time rather than the call time.
            EnvironmentMaterial.color = Color.Lerp(Color.white, colorToChangeTo, Mathf.PingPong(Time.time, 1));
            yield return new WaitForEndOfFrame();
        }
    }
}
