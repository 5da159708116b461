using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a per-item delay that the menu controller uses when it invokes PlayAnim, so menu items
/// animate in sequence.
/// </summary>
public class PlayUIAnim : MonoBehaviour
{
    public float delay;
    // Start is called before the first frame update
    void Start()
    {

    }

    public void PlayAnim()
    {
        // Toggles the EasyTween, so the same call both shows and hides the item.
        gameObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

}
