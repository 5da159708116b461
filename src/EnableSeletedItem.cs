/*
 * Applies a saved selection in Awake in one of three ways: as a texture on this skinned mesh, as
 * the hero's hand weapon, or as the only visible entry of Items.
 */
using UnityEngine;

public class EnableSeletedItem : MonoBehaviour
{
	public string ItemPlayerPrefName;
	public bool TextureType;

	private int ItemNumber;

	public GameObject[] Items;
	public Texture[] TextureItems;

	void Awake()
	{
		ItemNumber = PlayerPrefs.GetInt("Selected"+ItemPlayerPrefName,0);
		if(TextureType)
		{
			gameObject.GetComponent<SkinnedMeshRenderer>().material.mainTexture = TextureItems[ItemNumber];
		}
		else if(ItemNumber > 0 && ItemPlayerPrefName == "Weapon")
		{
            // Weapons are stored one-based, so 0 means none and a stored 2 enables Items[1].
            Items[ItemNumber-1].SetActive(true);
			transform.root.GetComponent<HeroCtrl>().weapons.sword_Hand = Items[ItemNumber-1];
			transform.root.GetComponent<HeroCtrl>().baseState = HeroCtrl.BaseState.Combat;
			GameObject.Find("Joystick").GetComponent<TouchController>().touchZones[2].Show();
		}
		else if(ItemPlayerPrefName != "Weapon")
		{
			// Other item types are stored zero-based.
			foreach (var item in Items)
			{
				item.SetActive(false);
			}
			Items[ItemNumber].SetActive(true);
		}
	}
}
