using UnityEngine;
using System.Collections;

public class SmoothFollow : MonoBehaviour{

	public Transform target;

	public float angle;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float viewAngle = 24.0f;

	public bool shakeNow;
	public bool canShake;
	float shakeAmount = 0.0015f;
	float shakeTime = 0.5f;
	
	public float sensitivity = 2.0f;

	void Start ()
	{
		StartCoroutine (WaitForPlayerActivation());
	}

	/// <summary>
	/// Mouse yaw is applied here, and LateUpdate then damps it against the target's heading.
	/// </summary>
	void Update()
	{
		float mouseX = CFInput.GetAxis("Mouse X");
		transform.Rotate(0, mouseX * sensitivity * Time.deltaTime, 0);
	}
	
	void LateUpdate () 
	{
		if (!target)
			return;

		// Calculate the current rotation angles
		var wantedRotationAngle = target.eulerAngles.y + angle;
		var wantedHeight = target.position.y + height;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Position is rebuilt from the target every frame, so shake offsets never accumulate.
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target
		transform.LookAt (target);
		// After LookAt, the pitch is overridden with a fixed viewAngle, and the yaw is kept.
		transform.localEulerAngles = new Vector3(viewAngle, transform.localEulerAngles.y, transform.localEulerAngles.z);

		if(canShake)
		{
			CameraShake();
		}
	}

	/// <summary>
	/// shakeTime counts down from 0.5. Between 0 and -0.5 the camera nudges 0.0015 up each frame,
	/// then the cycle restarts: 0.5 s still, 0.5 s shaking.
	/// </summary>
	void CameraShake()
	{
		if (shakeNow)
		{
			transform.localPosition += Vector3.up * shakeAmount;
		}
		shakeTime -= Time.deltaTime;

		if (shakeTime <= 0f)
		{
			shakeNow = true;
			if (shakeTime <= -0.5f)
			{
				shakeNow = false;
				shakeTime = 0.5f;
			}
		}
	}

	IEnumerator WaitForPlayerActivation()
	{
		yield return new WaitForSeconds(0.6f);
		// With damping at 0, LerpAngle keeps the current yaw. After 0.6 s the camera stops
		// following the target's heading, and only mouse input turns it.
		rotationDamping = 0.0f;
	}
}
