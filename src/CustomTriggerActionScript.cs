/*
 * Runs inspector-wired UnityEvents when a collider whose tag is in activatorTags enters or leaves
 * this 3D trigger, and also plays an attached AudioSource on entry. UpdatePointText steps through
 * PointText, having the AutoType on PointUI's PointText child type each entry and swapping the
 * Next button for OK at the last one. Outside cutscenes, Start finds the UIController by name so a
 * button sound can play.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CustomTriggerActionScript : MonoBehaviour
{
    public GameObject PointUI;

    public string[] PointText;
    int text_Index;

    public List<string> activatorTags;

    [System.Serializable]
    public class TriggerEvents : UnityEvent{}

    [SerializeField]
    public TriggerEvents TriggerEnter_Events;

    [SerializeField]
    public TriggerEvents TriggerEnterEvents_Disable;

    [SerializeField]
    public TriggerEvents TriggerExit_Events;

    [SerializeField]
    public TriggerEvents TriggerExitEvents_Disable;

    public UIController uicontroller;

    public bool isCutscene = false;

    // Start is called before the first frame update
    void Start()
    {
        if(isCutscene == false)
        uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
    }
    
    public void UpdatePointText()
    {
        if(isCutscene == false)
        uicontroller.GetComponent<AudioSource>().PlayOneShot(uicontroller.buttonPress);

        // Stopping the typing coroutine by name first keeps the previous entry from typing over
        // the new one; stopping by string works only for coroutines started by string.
        PointUI.transform.FindChild("PointText").GetComponent<AutoType>().StopCoroutine("PlayText");
        
        // text_Index starts at 0, so entry 0 is never typed here; with three entries, calls show 1
        // then 2, and later calls do nothing.
        if (text_Index < PointText.Length - 1)
        {
            text_Index++;
            PointUI.transform.FindChild("PointText").GetComponent<AutoType>().StartCoroutine("PlayText", PointText[text_Index]);
            

            if (text_Index == PointText.Length - 1)
            {
                PointUI.transform.FindChild("Next").gameObject.SetActive(false);
                PointUI.transform.FindChild("OK").gameObject.SetActive(true);
            }
        }        
        
    }
    
    
    public void OnTriggerEnter(Collider col)
    {
        if (activatorTags.Contains(col.gameObject.tag))
        {            
            TriggerEnter_Events.Invoke();
            if(gameObject.GetComponent<AudioSource>())
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
        }
    }

    public void OnTriggerExit(Collider col)
    {
        if (activatorTags.Contains(col.gameObject.tag))
        {

            TriggerExit_Events.Invoke();

        }
    }

}
