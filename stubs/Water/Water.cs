// Stand-in for the water asset's renderer parts: they keep the tile and the cameras that render it
// and draw nothing.
using System.Collections.Generic;
using UnityEngine;

public class PlanarReflection : MonoBehaviour
{
    public Transform tile;
    public readonly List<Camera> cameras = new List<Camera>();

    public void WaterTileBeingRendered(Transform tr, Camera currentCam)
    {
        tile = tr;
        cameras.Add(currentCam);
    }
}

public class WaterBase : MonoBehaviour
{
    public Transform tile;
    public readonly List<Camera> cameras = new List<Camera>();

    public void WaterTileBeingRendered(Transform tr, Camera currentCam)
    {
        tile = tr;
        cameras.Add(currentCam);
    }
}
