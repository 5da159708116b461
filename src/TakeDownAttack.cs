/*
 * Runs a takedown after its trigger has filled in the player, target and options. The tackle hides
 * this button, disables the police fighter and plays both animations. A coroutine later kills the
 * target, reveals an object, sends the listed fighters to it and removes the trigger.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TakeDownAttack : MonoBehaviour {

public GameObject objectToOpen;
public Transform player;
public Transform police;
public Transform nearPos;
public GameObject[] objectsToGather;
public bool canDie = true;
public TakeDownTrigger triggerObject;

public void TackleAttack()
{
	this.GetComponent<Image>().enabled = false;
	police.GetComponent<FightingScript>().enabled = false;
	// Marking the trigger stops TakeDownTrigger from showing or hiding the button again on later
	// enter or exit events.
	triggerObject.isTriggered = true;

	if(nearPos){
		player.position = nearPos.position;
	}
	player.LookAt(police);
	player.GetComponent<Animator>().SetTrigger("tackle");
	police.GetComponent<Animator>().SetTrigger("tackled");

	print("han");
	StartCoroutine(WaitForKilled());
}

IEnumerator WaitForKilled()
{
	// Waits five seconds for the animations; with canDie the kill adds three more, so the
	// follow-up starts at eight seconds, otherwise at five.
	yield return new WaitForSeconds(5.0f);
	print("called");
	if(canDie){
		police.GetComponent<FightingScript>().health = 0.0f;
		police.GetComponent<FightingScript>().Die();
		yield return new WaitForSeconds(3.0f);
		
	}
	if(objectToOpen)
	{
		objectToOpen.SetActive(true);
	}
	if(objectsToGather.Length > 0)
	{
		GatherAround();
	}
	Destroy(triggerObject.gameObject);
}

void GatherAround()
{
	foreach (var obj in objectsToGather)
	{
		print("kar diya");
		// Each gatherer's spline movement is halted before it is pointed at the police.
		if(obj.GetComponent<FightingScript>().splineObj){
			obj.GetComponent<FightingScript>().splineObj.Stop();
		}
		obj.GetComponent<FightingScript>().otherTarget = police;
		obj.GetComponent<FightingScript>().canReachToOtherTarget = true;
	}
}
}
