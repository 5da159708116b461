/*
 * Handles the main menu buttons: each plays the tap sound, then loads a scene or opens a store
 * page. The sound toggle swaps which of two buttons is visible and starts or stops the audio on
 * the object named SoundManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour {
public Button soundBtn;
public Button muteBtn;
GameObject SoundMgr;
AudioSource tapSound;
void Start()
{
	// Found by name once here; ToggleSound relies on it.
	SoundMgr = GameObject.Find("SoundManager");
	tapSound = GetComponent<AudioSource>();
	InvokeRepeating("callChartAds", 0.1f, 0.4f);
}

void callChartAds() {
}

public void PlayGame()
{
	tapSound.Play();
	SceneManager.LoadScene("ModeSelection");
}
public void More()
{
	tapSound.Play();
	Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
}
public void RateUs()
{
	tapSound.Play();
	Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
}
public void ShopButtonClicked()
{
	tapSound.Play();
	SceneManager.LoadScene("Shop1");
}
/// <summary>
/// A true argument shows the sound button and plays the music; false shows the mute button and
/// stops it.
/// </summary>
public void ToggleSound(bool isMute)
{
	print(isMute);
	soundBtn.gameObject.SetActive(isMute);
	muteBtn.gameObject.SetActive(!isMute);

	if(isMute)
	{
			SoundMgr.GetComponent<AudioSource>().Play();
	}
	else
	{
			SoundMgr.GetComponent<AudioSource>().Stop();
	}
}
}
