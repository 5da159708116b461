/*
 * Checks colliders entering this trigger for the Enemy tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoToNextPoint : MonoBehaviour
{
    private void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.CompareTag("Enemy"))
        {
            var enemy = coll.gameObject;
        }
    }
}
