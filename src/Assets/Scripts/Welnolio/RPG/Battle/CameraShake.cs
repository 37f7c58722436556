/*
 * Shakes the camera. Shake stores a duration and a magnitude, and every Update subtracts frame
 * time from the duration and places the camera at a random x and y offset of up to magnitude from
 * the local position saved in Start. Once the duration is used up, the offset is zero, which puts
 * the camera back.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    //Singleton
    private static CameraShake instance;
    public static CameraShake MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CameraShake>();
            }
            return instance;
        }
    }

    private Vector3 originalPosition;
    private float shakeDuration;
    private float shakeMagnitude;

    private void Start()
    {
        originalPosition = transform.localPosition;
    }

    public void Shake(float duration, float magnitude)
    {
        shakeDuration = duration;
        shakeMagnitude = magnitude;
        Move();
    }

    private void Update()
    {
        shakeDuration -= Time.deltaTime;
        Move();
    }

    //A random offset while shaking, back to the original position after
    private void Move()
    {
        float offset = shakeDuration > 0 ? shakeMagnitude : 0;
        transform.localPosition = originalPosition + new Vector3(Random.Range(-offset, offset), Random.Range(-offset, offset));
    }
}
