// Stand-in for the touch-controls asset: CFInput's axes are set by the host, a TouchController
// turns its input on and off, and its zones can be shown.
using System.Collections.Generic;
using UnityEngine;

public static class CFInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static void SetAxis(string name, float value) => axes[name] = value;

    public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
}

public class TouchZone : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }
}

public class TouchController : MonoBehaviour
{
    public TouchZone[] touchZones;
    public bool controllerEnabled = true;
    public int resetCount;

    public void ResetController()
    {
        resetCount++;
    }

    public void DisableController()
    {
        controllerEnabled = false;
    }

    public void EnableController()
    {
        controllerEnabled = true;
    }
}
