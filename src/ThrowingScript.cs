using System.Collections;
using System.Collections.Generic;
using UnityEngine;


// This script handles the cast and throw script
public class ThrowingScript : MonoBehaviour
{
    public GameObject aimImage;
    public GameObject objectInHand;
    public GameObject throwObjectPrefab;
    public Transform objectStartPosition;
    public Transform objectTargetPosition;
    public float throwForce = 10;

    private bool isThrowing;
    private Animation anim;
	// Use this for initialization
	void Start () {
        anim = gameObject.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if (isThrowing)
	    {
            // PlayQueued waits for the current clip to end, and the flag is cleared right away so
            // each release queues only one Fire.
            anim.PlayQueued("Fire");
            isThrowing = false;
	    }

	}

    //These functions catch the post of the button.
    public void SetThrowButton(bool val)
    {
        isThrowing = val;
    }

    public void SetCastingImage()
    {
        aimImage.SetActive(true);
    }


    //This function uses the current position of the aimpoint and uses that to get direction and magnitude of the throw
    public void Throw()
    {
        
        GameObject objectToThrow = Instantiate(throwObjectPrefab, objectStartPosition.position, Quaternion.identity);

        Rigidbody rb = objectToThrow.GetComponent<Rigidbody>();
        
        // The force grows with the distance between the two points; with 2 units between them and
        // throwForce 10 the force is 20 along that direction.
        rb.AddForce((objectTargetPosition.position - objectStartPosition.position) * throwForce);

        StartCoroutine(WaitALittle(objectToThrow));

        aimImage.SetActive(false);
    }


    //This waits a little before the mesh disappears...to fool the player well!
    IEnumerator WaitALittle(GameObject objectToThrow)
    {
        objectInHand.SetActive(false);

        yield return new WaitForSeconds(0.1f);

        // The collider is turned on 0.1 s after spawning so it is enabled only after that short
        // delay; this assumes the prefab starts with it off.
        objectToThrow.GetComponent<Collider>().enabled = true;

        yield return new WaitForSeconds(1f);
        objectInHand.SetActive(true);

    }
}
