/*
 * Drives a NavMeshAgent around waypoints in a loop, resetting its destination every frame, and
 * sets the Walking animator bool false while the player is inside its trigger.
 */
using UnityEngine;
using UnityEngine.AI;

public class ExtraStudentsWalking : MonoBehaviour {

    public Transform[] waypoints;

    int currentWaypoint;

    Transform currentTarget;

    NavMeshAgent agent;

    Animator anim;


	// Use this for initialization
	void Start () {
        
        agent = gameObject.GetComponent<NavMeshAgent>();
        // Index 0 is read here, so at least one waypoint must be assigned.
        currentTarget = waypoints[currentWaypoint];
        anim = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
        if(currentTarget != null)
        {
            agent.SetDestination(currentTarget.position);
        }

	}

    void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.CompareTag("Player"))
        {
            anim.SetBool("Walking",false);
        }
        else if(coll.gameObject.CompareTag("Waypoint"))
        {
            // Only the waypoint currently targeted advances the index; touching any other waypoint
            // leaves the target unchanged. With four waypoints, the index goes 0, 1, 2, 3 and
            // wraps back to 0.
            if(waypoints[currentWaypoint] == coll.gameObject.transform)
            {
                if(currentWaypoint >= waypoints.Length - 1)
                {
                    currentWaypoint = 0;
                }
                else
                {
                currentWaypoint++;
                }
            }

            currentTarget = waypoints[currentWaypoint];
        }
    }


    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.CompareTag("Player"))
        {
            anim.SetBool("Walking", true);
        }
    }

}
