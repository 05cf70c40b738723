using UnityEngine;

public class AnimationPother : MonoBehaviour {

	private float m_fTotalTime;
	
	// Update is called once per frame
	void Update () {
		m_fTotalTime += Time.deltaTime;
		// Destroys the object 0.55 seconds after it starts updating.
		if (m_fTotalTime >= 0.55f)
		{
			Destroy(gameObject);
		}
	}
}
