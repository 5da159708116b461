/*
 * Shows the equip button while an object tagged Player is inside this trigger, and hides it again
 * when that object leaves.
 */
using UnityEngine;

public class ShowEquipButton : MonoBehaviour
{
    public GameObject EquipRightButton;

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.CompareTag("Player"))
        {
            EquipRightButton.SetActive(true);
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.CompareTag("Player"))
        {
            EquipRightButton.SetActive(false);
        }
    }
}
