using UnityEngine;

public class Rotate : MonoBehaviour {
	
	Vector3 angle ;
    
	// Use this for initialization
	void Start () {
		angle = this .transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about the y axis at 100 degrees per second.
		angle.y += Time .deltaTime *100;
		this.transform.eulerAngles = angle;
	}
}
