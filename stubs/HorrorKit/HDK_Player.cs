// Stand-in for the horror kit's player parts that PlayerRaycast turns off while a note is read:
// inventory, head bob, peeking and stamina.
using UnityEngine;

public class HDK_SimpleInventory : MonoBehaviour
{
    public bool isOpen;

    public void close()
    {
        isOpen = false;
    }
}

public class HeadBobController : MonoBehaviour { }

public class HDK_Peak : MonoBehaviour { }

public class HDK_Stamina : MonoBehaviour
{
    public bool isBusy;

    public void Busy(bool busy)
    {
        isBusy = busy;
    }
}
