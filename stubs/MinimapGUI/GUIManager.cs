// Stand-in for the minimap asset's GUI on the minimap camera: enabled only, it draws nothing.
using UnityEngine;

public class GUIManager : MonoBehaviour { }
