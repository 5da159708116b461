// Stand-in for the horror kit's UI fade: moves the object's CanvasGroup alpha toward 1 while TextIn
// and toward 0 while TextOut, over half a second.
using UnityEngine;

public class HDK_UIFade : MonoBehaviour
{
    public bool TextIn;
    public bool TextOut;

    void Update()
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        if (TextIn) group.alpha = Mathf.MoveTowards(group.alpha, 1, Time.deltaTime * 2);
        else if (TextOut) group.alpha = Mathf.MoveTowards(group.alpha, 0, Time.deltaTime * 2);
    }
}
