// Stand-in for the horror kit's world objects: doors, the flashlight with its batteries and
// playable audio, driven by the messages PlayerRaycast sends.
using UnityEngine;

public class HDK_DynamicObject : MonoBehaviour
{
    public bool Jammed;
    public bool Free;
    public bool Locked;
    public bool wasLocked;
    public bool isOpen;

    void doorOpenClose()
    {
        isOpen = !isOpen;
    }

    void doorLocked()
    {
        Debug.Log("The door is locked");
    }

    void doorJammed()
    {
        Debug.Log("The door is jammed");
    }

    void removeWasLocked()
    {
        wasLocked = false;
    }
}

public class HDK_Flashlight : MonoBehaviour
{
    public static bool five_battery;
    public bool hasFlashlight;
    public int batteries;

    void HasFlashlight()
    {
        hasFlashlight = true;
    }

    // Five batteries at most: a sixth is refused and stays where it is.
    void AddBattery()
    {
        five_battery = batteries >= 5;
        if (!five_battery) batteries++;
    }
}

public class HDK_PlayableAudio : MonoBehaviour
{
    public bool isPlaying => GetComponent<AudioSource>().isPlaying;

    void PlaySound()
    {
        GetComponent<AudioSource>().Play();
    }
}
