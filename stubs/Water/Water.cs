// Stand-in for the water asset's renderer parts, PlanarReflection and WaterBase: they keep the tile
// and the cameras that render it and draw nothing.
using System.Collections.Generic;
using UnityEngine;

public abstract class WaterTileRenderer : MonoBehaviour
{
    public Transform tile;
    public readonly List<Camera> cameras = new List<Camera>();

    public void WaterTileBeingRendered(Transform tr, Camera currentCam)
    {
        tile = tr;
        cameras.Add(currentCam);
    }
}

public class PlanarReflection : WaterTileRenderer { }

public class WaterBase : WaterTileRenderer { }
