/*
 * Swaps touch input between two axis controllers while the throw button is held. Pressing it shows
 * the aim image and moves control from the normal axis to the mouse axis. Releasing it asks the
 * ThrowingScript to throw and swaps control back. The static isAiming flag exposes whether the
 * button is held.
 */
using UnityEngine;
using UnityEngine.UI;

// This is the script for the ui buttons that will allow user to cast and throw things around.
public class ThrowButtonScript : MonoBehaviour
{
    public static bool isAiming;
    public GameObject normalAxis;
    public GameObject MouseAxis;
    

    private GameObject player;
    private ThrowingScript throwingScript;
    private TouchController tcNormal;
    private TouchController tcMouse;
	void Start ()
    {
        isAiming = false;
        player = GameObject.Find("Player");
        // Start needs CamHolder, Camera and ThrowAnimation under Player, in that order, with a
        // ThrowingScript on the last.
        throwingScript = player.transform
            .FindChild("CamHolder")
            .FindChild("Camera")
            .FindChild("ThrowAnimation")
            .gameObject.GetComponent<ThrowingScript>();

        tcNormal = normalAxis.GetComponent<TouchController>();
        tcMouse = MouseAxis.GetComponent<TouchController>();
    }

    public void OnThrowButtonDown()
    {
        // Both handlers do nothing while the button is not interactable, so isAiming and both axes
        // keep their current state.
        if (GetComponent<Button>().interactable)
        {
            throwingScript.SetCastingImage();

            tcNormal.ResetController();
            tcNormal.DisableController();
            normalAxis.SetActive(false);

            tcMouse.EnableController();
            MouseAxis.SetActive(true);


            isAiming = true;
        }
    }

    public void OnThrowButtonUp()
    {
        if (GetComponent<Button>().interactable)
        {
            throwingScript.SetThrowButton(true);

            tcMouse.ResetController();
            tcMouse.DisableController();
            MouseAxis.SetActive(false);

            tcNormal.EnableController();
            normalAxis.SetActive(true);

            isAiming = false;
        }
    }
}
