/*
 * Drives a background character's Animator through bool parameters: Start copies the seven
 * inspector flags into matching parameters, and SetAnimState later switches the character to one
 * state. SetAnimState relies on the Animator cached in Start, so it must not run before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtrasScript : MonoBehaviour
{
    public bool walkingStart;
    public bool runningStart;
    public bool explainingTalkStart;
    public bool questionTalkStart;
    public bool pointTalkStart;
    public bool sittingStart;
    public bool scoldingStart;
    private Animator animator;
    // Start is called before the first frame update
    private void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        animator.SetBool("Walking", walkingStart);
        animator.SetBool("Running", runningStart);
        animator.SetBool("TalkingExplaining", explainingTalkStart);
        animator.SetBool("TalkingQuestion", questionTalkStart);
        animator.SetBool("TalkingPointing", pointTalkStart);
        animator.SetBool("Sitting", sittingStart);
        animator.SetBool("Scolding", scoldingStart);
    }

    /// <summary>
    /// Clears every Animator parameter to false before setting the requested one, so only one state
    /// stays on; for example SetAnimState("Sitting") on a walking extra sets Walking false and
    /// Sitting true.
    /// </summary>
    public void SetAnimState(string parameterName)
    {
        bool found = false;

        foreach (var param in animator.parameters)
        {
            animator.SetBool(param.name, false);
            if (param.name == parameterName) found = true;
        }

        animator.SetBool(parameterName, true);

        if (!found) Debug.Log("You entered a parameter name that doesnt exist");
    }
}
