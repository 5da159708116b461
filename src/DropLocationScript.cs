/*
 * Counts MoneyCrate-tagged objects inside this 3D trigger and keeps them in a list. When the count
 * reaches goalNumberCrates, it parents every listed crate to this object and fires
 * ConditionFullfilledEvents, plus a second event set if the GameManager's completed-objective
 * count equals a configured number.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class DropLocationScript : MonoBehaviour {

    [System.Serializable]
    public class TriggerEvents : UnityEvent{}

    [SerializeField]
    public TriggerEvents ConditionFullfilledEvents;

    public int goalNumberCrates = 3;

    [SerializeField]
    private int currentNumberCrates;

    List<GameObject> list = new List<GameObject>();

    [SerializeField]
    public TriggerEvents GameManagerObjectivesFulfilledEvents;

    /// <summary>
    /// Compared for equality with GameManager.noOfObjectivesDone when the crate goal is met.
    /// </summary>
    public int gameManagerObjectiveNumberToInvokeCertainEvents = 999;


    void OnTriggerEnter(Collider coll) 
    {
        if(coll.gameObject.CompareTag("MoneyCrate"))
        {
            currentNumberCrates++;
            list.Add(coll.gameObject);
            print("I AM YOUR FATHER");

            // Events fire on reaching the goal exactly; if a crate leaves and re-enters, the count
            // hits the goal again and they fire again.
            if(currentNumberCrates == goalNumberCrates)
            {
                print("3 agaye hain, bus karo!");
               StartCoroutine(DoNecessaryThings());
            }

        }


    }

    IEnumerator DoNecessaryThings()
    {
        foreach(GameObject crate in list)
            {
                crate.transform.parent = gameObject.transform;
            }

            ConditionFullfilledEvents.Invoke();

        // The GameManager is looked up by object name on each call, so the scene object must be
        // named exactly GameManager.
        if(GameObject.Find("GameManager").GetComponent<GameManager>().noOfObjectivesDone == gameManagerObjectiveNumberToInvokeCertainEvents)
        {
            GameManagerObjectivesFulfilledEvents.Invoke();
        }
        yield return new WaitForEndOfFrame();
    }

    void OnTriggerExit(Collider coll) 
    {
        if(coll.gameObject.CompareTag("MoneyCrate"))
        {
            currentNumberCrates--;
            list.Remove(coll.gameObject);
            print("I AM NO LONGER YOUR FATHER");

        }
    }

}
