using UnityEngine;

/// <summary>
/// Shakes the camera about its rest position for shakeDuration seconds, then puts it back.
/// </summary>
public class CameraController : MonoBehaviour
{
	private const float shakeDuration = 0.3f;
	private Vector3 restPosition;
	private float shakeTime;
	private float magnitude;

	public void StartShake ()
	{
		Shake (0.05f);
	}

	public void StartShakeEx ()
	{
		Shake (0.15f);
	}

	private void Shake (float amount)
	{
		// A shake during a shake keeps the first rest position and the stronger magnitude.
		if (shakeTime > 0) {
			magnitude = Mathf.Max (magnitude, amount);
		} else {
			restPosition = transform.position;
			magnitude = amount;
		}
		shakeTime = shakeDuration;
	}

	private void Update ()
	{
		if (shakeTime <= 0) {
			return;
		}
		shakeTime -= Time.deltaTime;
		if (shakeTime > 0) {
			transform.position = restPosition + new Vector3 (Random.Range (-magnitude, magnitude), Random.Range (-magnitude, magnitude), 0);
		} else {
			transform.position = restPosition;
		}
	}
}
