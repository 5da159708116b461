/*
 * Plays intro cutscenes one after another. Each pass activates a cutscene object, tweens its
 * camera caption, fades the UIController's FadePanel, shows a caption on the black screen, then
 * deactivates the cutscene and starts the next. After the last one it opens the tutorial intro
 * panel, enables the minimap's GUIManager, hides an object found by name and turns fog off. Three
 * counters advance together, so cutscene N pairs with caption N in each text array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CutSceneManager_New : MonoBehaviour
{
    public bool hasCutscene;

    public GameObject[] Intro_CutScenes;        
    public GameObject[] cutscenes_Texts_Black;
    public GameObject[] cutscenes_Texts_Cam;

    public int currentCutScene;
    public int currentText;
    public int currentTextCam;

    UIController uicontroller;
    // Start is called before the first frame update
    void Start()
    {  
      uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
        
    }

    public void StartCutScenes(int cutSceneNo)
    {   
       // Later passes continue from currentCutScene, not from cutSceneNo, so the two should agree
       // when this is called.
       StartCoroutine ("PlayCutScene", cutSceneNo);
    }

    public IEnumerator PlayCutScene(int cutSceneNo)
    {
        Intro_CutScenes[cutSceneNo].SetActive(true);
            // Each pass takes about nine seconds: 1 + 4 + 2 + 2.
            yield return new WaitForSeconds(1f);
            
                // The length and index checks let either caption array be empty or shorter than
                // the cutscene list.
                if(cutscenes_Texts_Cam.Length != 0 && currentTextCam < cutscenes_Texts_Cam.Length)
                {
                cutscenes_Texts_Cam[currentTextCam].GetComponent<EasyTween>().OpenCloseObjectAnimation();
                }
            
            if(Intro_CutScenes[cutSceneNo].GetComponent<AudioSource>())
            {
             Intro_CutScenes[cutSceneNo].GetComponent<AudioSource>().Play();
            }
         yield return new WaitForSeconds(4f);
         
            if(cutscenes_Texts_Cam.Length != 0 && currentTextCam < cutscenes_Texts_Cam.Length)
            {
             // Paired with the same call made four seconds earlier on the same caption.
             cutscenes_Texts_Cam[currentTextCam].GetComponent<EasyTween>().OpenCloseObjectAnimation();
            }
        
            uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

         yield return new WaitForSeconds(2f);
         
            if(cutscenes_Texts_Black.Length != 0 && currentText < cutscenes_Texts_Black.Length)
            {
        cutscenes_Texts_Black[currentText].SetActive(true);
            }
         yield return new WaitForSeconds(2f);
         
            if(cutscenes_Texts_Black.Length != 0 && currentText < cutscenes_Texts_Black.Length)
            {
             cutscenes_Texts_Black[currentText].SetActive(false);
            }
            
         Intro_CutScenes[cutSceneNo].SetActive(false);
            
        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        
         currentCutScene++;
         currentText++;      
         currentTextCam++;
        
        // With three cutscenes, indices 0, 1 and 2 play; after the third pass currentCutScene is
        // 3, and the else branch runs.
        if(currentCutScene <= (Intro_CutScenes.Length - 1) ) 
        {
        StartCoroutine ("PlayCutScene", currentCutScene);
        }
        else{
        uicontroller.Tutorial_Intro_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        
        gameObject.GetComponent<GameManager>().minimapCam.GetComponent<GUIManager>().enabled = true;


        if(GameObject.Find("CutScenes_Samaan") != null)
        {
         GameObject.Find ("CutScenes_Samaan").SetActive(false);
        }
        
        
        //Stop fog after the cutscenes
        RenderSettings.fog = false;
        }
    }
}
