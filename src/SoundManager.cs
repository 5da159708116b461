/*
 * Keeps a single SoundManager alive across scene loads: a later copy destroys its own object in
 * Awake, and the kept one starts its AudioSource five seconds later.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {
	
	static SoundManager instance = null;
	
	// Use this for initialization
	void Awake(){
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
		}
		StartCoroutine(WaitForSound(5.0f));
		DontDestroyOnLoad(this.gameObject);
	}

	IEnumerator WaitForSound(float time)
	{
		yield return new WaitForSeconds(time);
		GetComponent<AudioSource>().Play();
	}
}
