using UnityEngine;

public class Black : MonoBehaviour
{
	public GameObject[] black = new GameObject[3];
	float speed = 0.1f;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		for (int i = 0; i < 3; i++) {
			// Once a strip passes x -12.34 it jumps to 16.9 right of the strip before it, so the
			// three tiles loop.
			if (black [i].transform.position.x <= -12.34f) {
				// The strip before index 0 wraps to index 2.
				int d = i == 0 ? 2 : i - 1;
				black [i].transform.position = black [d].transform.position + new Vector3 (16.9f, 0, 0);
			} else {
				black [i].transform.position -= new Vector3 (Time.deltaTime * speed, 0, 0);
			}
		}
	}
}
