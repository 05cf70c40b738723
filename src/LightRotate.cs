/*
 * Spins the object about its local forward axis at -0.9 per second, scaled by frame time.
 */
using UnityEngine;

public class LightRotate : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{
		transform.RotateAroundLocal(Vector3.forward, -0.9f * Time.deltaTime);
	}
}
