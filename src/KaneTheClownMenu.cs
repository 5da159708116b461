/*
 * Keeps a dancing character moving between a set of points: after 10 seconds, and then every 8,
 * Teleport moves it to the next point in order and plays one of two laughs on the Main Camera's
 * AudioSource.
 */
using System;
using UnityEngine;

public class KaneTheClownMenu : MonoBehaviour
{
    public int currentPoint;

    public Transform[] pointsToTeleportTo;

    public AudioClip clownLaugh;
    public AudioClip clownLaugh2;

    private Animator anim;
    private AudioSource audioSource;

    private void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("Dancing", true);
        audioSource = GameObject.Find("Main Camera").GetComponent<AudioSource>();

        InvokeRepeating("Teleport", 10, 8);
    }

    void Teleport()
    {
        // Wraps to the first point once the index passes the end; with three points, index 3
        // resets to 0. At least one point is needed.
        if (currentPoint + 1 > pointsToTeleportTo.Length)
        {
            currentPoint = 0;
        }
        gameObject.transform.position = pointsToTeleportTo[currentPoint++].position;

        // Range with int arguments excludes the upper bound, so this picks 1 or 2, each laugh
        // about half the time.
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            audioSource.PlayOneShot(clownLaugh);
        }
        else
        {
            audioSource.PlayOneShot(clownLaugh2);
        }
    }
}
