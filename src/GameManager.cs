/*
 * Runs one level's rules: a countdown timer, picking up tagged objects, counting objectives and
 * ending the level as won or failed. Update ticks the timer only after LevelStarted or StartTimeUI
 * sets gameStarted, and reaching zero routes to TimeOver. Every ending goes through
 * LevelComplete_Direct or LevelFailed_Direct, which hide the other UI children and start a delayed
 * coroutine that tells the UIController. The shared gameEnded flag lets each failure path act at
 * most once and blocks them all after a win.
 */
using UnityEngine;
using System.Collections;
using Invector.vCharacterController;
using UnityEngine.UI;
using System.Collections.Generic;
using Invector;
using System;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public Material EnvironmentMaterial;

    public GameObject minimapCam;
    public GameObject player;
    public GameObject player_Cam;
    public UIController uicontroller;
    public int enemiesDefeated = 0;
    public int levelEnemies = 0;
    public GameObject objectToPick;
    public GameObject emptyObjectToSwitchTo;
    public bool allKilledComplete;

    [Tooltip("Level will complete if all objectives are completed")]
    public int noOfObjectivesInLevel = 3;

    #region SpecialEvents

    /// <summary>
    /// Objective count at which the special-event callbacks fire; the check is an exact match, so
    /// they fire on the one call that reaches this number.
    /// </summary>
    public int noOfObjectivesForCertainEvents = 999;

    #endregion SpecialEvents

    public int noOfObjectivesDone = 0;
    private int graphicsQuality;

    public bool isTimedLevel = true;

    public float totalLevelTime = 300f;
    public float currentTimeValue;
    public bool gameEnded = false;
    public bool gameStarted = false;

    public List<v_AICompanion> companions;
    public List<v_AIController> enemies;

    // Use this for initialization
    private void Start()
    {
        // Unloads assets no longer referenced and forces a garbage collection before play begins.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        graphicsQuality = PlayerPrefs.GetInt("Graphics", 1);
        EnvironmentMaterial.color = Color.white;
        // The timer starts full and shows the whole level time, e.g. 300 s as 5:00, before
        // LevelStarted is called.
        currentTimeValue = totalLevelTime;
        uicontroller.timer_UI.GetComponentInChildren<Text>().text = getFormattedTime(currentTimeValue);
    }

    public void LevelStarted()
    {
        gameStarted = true;
    }

    // Update is called once per frame
    private void Update()
    {
        if (isTimedLevel && gameStarted)
        {
            // Once the time reaches zero or less, TimeOver runs every frame, but its gameEnded
            // guard lets only the first call fail the level.
            if (currentTimeValue > 0)
            {
                currentTimeValue -= Time.deltaTime;
                uicontroller.timer_UI.GetComponentInChildren<Text>().text = getFormattedTime(currentTimeValue);
            }
            else
            {
                TimeOver();
            }
            // The last decrement can overshoot below zero; e.g. 0.01 minus a 0.02 frame gives
            // -0.01, which formats as -1:00 because Floor rounds down, so the text is overwritten
            // with 0:00 in the same frame.
            if (currentTimeValue < 0)
            {
                uicontroller.timer_UI.GetComponentInChildren<Text>().text = string.Format("{0:0}:{1:00}", 0, 0);
            }
        }
    }

    public void StopTimeUI()
    {
        gameStarted = false;
    }

    public void StartTimeUI()
    {
        gameStarted = true;
    }

    /// <summary>
    /// Set after the tap sound plays so it sounds once per approach;
    /// PlayerNotNearInteractableObject clears it to allow the next one.
    /// </summary>
    private bool checkOnInteract;

    public void PlayerNearInteractableObject()
    {
        if (!checkOnInteract)
        {
            var interactSound = Resources.Load<AudioClip>("Audio/Tap");
            gameObject.GetComponent<AudioSource>().PlayOneShot(interactSound);
            checkOnInteract = true;
        }

        uicontroller.RayOnInteractableObject();
    }

    public void PlayerNotNearInteractableObject()
    {
        checkOnInteract = false;
        uicontroller.RayNotOnInteractableObject();
    }

    public void SetObjectToPick(GameObject gameObjectToPick)
    {
        if (gameObjectToPick != null)
        {
            objectToPick = gameObjectToPick;
        }
        else
        {
            objectToPick = null;
        }
    }

    public void RemoveObjectToPick()
    {
        objectToPick = null;
    }

    /// <summary>
    /// Equips whatever SetObjectToPick last stored, dispatching on its tag, and clears it so a
    /// second call does nothing until a new object is set.
    /// </summary>
    public void PickObject()
    {
        if (objectToPick != null)
        {
            OnItemEquipped(objectToPick.tag);
            objectToPick = null;
        }
    }

    /// <summary>
    /// Plays the equip sound for any tag; Cube and OtherInteractable both raise the other-object
    /// event, and a tag outside the four listed gets only the sound. Needs an AudioSource and a
    /// CustomEventsScript on this GameObject.
    /// </summary>
    public void OnItemEquipped(string tagName)
    {
        var equipSound = Resources.Load<AudioClip>("Audio/Equip");
        gameObject.GetComponent<AudioSource>().PlayOneShot(equipSound);
        if (tagName.Equals("Cube"))
        {
            gameObject.GetComponent<CustomEventsScript>().InvokeOtherObjectPickedEvents();
        }
        else if (tagName.Equals("LockPick"))
        {
            gameObject.GetComponent<CustomEventsScript>().InvokeLockPickedEvents();
        }
        else if (tagName.Equals("OtherInteractable"))
        {
            gameObject.GetComponent<CustomEventsScript>().InvokeOtherObjectPickedEvents();
        }
        else if (tagName.Equals("Key"))
        {
            gameObject.GetComponent<CustomEventsScript>().InvokeKeyPickedEvents();
        }
    }

    /// <summary>
    /// Whole minutes come from Floor and the remaining seconds from integer modulo of the current
    /// time; e.g. 125.7 gives 2 and 5, shown as 2:05.
    /// </summary>
    private string getFormattedTime(float timeInSeconds)
    {
        int minutes = (int)Mathf.Floor(currentTimeValue / 60);
        int seconds = (int)currentTimeValue % 60;

        return string.Format("{0:0}:{1:00}", minutes, seconds);
    }

    /// <summary>
    /// Each call counts one objective and plays the success sound. Both thresholds use exact
    /// equality, so each fires once, on the call that reaches it; completing the level also sets
    /// gameEnded, which stops the failure methods from acting afterwards.
    /// </summary>
    public void AnotherObjectiveDone()
    {
        noOfObjectivesDone++;

        var winSound = Resources.Load<AudioClip>("Audio/success");
        gameObject.GetComponent<AudioSource>().PlayOneShot(winSound);
        if (noOfObjectivesDone == noOfObjectivesForCertainEvents)
        {
            gameObject.GetComponent<CustomEventsScript>().InvokeCertainNumberOfObjectivesCompletedEvents();
        }

        if (noOfObjectivesDone == noOfObjectivesInLevel)
        {
            LevelComplete_Direct(2);
            gameEnded = true;
        }
    }

    public void TimeOver()
    {
        if (!gameEnded)
        {
            LevelFailed_Direct(2, 0);
            gameEnded = true;
        }
    }

    /// <summary>
    /// Unlike the other failure paths this also clears gameStarted, which stops Update from ticking
    /// the timer.
    /// </summary>
    public void ObjectiveFailed()
    {
        if (!gameEnded)
        {
            LevelFailed_Direct(2, 4);
            gameEnded = true;
            gameStarted = false;
        }
    }

    /// <summary>
    /// Caught and died use a 5 s delay with the gong, against 2 s for timeout and objective
    /// failure; the failedHow passed on is 1 here, 2 for YouDied, 0 for TimeOver and 4 for
    /// ObjectiveFailed.
    /// </summary>
    public void GotCaught()
    {
        if (!gameEnded)
        {
            var gongSound = Resources.Load<AudioClip>("Audio/Gong");
            gameObject.GetComponent<AudioSource>().PlayOneShot(gongSound);
            LevelFailed_Direct(5, 1);
            gameEnded = true;
        }
    }

    public void YouDied()
    {
        if (!gameEnded)
        {
            var gongSound = Resources.Load<AudioClip>("Audio/Gong");
            gameObject.GetComponent<AudioSource>().PlayOneShot(gongSound);
            LevelFailed_Direct(5, 2);
            gameEnded = true;
        }
    }

    public IEnumerator LevelComplete(int delay)
    {
        yield return new WaitForSeconds(delay);

        uicontroller.LevelComplete();
    }

    /// <summary>
    /// The wait runs in scaled time; afterwards time is frozen only when the player reference is
    /// missing or destroyed, and then the failure panel is shown with failedHow.
    /// </summary>
    public IEnumerator LevelFailed(float delay, int failedHow)
    {
        yield return new WaitForSeconds(delay);

        if (player)
        {
        }
        else
        {
            Time.timeScale = 0;
        }

        uicontroller.LevelFailed(failedHow);
    }

    /// <summary>
    /// Hides every direct child of the GameObject named UI except LevelCompletePanel, then starts
    /// LevelComplete by name; the string form needs the coroutine's name to match and passes delay
    /// as its single argument.
    /// </summary>
    public void LevelComplete_Direct(int delay)
    {
        foreach (Transform child in GameObject.Find("UI").transform)
        {
            if (!child.name.Equals("LevelCompletePanel"))
            {
                child.gameObject.SetActive(false);
            }
        }
        StartCoroutine("LevelComplete", delay);
    }

    /// <summary>
    /// Same hiding as LevelComplete_Direct but keeping LevelFailedPanel; the coroutine is started
    /// directly because it takes two arguments.
    /// </summary>
    public void LevelFailed_Direct(float delay, int failedHow)
    {
        foreach (Transform child in GameObject.Find("UI").transform)
        {
            if (!child.name.Equals("LevelFailedPanel"))
            {
                child.gameObject.SetActive(false);
            }
        }

        StartCoroutine(LevelFailed(delay, failedHow));
    }
}
