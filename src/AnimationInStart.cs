/*
 * Caches the Animator on Awake and sets its isScared flag true; SetScaredAnimation toggles it
 * later.
 */
using UnityEngine;

public class AnimationInStart : MonoBehaviour
{
    Animator anim;
    void Awake()
    {
        anim = gameObject.GetComponent<Animator>();
        SetScaredAnimation(true);
    }

    public void SetScaredAnimation(bool val)
    {
        anim.SetBool("isScared", val);
    }
}
