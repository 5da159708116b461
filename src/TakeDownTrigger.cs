/*
 * When the player enters this trigger, it shows the tackle button and copies this encounter's
 * player, police, position, object to open and death option into the button's TakeDownAttack.
 * Leaving hides the button unless the tackle has already been used.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TakeDownTrigger : MonoBehaviour {


public GameObject btnTackle;
public GameObject currentObject;
public Transform player;
public Transform police;
public Transform nearPos;
public bool isTriggered;
public bool canDieObject = true;

TakeDownAttack takeDown;

void Start()
{
	// btnTackle must carry a TakeDownAttack, whose fields are overwritten on each entry.
	takeDown = btnTackle.GetComponent<TakeDownAttack>();
}

void OnTriggerEnter(Collider other)
{
	if(other.transform == player && !isTriggered)
	{
		btnTackle.SetActive(true);
		takeDown.player = player;
		takeDown.police = police;
		takeDown.objectToOpen = currentObject;
		takeDown.nearPos = nearPos;
		takeDown.canDie = canDieObject;
		takeDown.triggerObject = this;
	}
}

void OnTriggerExit(Collider other)
{
	if(other.transform == player && !isTriggered)
	{
		btnTackle.SetActive(false);
	}
}
}
