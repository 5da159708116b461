/*
 * While a 2D collider overlaps this trigger, the title text shows this object's title and the
 * object eases toward 1.2 scale; on exit both revert.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeLevelDescription : MonoBehaviour {
    public Text titleText;
    public string title;

    bool ifScaleUp;
    public float speed;

    void OnTriggerEnter2D(Collider2D coll)
    {
        Debug.Log("Collision Detected");
        titleText.text = title;
        ifScaleUp = true;
    }

    void Update()
    {
        // Lerping by deltaTime times speed each frame gives an exponential ease rather than a
        // fixed-length tween.
        if(ifScaleUp)
        transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1.2f,1.2f,1.2f),Time.deltaTime * speed);
        else
        transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, Time.deltaTime * speed);

    }

   void OnTriggerExit2D(Collider2D coll)
    {
        Debug.Log("Collision exitted");
        titleText.text = string.Empty;
        ifScaleUp = false;
    }
}
