using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's UI: timer, fade and tutorial panels, the pick-up button and the result panels, and
/// the progress saved when a level is completed.
/// </summary>
public class UIController : MonoBehaviour
{
    public GameObject timer_UI;
    public GameObject FadePanel;
    public GameObject Tutorial_Intro_Panel;
    public AudioClip buttonPress;
    public GameObject pickUpButton;
    public GameObject LevelCompletePanel;
    public GameObject LevelFailedPanel;

    public void RayOnInteractableObject()
    {
        pickUpButton.SetActive(true);
    }

    public void RayNotOnInteractableObject()
    {
        pickUpButton.SetActive(false);
    }

    /// <summary>
    /// Unlocks the level after the one just completed for both menus, MainMenuController's
    /// "LevelsUnlocked" and LevelSelectManager's mode count, never lowering either. There are ten
    /// levels.
    /// </summary>
    public void LevelComplete()
    {
        LevelCompletePanel.SetActive(true);

        int nextLevel = Mathf.Min(PlayerPrefs.GetInt("LastLoadedLevel", PlayerPrefs.GetInt("level", 1)) + 1, 10);
        string modeLevels = PlayerPrefs.GetString("CurrentMode", "Easy") + "UnlockedLevels";
        PlayerPrefs.SetInt("LevelsUnlocked", Mathf.Max(PlayerPrefs.GetInt("LevelsUnlocked", 1), nextLevel));
        PlayerPrefs.SetInt(modeLevels, Mathf.Max(PlayerPrefs.GetInt(modeLevels, 1), nextLevel));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The failure kinds are GameManager's: 0 time over, 1 caught, 2 died, 4 objective failed.
    /// </summary>
    public void LevelFailed(int failedHow)
    {
        LevelFailedPanel.SetActive(true);

        Text reason = LevelFailedPanel.GetComponentInChildren<Text>();
        if (failedHow == 0)
        {
            reason.text = "Time is over!";
        }
        else if (failedHow == 1)
        {
            reason.text = "You got caught!";
        }
        else if (failedHow == 2)
        {
            reason.text = "You died!";
        }
        else if (failedHow == 4)
        {
            reason.text = "Objective failed!";
        }
    }
}
