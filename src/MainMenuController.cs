/*
 * Drives the main menu and level select screens, ads, analytics and scene loading. Start restores
 * time, reads progress from PlayerPrefs, shows the banner, staggers the menu item animations and
 * unlocks level buttons. PlayButton and BackToMM run fade coroutines that swap MMPanel and
 * LSPanel; LoadLevel shows an interstitial and starts LoadingLevel, which counts the play in the
 * NUMBER pref and loads the scene. That counter is read back when the player next enters level
 * select to decide on the rate prompt.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;
using GameAnalyticsSDK;

public class MainMenuController : MonoBehaviour
{
    public int LevelsUnlocked;
    public AudioClip Button_Sound;
    public GameObject[] MMItems;
    public GameObject MMPanel;
    public GameObject[] LSItems;
    public GameObject LSPanel;
    public GameObject FadePanel;
    public GameObject[] allLevels;
    public GameObject rateUsPanel;
    public static bool selectionshow = false;
    public GameObject rewardPanel;
    public GameObject rewardFailPanel;
    public GameObject loading;
    public GameObject NG_Splash;
    [SerializeField]
    public int numberOfTimes;

    public int levelSelected;

    public GameObject appExitPopUp;

    // Use this for initialization
    private void Start()
    {
        GameAnalytics.Initialize();
        // Restores normal time, which GameManager.LevelFailed can leave at 0 when the player is
        // gone.
        Time.timeScale = 1;

        // Defaults to one unlocked level on first run; the loop below needs allLevels to hold at
        // least this many buttons.
        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
        numberOfTimes = PlayerPrefs.GetInt("NUMBER", 0);

        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

        ConsoliAds.Instance.ShowBanner(AdPosition.BOTTOM);

        // Each item plays its animation after its own delay via Invoke, which calls PlayAnim by
        // name, giving a staggered entrance.
        for (int i = 0; i < MMItems.Length; i++)
        {
            MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);
        }

        // Enables buttons by index, e.g. LevelsUnlocked 3 turns on allLevels[0] to [2]; later
        // buttons keep their scene state.
        for (int i = 0; i < LevelsUnlocked; i++)
        {
            allLevels[i].GetComponent<Button>().interactable = true;
        }

        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "MainMenu");
    }

    public void PlayButton()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        StartCoroutine("MMToLS");
    }

    public void More()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }

    public void Rate()
    {
        PlayerPrefs.SetInt("RATED", 1);
        gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        Application.OpenURL("https://play.google.com/store/apps/details?id=APP_ID");
    }

    public void PrivacyPolicy()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        Application.OpenURL("http://www.studio.example/privacy.html");
    }

    /// <summary>
    /// Shows the play interstitial a second after MMToLS starts it alongside the loading screen.
    /// </summary>
    IEnumerator CallAdLoadingScene1()
    {
        yield return new WaitForSeconds(1);
        ConsoliAds.Instance.ShowInterstitial(AdsPlacement.ON_MAIN_MENU_PLAY);
    }

    /// <summary>
    /// The transition takes about 5 seconds: 1 s of fade, 3 s on the loading panel, then 1 s more
    /// before LSPanel appears and the banner is hidden.
    /// </summary>
    public IEnumerator MMToLS()
    {
        for (int i = 0; i < MMItems.Length; i++)
        {
            MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);
        }
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

        // numberOfTimes rises by one per level load, so after two loads the rate panel opens here
        // unless Rate has stored RATED, and the counter resets to 0 either way.
        if (numberOfTimes >= 2)
        {
            if (PlayerPrefs.GetInt("RATED", 0) == 0)
            {
                rateUsPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            }

            numberOfTimes = 0;
            PlayerPrefs.SetInt("NUMBER", numberOfTimes);
        }


        StartCoroutine(CallAdLoadingScene1());
        this.loading.SetActive(true);
        MMPanel.SetActive(false);
        yield return new WaitForSeconds(3);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1);

        LSPanel.SetActive(true);
        this.loading.SetActive(false);

        for (int i = 0; i < LSItems.Length; i++)
        {
            LSItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", LSItems[i].GetComponent<PlayUIAnim>().delay);
        }
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

        ConsoliAds.Instance.HideBanner();
    }

    public void BackToMM()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        StartCoroutine("LSToMM");
    }

    public IEnumerator LSToMM()
    {
        for (int i = 0; i < LSItems.Length; i++)
        {
            LSItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", LSItems[i].GetComponent<PlayUIAnim>().delay);
        }
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1);
        LSPanel.SetActive(false);
        MMPanel.SetActive(true);

        for (int i = 0; i < MMItems.Length; i++)
        {
            MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);
        }
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    /// <summary>
    /// Sets the offer text for levels 3 to 10; for any other levelSelected the panel opens with
    /// whatever text it already holds.
    /// </summary>
    public void ShowRewardedPopup()
    {
        if (levelSelected == 3)
        {
            rewardPanel.GetComponentInChildren<Text>().text = "Watch video to unlock Leon!";
        }
        else if (levelSelected == 4)
        {
            rewardPanel.GetComponentInChildren<Text>().text = "Watch video to be rewarded with a weapon!";
        }
        else if (levelSelected == 5)
        {
            rewardPanel.GetComponentInChildren<Text>().text = "Watch video to be rewarded with a new weapon!";
        }
        else if (levelSelected == 6)
        {
            rewardPanel.GetComponentInChildren<Text>().text = "Watch video to be rewarded with yet another weapon!";
        }
        else if (levelSelected == 7)
        {
            rewardPanel.GetComponentInChildren<Text>().text = "Watch video to be rewarded with higher dexterity with weapons!";
        }
        else if (levelSelected == 8)
        {
            rewardPanel.GetComponentInChildren<Text>().text = "Watch video to be rewarded with faster walking speed!";
        }
        else if (levelSelected == 9)
        {
            rewardPanel.GetComponentInChildren<Text>().text = "Watch video to be rewarded with higher dexterity with weapons!";
        }
        else if (levelSelected == 10)
        {
            rewardPanel.GetComponentInChildren<Text>().text = "Watch video to be rewarded with a new weapon (Enemy)!";
        }

        rewardPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    /// <summary>
    /// Loads levelSelected one second after the press through AdWatchedLoadLevel.
    /// </summary>
    public void WatchVideoPressed()
    {
        StartCoroutine("AdWatchedLoadLevel");
    }

    private IEnumerator AdWatchedLoadLevel()
    {
        yield return new WaitForSeconds(1);
        LoadLevel(levelSelected);
    }

    /// <summary>
    /// Records the chosen level in LastLoadedLevel and hides the banner while LoadingLevel runs;
    /// the coroutine is started by name with levelno as its argument.
    /// </summary>
    public void LoadLevel(int levelno)
    {
        ConsoliAds.Instance.ShowInterstitial(AdsPlacement.ON_START_LEVEL);
        StartCoroutine("LoadingLevel", levelno);
        PlayerPrefs.SetInt("LastLoadedLevel", levelno);
        ConsoliAds.Instance.HideBanner();
    }

    /// <summary>
    /// After a 1 s fade the loading panel shows for 10 s before the scene loads, so the whole load
    /// takes about 11 s.
    /// </summary>
    public IEnumerator LoadingLevel(int levelno)
    {
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        LSPanel.SetActive(false);
        MMPanel.SetActive(false);
        this.loading.SetActive(true);

        // Increments the field and saves the new value in one step, e.g. 1 becomes 2, which is
        // enough for the rate check in MMToLS.
        PlayerPrefs.SetInt("NUMBER", numberOfTimes = numberOfTimes + 1);

        yield return new WaitForSeconds(10);
        // Level 1 loads build index 11; every other level loads by name, e.g. levelno 4 loads
        // Level4, so that scene must be in the build settings.
        if (levelno == 1)
        {
            SceneManager.LoadScene(11);
        }
        else
        {
            SceneManager.LoadScene("Level" + levelno);
        }
    }

    /// <summary>
    /// Flushes pending analytics and logs the session length, Time.time seconds since startup,
    /// through the ad service.
    /// </summary>
    private void OnApplicationQuit()
    {
        Analytics.FlushEvents();
        ConsoliAds.Instance.LogScreen("Horror game :Application ending after " + Time.time + " seconds");
    }
    /// <summary>
    /// The popup case shows the exit interstitial only if the ad instance exists, then swaps the
    /// menu for the confirmation; Yes quits, No restores the menu, and any other string is ignored.
    /// </summary>
    public void AppExitClicked(string senderParam)
    {
        switch (senderParam)
        {
            case "popup":
                if (ConsoliAds.Instance)
                {
                    ConsoliAds.Instance.ShowInterstitial(AdsPlacement.ON_MAIN_MENU_EXIT);
                }
                MMPanel.SetActive(false);
                appExitPopUp.SetActive(true);
                break;
            case "Yes":
                Application.Quit();
                break;
            case "No":
                MMPanel.SetActive(true);
                appExitPopUp.SetActive(false);

                break;
            default:
                break;
        }
    }
}
