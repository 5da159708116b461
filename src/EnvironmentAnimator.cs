/*
 * Plays door and drawer animations and assorted sound effects on this object's AudioSource, with
 * one public method per action. Door and drawer methods load a clip, play it as a one-shot and set
 * a bool on ObjectToAnimate, logging instead when no Animator is assigned. Sound-only methods skip
 * the Animator entirely. Clips are loaded by path from a Resources Audio folder on every call, so
 * each named clip must exist there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnvironmentAnimator : MonoBehaviour {

    public Animator ObjectToAnimate;


	/// <summary>
	/// The drawer's open and close methods share the OpenDrawer1 parameter; true opens and false
	/// closes, and both use the DoorOpen clip.
	/// </summary>
	public void OpenRoom1Drawer()
    {
        if (ObjectToAnimate != null) {
            // Resources.Load returns null when the path is missing; the AudioSource must be on
            // this object, not on the animated one.
            AudioClip sfx = Resources.Load<AudioClip>("Audio/DoorOpen");
            gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
            ObjectToAnimate.SetBool("OpenDrawer1", true);
        }
        else
            Debug.Log("Animator not set");
    }

    public void CloseRoom1Drawer()
    {
        if (ObjectToAnimate != null) {
            AudioClip sfx = Resources.Load<AudioClip>("Audio/DoorOpen");
            gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
            ObjectToAnimate.SetBool("OpenDrawer1", false);
        }
        else
            Debug.Log("Animator not set");
    }

    /// <summary>
    /// Each room door has its own DoorNOpen bool; door 1 closes with DoorClose, door 2 with
    /// DoorOpen, and doors 3 and 4 with DoorSlam.
    /// </summary>
    public void OpenRoom1Door()
    {
        if (ObjectToAnimate != null) {
            AudioClip sfx = Resources.Load<AudioClip>("Audio/DoorOpen");
            gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
            ObjectToAnimate.SetBool("Door1Open", true);
        }
        else
            Debug.Log("Animator not set");
    }

    public void CloseRoom1Door()
    {
        if (ObjectToAnimate != null) {
            AudioClip sfx = Resources.Load<AudioClip>("Audio/DoorClose");
            gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
            ObjectToAnimate.SetBool("Door1Open", false);
        }
        else
            Debug.Log("Animator not set");
    }

    public void OpenRoom2Door()
    {
        if (ObjectToAnimate != null) {
            AudioClip sfx = Resources.Load<AudioClip>("Audio/DoorOpen");
            gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
            ObjectToAnimate.SetBool("Door2Open", true);
        }
        else
            Debug.Log("Animator not set");
    }

    public void CloseRoom2Door()
    {
        if (ObjectToAnimate != null) {
            AudioClip sfx = Resources.Load<AudioClip>("Audio/DoorOpen");
            gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
            ObjectToAnimate.SetBool("Door2Open", false);
        }
        else
            Debug.Log("Animator not set");
    }

    public void OpenRoom3Door()
    {
        if (ObjectToAnimate != null) {
            AudioClip sfx = Resources.Load<AudioClip>("Audio/DoorOpen");
            gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
            ObjectToAnimate.SetBool("Door3Open", true);
        }
        else
            Debug.Log("Animator not set");
    }

    public void CloseRoom3Door()
    {
        if (ObjectToAnimate != null) {
            AudioClip sfx = Resources.Load<AudioClip>("Audio/DoorSlam");
            gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
            ObjectToAnimate.SetBool("Door3Open", false);
        }
        else
            Debug.Log("Animator not set");
    }

    public void OpenRoom4Door()
    {
        if (ObjectToAnimate != null) {
            AudioClip sfx = Resources.Load<AudioClip>("Audio/DoorOpen");
            gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
            ObjectToAnimate.SetBool("Door4Open", true);
        }
        else
            Debug.Log("Animator not set");
    }

    public void CloseRoom4Door()
    {
        if (ObjectToAnimate != null) {
            AudioClip sfx = Resources.Load<AudioClip>("Audio/DoorSlam");
            gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
            ObjectToAnimate.SetBool("Door4Open", false);

        }
        else
            Debug.Log("Animator not set");
    }

    /// <summary>
    /// Sound-only methods do not check ObjectToAnimate, so they work with no Animator assigned, but
    /// they still need an AudioSource here.
    /// </summary>
    public void ClownLaugh()
    {
        AudioClip sfx = Resources.Load<AudioClip>("Audio/ClownLaugh1");
        gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
    }


    /// <summary>
    /// StartCoroutine fails if this object is inactive, so the long laugh plays only while it is
    /// active.
    /// </summary>
    public void ClownLaughLong()
    {
        StartCoroutine(ClownLaughComplete());
    }


    /// <summary>
    /// First waits one length of ClownLaugh1 with the clip only assigned, then plays it, waits its
    /// length again and starts ClownLaugh2. If ClownLaugh1 is 2 s long, it starts at 2 s and
    /// ClownLaugh2 starts at 4 s. Assigning clip and calling Play restarts the source with that
    /// clip, unlike PlayOneShot, which layers sounds.
    /// </summary>
    public IEnumerator ClownLaughComplete()
    {
        //With pauses in middle
        AudioClip sfx1 = Resources.Load<AudioClip>("Audio/ClownLaugh1");
        AudioClip sfx2 = Resources.Load<AudioClip>("Audio/ClownLaugh2");

        gameObject.GetComponent<AudioSource>().clip = sfx1;
        yield return new WaitForSeconds(gameObject.GetComponent<AudioSource>().clip.length);

        gameObject.GetComponent<AudioSource>().clip = sfx1;
        gameObject.GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(gameObject.GetComponent<AudioSource>().clip.length);

        gameObject.GetComponent<AudioSource>().clip = sfx2;
        gameObject.GetComponent<AudioSource>().Play();


    }


    public void GhostDisappearSound()
    {
        AudioClip sfx = Resources.Load<AudioClip>("Audio/GhostDisappear");
        gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
    }

    public void HardKnockingSound()
    {
        AudioClip sfx = Resources.Load<AudioClip>("Audio/Knocking");
        gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
    }


    public void MaleScream()
    {
        AudioClip sfx = Resources.Load<AudioClip>("Audio/ScreamMale");
        gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
    }

    public void FemaleScream()
    {
        AudioClip sfx = Resources.Load<AudioClip>("Audio/ScreamFemale");
        gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
    }

    public void DemonVoices()
    {
        AudioClip sfx = Resources.Load<AudioClip>("Audio/DemonGirl");
        gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
    }


    public void MonsterRoar()
    {
        AudioClip sfx = Resources.Load<AudioClip>("Audio/MonsterRoar");
        gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
    }

    public void DeadSound()
    {
        AudioClip sfx = Resources.Load<AudioClip>("Audio/Dead");
        gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
    }

    public void ClownDeadSound()
    {
        AudioClip sfx = Resources.Load<AudioClip>("Audio/ClownScream");
        gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
    }


    /// <summary>
    /// Both branches play the same Alarm clip once; the flag only changes how long the coroutine
    /// waits afterward (one frame or two seconds), and nothing runs after that wait.
    /// </summary>
    public void AlarmSoundCaller(bool isLong)
    {
        StartCoroutine(AlarmSound(isLong));
    }

    public IEnumerator AlarmSound(bool longLength)
    {
        if (longLength)
        {
            AudioClip sfx = Resources.Load<AudioClip>("Audio/Alarm");
            gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);

            yield return new WaitForEndOfFrame();
        }
        
        else
        {
            AudioClip sfx = Resources.Load<AudioClip>("Audio/Alarm");
            gameObject.GetComponent<AudioSource>().PlayOneShot(sfx);
            yield return new WaitForSeconds(2f);
        }
            

    }


}
