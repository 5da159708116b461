/*
 * After waiting delay seconds from Start, opens the first dialogue's EasyTween and sets the first
 * character's animation state to TalkingPointing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutsceneLevelManager : MonoBehaviour {

    public GameObject firstDialogue;
    public GameObject firstCharacter;
    public int delay = 2;


	// Use this for initialization
	void Start () {
		
        StartCoroutine(DelayedStart());


	}
    IEnumerator DelayedStart()
    {
        yield return new WaitForSeconds(delay);
        firstDialogue.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        firstCharacter.GetComponent<ExtrasScript>().SetAnimState("TalkingPointing");

    }
}
