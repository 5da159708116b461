using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Casts a ray from the camera holder each frame, sets one flag per tag and acts on Fire1 presses
/// for the object under the ray.
/// </summary>
public class PlayerRaycast : MonoBehaviour 
{	
	[Header("Raycast")]
	public float distance = 2f;
	[Header("Crosshair")]
	public GameObject normal_Crosshair;			//The player crosshair for normal GUI states
	public GameObject interact_Crosshair;		//The player crosshair for interact GUI states
	public LayerMask layerMaskInteract;
	public Color RayGizmoColor;					//The color of the raycast line
	private RaycastHit hit;						//The actual raycast
	[Header("SFX")]
	public AudioClip[] KeyPickup;
	public AudioClip[] GeneralPickup;
	public AudioClip[] PaperPickup;
	public AudioClip[] ExaminedReveal;
	public AudioClip CantPickup;
	public float pickupVolume;
	public float revealVolume;
	[Header("Tags")]
	private string KeyTag = "Key";
	private string FlashlightTag = "Flashlight";
	private string FlashlightBatteryTag = "FlashlightBattery";
	private string DoorTag = "Door";
	private string LockPickTag = "LockPick";
	private string OtherInteractableTag = "OtherInteractable";
	private string PaperTag = "Paper";
	private string PlayAudioTag = "PlayAudio";
	private string ExamineTag = "Examine";
	[Header("Tags Bools")]
	private bool OnTagKey;								//Raycast key bool
	private bool OnTagFlashlight;						//Raycast flashlight bool
	private bool OnTagFlashlightBattery;				//Raycast flashlight battery bool
	private bool OnTagDoor;								//Raycast door bool
	private bool OnTagLockPick;							//Raycast lock pick bool
	private bool OnTagOtherInteractable;				//Raycast bool for anyother items
	private bool OnTagPaper;							//Raycast paper bool
	private bool OnTagPlayAudio;						//Raycast audio bool
	private bool OnTagExamine;							//Raycast examine bool
	[Header("Other")]
	private GameObject Player;
	public float RevealWait;
	public GameObject ItemNameText;
	public static bool ExaminingObject;					//The bool to check if it's examining or not
	public static bool ReadingPaper;					//The bool to check if it's reading a paper or not
	private bool FadeInteractInfoGUI;
	public GameObject raycasted_obj;							//The raycasted object (variable)
	private GameObject doorRaycasted;					//The raycasted door (variable)
	private GameObject targetPaperNote;					//The raycasted paper (variable)
	private GameObject RaycastedExamineObj;
	private bool hasPeak;
	private bool hasHBob;
	private GameManager m_Gm;
	
	private void Start()
	{
		Player = GameObject.Find("Player");
		m_Gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();	
	}
	
	private void Update()
	{
		if (FadeInteractInfoGUI) {
			ItemNameText.GetComponent<HDK_UIFade> ().TextOut = false;
			ItemNameText.GetComponent<HDK_UIFade> ().TextIn = true;
		} else if (!ExaminingObject) {
			ItemNameText.GetComponent<HDK_UIFade> ().TextOut = true;
			ItemNameText.GetComponent<HDK_UIFade> ().TextIn = false;
		}
		
		// The ray starts at the parent's position but points along this transform's forward, so
		// the parent and this object must stay aligned for aiming to match the view.
		Vector3 posFwd = transform.parent.position;
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		
		Debug.Log("Position: "+posFwd.x+", "+posFwd.y+", "+posFwd.z);
		Debug.Log("Direction: "+forward.x+", "+forward.y+", "+forward.z);
		
		Debug.DrawRay(posFwd, forward * distance, RayGizmoColor);		//This simply draws a line in the scene
                                                                                       
        // The first cast drives the highlight, crosshair and item name; each tag block below casts
        // the same ray again and overwrites hit.
        // A hit on an object that is not interactable counts as a miss.
        if (Physics.Raycast(posFwd, forward, out hit, distance, layerMaskInteract.value) && hit.transform.gameObject.GetComponent<HDK_InteractObject>())	//Actual RAYCAST (http://docs.unity3d.com/ScriptReference/Physics.Raycast.html | http://docs.unity3d.com/ScriptReference/RaycastHit.html)
		{
			if(hit.transform.gameObject.GetComponent<HDK_InteractObject>()){
				// Moving straight from one interactable to another turns the previous highlight off.
				if(raycasted_obj != null && raycasted_obj != hit.transform.gameObject){
					if(raycasted_obj.GetComponent<HDK_WithEmission>()){
						raycasted_obj.GetComponent<HDK_WithEmission>().rayed = false;
					}else if(!raycasted_obj.GetComponent<HDK_WithEmission>() && raycasted_obj.GetComponentInChildren<Light>() && !raycasted_obj.GetComponent<HDK_WithNoEmission>()){
						raycasted_obj.GetComponentInChildren<Light>().enabled = false;
					}
				}
				raycasted_obj = hit.transform.gameObject;
 				if(raycasted_obj.GetComponent<HDK_WithEmission>()){
					raycasted_obj.GetComponent<HDK_WithEmission>().rayed = true;
				}else if(!raycasted_obj.GetComponent<HDK_WithEmission>() && raycasted_obj.GetComponentInChildren<Light>() && !raycasted_obj.GetComponent<HDK_WithNoEmission>()){
					raycasted_obj.GetComponentInChildren<Light>().enabled = true;
				}
				
				normal_Crosshair.SetActive (false);
				interact_Crosshair.SetActive (true);
				FadeInteractInfoGUI = true;

				// The item name shows only once the object has been examined; otherwise the label
				// is cleared.
				if (raycasted_obj.GetComponent<HDK_InteractObject> ().Examined) {
					ItemNameText.GetComponent<Text> ().text = raycasted_obj.GetComponent<HDK_InteractObject> ().ItemName;
				} else {
					ItemNameText.GetComponent<Text> ().text = null;
				}
			}
			
			//http://docs.unity3d.com/ScriptReference/Physics.Raycast.html
			//http://unity3d.com/learn/tutorials/modules/beginner/physics/raycasts
			
		}else{
			// raycasted_obj keeps the last highlighted object, so its highlight is turned off here
			// once the ray misses.
			if(raycasted_obj != null){
				if(raycasted_obj.GetComponent<HDK_WithEmission>()){
					raycasted_obj.GetComponent<HDK_WithEmission>().rayed = false;
				}else if(!raycasted_obj.GetComponent<HDK_WithEmission>() && raycasted_obj.GetComponentInChildren<Light>() && !raycasted_obj.GetComponent<HDK_WithNoEmission>()){
					raycasted_obj.GetComponentInChildren<Light>().enabled = false;
				}
			}
			normal_Crosshair.SetActive (true);
			interact_Crosshair.SetActive (false);
			FadeInteractInfoGUI = false;
		}


		//Raycast if hits object with tag "Key"
		if (Physics.Raycast(posFwd, forward, out hit, distance, layerMaskInteract.value))	//Actual RAYCAST (http://docs.unity3d.com/ScriptReference/Physics.Raycast.html | http://docs.unity3d.com/ScriptReference/RaycastHit.html)
		{ 
			if (hit.transform.CompareTag (KeyTag)) {
				OnTagKey = true;															//Check if hit is tagged as KeyTag			
			} else {																		//If not...
				OnTagKey = false;														//Set to false
			}
		}else{
			OnTagKey = false;
		}

		//Raycast if hits object with tag "Flashlight"
		if (Physics.Raycast(posFwd, forward, out hit, distance, layerMaskInteract.value))	//Actual RAYCAST (http://docs.unity3d.com/ScriptReference/Physics.Raycast.html | http://docs.unity3d.com/ScriptReference/RaycastHit.html)
		{ 
			if (hit.transform.CompareTag (FlashlightTag)) {
				OnTagFlashlight = true;														//Check if hit is tagged as FlashlightTag			
			} else {																		//If not...
				OnTagFlashlight = false;														//Set to false
			}
		}else{
			OnTagFlashlight = false;														//Set to false
		}

		//Raycast if hits object with tag "FlashlightBattery"
		if (Physics.Raycast(posFwd, forward, out hit, distance, layerMaskInteract.value))	//Actual RAYCAST (http://docs.unity3d.com/ScriptReference/Physics.Raycast.html | http://docs.unity3d.com/ScriptReference/RaycastHit.html)
		{ 				
			if (hit.transform.CompareTag (FlashlightBatteryTag)) {
				OnTagFlashlightBattery = true;											//Check if hit is tagged as FlashlightBatteryTag
			} else {																		//If not...
				OnTagFlashlightBattery = false;											//Set to false
			}
		}else{
			OnTagFlashlightBattery = false;											//Set to false
		}

		//Raycast if hits object with tag "Door"
		if (Physics.Raycast(posFwd, forward, out hit, distance, layerMaskInteract.value))	//Actual RAYCAST (http://docs.unity3d.com/ScriptReference/Physics.Raycast.html | http://docs.unity3d.com/ScriptReference/RaycastHit.html)
		{ 				
			if (hit.transform.CompareTag (DoorTag)) {
				OnTagDoor = true;															//Check if hit is tagged as DoorTag
				// doorRaycasted is kept after the ray leaves the door, but it is only used while
				// OnTagDoor is true.
				doorRaycasted = hit.transform.gameObject;									//Set the doorRaycasted variable = the raycast
			} else {																		//If not...
				OnTagDoor = false;														//Set to false
			}
		}else{
			OnTagDoor = false;														//Set to false
		}
		
		//Raycast if hits object with tag "Paper"
		if (Physics.Raycast(posFwd, forward, out hit, distance, layerMaskInteract.value))	//Actual RAYCAST (http://docs.unity3d.com/ScriptReference/Physics.Raycast.html | http://docs.unity3d.com/ScriptReference/RaycastHit.html)
		{ 				
			if (hit.transform.CompareTag(PaperTag) && hit.transform.GetComponent<HDK_Note>())	{
				// The flag is set only when a HDK_Note is present, so targetPaperNote is always
				// set whenever OnTagPaper is true.
				targetPaperNote = hit.transform.GetComponent<HDK_Note>().UI_Note;				//Set the targetPaperNote game object = the raycast component			
				OnTagPaper = true;															//Check if hit is tagged as PaperTag
			} else {																		//If not...
				OnTagPaper = false;														//Set to false
			}
		}else{
			OnTagPaper = false;														//Set to false
		}

		//Raycast if hits object with tag "PlayAudio"
		if (Physics.Raycast(posFwd, forward, out hit, distance, layerMaskInteract.value))	//Actual RAYCAST (http://docs.unity3d.com/ScriptReference/Physics.Raycast.html | http://docs.unity3d.com/ScriptReference/RaycastHit.html)
		{ 				
			if (hit.transform.CompareTag (PlayAudioTag)) {
				OnTagPlayAudio = true;														//Check if hit is tagged as PlayAudioTag			
			} else {																		//If not...
				OnTagPlayAudio = false;														//Set to false
			}
		}else{
			OnTagPlayAudio = false;														//Set to false
		}
		
	{
		//Raycast if hits object with tag "LockPick"
		if (Physics.Raycast(posFwd, forward, out hit, distance, layerMaskInteract.value))	//Actual RAYCAST (http://docs.unity3d.com/ScriptReference/Physics.Raycast.html | http://docs.unity3d.com/ScriptReference/RaycastHit.html)
		{ 				
			if (hit.transform.CompareTag (LockPickTag)) {
				OnTagLockPick = true;														//Check if hit is tagged as LockPickTag			
			} else {																		//If not...
				OnTagLockPick = false;														//Set to false
			}
		}else{
			OnTagLockPick = false;														//Set to false
		}
	}
		
		//Raycast if hits object with tag "OtherInteractable"
		if (Physics.Raycast(posFwd, forward, out hit, distance, layerMaskInteract.value))	//Actual RAYCAST (http://docs.unity3d.com/ScriptReference/Physics.Raycast.html | http://docs.unity3d.com/ScriptReference/RaycastHit.html)
		{ 				
			if (hit.transform.CompareTag (OtherInteractableTag)) {
				OnTagOtherInteractable = true;														//Check if hit is tagged as OtherInteractableTag			
			} else {																		//If not...
				OnTagOtherInteractable = false;														//Set to false
			}
		}else{
			OnTagOtherInteractable = false;														//Set to false
		}
		
		//Raycast if hits object with tag "Examine"
		if (Physics.Raycast(posFwd, forward, out hit, distance, layerMaskInteract.value))	//Actual RAYCAST (http://docs.unity3d.com/ScriptReference/Physics.Raycast.html | http://docs.unity3d.com/ScriptReference/RaycastHit.html)
		{ 				
			if (hit.transform.CompareTag (ExamineTag)) {
				OnTagExamine = true;														//Check if hit is tagged as ExamineTag
				RaycastedExamineObj = hit.transform.gameObject;								//Set the RaycastedExamineObj variable = the raycast
			} else {																		//If not...
				OnTagExamine = false;														//Set to false
			}
		}else{
			OnTagExamine = false;														//Set to false
		}
		
		//Can't Pick Up
		if (OnTagExamine && CrossPlatformInputManager.GetButtonDown("Fire1") && !RaycastedExamineObj.GetComponent<HDK_InteractObject>().Interactable)
		{
			GetComponent<AudioSource>().clip = CantPickup;
			GetComponent<AudioSource>().volume = 1;
			GetComponent<AudioSource>().Play();
		}

		//Paper Pick Up
		if (OnTagPaper && !ExaminingObject && CrossPlatformInputManager.GetButtonDown("Fire1")) {

			// An alpha of exactly 0 means the note is hidden, so this press opens it; any other
			// alpha closes it.
			if(targetPaperNote.GetComponent<CanvasGroup>().alpha == 0){
				
				if(GetComponentInParent<HDK_SimpleInventory>() != null){
					GetComponentInParent<HDK_SimpleInventory>().close();
				}
				
				if(GetComponentInParent<HeadBobController>() != null){
					// hasHBob and hasPeak record what was disabled on open, so only those
					// components are turned back on when the note closes.
					hasHBob = true;
					GetComponentInParent<HeadBobController>().enabled = false;
				}else{
					hasHBob = false;
				}
				
				if(GetComponentInParent<HDK_Peak>() != null){
					hasPeak = true;
					GetComponentInParent<HDK_Peak>().enabled = false;
				}else{
					hasPeak = false;
				}
				
				if(Player.GetComponent<HDK_Stamina>() != null){
					Player.GetComponent<HDK_Stamina>().Busy(true);
				}
				
				// The cursor is unlocked so the player can use the note UI, and
				// FirstPersonController is disabled to stop movement and looking.
				Cursor.visible = true;
				Cursor.lockState = CursorLockMode.None;
				
				targetPaperNote.GetComponent<HDK_UIFade>().TextIn = true;
				targetPaperNote.GetComponent<HDK_UIFade>().TextOut = false;
				Player.GetComponent<FirstPersonController>().enabled = false;
				
				// Random.Range with integers excludes the upper bound, so any clip can be picked;
				// an empty array would throw here.
				GetComponent<AudioSource>().clip = PaperPickup[Random.Range(0, PaperPickup.Length)];
				GetComponent<AudioSource>().volume = pickupVolume;
				GetComponent<AudioSource>().Play();
				
			}else{
				
				if(hasHBob){
					GetComponentInParent<HeadBobController>().enabled = true;
				}
				
				if(hasPeak){
					GetComponentInParent<HDK_Peak>().enabled = true;
				}
				
				if(Player.GetComponent<HDK_Stamina>() != null){
					Player.GetComponent<HDK_Stamina>().Busy(false);
				}
				
				// ReadingPaper is only cleared on close and is never set to true in this class.
				ReadingPaper = false;
				
				targetPaperNote.GetComponent<HDK_UIFade>().TextIn = false;
				targetPaperNote.GetComponent<HDK_UIFade>().TextOut = true;
				Player.GetComponent<FirstPersonController>().enabled = true;
				
				GetComponent<AudioSource>().clip = PaperPickup[Random.Range(0, PaperPickup.Length)];
				GetComponent<AudioSource>().volume = pickupVolume;
				GetComponent<AudioSource>().Play();
			}
		}

		//Door Open
		if (OnTagDoor && !ExaminingObject && CrossPlatformInputManager.GetButtonDown("Fire1")) {
			// Every door state is checked on its own, so a door with several flags set receives
			// several messages in one press.
			if (doorRaycasted.GetComponentInParent<HDK_DynamicObject> ().Jammed) {
				doorRaycasted.GetComponentInParent<HDK_DynamicObject> ().SendMessageUpwards ("doorJammed");
			}
			if (doorRaycasted.GetComponentInParent<HDK_DynamicObject> ().Free) {
				doorRaycasted.GetComponentInParent<HDK_DynamicObject> ().SendMessageUpwards ("doorOpenClose");
			}
			if (doorRaycasted.GetComponentInParent<HDK_DynamicObject> ().Locked) {
				doorRaycasted.GetComponentInParent<HDK_DynamicObject> ().SendMessageUpwards ("doorLocked");
			}
			if (doorRaycasted.GetComponentInParent<HDK_DynamicObject> ().wasLocked) {
				doorRaycasted.GetComponentInParent<HDK_DynamicObject> ().SendMessageUpwards ("removeWasLocked");
			}
		}
		
		//Flashlight Pick Up
		if (OnTagFlashlight && !ExaminingObject && CrossPlatformInputManager.GetButtonDown("Fire1")) {
			Player.GetComponent<HDK_Flashlight>().SendMessage("HasFlashlight");								//When hit FlashlightTag - Send this Message to script "HDK_Flashlight.cs".
			// hit holds the result of the last cast, which is the same ray, so it is the object
			// that set the flag.
			Destroy(hit.transform.gameObject);															//Destroy the FlashlightTag object			
			GetComponent<AudioSource>().clip = GeneralPickup[Random.Range(0, GeneralPickup.Length)];
			GetComponent<AudioSource>().volume = pickupVolume;
			GetComponent<AudioSource>().Play();
		}
				
		//LockPick Pick Up
		if (OnTagLockPick && !ExaminingObject && CrossPlatformInputManager.GetButtonDown("Fire1")) {
			Debug.Log ("LockPick");
			m_Gm.OnItemEquipped (LockPickTag);
			Destroy(hit.transform.gameObject);      // LockPickTag 														
			GetComponent<AudioSource>().clip = GeneralPickup[Random.Range(0, GeneralPickup.Length)];
			GetComponent<AudioSource>().volume = pickupVolume;
			GetComponent<AudioSource>().Play();
		}
		
		//OtherInteractable Pick Up
		if (OnTagOtherInteractable && !ExaminingObject && CrossPlatformInputManager.GetButtonDown("Fire1")) {
			Debug.Log ("Other Interactable object");
			m_Gm.OnItemEquipped (OtherInteractableTag);
			Destroy(hit.transform.gameObject); //OtherInteractable													
			GetComponent<AudioSource>().clip = GeneralPickup[Random.Range(0, GeneralPickup.Length)];
			GetComponent<AudioSource>().volume = pickupVolume;
			GetComponent<AudioSource>().Play();
		}

		//Play Audio
		if (OnTagPlayAudio && CrossPlatformInputManager.GetButtonDown("Fire1") && !raycasted_obj.GetComponent<HDK_PlayableAudio>().isPlaying) {
			raycasted_obj.SendMessage("PlaySound");
		}
		
		//FlashlightBattery Pick Up
		if(OnTagFlashlightBattery && !ExaminingObject && CrossPlatformInputManager.GetButtonDown("Fire1")){
			{
				Player.GetComponent<HDK_Flashlight>().SendMessage("AddBattery");
				// five_battery is read after AddBattery; while it is true the battery stays in the
				// world and no sound plays.
				if(!HDK_Flashlight.five_battery)
				{
					Destroy(hit.transform.gameObject);											//Destroys "FlashlightBattery"
					GetComponent<AudioSource>().clip = GeneralPickup[Random.Range(0, GeneralPickup.Length)];
					GetComponent<AudioSource>().volume = pickupVolume;
					GetComponent<AudioSource>().Play();
				}
			}
		}
		
		//KeyPickUp
		if (OnTagKey && !ExaminingObject && CrossPlatformInputManager.GetButtonDown("Fire1"))
		{
			Debug.Log ("Other Interactable object");
			m_Gm.OnItemEquipped (KeyTag);
			Destroy(hit.transform.gameObject); //Key
			GetComponent<AudioSource>().clip = KeyPickup[Random.Range(0, KeyPickup.Length)];
			GetComponent<AudioSource>().volume = pickupVolume;
			GetComponent<AudioSource>().Play();
		}
		
		
		
		// Only keys, lock picks and other interactables count as being near an interactable.
		if (OnTagKey || OnTagLockPick || OnTagOtherInteractable) 
		{
			m_Gm.PlayerNearInteractableObject();
		}
		else 
		{
			m_Gm.PlayerNotNearInteractableObject();
		}
	}
}
