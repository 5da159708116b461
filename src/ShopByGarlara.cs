/*
 * Runs the customisation shop for two player models, a prisoner and a costumed one, with only one
 * model's root active at a time. Button handlers parse strings of the form "Category index" to
 * apply textures or show items, and they save the choices in PlayerPrefs. Purchases set unlock
 * flags in PlayerPrefs. In each item panel, every child but the last holds a lock object at child
 * index 3 whose name is its pref key, and the last child is the panel's unlock-all button. All
 * weapons hang under one holder, which is re-parented onto whichever model is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class ShopByGarlara : MonoBehaviour
{
	string[] ItemNumber;

	public Texture[] Tops;

	public Texture[] Bottom;

	public Texture[] Shoes;

	public GameObject[] Weapons;
	public GameObject[] Glasses;
	public GameObject[] Caps;

	string TargetName;

	public SkinnedMeshRenderer PlayerTop;
	public SkinnedMeshRenderer PlayerBottom;
	public SkinnedMeshRenderer PlayerShoes;
	public GameObject WeaponsPanel,OutFitspanel;

	int iterator,OutFitIterator;
	public GameObject PrisonerObject,WithCostumesObject;
	Transform TempTransform;
	string InAppPrefsName = string.Empty;

	public GameObject unlockAllBtn,unlockOutfitsBtn,unlockWeaponsBtn;
	GameObject OwnParent;
	void Start()
	{
		// Resets first, so every visit starts on the prisoner with the weapons panel open, all
		// weapons hidden, and the stored player and weapon choices set to 0.
		ResetBtnClicked();
		if(PlayerPrefs.GetInt ("AllUnlocked") == 1)
		{
			unlockAllBtn.SetActive(false);	
		}
		if(PlayerPrefs.GetInt ("OutfitsUnlocked") == 1)
		{
			unlockOutfitsBtn.SetActive(false);	
		}
		if(PlayerPrefs.GetInt ("WeaponsUnlocked") == 1)
		{
			unlockWeaponsBtn.SetActive(false);	
		}
        // Marks the Axe key as owned on each visit before the panels are checked, so
        // CheckAllUnLocked counts it as unlocked.
        PlayerPrefs.SetInt("Axe", 1);
        CheckAllUnLocked(WeaponsPanel);
		CheckAllUnLocked(OutFitspanel);
		CheckWeaponSelected();
		iterator = 0;
		OutFitIterator = 0;
		TempTransform = Weapons[0].transform.parent;
	}

	void CheckWeaponSelected()
	{
		int WeaponNumber = PlayerPrefs.GetInt("SelectedWeapon",0);
		Debug.Log("slected " + WeaponNumber);
		if(WeaponNumber > 0)
		{
			ChangeWeaponPos(PrisonerObject.transform);
			Weapons[WeaponNumber].SetActive(true);
		}
	}

	/// <summary>
	/// Any texture choice switches to the costumed model and records it as the selected player.
	/// </summary>
	public void ChangeTextureButtonClicked(string Type)
	{
		PrisonerObject.transform.root.gameObject.SetActive(false);
		WithCostumesObject.transform.root.gameObject.SetActive(true);

		TargetName = Type;
		PlayerPrefs.SetInt("SelectedPlayer",1);
		// For example, "Top 2" splits into ["Top", "2"], which applies Tops[2] and saves
		// SelectedTop as 2. A string without a space, or with a non-numeric index, throws after
		// the model switch and SelectedPlayer have already been applied.
		ItemNumber = TargetName.Split(' ');
		Debug.Log("first" + ItemNumber[0] + "Second" + ItemNumber[1]);
		if(ItemNumber[0] == "Top")
		{
			PlayerTop.material.mainTexture = Tops[int.Parse(ItemNumber[1])];
			PlayerPrefs.SetInt("SelectedTop",int.Parse(ItemNumber[1]));
		}
		else if(ItemNumber[0] == "Bottom")
		{
			PlayerBottom.material.mainTexture = Bottom[int.Parse(ItemNumber[1])];
			PlayerPrefs.SetInt("SelectedBottom",int.Parse(ItemNumber[1]));
		}
		else if(ItemNumber[0] == "Shoes")
		{
			PlayerShoes.material.mainTexture = Shoes[int.Parse(ItemNumber[1])];
			PlayerPrefs.SetInt("SelectedShoes",int.Parse(ItemNumber[1]));
		}

	}

	public void ChangeGameObjectButtonClicked(string Type)
	{
		TargetName = Type;

		ItemNumber = TargetName.Split(' ');
		Debug.Log("first" + ItemNumber[0] + "Second" + ItemNumber[1]);
		if(ItemNumber[0] == "Weapon")
		{
			foreach (var item in Weapons)
			{
				item.SetActive(false);
			}
			// The weapon holder follows whichever model is currently visible.
			if (PrisonerObject.activeInHierarchy)
			{
				ChangeWeaponPos(PrisonerObject.transform);
			}
			else if (WithCostumesObject.activeInHierarchy)
			{
				ChangeWeaponPos(WithCostumesObject.transform);	
			}

			Weapons[int.Parse(ItemNumber[1])].SetActive(true);
			// Stored one-based, so "Weapon 0" saves 1 and 0 stays free to mean no weapon; glasses
			// and caps below are stored as their plain index.
			PlayerPrefs.SetInt("SelectedWeapon",int.Parse(ItemNumber[1])+1);
		}
		else if(ItemNumber[0] == "Glasses")
		{
		PrisonerObject.transform.root.gameObject.SetActive(false);
		WithCostumesObject.transform.root.gameObject.SetActive(true);
			foreach (var item in Glasses)
			{
				item.SetActive(false);
			}
			Glasses[int.Parse(ItemNumber[1])].SetActive(true);
			PlayerPrefs.SetInt("SelectedGlasses",int.Parse(ItemNumber[1]));
		}
		else if(ItemNumber[0] == "Cap")
		{
		PrisonerObject.transform.root.gameObject.SetActive(false);
		WithCostumesObject.transform.root.gameObject.SetActive(true);
			foreach (var item in Caps)
			{
				item.SetActive(false);
			}
			Caps[int.Parse(ItemNumber[1])].SetActive(true);
			PlayerPrefs.SetInt("SelectedCap",int.Parse(ItemNumber[1]));
		}
	}

	public void ChangeOrder()
	{
		// GetComponentInChildren<Transform>() returns the panel's own transform, so this
		// enumerates its direct children and hides every one except UnlockItems.
		foreach (Transform item in WeaponsPanel.transform.GetComponentInChildren<Transform>())
		{
			if(item.name != "UnlockItems"){

			item.gameObject.SetActive(false);
			}
		}
		foreach (Transform item in OutFitspanel.transform.GetComponentInChildren<Transform>())
		{
			if(item.name != "UnlockItems"){

			item.gameObject.SetActive(false);
			}
		}
		
		// Both counters advance and wrap, the weapons counter through children 0 to 3 and the
		// outfits counter through 0 to 4; for example, a weapons counter of 3 becomes 0. The
		// matching child is then shown.
		iterator++;
		OutFitIterator++;
		if(iterator == 4)
		{
			iterator = 0;
		}
		if(OutFitIterator == 5)
		{
			OutFitIterator = 0;
		}

		WeaponsPanel.transform.GetChild(iterator).gameObject.SetActive(true);
		OutFitspanel.transform.GetChild(OutFitIterator).gameObject.SetActive(true);

		// FindGameObjectWithTag finds only active objects, so this checks the Flag object on the
		// newly shown page and hides it if its named pref is owned.
		if(GameObject.FindGameObjectWithTag("Flag"))
		{
		UnlockPurchasedItems(GameObject.FindGameObjectWithTag("Flag").name);	
		}
	}

	public void WeaponsBtnClicked()
	{
		if(PlayerPrefs.GetInt ("WeaponsUnlocked") == 1)
		{
			unlockWeaponsBtn.SetActive(false);	
		}
		WeaponsPanel.SetActive(true);
		OutFitspanel.SetActive(false);
	}

	public void OutFitsBtnClicked()
	{
		WeaponsPanel.SetActive(false);
		OutFitspanel.SetActive(true);
		if(PlayerPrefs.GetInt ("OutfitsUnlocked") == 1)
		{
			unlockOutfitsBtn.SetActive(false);	
		}
		// Moves the weapon holder onto the costumed model.
		ChangeWeaponPos(WithCostumesObject.transform);
		if(GameObject.FindGameObjectWithTag("Flag"))
		{
		UnlockPurchasedItems(GameObject.FindGameObjectWithTag("Flag").name);	
		}
	}

	public void ResetBtnClicked()
	{
		PrisonerObject.transform.root.gameObject.SetActive(true);
		WithCostumesObject.transform.root.gameObject.SetActive(false);
		WeaponsPanel.SetActive(true);
		OutFitspanel.SetActive(false);
		foreach (var item in Weapons)
			{
				item.SetActive(false);
			}
		PlayerPrefs.SetInt("SelectedPlayer",0);
		PlayerPrefs.SetInt("SelectedWeapon",0);
	}

	public void SwitchPlayer()
	{
		// The prisoner is tested first, and if neither model is active nothing changes. Each
		// branch swaps the model roots and panels, moves the weapon holder, and stores 0 for the
		// prisoner or 1 for the costumed model.
		if (PrisonerObject.activeInHierarchy)
		{
			PrisonerObject.transform.root.gameObject.SetActive(false);
			WithCostumesObject.transform.root.gameObject.SetActive(true);
			WeaponsPanel.SetActive(false);
			OutFitspanel.SetActive(true);
			ChangeWeaponPos(WithCostumesObject.transform);
			PlayerPrefs.SetInt("SelectedPlayer",1);
			Debug.Log("Selection " + PlayerPrefs.GetInt("SelectedPlayer",0));
		}
		else if(WithCostumesObject.activeInHierarchy)
		{
			PrisonerObject.transform.root.gameObject.SetActive(true);
			WithCostumesObject.transform.root.gameObject.SetActive(false);
			WeaponsPanel.SetActive(true);
			OutFitspanel.SetActive(false);
			ChangeWeaponPos(PrisonerObject.transform);
			PlayerPrefs.SetInt("SelectedPlayer",0);
			Debug.Log("Selection " + PlayerPrefs.GetInt("SelectedPlayer",0));
		}	
	}

	void ChangeWeaponPos(Transform TargetPos)
	{
		// Moves the parent of Weapons[0], so every weapon under that parent follows, snapped to
		// the target's origin with no local rotation.
		Weapons[0].transform.parent.parent = TargetPos;
		Weapons[0].transform.parent.localPosition = Vector3.zero;
		Weapons[0].transform.parent.localRotation = Quaternion.identity;
	}

	public void BackBtnPressed()
	{
			// Both back and next load the scene at build index 0.
			Application.LoadLevel(0);

	}
	public void NextBtnPressed()
	{
		Debug.Log("Selection " + PlayerPrefs.GetInt("SelectedPlayer",0));
		Debug.Log("Selection " + PlayerPrefs.GetInt("SelectedWeapon",0));
		Application.LoadLevel(0);

	}
	public void UnlockBtnGetPrefName(string Name)
	{
		Debug.Log("Name " + Name);
		// Single-item purchases need this call first: the name stored here is the pref key that
		// PurchaseSuccessful sets when the id matches no bundle.
		InAppPrefsName = Name;
	}
	public void UnlockBtnGetInAppId(string InAppId)
	{
		PurchaseSuccessful(InAppId);
	}
    public void PurchaseSuccessful(string id)
    {
		// Bundle ids set their unlock flags, unlock every item in the matching panels, and call
		// ChangeOrder to refresh the visible pages.
		if(id == "UnLockAllOufits")
		{
			PlayerPrefs.SetInt("OutfitsUnlocked",1);
			UnlockOtherItems(OutFitspanel);
            ChangeOrder();
        }
		else if(id == "UnLockAllWeapons")
		{
            PlayerPrefs.SetInt("WeaponsUnlocked",1);
			UnlockOtherItems(WeaponsPanel);
            ChangeOrder();
        }
		else if(id == "UnlockAll")
		{
			PlayerPrefs.SetInt("AllUnlocked",1);
			PlayerPrefs.SetInt("WeaponsUnlocked",1);
			PlayerPrefs.SetInt("OutfitsUnlocked",1);
            unlockAllBtn.SetActive(false);
			UnlockOtherItems(WeaponsPanel);
			UnlockOtherItems(OutFitspanel);
			ChangeOrder();
        }
        else
        {
		PlayerPrefs.SetInt(InAppPrefsName,1);
		// The found object's grandparent is its item panel, so that panel is rechecked and its
		// unlock-all button hidden if every item is now owned.
		if(GameObject.Find(InAppPrefsName))
		{
		Debug.Log("In There");
		OwnParent = GameObject.Find(InAppPrefsName).transform.parent.parent.gameObject;
		CheckAllUnLocked(OwnParent);
		}
		
		// The pref was just set to 1, so any active Flag-tagged object is hidden.
		UnlockPurchasedItems(InAppPrefsName);
        }
    }

	void CheckAllUnLocked(GameObject item)
	{
		Debug.Log("item Name " + item.name);
		bool CheckBtn = true;
		// Skips the last child, which is the unlock-all button. One missing pref leaves CheckBtn
		// true and stops the scan. For example, a panel of four children checks items 0 to 2 and
		// hides child 3 only when all three keys are 1; a panel with a single child checks nothing
		// and keeps its button.
		for (int i = 0; i < item.transform.childCount-1; i++)
		{
			Debug.Log("Pref Name" + item.transform.GetChild(i).GetChild(3).name);
			if(PlayerPrefs.GetInt(item.transform.GetChild(i).GetChild(3).name,0) == 0)
			{
				Debug.Log("check " + CheckBtn);
				CheckBtn = true;
				break;
			}
			else
			{
				CheckBtn = false;
			}
		}
		Debug.Log("Ncheck " + CheckBtn);
		if(!CheckBtn)
		{
			item.transform.GetChild(item.transform.childCount - 1).gameObject.SetActive(false);
		}
	}

	void UnlockPurchasedItems(string PrefName)
	{
		if(PlayerPrefs.GetInt(PrefName,0) == 1)
		{
			if(GameObject.FindGameObjectWithTag("Flag"))
			{
				GameObject.FindGameObjectWithTag("Flag").SetActive(false);
			}
		}
	}

	public void UnlockOtherItems(GameObject item)
	{
		// Marks every item's lock key as owned and hides each lock, then hides the unlock-all
		// button in the last child.
		for (int i = 0; i < item.transform.childCount - 1; i++)
		{
			PlayerPrefs.SetInt(item.transform.GetChild(i).GetChild(3).name,1);
			item.transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
		}
		item.transform.GetChild(item.transform.childCount - 1).gameObject.SetActive(false);
	}
}
