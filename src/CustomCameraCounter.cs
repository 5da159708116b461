/*
 * Counts broken cameras and writes "broken / total" into the first Text under CounterUI each time
 * UpdateCounter runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomCameraCounter : MonoBehaviour
{
    public GameObject CounterUI;

    public int noOfBrokenCams = 0;
    public int totalCams = 6;

    // Start is called before the first frame update
    void Start()
    {

            
    }

    public void UpdateCounter()
    {
  
            noOfBrokenCams++;

            Text textField = CounterUI.GetComponentInChildren<Text>();
            // For example, after two calls the text reads "2 / 6".
            textField.text = noOfBrokenCams + " / " + totalCams;

        
    }
}
