/*
 * Shakes a transform by offsetting its local position randomly around the position captured in
 * OnEnable while shakeDuration counts down, then snaps it back.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
    
    public Transform camTransform;
    
     public float shakeDuration = 0f;
     
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;
    
    Vector3 originalPos;
    
    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent<Transform>();
        }
    }
    
    void OnEnable()
    {
        originalPos = camTransform.localPosition;
    }
    
    void Update()
    {
        if (shakeDuration > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            
            // The duration falls by decreaseFactor per second; for example 0.5 with factor 1.0
            // lasts half a second.
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}
