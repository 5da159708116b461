/*
 * Exposes six inspector-configured UnityEvent lists, each fired by its own public method that logs
 * a message first, so designer-wired actions can be triggered through a single component.
 */
using UnityEngine;
using UnityEngine.Events;

public class CustomEventsScript : MonoBehaviour {

    /// <summary>
    /// The Serializable UnityEvent subclass lets these fields show up and be edited in the
    /// inspector.
    /// </summary>
    [System.Serializable]
    public class TriggerEvents : UnityEvent{}

    [SerializeField]
    public TriggerEvents KeyPickedEvents;
    [SerializeField]
    public TriggerEvents LockPickedEvents;
    [SerializeField]
    public TriggerEvents OtherObjectPickedEvents;
    [SerializeField]
    public TriggerEvents OtherEvents;

    [SerializeField]
    public TriggerEvents CamDestroyedEvents;

    [SerializeField]
    public TriggerEvents CertainNumberOfObjectivesCompletedEvents;


    /// <summary>
    /// Each Invoke method runs the listeners of its event in the order they were added in the
    /// inspector.
    /// </summary>
    public void InvokeKeyPickedEvents()
    {
        Debug.Log("Key picked");
        KeyPickedEvents.Invoke();
    }

    public void InvokeLockPickedEvents()
    {
        Debug.Log("Lock pick picked");
        LockPickedEvents.Invoke();
    }

    public void InvokeOtherObjectPickedEvents()
    {
        Debug.Log("Cube equipped");
        OtherObjectPickedEvents.Invoke();
    }

    public void InvokeOtherEvents()
    {
        Debug.Log("Other events invoked");
        OtherEvents.Invoke();
    }

    public void InvokeCameraDestroyedEvents()
    {
        Debug.Log("Sec cam destroyed invoked");
        CamDestroyedEvents.Invoke();
    }
    public void InvokeCertainNumberOfObjectivesCompletedEvents()
    {
        Debug.Log("Sec cam destroyed invoked");
        CertainNumberOfObjectivesCompletedEvents.Invoke();
    }
}
