/*
 * Each physics step an ExtraStudent-tagged rigidbody stays in this trigger, it is turned toward
 * NextWaypoint and driven forward at one unit per second.
 */
using UnityEngine;

public class ExtraStudentsWalk : MonoBehaviour {
    
    public Transform NextWaypoint;

	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerStay(Collider coll)
    {
        if(coll.gameObject.CompareTag("ExtraStudent"))
        {
             coll.gameObject.transform.LookAt(NextWaypoint);
             coll.gameObject.GetComponent<Rigidbody>().velocity = coll.gameObject.transform.forward * 1;
        }
    }

}
