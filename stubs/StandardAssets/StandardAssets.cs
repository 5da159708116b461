// Stand-in for Unity's Standard Assets: the first-person controller (enabled only), the blur image
// effect (draws nothing) and cross-platform input, whose buttons the host presses.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour { }
}

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
        public int blurIterations = 1;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, int> downFrames = new Dictionary<string, int>();

        // Down during the next frame that the host runs.
        public static void SetButtonDown(string name) => downFrames[name] = Time.frameCount + 1;

        public static bool GetButtonDown(string name) => downFrames.TryGetValue(name, out int frame) && frame == Time.frameCount;
    }
}
