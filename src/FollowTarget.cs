using UnityEngine;

public class FollowTarget : MonoBehaviour
{
	public GameObject target;
	// Update is called once per frame
	void Update ()
	{
		// Copies the full position, z included, every frame; target must be assigned.
		transform.position = target.transform.position;
	}
}
