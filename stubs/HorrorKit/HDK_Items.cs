// Stand-in for the horror kit's item markers that PlayerRaycast reads: an interactable object,
// its highlight (emission) flags and a paper note's UI.
using UnityEngine;

public class HDK_InteractObject : MonoBehaviour
{
    public bool Examined;
    public string ItemName;
    public bool Interactable;
}

public class HDK_WithEmission : MonoBehaviour
{
    public bool rayed;
}

public class HDK_WithNoEmission : MonoBehaviour { }

public class HDK_Note : MonoBehaviour
{
    public GameObject UI_Note;
}
