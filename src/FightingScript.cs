using UnityEngine;
using UnityEngine.AI;
using SWS;

/// <summary>
/// On the police and the guards: their health and death, and the walk to another target (the
/// guards gather around a downed police).
/// </summary>
public class FightingScript : MonoBehaviour
{
    public float health = 100f;
    public splineMove splineObj;
    public Transform otherTarget;
    public bool canReachToOtherTarget;

    void Update()
    {
        if (canReachToOtherTarget && otherTarget)
        {
            GetComponent<NavMeshAgent>().SetDestination(otherTarget.position);
        }
    }

    public void Die()
    {
        health = 0f;
        GetComponent<Animator>().SetTrigger("Die");
        enabled = false;
    }
}
