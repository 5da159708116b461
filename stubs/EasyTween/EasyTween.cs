// Stand-in for the EasyTween UI tween asset: the open/close animation shows a hidden object and
// hides a shown one at once (no tween is drawn).
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public void OpenCloseObjectAnimation()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }
}
