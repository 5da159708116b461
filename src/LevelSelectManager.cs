/*
 * Drives the mode and level menus. Each button plays the tap sound and loads a scene, and the
 * chosen mode and level are kept in PlayerPrefs. On the level screen, the saved unlock count for
 * the current mode decides how many level buttons replace their lock icons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectManager : MonoBehaviour {

public Button[] levelBtns;
public GameObject[] lockBtns;
public GameObject loadingImage;
AudioSource tapSound;
public bool isLevelSelect = true;

void Start()
{
	tapSound = GetComponent<AudioSource>();
	// AssignLockButtons must run first because it replaces lockBtns with the scene's lock objects,
	// which SetLevelLocks then hides.
	if (isLevelSelect)
	{
	AssignLockButtons();
	SetLevelLocks();	
	}
}

public void ModeSelection(string modeName)
{
	PlayerPrefs.SetString("CurrentMode",modeName);
	tapSound.Play();
	SceneManager.LoadScene("LevelSelect");
}
public void SelectLevel(int levelNo)
{
	tapSound.Play();
	PlayerPrefs.SetInt("level",levelNo);
	PlayerPrefs.Save();
	loadingImage.SetActive(true);
	SceneManager.LoadScene("MainGame");
}
public void BackToMode()
{
	tapSound.Play();
	SceneManager.LoadScene("ModeSelection");
}
public void BackToMain()
{
	tapSound.Play();
	SceneManager.LoadScene("MainMenu");
}

void SetLevelLocks()
{
	string currentMode = PlayerPrefs.GetString ("CurrentMode", "Easy");
	print(currentMode);
	// The count is stored per mode, e.g. "EasyUnlockedLevels", and defaults to 1.
	int unlockedLevels = PlayerPrefs.GetInt(currentMode+"UnlockedLevels",1);
	print(unlockedLevels);
	if(unlockedLevels > 10)
	{
		unlockedLevels = 10;
	}
	// Reveals indices 0 to unlockedLevels-2, so a count of 3 shows buttons 0 and 1; the clamp to
	// 10 keeps the loop within the nine lock slots.
	for (int i = 0; i < unlockedLevels - 1; i++)
	{
		levelBtns[i].gameObject.SetActive(true);
		lockBtns[i].SetActive(false);
	}
}
void AssignLockButtons()
{
	Transform lockHolders = GameObject.Find("Locks").transform;
	// Nine slots are filled in hierarchy order from the children of the first child of the object
	// named Locks; more than nine children would overrun the array.
	lockBtns = new GameObject[9];
	int i = 0;
	foreach (Transform item in lockHolders.GetChild(0))
	{
		lockBtns[i++] = item.gameObject;
	}
}
}
